/*
 * Rewrites an embedded report definition so that its display text appears in the current language,
 * then loads the rewritten definition back into the report. Localize reads the XML named by the
 * report's ReportEmbeddedResource. It picks each Value, ToolTip, Label and Caption element that
 * carries an rd:LocID attribute and hands it to LocalizeNode. LocalizeNode looks up a translation
 * by that ID through SharedLocalizer. Plain text is replaced whole, while in expressions starting
 * with "=" only the English wording inside the expression is swapped.
 */
#region Using Directives

using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Microsoft.Reporting.WinForms;
using static Lorvator.Languages.ReadCsv;

#endregion

namespace Lorvator.Reporting.MicrosoftReports
{
    class ReportLocalizer
    {
        public static void Localize(LocalReport report)
        {
            XmlDocument d = new XmlDocument();
            // With no resolver, loading does not fetch any external resources that the XML refers
            // to.
            d.XmlResolver = null;
            try
            {
                Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(report.ReportEmbeddedResource);
                d.Load(s);
                s.Close();
            }
            catch (Exception)
            {
                // If the resource is missing or is not valid XML, the report keeps its untouched
                // definition.
                return;
            }
            XmlNamespaceManager m = new XmlNamespaceManager(d.NameTable);
            // Only elements in this report-definition namespace match the nm: queries below; a
            // definition using another namespace URI yields no nodes and is loaded back unchanged.
            m.AddNamespace("nm", "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition");
            m.AddNamespace("rd", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");

            string[] toLocalize = new string[] { "Value", "ToolTip", "Label", "Caption" };

            foreach (string tag in toLocalize)
            {
                foreach (System.Xml.XmlNode node in d.DocumentElement.SelectNodes(string.Format("//nm:{0}[@rd:LocID]", tag), m))
                {
                    LocalizeNode(node);
                }
            }

            // The original source is cleared before the edited XML, serialized from the document
            // root, is loaded through LoadReportDefinition.
            report.ReportEmbeddedResource = null;
            report.ReportPath = string.Empty;
            using (System.IO.StringReader rdr = new System.IO.StringReader((d.DocumentElement.OuterXml)))
            {
                report.LoadReportDefinition(rdr);
            }
        }

        static void LocalizeNode(XmlNode node)
        {
            String nodeValue = node.InnerText;

            // Some special cases... if the node value is empty, we can skip it.
            if (String.IsNullOrEmpty(nodeValue))
                return;

            // The XPath filter already required this attribute on every selected node.
            string localID = node.Attributes["rd:LocID"].Value;

            if (nodeValue.StartsWith("="))
            {
                String result = string.Empty;
                int localValue;
                // Try to parse as an int. If the int fails, then its a text ID.
                // If the int succeeds, then it is a key
                if (!int.TryParse(localID, out localValue))
                {
                    SharedLocalizer.Translate(ref result, localID);
                }
                else
                {
                    SharedLocalizer.Translate(ref result, localValue);
                }
                // If Translate leaves result empty, the expression stays as written.
                if (result != string.Empty)
                {
                    String englishReport = SharedLocalizer.GetEnglish(result);
                    // When the translation equals its English form, there is nothing to swap.
                    if (result != englishReport)
                    {
                        StringBuilder builder = new StringBuilder(node.InnerText);
                        int i = 0;
                        while ((i = builder.ToString().IndexOf(englishReport, i, StringComparison.Ordinal)) != -1)
                        {
                            // A match counts only when it ends the text or is followed by a
                            // non-letter. For example, English "Total" in "=\"Total: \" & Totals"
                            // is replaced at the first place, where ':' follows, but skipped in
                            // "Totals", where 's' follows and i just moves past it.
                            if (i + englishReport.Length >= builder.Length || !Char.IsLetter(builder[i + englishReport.Length]))
                            {
                                builder.Remove(i, englishReport.Length);
                                builder.Insert(i, result);
                                // Moving past the inserted text stops a translation that contains
                                // the English word from being matched again.
                                i += result.Length;
                            }
                            else
                            {
                                i += englishReport.Length;
                            }
                        }
                        node.InnerText = builder.ToString();
                    }
                }
            }
            else
            {
                // An InvalidCastException raised during lookup is swallowed, which leaves this
                // node's text as it was.
                try
                {
                    // Starting from the current text means the node keeps that text if Translate
                    // leaves result unchanged.
                    String result = node.InnerText;
                    int localValue;
                    // Try to parse as an int. If the int fails, then its a text ID.
                    // If the int succeeds, then it is a key
                    if (!int.TryParse(localID, out localValue))
                    {
                        SharedLocalizer.Translate(ref result, localID);
                    }
                    else
                    {
                        SharedLocalizer.Translate(ref result, localValue);
                    }

                    node.InnerText = result;
                }
                catch (InvalidCastException)
                {
                }
            }
        }
    }
}
