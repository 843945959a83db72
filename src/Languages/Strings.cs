/*
 * Groups the numeric IDs of interface texts into six nested enums by kind: labels, actions, report
 * names and tooltips, options, file types and errors.
 */
namespace Lorvator.Languages
{
    /// <summary>
    /// Named string IDs. Each member's value is its ID in Languages/&lt;language&gt;.csv; read a text
    /// with <c>ReadCsv.SharedLocalizer[Strings.Label.Generate]</c>.
    /// </summary>
    public static class Strings
    {
        public enum Label
        {
            /// <summary>
            /// Generate is the one member outside the run 600 to 627, and no value appears twice
            /// across the six enums, so each ID picks one text.
            /// </summary>
            Generate = 115,
            ReportGeneratorForm = 600,
            GenerateReportUsingFile = 601,
            UseParticipant = 602,
            Options = 603,
            Points = 604,
            Error = 605,
        }

        public enum Action
        {
            Done = 606,
            ExportFile = 607,
            ExportTo = 608,
        }

        public enum Reporting
        {
            Reports = 609,
            LorvatorAnswerReport = 610,
            LorvatorDistributionReport = 611,
            GlobalScoreReport = 612,
            GroupListReport = 613,
            ParticipantListReport = 614,
            AttendanceReportToolTip = 615,
            ParticipantComparisonReport = 616,
            StandardsReport = 617,
            StandardsMasteryReportToolTip = 618,
            ParticipantQuestionSummaryReportToolTip = 619,
            ParticipantStandardsReportToolTip = 620,
            LorvatorQuestionSummaryReport = 621,
            FlashAnswerReport = 622,
            FlashQuestionSummaryAnswer = 623,
            FlashQuestionSummaryNoAnswer = 624,
        }

        public enum Options
        {
            ScorePointOverrideToolTip = 625,
        }

        public enum FileTypes
        {
            ResultFiles = 626,
        }

        public enum Error
        {
            /// <summary>
            /// The runs follow each other without gaps in declaration order, so 627 here is the
            /// highest ID used.
            /// </summary>
            PleaseSelectValidResultsFile = 627,
        }
    }
}
