/*
 * Defines per-request application settings: company key, isolation level text, language, user name
 * and id, and custom assembly path, plus settable lists of custom fields and tables. AppConfig in
 * the web layer reads most of these from the HTTP request and from configuration.
 */
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Common.Enums;
using System.Collections.Generic;

namespace TelnoVex.R1Engine.Common.Repository.Configuration
{
    public interface IAppConfig
    {
        List<UserFieldSpecification> CustomFields { get; set; }
        List<UserTableSpecification> CustomTables { get; set; }
        string ReadCompanyKey();
        string IsolationLevel();
        LanguagesEnum ReadLanguageCode();
        string ReadUserName();
        string ReadUserId();
        string GetCustomDll();
    }
}
