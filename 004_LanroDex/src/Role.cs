/*
 * A role row; its key is RoleCode, set in LanroDexEntities.OnModelCreating.
 */
namespace LanroDex
{
    /// <summary>
    /// 角色
    /// </summary>
    public class Role
    {
        public string RoleCode { get; set; }
        public string RoleName { get; set; }
        public int DisplayIndex { get; set; }
    }
}
