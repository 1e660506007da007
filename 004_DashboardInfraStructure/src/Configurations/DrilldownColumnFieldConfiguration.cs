/*
 * Maps the link entity between two drill-down columns, one acting as parent and the other as
 * child.
 */
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Components;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Dashboard.Infrastructure.Configurations
{
    public class DrilldownColumnFieldConfiguration : IEntityTypeConfiguration<DrilldownColumnField>
    {
        public void Configure(EntityTypeBuilder<DrilldownColumnField> builder)
        {
            // The same link row carries two separate relationships: ParentId feeds the parent's
            // ChildDrilldownColumns, and ChildId feeds the child's ParentDrilldownColumns.
            // Restrict blocks deleting either end while a link still references it.
            builder.HasOne(e => e.Parent)
                .WithMany(e => e.ChildDrilldownColumns)
                .HasForeignKey(e => e.ParentId)
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(e => e.Child)
                .WithMany(e => e.ParentDrilldownColumns)
                .HasForeignKey(e => e.ChildId)
                .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
