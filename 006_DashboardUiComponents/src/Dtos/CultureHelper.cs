/*
 * Returns ArValue when the current thread culture's two-letter ISO language is "ar", and EnValue
 * for any other culture.
 */
using System.Threading;

namespace Dashboard.UiComponents.Dtos
{
    internal static class CultureHelper
    {
        internal static string GetCurrentLanguageString(string ArValue, string EnValue)
        {
            return Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.Equals("ar") ? ArValue : EnValue;
        }
    }
}
