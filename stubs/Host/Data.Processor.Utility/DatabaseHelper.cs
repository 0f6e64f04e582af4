// Stand-in for the job engine's entity database (DatabaseHelper) on SQLite: one table per entity type, created on first use; the password is not used (plain SQLite).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Data.Wrapper;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;

namespace Data.Processor.Utility
{
    public class DatabaseHelper
    {
        private const int IdChunkSize = 500;
        private static readonly string[] keyNames = { "Id", "SrcUniqueId", "SrcId", "SourceId" };
        private static readonly ConcurrentDictionary<string, object> fileLocks = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        private readonly string connectionString;
        private readonly object fileLock;
        private readonly ConcurrentDictionary<Type, bool> ensuredTables = new ConcurrentDictionary<Type, bool>();

        public DatabaseHelper(string path, string password, bool readOnly)
        {
            DatabasePath = Path.GetFullPath(path);
            string folder = Path.GetDirectoryName(DatabasePath);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder
            {
                DataSource = DatabasePath,
                Pooling = false,
                Mode = readOnly ? SqliteOpenMode.ReadOnly : SqliteOpenMode.ReadWriteCreate
            };
            connectionString = builder.ToString();
            fileLock = fileLocks.GetOrAdd(DatabasePath, key => new object());
        }

        public string DatabasePath { get; private set; }

        public void InitDatabase(Type[] tableTypes, Dictionary<Type, bool> isUpdateSchemaFlag)
        {
            foreach (Type tableType in tableTypes)
            {
                EnsureTable(tableType);
            }
        }

        public Task ReplaceInto<T>(IEnumerable<T> rows)
        {
            List<T> items = rows == null ? new List<T>() : rows.Where(row => row != null).ToList();
            if (items.Count == 0)
            {
                return Task.CompletedTask;
            }
            EntityMap map = EntityMap.For(typeof(T));
            EnsureTable(typeof(T));
            string sql = string.Format("INSERT OR REPLACE INTO {0} ({1}) VALUES ({2})", Quote(map.TableName),
                string.Join(", ", map.Properties.Select(property => Quote(property.Name))),
                string.Join(", ", map.Properties.Select((property, index) => "@p" + index)));
            lock (fileLock)
            {
                using (SqliteConnection connection = Open())
                using (SqliteTransaction transaction = connection.BeginTransaction())
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandText = sql;
                    for (int index = 0; index < map.Properties.Count; index++)
                    {
                        command.Parameters.Add(new SqliteParameter("@p" + index, DBNull.Value));
                    }
                    foreach (T item in items)
                    {
                        for (int index = 0; index < map.Properties.Count; index++)
                        {
                            command.Parameters[index].Value = ToDatabaseValue(map.Properties[index].GetValue(item), map.Properties[index].PropertyType);
                        }
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
            return Task.CompletedTask;
        }

        public IEnumerable<T> LoadAll<T>()
        {
            EntityMap map = EntityMap.For(typeof(T));
            EnsureTable(typeof(T));
            return Query<T>("SELECT * FROM " + Quote(map.TableName), new Dictionary<string, object>());
        }

        public IEnumerable<T> LoadByIds<T>(string columnName, IEnumerable<string> ids)
        {
            EntityMap map = EntityMap.For(typeof(T));
            EnsureTable(typeof(T));
            PropertyInfo column = map.Find(columnName);
            List<string> idList = ids == null ? new List<string>() : ids.Where(id => id != null).Distinct().ToList();
            List<T> result = new List<T>();
            for (int start = 0; start < idList.Count; start += IdChunkSize)
            {
                List<string> chunk = idList.Skip(start).Take(IdChunkSize).ToList();
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                for (int index = 0; index < chunk.Count; index++)
                {
                    parameters.Add("@id" + index, chunk[index]);
                }
                string sql = string.Format("SELECT * FROM {0} WHERE {1} IN ({2})", Quote(map.TableName), Quote(column.Name), string.Join(", ", parameters.Keys));
                result.AddRange(Query<T>(sql, parameters));
            }
            return result;
        }

        public int DeleteAll<T>()
        {
            return DeleteAll<T>(string.Empty, new Dictionary<string, object>());
        }

        public int DeleteAll<T>(string whereClause, Dictionary<string, object> parameters)
        {
            EntityMap map = EntityMap.For(typeof(T));
            EnsureTable(typeof(T));
            string sql = "DELETE FROM " + Quote(map.TableName) + (string.IsNullOrWhiteSpace(whereClause) ? string.Empty : " " + whereClause);
            lock (fileLock)
            {
                using (SqliteConnection connection = Open())
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    AddParameters(command, parameters);
                    return command.ExecuteNonQuery();
                }
            }
        }

        private List<T> Query<T>(string sql, Dictionary<string, object> parameters)
        {
            EntityMap map = EntityMap.For(typeof(T));
            List<T> result = new List<T>();
            lock (fileLock)
            {
                using (SqliteConnection connection = Open())
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    AddParameters(command, parameters);
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            T item = (T)Activator.CreateInstance(typeof(T), true);
                            for (int ordinal = 0; ordinal < reader.FieldCount; ordinal++)
                            {
                                PropertyInfo property = map.Find(reader.GetName(ordinal), false);
                                if (property != null && !reader.IsDBNull(ordinal))
                                {
                                    property.SetValue(item, FromDatabaseValue(reader.GetValue(ordinal), property.PropertyType));
                                }
                            }
                            result.Add(item);
                        }
                    }
                }
            }
            return result;
        }

        private void EnsureTable(Type tableType)
        {
            if (ensuredTables.ContainsKey(tableType))
            {
                return;
            }
            EntityMap map = EntityMap.For(tableType);
            lock (fileLock)
            {
                using (SqliteConnection connection = Open())
                {
                    List<string> columns = map.Properties.Select(property => Quote(property.Name) + " " + SqlType(property.PropertyType)
                        + (property == map.Key ? " PRIMARY KEY" : string.Empty)).ToList();
                    Execute(connection, string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", Quote(map.TableName), string.Join(", ", columns)));
                    HashSet<string> existing = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    using (SqliteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "PRAGMA table_info(" + Quote(map.TableName) + ")";
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                existing.Add(reader.GetString(1));
                            }
                        }
                    }
                    foreach (PropertyInfo property in map.Properties.Where(property => !existing.Contains(property.Name)))
                    {
                        Execute(connection, string.Format("ALTER TABLE {0} ADD COLUMN {1} {2}", Quote(map.TableName), Quote(property.Name), SqlType(property.PropertyType)));
                    }
                }
            }
            ensuredTables[tableType] = true;
        }

        private SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(connectionString);
            connection.Open();
            Execute(connection, "PRAGMA journal_mode=DELETE");
            return connection;
        }

        private static void Execute(SqliteConnection connection, string sql)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        private static void AddParameters(SqliteCommand command, Dictionary<string, object> parameters)
        {
            if (parameters == null)
            {
                return;
            }
            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                string name = parameter.Key.StartsWith("@") || parameter.Key.StartsWith("$") || parameter.Key.StartsWith(":") ? parameter.Key : "@" + parameter.Key;
                object value = parameter.Value == null ? DBNull.Value : ToDatabaseValue(parameter.Value, parameter.Value.GetType());
                command.Parameters.AddWithValue(name, value);
            }
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static Type Underlying(Type type)
        {
            return Nullable.GetUnderlyingType(type) ?? type;
        }

        private static string SqlType(Type type)
        {
            Type underlying = Underlying(type);
            if (underlying.IsEnum || underlying == typeof(int) || underlying == typeof(long) || underlying == typeof(short)
                || underlying == typeof(byte) || underlying == typeof(bool))
            {
                return "INTEGER";
            }
            if (underlying == typeof(double) || underlying == typeof(float) || underlying == typeof(decimal))
            {
                return "REAL";
            }
            if (underlying == typeof(byte[]))
            {
                return "BLOB";
            }
            return "TEXT";
        }

        private static object ToDatabaseValue(object value, Type type)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            Type underlying = Underlying(type);
            if (underlying.IsEnum)
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToUniversalTime().ToString("o", CultureInfo.InvariantCulture);
            }
            if (value is DateTimeOffset)
            {
                return ((DateTimeOffset)value).ToString("o", CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return (bool)value ? 1L : 0L;
            }
            if (value is string || value is byte[] || underlying.IsPrimitive || value is decimal)
            {
                return value;
            }
            return JsonConvert.SerializeObject(value);
        }

        private static object FromDatabaseValue(object value, Type type)
        {
            Type underlying = Underlying(type);
            if (underlying == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (underlying.IsEnum)
            {
                return Enum.ToObject(underlying, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (underlying == typeof(DateTime))
            {
                return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
            }
            if (underlying == typeof(DateTimeOffset))
            {
                return DateTimeOffset.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }
            if (underlying == typeof(bool))
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            }
            if (underlying == typeof(byte[]))
            {
                return (byte[])value;
            }
            if (underlying.IsPrimitive || underlying == typeof(decimal))
            {
                return Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
            }
            return JsonConvert.DeserializeObject(Convert.ToString(value, CultureInfo.InvariantCulture), type);
        }

        private class EntityMap
        {
            private static readonly ConcurrentDictionary<Type, EntityMap> maps = new ConcurrentDictionary<Type, EntityMap>();

            public string TableName { get; private set; }

            public List<PropertyInfo> Properties { get; private set; }

            public PropertyInfo Key { get; private set; }

            public static EntityMap For(Type type)
            {
                return maps.GetOrAdd(type, Create);
            }

            public PropertyInfo Find(string name, bool required = true)
            {
                PropertyInfo property = Properties.FirstOrDefault(candidate => string.Equals(candidate.Name, name, StringComparison.OrdinalIgnoreCase));
                if (property == null && required)
                {
                    throw new ArgumentException("The table " + TableName + " has no column " + name + ".");
                }
                return property;
            }

            private static EntityMap Create(Type type)
            {
                List<PropertyInfo> properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(property => property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0
                        && property.GetCustomAttribute<NotMappedAttribute>() == null && property.GetCustomAttribute<JsonIgnoreAttribute>() == null)
                    .GroupBy(property => property.Name)
                    .Select(group => group.First())
                    .ToList();
                PropertyInfo key = properties.FirstOrDefault(property => property.GetCustomAttribute<KeyAttribute>() != null);
                if (key == null)
                {
                    key = keyNames.Select(name => properties.FirstOrDefault(property => property.Name == name)).FirstOrDefault(property => property != null);
                }
                return new EntityMap { TableName = type.GetTableAttribute().Name, Properties = properties, Key = key };
            }
        }
    }
}
