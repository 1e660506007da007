/*
 * Maps the filters attached to a dashboard component and makes their filter query load with them.
 */
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Dashboards;
using Dashboard.Domain.Models.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Dashboard.Infrastructure.Configurations
{
    public class DashboardComponentFilterEntityTypeConfiguration : IEntityTypeConfiguration<DashboardComponentFilter>
    {
        public void Configure(EntityTypeBuilder<DashboardComponentFilter> builder)
        {
            // Every query that returns these filters also loads FilterQuery without an Include.
            builder.Navigation(x => x.FilterQuery).AutoInclude(true);

            // Each filter belongs to one dashboard component through DashboardComponentId and
            // appears in that component's DashboardComponentFilters collection.
            builder.HasOne(a => a.DashboardComponent).WithMany(u => u.DashboardComponentFilters).HasForeignKey(a => a.DashboardComponentId);
        }
    }
}
