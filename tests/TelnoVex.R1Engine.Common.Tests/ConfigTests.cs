/*
 * Exercises the configuration classes built over the linked-data services. ConnectionConfig turns
 * LinkedDatabase rows into connection strings, and ConnectionAppSettingsConfig reads them from the
 * ConnectionStrings section. MessageConfig looks up text by id and language, and
 * MicroserviceConfig returns info per microservice. The data comes from the in-memory repositories
 * in TestData.cs, so a test can add or clear rows after a config is built and see whether the
 * config reads them again.
 */
using TelnoVex.R1Engine.Common.Api;
using TelnoVex.R1Engine.Common.Enums;
using TelnoVex.R1Engine.Common.Repository;
using TelnoVex.R1Engine.Common.Service;
using TelnoVex.R1Engine.Enums;
using Xunit;

namespace TelnoVex.R1Engine.Common.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// Db fixes the driver, database and credentials and varies only company and server, so
        /// assertions can tell rows apart by the Server part alone.
        /// </summary>
        private static LinkedDatabase Db(string company, string server) =>
            new LinkedDatabase { CompanyName = company, ServerName = server, Dbname = "R1", Driver = "SQLServer", SrvUsr = "sa", SrvPsw = "pw" };

        [Fact]
        public void ConnectionConfig_ConnectionStringsOfTheLinkedDatabases()
        {
            var repository = new LinkedDatabaseMemoryRepository();
            repository.Rows.Add(Db("ACME", "srv1"));
            repository.Rows.Add(Db("BETA", "srv2"));
            var config = new ConnectionConfig(new LinkedDatabaseService(repository), TestData.Settings(("MicroserviceKey", "R1Engine")));

            // The expected text shows the mapping: ServerName goes to Server, Dbname to Database,
            // SrvUsr and SrvPsw to User and Password, with MultipleActiveResultSets appended.
            Assert.Equal("Server=srv2; Database=R1; User=sa; Password=pw; MultipleActiveResultSets = true", config.GetConnString("BETA"));
            // A null company key is expected to give the first row (srv1), and the engine
            // connection string resolves to that same row here.
            Assert.StartsWith("Server=srv1;", config.GetConnString(null));
            Assert.StartsWith("Server=srv1;", config.GetEngineConnString());

            // GAMMA is added after the config was built, and Refresh is expected to make it
            // available for lookup.
            repository.Rows.Add(Db("GAMMA", "srv3"));
            config.Refresh();
            Assert.StartsWith("Server=srv3;", config.GetConnString("GAMMA"));
        }

        [Fact]
        public void ConnectionAppSettingsConfig_ConnectionStringsOfTheSettings()
        {
            var config = new ConnectionAppSettingsConfig(TestData.Settings(
                ("ConnectionStrings:ACME", "Server=srv1"), ("ConnectionStrings:R1ENGINE", "Server=engine")));

            // Company keys are read under ConnectionStrings, while the engine string comes from
            // the R1ENGINE key.
            Assert.Equal("Server=srv1", config.GetConnString("ACME"));
            Assert.Equal("Server=engine", config.GetEngineConnString());
        }

        [Fact]
        public void BuildConnString_OnlyForTheDriverEachKnows()
        {
            // Each config builds a string only for its own driver. The app-settings config handles
            // "{SQL Server}" but gives null for the "SQLServer" driver that Db uses. The linked
            // config gives null for "{SQL Server}".
            var appSettings = new ConnectionAppSettingsConfig(TestData.Settings());
            var linked = new ConnectionConfig(new LinkedDatabaseService(new LinkedDatabaseMemoryRepository()), TestData.Settings(("MicroserviceKey", "R1Engine")));
            var sqlServer = new LinkedDatabase { ServerName = "srv", Dbname = "R1", Driver = "{SQL Server}", SrvUsr = "sa", SrvPsw = "pw" };

            Assert.Equal("Server=srv; Database=R1; User=sa; Password=pw; MultipleActiveResultSets = true", appSettings.BuildConnString(sqlServer));
            Assert.Null(linked.BuildConnString(sqlServer));
            Assert.Null(appSettings.BuildConnString(Db("ACME", "srv")));
        }

        [Fact]
        public void MessageConfig_MessageByIdAndLanguage_LoadedOnce()
        {
            var repository = new LinkedMessageMemoryRepository();
            // Id 1 has an Italian and an English text, while id 2 has only Italian.
            repository.Rows.Add(new LinkedMessage { MicroServizio = MicroserviceEnum.R1Engine, IdMessaggio = 1, Lingua = LanguagesEnum.Italiano, Messaggio = "Ciao" });
            repository.Rows.Add(new LinkedMessage { MicroServizio = MicroserviceEnum.R1Engine, IdMessaggio = 1, Lingua = LanguagesEnum.English, Messaggio = "Hello" });
            repository.Rows.Add(new LinkedMessage { MicroServizio = MicroserviceEnum.R1Engine, IdMessaggio = 2, Lingua = LanguagesEnum.Italiano, Messaggio = "Addio" });
            var config = new MessageConfig(new LinkedMessageService(repository), TestData.Settings(("MicroserviceKey", "R1Engine")));

            Assert.Equal("Hello", config.GetMessage(1, LanguagesEnum.English));
            // The rows are cleared after the first lookup, yet the next lookup still finds its
            // text, so the messages are read once and kept.
            repository.Rows.Clear();
            Assert.Equal("Ciao", config.GetMessage(1, LanguagesEnum.Italiano));
            // With no English text for id 2, the result is null rather than the text in another
            // language.
            Assert.Null(config.GetMessage(2, LanguagesEnum.English));
        }

        [Fact]
        public void MicroserviceConfig_InfoByKey()
        {
            var repository = new LinkedMicroserviceMemoryRepository();
            repository.Rows.Add(new LinkedMicroservice { MicroServizio = MicroserviceEnum.R1Engine, BaseUrl = "http://localhost:5000" });

            // BaseUrl is looked up by the microservice enum value.
            Assert.Equal("http://localhost:5000", new MicroserviceConfig(new LinkedMicroserviceService(repository)).GetMicroserviceInfo(MicroserviceEnum.R1Engine).BaseUrl);
        }
    }
}
