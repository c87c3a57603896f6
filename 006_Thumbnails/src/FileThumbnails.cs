/*
 * Saves the Windows Shell extra-large thumbnail of the file named by the first argument as a PNG,
 * in the second argument's folder or on the desktop.
 */
using System;
using Microsoft.WindowsAPICodePack.Shell;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
namespace Thumbnails
{
    class FileThumbnails
    {
        public static void Main(string[] args)
        {
            string InputPath = args[0];
            string filename=Path.GetFileNameWithoutExtension(InputPath);
            // The folder argument is joined by plain concatenation, so it needs a trailing
            // separator: "C:\out\" and "report.txt" give "C:\out\report.png".
            string OutputPath = args.Length > 1 ? args[1]+filename+".png" : Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\" + filename + ".png";
            var shellFile = ShellFile.FromFilePath(InputPath);
            var thumbnail = shellFile.Thumbnail.ExtraLargeBitmap;
            thumbnail.MakeTransparent(Color.FromArgb(0, Color.Black));
            thumbnail.Save(OutputPath, ImageFormat.Png);
            thumbnail.Dispose();
        }
    }
}
