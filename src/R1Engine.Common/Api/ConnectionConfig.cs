/*
 * Provides connection strings from LinkedDatabase records fetched through ILinkedDatabaseService
 * rather than from configuration. At construction it reads the MicroserviceKey setting, parses it
 * into a MicroserviceEnum, blocks on the fetch for that microservice and keys each record by
 * CompanyName in Companies. GetConnString builds a string from a company's cached record, while
 * GetEngineConnString fetches the R1Engine records afresh on every call.
 */
using Microsoft.Extensions.Configuration;
using TelnoVex.R1Engine.Common.Repository;
using TelnoVex.R1Engine.Common.Repository.Configuration;
using TelnoVex.R1Engine.Common.Service;
using TelnoVex.R1Engine.Enums;
using System.Collections.Generic;
using System.Linq;

namespace TelnoVex.R1Engine.Common.Api
{
    public class ConnectionConfig : IConnectionConfig
    {
        #region Declarations
        private ILinkedDatabaseService linkedService;
        private IConfiguration configuration;

        #endregion

        #region properties
        public Dictionary<string, LinkedDatabase> Companies
        {
            get; set;
        }

        #endregion

        #region ctor
        public ConnectionConfig(ILinkedDatabaseService linkedService, IConfiguration configuration)
        {
            this.linkedService = linkedService;
            this.configuration = configuration;

            if (Companies == null)
            {
                this.InitDictionary();
            }
        }
        #endregion

        #region public methods
        public string GetConnString(string companyKey)
        {
            string strResponse = null;

            if (companyKey != null)
            {
                // Indexer lookup: a key not loaded into Companies throws KeyNotFoundException.
                strResponse = BuildConnString(Companies[companyKey]);
            }
            else
            {
                // A null key falls back to the first loaded company in enumeration order; with no
                // companies loaded, FirstOrDefault yields null and the indexer throws.
                strResponse = BuildConnString(Companies[this.Companies.Keys.FirstOrDefault()]);
            }
            return strResponse;
        }

        #endregion


        #region Private Methods
        private void InitDictionary()
        {
            // Enum.Parse throws if MicroserviceKey is missing or names no MicroserviceEnum member;
            // .Result waits synchronously for the fetch to finish.
            List<LinkedDatabase> linkedDatabases = this.linkedService.FetchConnectionsAsync(
                (MicroserviceEnum)System.Enum.Parse(typeof(MicroserviceEnum), this.configuration["MicroserviceKey"].ToString()))
                .Result;
            Companies = new Dictionary<string, LinkedDatabase>();
            foreach (LinkedDatabase linkedDatabase in linkedDatabases)
            {
                // Add throws on a duplicate CompanyName, so each company must appear only once for
                // this microservice.
                Companies.Add(linkedDatabase.CompanyName, linkedDatabase);
            }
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
            // Only the driver text SQLServer is handled; any other value leaves the result null.
            switch (param.Driver)
            {
                case "SQLServer":
                    connection_string = "Server=" + param.ServerName + "; Database=" + param.Dbname +
                        "; User=" + param.SrvUsr + "; Password=" + param.SrvPsw + "" +
                        "; MultipleActiveResultSets = true";
                    break;
            }
            return connection_string;
        }

        public bool CompanyRefreshingNeeded(string companyKey)
        {
            return false;
        }

        public string GetEngineConnString()
        {
            List<LinkedDatabase> linkedDatabases = this.linkedService.FetchConnectionsAsync(
                MicroserviceEnum.R1Engine)
                .Result;

            // Uses the first R1Engine record; with none, FirstOrDefault passes null and reading
            // param.Driver throws.
            return this.BuildConnString(linkedDatabases.FirstOrDefault());
        }
        #endregion



    }
}
