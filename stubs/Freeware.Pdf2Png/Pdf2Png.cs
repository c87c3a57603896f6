// Stand-in for the Freeware.Pdf2Png library, which NuGet here does not serve: only the member that
// PDFView calls, handing the rendering on to the served package PDFtoImage.
using System.IO;
using PDFtoImage;

namespace Freeware
{
    public static class Pdf2Png
    {
        /// <summary>
        /// Renders one page (1 = the first) of a PDF at the given DPI and returns it as PNG bytes.
        /// </summary>
        public static byte[] Convert(byte[] pdf, int page, int dpi, string password)
        {
            using (MemoryStream png = new MemoryStream())
            {
                Conversion.SavePng(png, pdf, page - 1, password, new RenderOptions { Dpi = dpi });
                return png.ToArray();
            }
        }
    }
}
