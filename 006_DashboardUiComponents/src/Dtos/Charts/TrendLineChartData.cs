/*
 * One trend line point, pairing a date on x with a number on y.
 */
using System;

namespace Dashboard.UiComponents.Dtos.Charts;

public class TrendLineChartData
{
    public DateTime XValue { get; set; }

    public double YValue { get; set; }
}
