/*
 * Entity Framework Core context for the dashboard domain: each DbSet maps one entity type, and the
 * model is built from the entity configurations found in this assembly. The constructor that takes
 * IOptions<DashboardSettings> lets the default schema come from settings. The options-only
 * constructor holds no settings, so OnModelCreating then passes a null schema.
 */
using System.Reflection;
using Dashboard.Domain;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Dashboards;
using Dashboard.Domain.Models.Filters;
using Dashboard.Domain.Models.Widgets;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

namespace Dashboard.Infrastructure
{
    public class EfDashboardDbContext : DbContext
    {
        #region DbSets
        public DbSet<DataSource> DataSources { get; set; }
        /*Components*/
        public DbSet<Domain.Models.Components.Component> Components { get; set; }
        /*Filters*/
        public DbSet<Filter> Filters { get; set; }
        public DbSet<FilterQuery> FilterQueries { get; set; }
        /*Controls*/
        public DbSet<Domain.Models.Controls.Control> Controls { get; set; }
        public DbSet<SavedFilter> SavedFilters { get; set; }
        public DbSet<DynamicStream> DynamicStreams { get; set; }
        public DbSet<ColumnField> ColumnFields { get; set; }
        public DbSet<AnalysisComponent> AnalysisComponents { get; set; }
        public DbSet<TextFilter> TextFilters { get; set; }
        public DbSet<DateFilter> DateFilters { get; set; }
        public DbSet<MultiSelectFilter> MultiSelectFilters { get; set; }
        public DbSet<DrillDownFilter> DrillDownFilters { get; set; }
        public DbSet<DrillDownControlFilter> DrillDownControlFilters { get; set; }
        public DbSet<ComponentFilter> ComponentFilters { get; set; }
        public DbSet<ControlFilter> ControlFilters { get; set; }
        public DbSet<WidgetFigure> WidgetFigures { get; set; }
        public DbSet<WidgetComponent> WidgetComponents { get; set; }
        public DbSet<DashBoardEntity> Dashboards { get; set; }
        public DbSet<DashboardComponent> DashboardComponents { get; set; }
        public DbSet<DashboardComponentFilter> DashboardComponentFilters { get; set; }
        public DbSet<GeneralComponent> GeneralComponents { get; set; }
        #endregion
        /// <summary>
        /// Leaves _appSettings null, which OnModelCreating tolerates through the null-conditional
        /// access.
        /// </summary>
        public EfDashboardDbContext(DbContextOptions<EfDashboardDbContext> options)
        : base(options)
        {
        }
        private readonly IOptions<DashboardSettings> _appSettings;

        public EfDashboardDbContext(DbContextOptions<EfDashboardDbContext> options,
            IOptions<DashboardSettings> appSettings)
            : base(options)
        {
            _appSettings = appSettings;
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Picks up every IEntityTypeConfiguration<T> implementation in this assembly, so keys,
            // relations and table mappings are defined in those classes rather than here.
            modelBuilder.ApplyConfigurationsFromAssembly(typeof(EfDashboardDbContext).Assembly);
            // Sets the schema for mapped tables that do not name one themselves; a null value,
            // from the options-only constructor, sets no default schema.
            modelBuilder.HasDefaultSchema(_appSettings?.Value.DefaultSchema);
        }
    }
}
