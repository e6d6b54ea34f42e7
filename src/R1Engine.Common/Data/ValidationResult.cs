/*
 * Holds one validation message with an optional numeric code, the member it concerns and a
 * severity; the service layer and ServiceException collect these in lists.
 */
using TelnoVex.R1Engine.Common.Enums;

namespace TelnoVex.R1Engine.Common.Data
{
    public class ValidationResult
    {
        public int ErrorCode { get; set; }
        public string MemberName { get; set; }
        public string Message { get; set; }
        public ValidationLevelEnum ValidationLevel { get; set; }

        public ValidationResult()
        {
        }
        public ValidationResult(string message, string memberName = null, ValidationLevelEnum validationLevel = ValidationLevelEnum.Error)
        {
            this.Message = message;
            // A null member name is stored as an empty string, so these constructors never leave
            // it null; the parameterless constructor does leave it null.
            this.MemberName = memberName ?? "";
            this.ValidationLevel = validationLevel;
        }

        public ValidationResult(int errorCode, string message, string memberName = null, ValidationLevelEnum validationLevel = ValidationLevelEnum.Error)
        {
            this.ErrorCode = errorCode;
            this.Message = message;
            this.MemberName = memberName ?? "";
            this.ValidationLevel = validationLevel;
        }
    }
}
