namespace TelnoVex.R1Engine.Enums
{
    /// <summary>
    /// An enum with no named members, so its default is an unnamed zero.
    /// </summary>
    public enum TipoFiltroArticoloEnum
    {
    }
}
