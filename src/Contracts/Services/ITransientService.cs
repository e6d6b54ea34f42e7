namespace TelnoVex.R1Engine.Common.Service
{
    /// <summary>
    /// A generic interface with no members, so implementing it needs no code.
    /// </summary>
    public interface ITransientService<TEntity>
    {
    }
}
