/*
 * Covers reading, saving and exporting QRX results files on the Class.QRX fixture, and answer
 * grading by question type. It also checks how the file's contents enable or hide report choices,
 * and how plugins are found in the Plugins folder. ClassFile is shared with the other test
 * classes. TestPlugin is a minimal ILorvatorDataPlugin; its assembly is copied into the Plugins
 * folder so that GetPlugins can find it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvator.Data;
using Lorvator.Data.Answers;
using Lorvator.Data.Plugins;
using Telerik.WinControls.UI;
using Xunit;

namespace Lorvator.Reporting.Tests
{
    public class ResultsFileTests
    {
        /// <summary>
        /// Built from the assembly directory, so the fixture is found wherever the test output is
        /// placed.
        /// </summary>
        internal static readonly string ClassFile = Path.Combine(Lorvator.Data.Data.AssemblyDirectory, "Data", "Class.QRX");

        [Fact]
        public void ALoadedFileIsSavedInTheSameShape()
        {
            ParticipantList list = new ParticipantList(ClassFile);
            Assert.Equal(new[] { 4, 1, 3, 2, 2 }, new[] { list.Questions.Count, list.SpontaneousQuestions.Count, list.Participants.Count, list.CurrentParticipants, list.Groups.Count });
            Answer answer = list.FindParticipant("P1").GetAnswer(1);
            Assert.Equal("B", answer.Text);
            Assert.Equal(1234, answer.ResponseTime);
            Assert.Null(list.FindParticipant("P9"));

            // Saves, reloads and saves again. The two saved files must match exactly, so anything
            // the reader drops or reorders shows up as a difference.
            string saved = Path.GetTempFileName();
            list.Save(saved);
            ParticipantList again = new ParticipantList(saved);
            Assert.Equal("A,C", again.FindParticipant("P1").GetAnswer(2).Text);
            Assert.Equal("A", again.FindParticipant("P1").GetSpontaneousAnswer(1).Text);
            Assert.Equal(2, again.Questions[1].Standards.Count);
            // P3's missing login time must come back as null after the round trip, not as a
            // default value.
            Assert.Null(again.FindParticipant("P3").LoginTime);
            string resaved = Path.GetTempFileName();
            again.Save(resaved);
            Assert.Equal(File.ReadAllText(saved), File.ReadAllText(resaved));
        }

        [Fact]
        public void CheckAnswerGradesByTheKindOfQuestion()
        {
            int points;
            Question choice = new Question { Type = QuestionType.MultipleChoice, Answer = "B", Points = 2 };
            // Leading space and letter case are ignored, so " b" matches the key B and earns the
            // full 2 points.
            Assert.Equal(AnswerStatus.Correct, choice.CheckAnswer(" b", out points));
            Assert.Equal(2, points);
            Assert.Equal(AnswerStatus.Incorrect, choice.CheckAnswer("C", out points));
            Assert.Equal(0, points);

            Question multi = new Question { Type = QuestionType.MultiSelect, Answer = "A,C,D", Points = 3 };
            // A and D are 2 of the 3 keyed options, so they earn 2 of 3 points. The wrong B in A,B
            // makes the whole answer incorrect, and DCA shows that order and commas do not matter.
            Assert.Equal(AnswerStatus.PartiallyCorrect, multi.CheckAnswer("A,D", out points));
            Assert.Equal(2, points);
            Assert.Equal(AnswerStatus.Incorrect, multi.CheckAnswer("A,B", out points));
            Assert.Equal(AnswerStatus.Correct, multi.CheckAnswer("DCA", out points));

            Question numeric = new Question { Type = QuestionType.NumericResponse, Answer = "2.50" };
            // Numeric answers compare by value, so 2.5 equals the key 2.50.
            Assert.Equal(AnswerStatus.Correct, numeric.CheckAnswer("2.5", out points));

            // Neither an empty key nor a poll is graded as correct, and the poll earns 0 points.
            Question ungraded = new Question { Type = QuestionType.MultipleChoice, Answer = "" };
            Question poll = new Question { Type = QuestionType.Poll, Answer = "A" };
            Assert.Equal(AnswerStatus.Incorrect, ungraded.CheckAnswer("", out points));
            Assert.Equal(AnswerStatus.Incorrect, poll.CheckAnswer("A", out points));
            Assert.Equal(0, points);
        }

        [Fact]
        public void TheCsvHoldsAnswersPointsAndTotalsWithAndWithoutTheOverride()
        {
            ParticipantList list = new ParticipantList(ClassFile);
            string csv = Path.GetTempFileName();

            // With -1 each question keeps its own points. P1's total 4 is 1 + 2 + 0 + 0 + 1, where
            // Yes to question 4 earns 0; P2's total 2 is 0 + 1 + 1.
            list.SaveResultsAsCSV(csv, list.Questions, list.SpontaneousQuestions, -1);
            string[] lines = File.ReadAllLines(csv);
            Assert.Equal("Participant ID,Name,1,1 Points,2,2 Points,3,3 Points,4,4 Points,S1,S1 Points,Total", lines[0]);
            Assert.Equal("P1,Ada Lovelace,B,1,\"A,C\",2,false,0,Yes,0,A,1,4", lines[1]);
            Assert.Equal("P2,Alan Turing,C,0,A,1,true,1,,0,,0,2", lines[2]);
            // A header, then one line for each of the three participants.
            Assert.Equal(4, lines.Length);

            // With an override of 3, each fully correct answer earns 3, so P1 gets 3 + 3 + 3 = 9.
            // P2's partly correct answer stays at 1, so P2 totals 1 + 3 = 4.
            list.SaveResultsAsCSV(csv, list.Questions, list.SpontaneousQuestions, 3);
            lines = File.ReadAllLines(csv);
            Assert.Equal("P1,Ada Lovelace,B,3,\"A,C\",3,false,0,Yes,0,A,3,9", lines[1]);
            Assert.Equal("P2,Alan Turing,C,0,A,1,true,3,,0,,0,4", lines[2]);
        }

        [Fact]
        public void TheFileDecidesWhichReportsCanBeChosen()
        {
            // A new ParticipantList saved unchanged gives a file on which the score, group and
            // standards choices are disabled, while attendance stays enabled.
            string empty = Path.GetTempFileName();
            new ParticipantList().Save(empty);
            using (ReportGeneratorForm form = new ReportGeneratorForm(empty))
            {
                Assert.False(Radio(form, "radRadioButtonLorvatorScore").Enabled);
                Assert.False(Radio(form, "radRadioButtonLorvatorParticipantGroupList").Enabled);
                Assert.True(Radio(form, "radRadioButtonLorvatorAttendance").Enabled);
                Assert.False(Radio(form, "radRadioButtonLorvatorStandards").Enabled);
            }
            using (ReportGeneratorForm form = new ReportGeneratorForm(ClassFile))
            {
                Assert.Equal(ClassFile, form.Filename);
                Assert.True(Radio(form, "radRadioButtonLorvatorScore").Enabled);
                Assert.True(Radio(form, "radRadioButtonLorvatorParticipantGroupList").Enabled);
                Assert.True(Radio(form, "radRadioButtonLorvatorStandards").Enabled);
            }

            string standards = Path.Combine(Lorvator.Data.Data.AssemblyDirectory, "Standards");
            // Moves the Standards folder aside so the mastery choice is hidden while the score
            // choice stays visible; finally moves it back so other tests still find it.
            Directory.Move(standards, standards + ".off");
            try
            {
                using (ReportGeneratorForm form = new ReportGeneratorForm(ClassFile))
                {
                    // Visible is true only for a control on a shown form, so the form is shown
                    // before the checks.
                    form.Show();
                    Assert.False(Radio(form, "radRadioButtonLorvatorStandardsMastery").Visible);
                    Assert.True(Radio(form, "radRadioButtonLorvatorScore").Visible);
                }
            }
            finally
            {
                Directory.Move(standards + ".off", standards);
            }
        }

        static RadRadioButton Radio(ReportGeneratorForm form, string name)
        {
            return (RadRadioButton)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void GetPluginsCreatesThePluginsOfThePluginsFolder()
        {
            string folder = Path.Combine(ActionPoint.ActionPoint.AssemblyDirectory, "Plugins");
            Directory.CreateDirectory(folder);
            // Copies this test assembly, which holds TestPlugin, into the folder; true overwrites
            // a copy left by an earlier run.
            File.Copy(typeof(TestPlugin).Assembly.Location, Path.Combine(folder, "TestPlugin.dll"), true);
            try
            {
                List<ILorvatorDataPlugin> plugins = ActionPoint.ActionPoint.GetPlugins();
                // Exactly one plugin is expected, so the Plugins folder must hold nothing else
                // during this test.
                Assert.Equal(new[] { "Test export" }, plugins.Select(p => p.Text));
            }
            finally
            {
                // Deletes the folder with the copied DLL so later runs start without the plugin.
                Directory.Delete(folder, true);
            }
        }
    }

    /// <summary>
    /// Always reports that it can export and does nothing in Export; the test only reads its Text.
    /// </summary>
    public class TestPlugin : ILorvatorDataPlugin
    {
        public bool CanExport
        {
            get { return true; }
        }

        public string Text
        {
            get { return "Test export"; }
        }

        public void Export(ParticipantList participantList)
        {
        }
    }
}
