// Stand-in for SimpleSQL (SimpleSQLManager, PrimaryKeyAttribute): queries run on SQLite through Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SimpleSQL
{
	[AttributeUsage(AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute
	{
	}

	/// <summary>
	/// Opens an in-memory database filled by the SQL script at databaseFile (relative to the program's
	/// folder) on the first query.
	/// </summary>
	public class SimpleSQLManager : UnityEngine.MonoBehaviour
	{
		public string databaseFile;
		private SqliteConnection connection;

		SqliteConnection Connection()
		{
			if (connection == null)
			{
				connection = new SqliteConnection("Data Source=:memory:");
				connection.Open();
				using (SqliteCommand command = connection.CreateCommand())
				{
					command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, databaseFile));
					command.ExecuteNonQuery();
				}
			}
			return connection;
		}

		/// <summary>
		/// Runs sql with args bound in order to its ? marks; each row becomes a T whose properties
		/// take the columns of the same name (case-insensitive).
		/// </summary>
		public List<T> Query<T>(string sql, params object[] args) where T : new()
		{
			List<T> rows = new List<T>();
			using (SqliteCommand command = Connection().CreateCommand())
			{
				// SQLite's plain ? marks have no name, so they are numbered ?1, ?2, ... to bind by name.
				StringBuilder text = new StringBuilder();
				int count = 0;
				bool quoted = false;
				foreach (char c in sql)
				{
					if (c == '\'') quoted = !quoted;
					text.Append(c);
					if (c == '?' && !quoted) text.Append(++count);
				}
				command.CommandText = text.ToString();
				for (int i = 0; i < args.Length; i++)
				{
					command.Parameters.AddWithValue("?" + (i + 1), args[i] ?? DBNull.Value);
				}
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					PropertyInfo[] properties = new PropertyInfo[reader.FieldCount];
					for (int i = 0; i < reader.FieldCount; i++)
					{
						properties[i] = typeof(T).GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
					}
					while (reader.Read())
					{
						T row = new T();
						for (int i = 0; i < properties.Length; i++)
						{
							if (properties[i] == null || !properties[i].CanWrite || reader.IsDBNull(i)) continue;
							properties[i].SetValue(row, Convert(reader.GetValue(i), properties[i].PropertyType));
						}
						rows.Add(row);
					}
				}
			}
			return rows;
		}

		static object Convert(object value, Type type)
		{
			type = Nullable.GetUnderlyingType(type) ?? type;
			if (type.IsEnum) return Enum.ToObject(type, System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
