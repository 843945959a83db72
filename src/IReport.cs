/*
 * Defines a contract for report generators, each writing a report for a participant list to a
 * named file and taking a participant ID and two point values beforehand, plus an enum naming the
 * available report kinds.
 */
using System;
using Lorvator.Data;

namespace Lorvator.Reporting
{
    public interface IReport
    {
        void GenerateReport(ParticipantList participants, String fileName);
        /// <summary>
        /// The three properties are set-only, so callers can supply these values but cannot read
        /// them back through this interface.
        /// </summary>
        String ParticipantID{ set; }
        int ParticipationPoints { set; }
        int GlobalPoints { set;}
    }

    /// <summary>
    /// Values are numbered implicitly from zero in declaration order, for example None is 0, Export
    /// is 1 and PDFAnswerReport is 18, so inserting a member shifts every later number.
    /// </summary>
    public enum Reports
    {
        None,
        Export,
        ExcelPrePostReport,
        LorvatorAnswerReport,
        LorvatorAttendanceReport,
        LorvatorStandardsMasteryReport,
        LorvatorScoreReport,
        LorvatorDistributionReport,
        LorvatorQuestionStandardsReport,
        LorvatorSummaryReport,
        LorvatorParticipantComparisonReport,
        LorvatorParticipantReport,
        LorvatorParticipantGroupReport,
         //Added for FlashReports

        LorvatorStudentStandardsReport,
        LorvatorStudentQuestionSummaryReport,
        LorvatorPresentationAnswerReport,
        FlashQuestionSummaryAnswer,
        FlashQuestionSummaryNoAnswer,
        PDFAnswerReport,

        /*Add new custom reports above this line so that existing installed reports do not get messed up*/
    }

}
