/*
 * Two mandatory kinds starting at 1, so a default of 0 is neither.
 */
namespace TelnoVex.R1Engine.Common.Enums
{
    public enum MandatoryTypeEnum
    {
        Customizable = 1,
        Strict = 2
    }
}
