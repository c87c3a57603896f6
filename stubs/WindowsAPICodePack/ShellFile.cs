// Stand-in for the Windows shell of WindowsAPICodePack, which NuGet here does not serve and these
// machines lack: only the members FileThumbnails calls. A file that System.Drawing opens as an image
// gives that image scaled to fit the extra-large size; any other file gives a blank bitmap of that
// size in place of the shell's icon.
using System;
using System.Drawing;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellFile
    {
        public static ShellFile FromFilePath(string path)
        {
            return new ShellFile { Thumbnail = new ShellThumbnail(path) };
        }

        public ShellThumbnail Thumbnail { get; private set; }
    }

    public class ShellThumbnail
    {
        private const int EXTRA_LARGE_SIZE = 256;
        private readonly string _path;

        internal ShellThumbnail(string path)
        {
            _path = path;
        }

        /// <summary>
        /// A new bitmap, fitting 256 x 256 with the aspect ratio kept; the caller disposes it.
        /// </summary>
        public Bitmap ExtraLargeBitmap
        {
            get
            {
                Image image;
                try
                {
                    image = Image.FromFile(_path);
                }
                catch (OutOfMemoryException)
                {
                    // System.Drawing's answer for a file that is no image.
                    return new Bitmap(EXTRA_LARGE_SIZE, EXTRA_LARGE_SIZE);
                }
                using (image)
                {
                    double scale = Math.Min((double)EXTRA_LARGE_SIZE / image.Width, (double)EXTRA_LARGE_SIZE / image.Height);
                    return new Bitmap(image, Math.Max(1, (int)Math.Round(image.Width * scale)), Math.Max(1, (int)Math.Round(image.Height * scale)));
                }
            }
        }
    }
}
