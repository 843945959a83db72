using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Lorvator.Languages
{
    /// <summary>
    /// Texts of one interface language and of English, by string ID, read from two CSV files
    /// (lines "ID,Text"; Text in double quotes when it holds commas or quotes).
    /// </summary>
    public class Localizer
    {
        readonly SortedDictionary<int, string> language;
        readonly SortedDictionary<int, string> english;

        /// <summary>
        /// Reads the interface language's file and the English file (paths). A missing file
        /// gives no texts.
        /// </summary>
        public Localizer(string languageFile, string englishFile)
        {
            bool sameFile = string.Equals(Path.GetFullPath(languageFile), Path.GetFullPath(englishFile), StringComparison.OrdinalIgnoreCase);
            english = Read(englishFile);
            language = sameFile ? english : Read(languageFile);
            IsEnglish = sameFile || string.Equals(Path.GetFileNameWithoutExtension(languageFile), "English", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when the interface language is English.
        /// </summary>
        internal bool IsEnglish { get; }

        /// <summary>
        /// The text of a member of a <see cref="Strings"/> enum, whose value is the string ID.
        /// </summary>
        public string this[Enum id]
        {
            get { return GetStringID(Convert.ToInt32(id)); }
        }

        /// <summary>
        /// The interface language's text for the ID, else the English text, else an empty string.
        /// </summary>
        public string GetStringID(int id)
        {
            string text;
            if (language.TryGetValue(id, out text) || english.TryGetValue(id, out text))
                return text;
            return string.Empty;
        }

        /// <summary>
        /// Sets text to the interface language's text for the ID; leaves it unchanged when there
        /// is none.
        /// </summary>
        public void Translate(ref string text, int id)
        {
            string translation;
            if (language.TryGetValue(id, out translation))
                text = translation;
        }

        /// <summary>
        /// Sets text to the interface language's text for the ID whose English text is textId
        /// (exact match first, then ignoring case); leaves it unchanged when there is none.
        /// </summary>
        public void Translate(ref string text, string textId)
        {
            int id;
            if (FindId(english, textId, StringComparison.Ordinal, out id)
                || FindId(english, textId, StringComparison.OrdinalIgnoreCase, out id))
            {
                Translate(ref text, id);
            }
        }

        /// <summary>
        /// The English text of the ID whose interface-language text is text; text itself when
        /// there is none.
        /// </summary>
        public string GetEnglish(string text)
        {
            int id;
            string englishText;
            if (FindId(language, text, StringComparison.Ordinal, out id) && english.TryGetValue(id, out englishText))
                return englishText;
            return text;
        }

        /// <summary>
        /// The lowest ID whose text equals text.
        /// </summary>
        static bool FindId(SortedDictionary<int, string> texts, string text, StringComparison comparison, out int id)
        {
            foreach (KeyValuePair<int, string> entry in texts)
            {
                if (string.Equals(entry.Value, text, comparison))
                {
                    id = entry.Key;
                    return true;
                }
            }
            id = 0;
            return false;
        }

        /// <summary>
        /// Reads "ID,Text" lines. Blank lines, lines whose ID is not a number (a header) and empty
        /// texts are skipped; a later line for the same ID wins.
        /// </summary>
        static SortedDictionary<int, string> Read(string file)
        {
            SortedDictionary<int, string> texts = new SortedDictionary<int, string>();
            if (!File.Exists(file))
                return texts;

            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                int comma = line.IndexOf(',');
                int id;
                if (comma < 0 || !int.TryParse(line.Substring(0, comma).Trim(), out id))
                    continue;
                string text = Unquote(line.Substring(comma + 1));
                if (text.Length > 0)
                    texts[id] = text;
            }
            return texts;
        }

        /// <summary>
        /// The text of a field: a field starting with a double quote ends at the closing quote,
        /// and a doubled quote inside it is one quote.
        /// </summary>
        static string Unquote(string field)
        {
            if (!field.StartsWith("\""))
                return field;

            StringBuilder text = new StringBuilder();
            for (int i = 1; i < field.Length; i++)
            {
                if (field[i] == '"')
                {
                    if (i + 1 < field.Length && field[i + 1] == '"')
                        i++;
                    else
                        break;
                }
                text.Append(field[i]);
            }
            return text.ToString();
        }
    }
}
