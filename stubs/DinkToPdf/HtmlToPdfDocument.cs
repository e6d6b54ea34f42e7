// Stand-in for the DinkToPdf package, which no package registry here serves: only the members
// that PdfHelper uses. WkhtmltopdfConverter does the real work with Debian's wkhtmltopdf.
using System.Collections.Generic;

namespace DinkToPdf
{
    public enum ColorMode
    {
        Color
    }

    public enum Orientation
    {
        Portrait
    }

    /// <summary>
    /// DinkToPdf's PaperKind lists many paper sizes, but this stub has only A4, just as Orientation
    /// lacks Landscape and ColorMode lacks Grayscale.
    /// </summary>
    public enum PaperKind
    {
        A4
    }

    public class HtmlToPdfDocument
    {
        public GlobalSettings GlobalSettings { get; } = new GlobalSettings();
        public List<ObjectSettings> Objects { get; } = new List<ObjectSettings>();
    }

    public class GlobalSettings
    {
        public ColorMode ColorMode { get; set; }
        public Orientation Orientation { get; set; }
        public PaperKind PaperSize { get; set; }
    }

    public class ObjectSettings
    {
        public bool PagesCount { get; set; }
        public string HtmlContent { get; set; }
        public WebSettings WebSettings { get; } = new WebSettings();
        public HeaderSettings HeaderSettings { get; } = new HeaderSettings();
    }

    public class WebSettings
    {
        public string DefaultEncoding { get; set; } = "utf-8";
    }

    public class HeaderSettings
    {
        public int? FontSize { get; set; }
        public string Right { get; set; }
        public bool Line { get; set; }
        public double? Spacing { get; set; }
    }
}
