/*
 * Loads, holds, rewrites and exports one session's results. The file constructor reads the results
 * XML into questions, spontaneous questions, groups and participants, and Save writes the same
 * element layout back, so the two must change together. SaveResults instead refills the lists from
 * a live presentation. The standards methods list or filter the standards files the questions use,
 * and the helpers do the XML reading and writing and the grading arithmetic that the report
 * methods also call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Lorvator.Data.Answers;
using Lorvator.Data.DataSets;
using Lorvator.Languages;

namespace Lorvator.Data
{
    /// <summary>
    /// The results of one session: its questions and its participants with their answers, as a
    /// results file (.QRX) holds them.
    /// </summary>
    public partial class ParticipantList
    {
        public string ActivityName { get; set; } = "";

        /// <summary>
        /// The QuestionList's Assessment attribute of a pre/post file; null elsewhere.
        /// </summary>
        public string Assessment { get; set; }

        public List<Participant> Participants { get; } = new List<Participant>();
        public List<Question> Questions { get; } = new List<Question>();
        public List<Question> SpontaneousQuestions { get; } = new List<Question>();
        /// <summary>
        /// Group names in file order; SaveResults appends new ones without clearing these.
        /// </summary>
        public List<string> Groups { get; } = new List<string>();

        public ParticipantList()
        {
        }

        public ParticipantList(string file)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            document.XmlResolver = null;
            document.Load(file);
            XmlElement root = document.DocumentElement;

            // Class and QuestionList are optional; without them the name stays "" and Assessment
            // stays null.
            XmlElement activity = root.SelectSingleNode("Class") as XmlElement;
            if (activity != null)
                ActivityName = activity.GetAttribute("ActivityName");

            XmlElement questionList = root.SelectSingleNode("QuestionList") as XmlElement;
            // Assessment is set only when the attribute is present, so an empty attribute still
            // differs from a missing one.
            if (questionList != null && questionList.HasAttribute("Assessment"))
                Assessment = questionList.GetAttribute("Assessment");
            // An ID or Type that fails to parse throws out of the constructor through
            // ReadQuestion.
            foreach (XmlElement element in root.SelectNodes("QuestionList/Question"))
                Questions.Add(ReadQuestion(element, false));
            foreach (XmlElement element in root.SelectNodes("SpontaneousQuestionList/Question"))
                SpontaneousQuestions.Add(ReadQuestion(element, true));
            foreach (XmlElement element in root.SelectNodes("Groups/Group"))
                Groups.Add(element.GetAttribute("Name"));

            foreach (XmlElement element in root.SelectNodes("Participant"))
            {
                Participant participant = new Participant();
                // LoginTime stays null when the attribute is missing, which is what marks a
                // participant as never logged in.
                if (element.HasAttribute("LoginTime"))
                    participant.LoginTime = element.GetAttribute("LoginTime");
                int serial;
                // A missing or non-numeric Serial leaves the property null.
                if (Int32.TryParse(element.GetAttribute("Serial"), out serial))
                    participant.Serial = serial;
                participant.RemoteID = element.GetAttribute("RemoteID");
                participant.Group = element.GetAttribute("Group");
                participant.ParticipantID = ChildText(element, "ParticipantID");
                participant.FirstName = ChildText(element, "First_x0020_Name");
                participant.LastName = ChildText(element, "Last_x0020_Name");
                // A repeated answer ID overwrites the earlier answer, and an unparsable ID throws
                // FormatException.
                foreach (XmlElement answer in element.SelectNodes("Questions/Question"))
                    participant.Answers[Int32.Parse(answer.GetAttribute("ID"))] = ReadAnswer(answer);
                foreach (XmlElement answer in element.SelectNodes("SpontaneousQuestions/Question"))
                    participant.SpontaneousAnswers[Int64.Parse(answer.GetAttribute("ID"))] = ReadAnswer(answer);
                Participants.Add(participant);
            }
        }

        /// <summary>
        /// The participants who logged in.
        /// </summary>
        public int CurrentParticipants
        {
            // Counts participants with any LoginTime, an empty one included.
            get { return Participants.Count(p => p.LoginTime != null); }
        }

        /// <summary>
        /// True when a question carries a standard.
        /// </summary>
        public bool HasStandards
        {
            get { return AllQuestions().Any(q => q.Standards.Count > 0); }
        }

        /// <summary>
        /// Null for a null or unknown ID.
        /// </summary>
        public Participant FindParticipant(string participantID)
        {
            if (participantID == null)
                return null;
            // Matching is exact and case-sensitive, and the first participant with the ID is
            // returned.
            return Participants.FirstOrDefault(p => p.ParticipantID == participantID);
        }

        /// <summary>
        /// Answers are stored in the words of the interface language they were given in, e.g.
        /// "Verdadero"; this turns each back into the form of its question's key, e.g. "True".
        /// </summary>
        public void FixLocalizedAnswers()
        {
            foreach (Participant participant in Participants)
            {
                foreach (Question question in AllQuestions())
                {
                    Answer answer = AnswerOf(participant, question);
                    if (answer == null)
                        continue;
                    // The trimmed text goes through the shared localizer, and its result is
                    // compared with the trimmed key.
                    string english = ReadCsv.SharedLocalizer.GetEnglish(answer.Text.Trim());
                    // A result equal to the key apart from case is replaced by the key itself,
                    // e.g. "TRUE" against the key "True" stores "True", so exact comparisons
                    // elsewhere match. Otherwise the text changes only when the result differs
                    // from the trimmed text, so an answer that needs no change keeps its original
                    // spacing.
                    if (String.Equals(english, question.Answer.Trim(), StringComparison.OrdinalIgnoreCase))
                        answer.Text = question.Answer.Trim();
                    else if (english != answer.Text.Trim())
                        answer.Text = english;
                }
            }
        }

        /// <summary>
        /// Fills the list from a live presentation. With a file name the results are written there
        /// too, over an existing file only when overwrite is true.
        /// </summary>
        public void SaveResults(IPresentation presentation, string fileName, bool overwrite)
        {
            ActivityName = presentation.ActivityName;
            // The question and participant lists are replaced, but Groups is not cleared, so
            // groups from an earlier load remain.
            Questions.Clear();
            SpontaneousQuestions.Clear();
            Participants.Clear();
            foreach (Question question in presentation.Questions)
                (question.IsSpontaneousQuestion ? SpontaneousQuestions : Questions).Add(question);
            // The Participant objects themselves are added, so later changes such as
            // FixLocalizedAnswers also reach the objects the presentation's list holds.
            Participants.AddRange(presentation.Participants);
            foreach (Participant participant in Participants)
            {
                // Empty group names are skipped, and each name is added once, compared
                // case-sensitively.
                if (!String.IsNullOrEmpty(participant.Group) && !Groups.Contains(participant.Group))
                    Groups.Add(participant.Group);
            }

            // A null file name only refreshes the lists; an existing file is replaced only when
            // overwrite is set.
            if (fileName != null && (overwrite || !File.Exists(fileName)))
                Save(fileName);
        }

        public void Save(string file)
        {
            XmlDocument document = new XmlDocument();
            // Element names and nesting here mirror the XPath queries of the file constructor, so
            // a file saved here loads back.
            XmlElement root = document.CreateElement("ClassDataSet");
            document.AppendChild(root);
            AddElement(root, "Class").SetAttribute("ActivityName", ActivityName);

            XmlElement questionList = AddElement(root, "QuestionList");
            // Written only when set, so a null Assessment stays null after reloading.
            if (Assessment != null)
                questionList.SetAttribute("Assessment", Assessment);
            foreach (Question question in Questions)
                WriteQuestion(questionList, question);
            XmlElement spontaneousList = AddElement(root, "SpontaneousQuestionList");
            foreach (Question question in SpontaneousQuestions)
                WriteQuestion(spontaneousList, question);
            XmlElement groups = AddElement(root, "Groups");
            foreach (string group in Groups)
                AddElement(groups, "Group").SetAttribute("Name", group);

            foreach (Participant participant in Participants)
            {
                XmlElement element = AddElement(root, "Participant");
                // Omitting LoginTime and Serial when unset keeps them null on reload, instead of
                // an empty string or 0.
                if (participant.LoginTime != null)
                    element.SetAttribute("LoginTime", participant.LoginTime);
                if (participant.Serial.HasValue)
                    element.SetAttribute("Serial", participant.Serial.Value.ToString());
                element.SetAttribute("RemoteID", participant.RemoteID);
                element.SetAttribute("Group", participant.Group);
                AddElement(element, "ParticipantID").InnerText = participant.ParticipantID;
                AddElement(element, "First_x0020_Name").InnerText = participant.FirstName;
                AddElement(element, "Last_x0020_Name").InnerText = participant.LastName;
                XmlElement answers = AddElement(element, "Questions");
                // Both answer kinds go through WriteAnswer, which takes a long ID, so the int keys
                // widen.
                foreach (KeyValuePair<int, Answer> answer in participant.Answers)
                    WriteAnswer(answers, answer.Key, answer.Value);
                XmlElement spontaneousAnswers = AddElement(element, "SpontaneousQuestions");
                foreach (KeyValuePair<long, Answer> answer in participant.SpontaneousAnswers)
                    WriteAnswer(spontaneousAnswers, answer.Key, answer.Value);
            }
            document.Save(file);
        }

        /// <summary>
        /// Writes a row per participant: ID, name, each question's answer and the points earned
        /// for it, and the total. A globalPoints of -1 keeps each question's points; any other
        /// value makes every graded question worth that many.
        /// </summary>
        public void SaveResultsAsCSV(string file, List<Question> questions, List<Question> spontaneousQuestions, int globalPoints)
        {
            // Uses the questions passed in, not this list's own, normal ones first and then
            // spontaneous ones.
            List<Question> all = questions.Concat(spontaneousQuestions).ToList();
            StringBuilder csv = new StringBuilder();
            List<string> header = new List<string> { "Participant ID", "Name" };
            foreach (Question question in all)
            {
                // Each question gets an answer column and a points column, headed e.g. "S2" and
                // "S2 Points".
                header.Add(QuestionNumber(question));
                header.Add(QuestionNumber(question) + " Points");
            }
            header.Add("Total");
            csv.AppendLine(String.Join(",", header.Select(CsvField)));

            foreach (Participant participant in Participants)
            {
                List<string> row = new List<string> { participant.ParticipantID, participant.Name };
                int total = 0;
                foreach (Question question in all)
                {
                    Answer answer = AnswerOf(participant, question);
                    AnswerStatus status;
                    // An unanswered question shows an empty answer and 0 points, and the total
                    // sums the earned points at the same scale.
                    int earned = Earned(question, answer, globalPoints, out status);
                    total += earned;
                    row.Add(answer == null ? "" : answer.Text);
                    row.Add(earned.ToString());
                }
                row.Add(total.ToString());
                csv.AppendLine(String.Join(",", row.Select(CsvField)));
            }
            // Encoding.UTF8 makes WriteAllText start the file with a byte order mark.
            File.WriteAllText(file, csv.ToString(), Encoding.UTF8);
        }

        #region Standards

        /// <summary>
        /// The standards files that the questions use and whose names start with the state's
        /// abbreviation, e.g. "TX_Math.xml" and "TX_CCSS_Math.xml" for "TX"; empty without one.
        /// </summary>
        public List<string> GetUsedStandardFilesForStateAbbreviation(string stateAbbreviation)
        {
            // A null or empty abbreviation returns an empty list rather than matching every file.
            if (String.IsNullOrEmpty(stateAbbreviation))
                return new List<string>();
            // The underscore keeps e.g. "T" from matching "TX_Math.xml", and matching ignores
            // case.
            return UsedStandardFiles().Where(f => f.StartsWith(stateAbbreviation + "_", StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// The national Common Core file ("CCSS_&lt;subject&gt;.xml") that the questions use, or "".
        /// </summary>
        public string GetNationalCommonCoreStandardsFile()
        {
            // Returns the first such file in question order, and "" rather than null when there is
            // none.
            return UsedStandardFiles().FirstOrDefault(f => f.StartsWith("CCSS_", StringComparison.OrdinalIgnoreCase)) ?? "";
        }

        /// <summary>
        /// Keeps only the standards of that file on every question.
        /// </summary>
        public void FilterStandardsOn(string standardsFileName)
        {
            // This changes the questions themselves, so every later report, HasStandards and Save
            // see only that file's standards.
            foreach (Question question in AllQuestions())
                question.Standards.RemoveAll(s => !String.Equals(s.File, standardsFileName, StringComparison.OrdinalIgnoreCase));
        }

        public void RemoveAllStandards()
        {
            // Clears the standards on the question objects, so later reports and saves carry none.
            foreach (Question question in AllQuestions())
                question.Standards.Clear();
        }

        List<string> UsedStandardFiles()
        {
            // File names are de-duplicated ignoring case, keeping the first spelling met in
            // question order.
            return AllQuestions().SelectMany(q => q.Standards).Select(s => s.File).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The questions, then the spontaneous ones.
        /// </summary>
        internal IEnumerable<Question> AllQuestions()
        {
            // Concat is lazy, so each enumeration sees the lists as they are at that moment.
            return Questions.Concat(SpontaneousQuestions);
        }

        internal static Answer AnswerOf(Participant participant, Question question)
        {
            // Spontaneous answers sit in a separate dictionary keyed by long, so the flag decides
            // which one to read; both lookups return null when unanswered.
            return question.IsSpontaneousQuestion
                ? participant.GetSpontaneousAnswer(question.QuestionID)
                : participant.GetAnswer(question.QuestionID);
        }

        /// <summary>
        /// "3" for question 3, "S2" for spontaneous question 2.
        /// </summary>
        internal static string QuestionNumber(Question question)
        {
            return (question.IsSpontaneousQuestion ? "S" : "") + question.QuestionID;
        }

        /// <summary>
        /// What the question is worth: 0 when ungraded, else its points or globalPoints unless
        /// that is -1.
        /// </summary>
        internal static int Possible(Question question, int globalPoints)
        {
            // A 2-point graded question is worth 2 with -1 and 5 with a globalPoints of 5.
            if (!question.IsGraded)
                return 0;
            return globalPoints == -1 ? question.Points : globalPoints;
        }

        /// <summary>
        /// The points an answer earns; with globalPoints other than -1 they are scaled to it, so a
        /// partial 1 of 2 earns half of globalPoints. No answer earns 0 and is Incorrect.
        /// </summary>
        internal static int Earned(Question question, Answer answer, int globalPoints, out AnswerStatus status)
        {
            int points = 0;
            // A null answer is Incorrect with 0 points; otherwise CheckAnswer supplies both the
            // status and the points.
            status = answer == null ? AnswerStatus.Incorrect : question.CheckAnswer(answer.Text, out points);
            // With no scaling asked, or no points earned, the raw points are returned.
            if (globalPoints == -1 || points == 0)
                return points;
            // Correct earns all of globalPoints. Otherwise integer division scales and truncates,
            // e.g. 1 of 3 points with a globalPoints of 10 gives 10 * 1 / 3 = 3.
            return status == AnswerStatus.Correct ? globalPoints : globalPoints * points / question.Points;
        }

        internal static int Percent(int part, int whole)
        {
            // A zero whole gives 0 instead of dividing by zero, and halves round up, e.g. 1 of 8
            // is 12.5, giving 13.
            return whole == 0 ? 0 : (int)Math.Round(100.0 * part / whole, MidpointRounding.AwayFromZero);
        }

        static Question ReadQuestion(XmlElement element, bool spontaneous)
        {
            Question question = new Question();
            // ID and Type are required, because Int32.Parse and Enum.Parse throw on a missing or
            // unknown value; Points defaults to 1 and the slide and input numbers to 0.
            question.QuestionID = Int32.Parse(element.GetAttribute("ID"));
            question.Type = (QuestionType)Enum.Parse(typeof(QuestionType), element.GetAttribute("Type"));
            question.Points = IntAttribute(element, "Points", 1);
            question.SlideNumber = IntAttribute(element, "SlideNumber", 0);
            question.InputNumber = IntAttribute(element, "InputNumber", 0);
            question.IsSpontaneousQuestion = spontaneous;
            question.Text = ChildText(element, "Text");
            question.Answer = ChildText(element, "Answer");
            XmlNode advanced = element.SelectSingleNode("AdvancedAnswer");
            // AdvancedAnswer is set only when the element exists, which matches WriteQuestion
            // omitting it when it equals Answer.
            if (advanced != null)
                question.AdvancedAnswer = advanced.InnerText;
            XmlElement synaptiqs = element.SelectSingleNode("Synaptiqs") as XmlElement;
            if (synaptiqs != null)
                question.Synaptiqs = synaptiqs.Attributes.Cast<XmlAttribute>().Select(a => new KeyValuePair<string, string>(a.Name, a.Value)).ToList();
            foreach (XmlElement standard in element.SelectNodes("Standard"))
                question.Standards.Add(new QuestionStandard { File = standard.GetAttribute("File"), ID = new Guid(standard.GetAttribute("ID")) });
            XmlNode image = element.SelectSingleNode("Image");
            // Blank Image text leaves ImageData unset; any other text must be valid Base64, or
            // FromBase64String throws.
            if (image != null && image.InnerText.Trim().Length > 0)
                question.ImageData = Convert.FromBase64String(image.InnerText.Trim());
            return question;
        }

        static void WriteQuestion(XmlElement list, Question question)
        {
            XmlElement element = AddElement(list, "Question");
            element.SetAttribute("ID", question.QuestionID.ToString());
            element.SetAttribute("Type", question.Type.ToString());
            element.SetAttribute("Points", question.Points.ToString());
            element.SetAttribute("SlideNumber", question.SlideNumber.ToString());
            element.SetAttribute("InputNumber", question.InputNumber.ToString());
            AddElement(element, "Text").InnerText = question.Text;
            AddElement(element, "Answer").InnerText = question.Answer;
            // Skipped when equal to Answer; ReadQuestion then leaves AdvancedAnswer at the new
            // Question's default.
            if (question.AdvancedAnswer != question.Answer)
                AddElement(element, "AdvancedAnswer").InnerText = question.AdvancedAnswer;
            if (question.Synaptiqs != null)
            {
                XmlElement synaptiqs = AddElement(element, "Synaptiqs");
                foreach (KeyValuePair<string, string> attribute in question.Synaptiqs)
                    synaptiqs.SetAttribute(attribute.Key, attribute.Value);
            }
            foreach (QuestionStandard standard in question.Standards)
            {
                XmlElement standardElement = AddElement(element, "Standard");
                standardElement.SetAttribute("File", standard.File);
                standardElement.SetAttribute("ID", standard.ID.ToString());
            }
            if (question.HasImage)
                AddElement(element, "Image").InnerText = Convert.ToBase64String(question.ImageData);
        }

        static Answer ReadAnswer(XmlElement element)
        {
            long time;
            // A missing or unparsable response time leaves the value at 0, since TryParse sets it
            // to 0 on failure.
            Int64.TryParse(ChildText(element, "ResponseTime"), out time);
            return new Answer { Text = ChildText(element, "Answer"), ResponseTime = time };
        }

        static void WriteAnswer(XmlElement list, long questionID, Answer answer)
        {
            XmlElement element = AddElement(list, "Question");
            // The long ID serves both int and long keys, and the constructor parses it back as int
            // or long depending on the list.
            element.SetAttribute("ID", questionID.ToString());
            AddElement(element, "Answer").InnerText = answer.Text;
            AddElement(element, "ResponseTime").InnerText = answer.ResponseTime.ToString();
        }

        static XmlElement AddElement(XmlElement parent, string name)
        {
            // The element is created through the parent's OwnerDocument so that it belongs to the
            // same document, which AppendChild requires.
            return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        static string ChildText(XmlElement element, string name)
        {
            XmlNode child = element.SelectSingleNode(name);
            // A missing child gives "" rather than null, so the string properties read from it are
            // never null.
            return child == null ? "" : child.InnerText;
        }

        static int IntAttribute(XmlElement element, string name, int missing)
        {
            int value;
            // An absent attribute reads as "", which fails to parse and yields the default.
            return Int32.TryParse(element.GetAttribute(name), out value) ? value : missing;
        }

        static string CsvField(string text)
        {
            // Only fields containing a comma, quote or line break are quoted, with inner quotes
            // doubled, e.g. a"b becomes "a""b".
            if (text.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0)
                return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        #endregion
    }
}
