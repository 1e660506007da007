/*
 * Exposes one shared, settable string localizer for static access across components.
 */
using Dashboard.Dto.Localization;
using Microsoft.Extensions.Localization;

namespace Dashboard.UiComponents
{
    public static class StaticData
    {
        /// <summary>
        /// Stays null until assigned, so assign it before anything reads it.
        /// </summary>
        public static IStringLocalizer<DashboardResource> Loc;
    }
}
