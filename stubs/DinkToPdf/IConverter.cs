// Stand-in for the DinkToPdf package: the converter's contract, as PdfHelper calls it.
namespace DinkToPdf.Contracts
{
    public interface IConverter
    {
        byte[] Convert(HtmlToPdfDocument document);
    }
}
