/*
 * Caches CultureInfo objects by locale name in one shared concurrent dictionary, building each
 * culture on first request and caching the invariant culture for names the constructor rejects.
 */
using System.Collections.Concurrent;
using System.Globalization;

namespace Fenmeren.MessageFormat.Helpers
{
    public static class CultureCache
    {
        private static ConcurrentDictionary<string, CultureInfo> cultures = new ConcurrentDictionary<string, CultureInfo>();

        public static CultureInfo GetCultureInfo(string locale)
        {
            if (!cultures.ContainsKey(locale))
            {
                try
                {
                    // Failed names are stored too, so later calls with the same name skip the
                    // constructor.
                    cultures[locale] = new CultureInfo(locale);
                }
                catch (CultureNotFoundException)
                {
                    // Invariant Culture
                    cultures[locale] = CultureInfo.InvariantCulture;
                }
            }

            return cultures[locale];
        }
    }
}
