-- 角色表及其数据；重复执行不改变已有数据
CREATE TABLE IF NOT EXISTS "Role" (
    "RoleCode" varchar(50) PRIMARY KEY,
    "RoleName" varchar(50) NOT NULL,
    "DisplayIndex" integer NOT NULL
);
INSERT INTO "Role" ("RoleCode", "RoleName", "DisplayIndex") VALUES
    ('Administrator', '管理员', 2),
    ('OrdinaryUsers', '普通用户', 1)
ON CONFLICT ("RoleCode") DO NOTHING;
