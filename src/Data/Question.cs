using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Lorvator.Data.Answers;

namespace Lorvator.Data
{
    public enum QuestionType
    {
        MultipleChoice,
        TrueFalse,
        QKey,
        MultiSelect,
        TrueFalseMultipleChoice,
        FillInTheBlank,
        MultipleChoiceMultipleAnswer,
        Narrative,
        MatchMultipleChoice,
        NumericResponse,
        SmartShapeFillInTheBlank,
        SmartShapeTrueFalseMultipleChoice,
        SmartShapeQKey,
        SmartShapeMultiSelect,
        SmartShapeMatchMultipleChoice,
        Poll,
        BarGraphType,
        LineGraphType,
        PieChartType,
        WordCloud,
        Equation,
        Instructional,
    }

    /// <summary>
    /// A standard that a question is tagged with: the standards file and the topic's ID in it.
    /// </summary>
    public class QuestionStandard
    {
        public string File { get; set; } = "";
        public Guid ID { get; set; }
    }

    public class Question
    {
        public int QuestionID { get; set; }
        public QuestionType Type { get; set; }
        public string Text { get; set; } = "";
        public int Points { get; set; } = 1;

        /// <summary>
        /// The key answer; empty for an ungraded question. Multi-answer types list their choices
        /// separated by commas, e.g. "A,C".
        /// </summary>
        public string Answer { get; set; } = "";

        private string advancedAnswer;

        /// <summary>
        /// The key as it is shown, e.g. an equation in its printed form; Answer unless the results
        /// file gives another.
        /// </summary>
        public string AdvancedAnswer
        {
            get { return advancedAnswer ?? Answer; }
            set { advancedAnswer = value; }
        }

        public int SlideNumber { get; set; }
        public int InputNumber { get; set; }
        public bool IsSpontaneousQuestion { get; set; }
        public int SpontaneousQuestionNumber { get; set; }

        /// <summary>
        /// The slide image, as the JPEG bytes that the results file holds.
        /// </summary>
        public byte[] ImageData { get; set; }

        public List<QuestionStandard> Standards { get; } = new List<QuestionStandard>();

        /// <summary>
        /// Present only on pre/post files: the Synaptiqs element's attributes in file order.
        /// </summary>
        internal List<KeyValuePair<string, string>> Synaptiqs { get; set; }

        public bool HasImage
        {
            get { return ImageData != null && ImageData.Length > 0; }
        }

        public Image Image
        {
            get { return HasImage ? Image.FromStream(new MemoryStream(ImageData)) : null; }
        }

        /// <summary>
        /// False where no answer can be right: an empty key, or a poll, graph, word cloud or
        /// instructional slide.
        /// </summary>
        internal bool IsGraded
        {
            get
            {
                switch (Type)
                {
                    case QuestionType.Poll:
                    case QuestionType.BarGraphType:
                    case QuestionType.LineGraphType:
                    case QuestionType.PieChartType:
                    case QuestionType.WordCloud:
                    case QuestionType.Instructional:
                        return false;
                }
                return !String.IsNullOrEmpty(Answer.Trim());
            }
        }

        internal bool IsMultiAnswer
        {
            get
            {
                return Type == QuestionType.MultiSelect || Type == QuestionType.MultipleChoiceMultipleAnswer
                    || Type == QuestionType.SmartShapeMultiSelect;
            }
        }

        /// <summary>
        /// Grades a response. Ungraded questions give Incorrect with 0 points. Multi-answer types
        /// earn Points times the share of the key's choices picked, less one share for each wrong
        /// pick, rounded down; anything between none and all is PartiallyCorrect. Numeric
        /// responses compare as numbers, all other types as text, without regard to case.
        /// </summary>
        public AnswerStatus CheckAnswer(string text, out int points)
        {
            points = 0;
            if (!IsGraded || text == null)
                return AnswerStatus.Incorrect;

            if (IsMultiAnswer)
            {
                List<string> key = Choices(Answer);
                List<string> picked = Choices(text);
                int hits = picked.Count(c => key.Contains(c));
                int misses = picked.Count - hits;
                if (hits == key.Count && misses == 0)
                {
                    points = Points;
                    return AnswerStatus.Correct;
                }
                points = Math.Max(0, Points * (hits - misses) / key.Count);
                return hits - misses > 0 ? AnswerStatus.PartiallyCorrect : AnswerStatus.Incorrect;
            }

            bool right;
            decimal given, expected;
            if (Type == QuestionType.NumericResponse
                && Decimal.TryParse(text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out given)
                && Decimal.TryParse(Answer.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out expected))
                right = given == expected;
            else
                right = String.Equals(text.Trim(), Answer.Trim(), StringComparison.OrdinalIgnoreCase);

            if (right)
                points = Points;
            return right ? AnswerStatus.Correct : AnswerStatus.Incorrect;
        }

        /// <summary>
        /// "A,C", "A, C" and "AC" all give A and C.
        /// </summary>
        static List<string> Choices(string text)
        {
            string trimmed = text.Trim();
            IEnumerable<string> parts = trimmed.Contains(",")
                ? trimmed.Split(',').Select(p => p.Trim())
                : trimmed.Select(c => c.ToString());
            return parts.Where(p => p.Length > 0).Select(p => p.ToUpperInvariant()).Distinct().ToList();
        }
    }
}
