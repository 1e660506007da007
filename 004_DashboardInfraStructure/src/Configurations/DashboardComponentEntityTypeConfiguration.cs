/*
 * Ties each dashboard component to the dashboard that holds it.
 */
using Dashboard.Domain.Models.Dashboards;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.SqlServer.Storage.Internal;

namespace Dashboard.Infrastructure.Configurations
{
    internal class DashboardComponentEntityTypeConfiguration : IEntityTypeConfiguration<DashboardComponent>
    {
        public void Configure(EntityTypeBuilder<DashboardComponent> builder)
        {
            // One dashboard has many components, reached through DashboardComponents. DashboardId
            // is the foreign key, and because OnDelete is not called, EF conventions decide the
            // delete behavior.
            builder.HasOne(a => a.Dashboard)
                    .WithMany(u => u.DashboardComponents)
                    .HasForeignKey(a => a.DashboardId);
        }
    }
}
