/*
 * Carries a list of ValidationResult items back to a caller without throwing an exception. Every
 * constructor stores a List, which the AddMessage overloads depend on when they cast
 * ValidationResults back to List to append.
 */
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Common.Enums;
using System.Collections.Generic;
using System.Linq;

namespace TelnoVex.R1Engine.Common.Contracts.Responses
{
    public class ValidationResponse : IValidationResponse
    {
        public IEnumerable<ValidationResult> ValidationResults { get; private set; }

        public ValidationResponse()
        {
            ValidationResults = new List<ValidationResult>();
        }

        public ValidationResponse(IEnumerable<ValidationResult> validationResult)
        {
            // ToList copies the incoming sequence, so later additions do not touch the caller's
            // collection, and a null argument yields an empty list.
            this.ValidationResults = validationResult?.ToList() ?? new List<ValidationResult>();
        }

        public ValidationResponse(string message, ValidationLevelEnum validationLevel = ValidationLevelEnum.Error, string memberName = null)
        {
            ValidationResults = new List<ValidationResult>()
            {
                new ValidationResult(message, memberName, validationLevel)
            };
        }

        /// <summary>
        /// Error is the default level here, and the level comes before the member name, unlike in
        /// ValidationResult.
        /// </summary>
        public void AddMessage(string message, ValidationLevelEnum validationLevel = ValidationLevelEnum.Error, string memberName = null)
        {
            (ValidationResults as List<ValidationResult>).Add(new ValidationResult(message, memberName, validationLevel));
        }

        public void AddMessage(ValidationResult validationResult)
        {
            (ValidationResults as List<ValidationResult>).Add(validationResult);
        }

        public void AddMessage(List<ValidationResult> validationResults)
        {
            (ValidationResults as List<ValidationResult>).AddRange(validationResults);
        }
    }
}
