using System;
using System.Globalization;
using System.IO;

namespace Lorvator.Languages
{
    /// <summary>
    /// Gives the program's shared <see cref="Localizer"/>, which reads Languages/&lt;language&gt;.csv
    /// beside the program's assembly for the interface language, and always Languages/English.csv.
    /// </summary>
    public static class ReadCsv
    {
        static readonly object sync = new object();
        static Localizer sharedLocalizer;

        /// <summary>
        /// The localizer for the interface language, created on first use. Tests may set another one.
        /// </summary>
        public static Localizer SharedLocalizer
        {
            get
            {
                lock (sync)
                {
                    if (sharedLocalizer == null)
                    {
                        string folder = LanguagesFolder();
                        string englishFile = Path.Combine(folder, "English.csv");
                        string languageFile = englishFile;
                        try
                        {
                            string file = Path.Combine(folder, InterfaceLanguage() + ".csv");
                            if (File.Exists(file))
                                languageFile = file;
                        }
                        catch (ArgumentException)
                        {
                            // A language name that is no valid file name: English.
                        }
                        sharedLocalizer = new Localizer(languageFile, englishFile);
                    }
                    return sharedLocalizer;
                }
            }
            internal set
            {
                lock (sync)
                {
                    sharedLocalizer = value;
                }
            }
        }

        /// <summary>
        /// True when the interface language is English.
        /// </summary>
        public static bool IsEnglish
        {
            get { return SharedLocalizer.IsEnglish; }
        }

        /// <summary>
        /// The English name of the current UI culture's neutral language, e.g. "Spanish";
        /// "English" for the invariant culture.
        /// </summary>
        static string InterfaceLanguage()
        {
            CultureInfo ui = CultureInfo.CurrentUICulture;
            if (ui.Equals(CultureInfo.InvariantCulture) || string.IsNullOrEmpty(ui.Name))
                return "English";
            try
            {
                return new CultureInfo(ui.TwoLetterISOLanguageName).EnglishName;
            }
            catch (ArgumentException)
            {
                return "English";
            }
        }

        /// <summary>
        /// The Languages folder beside the program's assembly.
        /// </summary>
        static string LanguagesFolder()
        {
            return Path.Combine(Lorvator.Data.Data.AssemblyDirectory, "Languages");
        }
    }
}
