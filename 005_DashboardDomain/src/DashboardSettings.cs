/*
 * Settings bag that StaticData exposes as IOptions<DashboardSettings>. DefaultSchema falls back to
 * "dashboard" when nothing sets it.
 */
using System;

namespace Dashboard.Domain
{
    public class DashboardSettings
    {
        public bool AllowCaching { get; set; }
        public int slidingExpirationInHours { get; set; }
        public Guid DashboardCommonControl { get; set; }
        public string ColorSet1 { get; set; }
        public string Oraclels { get; set; }
        public string DefaultSchema { get; set; } = "dashboard";
    }
}
