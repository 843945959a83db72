/*
 * Shows a dialog that takes a results file, turns on only the report choices its data supports,
 * and on Generate either exports the data or opens the chosen report. The path comes from the
 * constructor or the browse button and sits in the results text box, which the Filename property
 * wraps. LoadParticipants reads that file to enable, disable or hide the report radio buttons. The
 * Generate handler parses the file again as a ParticipantList on each click and follows the
 * toggled controls to one of several paths: CSV or plugin export, the Flash and PDF viewers, a
 * per-participant loop, or a single MSReportViewer. One shared toggle handler keeps the Export
 * radio button and the report radio buttons mutually exclusive across their two group boxes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Lorvator.ActionPoint;
using Lorvator.Data;
using Lorvator.Data.Plugins;
using Lorvator.Languages;
using Lorvator.Flash.Graph.Reporting;
using Lorvator.Standards;
using Telerik.WinControls;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using Telerik.WinControls.Enumerations;
using Lorvator.Utility;

namespace Lorvator.Reporting
{
    /// <summary>
    /// Localizable form whose captions come from ReadCsv.SharedLocalizer. Localize runs right after
    /// layout, so the English texts set during layout only show for keys it does not touch.
    /// </summary>
    public class ReportGeneratorForm : RadForm, ILocalizable
    {
        #region Members
        Thread generateReportThread;
        /// <summary>
        /// Set to null in the file constructor and at the start of every Generate click.
        /// GenerateReport does nothing while it is null.
        /// </summary>
        IReport report;

        /// <summary>
        /// Container released in Dispose, and only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.RadThemeManager radThemeManager1;
        private Telerik.WinControls.Themes.Office2007BlackTheme office2007BlackTheme1;
        private Telerik.WinControls.Themes.Office2007SilverTheme office2007SilverTheme1;
        private Telerik.WinControls.Themes.VistaTheme vistaTheme1;
        private Telerik.WinControls.UI.RadGroupBox radGroupBoxSource;
        private Telerik.WinControls.UI.RadGroupBox radGroupBoxReports;
        private Telerik.WinControls.UI.RadGroupBox radGroupBoxExport;
        private Telerik.WinControls.UI.RadGroupBox radGroupBoxOptions;
        private Telerik.WinControls.UI.RadButton radButtonBrowse;
        private Telerik.WinControls.UI.RadTextBox radTextBoxResultsFile;
        private Telerik.WinControls.UI.RadComboBox radComboBoxExport;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonExport;
        private Telerik.WinControls.UI.RadCheckBox radCheckBoxOverridePoints;
        private Telerik.WinControls.UI.RadLabel radLabelPoints;
        private Telerik.WinControls.UI.RadTextBox radTextBoxPoints;
        private Telerik.WinControls.UI.RadButton radButtonGenerate;
        private Telerik.WinControls.UI.RadButton radButtonDone;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonLorvatorDistribution;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonLorvatorAnswer;
        private Telerik.WinControls.UI.RadLabel radLabelUseParticipant;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonFlashPrePost;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonFlashAnswerReport;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonFlashSummary;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonFlashSummaryAnswer;
        private Telerik.WinControls.UI.RadComboBox radComboBoxParticipants;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonLorvatorParticipantStandards;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonLorvatorParticipantQuestionSummary;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonLorvatorComparison;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonLorvatorAttendance;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonLorvatorParticipantGroupList;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonLorvatorParticipantList;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonLorvatorStandardsMastery;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonLorvatorStandards;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonLorvatorSummary;
        private Telerik.WinControls.UI.RadRadioButton radRadioButtonLorvatorScore;
        #endregion
        #region Constructors
        /// <summary>
        /// Builds the controls and then applies localized captions. No file is read, so the report
        /// buttons keep their layout state until a file is picked through Browse.
        /// </summary>
        public ReportGeneratorForm()
        {
            InitializeComponent();
            Localize();
        }
        /// <summary>
        /// Puts the path in the text box and loads participants only when the file exists.
        /// Otherwise the box stays empty, and Generate will show the invalid-file message.
        /// </summary>
        public ReportGeneratorForm(string resultsFile)
        {
            InitializeComponent();
            Localize();

            report = null;
            if (File.Exists(resultsFile))
            {
                radTextBoxResultsFile.Text = resultsFile;
                LoadParticipants();
            }
        }
        #endregion
        #region Localization
        /// <summary>
        /// Every control named here is created in InitializeComponent, so both constructors call
        /// this only after it.
        /// </summary>
        public void Localize()
        {
            Text = ReadCsv.SharedLocalizer[Strings.Label.ReportGeneratorForm];
            radButtonDone.Text = ReadCsv.SharedLocalizer[Strings.Action.Done];
            radButtonGenerate.Text = ReadCsv.SharedLocalizer[Strings.Label.Generate];

            radGroupBoxSource.Text = ReadCsv.SharedLocalizer[Strings.Label.GenerateReportUsingFile];
            radGroupBoxReports.Text = ReadCsv.SharedLocalizer[Strings.Reporting.Reports];

            radRadioButtonLorvatorAnswer.Text = ReadCsv.SharedLocalizer[Strings.Reporting.LorvatorAnswerReport];
            radRadioButtonLorvatorDistribution.Text = ReadCsv.SharedLocalizer[Strings.Reporting.LorvatorDistributionReport];
            radRadioButtonLorvatorScore.Text = ReadCsv.SharedLocalizer[Strings.Reporting.GlobalScoreReport];
            radRadioButtonLorvatorParticipantGroupList.Text = ReadCsv.SharedLocalizer[Strings.Reporting.GroupListReport];
            radRadioButtonLorvatorParticipantList.Text = ReadCsv.SharedLocalizer[Strings.Reporting.ParticipantListReport];
            radRadioButtonLorvatorAttendance.Text = ReadCsv.SharedLocalizer[Strings.Reporting.AttendanceReportToolTip];
            radRadioButtonLorvatorComparison.Text = ReadCsv.SharedLocalizer[Strings.Reporting.ParticipantComparisonReport];

            radRadioButtonLorvatorStandards.Text = ReadCsv.SharedLocalizer[Strings.Reporting.StandardsReport];
            radRadioButtonLorvatorStandardsMastery.Text = ReadCsv.SharedLocalizer[Strings.Reporting.StandardsMasteryReportToolTip];
            radRadioButtonLorvatorParticipantQuestionSummary.Text = ReadCsv.SharedLocalizer[Strings.Reporting.ParticipantQuestionSummaryReportToolTip];            
            radRadioButtonLorvatorParticipantStandards.Text = ReadCsv.SharedLocalizer[Strings.Reporting.ParticipantStandardsReportToolTip];

            radRadioButtonLorvatorSummary.Text = ReadCsv.SharedLocalizer[Strings.Reporting.LorvatorQuestionSummaryReport];

            radRadioButtonFlashAnswerReport.Text = ReadCsv.SharedLocalizer[Strings.Reporting.FlashAnswerReport];
            radRadioButtonFlashSummaryAnswer.Text = ReadCsv.SharedLocalizer[Strings.Reporting.FlashQuestionSummaryAnswer];
            radRadioButtonFlashSummary.Text = ReadCsv.SharedLocalizer[Strings.Reporting.FlashQuestionSummaryNoAnswer];

            radLabelUseParticipant.Text = ReadCsv.SharedLocalizer[Strings.Label.UseParticipant];

            radGroupBoxExport.Text = ReadCsv.SharedLocalizer[Strings.Action.ExportFile];
            radRadioButtonExport.Text = ReadCsv.SharedLocalizer[Strings.Action.ExportTo];

            radGroupBoxOptions.Text = ReadCsv.SharedLocalizer[Strings.Label.Options];
            radCheckBoxOverridePoints.Text = ReadCsv.SharedLocalizer[Strings.Options.ScorePointOverrideToolTip];
            radLabelPoints.Text = ReadCsv.SharedLocalizer[Strings.Label.Points];
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Reads and writes the results text box directly, so text typed into the box becomes the
        /// path that every method uses. Nothing is checked here; callers test File.Exists
        /// themselves.
        /// </summary>
        public string Filename
        {
            get { return radTextBoxResultsFile.Text; }
            set {
                radTextBoxResultsFile.Text = value;
            }
        }
        /// <summary>
        /// Returns the Reports value of the first toggled-on report button, checked in this fixed
        /// order. The shared toggle handler lets only one choice be on, so the order only matters
        /// if that rule breaks. Gives Reports.None when Export is selected, when nothing is
        /// selected, or when the Flash Pre-Post button is on, since it has no mapping.
        /// </summary>
        public Reports Report
        {
            get
            {
                if(radRadioButtonLorvatorAnswer.ToggleState == ToggleState.On)
                    return Reports.LorvatorAnswerReport;
                else if (radRadioButtonLorvatorDistribution.ToggleState == ToggleState.On)
                    return Reports.LorvatorDistributionReport;
                else if (radRadioButtonLorvatorScore.ToggleState == ToggleState.On)
                    return Reports.LorvatorScoreReport;
                else if (radRadioButtonLorvatorSummary.ToggleState == ToggleState.On)
                    return Reports.LorvatorSummaryReport;
                else if (radRadioButtonLorvatorComparison.ToggleState == ToggleState.On)
                    return Reports.LorvatorParticipantComparisonReport;
                else if ( radRadioButtonLorvatorAttendance.ToggleState == ToggleState.On)
                    return Reports.LorvatorAttendanceReport;
                else if (radRadioButtonLorvatorStandardsMastery.ToggleState == ToggleState.On)
                    return Reports.LorvatorStandardsMasteryReport;
                else if (radRadioButtonLorvatorStandards.ToggleState == ToggleState.On)
                    return Reports.LorvatorQuestionStandardsReport;
                else if (radRadioButtonLorvatorParticipantQuestionSummary.ToggleState == ToggleState.On)
                    return Reports.LorvatorStudentQuestionSummaryReport;
                else if (radRadioButtonLorvatorParticipantStandards.ToggleState == ToggleState.On)
                    return Reports.LorvatorStudentStandardsReport;
                else if (radRadioButtonLorvatorParticipantList.ToggleState == ToggleState.On)
                    return Reports.LorvatorParticipantReport;
                else if (radRadioButtonLorvatorParticipantGroupList.ToggleState == ToggleState.On)
                    return Reports.LorvatorParticipantGroupReport;
                 else if (radRadioButtonFlashSummaryAnswer.ToggleState == ToggleState.On)
                    return Reports.FlashQuestionSummaryAnswer;
                else if (radRadioButtonFlashSummary.ToggleState == ToggleState.On)
                    return Reports.FlashQuestionSummaryNoAnswer;
                else if (radRadioButtonFlashAnswerReport.ToggleState == ToggleState.On)
                    return Reports.PDFAnswerReport;
                else 
                    return Reports.None;
            }
        }
        /// <summary>
        /// True when the override box is ticked. Callers then read GlobalPoints; otherwise they
        /// pass -1.
        /// </summary>
        public bool UseGlobalPoints
        {
            get { return radCheckBoxOverridePoints.Checked; }
        }
        /// <summary>
        /// Parses the points text box. Text that is not a valid Int32, such as "", "abc" or "3.5",
        /// gives 1. Zero and negative numbers parse and are returned unchanged, so "-2" gives -2
        /// and "0" gives 0.
        /// </summary>
        public int GlobalPoints
        {
            get
            {
                // A failed TryParse sets value to 0, so the fallback of 1 has to be assigned again
                // on the next line.
                int value = 1;
                if (!Int32.TryParse(radTextBoxPoints.Text, out value))
                    value = 1;
                return value;
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Rewrites the file at path in place and turns every vertical tab character (U+000B) into
        /// a space. The whole file is read into memory first. The output is written in the
        /// StreamWriter default encoding, not in the encoding that was read.
        /// </summary>
        private void StripSpecialChars(string path)
        {
            //Load from Disk
            TextReader reader = new StreamReader(path);
            string s = reader.ReadToEnd();
            s = s.Replace('\u000b',' ');
            // The reader must release the file before the writer opens the same path to overwrite
            // it.
            reader.Close();

            //Save to Disk
            TextWriter writer = new StreamWriter(path);
            writer.Write(s);
            writer.Flush();
            writer.Close();
        }
        /// <summary>
        /// Parses the results file and decides which report buttons can be used. Question-based
        /// reports need at least one participant and at least one regular or spontaneous question.
        /// The group list needs at least one group. Standards reports are hidden when no standards
        /// are installed, and otherwise are enabled only if the file holds standards. If the file
        /// is missing, nothing changes.
        /// </summary>
        private void LoadParticipants()
        {
            if (!File.Exists(Filename))
                return;

            ParticipantList list = new ParticipantList(Filename);

            //If there are no Participants or there are no Questions/SpontaneousQuestions disable Question specific Reports
            if (list.CurrentParticipants == 0 || (list.Questions.Count == 0 && list.SpontaneousQuestions.Count == 0))
            {
                radRadioButtonLorvatorSummary.Enabled = false;
                radRadioButtonLorvatorAnswer.Enabled = false;
                radRadioButtonLorvatorDistribution.Enabled = false;
                radRadioButtonLorvatorScore.Enabled = false;

                radRadioButtonLorvatorStandardsMastery.Enabled = false;

                radRadioButtonLorvatorComparison.Enabled = false;

                radRadioButtonLorvatorParticipantQuestionSummary.Enabled = false;
                radRadioButtonLorvatorParticipantStandards.Enabled = false;
            }
            else
            {
                radRadioButtonLorvatorSummary.Enabled = true;
                radRadioButtonLorvatorAnswer.Enabled = true;
                radRadioButtonLorvatorDistribution.Enabled = true;
                radRadioButtonLorvatorScore.Enabled = true;

                radRadioButtonLorvatorStandardsMastery.Enabled = true;

                radRadioButtonLorvatorComparison.Enabled = true;

                radRadioButtonLorvatorParticipantQuestionSummary.Enabled = true;
                radRadioButtonLorvatorParticipantStandards.Enabled = true;
            }

            //Disable/Hide Reports based on data
            radRadioButtonLorvatorParticipantGroupList.Enabled = (list.Groups.Count != 0);

            // This block runs after the question block and overrides it for StandardsMastery and
            // ParticipantStandards. With standards installed but none in the file, both end up
            // disabled even when there are questions.
            XmlStandards standards = new XmlStandards();
            string[] installedStandards = standards.InstalledStandards();
            // A null or empty array both count as no standards installed.
            if (installedStandards == null || installedStandards.Length == 0)
            {
                radRadioButtonLorvatorStandards.Visible = false;
                radRadioButtonLorvatorStandardsMastery.Visible = false;
                radRadioButtonLorvatorParticipantStandards.Visible = false;
            }
            else if (list.HasStandards == false)
            {
                radRadioButtonLorvatorStandards.Enabled = false;
                radRadioButtonLorvatorStandardsMastery.Enabled = false;
                radRadioButtonLorvatorParticipantStandards.Enabled = false;
            }
            else
            {
                radRadioButtonLorvatorStandards.Enabled = true;
                radRadioButtonLorvatorStandardsMastery.Enabled = true;
                radRadioButtonLorvatorParticipantStandards.Enabled = true;
            }

            // The Flash and PDF report buttons are enabled for every existing file, whatever it
            // holds.
            radRadioButtonFlashAnswerReport.Enabled = true;
            radRadioButtonFlashSummary.Enabled = true;
            radRadioButtonFlashSummaryAnswer.Enabled = true;
        }
        /// <summary>
        /// Runs the held IReport on a freshly parsed list, giving it the override points or -1.
        /// Does nothing when report is null.
        /// </summary>
        private void GenerateReport()
        {
                if (report != null)
                {
                    ParticipantList list = new ParticipantList(Filename);
                    if (UseGlobalPoints)
                    {
                        report.GlobalPoints = GlobalPoints;
                    }
                    else
                    {
                        // -1 is the value this form passes everywhere when the override box is not
                        // ticked.
                        report.GlobalPoints = -1;
                    }
                    report.GenerateReport(list, Filename);
                    //## GC ## our everything runs on top of flash made the GC clean it up we need it to be cleaned up earlier 
                    GC.Collect();
                    // The first collection can queue finalizers. Waiting for them and then
                    // collecting again reclaims the objects those finalizers released.
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
        }
        /// <summary>
        /// Turns off every radio button in the reports group. The label and the participants combo
        /// are skipped by the as-cast. Each change raises the shared toggle handler, which does
        /// nothing for a button going Off.
        /// </summary>
        private void UncheckAllReports()
        {
            foreach (Control control in radGroupBoxReports.Controls)
            {
                RadRadioButton radRadioButton = control as RadRadioButton;

                if (radRadioButton != null && radRadioButton.ToggleState == ToggleState.On)
                {
                    radRadioButton.ToggleState = ToggleState.Off;
                }
            }

        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Initializes the reports form by loading 
        /// the types of exports available from the plugin manager.
        /// </summary>
        /// <param name="sender">The object which sent the event.</param>
        /// <param name="e">The events delegate.</param>
        private void ReportGeneratorForm_Load(object sender, EventArgs e)
        {
            // Rebuilds the export list on every load. CSV is always first, at index 0, followed by
            // one entry per plugin whose CanExport is true, with the plugin object kept in Tag.
            // The Generate handler depends on index 0 being CSV.
            radComboBoxExport.Items.Clear();

            RadComboBoxItem csvItem = new RadComboBoxItem();
            csvItem.Text = "CSV";
            csvItem.Tag = "CSV";
            radComboBoxExport.Items.Add(csvItem);

            List<ILorvatorDataPlugin> exportPlugins = ActionPoint.ActionPoint.GetPlugins();
            foreach (ILorvatorDataPlugin plugin in exportPlugins)
            { 
                if (plugin.CanExport)
                {
                    RadComboBoxItem comboBoxItem = new RadComboBoxItem();
                    comboBoxItem.Text = plugin.Text;
                    comboBoxItem.Tag = plugin;
                    radComboBoxExport.Items.Add(comboBoxItem);
                } 
            }
            // CSV is the default export target.
            this.radComboBoxExport.SelectedIndex = 0;

            // Applies the registered ControlDefault group box style to all four group boxes when
            // such a builder exists. When none is registered, they keep their current look.
            StyleBuilder builder = ThemeResolutionService.GetRegisteredControlStyleBuilder(typeof(RadGroupBox).FullName, typeof(RootRadElement).FullName, "ControlDefault");
            if (builder != null)
            {  
                builder.BuildStyle(this.radGroupBoxSource.RootElement);
                builder.BuildStyle(this.radGroupBoxReports.RootElement);
                builder.BuildStyle(this.radGroupBoxExport.RootElement);
                builder.BuildStyle(this.radGroupBoxOptions.RootElement);
            }
        }
        /// <summary>
        /// Opens a file dialog for *.QRX files. On OK the path is stored and the file's vertical
        /// tabs are replaced before it is parsed. LoadParticipants also runs on Cancel, reading
        /// whatever path the box already holds.
        /// </summary>
        private void radButtonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog open = new OpenFileDialog())
            {
                open.Filter = ReadCsv.SharedLocalizer[Strings.FileTypes.ResultFiles] + "|*.QRX||";
                open.CheckFileExists = true;

                if (System.Windows.Forms.DialogResult.OK == open.ShowDialog())
                {
                    Filename = open.FileName;
                    StripSpecialChars(open.FileName);
                }
                LoadParticipants();
            }
        }
        /// <summary>
        /// Stops with a message if the file is missing, then follows exactly one path. With Export
        /// on, index 0 writes a CSV and a plugin item calls that plugin's Export; both return at
        /// once. Otherwise the Flash and PDF buttons, the three participant reports, or all
        /// remaining choices are handled in that order.
        /// </summary>
        private void radButtonGenerate_Click(object sender, EventArgs e)
        {
            if (!File.Exists(Filename))
            {
                MessageBox.Show(ReadCsv.SharedLocalizer[Strings.Error.PleaseSelectValidResultsFile], ReadCsv.SharedLocalizer[Strings.Label.Error]);
                return;
            }

            report = null;
            if (radRadioButtonExport.ToggleState == ToggleState.On)
            {
                ParticipantList participantlist = new ParticipantList(Filename);

                // ExportTo
                if (radComboBoxExport.SelectedIndex == 0)
                {
                    //CSV
                    string csvFileName = Path.ChangeExtension(Filename, "CSV");
                    // Example: class.qrx becomes class.CSV in the same folder. Points are -1
                    // unless the override is ticked, in which case the parsed GlobalPoints value
                    // is used.
                    int globalPoints = -1;
                    if (UseGlobalPoints)
                    {
                        globalPoints = GlobalPoints;
                    }
                    participantlist.SaveResultsAsCSV(csvFileName, participantlist.Questions, participantlist.SpontaneousQuestions, globalPoints);
                    Lorvator.Shared.Shell.Open(csvFileName);
                    return;
                }
                else
                {
                    RadComboBoxItem selectedItem = radComboBoxExport.SelectedItem as RadComboBoxItem;
                    // Only plugin items carry an ILorvatorDataPlugin in Tag. The CSV item's Tag is
                    // a string, so this cast yields null for it.
                    ILorvatorDataPlugin exportTo = selectedItem.Tag as ILorvatorDataPlugin;

                    //Plug-Ins
                    if (exportTo != null)
                    {
                        // The plugin gets the parsed list, not the file path.
                        exportTo.Export(participantlist);
                        return;
                    }
                }
            }
            // All three Flash choices share one step: localized answers are fixed and saved back
            // into the results file before any viewer reads it. The file on disk is therefore
            // changed even if the viewer later fails.
            if (radRadioButtonFlashAnswerReport.ToggleState == ToggleState.On || radRadioButtonFlashSummaryAnswer.ToggleState == ToggleState.On || radRadioButtonFlashSummary.ToggleState == ToggleState.On)
            {
                ParticipantList list = new ParticipantList(Filename);

                list.FixLocalizedAnswers();
                list.Save(Filename);

                // Both question summary variants use the same HTML host and differ only in the
                // .htm page name.
                if (radRadioButtonFlashSummaryAnswer.ToggleState == ToggleState.On || radRadioButtonFlashSummary.ToggleState == ToggleState.On)
                {
                    string reportName = "";
                    if (radRadioButtonFlashSummaryAnswer.ToggleState == ToggleState.On)
                    {
                        reportName = "FlashReporting_Question Summary (with Answer).htm";
                    }
                    else
                    {
                        reportName = "FlashReporting_Question Summary (without Answer).htm";
                    }
                    // First tries the separate reporting executable beside the assembly.
                    string exepath = Path.Combine(Data.Data.AssemblyDirectory, "Lorvator.Flash.Graph.Reporting.exe");
                    string reportPath = Path.Combine(Data.Data.AssemblyDirectory, @"FlashGraph\" + reportName);
                    try
                    {
                        if (File.Exists(exepath))
                        {
                            ProcessStartInfo newProcess = new ProcessStartInfo(exepath);
                            string quotes = "\"";
                            // Each argument is wrapped in quotes so that spaces survive, for
                            // example "…\FlashGraph\FlashReporting_Question Summary (with
                            // Answer).htm" "…\class.qrx".
                            newProcess.Arguments = quotes + reportPath + quotes + " " + quotes + Filename + quotes;
                            Process.Start(newProcess);
                        }
                        else
                        {
                            // When the executable is absent, the same two arguments go to a modal
                            // frmReportWeb inside this process.
                            Lorvator.Flash.Graph.Reporting.frmReportWeb frm = new Lorvator.Flash.Graph.Reporting.frmReportWeb(new string[] { reportPath, Filename });
                            frm.ShowDialog();
                            frm.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on either path is traced and shown with the full exception
                        // text, and the handler then ends normally.
                        Trace.WriteLine(ex.ToString());
                        MessageBox.Show(ex.ToString());
                    }
                }
                else if (radRadioButtonFlashAnswerReport.ToggleState == ToggleState.On)
                {
                    // The PDF answer report opens the results file by path after the fix-up above
                    // has been saved.
                    PDFReports.ansreport answer = new PDFReports.ansreport(Filename);
                    answer.ShowDialog();
                    answer.Dispose();
                    return;            
                }
            }
            else if (Report == Reports.LorvatorParticipantComparisonReport || Report == Reports.LorvatorStudentQuestionSummaryReport || Report == Reports.LorvatorStudentStandardsReport)
            {
                // Comparison, participant question summary and participant standards reports are
                // built per participant, not in one shared viewer.
                GenerateParticipantReports();
            }
            else
            {
                // Every other choice, including Reports.None when nothing is selected, opens one
                // modal MSReportViewer over a fixed-up list. Unlike the Flash path, the list is
                // not saved back to the file here.
                ParticipantList list = new ParticipantList(Filename);
                list.FixLocalizedAnswers();
                MSReportViewer viewer = new MSReportViewer();
                viewer.UseGlobalPoints = this.UseGlobalPoints;
                viewer.GlobalPoints = this.GlobalPoints;
                viewer.Report = this.Report;
                viewer.ParticipantList = list; 
                viewer.ShowDialog();
                viewer.Dispose();
            }
        }
        /// <summary>
        /// Lets the user pick participants in a modal picker titled after the selected report, then
        /// opens one MSReportViewer per chosen participant. In GenerateAndPrint mode the print
        /// dialog is shown once and its settings are used for every viewer. Cancelling that dialog
        /// ends the whole run. Cancelling the picker or selecting no one does nothing.
        /// </summary>
        private void GenerateParticipantReports()
        {
            ParticipantList list = new ParticipantList(Filename);
            list.FixLocalizedAnswers();

            List<Participant> participants;
            ParticipantsPicker.ParticipantsPickerResult pickerResult;
            using (ParticipantsPicker picker = new ParticipantsPicker(list))
            {
                // The title is the caption of the toggled-on report button. When no button is on,
                // the empty string falls back to a fixed English title.
                string reportTitle = this.GetLocalizedReportTitle();
                if (reportTitle.Length == 0)
                {
                    reportTitle = "Participant Report";
                }
                picker.Text = reportTitle;

                if (picker.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The result and the selection are read here, before the using block disposes the
                // picker.
                pickerResult = picker.Result;
                participants = picker.GetSelectedParticipants();
            }

            int numberOfParticipants = participants.Count;
            if (numberOfParticipants > 0)
            {
                PrinterSettings printerSettings = null;

                if (pickerResult == ParticipantsPicker.ParticipantsPickerResult.GenerateAndPrint)
                {
                    using (PrintDialog printDialog = new PrintDialog())
                    {
                        try
                        {
                            //There is a problem with the standard printdialog and Version 3.5 on a 64-bit OS that ships with VISTA. 
                            //Current code is set to detect .NET 3 builds and default to the new print dialog
                            Assembly srAssembly = typeof(System.Int32).Assembly;         // get the core library reference for version info
                            Version srVersion = srAssembly.GetName().Version;                   // get the version from the core library

                            // IntPtr.Size is 8 only in a 64-bit process. The core library reports
                            // major version 2 on runtimes before .NET 4, so Major < 4 selects
                            // those.
                            if (IntPtr.Size == 8 && srVersion.Major < 4)
                            {
                                printDialog.UseEXDialog = true;
                            }

                            DialogResult dlgresult = printDialog.ShowDialog();
                            if (dlgresult != DialogResult.OK)
                            {
                                return;
                            }

                            // If showing the dialog throws, the exception is only traced and
                            // printerSettings stays null. That null is then passed to PrintReport.
                            printerSettings = printDialog.PrinterSettings;
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(ex.ToString());
                        }
                    }
                }

                // Each viewer is shown modeless with this form as owner, so in generate-only mode
                // several viewers can be open at once.
                foreach (Participant participant in participants)
                {
                    MSReportViewer viewer = new MSReportViewer();
                    try
                    {
                        viewer.UseGlobalPoints = this.UseGlobalPoints;
                        viewer.GlobalPoints = this.GlobalPoints;
                        viewer.Report = this.Report;
                        viewer.ParticipantList = list;
                        viewer.ParticipantID = participant.ParticipantID;
                        viewer.Show(this);

                        //to deal with Gridview & Chart sizing issues
                        viewer.Refresh();

                        // Printing happens after Show and Refresh, so it uses the laid-out viewer.
                        if (pickerResult == ParticipantsPicker.ParticipantsPickerResult.GenerateAndPrint)
                        {
                            viewer.PrintReport(printerSettings);
                        }
                    }
                    finally
                    {
                        // Viewers are disposed only in print mode. In generate-only mode they stay
                        // open for the user to read.
                        if (pickerResult == ParticipantsPicker.ParticipantsPickerResult.GenerateAndPrint)
                        {
                            viewer.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the caption of the first toggled-on radio button in the reports group, or an
        /// empty string. Localize sets those captions, so the title is in the current language.
        /// </summary>
        private string GetLocalizedReportTitle()
        {
            string t = string.Empty;
            foreach (RadControl control in radGroupBoxReports.Controls)
            {
                if (control is RadRadioButton && ((RadRadioButton)control).ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
                {
                    t = ((RadRadioButton)control).Text;
                    break;
                }
            }

            return t;
        }

        /// <summary>
        /// This button is also the form's CancelButton, so pressing Escape ends here too.
        /// </summary>
        private void radButtonDone_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Shared by every report radio button and by the Export button, which sit in different
        /// group boxes. Turning Export on clears all report buttons, and turning any report on
        /// clears Export.
        /// </summary>
        private void radRadioButtonReports_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            RadRadioButton radioButton = sender as RadRadioButton;

            // Clearing Export in the else branch runs this handler again with Export off. That
            // call takes the else branch and does nothing, so there is no loop.
            if (radRadioButtonExport == radioButton && radRadioButtonExport.ToggleState == ToggleState.On)
            {
                UncheckAllReports();
            }
            else
            {
                if (radioButton.ToggleState == ToggleState.On)
                {
                    radRadioButtonExport.ToggleState = ToggleState.Off;
                }
            }
        } 
        #endregion

        /// <summary>
        /// Releases the component container if there is one, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates and lays out all controls, wires their events and sets default captions that
        /// Localize later replaces. The group boxes dock to the top in reverse order of adding, so
        /// Source sits highest, then Reports, Export and Options. Flash Pre-Post, the
        /// use-participant label and the participants combo start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportGeneratorForm));
            this.radThemeManager1 = new Telerik.WinControls.RadThemeManager();
            this.office2007BlackTheme1 = new Telerik.WinControls.Themes.Office2007BlackTheme();
            this.office2007SilverTheme1 = new Telerik.WinControls.Themes.Office2007SilverTheme();
            this.vistaTheme1 = new Telerik.WinControls.Themes.VistaTheme();
            this.radGroupBoxSource = new Telerik.WinControls.UI.RadGroupBox();
            this.radButtonBrowse = new Telerik.WinControls.UI.RadButton();
            this.radTextBoxResultsFile = new Telerik.WinControls.UI.RadTextBox();
            this.radGroupBoxReports = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabelUseParticipant = new Telerik.WinControls.UI.RadLabel();
            this.radRadioButtonFlashPrePost = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonFlashAnswerReport = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonFlashSummary = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonFlashSummaryAnswer = new Telerik.WinControls.UI.RadRadioButton();
            this.radComboBoxParticipants = new Telerik.WinControls.UI.RadComboBox();
            this.radRadioButtonLorvatorParticipantStandards = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonLorvatorParticipantQuestionSummary = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonLorvatorComparison = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonLorvatorAttendance = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonLorvatorParticipantGroupList = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonLorvatorParticipantList = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonLorvatorStandardsMastery = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonLorvatorStandards = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonLorvatorSummary = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonLorvatorScore = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonLorvatorDistribution = new Telerik.WinControls.UI.RadRadioButton();
            this.radRadioButtonLorvatorAnswer = new Telerik.WinControls.UI.RadRadioButton();
            this.radGroupBoxExport = new Telerik.WinControls.UI.RadGroupBox();
            this.radComboBoxExport = new Telerik.WinControls.UI.RadComboBox();
            this.radRadioButtonExport = new Telerik.WinControls.UI.RadRadioButton();
            this.radGroupBoxOptions = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabelPoints = new Telerik.WinControls.UI.RadLabel();
            this.radTextBoxPoints = new Telerik.WinControls.UI.RadTextBox();
            this.radCheckBoxOverridePoints = new Telerik.WinControls.UI.RadCheckBox();
            this.radButtonGenerate = new Telerik.WinControls.UI.RadButton();
            this.radButtonDone = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBoxSource)).BeginInit();
            this.radGroupBoxSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxResultsFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBoxReports)).BeginInit();
            this.radGroupBoxReports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelUseParticipant)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonFlashPrePost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonFlashAnswerReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonFlashSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonFlashSummaryAnswer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radComboBoxParticipants)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorParticipantStandards)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorParticipantQuestionSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorComparison)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorAttendance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorParticipantGroupList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorParticipantList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorStandardsMastery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorStandards)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorDistribution)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorAnswer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBoxExport)).BeginInit();
            this.radGroupBoxExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radComboBoxExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBoxOptions)).BeginInit();
            this.radGroupBoxOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxOverridePoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonGenerate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonDone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radGroupBoxSource
            // 
            this.radGroupBoxSource.Controls.Add(this.radButtonBrowse);
            this.radGroupBoxSource.Controls.Add(this.radTextBoxResultsFile);
            this.radGroupBoxSource.Dock = System.Windows.Forms.DockStyle.Top;
            this.radGroupBoxSource.FooterImageIndex = -1;
            this.radGroupBoxSource.FooterImageKey = "";
            this.radGroupBoxSource.HeaderImageIndex = -1;
            this.radGroupBoxSource.HeaderImageKey = "";
            this.radGroupBoxSource.HeaderMargin = new System.Windows.Forms.Padding(0);
            this.radGroupBoxSource.HeaderText = "Generate a report from the following file";
            this.radGroupBoxSource.Location = new System.Drawing.Point(5, 5);
            this.radGroupBoxSource.Name = "radGroupBoxSource";
            this.radGroupBoxSource.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.radGroupBoxSource.RootElement.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.radGroupBoxSource.Size = new System.Drawing.Size(460, 61);
            this.radGroupBoxSource.TabIndex = 0;
            this.radGroupBoxSource.Text = "Generate a report from the following file";
            // 
            // radButtonBrowse
            // 
            this.radButtonBrowse.Location = new System.Drawing.Point(407, 23);
            this.radButtonBrowse.Name = "radButtonBrowse";
            this.radButtonBrowse.Size = new System.Drawing.Size(40, 24);
            this.radButtonBrowse.TabIndex = 1;
            this.radButtonBrowse.Text = "...";
            this.radButtonBrowse.Click += new System.EventHandler(this.radButtonBrowse_Click);
            // 
            // radTextBoxResultsFile
            // 
            this.radTextBoxResultsFile.Location = new System.Drawing.Point(14, 24);
            this.radTextBoxResultsFile.Name = "radTextBoxResultsFile";
            this.radTextBoxResultsFile.Size = new System.Drawing.Size(387, 20);
            this.radTextBoxResultsFile.TabIndex = 0;
            this.radTextBoxResultsFile.TabStop = false;
            // 
            // radGroupBoxReports
            // 
            this.radGroupBoxReports.Controls.Add(this.radLabelUseParticipant);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonFlashPrePost);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonFlashAnswerReport);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonFlashSummary);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonFlashSummaryAnswer);
            this.radGroupBoxReports.Controls.Add(this.radComboBoxParticipants);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonLorvatorParticipantStandards);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonLorvatorParticipantQuestionSummary);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonLorvatorComparison);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonLorvatorAttendance);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonLorvatorParticipantGroupList);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonLorvatorParticipantList);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonLorvatorStandardsMastery);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonLorvatorStandards);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonLorvatorSummary);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonLorvatorScore);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonLorvatorDistribution);
            this.radGroupBoxReports.Controls.Add(this.radRadioButtonLorvatorAnswer);
            this.radGroupBoxReports.Dock = System.Windows.Forms.DockStyle.Top;
            this.radGroupBoxReports.FooterImageIndex = -1;
            this.radGroupBoxReports.FooterImageKey = "";
            this.radGroupBoxReports.HeaderImageIndex = -1;
            this.radGroupBoxReports.HeaderImageKey = "";
            this.radGroupBoxReports.HeaderMargin = new System.Windows.Forms.Padding(0);
            this.radGroupBoxReports.HeaderText = "Reports";
            this.radGroupBoxReports.Location = new System.Drawing.Point(5, 66);
            this.radGroupBoxReports.Name = "radGroupBoxReports";
            this.radGroupBoxReports.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.radGroupBoxReports.RootElement.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.radGroupBoxReports.Size = new System.Drawing.Size(460, 248);
            this.radGroupBoxReports.TabIndex = 1;
            this.radGroupBoxReports.Text = "Reports";
            // 
            // radLabelUseParticipant
            // 
            this.radLabelUseParticipant.BackColor = System.Drawing.Color.Transparent;
            this.radLabelUseParticipant.EnableTheming = false;
            this.radLabelUseParticipant.Location = new System.Drawing.Point(93, 172);
            this.radLabelUseParticipant.Name = "radLabelUseParticipant";
            this.radLabelUseParticipant.Size = new System.Drawing.Size(152, 18);
            this.radLabelUseParticipant.TabIndex = 17;
            this.radLabelUseParticipant.Text = "Use the following Participant:";
            this.radLabelUseParticipant.Visible = false;
            // 
            // radRadioButtonFlashPrePost
            // 
            this.radRadioButtonFlashPrePost.AutoSize = true;
            this.radRadioButtonFlashPrePost.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonFlashPrePost.Location = new System.Drawing.Point(250, 221);
            this.radRadioButtonFlashPrePost.Name = "radRadioButtonFlashPrePost";
            this.radRadioButtonFlashPrePost.Size = new System.Drawing.Size(124, 18);
            this.radRadioButtonFlashPrePost.TabIndex = 16;
            this.radRadioButtonFlashPrePost.Text = "Pre-Post Assessment";
            this.radRadioButtonFlashPrePost.Visible = false;
            this.radRadioButtonFlashPrePost.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonFlashAnswerReport
            // 
            this.radRadioButtonFlashAnswerReport.AutoSize = true;
            this.radRadioButtonFlashAnswerReport.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonFlashAnswerReport.Location = new System.Drawing.Point(250, 197);
            this.radRadioButtonFlashAnswerReport.Name = "radRadioButtonFlashAnswerReport";
            this.radRadioButtonFlashAnswerReport.Size = new System.Drawing.Size(123, 18);
            this.radRadioButtonFlashAnswerReport.TabIndex = 15;
            this.radRadioButtonFlashAnswerReport.Text = "Answer Report (PDF)";
            this.radRadioButtonFlashAnswerReport.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonFlashSummary
            // 
            this.radRadioButtonFlashSummary.AutoSize = true;
            this.radRadioButtonFlashSummary.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonFlashSummary.Location = new System.Drawing.Point(13, 221);
            this.radRadioButtonFlashSummary.Name = "radRadioButtonFlashSummary";
            this.radRadioButtonFlashSummary.Size = new System.Drawing.Size(240, 18);
            this.radRadioButtonFlashSummary.TabIndex = 14;
            this.radRadioButtonFlashSummary.Text = "Question Summary Report (without Answer)";
            this.radRadioButtonFlashSummary.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonFlashSummaryAnswer
            // 
            this.radRadioButtonFlashSummaryAnswer.AutoSize = true;
            this.radRadioButtonFlashSummaryAnswer.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonFlashSummaryAnswer.Location = new System.Drawing.Point(13, 197);
            this.radRadioButtonFlashSummaryAnswer.Name = "radRadioButtonFlashSummaryAnswer";
            this.radRadioButtonFlashSummaryAnswer.Size = new System.Drawing.Size(223, 18);
            this.radRadioButtonFlashSummaryAnswer.TabIndex = 13;
            this.radRadioButtonFlashSummaryAnswer.Text = "Question Summary Report (with Answer)";
            this.radRadioButtonFlashSummaryAnswer.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radComboBoxParticipants
            // 
            this.radComboBoxParticipants.Location = new System.Drawing.Point(250, 169);
            this.radComboBoxParticipants.Name = "radComboBoxParticipants";
            this.radComboBoxParticipants.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.FitToAvailableSize;
            this.radComboBoxParticipants.Size = new System.Drawing.Size(197, 20);
            this.radComboBoxParticipants.TabIndex = 12;
            this.radComboBoxParticipants.TabStop = false;
            this.radComboBoxParticipants.Visible = false;
            // 
            // radRadioButtonLorvatorParticipantStandards
            // 
            this.radRadioButtonLorvatorParticipantStandards.AutoSize = true;
            this.radRadioButtonLorvatorParticipantStandards.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonLorvatorParticipantStandards.Location = new System.Drawing.Point(250, 144);
            this.radRadioButtonLorvatorParticipantStandards.Name = "radRadioButtonLorvatorParticipantStandards";
            this.radRadioButtonLorvatorParticipantStandards.Size = new System.Drawing.Size(163, 18);
            this.radRadioButtonLorvatorParticipantStandards.TabIndex = 11;
            this.radRadioButtonLorvatorParticipantStandards.Text = "Participant Standards Report";
            this.radRadioButtonLorvatorParticipantStandards.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonLorvatorParticipantQuestionSummary
            // 
            this.radRadioButtonLorvatorParticipantQuestionSummary.AutoSize = true;
            this.radRadioButtonLorvatorParticipantQuestionSummary.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonLorvatorParticipantQuestionSummary.Location = new System.Drawing.Point(250, 120);
            this.radRadioButtonLorvatorParticipantQuestionSummary.Name = "radRadioButtonLorvatorParticipantQuestionSummary";
            this.radRadioButtonLorvatorParticipantQuestionSummary.Size = new System.Drawing.Size(209, 18);
            this.radRadioButtonLorvatorParticipantQuestionSummary.TabIndex = 10;
            this.radRadioButtonLorvatorParticipantQuestionSummary.Text = "Participant Question Summary Report";
            this.radRadioButtonLorvatorParticipantQuestionSummary.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonLorvatorComparison
            // 
            this.radRadioButtonLorvatorComparison.AutoSize = true;
            this.radRadioButtonLorvatorComparison.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonLorvatorComparison.Location = new System.Drawing.Point(250, 96);
            this.radRadioButtonLorvatorComparison.Name = "radRadioButtonLorvatorComparison";
            this.radRadioButtonLorvatorComparison.Size = new System.Drawing.Size(174, 18);
            this.radRadioButtonLorvatorComparison.TabIndex = 9;
            this.radRadioButtonLorvatorComparison.Text = "Participant Comparison Report";
            this.radRadioButtonLorvatorComparison.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonLorvatorAttendance
            // 
            this.radRadioButtonLorvatorAttendance.AutoSize = true;
            this.radRadioButtonLorvatorAttendance.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonLorvatorAttendance.Location = new System.Drawing.Point(250, 72);
            this.radRadioButtonLorvatorAttendance.Name = "radRadioButtonLorvatorAttendance";
            this.radRadioButtonLorvatorAttendance.Size = new System.Drawing.Size(114, 18);
            this.radRadioButtonLorvatorAttendance.TabIndex = 8;
            this.radRadioButtonLorvatorAttendance.Text = "Attendance Report";
            this.radRadioButtonLorvatorAttendance.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonLorvatorParticipantGroupList
            // 
            this.radRadioButtonLorvatorParticipantGroupList.AutoSize = true;
            this.radRadioButtonLorvatorParticipantGroupList.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonLorvatorParticipantGroupList.Location = new System.Drawing.Point(250, 48);
            this.radRadioButtonLorvatorParticipantGroupList.Name = "radRadioButtonLorvatorParticipantGroupList";
            this.radRadioButtonLorvatorParticipantGroupList.Size = new System.Drawing.Size(165, 18);
            this.radRadioButtonLorvatorParticipantGroupList.TabIndex = 7;
            this.radRadioButtonLorvatorParticipantGroupList.Text = "Participant Group List Report";
            this.radRadioButtonLorvatorParticipantGroupList.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonLorvatorParticipantList
            // 
            this.radRadioButtonLorvatorParticipantList.AutoSize = true;
            this.radRadioButtonLorvatorParticipantList.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonLorvatorParticipantList.Location = new System.Drawing.Point(250, 24);
            this.radRadioButtonLorvatorParticipantList.Name = "radRadioButtonLorvatorParticipantList";
            this.radRadioButtonLorvatorParticipantList.Size = new System.Drawing.Size(130, 18);
            this.radRadioButtonLorvatorParticipantList.TabIndex = 6;
            this.radRadioButtonLorvatorParticipantList.Text = "Participant List Report";
            this.radRadioButtonLorvatorParticipantList.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonLorvatorStandardsMastery
            // 
            this.radRadioButtonLorvatorStandardsMastery.AutoSize = true;
            this.radRadioButtonLorvatorStandardsMastery.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonLorvatorStandardsMastery.Location = new System.Drawing.Point(13, 144);
            this.radRadioButtonLorvatorStandardsMastery.Name = "radRadioButtonLorvatorStandardsMastery";
            this.radRadioButtonLorvatorStandardsMastery.Size = new System.Drawing.Size(150, 18);
            this.radRadioButtonLorvatorStandardsMastery.TabIndex = 5;
            this.radRadioButtonLorvatorStandardsMastery.Text = "Standards Mastery Report";
            this.radRadioButtonLorvatorStandardsMastery.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonLorvatorStandards
            // 
            this.radRadioButtonLorvatorStandards.AutoSize = true;
            this.radRadioButtonLorvatorStandards.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonLorvatorStandards.Location = new System.Drawing.Point(13, 120);
            this.radRadioButtonLorvatorStandards.Name = "radRadioButtonLorvatorStandards";
            this.radRadioButtonLorvatorStandards.Size = new System.Drawing.Size(155, 18);
            this.radRadioButtonLorvatorStandards.TabIndex = 4;
            this.radRadioButtonLorvatorStandards.Text = "Question Standards Report";
            this.radRadioButtonLorvatorStandards.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonLorvatorSummary
            // 
            this.radRadioButtonLorvatorSummary.AutoSize = true;
            this.radRadioButtonLorvatorSummary.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonLorvatorSummary.Location = new System.Drawing.Point(13, 96);
            this.radRadioButtonLorvatorSummary.Name = "radRadioButtonLorvatorSummary";
            this.radRadioButtonLorvatorSummary.Size = new System.Drawing.Size(153, 18);
            this.radRadioButtonLorvatorSummary.TabIndex = 3;
            this.radRadioButtonLorvatorSummary.Text = "Question Summary Report";
            this.radRadioButtonLorvatorSummary.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonLorvatorScore
            // 
            this.radRadioButtonLorvatorScore.AutoSize = true;
            this.radRadioButtonLorvatorScore.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonLorvatorScore.Location = new System.Drawing.Point(13, 72);
            this.radRadioButtonLorvatorScore.Name = "radRadioButtonLorvatorScore";
            this.radRadioButtonLorvatorScore.Size = new System.Drawing.Size(123, 18);
            this.radRadioButtonLorvatorScore.TabIndex = 2;
            this.radRadioButtonLorvatorScore.Text = "Overall Score Report";
            this.radRadioButtonLorvatorScore.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonLorvatorDistribution
            // 
            this.radRadioButtonLorvatorDistribution.AutoSize = true;
            this.radRadioButtonLorvatorDistribution.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonLorvatorDistribution.Location = new System.Drawing.Point(13, 48);
            this.radRadioButtonLorvatorDistribution.Name = "radRadioButtonLorvatorDistribution";
            this.radRadioButtonLorvatorDistribution.Size = new System.Drawing.Size(155, 18);
            this.radRadioButtonLorvatorDistribution.TabIndex = 1;
            this.radRadioButtonLorvatorDistribution.Text = "Answer Distribution Report";
            this.radRadioButtonLorvatorDistribution.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radRadioButtonLorvatorAnswer
            // 
            this.radRadioButtonLorvatorAnswer.AutoSize = true;
            this.radRadioButtonLorvatorAnswer.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonLorvatorAnswer.Location = new System.Drawing.Point(13, 24);
            this.radRadioButtonLorvatorAnswer.Name = "radRadioButtonLorvatorAnswer";
            this.radRadioButtonLorvatorAnswer.Size = new System.Drawing.Size(132, 18);
            this.radRadioButtonLorvatorAnswer.TabIndex = 0;
            this.radRadioButtonLorvatorAnswer.Text = "Overall Answer Report";
            this.radRadioButtonLorvatorAnswer.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radGroupBoxExport
            // 
            this.radGroupBoxExport.Controls.Add(this.radComboBoxExport);
            this.radGroupBoxExport.Controls.Add(this.radRadioButtonExport);
            this.radGroupBoxExport.Dock = System.Windows.Forms.DockStyle.Top;
            this.radGroupBoxExport.FooterImageIndex = -1;
            this.radGroupBoxExport.FooterImageKey = "";
            this.radGroupBoxExport.HeaderImageIndex = -1;
            this.radGroupBoxExport.HeaderImageKey = "";
            this.radGroupBoxExport.HeaderMargin = new System.Windows.Forms.Padding(0);
            this.radGroupBoxExport.HeaderText = "Export";
            this.radGroupBoxExport.Location = new System.Drawing.Point(5, 314);
            this.radGroupBoxExport.Name = "radGroupBoxExport";
            this.radGroupBoxExport.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.radGroupBoxExport.RootElement.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.radGroupBoxExport.Size = new System.Drawing.Size(460, 51);
            this.radGroupBoxExport.TabIndex = 2;
            this.radGroupBoxExport.Text = "Export";
            // 
            // radComboBoxExport
            // 
            this.radComboBoxExport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radComboBoxExport.Location = new System.Drawing.Point(78, 20);
            this.radComboBoxExport.Name = "radComboBoxExport";
            this.radComboBoxExport.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.FitToAvailableSize;
            this.radComboBoxExport.Size = new System.Drawing.Size(372, 20);
            this.radComboBoxExport.TabIndex = 1;
            this.radComboBoxExport.TabStop = false;
            // 
            // radRadioButtonExport
            // 
            this.radRadioButtonExport.AutoSize = true;
            this.radRadioButtonExport.BackColor = System.Drawing.Color.Transparent;
            this.radRadioButtonExport.Dock = System.Windows.Forms.DockStyle.Left;
            this.radRadioButtonExport.Location = new System.Drawing.Point(10, 20);
            this.radRadioButtonExport.Name = "radRadioButtonExport";
            this.radRadioButtonExport.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.radRadioButtonExport.RootElement.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.radRadioButtonExport.Size = new System.Drawing.Size(68, 20);
            this.radRadioButtonExport.TabIndex = 0;
            this.radRadioButtonExport.Text = "Export To";
            this.radRadioButtonExport.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRadioButtonReports_ToggleStateChanged);
            // 
            // radGroupBoxOptions
            // 
            this.radGroupBoxOptions.Controls.Add(this.radLabelPoints);
            this.radGroupBoxOptions.Controls.Add(this.radTextBoxPoints);
            this.radGroupBoxOptions.Controls.Add(this.radCheckBoxOverridePoints);
            this.radGroupBoxOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.radGroupBoxOptions.FooterImageIndex = -1;
            this.radGroupBoxOptions.FooterImageKey = "";
            this.radGroupBoxOptions.HeaderImageIndex = -1;
            this.radGroupBoxOptions.HeaderImageKey = "";
            this.radGroupBoxOptions.HeaderMargin = new System.Windows.Forms.Padding(0);
            this.radGroupBoxOptions.HeaderText = "Options";
            this.radGroupBoxOptions.Location = new System.Drawing.Point(5, 365);
            this.radGroupBoxOptions.Name = "radGroupBoxOptions";
            this.radGroupBoxOptions.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.radGroupBoxOptions.RootElement.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.radGroupBoxOptions.Size = new System.Drawing.Size(460, 52);
            this.radGroupBoxOptions.TabIndex = 3;
            this.radGroupBoxOptions.Text = "Options";
            // 
            // radLabelPoints
            // 
            this.radLabelPoints.BackColor = System.Drawing.Color.Transparent;
            this.radLabelPoints.Dock = System.Windows.Forms.DockStyle.Right;
            this.radLabelPoints.EnableTheming = false;
            this.radLabelPoints.Location = new System.Drawing.Point(413, 20);
            this.radLabelPoints.Name = "radLabelPoints";
            this.radLabelPoints.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.radLabelPoints.RootElement.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.radLabelPoints.Size = new System.Drawing.Size(37, 19);
            this.radLabelPoints.TabIndex = 2;
            this.radLabelPoints.Text = "points";
            // 
            // radTextBoxPoints
            // 
            this.radTextBoxPoints.Location = new System.Drawing.Point(345, 20);
            this.radTextBoxPoints.Name = "radTextBoxPoints";
            this.radTextBoxPoints.Size = new System.Drawing.Size(54, 20);
            this.radTextBoxPoints.TabIndex = 1;
            this.radTextBoxPoints.TabStop = false;
            this.radTextBoxPoints.Text = "1";
            // 
            // radCheckBoxOverridePoints
            // 
            this.radCheckBoxOverridePoints.BackColor = System.Drawing.Color.Transparent;
            this.radCheckBoxOverridePoints.Dock = System.Windows.Forms.DockStyle.Left;
            this.radCheckBoxOverridePoints.Location = new System.Drawing.Point(10, 20);
            this.radCheckBoxOverridePoints.Name = "radCheckBoxOverridePoints";
            this.radCheckBoxOverridePoints.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.radCheckBoxOverridePoints.RootElement.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.radCheckBoxOverridePoints.Size = new System.Drawing.Size(229, 20);
            this.radCheckBoxOverridePoints.TabIndex = 0;
            this.radCheckBoxOverridePoints.Text = "Override the Point value of all slides to be";
            // 
            // radButtonGenerate
            // 
            this.radButtonGenerate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.radButtonGenerate.Location = new System.Drawing.Point(194, 425);
            this.radButtonGenerate.Name = "radButtonGenerate";
            this.radButtonGenerate.Size = new System.Drawing.Size(130, 24);
            this.radButtonGenerate.TabIndex = 4;
            this.radButtonGenerate.Text = "Generate";
            this.radButtonGenerate.Click += new System.EventHandler(this.radButtonGenerate_Click);
            // 
            // radButtonDone
            // 
            this.radButtonDone.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.radButtonDone.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.radButtonDone.Location = new System.Drawing.Point(335, 425);
            this.radButtonDone.Name = "radButtonDone";
            this.radButtonDone.Size = new System.Drawing.Size(130, 24);
            this.radButtonDone.TabIndex = 5;
            this.radButtonDone.Text = "Done";
            this.radButtonDone.Click += new System.EventHandler(this.radButtonDone_Click);
            // 
            // ReportGeneratorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.radButtonDone;
            this.ClientSize = new System.Drawing.Size(470, 457);
            this.Controls.Add(this.radButtonDone);
            this.Controls.Add(this.radButtonGenerate);
            this.Controls.Add(this.radGroupBoxOptions);
            this.Controls.Add(this.radGroupBoxExport);
            this.Controls.Add(this.radGroupBoxReports);
            this.Controls.Add(this.radGroupBoxSource);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportGeneratorForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report Generator";
            this.ThemeName = "ControlDefault";
            this.Load += new System.EventHandler(this.ReportGeneratorForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBoxSource)).EndInit();
            this.radGroupBoxSource.ResumeLayout(false);
            this.radGroupBoxSource.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxResultsFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBoxReports)).EndInit();
            this.radGroupBoxReports.ResumeLayout(false);
            this.radGroupBoxReports.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelUseParticipant)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonFlashPrePost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonFlashAnswerReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonFlashSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonFlashSummaryAnswer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radComboBoxParticipants)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorParticipantStandards)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorParticipantQuestionSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorComparison)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorAttendance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorParticipantGroupList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorParticipantList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorStandardsMastery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorStandards)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorDistribution)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonLorvatorAnswer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBoxExport)).EndInit();
            this.radGroupBoxExport.ResumeLayout(false);
            this.radGroupBoxExport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radComboBoxExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRadioButtonExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBoxOptions)).EndInit();
            this.radGroupBoxOptions.ResumeLayout(false);
            this.radGroupBoxOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxOverridePoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonGenerate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonDone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
   }
}
