using System.IO;

namespace Lorvator.Flash.ExternalInterface
{
    /// <summary>
    /// The program's temporary folders; both exist once a FlashPath is made.
    /// </summary>
    public class FlashPath
    {
        public FlashPath()
        {
            Directory.CreateDirectory(RootLorvatorTempFlashScreenshots);
        }

        /// <summary>
        /// &lt;system temp&gt;/Lorvator.
        /// </summary>
        public string RootLorvatorTemp
        {
            get { return Path.Combine(Path.GetTempPath(), "Lorvator"); }
        }

        public string RootLorvatorTempFlashScreenshots
        {
            get { return Path.Combine(RootLorvatorTemp, "FlashScreenshots"); }
        }
    }
}
