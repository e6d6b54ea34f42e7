/*
 * Covers the utilities: HTML-to-PDF conversion through WkhtmltopdfConverter, the string case
 * helpers, and how ValidationResponse and ServiceException collect messages through the shared
 * IValidationResponse interface.
 */
using DinkToPdf;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelnoVex.R1Engine.Common.Contracts.Responses;
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Common.Enums;
using TelnoVex.R1Engine.Common.Exceptions;
using TelnoVex.R1Engine.Common.Utils;
using Xunit;

namespace TelnoVex.R1Engine.Common.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void ConvertToPdfBytes_GivesAPdf()
        {
            byte[] pdf = new WkhtmltopdfConverter().ConvertToPdfBytes("<h1>Articoli</h1><p>Qualità</p>");

            // Only the leading "%PDF" marker of the output is checked, not its content.
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
        }

        [Fact]
        public void StringExtension_CamelPascalAndSplit()
        {
            Assert.Equal("dataIns", "DataIns".ToCamelCase());
            Assert.Equal("DataIns", "dataIns".ToPascalCase());
            // A one-character string is upper-cased.
            Assert.Equal("x", "x".ToPascalCase());
            Assert.Equal("Data Ins Utente", "DataInsUtente".SplitOnCapitalLetters());
        }

        [Fact]
        public void ValidationResponseAndServiceException_CollectTheMessages()
        {
            // Both ValidationResponse constructors and a ServiceException go through the same
            // calls and must give identical results.
            foreach (IValidationResponse response in new IValidationResponse[] { new ValidationResponse(), new ValidationResponse(new ValidationResult[0]), new ServiceException() })
            {
                // The three AddMessage overloads take text with a member name, a ValidationResult,
                // and a list. The expected levels show that the text overload defaults to Error.
                response.AddMessage("Codice obbligatorio", memberName: "Codice");
                response.AddMessage(new ValidationResult("Qty bassa", "Qty", ValidationLevelEnum.Warn));
                response.AddMessage(new List<ValidationResult> { new ValidationResult(7, "Nota", validationLevel: ValidationLevelEnum.Info) });

                Assert.Equal(new[] { "Codice obbligatorio", "Qty bassa", "Nota" }, response.ValidationResults.Select(r => r.Message));
                Assert.Equal(new[] { ValidationLevelEnum.Error, ValidationLevelEnum.Warn, ValidationLevelEnum.Info }, response.ValidationResults.Select(r => r.ValidationLevel));
            }
        }
    }
}
