using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Resources;
using SqlServerStandIn;
using WipStandIn;
using Xunit;
using zalsaTor.LOG.Service;

namespace zalsaTor.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in at the address of the DbModelLog connection string, with the
    /// schema of src/ORM and the core database's material view.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        public static readonly string ConnectionString = ConfigurationManager.ConnectionStrings["DbModelLog"].ConnectionString;
        private readonly TdsServer sql;

        public StandIns()
        {
            string dataSource = new SqlConnectionStringBuilder(ConnectionString).DataSource;
            // The port is the text after the comma in a data source of the form host,port; without
            // a comma, IndexOf gives -1 and the whole data source is parsed.
            sql = new TdsServer(int.Parse(dataSource.Substring(dataSource.IndexOf(',') + 1)));
            // Schema.sql is read from the ORM folder of the test output directory and must run
            // before any test touches a table.
            Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ORM", "Schema.sql")));
            // The material view is created as a plain table so that tests can insert rows into it.
            Execute("CREATE TABLE SELNETOR_WB19011_CORE.[dbo].[BASEMaterialView] (id INT NOT NULL, typename NVARCHAR(50) NULL)");
        }

        public static string Setting(string name)
        {
            // Reads the named string from the resources embedded in the assembly that holds
            // OperationService.
            return new ResourceManager("zalsaTor.Properties.Resources", typeof(OperationService).Assembly).GetString(name);
        }

        /// <summary>
        /// How many lines of the text log under LogDir hold the marker.
        /// </summary>
        public static int Logged(string marker)
        {
            string dir = Setting("LogDir");
            // Every file in the directory is counted; a missing directory counts as 0, so a
            // before-and-after difference still works.
            return !Directory.Exists(dir) ? 0 : Directory.GetFiles(dir).SelectMany(File.ReadAllLines).Count(line => line.Contains(marker));
        }

        public static WipServer StartWip()
        {
            // Listens at both WIP base URLs, so a test sees calls to either one through a single
            // Calls list.
            return new WipServer(Setting("WipUrl"), Setting("WipUrl2"));
        }

        public static void Execute(string text, params SqlParameter[] parameters)
        {
            // Opens a new connection for each call and closes it when the statement finishes.
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(text, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Stops the TdsServer once the collection's last test has run.
            sql.Dispose();
        }
    }

    [CollectionDefinition("stand-ins")]
    public class StandInsCollection : ICollectionFixture<StandIns>
    {
    }
}
