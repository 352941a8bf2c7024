using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using TortaVia.NetTrmp.Common.Model;

namespace TortaVia.NetTrmp.Notification.DAL.Warning
{
    /// <summary>
    /// The notice database: its connection, which the environment variable NETTRMP_NOTIFICATION_DB
    /// gives (a SQLite file in the working folder by default), and its commands.
    /// </summary>
    public static class DbHelperSQLite
    {
        public const string ConnectionSetting = "NETTRMP_NOTIFICATION_DB";

        private static readonly HashSet<string> schemaApplied = new HashSet<string>();

        /// <summary>
        /// Opens the database, applying Schema.sql the first time this connection string is opened.
        /// </summary>
        private static SqliteConnection Open()
        {
            var connectionString = Environment.GetEnvironmentVariable(ConnectionSetting) ?? "Data Source=Notification.db";
            var connection = new SqliteConnection(connectionString);
            connection.Open();
            lock (schemaApplied)
            {
                if (!schemaApplied.Contains(connectionString))
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "DAL", "Warning", "Schema.sql"));
                        command.ExecuteNonQuery();
                    }
                    schemaApplied.Add(connectionString);
                }
            }
            return connection;
        }

        /// <summary>
        /// Runs sql with its values bound to @p0, @p1, ... and hands its reader to read.
        /// </summary>
        public static TResult Run<TResult>(string sql, IList<object> values, Func<SqliteCommand, TResult> read)
        {
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                for (var i = 0; i < values.Count; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i] is Guid id ? id.ToString() : values[i] ?? DBNull.Value);
                return read(command);
            }
        }

        /// <summary>
        /// The rows that sql selects, as a table.
        /// </summary>
        public static DataTable Query(string sql, params object[] values)
        {
            return Run(sql, values, command =>
            {
                var table = new DataTable();
                using (var reader = command.ExecuteReader())
                    table.Load(reader);
                return table;
            });
        }
    }

    /// <summary>
    /// One table of the notice database, read and written through the model whose properties are
    /// named as its columns without the underscores; the DAL classes derive from it.
    /// </summary>
    public abstract class SqliteTable<TModel> where TModel : class
    {
        private readonly string name;

        /// <summary>
        /// The key first, then the other columns in the order of the Search filters.
        /// </summary>
        private readonly string[] columns;

        private readonly PropertyInfo[] properties;

        protected SqliteTable(string name, params string[] columns)
        {
            this.name = name;
            this.columns = columns;
            properties = columns.Select(c => typeof(TModel).GetProperty(c.Replace("_", ""), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)).ToArray();
        }

        /// <summary>
        /// Inserts every column; a model without a key gets a new Guid.
        /// </summary>
        public bool Add(TModel model)
        {
            if (Guid.Empty.Equals(properties[0].GetValue(model)))
                properties[0].SetValue(model, Guid.NewGuid());
            var sql = $"INSERT INTO {name} ({string.Join(", ", columns)}) VALUES ({string.Join(", ", columns.Select((c, i) => "@p" + i))})";
            return DbHelperSQLite.Run(sql, Values(model), command => command.ExecuteNonQuery()) > 0;
        }

        /// <summary>
        /// Writes every column of the row with the model's key.
        /// </summary>
        public bool Update(TModel model)
        {
            var sql = $"UPDATE {name} SET {string.Join(", ", columns.Skip(1).Select((c, i) => $"{c} = @p{i + 1}"))} WHERE {columns[0]} = @p0";
            return DbHelperSQLite.Run(sql, Values(model), command => command.ExecuteNonQuery()) > 0;
        }

        /// <summary>
        /// Deletes the row with the key.
        /// </summary>
        public bool Delete(Guid key)
        {
            return DeleteWhere(key);
        }

        /// <summary>
        /// Deletes the rows equal to every filter that is not null (the filters in column order).
        /// </summary>
        protected bool DeleteWhere(params object[] filters)
        {
            return DbHelperSQLite.Run($"DELETE FROM {name}{Where(filters)}", filters, command => command.ExecuteNonQuery()) > 0;
        }

        /// <summary>
        /// The rows equal to every filter that is not null (the filters in column order), one page of
        /// them when pageInfo is given.
        /// </summary>
        protected List<T> SearchWhere<T>(PageInfo pageInfo, params object[] filters) where T : TModel, new()
        {
            var values = filters.ToList();
            var sql = $"SELECT {string.Join(", ", columns)} FROM {name}{Where(filters)} ORDER BY rowid";
            if (pageInfo != null)
            {
                sql += $" LIMIT @p{values.Count} OFFSET @p{values.Count + 1}";
                values.Add(pageInfo.PageSize);
                values.Add((pageInfo.PageIndex - 1) * pageInfo.PageSize);
            }
            return DbHelperSQLite.Run(sql, values, command =>
            {
                var list = new List<T>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var model = new T();
                        for (var i = 0; i < properties.Length; i++)
                            properties[i].SetValue(model, FromColumn(reader.GetValue(i), properties[i].PropertyType));
                        list.Add(model);
                    }
                }
                return list;
            });
        }

        private string Where(object[] filters)
        {
            var tests = filters.Select((f, i) => f == null ? null : $"{columns[i]} = @p{i}").Where(t => t != null).ToList();
            return tests.Count == 0 ? "" : " WHERE " + string.Join(" AND ", tests);
        }

        private object[] Values(TModel model)
        {
            return properties.Select(p => p.GetValue(model)).ToArray();
        }

        private static object FromColumn(object value, Type type)
        {
            if (value is DBNull) return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(Guid)) return Guid.Parse((string)value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
