/*
 * Defines how connection strings are obtained: one for the engine, one per company key, one built
 * from a LinkedDatabase record, plus a refresh hook.
 */
namespace TelnoVex.R1Engine.Common.Repository.Configuration
{
    public interface IConnectionConfig
    {
        string GetEngineConnString();
        string GetConnString(string companyKey);
        string BuildConnString(LinkedDatabase param);
        void Refresh();
        bool CompanyRefreshingNeeded(string companyKey);
    }
}
