/*
 * Builds a Pre/Post assessment spreadsheet in Excel from a saved class data XML file.
 * GenerateReport loads the file and checks the QuestionList Assessment attribute; only the value
 * PrePost goes on, first to fill_list, which groups questions into LessonList entries by Subject,
 * Topic and Lesson and tallies each participant's correct Pre and Post answers, then to
 * draw_excel, which writes one block of rows per lesson. draw_excel and DrawHeaders share the
 * worksheet field and rowcounter, the next row to write, which DrawHeaders advances past the
 * header it draws. The lesson list and row counter live on the instance and are not cleared
 * between calls.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using System.Xml;
using IO=System.IO;
using Lorvator.Data;
using System.Windows.Forms;
using System.Linq;
using System.Reflection;
namespace Lorvator.Reporting.ExcelReports
{
    public class PrePost : IReport
    {
        #region Microsoft Office Variables
        /// <summary>
        /// Workbook and sheet are set by draw_excel and read by DrawHeaders, so DrawHeaders must
        /// only run after draw_excel has created them.
        /// </summary>
        Excel._Workbook oWB;
        Excel._Worksheet oSheet;
        Excel.Range oRng;
        #endregion

        #region Class Variables
        protected string participantID;
        private XmlDocument xmldoc = new XmlDocument();
        /// <summary>
        /// Filled by fill_list and read by draw_excel; lessons keep the order in which their first
        /// tagged question appears in the question list.
        /// </summary>
        private List<LessonList> lessonlist = new List<LessonList>(1);
        string filename = "";
        /// <summary>
        /// Next worksheet row to write; rows 1 and 2 hold the title and file name, so lesson blocks
        /// start at row 5 and the counter only grows.
        /// </summary>
        int rowcounter = 5;
        #endregion

        #region Class Properties
        public string ParticipantID
        {
            set
            {
                this.participantID = value;
            }
        }

        public int ParticipationPoints
        {
            get;set;
        }
        
        public int GlobalPoints
        {
            get; set;
        }
        #endregion

        #region Class functions

        //constructor
        public PrePost() { }

        /// <summary>
        /// Loads the XML at pfilename and goes on only when a ClassDataSet element exists and the
        /// QuestionList Assessment attribute is exactly PrePost; the three other known values show
        /// a message and return, and any other value, or no attribute at all, ends silently with no
        /// report. fill_list must run before draw_excel because the drawing reads the lessons it
        /// builds.
        /// </summary>
        public void GenerateReport( ParticipantList participantList, string pfilename)
        {
            filename = pfilename;
            xmldoc.Load(filename);
            XmlNode pElement = xmldoc.SelectSingleNode("descendant::ClassDataSet");
            if (pElement != null)
            {
                XmlNode qlistElement = xmldoc.SelectSingleNode("descendant::QuestionList");
                XmlAttribute myCheck = qlistElement.Attributes["Assessment"];
                if (myCheck != null && myCheck.Value != null)
                {
                    // Matching is exact and case-sensitive, so a value such as prepost hits no
                    // case and nothing happens.
                    switch (qlistElement.Attributes["Assessment"].Value)
                    {
                        case "Pre":
                            MessageBox.Show("This report only contains Pre-Assessment Data. Please select a report with both Pre and Post Assessment Data."); return;
                        case "Post":
                            MessageBox.Show("This report only contains Post-Assessment Data. Please select a report with both Pre and Post Assessment Data."); return;
                        case "Pre Post":
                            MessageBox.Show("The Pre and Post Assessments are not the same. Please select a report with the same Pre and Post Assessment Data."); return;
                        case "PrePost":
                            fill_list();
                            draw_excel();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs in two passes over the loaded document. The first walks the QuestionList and makes
        /// one LessonList per distinct Subject, Topic and Lesson triple, counting the questions
        /// that carry it. The second walks each participant that has a LoginTime attribute, looks
        /// each of their answered questions up in the QuestionList by ID, and adds one to the Pre
        /// or Post score of that participant's entry in the matching lesson when their answer
        /// equals the key.
        /// </summary>
        private void fill_list()
        {
            XmlNode qlistElement = xmldoc.SelectSingleNode("descendant::QuestionList");
            XmlNodeList qnodelist = qlistElement.SelectNodes("descendant::Question");
            XmlNodeList participantnodelist = xmldoc.SelectNodes("descendant::Participant[@LoginTime]");
            foreach (XmlNode questionNode in qnodelist)
            {
                XmlNode SynNode = questionNode.SelectSingleNode("descendant::Synaptiqs");
                // Only a Synaptiqs child with more than two attributes is grouped, and its
                // Subject, Topic and Lesson attributes are then read by name; questions without
                // one stay out of every lesson and every count.
                if (SynNode != null && SynNode.Attributes.Count > 2)
                {
                    // The query is deferred, so Count and First each rerun it over lessonlist;
                    // since this pass adds a lesson only when none matches, at most one ever
                    // matches.
                    IEnumerable<LessonList> results = from lesson in lessonlist
                                                      where lesson.SubjectName == SynNode.Attributes["Subject"].Value.ToString()
                                                      && lesson.TopicName == SynNode.Attributes["Topic"].Value.ToString()
                                                      && lesson.LessonName == SynNode.Attributes["Lesson"].Value.ToString()
                                                      select lesson;

                    if (results.Count() == 1)
                    {
                        LessonList l = results.First<LessonList>();
                        // For example, three questions tagged Math, Fractions, Adding give that
                        // lesson a count of 3, whatever their Assessment value.
                        l.NumberOfQuestions = l.NumberOfQuestions + 1;
                    }
                    else
                    {
                        LessonList l = new LessonList();
                        l.SubjectName = SynNode.Attributes["Subject"].Value.ToString();
                        l.TopicName = SynNode.Attributes["Topic"].Value.ToString();
                        l.LessonName = SynNode.Attributes["Lesson"].Value.ToString();
                        l.NumberOfQuestions = 1;
                        lessonlist.Add(l);
                    }
                }
            }

            foreach (XmlNode participantNode in participantnodelist)
            {
                XmlNode xpartid = participantNode.SelectSingleNode("descendant::ParticipantID");
                // Names are read from First_x0020_Name and Last_x0020_Name, the XML-encoded form
                // of column names containing a space, and fall back to FirstName and LastName.
                XmlNode participantFirstName = participantNode.SelectSingleNode("descendant::First_x0020_Name");
                if (participantFirstName == null) {
                    participantFirstName = participantNode.SelectSingleNode("descendant::FirstName");
                }
                XmlNode participantLastName = participantNode.SelectSingleNode("descendant::Last_x0020_Name");
                if (participantLastName == null) {
                    participantLastName = participantNode.SelectSingleNode("descendant::LastName");
                }
                // The participant's own Questions element holds the answers they gave, each with
                // an ID pointing at a question in the QuestionList.
                XmlNode partquestionsElement = participantNode.SelectSingleNode("descendant::Questions");
                XmlNodeList partquestionnodelist = partquestionsElement.SelectNodes("descendant::Question");
                foreach (XmlNode partnode in partquestionnodelist)
                {
                    // The ID text is inserted unquoted into the XPath predicate, so a numeric ID
                    // is compared as a number against each Question's ID attribute; the hit is the
                    // answer-key question and carries the Synaptiqs tag.
                    XmlNode q = qlistElement.SelectSingleNode("descendant::Question[@ID=" + partnode.Attributes["ID"].Value.ToString() + "]");
                    XmlNode SynaptiqsNode = q.SelectSingleNode("descendant::Synaptiqs");
                    if (SynaptiqsNode != null && SynaptiqsNode.Attributes.Count > 2)
                    {
                        IEnumerable<LessonList> results = from lesson in lessonlist
                                                          where lesson.SubjectName == SynaptiqsNode.Attributes["Subject"].Value.ToString()
                                                          && lesson.TopicName == SynaptiqsNode.Attributes["Topic"].Value.ToString()
                                                          && lesson.LessonName == SynaptiqsNode.Attributes["Lesson"].Value.ToString()
                                                          select lesson;
                        // Both passes apply the same Synaptiqs test and the same three names to
                        // the same QuestionList, so exactly one lesson matches here.
                        if (results.Count() == 1)
                        {
                            LessonList l = results.First<LessonList>();
                            IEnumerable<ParticipantSubList> results2 = from participantq in l.Participant
                                                                       where participantq.ID.ToString() == xpartid.InnerText.ToString()
                                                                       select participantq;

                            // The participant's entry in this lesson is found by comparing its
                            // stored ID with this participant's ID text; their first answer for
                            // the lesson creates the entry in the else branch, and later answers
                            // add to it here.
                            if (results2.Count() == 1)
                            {
                                // The Synaptiqs Assessment attribute decides which score moves; a
                                // question whose answer key is empty is never scored, and a wrong
                                // answer leaves the score as it was.
                                if (SynaptiqsNode.Attributes["Assessment"].Value.ToString() == "Pre")
                                {
                                    if (q.SelectSingleNode("descendant::Answer").InnerText != null && q.SelectSingleNode("descendant::Answer").InnerText != "")
                                    {
                                        // Correctness is an exact, case-sensitive comparison of
                                        // the participant's Answer text with the key's Answer
                                        // text.
                                        if (partnode.SelectSingleNode("descendant::Answer").InnerText.ToString() == q.SelectSingleNode("descendant::Answer").InnerText.ToString())
                                        {
                                            ParticipantSubList p = results2.First<ParticipantSubList>();
                                            p.PreScore = p.PreScore + 1;
                                        }
                                        else if (partnode.SelectSingleNode("descendant::Answer").InnerText.ToString() != q.SelectSingleNode("descendant::Answer").InnerText.ToString())
                                        {

                                        }
                                    }
                                }
                                else if (SynaptiqsNode.Attributes["Assessment"].Value.ToString() == "Post")
                                {
                                    if (q.SelectSingleNode("descendant::Answer").InnerText != null && q.SelectSingleNode("descendant::Answer").InnerText != "")
                                    {
                                        if (partnode.SelectSingleNode("descendant::Answer").InnerText.ToString() == q.SelectSingleNode("descendant::Answer").InnerText.ToString())
                                        {
                                            ParticipantSubList p = results2.First<ParticipantSubList>();
                                            p.PostScore = p.PostScore + 1;
                                        }
                                        else if (partnode.SelectSingleNode("descendant::Answer").InnerText.ToString() != q.SelectSingleNode("descendant::Answer").InnerText.ToString())
                                        {

                                        }
                                    }
                                   
                                }
                            }
                            else
                            {
                                // A new entry starts at 0 for both scores, so a first answer that
                                // is wrong, unscored or tagged with neither Pre nor Post still
                                // adds the participant to the lesson with zeros.
                                ParticipantSubList p = new ParticipantSubList();
                                p.ID = xpartid.InnerText.ToString();
                                p.FirstName = participantFirstName.InnerText.ToString();
                                p.LastName = participantLastName.InnerText.ToString();
                                if (SynaptiqsNode.Attributes["Assessment"].Value.ToString() == "Pre")
                                {
                                    if (q.SelectSingleNode("descendant::Answer").InnerText != null && q.SelectSingleNode("descendant::Answer").InnerText != "")
                                    {
                                        if (partnode.SelectSingleNode("descendant::Answer").InnerText.ToString() == q.SelectSingleNode("descendant::Answer").InnerText.ToString())
                                        {
                                            p.PreScore = 1;
                                        }
                                        else if (partnode.SelectSingleNode("descendant::Answer").InnerText.ToString() != q.SelectSingleNode("descendant::Answer").InnerText.ToString())
                                        {
                                            p.PreScore = 0;
                                        }
                                    }
                                }
                                else if (SynaptiqsNode.Attributes["Assessment"].Value.ToString() == "Post")
                                {
                                    if (q.SelectSingleNode("descendant::Answer").InnerText != null && q.SelectSingleNode("descendant::Answer").InnerText != "")
                                    {
                                        if (partnode.SelectSingleNode("descendant::Answer").InnerText.ToString() == q.SelectSingleNode("descendant::Answer").InnerText.ToString())
                                        {
                                            p.PostScore = 1;
                                        }
                                        else if (partnode.SelectSingleNode("descendant::Answer").InnerText.ToString() != q.SelectSingleNode("descendant::Answer").InnerText.ToString())
                                        {
                                            p.PostScore = 0;
                                        }
                                    }
                                }
                                // Added whether or not this answer scored, so every participant
                                // who answered any question of the lesson gets one row in its
                                // block.
                                l.Participant.Add(p);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a new hidden Excel instance, fills a fresh workbook, then shows it; nothing is
        /// saved to disk. Each lesson in lessonlist gets a block of rows: a heading with its three
        /// names, the header row from DrawHeaders, one row per participant in the order they were
        /// added, then an Average row followed by one blank row.
        /// </summary>
        private void draw_excel()
        {
            Excel.Application xlApp = null;
            xlApp = new Excel.Application();
            xlApp.Visible = false;
            oWB = (Excel._Workbook)(xlApp.Workbooks.Add(Missing.Value));
            oSheet = (Excel._Worksheet)oWB.ActiveSheet;
            // The title goes in C1 and is centred across columns C through E, as is the file name
            // row below it.
            oSheet.Cells[1, 3] = ("Pre/Post Assessment Report");
            oSheet.get_Range("E1", "C1").Font.Bold = true;
            oSheet.get_Range("E1", "C1").Font.Size = 14;
            oSheet.get_Range("E1", "C1").Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlDouble;
            oSheet.get_Range("E1", "C1").Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = Excel.XlBorderWeight.xlThick;
            oSheet.get_Range("E1", "C1").HorizontalAlignment = Excel.XlHAlign.xlHAlignCenterAcrossSelection;
            oRng = oSheet.get_Range("A19", "A19");
            oRng.EntireColumn.AutoFit();
            // Setting UserControl to true leaves the Excel instance open for the user after this
            // method's references go away.
            xlApp.UserControl = true;
            string fileNoPath = IO.Path.GetFileNameWithoutExtension(filename);
            oSheet.Cells[2, 3] = ("File Name: " + fileNoPath);
            oSheet.get_Range("E2", "C2").Font.Bold = false;
            oSheet.get_Range("E2", "C2").Font.Size = 9;
            oSheet.get_Range("E2", "C2").HorizontalAlignment = Excel.XlHAlign.xlHAlignCenterAcrossSelection;

                // Example of the row layout: the first lesson heading is at row 5, its header at
                // row 6, two participants at rows 7 and 8, Average at row 9, row 10 left blank,
                // and the next lesson heading at row 11.
                for (int y = 0; y < lessonlist.Count(); y++)
                {
                    oSheet.Cells[rowcounter, 3] = (lessonlist[y].SubjectName + " - " + lessonlist[y].TopicName + " - " + lessonlist[y].LessonName);
                    oSheet.get_Range("E" + rowcounter, "C" + rowcounter).Font.Bold = false;
                    oSheet.get_Range("E" + rowcounter, "C" + rowcounter).Font.Size = 9;
                    oSheet.get_Range("E" + rowcounter, "C" + rowcounter).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenterAcrossSelection;
                    rowcounter++;
                    DrawHeaders();

                    double sumPre = 0;
                    double sumPost = 0;
                    double sumGain = 0;
                // Columns B to F hold ID, full name, Pre percent, Post percent and gain, matching
                // the headers written just above.
                for (int p = 0; p < lessonlist[y].Participant.Count(); p++)
                {
                        oSheet.Cells[rowcounter,2] = (lessonlist[y].Participant[p].ID);
                        oSheet.Cells[rowcounter,3] = (lessonlist[y].Participant[p].FirstName + " " + lessonlist[y].Participant[p].LastName);
                        // Each score is divided by half the lesson's question count, which
                        // includes both Pre and Post questions. Example: 10 tagged questions give
                        // a divisor of 5, so a PreScore of 4 yields 0.8 and the cell reads 80 %; a
                        // PreScore of 2 with 6 questions gives 0.667 after rounding to three
                        // places, shown as 66.7 %.
                        var pre = lessonlist[y].Participant[p].PreScore / ((double)lessonlist[y].NumberOfQuestions / 2);
                        pre = Math.Round(pre, 3);
                        oSheet.Cells[rowcounter,4] =  (100 * pre).ToString() +" %";
                        sumPre = sumPre + pre;
                        var post = lessonlist[y].Participant[p].PostScore / ((double)lessonlist[y].NumberOfQuestions / 2);
                        post = Math.Round(post, 3);
                        oSheet.Cells[rowcounter, 5] = (100 * post).ToString() + " %";
                        sumPost = sumPost + post;
                        // Gain is the difference of the two already rounded fractions, scaled by
                        // 100 but not rounded again, and it is negative when the Post score is the
                        // lower one.
                        var gain = post - pre;
                        oSheet.Cells[rowcounter, 6] = (100 * gain) + " %";
                        sumGain = sumGain + gain;
                        rowcounter++;
                }
                oSheet.Cells[rowcounter, 3] =("Average");
                // Each average formula spans the participant rows just written, from rowcounter
                // minus the participant count to the row above, and divides by that count; with
                // participants at rows 7 and 8 the Pre cell gets =SUM(D7:D8)/2.
                oSheet.Cells[rowcounter, 4] = ("=SUM(D" + (rowcounter - lessonlist[y].Participant.Count()) + ":D" + (rowcounter - 1) + ")/" + lessonlist[y].Participant.Count());
                oSheet.Cells[rowcounter, 5] = ("=SUM(E" + (rowcounter - lessonlist[y].Participant.Count()) + ":E" + (rowcounter - 1) + ")/" + lessonlist[y].Participant.Count());
                oSheet.Cells[rowcounter, 6] = ("=SUM(F" + (rowcounter - lessonlist[y].Participant.Count()) + ":F" + (rowcounter - 1) + ")/" + lessonlist[y].Participant.Count());
                // The Average row from C to F gets a font colour, a top border and the 0.00%
                // number format.
                Excel.Range formatRange = oSheet.get_Range("C" + rowcounter, "F" + rowcounter);
                formatRange.Font.ColorIndex = 16;
                formatRange.NumberFormat = "0.00%";
                formatRange.Borders[Excel.XlBordersIndex.xlEdgeTop].ColorIndex = 16;
                formatRange.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
                // Adding two leaves one empty row before the next lesson's heading.
                rowcounter = rowcounter + 2;
            }
            // Shown only after every block is written.
            xlApp.Visible = true;
        }

        /// <summary>
        /// Writes the column headers B to F at rowcounter and moves rowcounter one row down, so the
        /// caller writes data directly under them. Called once per lesson, it sets the same column
        /// widths each time.
        /// </summary>
        private void DrawHeaders()
        {
            oSheet.Cells[rowcounter, 2] = ("Participant ID");
            Excel.Range idHeader = (Excel.Range)oSheet.Cells[rowcounter, 2];
            idHeader.WrapText = false;

            idHeader.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
            idHeader.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
            idHeader.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
            idHeader.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
            idHeader.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            idHeader.ColumnWidth = 15;

            oSheet.Cells[rowcounter, 3] = ("Name");
            Excel.Range nameHeader = (Excel.Range)oSheet.Cells[rowcounter, 3];
            nameHeader.Font.Bold = true;
            nameHeader.WrapText = false;
            nameHeader.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
            nameHeader.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
            nameHeader.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
            nameHeader.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
            nameHeader.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            nameHeader.ColumnWidth = 17;

            oSheet.Cells[rowcounter, 4] = ("Pre-Assessment");
            Excel.Range preHeader = (Excel.Range)oSheet.Cells[rowcounter, 4];
            preHeader.WrapText = true;
            preHeader.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
            preHeader.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
            preHeader.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
            preHeader.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
            preHeader.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            preHeader.ColumnWidth = 20;

            oSheet.Cells[rowcounter, 5] = ("Post-Assessment");
            Excel.Range postHeader = (Excel.Range)oSheet.Cells[rowcounter, 5];
            postHeader.WrapText = true;
            postHeader.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
            postHeader.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
            postHeader.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
            postHeader.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
            postHeader.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            // The fixed width set after AutoFit is the one that stays.
            postHeader.EntireColumn.AutoFit();
            postHeader.ColumnWidth = 20;

            oSheet.Cells[rowcounter, 6] = ("Gain %");
            Excel.Range gainHeader = (Excel.Range)oSheet.Cells[rowcounter, 6];
            gainHeader.WrapText = false;
            gainHeader.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
            gainHeader.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
            gainHeader.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
            gainHeader.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
            gainHeader.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            gainHeader.EntireColumn.AutoFit();
            gainHeader.ColumnWidth = 10;

            // The whole header row from B to F is made bold, vertically centred and filled; Excel
            // treats the lowercase column letter the same as uppercase.
            oSheet.get_Range("B" + rowcounter, "f" + rowcounter).Font.Bold = true;
            oSheet.get_Range("B" + rowcounter, "f" + rowcounter).VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            oSheet.get_Range("B" + rowcounter, "f" + rowcounter).Interior.ColorIndex = 36;
            rowcounter++;
        }
    }
        #endregion
}
