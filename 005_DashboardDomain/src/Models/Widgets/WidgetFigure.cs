/*
 * One widget figure: an aggregate over a column, or over every measure of the widget's stream when
 * IsMeasure is set. It has an optional SQL condition and a position used for ordering.
 */
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Domain.Models.Widgets;

public class WidgetFigure : Entity
{
    public string Title { get; set; }

    public ColumnField Column { get; set; }

    public Guid? ColumnId { get; set; }

    public AggregateEnum Calculation { get; set; }

    public string Condition { get; set; }

    public bool IsMeasure { get; set; }

    public int Order { get; set; }

    public Guid WidgetComponentId { get; set; }
}
