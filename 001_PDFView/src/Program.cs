/*
 * Reads the PDF path, then an optional output folder, page and DPI by position, defaulting to
 * Desktop, page 1 and 300 DPI.
 */
using System;

namespace PDFView
{
    class PDFView
    {
        public static void Main(string[] args)
        {
            string Pdf_Path = args[0];

            string DesktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\";
            string New_Path = args.Length > 1 ? args[1] : DesktopPath;

            // Arguments are positional, so a page needs a folder before it; int.Parse throws on
            // non-numeric text.
            int Page = args.Length > 2 ? int.Parse(args[2]) : 1;
            int DPI = args.Length > 3 ? int.Parse(args[3]) : 300;

            PDFtoPNG.Convert(Pdf_Path, New_Path, Page, DPI);
        }
    }
}
