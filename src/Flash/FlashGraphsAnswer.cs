namespace Lorvator.Flash.Graph.Reporting
{
    /// <summary>
    /// One participant's answer to one question, as the answer report shows it.
    /// </summary>
    public class FlashGraphsAnswer
    {
        public string Name;
        public string ParticipantID;
        public string RemoteID;
        public string QuestionNumber;
        public string InputNumber;
        public string SlideNumber;

        /// <summary>
        /// "true" or "false".
        /// </summary>
        public string IsSpontaneousQuestion;
        public string CorrectAnswer;
        public string Response;

        /// <summary>
        /// Milliseconds, or "" without an answer.
        /// </summary>
        public string ResponseTime;
        public string QuestionPoints;
        public string PointsEarned;
        public bool Correct;
    }
}
