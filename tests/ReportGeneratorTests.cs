/*
 * Checks ReportGeneratorForm in three ways: its labels come from the shared localizer with English
 * as the fallback, the Export radio button and the report choices switch each other off, and Done
 * closes the window. Find looks a control up by name through the whole control tree and casts it;
 * it throws if no control has that name.
 */
using System.IO;
using System.Windows.Forms;
using Lorvator.Languages;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Xunit;

namespace Lorvator.Reporting.Tests
{
    public class ReportGeneratorTests
    {
        static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void TheWindowsLabelsComeFromTheStringsFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string spanish = Path.Combine(folder, "Spanish.csv");
            // Entry 625 is quoted so its comma stays part of the text instead of splitting the
            // line into more fields.
            File.WriteAllLines(spanish, new[] { "600,Generador de informes", "606,Listo", "625,\"Puntos, todos\"" });
            // The localizer is static and shared, so it is set before the form is built and
            // cleared in finally to keep other tests on the default texts.
            ReadCsv.SharedLocalizer = new Localizer(spanish, Path.Combine(Lorvator.Data.Data.AssemblyDirectory, "Languages", "English.csv"));
            try
            {
                using (ReportGeneratorForm form = new ReportGeneratorForm())
                {
                    Assert.Equal("Generador de informes", form.Text);
                    Assert.Equal("Listo", Find<RadButton>(form, "radButtonDone").Text);
                    Assert.Equal("Puntos, todos", Find<RadCheckBox>(form, "radCheckBoxOverridePoints").Text);
                    // Texts the language file lacks come from English.csv.
                    Assert.Equal("Export To", Find<RadRadioButton>(form, "radRadioButtonExport").Text);
                }
            }
            finally
            {
                ReadCsv.SharedLocalizer = null;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ExportAndTheReportChoicesExcludeEachOther()
        {
            using (ReportGeneratorForm form = new ReportGeneratorForm())
            {
                RadRadioButton export = Find<RadRadioButton>(form, "radRadioButtonExport");
                RadRadioButton score = Find<RadRadioButton>(form, "radRadioButtonLorvatorScore");
                RadRadioButton pdf = Find<RadRadioButton>(form, "radRadioButtonFlashAnswerReport");

                // Turning on a report choice sets form.Report. Turning on Export clears it to
                // Reports.None, and a later report choice turns Export off again.
                score.ToggleState = ToggleState.On;
                Assert.Equal(Reports.LorvatorScoreReport, form.Report);

                export.ToggleState = ToggleState.On;
                Assert.Equal(ToggleState.Off, score.ToggleState);
                Assert.Equal(Reports.None, form.Report);

                pdf.ToggleState = ToggleState.On;
                Assert.Equal(ToggleState.Off, export.ToggleState);
                Assert.Equal(Reports.PDFAnswerReport, form.Report);
            }
        }

        [Fact]
        public void DoneClosesTheWindow()
        {
            ReportGeneratorForm form = new ReportGeneratorForm();
            form.Show();
            Find<RadButton>(form, "radButtonDone").PerformClick();
            // The form was shown modelessly, so closing it through Done also disposes it.
            Assert.True(form.IsDisposed);
        }
    }
}
