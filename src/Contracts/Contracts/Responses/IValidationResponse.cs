/*
 * Defines a response that collects validation results, added as one message, one result or a list
 * at a time. A message added without a level counts as Error, not the enum's default Info.
 */
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Common.Enums;
using System.Collections.Generic;

namespace TelnoVex.R1Engine.Common.Contracts.Responses
{
    public interface IValidationResponse
    {
        IEnumerable<ValidationResult> ValidationResults { get; }

        void AddMessage(string message, ValidationLevelEnum validationLevel = ValidationLevelEnum.Error, string memberName = null);
        void AddMessage(ValidationResult validationResult);
        void AddMessage(List<ValidationResult> validationResults);
    }
}
