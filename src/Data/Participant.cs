/*
 * Holds one participant's identity, login state and answers. Normal and spontaneous answers are
 * kept in separate dictionaries keyed by question ID. The lookups return null when no answer
 * exists, which the report code treats as unanswered.
 */
using System;
using System.Collections.Generic;
using Lorvator.Data.Answers;

namespace Lorvator.Data
{
    public class Participant
    {
        public string ParticipantID { get; set; } = "";
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        /// <summary>
        /// Null when the results file has no parsable Serial attribute; Save then omits the
        /// attribute.
        /// </summary>
        public int? Serial { get; set; }
        public string RemoteID { get; set; } = "";
        public string Group { get; set; } = "";

        /// <summary>
        /// Null for a participant who never logged in.
        /// </summary>
        public string LoginTime { get; set; }

        /// <summary>
        /// Answers by question ID.
        /// </summary>
        public Dictionary<int, Answer> Answers { get; } = new Dictionary<int, Answer>();

        /// <summary>
        /// Answers to spontaneous questions by question ID.
        /// </summary>
        public Dictionary<long, Answer> SpontaneousAnswers { get; } = new Dictionary<long, Answer>();

        public string Name
        {
            // Trimming drops the space left by an empty part, so an empty first name with a last
            // name gives just the last name.
            get { return (FirstName + " " + LastName).Trim(); }
        }

        public Answer GetAnswer(int questionID)
        {
            Answer answer;
            return Answers.TryGetValue(questionID, out answer) ? answer : null;
        }

        public Answer GetSpontaneousAnswer(long questionID)
        {
            Answer answer;
            return SpontaneousAnswers.TryGetValue(questionID, out answer) ? answer : null;
        }
    }
}
