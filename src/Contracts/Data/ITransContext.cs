/*
 * Defines explicit transaction control: Begin, optionally with an isolation level, then Commit or
 * Rollback.
 */
namespace TelnoVex.R1Engine.Common.Data
{
    public interface ITransContext
    {
        void Begin();
        void Begin(System.Data.IsolationLevel isolation);
        void Commit();
        void Rollback();
    }
}
