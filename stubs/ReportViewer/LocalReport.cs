// Stand-in for the Microsoft report viewer (Microsoft.Reporting.WinForms). The real one is a
// renderer and is not rebuilt here. Written only from the program's callers
// (src/MSReportViewer.cs, src/MicrosoftReports/ReportLocalizer.cs), with only the members they call.

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// A report processed on this machine: a layout (an embedded resource or a loaded definition),
    /// its data sources and parameter values.
    /// </summary>
    public sealed class LocalReport
    {
        private string embeddedResource;
        private Assembly resourceAssembly;
        private string definition;
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();

        internal LocalReport()
        {
        }

        public Collection<ReportDataSource> DataSources { get; } = new Collection<ReportDataSource>();

        /// <summary>
        /// Name of a manifest resource of the assembly that sets this property. A non-null value
        /// replaces a definition loaded with <see cref="LoadReportDefinition"/>.
        /// </summary>
        public string ReportEmbeddedResource
        {
            get
            {
                return embeddedResource;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                embeddedResource = value;
                resourceAssembly = Assembly.GetCallingAssembly();
                if (value != null)
                {
                    definition = null;
                }
                parameters.Clear();
            }
        }

        /// <summary>Kept only; the stand-in reads no layout files.</summary>
        public string ReportPath { get; set; }

        public void LoadReportDefinition(TextReader report)
        {
            if (report == null)
            {
                throw new ArgumentNullException(nameof(report));
            }
            definition = report.ReadToEnd();
            parameters.Clear();
        }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }
            ReportLayout layout = ReadLayoutOrThrow();
            var accepted = new List<ReportParameter>();
            foreach (ReportParameter parameter in parameters)
            {
                if (parameter == null)
                {
                    throw new ArgumentNullException(nameof(parameters));
                }
                if (!layout.ParameterNames.Contains(parameter.Name))
                {
                    throw new ArgumentException(
                        "The report does not declare the parameter '" + parameter.Name + "'.", nameof(parameters));
                }
                accepted.Add(parameter);
            }
            foreach (ReportParameter parameter in accepted)
            {
                this.parameters.RemoveAll(p => p.Name == parameter.Name);
                this.parameters.Add(parameter);
            }
        }

        public ReportPageSettings GetDefaultPageSettings()
        {
            ReportLayout layout = ReadLayoutOrThrow();
            return new ReportPageSettings(
                new PaperSize("Custom", layout.PageWidth, layout.PageHeight),
                new Margins(layout.LeftMargin, layout.RightMargin, layout.TopMargin, layout.BottomMargin));
        }

        /// <summary>
        /// Only the "Image" format: writes one blank EMF page (header and end records) through
        /// <paramref name="createStream"/>, sized from the PageWidth and PageHeight of
        /// <paramref name="deviceInfo"/> (numbers with a decimal point; any other text throws), else from the layout.
        /// </summary>
        public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
        {
            // Any format other than Image throws NotSupportedException here, whereas the real
            // LocalReport also renders formats such as PDF and Excel.
            if (!string.Equals(format, "Image", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("The report viewer stand-in renders only the Image format.");
            }
            if (createStream == null)
            {
                throw new ArgumentNullException(nameof(createStream));
            }
            ReportLayout layout = ReadLayoutOrThrow();
            string error = CheckDataSources(layout);
            if (error != null)
            {
                throw new InvalidOperationException(error);
            }

            int width = layout.PageWidth;
            int height = layout.PageHeight;
            // Of the device info only PageWidth and PageHeight are read and the page is always
            // EMF; the real Image renderer also honours other elements such as OutputFormat, and
            // produces TIFF when that is not given.
            if (!string.IsNullOrEmpty(deviceInfo))
            {
                var info = new XmlDocument();
                info.XmlResolver = null;
                try
                {
                    info.LoadXml(deviceInfo);
                }
                catch (XmlException ex)
                {
                    throw new ArgumentException("The device info is not valid XML.", nameof(deviceInfo), ex);
                }
                width = ReadSize(info.DocumentElement, "PageWidth", width);
                height = ReadSize(info.DocumentElement, "PageHeight", height);
            }

            // A single stream holding one blank page is requested whatever the layout contains,
            // while the real renderer draws the report's content and, for EMF output, asks for one
            // stream per page.
            Stream stream = createStream("Page1", "emf", null, "image/x-emf", false);
            EmfPage.Write(stream, width, height);
            // Warnings are always an empty array here, unlike the real Render, which reports
            // warnings raised while processing the report.
            warnings = new Warning[0];
        }

        internal IList<ReportParameter> Parameters
        {
            get { return parameters; }
        }

        /// <summary>Reads the current layout; null with an error text when there is none.</summary>
        internal ReportLayout ReadLayout(out string error)
        {
            string xml = definition;
            if (xml == null)
            {
                if (string.IsNullOrEmpty(embeddedResource))
                {
                    error = "No report definition has been specified.";
                    return null;
                }
                Stream stream = resourceAssembly == null ? null : resourceAssembly.GetManifestResourceStream(embeddedResource);
                if (stream == null)
                {
                    error = "The report definition '" + embeddedResource + "' was not found in the resources of "
                        + (resourceAssembly == null ? "the calling assembly" : resourceAssembly.GetName().Name) + ".";
                    return null;
                }
                using (var reader = new StreamReader(stream))
                {
                    xml = reader.ReadToEnd();
                }
            }
            return ReportLayout.Parse(xml, out error);
        }

        /// <summary>An error text naming each DataSet of the layout that has no data source, else null.</summary>
        internal string CheckDataSources(ReportLayout layout)
        {
            var missing = new StringBuilder();
            foreach (string dataSet in layout.DataSetNames)
            {
                if (FindDataSource(dataSet) == null)
                {
                    missing.AppendLine("No data source has been supplied for the DataSet '" + dataSet + "'.");
                }
            }
            return missing.Length == 0 ? null : missing.ToString().TrimEnd();
        }

        internal ReportDataSource FindDataSource(string name)
        {
            foreach (ReportDataSource source in DataSources)
            {
                if (source != null && source.Name == name)
                {
                    return source;
                }
            }
            return null;
        }

        private ReportLayout ReadLayoutOrThrow()
        {
            string error;
            ReportLayout layout = ReadLayout(out error);
            if (layout == null)
            {
                throw new InvalidOperationException(error);
            }
            return layout;
        }

        private static int ReadSize(XmlElement parent, string name, int fallback)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.LocalName == name)
                {
                    int size = ReportLayout.ParseSize(node.InnerText, -1);
                    if (size < 0)
                    {
                        throw new ArgumentException("The device info " + name + " '" + node.InnerText + "' is not a size.", "deviceInfo");
                    }
                    return size;
                }
            }
            return fallback;
        }
    }

    /// <summary>What the stand-in reads from an RDL 2005 layout.</summary>
    internal sealed class ReportLayout
    {
        private const string RdlNamespace = "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition";

        public List<string> DataSetNames { get; } = new List<string>();
        public List<string> ParameterNames { get; } = new List<string>();
        public List<string> Texts { get; } = new List<string>();

        // Hundredths of an inch.
        public int PageWidth { get; private set; }
        public int PageHeight { get; private set; }
        public int LeftMargin { get; private set; }
        public int RightMargin { get; private set; }
        public int TopMargin { get; private set; }
        public int BottomMargin { get; private set; }

        public static ReportLayout Parse(string xml, out string error)
        {
            var document = new XmlDocument();
            document.XmlResolver = null;
            try
            {
                document.LoadXml(xml);
            }
            catch (XmlException ex)
            {
                error = "The report definition is not valid XML: " + ex.Message;
                return null;
            }
            XmlElement root = document.DocumentElement;
            if (root.LocalName != "Report" || root.NamespaceURI != RdlNamespace)
            {
                error = "The report definition is not an RDL 2005 report (root element <Report> in namespace "
                    + RdlNamespace + ").";
                return null;
            }

            var names = new XmlNamespaceManager(document.NameTable);
            names.AddNamespace("nm", RdlNamespace);
            var layout = new ReportLayout();
            foreach (XmlElement node in root.SelectNodes("nm:DataSets/nm:DataSet[@Name]", names))
            {
                layout.DataSetNames.Add(node.GetAttribute("Name"));
            }
            foreach (XmlElement node in root.SelectNodes("nm:ReportParameters/nm:ReportParameter[@Name]", names))
            {
                layout.ParameterNames.Add(node.GetAttribute("Name"));
            }
            foreach (XmlElement node in root.SelectNodes("//nm:Textbox/nm:Value", names))
            {
                string text = node.InnerText.Trim();
                if (text.Length > 0 && !text.StartsWith("=", StringComparison.Ordinal))
                {
                    layout.Texts.Add(text);
                }
            }
            layout.PageWidth = ReadSize(root, names, "PageWidth", 850);
            layout.PageHeight = ReadSize(root, names, "PageHeight", 1100);
            layout.LeftMargin = ReadSize(root, names, "LeftMargin", 100);
            layout.RightMargin = ReadSize(root, names, "RightMargin", 100);
            layout.TopMargin = ReadSize(root, names, "TopMargin", 100);
            layout.BottomMargin = ReadSize(root, names, "BottomMargin", 100);
            error = null;
            return layout;
        }

        /// <summary>A size such as "8.5in", "2.54cm", "25mm", "72pt" or "6pc" in hundredths of an inch.</summary>
        public static int ParseSize(string text, int fallback)
        {
            text = (text ?? string.Empty).Trim();
            if (text.Length < 3)
            {
                return fallback;
            }
            double perUnit;
            switch (text.Substring(text.Length - 2).ToLowerInvariant())
            {
                case "in": perUnit = 100.0; break;
                case "cm": perUnit = 100.0 / 2.54; break;
                case "mm": perUnit = 10.0 / 2.54; break;
                case "pt": perUnit = 100.0 / 72.0; break;
                case "pc": perUnit = 100.0 / 6.0; break;
                default: return fallback;
            }
            string number = text.Substring(0, text.Length - 2).Trim();
            double value;
            if (!double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return fallback;
            }
            return (int)Math.Round(value * perUnit);
        }

        private static int ReadSize(XmlElement root, XmlNamespaceManager names, string name, int fallback)
        {
            XmlNode node = root.SelectSingleNode("nm:" + name, names);
            return node == null ? fallback : ParseSize(node.InnerText, fallback);
        }
    }

    /// <summary>Writes a blank EMF page: only the EMR_HEADER and EMR_EOF records.</summary>
    internal static class EmfPage
    {
        private const int HeaderSize = 108;
        private const int EofSize = 20;

        /// <summary>Width and height in hundredths of an inch.</summary>
        public static void Write(Stream stream, int width, int height)
        {
            width = Math.Max(width, 1);
            height = Math.Max(height, 1);
            // The reference device is the page itself at 96 dots per inch.
            int widthPixels = Math.Max((int)Math.Round(width * 0.96), 1);
            int heightPixels = Math.Max((int)Math.Round(height * 0.96), 1);
            int widthMicrometers = (int)Math.Round(width * 254.0);
            int heightMicrometers = (int)Math.Round(height * 254.0);

            var writer = new BinaryWriter(stream);
            // EMR_HEADER
            writer.Write(1);                            // iType
            writer.Write(HeaderSize);                   // nSize
            writer.Write(0);                            // rclBounds, device units, inclusive
            writer.Write(0);
            writer.Write(widthPixels - 1);
            writer.Write(heightPixels - 1);
            writer.Write(0);                            // rclFrame, 0.01 mm, inclusive
            writer.Write(0);
            writer.Write(widthMicrometers / 10 - 1);
            writer.Write(heightMicrometers / 10 - 1);
            writer.Write(0x464D4520);                   // dSignature " EMF"
            writer.Write(0x00010000);                   // nVersion
            writer.Write(HeaderSize + EofSize);         // nBytes
            writer.Write(2);                            // nRecords
            writer.Write((short)1);                     // nHandles
            writer.Write((short)0);                     // sReserved
            writer.Write(0);                            // nDescription
            writer.Write(0);                            // offDescription
            writer.Write(0);                            // nPalEntries
            writer.Write(widthPixels);                  // szlDevice
            writer.Write(heightPixels);
            writer.Write(widthMicrometers / 1000);      // szlMillimeters
            writer.Write(heightMicrometers / 1000);
            writer.Write(0);                            // cbPixelFormat
            writer.Write(0);                            // offPixelFormat
            writer.Write(0);                            // bOpenGL
            writer.Write(widthMicrometers);             // szlMicrometers
            writer.Write(heightMicrometers);
            // EMR_EOF
            writer.Write(14);                           // iType
            writer.Write(EofSize);                      // nSize
            writer.Write(0);                            // nPalEntries
            writer.Write(16);                           // offPalEntries
            writer.Write(EofSize);                      // nSizeLast
            writer.Flush();
        }
    }
}
