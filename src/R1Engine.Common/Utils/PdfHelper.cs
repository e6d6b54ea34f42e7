/*
 * Extension method that renders an HTML string to a PDF byte array through a DinkToPdf converter,
 * using colour, portrait A4 pages.
 */
using DinkToPdf;
using System;
using System.Text;
using DinkToPdf.Contracts;

namespace TelnoVex.R1Engine.Common.Utils
{
    public static class PdfHelper
    {
        public static byte[] ConvertToPdfBytes(this IConverter converter, string html)
        {
            HtmlToPdfDocument document = new HtmlToPdfDocument()
            {
                GlobalSettings = {
                        ColorMode = ColorMode.Color,
                        Orientation = DinkToPdf.Orientation.Portrait,
                        PaperSize = PaperKind.A4
                    },
                Objects = {
                        new ObjectSettings() {
                            // PagesCount lets the header's [page] and [toPage] placeholders be
                            // filled with the current page number and the total page count.
                            PagesCount = true,
                            HtmlContent = html,
                            WebSettings = { DefaultEncoding = "utf-8" },
                            HeaderSettings = { FontSize = 9, Right = "Pagina [page] di [toPage]", Line = true, Spacing = 2.812 }
                        }
                    }
            };

            // The converter does the rendering; this method only builds the document settings and
            // returns the converter's output.
            return converter.Convert(document);
        }
    }
}
