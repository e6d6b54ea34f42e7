/*
 * Exception that carries a list of ValidationResult items, so a failed save can report every
 * problem at once; BaseService.SaveAsync throws it with the results of ValidateAsync. Every
 * constructor chains to the parameterless one, which creates the backing List, and each AddMessage
 * overload relies on that by casting ValidationResults back to List to append.
 */
using TelnoVex.R1Engine.Common.Contracts.Responses;
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Common.Enums;
using System;
using System.Collections.Generic;

namespace TelnoVex.R1Engine.Common.Exceptions
{
    public class ServiceException : Exception, IValidationResponse
    {
        public IEnumerable<ValidationResult> ValidationResults { get; private set; }

        public ServiceException() : base()
        {
            this.ValidationResults = new List<ValidationResult>();
        }

        public ServiceException(ValidationResult error) : this()
        {
            (ValidationResults as List<ValidationResult>).Add(error);
        }

        /// <summary>
        /// AddRange copies the items into this exception's own list; a null sequence makes
        /// List.AddRange throw ArgumentNullException.
        /// </summary>
        public ServiceException(IEnumerable<ValidationResult> errors) : this()
        {
            (ValidationResults as List<ValidationResult>).AddRange(errors);
        }

        /// <summary>
        /// Unlike the ValidationResult constructor, the level comes before the member name here.
        /// </summary>
        public void AddMessage(string message, ValidationLevelEnum validationLevel, string memberName = null)
        {
            (ValidationResults as List<ValidationResult>).Add(new ValidationResult(message, memberName, validationLevel));
        }

        public void AddMessage(int errorCode, string message, ValidationLevelEnum validationLevel, string memberName = null)
        {
            (ValidationResults as List<ValidationResult>).Add(new ValidationResult(errorCode, message, memberName, validationLevel));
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
