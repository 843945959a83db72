namespace Lorvator.Languages
{
    /// <summary>
    /// A form or control that sets its texts in the interface language.
    /// </summary>
    public interface ILocalizable
    {
        /// <summary>
        /// Sets the texts of the form or control from <see cref="ReadCsv.SharedLocalizer"/>.
        /// </summary>
        void Localize();
    }
}
