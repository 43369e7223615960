/*
 * Entity Framework Core context over PostgreSQL that exposes the Role table. It reads the
 * LanroDexEntities connection string from the application config each time a context instance is
 * configured.
 */
using System.Configuration;
using Microsoft.EntityFrameworkCore;

namespace LanroDex
{
    /// <summary>
    /// 数据库上下文，连接字符串取自 Web.config 的 LanroDexEntities
    /// </summary>
    public class LanroDexEntities : DbContext
    {
        public DbSet<Role> Role { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["LanroDexEntities"].ConnectionString);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Without this key EF Core looks for a property named Id or RoleId, and Role has
            // neither.
            modelBuilder.Entity<Role>().HasKey(p => p.RoleCode);
        }
    }
}
