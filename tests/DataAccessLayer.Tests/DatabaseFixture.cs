using System;
using System.IO;
using SqlServer;
using Xunit;

namespace DataAccessLayer.Tests
{
    // Starts the SQL Server stand-in in-process on a free loopback port, with the project's database script.
    public class DatabaseFixture : IDisposable
    {
        private readonly TdsServer server;

        public DatabaseFixture()
        {
            // Port 0 lets the system pick a free port, so the connection string must read the
            // chosen one back from server.Port.
            server = new TdsServer(Path.Combine(AppContext.BaseDirectory, "DataAccessLayer.sql"), 0);
            Constr = $"Data Source=127.0.0.1,{server.Port};Initial Catalog=DataAccessLayer;User ID=sa;Password=sa";
        }

        public string Constr { get; }

        public void Dispose() => server.Dispose();
    }

    /// <summary>
    /// One server and database are shared by every class in this collection, and xUnit does not run
    /// a collection's tests in parallel.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
