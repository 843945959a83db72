/*
 * Tests participant-level reporting on the Class.QRX fixture: the picker's tree of participants,
 * the comparison data set that puts one participant beside the class, and printing that comparison
 * through the viewer. ClassList loads the fixture from the test output's Data folder and calls
 * FixLocalizedAnswers before any test uses it. The print test changes the thread culture and polls
 * a printer folder, so it restores the culture and waits for the job.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Lorvator.Data;
using Xunit;

namespace Lorvator.Reporting.Tests
{
    public class ParticipantReportTests
    {
        /// <summary>
        /// Each call builds a new list, so ticks or edits made in one test cannot reach another.
        /// </summary>
        static ParticipantList ClassList()
        {
            ParticipantList list = new ParticipantList(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Class.QRX"));
            list.FixLocalizedAnswers();
            return list;
        }

        [Fact]
        public void ThePickerReturnsTheTickedParticipants()
        {
            ParticipantList list = ClassList();
            using (ParticipantsPicker picker = new ParticipantsPicker(list))
            {
                Assert.Same(list, picker.ParticipantList);
                picker.Show();
                // Finds the control named participantTree anywhere in the form, then the single
                // TreeView directly inside it; Single throws if there is none or more than one.
                TreeView tree = picker.Controls.Find("participantTree", true)[0].Controls.OfType<TreeView>().Single();
                Assert.Equal(new[] { "Ada Lovelace", "Alan Turing", "Grace Hopper" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Ticks the first and third nodes; the picker must map them back to P1 and P3 and
                // leave out the unticked P2.
                tree.Nodes[0].Checked = true;
                tree.Nodes[2].Checked = true;

                Assert.Equal(new[] { "P1", "P3" }, picker.GetSelectedParticipants().Select(p => p.ParticipantID));
            }
        }

        [Fact]
        public void TheComparisonSetsOneParticipantBesideTheClass()
        {
            ParticipantList list = ClassList();

            // In the Participant row, points 2 of possible 5 give 40 percent, and the class's 6 of
            // 15 also gives 40 percent.
            DataSet data = list.CreateParticipantComparisonDataSet("P2");

            // Alan earns 0 + 1 of 2 + 1 of the 5 points; the class 4 + 2 + 0 of 15.
            Assert.Equal("P2|Alan Turing|2|5|40|40", string.Join("|", data.Tables["Participant"].Rows[0].ItemArray));
            // Question, key, his answer, status, points, possible, share of the given answers that are right.
            Assert.Equal(new[]
            {
                "1|B|C|Incorrect|0|1|50",
                "2|A,C|A|PartiallyCorrect|1|2|50",
                "3|True|True|Correct|1|1|50",
                "4||||0|0|0",
                "S1|A||Incorrect|0|1|100",
            }, data.Tables["Scores"].Rows.Cast<DataRow>().Select(r => string.Join("|",
                r["Question"], r["Answer"], r["ParticipantAnswer"], r["Status"], r["Points"], r["PossiblePoints"], r["ClassPercentCorrect"])));
            // P9 is not in the fixture, so the method returns null rather than an empty data set.
            Assert.Null(list.CreateParticipantComparisonDataSet("P9"));
        }

        [Fact]
        public void PrintReportSendsAJobToThePdfPrinter()
        {
            // .ci/run adds the cups-pdf queue PDF, which writes each job to ~/PDF.
            PrinterSettings settings = new PrinterSettings { PrinterName = "PDF" };
            // Fails at once with a clear message when no queue named PDF exists, instead of timing
            // out in the wait loop below.
            Assert.True(settings.IsValid, "No printer named PDF");
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // Counts the PDFs already in the folder and treats a missing folder as zero, so the
            // test detects a new job rather than any file left from earlier.
            Func<int> printed = () => Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf").Length : 0;
            int before = printed();

            // The page sizes reach the renderer with a decimal point under a culture with a decimal comma.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (MSReportViewer viewer = new MSReportViewer())
                {
                    viewer.Report = Reports.LorvatorParticipantComparisonReport;
                    viewer.ParticipantList = ClassList();
                    viewer.ParticipantID = "P2";
                    viewer.Show();
                    viewer.PrintReport(settings);
                }
            }
            finally
            {
                // Restores the saved culture even if printing throws, so later tests on this
                // thread do not run under de-DE.
                Thread.CurrentThread.CurrentCulture = culture;
            }

            // Printing finishes after PrintReport returns, so this polls every 500 ms for at most
            // 40 tries, about 20 seconds, and stops as soon as the count grows.
            for (int i = 0; i < 40 && printed() == before; i++)
                Thread.Sleep(500);
            Assert.True(printed() > before, "No PDF appeared in " + folder);
        }
    }
}
