/*
 * Tests the data that MSReportViewer hands to each report layout for the class file Class.QRX.
 * Open sets the viewer up as the Report Generator does, shows it and checks that no error box
 * appeared and that the title is the first layout text. Each test then finds the DataGridView
 * named after a DataSet, takes its DataTable and checks chosen rows through Row and Values. Two
 * tests change shared state, the shared localizer and ConnectSettings.xml, and restore it in
 * finally blocks. The assembly disables parallel test runs, which those restores rely on.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Lorvator.Data;
using Lorvator.Languages;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace Lorvator.Reporting.Tests
{
    public class ClassReportTests
    {
        static readonly string ClassFile = Path.Combine(Lorvator.Data.Data.AssemblyDirectory, "Data", "Class.QRX");

        // Opens the report on Class.QRX as the Report Generator does and checks that the viewer
        // shows the title and finds a data source for every DataSet of the layout.
        static MSReportViewer Open(Reports report, string title, ParticipantList list = null, int globalPoints = 0)
        {
            MSReportViewer viewer = new MSReportViewer();
            // Only a positive point value turns the override on, so the default 0 keeps each
            // question's own points.
            viewer.UseGlobalPoints = globalPoints > 0;
            viewer.GlobalPoints = globalPoints;
            viewer.Report = report;
            viewer.ParticipantList = list ?? new ParticipantList(ClassFile);
            viewer.Show();
            // Lets pending window messages run, so the report is loaded before the child controls
            // are searched.
            Application.DoEvents();
            // The viewer adds ReportError when the layout cannot be read or a DataSet has no data
            // source, so no match means both succeeded.
            Assert.Empty(viewer.Controls.Find("ReportError", true));
            // ReportTexts holds the layout's texts one per line, so StartsWith checks that the
            // first text is the title.
            Assert.StartsWith(title, viewer.Controls.Find("ReportTexts", true).Single().Text);
            return viewer;
        }

        static DataTable Data(Control viewer, string dataSet)
        {
            // The viewer passes a DataTable to the grid unchanged, since a DataTable is an
            // IListSource, so the DataSource can be cast back.
            return (DataTable)((DataGridView)viewer.Controls.Find(dataSet, true).Single()).DataSource;
        }

        // The row whose first column, and third when given, hold the keys (ID, question or choice).
        static DataRow Row(DataTable table, params string[] keys)
        {
            // Single throws on no match or on several, so the keys must pick out exactly one row.
            // Row(answers, "P2", "2") finds the row with ID P2 and question "2" in the third
            // column. Columns 0 and 2 must hold strings for Equals to succeed.
            return table.Rows.Cast<DataRow>().Single(r => r[0].Equals(keys[0]) && (keys.Length == 1 || r[2].Equals(keys[1])));
        }

        static string Values(DataRow row, params string[] columns)
        {
            // Values are joined with single spaces, so an empty value leaves a double space.
            return string.Join(" ", columns.Select(c => row[c]));
        }

        static readonly string[] Score = { "Points", "PossiblePoints", "Percent" };

        [Fact]
        public void AnswerReportGradesEachAnswerAndTotalsEachParticipant()
        {
            using (MSReportViewer viewer = Open(Reports.LorvatorAnswerReport, "Overall Answer Report"))
            {
                DataTable answers = Data(viewer, "AnswerDataSet_Answers");
                Assert.Equal("A PartiallyCorrect 1", Values(Row(answers, "P2", "2"), "Answer", "Status", "Points"));
                // Question 4 is a poll: its Status is empty, hence "Yes  0".
                Assert.Equal("Yes  0", Values(Row(answers, "P1", "4"), "Answer", "Status", "Points"));
                Assert.Equal("1 1 100", Values(Row(Data(viewer, "AnswerDataSet_AnswerStats"), "S1"), "Responses", "Correct", "PercentCorrect"));
                DataTable scores = Data(viewer, "AnswerDataSet_Scores");
                // Scores are out of 5 points: P1's 4 gives 80 percent, and P2's 2 gives 40.
                Assert.Equal("4 5 80", Values(Row(scores, "P1"), Score));
                Assert.Equal("2 5 40", Values(Row(scores, "P2"), Score));
            }
        }

        [Fact]
        public void DistributionCountsEachChoiceAndMarksTheKey()
        {
            using (MSReportViewer viewer = Open(Reports.LorvatorDistributionReport, "Answer Distribution Report"))
            {
                DataTable scores = Data(viewer, "ScoreDataSet_Scores");
                // Question 3 got one "true" and one "false" answer, each 50 percent of its two
                // responses, and only "true" is the key.
                Assert.Equal("1 50 True", Values(Row(scores, "3", "true"), "Count", "Percent", "IsKey"));
                Assert.Equal("1 50 False", Values(Row(scores, "3", "false"), "Count", "Percent", "IsKey"));
                Assert.False((bool)Row(scores, "2", "A")["IsKey"]);
            }
        }

        [Fact]
        public void ScoreReportHonoursThePointOverride()
        {
            using (MSReportViewer viewer = Open(Reports.LorvatorScoreReport, "Overall Score Report", globalPoints: 5))
            {
                DataTable scores = Data(viewer, "ScoreOverviewDataSet_ScoreOverview");
                // Four questions at 5 points each make 20 possible; P1's 15 gives 75 percent.
                Assert.Equal("15 20 75", Values(Row(scores, "P1"), Score));
                // Half of a 2-point question becomes half of 5, rounded down.
                Assert.Equal("7 20 35", Values(Row(scores, "P2"), Score));
                // Assert.Equal with an int compares through Equals, so the Points column has to
                // hold Int32 values.
                Assert.Equal(0, Row(scores, "P3")["Points"]);
            }
        }

        [Fact]
        public void QuestionSummaryCountsTheAnswersGivenToEachQuestion()
        {
            using (MSReportViewer viewer = Open(Reports.LorvatorSummaryReport, "Question Summary Report"))
            {
                DataTable summary = Data(viewer, "QuestionSummaryDataSet_Summary");
                // Question 1 had two responses, one of them correct, which gives 50 percent.
                Assert.Equal("MultipleChoice 2 1 50", Values(Row(summary, "1"), "Type", "Responses", "Correct", "PercentCorrect"));
                // A poll counts no answer as correct.
                Assert.Equal("Poll 1 0", Values(Row(summary, "4"), "Type", "Responses", "Correct"));
            }
        }

        [Fact]
        public void AttendanceTellsWhoLoggedIn()
        {
            using (MSReportViewer viewer = Open(Reports.LorvatorAttendanceReport, "Attendance Report"))
            {
                DataTable participants = Data(viewer, "ResultsDataSet_Participant");
                // LoggedIn values are boxed bools, so they are compared as objects: P3 did not log
                // in.
                Assert.Equal(new object[] { true, true, false }, new[] { "P1", "P2", "P3" }.Select(id => Row(participants, id)["LoggedIn"]));
            }
        }

        [Fact]
        public void ParticipantListHoldsEveryParticipant()
        {
            using (MSReportViewer viewer = Open(Reports.LorvatorParticipantReport, "Participant List Report"))
            {
                DataTable participants = Data(viewer, "ResultsDataSet_Participant");
                // The rows keep this order of first names.
                Assert.Equal(new[] { "Ada", "Alan", "Grace" }, participants.Rows.Cast<DataRow>().Select(r => r["FirstName"]));
                Assert.Equal("Hopper Red", Values(Row(participants, "P3"), "LastName", "Group"));
            }
        }

        [Fact]
        public void GroupListCountsTheMembersOfEachGroup()
        {
            using (MSReportViewer viewer = Open(Reports.LorvatorParticipantGroupReport, "Participant Group List Report"))
            {
                // Each group row flattens to its name and member count: Red has two members, Blue
                // one.
                Assert.Equal(new object[] { "Red", 2, "Blue", 1 }, Data(viewer, "ResultsDataSet_Groups").Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));
                Assert.Equal("Blue", Row(Data(viewer, "ResultsDataSet_Participant"), "P2")["Group"]);
            }
        }

        [Fact]
        public void LocalizerTranslatesPlainTextsAndWholeWordsInExpressions()
        {
            string spanish = Path.GetTempFileName();
            // Each line of the language file is an id and a text, separated by a comma. The title
            // assertion in Open then shows the plain text was translated.
            File.WriteAllText(spanish, "35,Informe de respuestas\n517,Respuesta\n");
            // The Localizer is given this file and the English language file.
            ReadCsv.SharedLocalizer = new Localizer(spanish, Path.Combine(Lorvator.Data.Data.AssemblyDirectory, "Languages", "English.csv"));
            try
            {
                using (MSReportViewer viewer = Open(Reports.LorvatorPresentationAnswerReport, "Informe de respuestas"))
                {
                    LocalReport report = viewer.Controls.OfType<ReportViewer>().Single().LocalReport;
                    XmlDocument layout = new XmlDocument();
                    // The translated layout XML is read from LocalReport's non-public field
                    // "definition" by reflection.
                    layout.LoadXml((string)typeof(LocalReport).GetField("definition", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(report));
                    // "Response" is swapped where it stands alone, not inside ResponseTime.
                    Assert.Equal("=\"Respuesta: \" & Fields!Answer.Value & \" (\" & Fields!ResponseTime.Value & \" ms)\"",
                        layout.GetElementsByTagName("ToolTip")[0].InnerText);
                }
            }
            finally
            {
                // Cleared in finally, so that later tests run without this translation even when
                // an assertion fails.
                ReadCsv.SharedLocalizer = null;
                File.Delete(spanish);
            }
        }

        [Theory]
        [InlineData("", true, "CCSS_Math.xml")]
        [InlineData("Texas", true, "TX_CCSS_Math.xml")]
        [InlineData("Texas", false, "TX_Math.xml")]
        [InlineData("", false, null)]
        public void StandardsComeFromTheFileThatTheSettingsChoose(string state, bool preferCommonCore, string expected)
        {
            ParticipantList list = new ParticipantList(ClassFile);
            // Questions 0 and 2 get standards from the two Texas files, so the settings decide
            // which of them, if any, appear.
            list.Questions[0].Standards.Add(new QuestionStandard { File = "TX_Math.xml", ID = Guid.NewGuid() });
            list.Questions[2].Standards.Add(new QuestionStandard { File = "TX_CCSS_Math.xml", ID = Guid.NewGuid() });
            string settings = Path.Combine(Lorvator.Data.Data.AssemblyDirectory, "ConnectSettings.xml");
            // The settings file is read before it is overwritten, so the finally block can put it
            // back.
            string original = File.ReadAllText(settings);
            // bool.ToString gives "True", so it is lower-cased for the XML.
            File.WriteAllText(settings, "<ConnectSettings><State>" + state + "</State><PreferCommonCoreStandards>"
                + preferCommonCore.ToString().ToLowerInvariant() + "</PreferCommonCoreStandards></ConnectSettings>");
            try
            {
                using (MSReportViewer viewer = Open(Reports.LorvatorQuestionStandardsReport, "Question Standards Report", list))
                {
                    // Distinct reduces the rows to the set of standard files used; the last case
                    // expects none.
                    string[] files = Data(viewer, "QuestionStandardsDataSet_QuestionStandards").Rows.Cast<DataRow>().Select(r => (string)r["StandardFile"]).Distinct().ToArray();
                    Assert.Equal(expected == null ? new string[0] : new[] { expected }, files);
                }
            }
            finally
            {
                File.WriteAllText(settings, original);
            }
        }
    }
}
