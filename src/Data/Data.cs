using System.IO;

namespace Lorvator.Data
{
    /// <summary>
    /// Where the program's files are.
    /// </summary>
    public static class Data
    {
        /// <summary>
        /// The folder of the program's assembly.
        /// </summary>
        public static string AssemblyDirectory
        {
            get { return Path.GetDirectoryName(typeof(Data).Assembly.Location); }
        }
    }
}
