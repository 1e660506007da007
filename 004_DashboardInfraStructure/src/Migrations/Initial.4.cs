/*
 * Creates two link tables in the dashboard schema, ComponentFilters and ControlFilters, that tie
 * components and controls to filters, with each row optionally pointing at one filter query. Down
 * removes both tables again. Up builds both tables, with their keys and foreign keys, before any
 * index, because an index can only be created on a table that already exists. The attributes bind
 * the migration to EfDashboardDbContext and place it among the other migrations by its ID.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Dashboard.Infrastructure.Migrations
{
    /// <summary>
    /// Adds the ComponentFilters and ControlFilters link tables, as a migration of its own after Initial.
    /// </summary>
    [DbContext(typeof(EfDashboardDbContext))]
    [Migration("20251230104631_ComponentAndControlFilters")]
    public partial class ComponentAndControlFilters : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "ComponentFilters",
                schema: "dashboard",
                columns: table => new
                {
                    ComponentId = table.Column<int>(type: "INTEGER", nullable: false),
                    FilterId = table.Column<int>(type: "INTEGER", nullable: false),
                    FilterQueryId = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows one row per component and filter pair, so linking
                    // the same filter to a component twice is rejected.
                    table.PrimaryKey("PK_ComponentFilters", x => new { x.ComponentId, x.FilterId });
                    // No referential action is given, so the database default applies, and link
                    // rows are not removed when their component is deleted. ControlFilters differs
                    // here because it cascades from Controls.
                    table.ForeignKey(
                        name: "FK_ComponentFilters_Components_ComponentId",
                        column: x => x.ComponentId,
                        principalSchema: "dashboard",
                        principalTable: "Components",
                        principalColumn: "Id");
                    // FilterQueryId is nullable, so a link may exist without a query. No cascade
                    // is set, so deleting a referenced filter query is governed by the database
                    // default.
                    table.ForeignKey(
                        name: "FK_ComponentFilters_FilterQueries_FilterQueryId",
                        column: x => x.FilterQueryId,
                        principalSchema: "dashboard",
                        principalTable: "FilterQueries",
                        principalColumn: "Id");
                    // Deleting a filter cascades and removes every ComponentFilters row that
                    // points at it.
                    table.ForeignKey(
                        name: "FK_ComponentFilters_Filters_FilterId",
                        column: x => x.FilterId,
                        principalSchema: "dashboard",
                        principalTable: "Filters",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table mirrors ComponentFilters, with ControlId in place of ComponentId.
            migrationBuilder.CreateTable(
                name: "ControlFilters",
                schema: "dashboard",
                columns: table => new
                {
                    ControlId = table.Column<int>(type: "INTEGER", nullable: false),
                    FilterId = table.Column<int>(type: "INTEGER", nullable: false),
                    FilterQueryId = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ControlFilters", x => new { x.ControlId, x.FilterId });
                    // Unlike the Components link, deleting a control cascades and removes its link
                    // rows.
                    table.ForeignKey(
                        name: "FK_ControlFilters_Controls_ControlId",
                        column: x => x.ControlId,
                        principalSchema: "dashboard",
                        principalTable: "Controls",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ControlFilters_FilterQueries_FilterQueryId",
                        column: x => x.FilterQueryId,
                        principalSchema: "dashboard",
                        principalTable: "FilterQueries",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ControlFilters_Filters_FilterId",
                        column: x => x.FilterId,
                        principalSchema: "dashboard",
                        principalTable: "Filters",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_ComponentFilters_ComponentId",
                schema: "dashboard",
                table: "ComponentFilters",
                column: "ComponentId");

            // The primary key leads with ComponentId, so this separate index serves lookups that
            // start from the filter side.
            migrationBuilder.CreateIndex(
                name: "IX_ComponentFilters_FilterId",
                schema: "dashboard",
                table: "ComponentFilters",
                column: "FilterId");

            // The unique index lets a given non-null FilterQueryId appear in only one
            // ComponentFilters row. This makes the link to a filter query one-to-one.
            migrationBuilder.CreateIndex(
                name: "IX_ComponentFilters_FilterQueryId",
                schema: "dashboard",
                table: "ComponentFilters",
                column: "FilterQueryId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ControlFilters_ControlId",
                schema: "dashboard",
                table: "ControlFilters",
                column: "ControlId");

            migrationBuilder.CreateIndex(
                name: "IX_ControlFilters_FilterId",
                schema: "dashboard",
                table: "ControlFilters",
                column: "FilterId");

            // This is unique within ControlFilters only, so the same filter query could still be
            // referenced once here and once in ComponentFilters.
            migrationBuilder.CreateIndex(
                name: "IX_ControlFilters_FilterQueryId",
                schema: "dashboard",
                table: "ControlFilters",
                column: "FilterQueryId",
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a table also drops its indexes and foreign keys, so no separate DropIndex
            // calls are needed. Neither table references the other, so the drop order is free.
            migrationBuilder.DropTable(
                name: "ComponentFilters",
                schema: "dashboard");

            migrationBuilder.DropTable(
                name: "ControlFilters",
                schema: "dashboard");
        }
    }
}
