namespace Melrotra.ApplicationCommon.Localization
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Melrotra.Localization;

    /// <summary>
    /// Reads Localization\&lt;culture name&gt;.xml beside the program for the current user interface
    /// culture; without that file the default texts stay.
    /// </summary>
    public class TranslationBootstrapper : ITranslationBootstrapper
    {
        public void LoadLocalization()
        {
            var path = Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory, "Localization", CultureInfo.CurrentUICulture.Name + ".xml");
            if (!File.Exists(path))
            {
                return;
            }

            MultisegmentStringResolver.LoadTranslations(
                XDocument.Load(path).Root.Elements("Text").ToDictionary(text => (string)text.Attribute("Key"), text => text.Value));
        }
    }
}
