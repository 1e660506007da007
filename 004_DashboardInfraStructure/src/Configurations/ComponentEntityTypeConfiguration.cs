/*
 * Maps the base component type and everything attached to it: owned drill-down filter collections
 * in their own tables, a data source that loads automatically, the parent control, and a
 * many-to-many link to filters through an explicit join entity. The last step gives each subtype
 * of Component its own table, joined to the base table by key.
 */
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.SqlServer.Storage.Internal;
using System;

namespace Dashboard.Infrastructure.Configurations
{
    public class ComponentEntityTypeConfiguration : IEntityTypeConfiguration<Component>
    {
        public void Configure(EntityTypeBuilder<Component> builder)
        {
            // Each drill-down control filter is owned by its component, so it has no DbSet of its
            // own and is saved and deleted along with it. Its key and owner link use shadow
            // properties named by string, not CLR properties.
            builder.OwnsMany(c => c.DrillDownControlFilters, df => 
            {
                df.HasKey("Id");
                df.Property<Guid>("ComponentId");
                // Passing null as the owner navigation name means the owned row has no property
                // pointing back to its component; only the ComponentId column links them.
                df.WithOwner((string)null).HasForeignKey("ComponentId");
                // This is a second level of ownership: each drill-down control filter owns its
                // filters, linked by a nullable ControlId column that holds the parent's Id.
                df.OwnsMany(d => d.DrillDownFilters, f =>
                {
                    f.HasKey("Id");
                    f.Property<Guid?>("ControlId");
                    f.WithOwner((string)null).HasForeignKey("ControlId");
                });
            });

            builder.HasOne(x => x.DataSource).WithMany().HasForeignKey(x => x.DataSourceId);
            // AutoInclude makes every component query load its data source without an explicit
            // Include.
            builder.Navigation(x => x.DataSource).AutoInclude(true);

            builder.HasOne(p => p.Control)
                .WithMany(c => c.DirectComponents)
                .HasForeignKey(c => c.ControlId);


            // ComponentFilter is the join row. Its two ids form the composite primary key, so a
            // component can be linked to a given filter at most once.
            builder.HasMany(p => p.DirectFilters)
                .WithMany(x => x.Components)
                .UsingEntity<ComponentFilter>(
                    j => j
                        .HasOne(pt => pt.Filter)
                        .WithMany(x => x.ComponentFilters)
                        .HasForeignKey(pt => pt.FilterId).OnDelete(DeleteBehavior.NoAction),
                    j => j
                        .HasOne(pt => pt.Component)
                        .WithMany(t => t.DirectComponentFilters)
                        .HasForeignKey(pt => pt.ComponentId).OnDelete(DeleteBehavior.NoAction),
                    j =>
                    {
                        j.HasKey(t => new { ComponentId = t.ComponentId, FilterId = t.FilterId });
                    });

            // Table-per-type: base columns live in the Component table and each derived type adds
            // a table that shares the key, so reading a subtype needs joins.
            builder.UseTptMappingStrategy();
        }
    }
}
