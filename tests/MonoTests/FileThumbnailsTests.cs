/*
 * Checks that FileThumbnails.Main, given a picture file and an output folder, writes a PNG with
 * the same base name, scaled to fit 256 pixels with its aspect ratio kept.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

public class FileThumbnailsTests
{
    [Fact]
    public void SavesAPictureAsAPngThatFits256WithItsAspectRatio()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(folder);
        using (var picture = new Bitmap(300, 100))
        {
            using (Graphics graphics = Graphics.FromImage(picture))
            {
                graphics.Clear(Color.Red);
            }
            picture.Save(folder + "picture.bmp", ImageFormat.Bmp);
        }

        Thumbnails.FileThumbnails.Main(new[] { folder + "picture.bmp", folder });

        using (var thumbnail = new Bitmap(folder + "picture.png"))
        {
            // A 300 × 100 picture scales by 256/300, so its height is 100 × 0.853 = 85.3, which
            // rounds to 85.
            Assert.Equal(new Size(256, 85), thumbnail.Size);
            Assert.Equal(Color.Red.ToArgb(), thumbnail.GetPixel(128, 42).ToArgb());
        }
        Directory.Delete(folder, true);
    }
}
