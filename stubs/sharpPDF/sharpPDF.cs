// Stand-in for the sharpPDF library, which no registry serves: only the members that
// StripViewer.pdfIT calls, handing the real PDF writing on to PDFsharp.
using System.Collections.Generic;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace sharpPDF
{
    public class pdfDocument
    {
        private readonly PdfDocument document = new PdfDocument();
        private readonly Dictionary<string, pdfImageReference> images = new Dictionary<string, pdfImageReference>();

        public pdfDocument(string title, string author)
        {
            document.Info.Title = title;
            document.Info.Author = author;
        }

        public pdfPage addPage()
        {
            return new pdfPage(document.AddPage());
        }

        public void addImageReference(string imagePath, string name)
        {
            images[name] = new pdfImageReference(XImage.FromFile(imagePath));
        }

        public pdfImageReference getImageReference(string name)
        {
            return images[name];
        }

        public void createPDF(string outputPath)
        {
            document.Save(outputPath);
        }
    }

    public class pdfPage
    {
        private readonly PdfPage page;

        internal pdfPage(PdfPage page)
        {
            this.page = page;
        }

        public void addImage(pdfImageReference image, int x, int y, int height, int width)
        {
            using (XGraphics graphics = XGraphics.FromPdfPage(page))
            {
                graphics.DrawImage(image.Image, x, y, width, height);
            }
        }
    }

    public class pdfImageReference
    {
        internal readonly XImage Image;

        internal pdfImageReference(XImage image)
        {
            Image = image;
        }
    }
}
