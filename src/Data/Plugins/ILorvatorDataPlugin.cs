namespace Lorvator.Data.Plugins
{
    /// <summary>
    /// A data plugin, handed in by its author as a dll in the Plugins folder beside the program.
    /// </summary>
    public interface ILorvatorDataPlugin
    {
        bool CanExport { get; }

        /// <summary>
        /// The name shown in the Export To list.
        /// </summary>
        string Text { get; }

        void Export(ParticipantList participantList);
    }
}
