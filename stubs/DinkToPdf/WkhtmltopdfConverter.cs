// Stand-in for the DinkToPdf package's converter: it runs Debian's wkhtmltopdf, the engine that
// DinkToPdf wraps, with the HTML on its standard input and the PDF read from its standard output.
using DinkToPdf.Contracts;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace DinkToPdf
{
    public class WkhtmltopdfConverter : IConverter
    {
        public byte[] Convert(HtmlToPdfDocument document)
        {
            // Single throws unless Objects holds exactly one entry, whereas DinkToPdf renders
            // every object in Objects into one PDF.
            ObjectSettings page = document.Objects.Single();
            HeaderSettings header = page.HeaderSettings;

            // ColorMode.Color is wkhtmltopdf's own default and takes no switch.
            var arguments = new List<string>
            {
                "--quiet",
                "--page-size", document.GlobalSettings.PaperSize.ToString(),
                "--orientation", document.GlobalSettings.Orientation.ToString(),
                "--encoding", page.WebSettings.DefaultEncoding
            };
            if (header.FontSize != null)
                arguments.AddRange(new[] { "--header-font-size", header.FontSize.Value.ToString(CultureInfo.InvariantCulture) });
            if (header.Right != null)
                arguments.AddRange(new[] { "--header-right", header.Right });
            if (header.Line)
                arguments.Add("--header-line");
            if (header.Spacing != null)
                arguments.AddRange(new[] { "--header-spacing", header.Spacing.Value.ToString(CultureInfo.InvariantCulture) });
            arguments.AddRange(new[] { "-", "-" });

            var startInfo = new ProcessStartInfo("wkhtmltopdf")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            arguments.ForEach(startInfo.ArgumentList.Add);

            using (Process process = Process.Start(startInfo))
            using (var pdf = new MemoryStream())
            {
                var reading = process.StandardOutput.BaseStream.CopyToAsync(pdf);
                var errors = process.StandardError.ReadToEndAsync();

                byte[] html = Encoding.GetEncoding(page.WebSettings.DefaultEncoding).GetBytes(page.HtmlContent ?? "");
                process.StandardInput.BaseStream.Write(html, 0, html.Length);
                process.StandardInput.Close();

                reading.Wait();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("wkhtmltopdf: " + errors.Result);

                return pdf.ToArray();
            }
        }
    }
}
