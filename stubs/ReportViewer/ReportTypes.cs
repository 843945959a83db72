// Stand-in for the Microsoft report viewer (Microsoft.Reporting.WinForms). The real one is a
// renderer and is not rebuilt here. Written only from the program's callers
// (src/MSReportViewer.cs, src/MicrosoftReports/ReportLocalizer.cs), with only the members they call.

using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Text;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>Called by <see cref="LocalReport.Render"/> once per page for the stream to write it to.</summary>
    public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);

    /// <summary>Named data for a DataSet of the layout: a DataTable, a BindingSource or another list.</summary>
    public sealed class ReportDataSource
    {
        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    /// <summary>A value for a parameter that the layout declares.</summary>
    public sealed class ReportParameter
    {
        public ReportParameter(string name, string value, bool visible)
        {
            Name = name;
            Values = new List<string> { value };
        }

        public string Name { get; }

        public IList<string> Values { get; }
    }

    /// <summary>Page size and margins of a layout, in hundredths of an inch.</summary>
    public sealed class ReportPageSettings
    {
        internal ReportPageSettings(PaperSize paperSize, Margins margins)
        {
            PaperSize = paperSize;
            Margins = margins;
        }

        public PaperSize PaperSize { get; }

        public Margins Margins { get; }
    }

    /// <summary>A rendering warning. The stand-in never produces any.</summary>
    public sealed class Warning
    {
        private Warning()
        {
        }
    }
}
