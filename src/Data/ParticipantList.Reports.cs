/*
 * Builds the report data sets from the loaded questions and participants. Every method walks
 * AllQuestions, finds each participant's answer with AnswerOf and grades it through Earned,
 * Possible and Percent, so the figures in all reports agree. Score totals one participant,
 * QuestionStats counts the answers to one question, and QuestionsByStandard groups the graded
 * questions for the standards reports. Each call builds a fresh data set from the current lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Lorvator.Data.Answers;
using Lorvator.Data.DataSets;

namespace Lorvator.Data
{
    /// <summary>
    /// The data of the reports. A participant's figures count every graded question, unanswered
    /// ones as 0 points; the class's figures per question count the answers given.
    /// </summary>
    public partial class ParticipantList
    {
        public ResultsDataSet CreateDataSet()
        {
            ResultsDataSet dataSet = new ResultsDataSet();
            List<Question> questions = AllQuestions().ToList();
            // The question count includes spontaneous questions; CurrentParticipants counts only
            // participants with a LoginTime.
            dataSet.Tables["Class"].Rows.Add(ActivityName, Participants.Count, CurrentParticipants, questions.Count);
            foreach (Participant participant in Participants)
            {
                // A globalPoints of -1 keeps each question's own points throughout this report.
                Result result = Score(participant, -1);
                dataSet.Tables["Participant"].Rows.Add(participant.ParticipantID, participant.Name, participant.FirstName, participant.LastName,
                    participant.Group, participant.LoginTime != null, participant.LoginTime, result.Points, result.Possible, result.Percent);
                foreach (Question question in questions)
                {
                    Answer answer = AnswerOf(participant, question);
                    AnswerStatus status;
                    int earned = Earned(question, answer, -1, out status);
                    // Only given answers get a row here, unlike CreateAnswersDataSet, and the
                    // status column is blank for ungraded questions.
                    if (answer != null)
                        dataSet.Tables["Answers"].Rows.Add(participant.ParticipantID, participant.Name, QuestionNumber(question), answer.Text,
                            answer.ResponseTime.ToString(), question.IsGraded ? status.ToString() : "", earned);
                }
            }
            foreach (string group in Groups)
                dataSet.Tables["Groups"].Rows.Add(group, Participants.Count(p => p.Group == group));
            foreach (Question question in questions)
                dataSet.Tables["Question"].Rows.Add(QuestionNumber(question), question.Text, question.Type.ToString(), question.Answer, question.Points);
            // The activity average is the mean of the participants' rounded percentages, itself
            // rounded, e.g. 50 and 67 give 58.5 and then 59; no participants gives 0.
            int average = Participants.Count == 0 ? 0 : (int)Math.Round(Participants.Average(p => Score(p, -1).Percent), MidpointRounding.AwayFromZero);
            dataSet.Tables["Activity"].Rows.Add(ActivityName, questions.Count, Participants.Count, average);
            return dataSet;
        }

        public ScoreDataSet CreateScoreDataSet()
        {
            ScoreDataSet dataSet = new ScoreDataSet();
            foreach (Question question in AllQuestions())
            {
                // Texts are trimmed so that "B" and " B" count as one choice, and unanswered
                // participants are left out of both the counts and the total.
                List<string> given = Participants.Select(p => AnswerOf(p, question)).Where(a => a != null).Select(a => a.Text.Trim()).ToList();
                // Grouping ignores case and keeps the first text seen as the key, so "b" and "B"
                // fall in one group labelled by whichever came first. A question nobody answered
                // gets no rows.
                foreach (IGrouping<string, string> choice in given.GroupBy(t => t, StringComparer.OrdinalIgnoreCase).OrderBy(g => g.Key))
                {
                    int points;
                    bool isKey = question.CheckAnswer(choice.Key, out points) == AnswerStatus.Correct;
                    // The percentage is of the answers given, e.g. 3 of 8 answers is 37.5, rounded
                    // to 38.
                    dataSet.Tables["Scores"].Rows.Add(QuestionNumber(question), question.Text, choice.Key, choice.Count(), Percent(choice.Count(), given.Count), isKey);
                }
            }
            return dataSet;
        }

        public AnswerDataSet CreateAnswersDataSet()
        {
            AnswerDataSet dataSet = new AnswerDataSet();
            foreach (Participant participant in Participants)
            {
                foreach (Question question in AllQuestions())
                {
                    Answer answer = AnswerOf(participant, question);
                    AnswerStatus status;
                    int earned = Earned(question, answer, -1, out status);
                    // Every participant gets a row for every question; an unanswered one shows an
                    // empty answer, Incorrect when graded, and 0 points.
                    dataSet.Tables["Answers"].Rows.Add(participant.ParticipantID, participant.Name, QuestionNumber(question),
                        answer == null ? "" : answer.Text, question.IsGraded ? status.ToString() : "", earned);
                }
            }
            // false leaves out the Type column, which the AnswerStats table lacks.
            AddQuestionStats(dataSet.Tables["AnswerStats"], false);
            AddScores(dataSet.Tables["Scores"], -1);
            return dataSet;
        }

        public QuestionSummaryDataSet CreateQuestionSummaryDataSet()
        {
            QuestionSummaryDataSet dataSet = new QuestionSummaryDataSet();
            AddQuestionStats(dataSet.Tables["Summary"], true);
            return dataSet;
        }

        /// <summary>
        /// With useGlobalPoints every graded question is worth globalPoints.
        /// </summary>
        public ScoreOverviewDataSet CreateScoreOverviewDataSet(bool useGlobalPoints, int globalPoints)
        {
            ScoreOverviewDataSet dataSet = new ScoreOverviewDataSet();
            AddScores(dataSet.Tables["ScoreOverview"], useGlobalPoints ? globalPoints : -1);
            return dataSet;
        }

        /// <summary>
        /// Null for an unknown participant.
        /// </summary>
        public ParticipantComparisonDataSet CreateParticipantComparisonDataSet(string participantID)
        {
            Participant participant = FindParticipant(participantID);
            if (participant == null)
                return null;
            ParticipantComparisonDataSet dataSet = new ParticipantComparisonDataSet();
            Result result = Score(participant, -1);
            // The class percentage pools points rather than averaging percentages, e.g. 3 of 4 and
            // 1 of 4 give 4 of 8, which is 50.
            int classPercent = Percent(Participants.Sum(p => Score(p, -1).Points), Participants.Sum(p => Score(p, -1).Possible));
            dataSet.Tables["Participant"].Rows.Add(participant.ParticipantID, participant.Name, result.Points, result.Possible, result.Percent, classPercent);
            foreach (Question question in AllQuestions())
            {
                Answer answer = AnswerOf(participant, question);
                AnswerStatus status;
                int earned = Earned(question, answer, -1, out status);
                int responses, correct;
                // The class figure counts only answers given to the question, while the
                // participant's own row counts an unanswered question as 0 points.
                QuestionStats(question, out responses, out correct);
                dataSet.Tables["Scores"].Rows.Add(QuestionNumber(question), question.Text, question.Answer, answer == null ? "" : answer.Text,
                    question.IsGraded ? status.ToString() : "", earned, Possible(question, -1), Percent(correct, responses));
            }
            return dataSet;
        }

        public QuestionStandardsDataSet CreateQuestionStandardsDataSet()
        {
            QuestionStandardsDataSet dataSet = new QuestionStandardsDataSet();
            foreach (Question question in AllQuestions())
            {
                // There is one row per standard a question carries, for all questions including
                // ungraded ones. The text is left empty for the viewer to fill through
                // StandardText, and the Guid goes into the Guid column as is.
                foreach (QuestionStandard standard in question.Standards)
                    dataSet.QuestionStandards.Rows.Add(QuestionNumber(question), question.Text, standard.File, standard.ID, "");
            }
            return dataSet;
        }

        /// <summary>
        /// Per standard: its graded questions, the answers given to them, how many were right,
        /// and the mastery, the share of the points possible for those answers that they earned.
        /// </summary>
        public StandardsDataSet CreateStandardsDataSet()
        {
            StandardsDataSet dataSet = new StandardsDataSet();
            // Each group holds the graded questions that share one standard, as matched by
            // StandardComparer.
            foreach (IGrouping<QuestionStandard, Question> standard in QuestionsByStandard())
            {
                int responses = 0, correct = 0, earned = 0, possible = 0;
                foreach (Question question in standard)
                {
                    foreach (Participant participant in Participants)
                    {
                        Answer answer = AnswerOf(participant, question);
                        // Unanswered participants add nothing here, so mastery reflects only the
                        // answers given.
                        if (answer == null)
                            continue;
                        AnswerStatus status;
                        earned += Earned(question, answer, -1, out status);
                        // question.Points equals Possible(question, -1) here because
                        // QuestionsByStandard keeps only graded questions, e.g. two answers to a
                        // 2-point question earning 2 and 1 give 3 of 4, a mastery of 75.
                        possible += question.Points;
                        responses++;
                        if (status == AnswerStatus.Correct)
                            correct++;
                    }
                }
                // standard.Count() counts the question entries in the group, and the ID is stored
                // as text to match the string StandardID column.
                dataSet.Standards.Rows.Add(standard.Key.File, standard.Key.ID.ToString(), "", standard.Count(), responses, correct, Percent(earned, possible));
            }
            return dataSet;
        }

        /// <summary>
        /// Per standard, one participant's mastery: the share of the points of its graded
        /// questions that the participant earned. Null for an unknown participant.
        /// </summary>
        public ParticipantStandardsDataSet CreateParticipantStandardDataSet(string participantID)
        {
            Participant participant = FindParticipant(participantID);
            if (participant == null)
                return null;
            ParticipantStandardsDataSet dataSet = new ParticipantStandardsDataSet();
            foreach (IGrouping<QuestionStandard, Question> standard in QuestionsByStandard())
            {
                int correct = 0, earned = 0, possible = 0;
                foreach (Question question in standard)
                {
                    AnswerStatus status;
                    // An unanswered question still adds its full points to possible and comes back
                    // Incorrect, so it lowers the participant's mastery.
                    earned += Earned(question, AnswerOf(participant, question), -1, out status);
                    possible += question.Points;
                    if (status == AnswerStatus.Correct)
                        correct++;
                }
                dataSet.ParticipantStandards.Rows.Add(participant.ParticipantID, participant.Name, standard.Key.File, standard.Key.ID.ToString(), "",
                    standard.Count(), correct, Percent(earned, possible));
            }
            return dataSet;
        }

        /// <summary>
        /// A participant's points, the points possible, and the percentage.
        /// </summary>
        internal class Result
        {
            public int Points;
            public int Possible;

            /// <summary>
            /// Computed on each read, so it reflects Points and Possible as they stand.
            /// </summary>
            public int Percent
            {
                get { return ParticipantList.Percent(Points, Possible); }
            }
        }

        internal Result Score(Participant participant, int globalPoints)
        {
            Result result = new Result();
            // globalPoints goes to both Earned and Possible, so the points and the maximum scale
            // together.
            foreach (Question question in AllQuestions())
            {
                AnswerStatus status;
                result.Points += Earned(question, AnswerOf(participant, question), globalPoints, out status);
                result.Possible += Possible(question, globalPoints);
            }
            return result;
        }

        void AddScores(DataTable table, int globalPoints)
        {
            foreach (Participant participant in Participants)
            {
                Result result = Score(participant, globalPoints);
                // The column order matches both AnswerDataSet's Scores table and ScoreOverview.
                table.Rows.Add(participant.ParticipantID, participant.Name, result.Points, result.Possible, result.Percent);
            }
        }

        /// <summary>
        /// A row per question: number, text, (type,) key, answers given, right ones, share right.
        /// </summary>
        void AddQuestionStats(DataTable table, bool withType)
        {
            foreach (Question question in AllQuestions())
            {
                int responses, correct;
                QuestionStats(question, out responses, out correct);
                // The row is built as a list so the optional Type column can sit third, matching
                // the order of the Summary table.
                List<object> row = new List<object> { QuestionNumber(question), question.Text };
                if (withType)
                    row.Add(question.Type.ToString());
                row.AddRange(new object[] { question.Answer, responses, correct, Percent(correct, responses) });
                table.Rows.Add(row.ToArray());
            }
        }

        void QuestionStats(Question question, out int responses, out int correct)
        {
            responses = 0;
            correct = 0;
            foreach (Participant participant in Participants)
            {
                Answer answer = AnswerOf(participant, question);
                if (answer == null)
                    continue;
                responses++;
                int points;
                // Correctness comes from CheckAnswer alone, so ungraded questions are counted too;
                // the points it returns are unused here.
                if (question.CheckAnswer(answer.Text, out points) == AnswerStatus.Correct)
                    correct++;
            }
        }

        /// <summary>
        /// The graded questions grouped by the standard they carry.
        /// </summary>
        IEnumerable<IGrouping<QuestionStandard, Question>> QuestionsByStandard()
        {
            // Ungraded questions are dropped first. Each remaining question is then paired with
            // every standard it carries, so a question with two standards appears in two groups.
            return AllQuestions().Where(q => q.IsGraded)
                .SelectMany(q => q.Standards.Select(s => new { Standard = s, Question = q }))
                .GroupBy(x => x.Standard, x => x.Question, new StandardComparer());
        }

        class StandardComparer : IEqualityComparer<QuestionStandard>
        {
            public bool Equals(QuestionStandard x, QuestionStandard y)
            {
                // A standard is identified by its ID together with its file name, ignoring case in
                // the file name.
                return x.ID == y.ID && String.Equals(x.File, y.File, StringComparison.OrdinalIgnoreCase);
            }

            public int GetHashCode(QuestionStandard standard)
            {
                // Hashing only the ID gives equal standards equal hashes, whatever the case of
                // their file names.
                return standard.ID.GetHashCode();
            }
        }
    }
}
