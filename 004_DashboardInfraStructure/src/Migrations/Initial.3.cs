/*
 * Registers an Entity Framework Core migration for EfDashboardDbContext, identified by the
 * timestamped id in its Migration attribute.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Dashboard.Infrastructure.Migrations
{
    [DbContext(typeof(EfDashboardDbContext))]
    [Migration("20251230104630_Initial")]
    public partial class Initial : Migration
    {
        /// <summary>
        /// No operations run here, so applying it changes no schema and only records its id as
        /// applied.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }
    }
}
