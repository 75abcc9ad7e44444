// Stand-in for SQL Server (not main code): runs the project's T-SQL database script on an in-memory SQLite
// database and executes its stored procedures, within what ../../../shared/DATABASE.md allows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServer
{
    // A SQL Server type: int, bigint, bit, float, datetime, decimal (with precision and scale) or nvarchar.
    public sealed class SqlType
    {
        public string Name;
        public byte Precision, Scale;

        public static SqlType Parse(string declared)
        {
            string t = declared.Trim().ToUpperInvariant();
            if (t.StartsWith("BIGINT")) return new SqlType { Name = "bigint" };
            if (t.StartsWith("INT")) return new SqlType { Name = "int" };
            if (t.StartsWith("BIT")) return new SqlType { Name = "bit" };
            if (t.StartsWith("DATETIME")) return new SqlType { Name = "datetime" };
            if (t.StartsWith("FLOAT") || t.StartsWith("REAL")) return new SqlType { Name = "float" };
            Match m = Regex.Match(t, @"^(?:DECIMAL|NUMERIC)\s*(?:\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\))?");
            if (m.Success)
            {
                return new SqlType
                {
                    Name = "decimal",
                    Precision = m.Groups[1].Success ? byte.Parse(m.Groups[1].Value) : (byte)18,
                    Scale = m.Groups[2].Success ? byte.Parse(m.Groups[2].Value) : (byte)0
                };
            }
            // Any other declared type, such as varchar, char, date or money, is taken as nvarchar
            // here, where SQL Server keeps the type declared.
            return new SqlType { Name = "nvarchar" };
        }
    }

    public sealed class Column
    {
        public string Name;
        public SqlType Type;
    }

    // What one statement gave: a result set (Columns and Rows), or the rows it changed (Columns null).
    public sealed class StatementResult
    {
        public List<Column> Columns;
        public List<object[]> Rows = new List<object[]>();
        public int Count;
    }

    public sealed class Parameter
    {
        public string Name;
        public SqlType Type;
        public bool Output;
    }

    public sealed class Procedure
    {
        public string Name;
        public List<Parameter> Parameters = new List<Parameter>();
        public List<string> Statements = new List<string>();
    }

    // An error that goes back to the client as a SQL Server error.
    public sealed class SqlError : Exception
    {
        public SqlError(int number, string message) : base(message) { Number = number; }
        public int Number { get; }
    }

    public sealed class Database : IDisposable
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        private readonly SqliteConnection connection = new SqliteConnection("Data Source=:memory:");
        private readonly Dictionary<string, Procedure> procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);

        public Database(string scriptPath)
        {
            connection.Open();
            // GETDATE gives text in DateFormat with whole seconds, where SQL Server returns a
            // datetime that keeps fractions of a second.
            connection.CreateFunction("GETDATE", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture));
            connection.CreateFunction("DATEADD", (string unit, long n, string d) =>
                d == null ? null : Day(unit, ParseDate(d).AddDays(n)).ToString(DateFormat, CultureInfo.InvariantCulture));
            connection.CreateFunction("DATEDIFF", (string unit, string a, string b) =>
                a == null || b == null ? (long?)null : (long)(Day(unit, ParseDate(b)).Date - ParseDate(a).Date).TotalDays);

            string script = Regex.Replace(File.ReadAllText(scriptPath), @"--[^\r\n]*", "");
            foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                Match m = Regex.Match(batch.Trim(), @"^CREATE\s+PROC(?:EDURE)?\s+(?:dbo\.)?(\w+)(.*?)\s+AS\s+BEGIN\b(.*)\bEND\s*;?$",
                    RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (!m.Success)
                {
                    foreach (string statement in Split(batch)) Run(statement, null);
                    continue;
                }
                var procedure = new Procedure { Name = m.Groups[1].Value, Statements = Split(m.Groups[3].Value) };
                foreach (string p in Regex.Split(m.Groups[2].Value, @",(?=\s*@)").Where(p => p.Trim().Length > 0))
                {
                    Match pm = Regex.Match(p.Trim(), @"^(@\w+)\s+(.+?)(\s*=\s*NULL)?(\s+OUT(?:PUT)?)?$", RegexOptions.IgnoreCase);
                    if (!pm.Success) throw new InvalidDataException($"Cannot read parameter '{p.Trim()}' of {procedure.Name}");
                    procedure.Parameters.Add(new Parameter { Name = pm.Groups[1].Value, Type = SqlType.Parse(pm.Groups[2].Value), Output = pm.Groups[4].Success });
                }
                procedures[procedure.Name] = procedure;
            }
        }

        public static DateTime ParseDate(string s) => DateTime.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>
        /// Only the DAY date part is served by DATEADD and DATEDIFF; any other raises error 50000,
        /// where SQL Server accepts every date part.
        /// </summary>
        private static DateTime Day(string unit, DateTime d) =>
            string.Equals(unit, "DAY", StringComparison.OrdinalIgnoreCase) ? d : throw new SqlError(50000, $"Date part '{unit}' is not supported");

        // Runs a procedure with the arguments the client sent (values as SQLite holds them: long, double, string or
        // null); gives each statement's result and every parameter's value afterwards.
        public List<StatementResult> Execute(string name, Dictionary<string, object> arguments, out Procedure procedure, out Dictionary<string, object> variables)
        {
            if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) name = name.Substring(4);
            if (!procedures.TryGetValue(name, out procedure)) throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
            variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // A parameter the client leaves out is simply null here, where SQL Server raises error
            // 201 for a parameter that has no default.
            foreach (Parameter p in procedure.Parameters) variables[p.Name] = null;
            foreach (var argument in arguments)
            {
                // Any argument name the procedure lacks gives error 8144 here; SQL Server reports
                // an unknown parameter name as error 8145.
                if (!variables.ContainsKey(argument.Key)) throw new SqlError(8144, $"Procedure or function {name} has too many arguments specified.");
                variables[argument.Key] = argument.Value;
            }
            var results = new List<StatementResult>();
            lock (connection)
            {
                foreach (string statement in procedure.Statements)
                {
                    Match m = Regex.Match(statement, @"^DECLARE\s+(@\w+)", RegexOptions.IgnoreCase);
                    if (m.Success)
                    {
                        variables[m.Groups[1].Value] = null;
                        continue;
                    }
                    m = Regex.Match(statement, @"^SET\s+(@\w+)\s*=\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    if (m.Success)
                    {
                        variables[m.Groups[1].Value] = Run("SELECT " + m.Groups[2].Value, variables).Rows.Select(r => r[0]).FirstOrDefault();
                        continue;
                    }
                    results.Add(Run(statement, variables));
                }
            }
            return results;
        }

        // The script's T-SQL, in the few places where SQLite reads it otherwise.
        private static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            // last_insert_rowid() keeps the last insert made on the connection, even one from an
            // earlier procedure call, while SQL Server's SCOPE_IDENTITY gives NULL when the
            // current scope inserted nothing.
            sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\b(DATEADD|DATEDIFF)\s*\(\s*(\w+)\s*,", "$1('$2',", RegexOptions.IgnoreCase);
        }

        // Splits a batch into its statements at the semicolons outside quotes.
        private static List<string> Split(string batch)
        {
            var statements = new List<string>();
            var current = new StringBuilder();
            bool quoted = false;
            foreach (char c in batch)
            {
                if (c == '\'') quoted = !quoted;
                if (c == ';' && !quoted)
                {
                    statements.Add(current.ToString());
                    current.Clear();
                }
                else current.Append(c);
            }
            statements.Add(current.ToString());
            return statements.Select(s => Translate(s.Trim())).Where(s => s.Length > 0).ToList();
        }

        private StatementResult Run(string sql, Dictionary<string, object> variables)
        {
            sqlite3 db = connection.Handle;
            if (raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt stmt) != raw.SQLITE_OK) throw Error(db);
            try
            {
                for (int i = 1; i <= raw.sqlite3_bind_parameter_count(stmt); i++)
                {
                    object value = null;
                    variables?.TryGetValue(raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string(), out value);
                    if (value is long l) raw.sqlite3_bind_int64(stmt, i, l);
                    else if (value is double d) raw.sqlite3_bind_double(stmt, i, d);
                    else if (value is string s) raw.sqlite3_bind_text(stmt, i, s);
                    else raw.sqlite3_bind_null(stmt, i);
                }
                int columns = raw.sqlite3_column_count(stmt);
                var result = new StatementResult();
                int rc;
                while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
                {
                    var row = new object[columns];
                    for (int i = 0; i < columns; i++)
                    {
                        switch (raw.sqlite3_column_type(stmt, i))
                        {
                            case raw.SQLITE_INTEGER: row[i] = raw.sqlite3_column_int64(stmt, i); break;
                            case raw.SQLITE_FLOAT: row[i] = raw.sqlite3_column_double(stmt, i); break;
                            case raw.SQLITE_TEXT: row[i] = raw.sqlite3_column_text(stmt, i).utf8_to_string(); break;
                        }
                    }
                    result.Rows.Add(row);
                }
                if (rc != raw.SQLITE_DONE) throw Error(db);
                if (columns == 0)
                {
                    result.Count = raw.sqlite3_changes(db);
                    return result;
                }
                result.Count = result.Rows.Count;
                // A column that is a CAST has the type it names: CAST(... AS BIT) AS Name.
                var casts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (Match m in Regex.Matches(sql, @"\bAS\s+(\w+(?:\s*\([\d\s,]+\))?)\s*\)\s+AS\s+(\w+)", RegexOptions.IgnoreCase))
                    casts[m.Groups[2].Value] = m.Groups[1].Value;
                result.Columns = Enumerable.Range(0, columns).Select(i => new Column { Name = raw.sqlite3_column_name(stmt, i).utf8_to_string() }).ToList();
                for (int i = 0; i < columns; i++)
                {
                    string declared = raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
                    if (declared == null) casts.TryGetValue(result.Columns[i].Name, out declared);
                    result.Columns[i].Type = TypeOf(declared, result.Rows.Select(r => r[i]).Where(v => v != null).ToList());
                }
                return result;
            }
            finally
            {
                raw.sqlite3_finalize(stmt);
            }
        }

        // A table column's declared type; an expression's, from its values.
        private static SqlType TypeOf(string declared, List<object> values)
        {
            if (declared != null) return SqlType.Parse(declared);
            // An expression's type is guessed from the rows it returned: no non-null value or any
            // text gives nvarchar, any double gives float, else int or bigint by range; SQL Server
            // types it from the expression itself.
            if (values.Count == 0 || values.Any(v => v is string)) return new SqlType { Name = "nvarchar" };
            if (values.Any(v => v is double)) return new SqlType { Name = "float" };
            return new SqlType { Name = values.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? "int" : "bigint" };
        }

        private static SqlError Error(sqlite3 db) => new SqlError(50000, raw.sqlite3_errmsg(db).utf8_to_string());

        public void Dispose() => connection.Dispose();
    }
}
