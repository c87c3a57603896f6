/*
 * Builds a minimal two-page PDF in memory. Checks that PDFView.PDFView.Main, given the PDF, an
 * output folder, a page number and a DPI, writes that page as a PNG named after the PDF.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

public class PDFViewTests
{
    // A two-page PDF: page 1 is 200 x 100 points, page 2 is 100 x 200 points.
    static byte[] TwoPagePdf()
    {
        string[] objects =
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R 4 0 R] /Count 2 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 100] >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 100 200] >>",
        };
        var pdf = new StringBuilder("%PDF-1.4\n");
        var xref = new StringBuilder("xref\n0 5\n0000000000 65535 f \n");
        for (int i = 0; i < objects.Length; i++)
        {
            // Each xref entry records the byte offset where its object starts, which is the
            // builder's length just before the append; ASCII keeps characters and bytes equal.
            xref.AppendFormat("{0:D10} 00000 n \n", pdf.Length);
            pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
        }
        int start = pdf.Length;
        pdf.Append(xref).AppendFormat("trailer\n<< /Size 5 /Root 1 0 R >>\nstartxref\n{0}\n%%EOF\n", start);
        return Encoding.ASCII.GetBytes(pdf.ToString());
    }

    [Fact]
    public void WritesTheGivenPageAtTheGivenDpiUnderThePdfName()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        string pdfPath = Path.Combine(folder, "two.pdf");
        File.WriteAllBytes(pdfPath, TwoPagePdf());

        PDFView.PDFView.Main(new[] { pdfPath, folder, "2", "144" });

        // Page 2 is 100 × 200 points; at 144 DPI one point (1/72 inch) becomes 2 pixels, which
        // gives the 200 × 400 asserted below.
        byte[] png = File.ReadAllBytes(Path.Combine(folder, "two.png"));
        // The IHDR chunk holds width and height, big-endian, at bytes 16 and 20.
        Assert.Equal(200, (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]);
        Assert.Equal(400, (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23]);
        Directory.Delete(folder, true);
    }
}
