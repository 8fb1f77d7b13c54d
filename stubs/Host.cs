// Stand-in for the ERP host's assemblies: only what EANErzeugen calls. Lookups run real SQL on SQLite.
using System.Collections;
using Microsoft.Data.Sqlite;
using Sagede.OfficeLine.Data.Devices.Main;

namespace Sagede.OfficeLine.Engine
{
    public abstract class AppLibraryExecuteBase
    {
        public Hashtable Data { get; } = new Hashtable();
        public Mandant Mandant { get; set; }

        protected abstract string Execute();

        public string Run() => Execute();
    }

    public class Mandant
    {
        public Mandant(int id, string connectionString)
        {
            Id = id;
            MainDevice.GenericConnection.Lookup.ConnectionString = connectionString;
        }

        public int Id { get; }
        public MainDevice MainDevice { get; } = new MainDevice();
    }
}

namespace Sagede.OfficeLine.Data.Devices.Main
{
    public class MainDevice
    {
        public GenericConnection GenericConnection { get; } = new GenericConnection();
    }
}

namespace Sagede.OfficeLine.Data
{
    public class GenericConnection
    {
        public Lookup Lookup { get; } = new Lookup();
    }

    public class Lookup
    {
        public string ConnectionString { get; set; }

        public string GetString(string field, string table, string where)
        {
            using (var connection = new SqliteConnection(ConnectionString))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "SELECT " + field + " FROM " + table + " WHERE " + where;
                return command.ExecuteScalar()?.ToString();
            }
        }
    }
}

namespace Sagede.Core.Tools
{
    public static class StringExtensions
    {
        public static string Left(this string value, int length) => value?.Substring(0, System.Math.Min(length, value.Length));

        public static string Right(this string value, int length) => value?.Substring(System.Math.Max(0, value.Length - length));
    }
}
