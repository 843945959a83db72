/*
 * Holds one lesson group for the pre/post report: the Subject, Topic and Lesson names that key it,
 * a count of the questions tagged with that triple, and the per-participant scores gathered for
 * it. PrePost matches lessons on all three names, so the empty-string defaults keep those
 * comparisons away from nulls.
 */
using System.Collections.Generic;
namespace Lorvator.Reporting.ExcelReports
{
    public class LessonList
    {
        private string _subjectName = "";
        private string _topicName = "";
        private string _lessonName = "";
        /// <summary>
        /// Counts every question in the question list tagged with this lesson, Pre and Post
        /// together; PrePost divides each score by half of this count.
        /// </summary>
        private int _numberofquestions;
        /// <summary>
        /// Starts empty for each instance; the setter swaps in the caller's list object rather than
        /// adding to this one.
        /// </summary>
        private List<ParticipantSubList> _participant = new List<ParticipantSubList>();
        private string _type;
        private long _questionID;
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        public List<ParticipantSubList> Participant
        {
            get
            {
                return _participant;
            }
            set
            {
                _participant = value;
            }
        }
        public long QuestionID
        {
            get
            {
                return _questionID;
            }
            set
            {
                _questionID = value;
            }
        }
        public int NumberOfQuestions
        {
            get
            {
                return _numberofquestions;
            }
            set
            {
                _numberofquestions = value;
            }
        }
        public string SubjectName
        {
            get { return _subjectName; }
            set { _subjectName = value; }
        }
        public string TopicName
        {
            get { return _topicName; }
            set { _topicName = value; }
        }
        public string LessonName
        {
            get { return _lessonName; }
            set { _lessonName = value; }
        }
    }
}
