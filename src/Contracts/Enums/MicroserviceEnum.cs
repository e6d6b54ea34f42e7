/*
 * A one-value enum whose only member, R1Engine, is 0.
 */
namespace TelnoVex.R1Engine.Enums
{
    public enum MicroserviceEnum
    {
        R1Engine
    }
}
