/*
 * Gives text filters their own table.
 */
using Dashboard.Domain.Models.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.SqlServer.Storage.Internal;

namespace Dashboard.Infrastructure.Configurations
{
    public class TextFilterConfiguration : IEntityTypeConfiguration<TextFilter>
    {
        public void Configure(EntityTypeBuilder<TextFilter> builder)
        {
            // Text-filter columns are stored in TextFilter, so reading one joins this table with
            // the base filter table.
            builder.ToTable("TextFilter");
        }
    }
}
