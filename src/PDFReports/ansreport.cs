/*
 * Shows the participants of a results file as a checkbox tree and turns the checked ones into PDF
 * answer reports drawn with PDFsharp. The constructor runs RunReport, whose BuildTree loads a
 * ParticipantList and counts the non-instructional questions into numberofquestions. It then hangs
 * on each participant node a FlashGraphsAnswer array, with index 0 unused, holding one scored
 * entry per question: regular questions first and spontaneous ones after. Generate collects the
 * arrays of the checked nodes and hands them to generatePDF, either all in one list for a combined
 * document or one at a time for a file per participant. generatePDF lays nine question cards on
 * each A4 page and depends on numberofquestions, so the tree must be built before any report is
 * generated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Lorvator.Data;
using Lorvator.Shared;
using Lorvator.Flash.ExternalInterface;
using Lorvator.Data.Answers;
using Lorvator.Flash.Graph.Reporting;
using static Lorvator.Languages.ReadCsv;
using System.Diagnostics;

namespace Lorvator.Reporting.PDFReports
{
    public partial class ansreport : Form
    {
        /// <summary>
        /// Path of the results file given to the constructor; BuildTree and generatePDF both load a
        /// ParticipantList from it.
        /// </summary>
        private string Filename = "";
        /// <summary>
        /// Count of non-instructional regular plus spontaneous questions. BuildTree adds to it and
        /// nothing resets it, so BuildTree runs once per form. generatePDF loops from 1 to this
        /// count over each participant's array, which BuildTree sizes as this count plus one.
        /// </summary>
        private int numberofquestions = 0;
        /// <summary>
        /// File name with extension and without folder, set in RunReport and shown in every page
        /// footer.
        /// </summary>
        private string quizname = "";
        /// <summary>
        /// Nothing in this class sets it to true. While it is false, generatePDF covers a card's
        /// image area with a white box and a localized note when that question's own slide file is
        /// missing.
        /// </summary>
        private bool AnswerKey=false;

        /// <summary>
        /// PDFsharp's font settings are process-wide, and a static constructor runs before the
        /// first instance is created, so they are in place before generatePDF builds any XFont.
        /// </summary>
        static ansreport()
        {
            // Windows' own fonts are used there; elsewhere Verdana falls back to PDFsharp's failsafe font.
            PdfSharp.Fonts.GlobalFontSettings.UseWindowsFontsUnderWindows = true;
            PdfSharp.Fonts.GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        // PDFsharp takes no System.Drawing image, so it is handed over as a PNG.
        private static PdfSharp.Drawing.XImage ToXImage(Image image)
        {
            // Save leaves the stream at its end; rewinding to 0 lets XImage.FromStream read the
            // PNG from its first byte.
            MemoryStream png = new MemoryStream();
            image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            png.Position = 0;
            return PdfSharp.Drawing.XImage.FromStream(png);
        }

        public ansreport(string filename)
        {
            this.InitializeComponent();
            this.Filename = filename;
            // The tree is built during construction, before the form is shown. Failures are caught
            // in RunReport, so the form still opens, possibly with an empty or partial tree.
            this.RunReport();
        }

        private void RunReport()
        {
            FileInfo fileinfo = new FileInfo(Filename);
            // For example, a path ending in \Results\Quiz1.qrx gives "Quiz1.qrx".
            quizname = fileinfo.Name;
            lblInstructions.Text = SharedLocalizer.GetStringID(512);
            btnGenerate.Text = SharedLocalizer[Languages.Strings.Label.Generate];
            chkSeparate.Text = SharedLocalizer.GetStringID(519);
            try
            {
                                
                // Any exception while building the tree is written to the trace and shown in a
                // message box, with code 15014 and the full exception text.
                BuildTree(Filename);
            }
            catch (Exception ex)
            {
                string error = "Error 15014: " + ex.ToString();
                Trace.WriteLine(error);
                MessageBox.Show(error);
            }

        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            FlashPath flashpath = new FlashPath();
            try
            {
                // Emptying the PDF folder first means the " (n)" suffixes in separate mode only
                // count files saved by this click. If the delete fails, for instance because the
                // folder doesn't exist yet, creation is tried on its own and a failure there is
                // ignored.
                Directory.Delete(flashpath.RootLorvatorTemp + @"\PDF", true);
                Directory.CreateDirectory(flashpath.RootLorvatorTemp + @"\PDF");
            }
            catch
            {
                try
                {
                    Directory.CreateDirectory(flashpath.RootLorvatorTemp + @"\PDF");
                }
                catch { }

            }

            List<FlashGraphsAnswer[]> fa = new List<FlashGraphsAnswer[]>();
            if (this.chkSeparate.Checked)
            {
                // Only direct children of the root are read; their Tag is the FlashGraphsAnswer[]
                // that BuildTree stored.
                for (int i = 0; i < this.treeView1.Nodes[0].Nodes.Count; i++)
                {
                    if (treeView1.Nodes[0].Nodes[i].Checked)
                    {
                        //because seperate 1 report for every participant ,set just only 1 element in the list fa
                        //generatePDF will do 1 pdf for each of element in fa list.
                        FlashGraphsAnswer[] lfa = (FlashGraphsAnswer[])treeView1.Nodes[0].Nodes[i].Tag;
                        // fa is reused, so clearing it before each call keeps exactly one
                        // participant in the list, and generatePDF writes one file per checked
                        // node.
                        fa.Clear();
                        fa.Add(lfa);
                        generatePDF(fa);
                    }
                }
            }
            else
            {
                // Arrays are added in tree order, so the combined document follows the order in
                // which BuildTree added the participants.
                for (int i = 0; i < this.treeView1.Nodes[0].Nodes.Count; i++)
                {
                    if (treeView1.Nodes[0].Nodes[i].Checked)
                    {
                        FlashGraphsAnswer[] lfa = (FlashGraphsAnswer[])treeView1.Nodes[0].Nodes[i].Tag;
                        fa.Add(lfa);
                    }
                }
            }

            // In separate mode fa still holds the last checked participant here, whose PDF is
            // already saved. When nothing is checked, fa is empty in either mode and only the
            // message is shown.
            if (fa.Count == 0)
            {
                MessageBox.Show(SharedLocalizer.GetStringID(514));
                return;
            }
            // In combined mode every checked participant goes into one document.
            if (!this.chkSeparate.Checked)
                this.generatePDF(fa);
        }

        private void generatePDF(List<FlashGraphsAnswer[]> fa)
        {
            // The bar counts participants from 0 to fa.Count; in separate mode that is 1 per call.
            frmProgressBar fProgress = new frmProgressBar();
            fProgress.Label("");
            fProgress.Value(0);
            fProgress.Setup(0, fa.Count);
            fProgress.Show();

            FlashPath flashpath = new FlashPath();
            // Every card with SlideNumber "0", and every card whose own slide file is missing,
            // falls back to this file, so it is created first if absent.
            string spontaneousSlide = Path.Combine(flashpath.RootLorvatorTempFlashScreenshots, "spontaneous.jpg");

            //Safeguard to make sure the neccessary "missing" spontaneous.jpg file is there.
            //if it isn't, then copy it from the assembly, at this point we know the Data resources are available
            //hopefull the one in the Temp directory will override the one from the resource at all times.
            if (!File.Exists(spontaneousSlide))
            {
                // The first source is the resource in Lorvator.Data.dll loaded from the
                // ActionPoint assembly folder. If loading, reading or saving fails, the same
                // resource name is tried in this assembly. Failures there are ignored, so the file
                // may still be missing, and such cards then show the gradient box.
                try
                {
                    //find the Lorvator.Data.dll in the Action Point Directory 
                    Assembly qData = Assembly.LoadFile(Path.Combine(Lorvator.ActionPoint.ActionPoint.AssemblyDirectory, "Lorvator.Data.dll"));
                    Stream imgStrm = qData.GetManifestResourceStream("Lorvator.Data.Resources.spontaneous.jpg");
                    Image spontImage = Image.FromStream(imgStrm);
                    spontImage.Save(spontaneousSlide, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                catch
                {
                    //if an error occurs then we can then look in the local assembly
                    try
                    {
                        Stream stream = this.GetType().Assembly.GetManifestResourceStream("Lorvator.Data.Resources.spontaneous.jpg");
                        if (stream != null)
                        {
                            Image image = Image.FromStream(stream);
                            image.Save(spontaneousSlide, System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                    }
                    catch { }
                }
            }

            ParticipantList participants = new ParticipantList(Filename);

            //you want to save the slide images to flash temp folders
            List<Question> questions = participants.Questions;

            // Each non-instructional question with an image is written out under its SlideNumber,
            // so the card drawing below can find it through the SlideNumber stored in each
            // FlashGraphsAnswer.
            foreach (Question question in questions)
            {
                if (question.Type != QuestionType.Instructional)
                {
                    if (question.HasImage)
                    {
                        // The name is Slide<SlideNumber>.jpg, as the lookup below builds it.
                        string slideFile = Path.Combine(flashpath.RootLorvatorTempFlashScreenshots, "Slide" + question.SlideNumber + ".jpg");
                        question.Image.Save(slideFile, System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                }
            }

            // The 1x1 placeholders keep the later DrawImage calls valid when a resource fails to
            // load. The try below stops at its first failure, so the images after it stay
            // placeholders; if the cross fails, the logo is never read either.
            PdfSharp.Drawing.XImage tickImage = ToXImage(new Bitmap(1, 1)); //dummy
            PdfSharp.Drawing.XImage logoImage = ToXImage(new Bitmap(1, 1)); //dummy
            PdfSharp.Drawing.XImage crossImage = ToXImage(new Bitmap(1, 1)); //dummy

            try
            {
                Stream imgStrm = this.GetType().Assembly.GetManifestResourceStream("Lorvator.Reporting.Resources.tick.png");
                Bitmap bmp = Image.FromStream(imgStrm) as Bitmap;  //convert to Bitmap to enable transparrancy
                // MakeTransparent with no colour makes the colour of the bitmap's lower-left pixel
                // transparent, which removes a plain background around the mark.
                bmp.MakeTransparent();
                tickImage = ToXImage(bmp);
                bmp.Dispose();
                imgStrm.Close();

                imgStrm = this.GetType().Assembly.GetManifestResourceStream("Lorvator.Reporting.Resources.cross.png");
                bmp = Image.FromStream(imgStrm) as Bitmap;  //convert to Bitmap to enable transparrancy
                bmp.MakeTransparent();
                crossImage = ToXImage(bmp);
                bmp.Dispose();
                imgStrm.Close();

                imgStrm = this.GetType().Assembly.GetManifestResourceStream("Lorvator.Reporting.Resources.Qlogo.png");
                Bitmap logoBitmap = Image.FromStream(imgStrm) as Bitmap;
                logoImage = ToXImage(logoBitmap);
                logoBitmap.Dispose();
                imgStrm.Close();
            }
            catch (Exception)
            {
            }
            
            // One document per call. In separate mode each participant gets a document of their
            // own, so PageCount starts again from 1 for each one.
            PdfSharp.Pdf.PdfDocument pdf = new PdfSharp.Pdf.PdfDocument();

            PdfSharp.Drawing.XPdfFontOptions options = new PdfSharp.Drawing.XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.Unicode);
            PdfSharp.Drawing.XFont smallfont = new PdfSharp.Drawing.XFont("Verdana", 8, PdfSharp.Drawing.XFontStyleEx.Bold, options);

            int imagesize = 15;
            // The Inflate below shrinks rect by 10 on each side, to 10,10–170,200, as the card
            // background inside each form. textrect lies within the 20,32 image area of 140 by
            // 105, where the missing-slide note is drawn.
            PdfSharp.Drawing.XRect rect = new PdfSharp.Drawing.XRect(0, 0, 180, 210);
            PdfSharp.Drawing.XRect textrect = new PdfSharp.Drawing.XRect(30.0, 55.0, 120.0, 50.0);

            rect.Inflate(-10, -10);
            // Fixed card colours: a blue-grey border 2.5 points wide and a vertical gradient from
            // light blue to near white.
            PdfSharp.Drawing.XPen pen = new PdfSharp.Drawing.XPen(PdfSharp.Drawing.XColor.FromArgb(94, 118, 151), 2.5);
            PdfSharp.Drawing.XColor color1 = PdfSharp.Drawing.XColor.FromArgb(212, 224, 240);
            PdfSharp.Drawing.XColor color2 = PdfSharp.Drawing.XColor.FromArgb(253, 254, 254);

            // The points earned and possible are those of the current participant, and
            // regularQuestionNumber numbers the non-spontaneous questions. All three reset after each participant.
            int i = 0;
            // j counts participants for the progress bar; position is the card slot, 1 to 10,
            // chosen by the switch below.
            int j = 0;
            int pointsPossible = 0;
            int pointsEarned = 0;
            int position = 0;
            int regularQuestionNumber = 0;
            // Each fa[x] is indexed from 1, so fa[x][1] supplies the participant's name for the
            // progress label, heading, footer and file name.
            for (int x = 0; x < fa.Count; x++)
            {
                // For example, the third of five participants shows "3/5    -    " followed by the
                // name.
                fProgress.Label(x + 1 + "/" + fa.Count + "    -    " + fa[x][1].Name);
                j += 1;
                fProgress.Value(j);

                // Each participant starts on a new A4 page, so no page of a combined document
                // holds two participants.
                PdfSharp.Pdf.PdfPage page = pdf.AddPage();
                page.Size = PdfSharp.PageSize.A4;
                PdfSharp.Drawing.XGraphics gfx = PdfSharp.Drawing.XGraphics.FromPdfPage(page);

                // The page rectangle, inset 10 points left and right and 20 top and bottom, is the
                // area in which the name is centred at the top, beside the logo at 20,10.
                PdfSharp.Drawing.XRect rect3 = new PdfSharp.Drawing.XRect(new PdfSharp.Drawing.XPoint(), gfx.PageSize);
                rect3.Inflate(-10, -20);
                gfx.DrawImage(logoImage, 20, 10, 118, 20);
                gfx.DrawString(fa[x][1].Name, new PdfSharp.Drawing.XFont("Verdana", 16, PdfSharp.Drawing.XFontStyleEx.Regular, options), PdfSharp.Drawing.XBrushes.Black, rect3, PdfSharp.Drawing.XStringFormats.TopCenter);

                for (i = 1; i <= numberofquestions; ++i)
                {
                    // Each card is drawn into its own 70 × 85 mm form, about 198 × 241 points, and
                    // then placed on the page by the switch below.
                    PdfSharp.Drawing.XForm xform = new PdfSharp.Drawing.XForm(pdf, PdfSharp.Drawing.XUnit.FromMillimeter(70.0), PdfSharp.Drawing.XUnit.FromMillimeter(85.0));
                    PdfSharp.Drawing.XGraphics xgfx = PdfSharp.Drawing.XGraphics.FromForm(xform);
                    PdfSharp.Drawing.XLinearGradientBrush gbrush = new PdfSharp.Drawing.XLinearGradientBrush(rect, color1, color2, PdfSharp.Drawing.XLinearGradientMode.Vertical);
                    
                    xgfx.DrawRoundedRectangle(pen, gbrush, rect, new PdfSharp.Drawing.XSize(imagesize, imagesize));
                    

                    xgfx.DrawString(" ", new PdfSharp.Drawing.XFont("Verdana", 10, PdfSharp.Drawing.XFontStyleEx.Regular, options), PdfSharp.Drawing.XBrushes.Blue, 20, 13, PdfSharp.Drawing.XStringFormats.TopLeft);

                    // An entry left null draws nothing and adds no points.
                    if (fa[x][i] != null)
                    {

                        // BuildTree stores this flag as the text "true" or "false". Spontaneous
                        // cards are labelled with their QuestionID under a different localized
                        // label.
                        if(fa[x][i].IsSpontaneousQuestion.ToLower() =="true")
                        {
                            xgfx.DrawString(SharedLocalizer.GetStringID(515) + " " + fa[x][i].QuestionNumber, new PdfSharp.Drawing.XFont("Verdana", 10, PdfSharp.Drawing.XFontStyleEx.Bold, options), PdfSharp.Drawing.XBrushes.Black, 21, 14, PdfSharp.Drawing.XStringFormats.TopLeft);
                        }
                        else
                        {
                            // Non-spontaneous questions are numbered in their own sequence by
                            // regularQuestionNumber, not by QuestionNumber.
                            ++regularQuestionNumber;
                            xgfx.DrawString(SharedLocalizer.GetStringID(516) + " " + regularQuestionNumber, new PdfSharp.Drawing.XFont("Verdana", 10, PdfSharp.Drawing.XFontStyleEx.Bold, options), PdfSharp.Drawing.XBrushes.Black, 25, 14, PdfSharp.Drawing.XStringFormats.TopLeft);
                        }

                        

                        // Save and Restore bracket the image drawing, so graphics state set there
                        // doesn't carry over to the text drawn after it.
                        var state = xgfx.Save();
                        string imgname;
                        

                        // SlideNumber is text, so "0" is compared as a string; a slide numbered 4
                        // looks for Slide4.jpg.
                        if (fa[x][i].SlideNumber != "0")
                        {
                            imgname = "Slide" + fa[x][i].SlideNumber + ".jpg";
                        }
                        else
                        {
                            imgname = "spontaneous.jpg";
                        }
                        PdfSharp.Drawing.XImage drawimg = null;

                        // spontaneous.jpg is loaded first as a default and replaced when the
                        // card's own file exists. For example, SlideNumber "4" with Slide4.jpg
                        // absent draws spontaneous.jpg; with neither file present, the gradient
                        // rectangle fills the area.
                        if (File.Exists(flashpath.RootLorvatorTempFlashScreenshots + @"\spontaneous.jpg"))
                        {
                            drawimg = PdfSharp.Drawing.XImage.FromFile(flashpath.RootLorvatorTempFlashScreenshots + @"\spontaneous.jpg");
                        }
                        if (File.Exists(flashpath.RootLorvatorTempFlashScreenshots + @"\" + imgname))
                        {
                            if (drawimg != null)
                            {
                                // The default is disposed before it is replaced, and the image
                                // that was drawn is disposed once drawing ends.
                                drawimg.Dispose();
                            }
                            drawimg = PdfSharp.Drawing.XImage.FromFile(flashpath.RootLorvatorTempFlashScreenshots + @"\" + imgname);
                        }

                        if (drawimg == null)
                        {
                            xgfx.DrawRectangle(gbrush, 20, 32, 140, 105);
                        }
                        else
                        {
                            xgfx.DrawImage(drawimg, 20, 32, 140, 105);
                        }
                        xgfx.Restore(state);
                        if (drawimg != null)
                        {
                            drawimg.Dispose();
                        }

                        if (AnswerKey == false)
                        {
                            // This tests the card's own file, not what was drawn, so a card
                            // showing the spontaneous.jpg fallback still gets the note. For
                            // SlideNumber "0" the note appears only when spontaneous.jpg itself is
                            // missing.
                            if (!File.Exists(flashpath.RootLorvatorTempFlashScreenshots + @"\" + imgname))
                            {
                                xgfx.DrawRectangle(PdfSharp.Drawing.XBrushes.White, textrect);
                                xgfx.DrawString(SharedLocalizer.GetStringID(520), new PdfSharp.Drawing.XFont("Verdana", 10, PdfSharp.Drawing.XFontStyleEx.Regular, options), PdfSharp.Drawing.XBrushes.Black, 45, 80, PdfSharp.Drawing.XStringFormats.TopLeft);
                            }
                        }
                        // Local copies let "-" replace both values for display without changing
                        // the entry.
                        string answer = fa[x][i].CorrectAnswer;
                        string questionpoints = fa[x][i].QuestionPoints;
                        
                            // A correct answer that is empty, or equal to string 149 in any letter
                            // case, means there is nothing to mark. It is shown as "-" in gray,
                            // and the score line later reads "-/-".
                            if (answer.ToUpper() == SharedLocalizer.GetStringID(149).ToUpper() || answer == "")
                            {
                                answer = "-";
                                questionpoints = "-";
                                xgfx.DrawString(SharedLocalizer.GetStringID(346) + ": " + answer, smallfont, PdfSharp.Drawing.XBrushes.Gray, 20, 140, PdfSharp.Drawing.XStringFormats.TopLeft);
                            }
                            else
                            {
                                string cans = SharedLocalizer.GetStringID(346) + ": " + answer;

                                string cans1 = "";
                                string cans2 = "";
                                // Text of 31 characters or more is split over two lines. For a
                                // 45-character text whose last space within the first 31
                                // characters is at index 25, cans1 keeps characters 0–25 including
                                // the space and cans2 the other 19. Without a space the cut falls
                                // at 31. A second line longer than 30 is cut to 28 characters plus
                                // "...".
                                if (cans.Length >= 31)
                                {
                                    int wordposition = cans.Substring(0, 31).LastIndexOf(" ");

                                    if (wordposition != -1)
                                    {
                                        cans2 = cans.Substring(wordposition + 1);
                                        cans1 = cans.Substring(0, wordposition + 1);
                                    }
                                    else
                                    {
                                        cans2 = cans.Substring(31);
                                        cans1 = cans.Substring(0, 31);
                                    }
                                    if (cans2.Length > 30)
                                    {
                                        cans2 = cans2.Substring(0, 28) + "...";
                                    }
                                    xgfx.DrawString(cans1, smallfont, PdfSharp.Drawing.XBrushes.Black, 20, 140, PdfSharp.Drawing.XStringFormats.TopLeft);
                                    xgfx.DrawString(cans2, smallfont, PdfSharp.Drawing.XBrushes.Black, 20, 151, PdfSharp.Drawing.XStringFormats.TopLeft);
                                }
                                else
                                {
                                    xgfx.DrawString(cans, smallfont, PdfSharp.Drawing.XBrushes.Black, 20, 140, PdfSharp.Drawing.XStringFormats.TopLeft);
                                }

                                // Drawing the label again in SteelBlue over the black text at the
                                // same point recolours only the label, because the label is the
                                // start of the first line.
                                xgfx.DrawString(SharedLocalizer.GetStringID(346) + ": ", smallfont, PdfSharp.Drawing.XBrushes.SteelBlue, 20, 140, PdfSharp.Drawing.XStringFormats.TopLeft);
                            }

                            
                        
                        

                        // The response is wrapped the same way on lines at y 162 and 173, below
                        // the correct answer's lines at 140 and 151.
                        string ans = SharedLocalizer.GetStringID(517) + ": " + fa[x][i].Response;
                        string ans1 = "";
                        string ans2 = "";
                        if (ans.Length >= 31)
                        {
                            int wordposition = ans.Substring(0, 31).LastIndexOf(" ");

                            if (wordposition != -1)
                            {
                                ans2 = ans.Substring(wordposition + 1);
                                ans1 = ans.Substring(0, wordposition + 1);
                            }
                            else
                            {
                                ans2 = ans.Substring(31);
                                ans1 = ans.Substring(0, 31);
                            }
                            if (ans2.Length > 30)
                            {
                                ans2 = ans2.Substring(0, 28) + "...";
                            }
                            xgfx.DrawString(ans1, smallfont, PdfSharp.Drawing.XBrushes.Black, 20, 162, PdfSharp.Drawing.XStringFormats.TopLeft);
                            xgfx.DrawString(ans2, smallfont, PdfSharp.Drawing.XBrushes.Black, 20, 173, PdfSharp.Drawing.XStringFormats.TopLeft);
                        }
                        else
                        {
                            xgfx.DrawString(SharedLocalizer.GetStringID(517) + ": " + fa[x][i].Response, smallfont, PdfSharp.Drawing.XBrushes.Black, 20, 162, PdfSharp.Drawing.XStringFormats.TopLeft);
                        }


                        xgfx.DrawString(SharedLocalizer.GetStringID(517) + ": ", smallfont, PdfSharp.Drawing.XBrushes.SteelBlue, 20, 162, PdfSharp.Drawing.XStringFormats.TopLeft);

                        string points = null;
                        bool correct = fa[x][i].Correct;
                        // Same nothing-to-mark test as above; such cards get no tick or cross and
                        // add nothing to pointsEarned.
                        if (fa[x][i].CorrectAnswer.ToUpper() == SharedLocalizer.GetStringID(149).ToUpper() || fa[x][i].CorrectAnswer == "")
                        {
                            points = "-";
                        }
                        else if (correct == true)
                        {
                            xgfx.DrawImage(tickImage, 150, 180, 20, 20);
                            // PointsEarned comes from CheckAnswer. For partially
                            // correct answers Correct is also true, so their partial points are
                            // added here.
                            points = fa[x][i].PointsEarned;
                            // BuildTree stores PointsEarned as text, so Convert.ToInt32 reads it
                            // back; for example, "3" adds 3.
                            int points1 = Convert.ToInt32(points);
                            pointsEarned = pointsEarned + points1;
                        }
                        else if (correct == false)
                        {
                            xgfx.DrawImage(crossImage, 150, 180, 20, 20);
                            // An incorrect answer shows 0 points, whatever PointsEarned holds.
                            points = "0";
                        }
                        // Possible points are added for every entry with a non-empty
                        // QuestionPoints, including those shown as "-". For example, a 2-point
                        // question without a correct answer still adds 2 to the divisor.
                        if (fa[x][i].QuestionPoints != "")
                        {
                            pointsPossible += Convert.ToInt32(fa[x][i].QuestionPoints);
                        }
                        // Gray is used only for the "-/-" case, where both values come from the
                        // nothing-to-mark branch above.
                        if (answer == "-" && points == "-")
                        {
                            xgfx.DrawString(SharedLocalizer.GetStringID(188) + ": " + points + "/" + questionpoints, smallfont, PdfSharp.Drawing.XBrushes.Gray, 20, 184, PdfSharp.Drawing.XStringFormats.TopLeft);
                        }
                        else
                        {
                            xgfx.DrawString(SharedLocalizer.GetStringID(188) + ": " + points + "/" + questionpoints, smallfont, PdfSharp.Drawing.XBrushes.Black, 20, 184, PdfSharp.Drawing.XStringFormats.TopLeft);
                        }
                        xgfx.DrawString(SharedLocalizer.GetStringID(188) + ": ", smallfont, PdfSharp.Drawing.XBrushes.SteelBlue, 20, 184, PdfSharp.Drawing.XStringFormats.TopLeft);


                        string time = "";
                        if (fa[x][i].ResponseTime != null && fa[x][i].ResponseTime != "")
                        {
                            // ResponseTime is read as milliseconds, divided by 1000 and rounded to
                            // two places; for example, "1500" gives "1.5s ". Parsing and
                            // formatting use the current culture, and an empty or null time shows
                            // "-".
                            time = Math.Round(Convert.ToDouble(fa[x][i].ResponseTime) / 1000, 2, MidpointRounding.AwayFromZero).ToString() + "s ";
                        }
                        else
                        {
                            time = "-";
                        }
                        xgfx.DrawString(time, smallfont, PdfSharp.Drawing.XBrushes.Black, 110, 184, PdfSharp.Drawing.XStringFormats.TopLeft);

                        xgfx.Dispose();
                        // position maps the question index onto slots 1 to 10 by subtracting 9
                        // while it is above 10. Indexes 1–9 keep their slot, 10 gives 10, 11 gives
                        // 2, 18 gives 9, 19 gives 10 and 20 gives 2. Slot 10 opens a new page and
                        // then falls into slot 1, so each page holds nine cards in three rows of
                        // three.
                        position = i;
                        while (position > 10)
                        {
                            position -= 9;
                        }
                        switch (position)
                        {
                            case 1:
                                // Slot 1 is the first card on each page, so the footer and page
                                // number are drawn once per page, here.
                                gfx.DrawString("Lorvator | " + SharedLocalizer.GetStringID(35) + " | " + quizname + " | " + fa[x][1].Name, smallfont, PdfSharp.Drawing.XBrushes.LightGray, 20, 825);
                                // pdf.PageCount is the running count across the whole combined
                                // document, not per participant. Counts of one digit are drawn at
                                // x = 575, two digits at 572, more at 569.
                                if (pdf.PageCount < 10)
                                {
                                    gfx.DrawString(pdf.PageCount.ToString(), smallfont, PdfSharp.Drawing.XBrushes.LightGray, 575, 825);
                                }
                                else if (pdf.PageCount > 9 && pdf.PageCount < 100)
                                {
                                    gfx.DrawString(pdf.PageCount.ToString(), smallfont, PdfSharp.Drawing.XBrushes.LightGray, 572, 825);
                                }
                                else
                                {
                                    gfx.DrawString(pdf.PageCount.ToString(), smallfont, PdfSharp.Drawing.XBrushes.LightGray, 569, 825);
                                }
                                // Columns at x 25, 210 and 395 and rows at y 70, 300 and 530 space
                                // the cards 185 and 230 points apart.
                                gfx.DrawImage(xform, 25, 70);
                                break;
                            case 2:
                                gfx.DrawImage(xform, 210, 70);
                                break;
                            case 3:
                                gfx.DrawImage(xform, 395, 70);
                                break;
                            case 4:
                                gfx.DrawImage(xform, 25, 300);
                                break;
                            case 5:
                                gfx.DrawImage(xform, 210, 300);
                                break;
                            case 6:
                                gfx.DrawImage(xform, 395, 300);
                                break;
                            case 7:
                                gfx.DrawImage(xform, 25, 530);
                                break;
                            case 8:
                                gfx.DrawImage(xform, 210, 530);
                                break;
                            case 9:
                                gfx.DrawImage(xform, 395, 530);
                                break;
                            case 10:
                                // The new page replaces gfx, so the footer, the later cards and
                                // the summary after the loop all go onto it.
                                page = pdf.AddPage();
                                page.Size = PdfSharp.PageSize.A4;
                                gfx = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                                position = 1;
                                goto case 1;
                        }
                    }
                }
                // The rule and the total are drawn with gfx, which by now belongs to the
                // participant's last page.
                gfx.DrawLine(PdfSharp.Drawing.XPens.Black, 35, 760, 565, 760);
                if (pointsPossible != 0)
                {
                    // For example, 7 of 9 points gives 77.777…, rounded to 77.78. When no points
                    // are possible, no total line is drawn.
                    double percent = (Convert.ToDouble(pointsEarned) / Convert.ToDouble(pointsPossible)) * 100;
                    percent = Math.Round(percent, 2);
                    gfx.DrawString(SharedLocalizer.GetStringID(486) + " : " + pointsEarned + " / " + pointsPossible + "   (" + percent + "%)", new PdfSharp.Drawing.XFont("Verdana", 10, PdfSharp.Drawing.XFontStyleEx.Regular, options), PdfSharp.Drawing.XBrushes.Black, 400, 780, PdfSharp.Drawing.XStringFormats.TopLeft);
                }
                // Totals and numbering reset so the next participant in a combined document starts
                // from zero.
                pointsEarned = 0;
                pointsPossible = 0;
                regularQuestionNumber = 0;
                if(chkSeparate.Checked)
                {
                    // The name loses the characters a file name can't hold; a name already saved in
                    // this run gets a number, e.g. "Ada Lovelace (2).pdf".
                    string pdfName = flashpath.RootLorvatorTemp + @"\PDF\" + string.Join("_", fa[x][1].Name.Split(Path.GetInvalidFileNameChars()));
                    string pdfFile = pdfName + ".pdf";
                    for (int n = 2; File.Exists(pdfFile); n++)
                        pdfFile = pdfName + " (" + n + ").pdf";
                    pdf.Save(pdfFile);
                    // After saving, the folder is opened and the form is closed. In separate mode
                    // this happens after every participant's file.
                    Shell.Open(flashpath.RootLorvatorTemp + @"\PDF\");
                    Close();
                }
            }
            
            
            // Combined mode saves once, after all participants, under the temp root with a
            // localized name.
            if (!this.chkSeparate.Checked)
            {
                try
                {
                    pdf.Save(flashpath.RootLorvatorTemp + @"\Lorvator " + SharedLocalizer.GetStringID(35) + ".pdf");
                    Shell.Open(flashpath.RootLorvatorTemp + @"\Lorvator " + SharedLocalizer.GetStringID(35) + ".pdf");
                }
                catch
                {
                    // If saving or opening there fails, for example because a viewer holds the
                    // previous file open, the user picks another location. Cancelling the dialog
                    // discards the document.
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Filter = "Portable Document Format (*.pdf)|*.pdf";
                    sfd.FileName = SharedLocalizer.GetStringID(35);
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        pdf.Save(sfd.FileName);
                        Shell.Open(sfd.FileName);
                    }
                }
                Close();
            }
            // The progress form is hidden and disposed at the end of the call in both modes.
            fProgress.Hide();
            fProgress.Dispose();
        }
        //load the tree .
        private void BuildTree(string qrxfile)
        {
            // The root's Name, Text and Tag all hold string 518. Only its children carry answer
            // arrays, which is why the generate loops read Nodes[0].Nodes.
            TreeNode rootOfTree = new TreeNode();
            rootOfTree.Name = SharedLocalizer.GetStringID(518);
            rootOfTree.Text = SharedLocalizer.GetStringID(518);
            rootOfTree.Tag = SharedLocalizer.GetStringID(518);
            treeView1.Nodes.Add(rootOfTree);

            //
            //Get data from QRX(QRZ) file
            //
            ParticipantList participantList = new ParticipantList(qrxfile);
            // Regular and spontaneous questions come as two lists, and both are counted; the
            // spontaneous ones are appended later so their entries follow the regular ones.
            List<Question> RegularQuestions = participantList.Questions;
            List<Question> SpontaneousQuestions = participantList.SpontaneousQuestions;            

            //count regular questions
            foreach (Question question in RegularQuestions)
            {
                // Instructional questions never get an entry, so this count matches the number of
                // entries created below.
                if (question.Type != QuestionType.Instructional)
                {
                    numberofquestions += 1;
                }
            }

            //set Spontaneous flag
            foreach (Question question in SpontaneousQuestions)
            {
                if (question.Type != QuestionType.Instructional)
                {
                    numberofquestions += 1;
                    // Flagging the Question objects here is what later gives their entries "true"
                    // in IsSpontaneousQuestion.
                    question.IsSpontaneousQuestion = true;
                }
            }

            //combine spontenous questions with regular questions
            RegularQuestions.AddRange(SpontaneousQuestions);

            // Participants without a Serial, or with Serial 0, get no node and so can't be
            // selected.
            foreach (Participant participant in participantList.Participants)
            {
                Participant p = participantList.FindParticipant(participant.ParticipantID);

                if (p != null)
                {
                    if(p.Serial.HasValue==false)
                        continue;

                    if(p.Serial==0)
                        continue;

                    TreeNode child_node = new TreeNode();
                    child_node.Name = p.Name;
                    child_node.Text = p.Name;
                    // One slot per counted question plus an unused index 0, so entries run from 1
                    // to numberofquestions in the order of RegularQuestions, with spontaneous
                    // questions last.
                    FlashGraphsAnswer[] fglist = new FlashGraphsAnswer[numberofquestions + 1];
                    int no = 1;
                    foreach (Question question in RegularQuestions)
                    {
                        if (question.Type != QuestionType.Instructional)
                        {
                            // The entry and its identity fields are set before the try. A failure
                            // while scoring still leaves a non-null entry, and no still advances,
                            // so later questions keep their own index.
                            fglist[no] = new FlashGraphsAnswer();
                            fglist[no].Name = p.Name;
                            fglist[no].ParticipantID = p.ParticipantID;
                            fglist[no].InputNumber = question.InputNumber.ToString();
                            fglist[no].SlideNumber = question.SlideNumber.ToString();
                            if (!question.IsSpontaneousQuestion)
                            {
                                fglist[no].IsSpontaneousQuestion = "false";
                            }
                            else
                            {
                                fglist[no].IsSpontaneousQuestion = "true";
                            }
                            fglist[no].QuestionNumber = question.QuestionID.ToString();
                            fglist[no].RemoteID = p.RemoteID.ToString();
                            try                         
                            {
                                string correctAnswer;
                                // These writes change the Question objects themselves, so after
                                // the first participant the values are already set.
                                if (question.InputNumber == 0)
                                    question.InputNumber = question.QuestionID;
                                if (question.IsSpontaneousQuestion == true)
                                    question.SpontaneousQuestionNumber = question.QuestionID;
                                Answer answer = null;
                                if (question.IsSpontaneousQuestion == false)
                                {
                                    // Regular answers are looked up by QuestionID, spontaneous
                                    // ones by the same ID as a long through a separate method.
                                    answer = participant.GetAnswer(question.QuestionID);
                                }
                                else
                                {
                                    answer = participant.GetSpontaneousAnswer((long)question.QuestionID);
                                }

                                int points = 0;
                                AnswerStatus answerStatus;
                                // With no answer, the status is Incorrect and points stay 0;
                                // Response and ResponseTime stay empty.
                                if (answer!=null) 
                                {
                                    answerStatus = question.CheckAnswer(answer.Text,out points);
                                }else
                                    answerStatus = AnswerStatus.Incorrect;

                                fglist[no].ResponseTime = "";
                                fglist[no].Response = "";
                                if (answer != null)
                                {
                                    fglist[no].ResponseTime = answer.ResponseTime.ToString();
                                    fglist[no].Response = answer.Text.Trim();
                                }

                                if (question.AdvancedAnswer != null)
                                {
                                    // Every "* " is removed from the advanced answer's text before
                                    // it is stored as the correct answer.
                                    correctAnswer = question.AdvancedAnswer.ToString();
                                    correctAnswer = correctAnswer.Replace(@"* ", "");
                                    switch (question.Type)
                                    {
                                        case QuestionType.MultipleChoice:
                                        case QuestionType.TrueFalse:
                                        case QuestionType.QKey:
                                        case QuestionType.MultiSelect:
                                        case QuestionType.TrueFalseMultipleChoice:
                                        case QuestionType.FillInTheBlank:
                                        case QuestionType.MultipleChoiceMultipleAnswer:
                                        case QuestionType.Narrative:
                                        case QuestionType.MatchMultipleChoice:
                                        case QuestionType.NumericResponse:
                                            // For these types, commas are removed from the
                                            // response; for example, "A, C" becomes "A C".
                                            if (answer != null)
                                                fglist[no].Response = answer.Text.Trim().Replace(",", "");
                                            break;
                                        case QuestionType.SmartShapeFillInTheBlank:
                                        case QuestionType.SmartShapeTrueFalseMultipleChoice:
                                        case QuestionType.SmartShapeQKey:
                                        case QuestionType.SmartShapeMultiSelect:
                                        case QuestionType.SmartShapeMatchMultipleChoice:
                                            // For these smart-shape types, the response stays the
                                            // trimmed text already set above.
                                            if (answerStatus == AnswerStatus.Correct && answer != null)
                                                fglist[no].Response = answer.Text.Trim();
                                            break;
                                        case QuestionType.Poll:
                                        case QuestionType.BarGraphType:
                                        case QuestionType.LineGraphType:
                                        case QuestionType.PieChartType:
                                        case QuestionType.WordCloud:
                                            break;
                                        case QuestionType.Equation:
                                            if (answer != null)
                                                fglist[no].Response = Equation.GetEquationString(answer.Text.Trim());
                                            break;
                                    }                                    

                                    if (answer != null)
                                    {
                                        // Both Correct and PartiallyCorrect set Correct, which
                                        // generatePDF shows as a tick. A correct equation shows
                                        // the correct-answer string in place of the response.
                                        switch (answerStatus)
                                        {
                                            case AnswerStatus.Correct:
                                                fglist[no].Correct = true;
                                                if (question.Type == QuestionType.Equation)
                                                {
                                                    fglist[no].Response = correctAnswer;
                                                }
                                                break;
                                            case AnswerStatus.PartiallyCorrect:
                                                fglist[no].Correct = true;
                                                break;
                                            case AnswerStatus.Incorrect:
                                                fglist[no].Correct = false;
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Without an advanced answer, only Correct and Incorrect set
                                    // the flag; any other status leaves Correct as it was.
                                    correctAnswer = question.Answer;
                                    switch (answerStatus)
                                    {
                                        case AnswerStatus.Correct:
                                            fglist[no].Correct = true;
                                            break;
                                        case AnswerStatus.Incorrect:
                                            fglist[no].Correct = false;
                                            break;
                                    }
                                }
                                fglist[no].CorrectAnswer = correctAnswer;
                                fglist[no].QuestionPoints = question.Points.ToString();
                                // points is the value CheckAnswer returned, or 0 without an
                                // answer; generatePDF converts these strings back with
                                // Convert.ToInt32.
                                fglist[no].PointsEarned = points.ToString();                                                              
                            }
                            catch (Exception e)
                            {
                                // Failures are only traced, so the report still builds, with
                                // whatever fields of the entry were set before the failure.
                                string error = "ansreport.cs: " + e.ToString();
                                Trace.WriteLine(error);
                            }

                            no++;
                        }
                    }
                    // btnGenerate_Click casts this Tag back to FlashGraphsAnswer[].
                    child_node.Tag = fglist;
                    rootOfTree.Nodes.Add(child_node);
                }
            }
            
            treeView1.ExpandAll();
            // Checking the root raises AfterCheck, which checks every child, so all participants
            // start selected.
            treeView1.Nodes[0].Checked = true;
        }
        
        //checks every node(pid) check all child nodes too.
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode node;
            try
            {
                bool status = e.Node.Checked;
                // Only the root reacts. Checking a child fires this handler again for that child,
                // which has a parent and so does nothing.
                if (e.Node.Parent == null)
                {
                    treeView1.SelectedNode = e.Node;
                    // If the root has no children, Nodes[0] throws, and the exception is traced
                    // below.
                    node = treeView1.SelectedNode.Nodes[0];
                    
                    // e.Node is the root and never one of its children, so the walk goes on until
                    // NextNode returns null after the last child. The access that follows throws
                    // and is traced below, once every child has been set.
                    while (e.Node != node)
                    {
                        node.Checked = status;
                        node = node.NextNode;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void ansreport_Load(object sender, EventArgs e)
        {

        }
    }
}
