/*
 * Maps a control: its configuration as a JSON column, its filter values as a serialized string, a
 * one-sided many-to-many set of drill-down filters, and a many-to-many link to filters through the
 * ControlFilter join entity.
 */
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;

namespace Dashboard.Infrastructure.Configurations
{
    public class ControlEntityTypeConfiguration : IEntityTypeConfiguration<Control>
    {
        public void Configure(EntityTypeBuilder<Control> builder)
        {
            // ToJson stores the owned configuration, together with its nested Options collection,
            // in one JSON column of the control's table instead of in separate tables.
            builder.OwnsOne(c => c.Configuration, ownedNavigationBuilder =>
            {
                ownedNavigationBuilder.ToJson();
                ownedNavigationBuilder.OwnsMany(x => x.Options);
            });

            // Uses the same JSON string conversion as the analysis component's stream filters:
            // written with JsonConvert on save and parsed into a List of StreamControlFilters on
            // read.
            builder.Property(c => c.FilterValues).HasConversion(
                v => JsonConvert.SerializeObject(v),
                v => JsonConvert.DeserializeObject<List<StreamControlFilters>>(v));

            // No inverse navigation is given, so EF builds an implicit join table for this link.
            builder.HasMany(p => p.DrillDownFilters)
                .WithMany();

            builder.HasMany(p => p.Filters)
                .WithMany(x => x.Controls)
                .UsingEntity<ControlFilter>(
                    j => j
                        .HasOne(pt => pt.Filter)
                        .WithMany(x => x.ControlFilters)
                        .HasForeignKey(pt => pt.FilterId),
                    j => j
                        .HasOne(pt => pt.Control)
                        .WithMany(t => t.DirectControlFilters)
                        .HasForeignKey(pt => pt.ControlId),
                    j =>
                    {
                        // The key is the pair of control and filter ids, so linking the same pair
                        // twice violates the primary key.
                        j.HasKey(t => new { ControlId = t.ControlId, FilterId = t.FilterId });
                    });
        }
    }
}
