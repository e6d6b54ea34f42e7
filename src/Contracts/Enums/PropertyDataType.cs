/*
 * Lists column data types with fixed values from 0 to 5; INT is the default.
 */
namespace TelnoVex.R1Engine.Common.Enums
{
    public enum PropertyDataType
    {
        INT = 0,
        Double = 1,
        VarChar = 2,
        VarCharMAX = 3,
        Bool = 4,
        Datetime = 5
    }
}
