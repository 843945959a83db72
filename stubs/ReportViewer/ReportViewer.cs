// Stand-in for the Microsoft report viewer (Microsoft.Reporting.WinForms). The real one is a
// renderer and is not rebuilt here. Written only from the program's callers
// (src/MSReportViewer.cs, src/MicrosoftReports/ReportLocalizer.cs), with only the members they call.

using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// A control with a toolbar (Print button) that, on <see cref="RefreshReport"/>, shows what the
    /// real viewer would check instead of a rendered report. Child controls, found by Name:
    /// "ReportError" (a read-only TextBox, only when the report cannot be shown), otherwise
    /// "ReportTexts" (the layout's plain texts, one a line), "ReportParameters" ("Name: value", one a
    /// line) and one DataGridView per DataSet of the layout, named after the DataSet.
    /// The toolbar is the ToolStrip "ReportToolStrip" with the button "Print".
    /// </summary>
    public class ReportViewer : UserControl
    {
        private readonly Panel reportPanel;

        public ReportViewer()
        {
            LocalReport = new LocalReport();

            var printButton = new ToolStripButton("Print") { Name = "Print" };
            printButton.Click += PrintButtonClick;
            var toolStrip = new ToolStrip { Name = "ReportToolStrip", Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            toolStrip.Items.Add(printButton);

            reportPanel = new Panel { Name = "ReportPanel", Dock = DockStyle.Fill, AutoScroll = true };

            Controls.Add(reportPanel);
            Controls.Add(toolStrip);
        }

        /// <summary>Raised by the toolbar's Print button. The stand-in prints nothing itself.</summary>
        public event CancelEventHandler Print;

        public LocalReport LocalReport { get; }

        public void RefreshReport()
        {
            var shown = new Control[reportPanel.Controls.Count];
            reportPanel.Controls.CopyTo(shown, 0);
            reportPanel.Controls.Clear();
            foreach (Control old in shown)
            {
                old.Dispose();
            }

            string error;
            ReportLayout layout = LocalReport.ReadLayout(out error);
            if (layout != null)
            {
                error = LocalReport.CheckDataSources(layout);
            }
            if (error != null)
            {
                TextBox errorBox = AddTextBox("ReportError", error);
                errorBox.Dock = DockStyle.Fill;
                return;
            }

            AddTextBox("ReportTexts", string.Join(Environment.NewLine, layout.Texts));

            var parameters = new StringBuilder();
            foreach (ReportParameter parameter in LocalReport.Parameters)
            {
                parameters.AppendLine(parameter.Name + ": " + string.Join(", ", parameter.Values));
            }
            AddTextBox("ReportParameters", parameters.ToString().TrimEnd());

            foreach (string dataSet in layout.DataSetNames)
            {
                var caption = new Label { Text = dataSet, Dock = DockStyle.Top, AutoSize = true };
                AddToPanel(caption);

                var grid = new DataGridView
                {
                    Name = dataSet,
                    Dock = DockStyle.Top,
                    Height = 200,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    AllowUserToDeleteRows = false,
                };
                grid.DataSource = AsBindable(LocalReport.FindDataSource(dataSet).Value);
                AddToPanel(grid);
            }
        }

        private void PrintButtonClick(object sender, EventArgs e)
        {
            Print?.Invoke(this, new CancelEventArgs());
        }

        private TextBox AddTextBox(string name, string text)
        {
            int lines = text.Length == 0 ? 1 : text.Split('\n').Length;
            var box = new TextBox
            {
                Name = name,
                Text = text,
                ReadOnly = true,
                Multiline = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Top,
                Height = (lines + 1) * Font.Height,
            };
            AddToPanel(box);
            return box;
        }

        // Controls docked to the top stack in the order they are added.
        private void AddToPanel(Control control)
        {
            reportPanel.Controls.Add(control);
            control.BringToFront();
        }

        // A DataGridView takes a list or a list source; another sequence is copied into a list.
        private static object AsBindable(object value)
        {
            if (value == null || value is IList || value is IListSource)
            {
                return value;
            }
            if (value is IEnumerable sequence)
            {
                var list = new ArrayList();
                foreach (object item in sequence)
                {
                    list.Add(item);
                }
                return list;
            }
            return new ArrayList { value };
        }
    }
}
