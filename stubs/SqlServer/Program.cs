// Stand-in for SQL Server (not main code): serves the database script over TDS on a loopback port.
// Usage: dotnet run --project stubs/SqlServer -- src/Database/DataAccessLayer.sql 1433
using System;
using System.Threading;
using SqlServer;

var server = new TdsServer(args.Length > 0 ? args[0] : "src/Database/DataAccessLayer.sql", args.Length > 1 ? int.Parse(args[1]) : 1433);
Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{server.Port}");
Thread.Sleep(Timeout.Infinite);
