/*
 * Holds one participant's tally within a single lesson: the ID used to match later answers to this
 * entry, the display name, and counts of correct Pre and Post answers that PrePost turns into
 * percentages.
 */
namespace Lorvator.Reporting.ExcelReports
{
    public class ParticipantSubList
    {
        private string _ID;
        private string _fName = "";
        private string _lName = "";
        /// <summary>
        /// Each holds a count of correct answers, raised by one per match, not a percentage.
        /// </summary>
        private double _preScore;
        private double _postScore;
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }
        public double PreScore
        {
            get
            {
                return _preScore;
            }
            set
            {
                _preScore = value;
            }
        }
        public double PostScore
        {
            get
            {
                return _postScore;
            }
            set
            {
                _postScore = value;
            }
        }
        public string FirstName
        {
            get { return _fName; }
            set { _fName = value; }
        }
        public string LastName
        {
            get { return _lName; }
            set { _lName = value; }
        }
    }
}
