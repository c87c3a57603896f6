/*
 * Renders one page of a PDF, read whole into memory, to PNG bytes at the given DPI and saves them
 * in the target folder.
 */
using System.IO;

namespace PDFView
{
    class PDFtoPNG
    {
        public static void Convert(string Pdf_Path, string New_Path, int Page = 1, int DPI = 300)
        {
            byte[] imgBytes = Freeware.Pdf2Png.Convert(File.ReadAllBytes(Pdf_Path), Page, DPI, null);
            // The output name reuses the PDF's base name, so an existing PNG of that name is
            // overwritten.
            string Filename = Path.GetFileNameWithoutExtension(Pdf_Path) + ".png";
            File.WriteAllBytes(Path.Combine(New_Path, Filename), imgBytes);
        }
    }
}
