namespace TelnoVex.R1Engine.Enums
{
    /// <summary>
    /// Two-value enum: Any is 0 and the default, ReadOnly is 1.
    /// </summary>
    public enum PropertyDataValidation
    {
        Any,
        ReadOnly
    }
}
