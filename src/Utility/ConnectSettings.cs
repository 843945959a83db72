using System;
using System.IO;
using System.Xml;

namespace Lorvator.Utility
{
    /// <summary>
    /// The settings of ConnectSettings.xml beside the program's assembly:
    /// <code>
    /// &lt;ConnectSettings&gt;
    ///   &lt;State&gt;Texas&lt;/State&gt;
    ///   &lt;PreferCommonCoreStandards&gt;true&lt;/PreferCommonCoreStandards&gt;
    /// &lt;/ConnectSettings&gt;
    /// </code>
    /// </summary>
    public class ConnectSettings
    {
        /// <summary>The full state name, e.g. "Texas"; empty when none is set.</summary>
        public string State { get; set; } = "";

        /// <summary>Whether Common Core standards are preferred over a state's own standards.</summary>
        public bool PreferCommonCoreStandards { get; set; } = true;

        /// <summary>
        /// Reads ConnectSettings.xml beside the program's assembly. A missing or unreadable file,
        /// or a missing or invalid value, gives the default (State "", PreferCommonCoreStandards true).
        /// </summary>
        public static ConnectSettings FromDefaultFile()
        {
            ConnectSettings settings = new ConnectSettings();
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(Path.Combine(Lorvator.Data.Data.AssemblyDirectory, "ConnectSettings.xml"));

                XmlNode state = document.SelectSingleNode("/ConnectSettings/State");
                if (state != null)
                    settings.State = state.InnerText.Trim();

                XmlNode prefer = document.SelectSingleNode("/ConnectSettings/PreferCommonCoreStandards");
                if (prefer != null)
                {
                    try
                    {
                        settings.PreferCommonCoreStandards = XmlConvert.ToBoolean(prefer.InnerText);
                    }
                    catch (FormatException)
                    {
                        // keep the default
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is XmlException)
            {
                return new ConnectSettings();
            }
            return settings;
        }
    }
}
