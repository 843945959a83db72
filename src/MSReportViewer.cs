/*
 * Shows one of several embedded RDLC reports built from a participant list in a Windows Forms
 * window, and prints it. Callers set Report (or Presentation), ParticipantList and, where needed,
 * ParticipantID, GlobalPoints and UseGlobalPoints before the form loads. The Load handler then
 * chooses a standards file and builds typed DataSets from the participant list. It registers each
 * table as a report data source named "DataSetName_TableName" and refreshes the viewer. Printing,
 * from the viewer's Print button or PrintReport, renders the report into in-memory EMF pages in
 * Export. Print then draws them one by one through PrintPage, with m_streams and
 * m_currentPageIndex carrying state between these steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Diagnostics;

namespace Lorvator.Reporting
{
	/// <summary>
	/// Form holding a single docked ReportViewer; the report and its data are chosen by the
	/// write-only properties below and applied only when the Load event fires.
	/// </summary>
	public class MSReportViewer : System.Windows.Forms.Form
	{
		#region Fields
		/// <summary>
		/// Prefix of every embedded report resource name; the Report setter appends a file name, so
		/// LorvatorScoreReport becomes this prefix followed by "MSScoreReport.rdlc".
		/// </summary>
		private const string reportLocation = "Lorvator.Reporting.MicrosoftReports.";

		/// <summary>
		/// Source of every DataSet the report uses; Load calls members on it without a null check,
		/// so it must be set, directly or through Presentation, before the form is shown.
		/// </summary>
		private Data.ParticipantList participantList;
		/// <summary>
		/// Full embedded resource name assigned to the viewer in Load; set only by the Report
		/// setter, together with reportType.
		/// </summary>
		private string reportName;
		/// <summary>
		/// Used both for per-participant data sets and to look up the name passed as the
		/// ParticipantName report parameter.
		/// </summary>
		private string participantID;
		private Reports reportType;

		/// <summary>
		/// Index of the next rendered page PrintPage will draw; reset to 0 before each call to
		/// Print.
		/// </summary>
		private int m_currentPageIndex;
		/// <summary>
		/// One stream per rendered page, added in page order by CreateStream during Render and
		/// replaced by a new list on each Export.
		/// </summary>
		private IList<Stream>  m_streams;
		#endregion

		#region InitializeComponent
		private System.ComponentModel.IContainer components;
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
		private System.Windows.Forms.BindingSource ParticipantListBindingSource;

		public MSReportViewer()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup with a placeholder data source named "Lorvator_Data_ParticipantList" and
		/// a default embedded report; Load replaces the report name and clears the data sources, so
		/// neither placeholder reaches the final report. It also wires the Load and Print handlers
		/// used below.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.ParticipantListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            ((System.ComponentModel.ISupportInitialize)(this.ParticipantListBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ParticipantListBindingSource
            // 
            this.ParticipantListBindingSource.DataSource = typeof(Lorvator.Data.ParticipantList);
            // 
            // reportViewer1
            // 
            this.reportViewer1.AutoScroll = true;
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource1.Name = "Lorvator_Data_ParticipantList";
            reportDataSource1.Value = this.ParticipantListBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "Lorvator.Reporting.Microsoft Reports.Report1.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(690, 734);
            this.reportViewer1.TabIndex = 0;
            this.reportViewer1.Print += new System.ComponentModel.CancelEventHandler(this.reportViewer1_Print);
            // 
            // MSReportViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(690, 734);
            this.Controls.Add(this.reportViewer1);
            this.Name = "MSReportViewer";
            this.Text = "Report Viewer";
            this.Load += new System.EventHandler(this.MSReportViewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ParticipantListBindingSource)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		#region Report Loading
		private void MSReportViewer_Load(object sender, EventArgs e)
		{
			this.reportViewer1.LocalReport.ReportEmbeddedResource = this.reportName;
			// Clearing first drops the designer placeholder and leaves only the sources added
			// below, whose names must match the data set names inside the chosen RDLC.
			this.reportViewer1.LocalReport.DataSources.Clear();
            MicrosoftReports.ReportLocalizer.Localize(reportViewer1.LocalReport);

			// When a standards file is found the list is filtered to it; when none is found (null
			// or empty), every standard is removed, so standards data never mixes files.
			string stateStandardsFileName = this.standardsFileNameForCurrentState();
			if (!String.IsNullOrEmpty(stateStandardsFileName))
			{
				this.participantList.FilterStandardsOn(stateStandardsFileName);
			}
			else
			{
				this.participantList.RemoveAllStandards();
			}

            // These six tables are registered for every report type. Each name joins the data set
            // name and table name with an underscore, so a data set named X gives a "Class" source
            // named "X_Class".
            Data.DataSets.ResultsDataSet resultsDataSet = this.participantList.CreateDataSet();
            ReportDataSource reportClassDataSource = new ReportDataSource(resultsDataSet.DataSetName + "_" + resultsDataSet.Tables["Class"].TableName, resultsDataSet.Tables["Class"]);
            ReportDataSource reportParticipantDataSource = new ReportDataSource(resultsDataSet.DataSetName + "_" + resultsDataSet.Tables["Participant"].TableName, resultsDataSet.Tables["Participant"]);
            ReportDataSource reportGroupsDataSource = new ReportDataSource(resultsDataSet.DataSetName + "_" + resultsDataSet.Tables["Groups"].TableName, resultsDataSet.Tables["Groups"]);
            ReportDataSource reportQuestionDataSource = new ReportDataSource(resultsDataSet.DataSetName + "_" + resultsDataSet.Tables["Question"].TableName, resultsDataSet.Tables["Question"]);
            ReportDataSource reportAnswerDataSource = new ReportDataSource(resultsDataSet.DataSetName + "_" + resultsDataSet.Tables["Answers"].TableName, resultsDataSet.Tables["Answers"]);
            ReportDataSource reportActivityDataSource = new ReportDataSource(resultsDataSet.DataSetName + "_" + resultsDataSet.Tables["Activity"].TableName, resultsDataSet.Tables["Activity"]);

            this.reportViewer1.LocalReport.DataSources.Add(reportClassDataSource);
            this.reportViewer1.LocalReport.DataSources.Add(reportParticipantDataSource);
            this.reportViewer1.LocalReport.DataSources.Add(reportGroupsDataSource);
            this.reportViewer1.LocalReport.DataSources.Add(reportQuestionDataSource);
            this.reportViewer1.LocalReport.DataSources.Add(reportAnswerDataSource);
            this.reportViewer1.LocalReport.DataSources.Add(reportActivityDataSource);

			// Each report type adds its own extra sources on top of the shared six; types without
			// a branch here add nothing.
			if (this.reportType == Reports.LorvatorDistributionReport)
			{
                Data.DataSets.ScoreDataSet scoreDataSet = this.participantList.CreateScoreDataSet();
                ReportDataSource reportScoreDataSource = new ReportDataSource(scoreDataSet.DataSetName + "_" + scoreDataSet.Tables["Scores"].TableName, scoreDataSet.Tables["Scores"]);
                this.reportViewer1.LocalReport.DataSources.Add(reportScoreDataSource);
			}
			else if (this.reportType == Reports.LorvatorAnswerReport)
			{
                Data.DataSets.AnswerDataSet answerDataSet = this.participantList.CreateAnswersDataSet();
                ReportDataSource reportAnswersDataSource = new ReportDataSource(answerDataSet.DataSetName + "_" + answerDataSet.Tables["Answers"].TableName, answerDataSet.Tables["Answers"]);
                ReportDataSource reportAnswerStatsDataSource = new ReportDataSource(answerDataSet.DataSetName + "_" + answerDataSet.Tables["AnswerStats"].TableName, answerDataSet.Tables["AnswerStats"]);
                ReportDataSource reportScoresDataSource = new ReportDataSource(answerDataSet.DataSetName + "_" + answerDataSet.Tables["Scores"].TableName, answerDataSet.Tables["Scores"]);
                this.reportViewer1.LocalReport.DataSources.Add(reportAnswersDataSource);
                this.reportViewer1.LocalReport.DataSources.Add(reportAnswerStatsDataSource);
                this.reportViewer1.LocalReport.DataSources.Add(reportScoresDataSource);
            }
			else if (this.reportType == Reports.LorvatorParticipantComparisonReport || 
                     this.reportType == Reports.LorvatorStudentQuestionSummaryReport)
			{
                // Both per-participant report types use the same comparison data; when it comes
                // back null, no extra sources are added and the report renders with the shared
                // tables only.
                Data.DataSets.ParticipantComparisonDataSet participantComparisonDataSet = this.participantList.CreateParticipantComparisonDataSet(this.participantID);
                if (participantComparisonDataSet != null)
                {
                    ReportDataSource reportParticipantDataSource2 = new ReportDataSource(participantComparisonDataSet.DataSetName + "_" + participantComparisonDataSet.Tables["Participant"].TableName, participantComparisonDataSet.Tables["Participant"]);
                    ReportDataSource reportScoresDataSource = new ReportDataSource(participantComparisonDataSet.DataSetName + "_" + participantComparisonDataSet.Tables["Scores"].TableName, participantComparisonDataSet.Tables["Scores"]);
                    this.reportViewer1.LocalReport.DataSources.Add(reportParticipantDataSource2);
                    this.reportViewer1.LocalReport.DataSources.Add(reportScoresDataSource);
                }
			}
			else if (this.reportType == Reports.LorvatorStudentStandardsReport)
			{
                Data.DataSets.ParticipantStandardsDataSet participantStandardsDataSet = this.participantList.CreateParticipantStandardDataSet(this.participantID);
                // Standard texts are looked up from the installed standards files and written into
                // the rows before the table is handed to the report.
                this.FillParticipantStandardDataSet(participantStandardsDataSet);
                if (participantStandardsDataSet != null)
                {
                    ReportDataSource reportParticipantStandardsDataSource = new ReportDataSource(participantStandardsDataSet.DataSetName + "_" + participantStandardsDataSet.Tables["ParticipantStandards"].TableName, participantStandardsDataSet.Tables["ParticipantStandards"]);
                    this.reportViewer1.LocalReport.DataSources.Add(reportParticipantStandardsDataSource);
                }
			}
			else if (this.reportType == Reports.LorvatorQuestionStandardsReport)
			{
                Data.DataSets.QuestionStandardsDataSet questionStandardsDataSet = this.participantList.CreateQuestionStandardsDataSet();
                this.FillQuestionStandardDataSet(questionStandardsDataSet);
                ReportDataSource reportQuestionStandardsDataSource = new ReportDataSource(questionStandardsDataSet.DataSetName + "_" + questionStandardsDataSet.Tables["QuestionStandards"].TableName, questionStandardsDataSet.Tables["QuestionStandards"]);
                this.reportViewer1.LocalReport.DataSources.Add(reportQuestionStandardsDataSource);
			}
			else if (this.reportType == Reports.LorvatorSummaryReport)
			{
                Data.DataSets.QuestionSummaryDataSet questionSummaryDataSet = this.participantList.CreateQuestionSummaryDataSet();
                ReportDataSource reportQuestionSummaryDataSource = new ReportDataSource(questionSummaryDataSet.DataSetName + "_" + questionSummaryDataSet.Tables["Summary"].TableName, questionSummaryDataSet.Tables["Summary"]);
                this.reportViewer1.LocalReport.DataSources.Add(reportQuestionSummaryDataSource);
			}
			else if (this.reportType == Reports.LorvatorScoreReport)
			{
                // GlobalPoints and UseGlobalPoints are read only here, for the score overview.
                Data.DataSets.ScoreOverviewDataSet scoreOverviewDataSet = this.participantList.CreateScoreOverviewDataSet(this.UseGlobalPoints, this.GlobalPoints);
                ReportDataSource reportScoreOverviewDataSource = new ReportDataSource(scoreOverviewDataSet.DataSetName + "_" + scoreOverviewDataSet.Tables["ScoreOverview"].TableName, scoreOverviewDataSet.Tables["ScoreOverview"]);
                this.reportViewer1.LocalReport.DataSources.Add(reportScoreOverviewDataSource);
			}
			else if (this.reportType == Reports.LorvatorStandardsMasteryReport)
			{
                Data.DataSets.StandardsDataSet standardsDataSet = this.participantList.CreateStandardsDataSet();
                this.FillStandardDataSet(standardsDataSet);
                ReportDataSource reportStandardsDataSource = new ReportDataSource(standardsDataSet.DataSetName + "_" + standardsDataSet.Tables["Standards"].TableName, standardsDataSet.Tables["Standards"]);
                this.reportViewer1.LocalReport.DataSources.Add(reportStandardsDataSource);
			}
			else if (this.reportType == Reports.LorvatorAttendanceReport ||
                     this.reportType == Reports.LorvatorParticipantGroupReport)
			{
                // No External Datasource is necessary. Everything comes from ParticipantList
			}
			else if (this.reportType == Reports.LorvatorParticipantReport)
			{
                // No External Datasource is necessary. Everything comes from ParticipantList
			}
            
            // Only when the participant ID matches a participant is the ParticipantName parameter
            // set; otherwise the report keeps its own parameter default.
            Data.Participant participant = this.participantList.FindParticipant(this.participantID);
            if (participant != null)
            {
                ReportParameter[] localReportParameters = new ReportParameter[1];
                localReportParameters[0] = new ReportParameter("ParticipantName", participant.Name, false);
                try
                {
                    reportViewer1.LocalReport.SetParameters(localReportParameters);
                }
                catch (Exception)
                {
                } // ignored for older reports that don't have the Participant parameter. this is OK.
            }

			// Renders the report with the data sources and parameters registered above.
			this.reportViewer1.RefreshReport();
		}

	    // This can return null if there are no standards in ParticipantList
	    private String standardsFileNameForCurrentState()
	    {
	        // Reads the state from the default settings file. The national Common Core file wins
	        // when no used file is a state Common Core file, the national name is non-empty and
	        // Common Core is preferred. Otherwise, with a known state abbreviation, the state
	        // Common Core file wins when preferred. Failing that, the first used file whose name
	        // starts with the abbreviation is taken if it is not a state Common Core file, or if
	        // it is the only file and Common Core is preferred. For example, a state Common Core
	        // file and a plain state file with the preference off give the plain file.
	        Utility.ConnectSettings settings = Utility.ConnectSettings.FromDefaultFile();
	        String stateAbbreviation = Utility.Helpers.GetStatesAbbreviation(settings.State);
	        String standardsFileName = null;
	        List<string> stateStandardsFileNames = this.participantList.GetUsedStandardFilesForStateAbbreviation(stateAbbreviation);
	        string nationalCCSFileName = participantList.GetNationalCommonCoreStandardsFile();
            string stateCommonCoreFileName = GetStateCommonCoreStandardsFileNameInNames(stateStandardsFileNames);

	        if (stateCommonCoreFileName.Length == 0 && nationalCCSFileName.Length > 0
	            && settings.PreferCommonCoreStandards)
	        {
	            standardsFileName = nationalCCSFileName;
	        }
            else if (!String.IsNullOrEmpty(stateAbbreviation)) 
	        {
                if(settings.PreferCommonCoreStandards && stateCommonCoreFileName.Length > 0)
                {
                    standardsFileName = stateCommonCoreFileName;
                }
                else
                {
                    foreach (string stateStandardsFileName in stateStandardsFileNames)
                    {
                        if (stateStandardsFileName.StartsWith(stateAbbreviation, StringComparison.OrdinalIgnoreCase))
                        {
                            if (!Standards.XmlStandard.IsStateCommonCoreStandardFileName(stateStandardsFileName)
                                || (stateStandardsFileNames.Count == 1 && settings.PreferCommonCoreStandards))
                            {
                                standardsFileName = stateStandardsFileName;
                                break;
                            }
                        }
                    }
                }
	        }
            return standardsFileName;
	    }

	    /// <summary>
	    /// Returns the first name the standards code classes as a state Common Core file, or
	    /// String.Empty when there is none, so the caller can test Length rather than null.
	    /// </summary>
	    private String GetStateCommonCoreStandardsFileNameInNames(List<string> stateStandardsFileNames)
	    {
	        String fileName = String.Empty;
	        foreach (string stateStandardsFileName in stateStandardsFileNames)
	        {
	            if (Standards.XmlStandard.IsStateCommonCoreStandardFileName(stateStandardsFileName))
	            {
	                fileName = stateStandardsFileName;
	                break;
	            }
	        }
	        return fileName;
	    }

        /// <summary>
        /// For each row whose standards file is installed, loads that file, finds the standard by
        /// the row's StandardID and copies its text into StandardText. AcceptChanges marks the
        /// edited row unchanged. Rows with a missing file or an unknown ID keep their existing
        /// text. A null data set or table does nothing.
        /// </summary>
        public void FillQuestionStandardDataSet(Data.DataSets.QuestionStandardsDataSet qsds)
        {
            if (qsds != null && qsds.QuestionStandards != null)
            {
                for (int i = 0; i < qsds.QuestionStandards.Count; ++i)
                {
                    Data.DataSets.QuestionStandardsDataSet.QuestionStandardsRow row = qsds.QuestionStandards[i];
                    Standards.XmlStandards xmlStandards = new Standards.XmlStandards();
                    if (xmlStandards.StandardInstalled(row.StandardFile))
                    {
                        Standards.XmlStandard xmlStandard = new Standards.XmlStandard(row.StandardFile);
                        if (xmlStandard != null)
                        {
                            Standards.TopicNode standardNode = xmlStandard.GetStandard(row.StandardID);
                            if (standardNode != null)
                            {
                                row.StandardText = standardNode.Text;
                                row.AcceptChanges();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup as FillQuestionStandardDataSet, except that StandardID is a string parsed
        /// into a Guid; new Guid throws FormatException for text that is not in GUID form, which
        /// ends the loop.
        /// </summary>
        public void FillStandardDataSet(Data.DataSets.StandardsDataSet sds)
        {
            if (sds != null && sds.Standards != null)
            {
                for (int i = 0; i < sds.Standards.Count; ++i)
                {
                    Data.DataSets.StandardsDataSet.StandardsRow row = sds.Standards[i];
                    Standards.XmlStandards xmlStandards = new Standards.XmlStandards();
                    if (xmlStandards.StandardInstalled(row.StandardsFile))
                    {
                        Standards.XmlStandard xmlStandard = new Standards.XmlStandard(row.StandardsFile);
                        if (xmlStandard != null)
                        {
                            Standards.TopicNode standardNode = xmlStandard.GetStandard(new Guid(row.StandardID));
                            if (standardNode != null)
                            {
                                row.StandardText = standardNode.Text;
                                row.AcceptChanges();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup as FillStandardDataSet for participant rows: the file must be installed,
        /// StandardID is parsed as a Guid, and only rows with a matching standard get new text.
        /// </summary>
        public void FillParticipantStandardDataSet(Data.DataSets.ParticipantStandardsDataSet pds)
        {
            if (pds != null && pds.ParticipantStandards != null)
            {
                for (int i = 0; i < pds.ParticipantStandards.Count; ++i)
                {
                    Data.DataSets.ParticipantStandardsDataSet.ParticipantStandardsRow row = pds.ParticipantStandards[i];
                    Standards.XmlStandards xmlStandards = new Standards.XmlStandards();
                    if (xmlStandards.StandardInstalled(row.StandardsFile))
                    {
                        Standards.XmlStandard xmlStandard = new Standards.XmlStandard(row.StandardsFile);
                        if (xmlStandard != null)
                        {
                            Standards.TopicNode standardNode = xmlStandard.GetStandard(new Guid(row.StandardID));
                            if (standardNode != null)
                            {
                                row.StandardText = standardNode.Text;
                                row.AcceptChanges();
                            }
                        }
                    }
                }
            }
        }
		#endregion 
		
		/// <summary>
		/// Write-only; stores the report type and builds the resource name from the prefix. A value
		/// with no case here leaves reportName as the bare prefix.
		/// </summary>
		public Reports Report
		{
			set
			{
				this.reportType = value;
				this.reportName = MSReportViewer.reportLocation;

				switch (value)
				{
					case Reports.LorvatorAttendanceReport:
						this.reportName += "MSAttendanceReport.rdlc";
						break;
					case Reports.LorvatorDistributionReport:
						this.reportName += "MSAnswerDistributionReport.rdlc";                        
						break;
					case Reports.LorvatorAnswerReport:
						this.reportName += "MSAnswerReport.rdlc";                        
						break;
					case Reports.LorvatorParticipantComparisonReport:
						this.reportName += "MSParticipantComparisonReport.rdlc";                        
						break;
					case Reports.LorvatorQuestionStandardsReport:
						this.reportName += "MSQuestionStandardsReport.rdlc";                        
						break;
					case Reports.LorvatorScoreReport:
						this.reportName += "MSScoreReport.rdlc";                        
						break;
					case Reports.LorvatorStandardsMasteryReport:
						this.reportName += "MSStandardsReport.rdlc";                        
						break;
					case Reports.LorvatorStudentQuestionSummaryReport:
						this.reportName += "MSParticipantQuestionSummaryReport.rdlc";                        
						break;
					case Reports.LorvatorStudentStandardsReport:
						this.reportName += "MSParticipantStandardsReport.rdlc";                        
						break;
					case Reports.LorvatorSummaryReport:
						this.reportName += "MSQuestionSummaryReport.rdlc";                        
						break;
                    case Reports.LorvatorParticipantGroupReport:
						this.reportName += "MSParticipantGroupReport.rdlc";                        
						break;
                    case Reports.LorvatorParticipantReport:
						this.reportName += "MSParticipantsReport.rdlc";                        
						break;
                    case Reports.LorvatorPresentationAnswerReport:
						this.reportName += "MSPresentationAnswerReport.rdlc";                        
						break;
				}
			}
		}

		/// <summary>
		/// Write-only; the list is read only when the form loads, so setting it after Load has no
		/// visible effect until the report is loaded again.
		/// </summary>
		public Data.ParticipantList ParticipantList
		{
			set
			{
				this.participantList = value;
			}
		}

		/// <summary>
		/// Builds a fresh participant list from the presentation's results, copies its activity
		/// name and switches to the presentation answer report. Setting ParticipantList or Report
		/// afterwards overrides these, so the order of assignments matters.
		/// </summary>
		public Data.IPresentation Presentation
		{
			set
			{
				Data.ParticipantList pl = new Lorvator.Data.ParticipantList();
				pl.SaveResults(value, null, false);
                pl.ActivityName = value.ActivityName;

				this.participantList = pl;
				this.Report = Reports.LorvatorPresentationAnswerReport;
			}
		}

		/// <summary>
		/// Write-only; may stay unset for reports that are not about one participant.
		/// </summary>
		public string ParticipantID
		{
			set
			{
				this.participantID = value;
			}
		}
	
        // This gets the global points to set (in the scoreReport) when UseGlobalPoints is true
        public int GlobalPoints { get; set; }
        /// <summary>
        /// Together with GlobalPoints, passed only to CreateScoreOverviewDataSet in the score
        /// report branch.
        /// </summary>
        public bool UseGlobalPoints { get; set; }

		private void reportViewer1_Print(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			
			try
			{
				// Cancelling the viewer's own print stops its built-in printing, so only the
				// dialog and EMF path below runs.
				e.Cancel = true;

				PrintDialog printDialog = new PrintDialog();

				//automatically switch to Extended Dialog when running on x64 platform
				//because without this the report will print off the page
				System.Reflection.Assembly assembly = typeof(System.Int32).Assembly;
				// The version of the assembly that defines Int32 is the runtime's core library
				// version, and IntPtr.Size of 8 means a 64-bit process. A 64-bit process on a
				// runtime before 4.0 gets the extended dialog; on 4.x the test is false.
				System.Version runtimeVersion = assembly.GetName().Version;
				if (IntPtr.Size == 8 && runtimeVersion.Major < 4)
				{
					printDialog.UseEXDialog = true;
				}

				DialogResult result = printDialog.ShowDialog();

				if (result == DialogResult.OK)
				{
					// Export the report to files for use with Printer
					// Open Selected Printer
					// Print Report
					Export(this.reportViewer1.LocalReport);
					// Reset so PrintPage starts from the first page of the newly exported streams.
					m_currentPageIndex = 0;
					Print(printDialog.PrinterSettings);
				}
			}
			catch (Exception ex)
			{
				// Any failure in the dialog, export or print is traced and shown to the user.
				Trace.WriteLine(ex.ToString());
				System.Windows.Forms.MessageBox.Show("Could not print the document: " + ex.Message, "Print Error");
			}
		}

		// Routine to provide to the report renderer, in order to
		// save an image for each page of the report.
		private Stream CreateStream(string name, string fileNameExtension, Encoding encoding, string mimeType, bool willSeek)
		{
			// Called by the renderer once per page; name, extension, encoding and MIME type are
			// ignored, and each stream is kept in m_streams so list order is page order.
			Stream s = new MemoryStream();
			m_streams.Add(s);
			return s;
		}

		/// <summary>
		/// Prints without showing a dialog, following the same export, reset and print sequence as
		/// the Print button; the report must already be loaded.
		/// </summary>
		public void PrintReport(PrinterSettings printerSettings)
		{
			Export(this.reportViewer1.LocalReport);
			m_currentPageIndex = 0;
			Print(printerSettings);
		}

		// Export the given report as an EMF (Enhanced Metafile) file.
		private void Export(LocalReport report)
		{
            // Page and margin sizes come in hundredths of an inch and are divided by 100 to give
            // inches. Width 850 becomes "8.5in" and a margin of 100 becomes "1in".
            // InvariantCulture keeps the decimal point even on locales that use a comma.
            ReportPageSettings reportPageSettings = this.reportViewer1.LocalReport.GetDefaultPageSettings();

            string deviceInfo =
            "<DeviceInfo>" +
            "  <OutputFormat>EMF</OutputFormat>" +
            "  <PageWidth>" + ((float)(reportPageSettings.PaperSize.Width / 100.0)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "in</PageWidth>" +
            "  <PageHeight>" + ((float)(reportPageSettings.PaperSize.Height / 100.0)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "in</PageHeight>" +
            "  <MarginTop>" + ((float)(reportPageSettings.Margins.Top / 100.0)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "in</MarginTop>" +
            "  <MarginLeft>" + ((float)(reportPageSettings.Margins.Left / 100.0)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "in</MarginLeft>" +
            "  <MarginRight>" + ((float)(reportPageSettings.Margins.Right / 100.0)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "in</MarginRight>" +
            "  <MarginBottom>" + ((float)(reportPageSettings.Margins.Bottom / 100.0)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "in</MarginBottom>" +
            "</DeviceInfo>";

			// A new list for each export keeps pages from an earlier print out of this one.
			m_streams = new List<Stream>();

			Warning[] warnings;
			// The "Image" renderer with EMF output calls CreateStream for each page; the warnings
			// it returns are not used.
			report.Render("Image", deviceInfo, CreateStream, out warnings);

			// Rendering leaves each stream at its end, and Metafile must read from the start.
			foreach (Stream stream in m_streams)
				stream.Position = 0;
		}

		// Method Prints a Report to a Printer
		private void Print(PrinterSettings ps)
		{
			// Nothing was rendered, so nothing is sent to a printer and no message is shown.
			if (m_streams == null || m_streams.Count == 0)
				return;

			PrintDocument printDoc = new PrintDocument();
			// Only the printer name is taken from the given settings; the new PrintDocument keeps
			// its own defaults for everything else.
			printDoc.PrinterSettings.PrinterName = ps.PrinterName;
			// IsValid is false when no installed printer has that name.
			if (!printDoc.PrinterSettings.IsValid)
			{
				String msg = String.Format("Can't find printer \"{0}\".", ps.PrinterName);
				System.Windows.Forms.MessageBox.Show(msg, "Print Error");
				return;
			}

			printDoc.PrintPage += new PrintPageEventHandler(PrintPage);
			try
			{
				// Print raises PrintPage repeatedly until a handler sets HasMorePages to false.
				printDoc.Print();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				System.Windows.Forms.MessageBox.Show("Could not print the document. See the error log: " + ((DefaultTraceListener)Trace.Listeners[0]).LogFileName);
			}
		} 

		// Method Handles PrintPage Events
		private void PrintPage(object sender, PrintPageEventArgs ev)
		{
			// Draws the current page's metafile scaled to the whole page bounds, then disposes it.
			Metafile pageImage = new Metafile(m_streams[m_currentPageIndex]);
			ev.Graphics.DrawImage(pageImage, ev.PageBounds);
			pageImage.Dispose();

			m_currentPageIndex++;
			// With three streams, the third call moves the index to 3 and HasMorePages becomes
			// false, ending the job.
			ev.HasMorePages = (m_currentPageIndex < m_streams.Count);
		}
	}
}
