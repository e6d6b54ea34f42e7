/*
 * Provides connection strings straight from application configuration: the engine string under the
 * R1ENGINE name and each company's string under its company key. The Companies dictionary is
 * created empty and never filled, so Refresh only replaces it with a new empty one.
 * BuildConnString assembles a SQL Server string from a LinkedDatabase record only when the driver
 * text is exactly {SQL Server}.
 */
using Microsoft.Extensions.Configuration;
using TelnoVex.R1Engine.Common.Repository;
using TelnoVex.R1Engine.Common.Repository.Configuration;
using System.Collections.Generic;

namespace TelnoVex.R1Engine.Common.Api
{
    public class ConnectionAppSettingsConfig : IConnectionConfig
    {
        #region Declarations
        private IConfiguration configuration;

        #endregion

        #region properties
        public Dictionary<string, LinkedDatabase> Companies
        {
            get; set;
        }

        #endregion

        #region ctor
        public ConnectionAppSettingsConfig(IConfiguration configuration)
        {
            this.configuration = configuration;
            if (Companies == null)
            {
                this.InitDictionary();
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Uses the company key directly as the connection string name; a key with no entry in the
        /// connection strings section gives null.
        /// </summary>
        public string GetConnString(string companyKey)
        {
            return this.configuration.GetConnectionString(companyKey);
        }

        #endregion


        #region Private Methods
        private void InitDictionary()
        {
            Companies = new Dictionary<string, LinkedDatabase>();
        }

        #endregion

        #region Public Methods
        public void Refresh()
        {
            this.InitDictionary();
        }

        public string BuildConnString(LinkedDatabase param)
        {
            string connection_string = null;
            // Any other driver value, including the SQLServer spelling that ConnectionConfig
            // matches, falls through and returns null.
            switch (param.Driver)
            {
                case "{SQL Server}":
                    connection_string = "Server=" + param.ServerName + "; Database=" + param.Dbname +
                        "; User=" + param.SrvUsr + "; Password=" + param.SrvPsw + "" + "; MultipleActiveResultSets = true";
                    break;
            }
            return connection_string;
        }

        public bool CompanyRefreshingNeeded(string companyKey)
        {
            // Always false, so callers never see a company as needing a refresh.
            return false;
        }

        public string GetEngineConnString()
        {
            return this.configuration.GetConnectionString("R1ENGINE");
        }
        #endregion



    }
}
