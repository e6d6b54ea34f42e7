/*
 * Severity levels, ascending from Info at 0 to Error at 2.
 */
namespace TelnoVex.R1Engine.Common.Enums
{
    public enum ValidationLevelEnum
    {
        Info,
        Warn,
        Error,
    }
}
