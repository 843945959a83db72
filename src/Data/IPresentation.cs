using System.Collections.Generic;

namespace Lorvator.Data
{
    /// <summary>
    /// A live presentation, implemented by the program that runs it.
    /// </summary>
    public interface IPresentation
    {
        string ActivityName { get; }

        /// <summary>
        /// The presentation's questions, spontaneous ones flagged with IsSpontaneousQuestion.
        /// </summary>
        List<Question> Questions { get; }

        /// <summary>
        /// The participants with their answers so far.
        /// </summary>
        List<Participant> Participants { get; }
    }
}
