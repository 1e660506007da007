/*
 * Makes the filter query load with every control-to-filter join row.
 */
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Dashboard.Infrastructure.Configurations
{
    public class ControlFilterEntityTypeConfiguration : IEntityTypeConfiguration<ControlFilter>
    {
        public void Configure(EntityTypeBuilder<ControlFilter> builder)
        {
            // Applied on every query that returns ControlFilter rows, so reading a control's
            // filter links also brings their queries.
            builder.Navigation(x => x.FilterQuery).AutoInclude(true);
        }
    }
}
