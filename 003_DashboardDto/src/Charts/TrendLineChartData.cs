/*
 * One trend line point: a date on x and a double on y.
 */
using System;

namespace Dashboard.Dto.Charts
{  
        public class TrendLineChartData
        {
            public DateTime XValue { get; set; }
            public double YValue { get; set; }
        }
    

}
