using System;
using System.IO;

namespace Lorvator.Standards
{
    /// <summary>
    /// The standards files installed in the Standards folder beside the program's assembly.
    /// </summary>
    public class XmlStandards
    {
        /// <summary>The Standards folder beside the program's assembly.</summary>
        internal static string StandardsDirectory
        {
            get { return Path.Combine(Lorvator.Data.Data.AssemblyDirectory, "Standards"); }
        }

        /// <summary>
        /// The file names (without folder, e.g. "CCSS_Math.xml") of the installed standards files;
        /// an empty array when the Standards folder is missing.
        /// </summary>
        public string[] InstalledStandards()
        {
            if (!Directory.Exists(StandardsDirectory))
                return new string[0];
            string[] paths = Directory.GetFiles(StandardsDirectory, "*.xml");
            string[] names = new string[paths.Length];
            for (int i = 0; i < paths.Length; ++i)
                names[i] = Path.GetFileName(paths[i]);
            Array.Sort(names, StringComparer.OrdinalIgnoreCase);
            return names;
        }

        /// <summary>True when the standards file of that name (case-insensitive) is installed.</summary>
        public bool StandardInstalled(string name)
        {
            return FindFile(name) != null;
        }

        /// <summary>
        /// The full path of the installed standards file of that name, matched without regard
        /// to case; null when it is not installed.
        /// </summary>
        internal static string FindFile(string name)
        {
            if (String.IsNullOrEmpty(name) || name.IndexOfAny(new[] { '/', '\\' }) >= 0)
                return null;
            foreach (string installed in new XmlStandards().InstalledStandards())
            {
                if (String.Equals(installed, name, StringComparison.OrdinalIgnoreCase))
                    return Path.Combine(StandardsDirectory, installed);
            }
            return null;
        }
    }
}
