namespace Melrotra.Localization
{
    using System.Collections.Generic;

    /// <summary>
    /// Resolves texts by key from the loaded translations; without a translation the default text
    /// stays.
    /// </summary>
    public static class MultisegmentStringResolver
    {
        private static readonly Dictionary<string, string> Translations = new Dictionary<string, string>();

        public static string CreateText(string key, string defaultText)
        {
            string text;
            return Translations.TryGetValue(key, out text) ? text : defaultText;
        }

        /// <summary>
        /// Replaces the loaded translations.
        /// </summary>
        public static void LoadTranslations(IDictionary<string, string> translations)
        {
            Translations.Clear();
            foreach (var translation in translations)
            {
                Translations[translation.Key] = translation.Value;
            }
        }
    }
}
