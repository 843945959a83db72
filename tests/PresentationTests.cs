/*
 * Feeds an in-memory IPresentation into the reporting code in two ways. One test passes it to
 * ParticipantList.SaveResults; the other gives it to the report viewer and checks its participant,
 * answer and activity grids. The nested Presentation class only holds a name, questions and
 * participants, and TwoQuestionsTwoParticipants builds the data both tests share.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Lorvator.Data;
using Lorvator.Data.Answers;
using Xunit;

namespace Lorvator.Reporting.Tests
{
    public class PresentationTests
    {
        class Presentation : IPresentation
        {
            public string ActivityName { get; set; }
            public List<Question> Questions { get; } = new List<Question>();
            public List<Participant> Participants { get; } = new List<Participant>();
        }

        /// <summary>
        /// Question 1 is worth 1 point and question 2 is worth 2, 3 in all, as the viewer test
        /// confirms. P1 answers both correctly, while P2 answers only question 1, and wrongly.
        /// </summary>
        static Presentation TwoQuestionsTwoParticipants()
        {
            Presentation presentation = new Presentation { ActivityName = "Live quiz" };
            presentation.Questions.Add(new Question { QuestionID = 1, Type = QuestionType.MultipleChoice, Answer = "B", Text = "First" });
            presentation.Questions.Add(new Question { QuestionID = 2, Type = QuestionType.TrueFalse, Answer = "True", Points = 2, Text = "Second" });
            Participant ada = new Participant { ParticipantID = "P1", FirstName = "Ada", LastName = "Lovelace" };
            ada.Answers[1] = new Answer { Text = "B" };
            ada.Answers[2] = new Answer { Text = "True" };
            Participant alan = new Participant { ParticipantID = "P2", FirstName = "Alan", LastName = "Turing" };
            alan.Answers[1] = new Answer { Text = "C" };
            presentation.Participants.Add(ada);
            presentation.Participants.Add(alan);
            return presentation;
        }

        [Fact]
        public void SaveResultsTakesThePresentationsAnswers()
        {
            ParticipantList list = new ParticipantList();
            list.SaveResults(TwoQuestionsTwoParticipants(), null, false);

            Assert.Equal("Live quiz", list.ActivityName);
            Assert.Equal(2, list.Questions.Count);
            Assert.Equal("C", list.FindParticipant("P2").GetAnswer(1).Text);
            // P2 gave no answer to question 2, so the list holds no answer object for it.
            Assert.Null(list.FindParticipant("P2").GetAnswer(2));
        }

        [Fact]
        public void TheViewerShowsTheAnswersAndScoresOfAPresentation()
        {
            using (MSReportViewer viewer = new MSReportViewer())
            {
                viewer.Presentation = TwoQuestionsTwoParticipants();
                viewer.Show();
                // Processes pending window messages so the viewer has built its grids before they
                // are searched.
                Application.DoEvents();

                // The test requires that no control named ReportError was added to the viewer.
                Assert.Empty(viewer.Controls.Find("ReportError", true));
                DataGridView participants = (DataGridView)viewer.Controls.Find("ResultsDataSet_Participant", true).Single();
                DataTable table = (DataTable)participants.DataSource;
                // P1 scores 1 + 2 = 3 of 3, which is 100 percent; P2's wrong answer and missing
                // answer give 0 of 3.
                Assert.Equal(new[] { "Ada Lovelace 3/3 100", "Alan Turing 0/3 0" },
                    table.Rows.Cast<DataRow>().Select(r => r["Name"] + " " + r["Points"] + "/" + r["PossiblePoints"] + " " + r["Percent"]));
                DataGridView answers = (DataGridView)viewer.Controls.Find("ResultsDataSet_Answers", true).Single();
                // Three rows: two answers from P1 and one from P2, since the missing answer adds
                // no row.
                Assert.Equal(3, ((DataTable)answers.DataSource).Rows.Count);
                DataGridView activity = (DataGridView)viewer.Controls.Find("ResultsDataSet_Activity", true).Single();
                Assert.Equal("Live quiz", ((DataTable)activity.DataSource).Rows[0]["ActivityName"]);
            }
        }
    }
}
