namespace Lorvator.Data.Answers
{
    /// <summary>
    /// One participant's response to one question.
    /// </summary>
    public class Answer
    {
        public string Text { get; set; } = "";

        /// <summary>
        /// Milliseconds from the question's start to the response.
        /// </summary>
        public long ResponseTime { get; set; }
    }

    public enum AnswerStatus
    {
        Correct,
        PartiallyCorrect,
        Incorrect,
    }
}
