/*
 * Links one component to one filter, optionally tied to a FilterQuery through the nullable
 * FilterQueryId.
 */
using Dashboard.Domain.Models.Filters;
using System;

namespace Dashboard.Domain.Models.Components
{
    public class ComponentFilter : Entity
    {
        public Component Component { get; set; }
        public Filter Filter { get; set; }
        public Guid ComponentId { get; set; }
        public Guid FilterId { get; set; }
        public Guid? FilterQueryId { get; set; }
        public FilterQuery FilterQuery { get; set; }
    }
}
