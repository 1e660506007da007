/*
 * Maps the dashboard entity hierarchy and its stored configuration.
 */
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Dashboards;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Dashboard.Infrastructure.Configurations
{
    public class DashboardEntityTypeConfiguration : IEntityTypeConfiguration<DashBoardEntity>
    {
        public void Configure(EntityTypeBuilder<DashBoardEntity> builder)
        {
            // Table-per-hierarchy: the base type and any derived types share one table and are
            // told apart by a discriminator column.
            builder.UseTphMappingStrategy();

            // The configuration and its Options list are kept as JSON in a single column of the
            // dashboard table.
            builder.OwnsOne(control => control.Configuration, ownedNavigationBuilder =>
            {
                ownedNavigationBuilder.ToJson();
                ownedNavigationBuilder.OwnsMany(x => x.Options);
            });
        }
    }
}
