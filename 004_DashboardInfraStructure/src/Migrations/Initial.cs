/*
 * Rolls back the initial database migration by dropping all 23 tables in the "dashboard" schema
 * through Entity Framework Core's MigrationBuilder. Each table is removed by its own call, and the
 * calls run in the order written. The order matters because a table still referenced by another
 * table's foreign key cannot be dropped.
 */
using Dashboard.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage;

#nullable disable

namespace Dashboard.Infrastructure.Migrations
{
    public partial class Initial : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each DropTable call adds one drop operation to the builder, and EF Core runs them in
            // the order they are added. This sequence is therefore the order the database sees.
            migrationBuilder.DropTable(
                name: "AnalysisComponents",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "ComponentFilters",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "ControlFilters",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "DashboardComponentFilters",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "DateFilter",
                schema: "dashboard");

            // Table names are passed exactly as written, so each must match the name the table was
            // created under. Note the differing spellings, such as DrilldownColumnField here and
            // DrillDownFilters below.
            migrationBuilder.DropTable(
                name: "DrilldownColumnField",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "DrillDownFilters",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "GeneralComponents",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "MultiSelectFilter",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "SavedFilters",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "TextFilter",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "WidgetFigures",
                schema: "dashboard");

            // A database rejects dropping a table while another table's foreign key still points
            // to it. When adding or reordering calls, keep each referencing table ahead of the
            // table it references.
            migrationBuilder.DropTable(
                name: "DashboardComponents",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "FilterQueries",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "DrillDownControlFilters",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "Filters",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "ColumnFields",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "WidgetComponents",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "Dashboards",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "Components",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "DynamicStreams",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "Controls",
                schema: "dashboard");

            // Only tables are dropped. No call here removes the "dashboard" schema itself, so the
            // schema remains after rollback.
            migrationBuilder.DropTable(
                name: "DataSources",
                schema: "dashboard");
        }
    }
}
