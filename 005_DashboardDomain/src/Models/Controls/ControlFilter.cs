/*
 * Links a filter to a control, recording its display order, optional default value and clear
 * query, and an optional FilterQuery. IsMandatory stays null when it was never set.
 */
using Dashboard.Domain.Models.Filters;
using System;

namespace Dashboard.Domain.Models.Controls
{
    public class ControlFilter : Entity
    {
        public Control Control { get; set; }
        public Filter Filter { get; set; }
        public Guid ControlId { get; set; }
        public Guid FilterId { get; set; }
        public FilterQuery? FilterQuery { get; set; }
        public Guid? FilterQueryId { get; set; }
        public int FilterOrder { get; set; }
        public string? ClearDefaultValueQuery { get; set; }
        public string? DefaultValue { get; set; }
        public bool? IsMandatory { get; set; }
    }
}
