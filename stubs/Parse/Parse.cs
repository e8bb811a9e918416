// Stand-in for the Parse SDK (the game's server): ParseObject, ParseQuery and ParseException over
// rows kept in files, one file per class (<ClassName>.jsonl, one JSON object a line) in ParseClient.DataFolder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;

namespace Parse {

	public static class ParseClient {
		static string dataFolder;
		/// <summary>Folder of the class files: the value set here, else $PARSE_DATA_DIR, else
		/// Application.persistentDataPath/Parse. A class file that is missing is first copied from
		/// the seed shipped beside this assembly (Parse/Seed/<ClassName>.jsonl).</summary>
		public static string DataFolder {
			get {
				if (!string.IsNullOrEmpty(dataFolder)) return dataFolder;
				string env = Environment.GetEnvironmentVariable("PARSE_DATA_DIR");
				return !string.IsNullOrEmpty(env) ? env : Path.Combine(UnityEngine.Application.persistentDataPath, "Parse");
			}
			set { dataFolder = value; }
		}
		/// <summary>The server's clock (UTC), stamped on saved rows.</summary>
		public static Func<DateTime> Clock = () => DateTime.UtcNow;

		static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		static string ClassFile(string className) {
			string path = Path.Combine(DataFolder, className + ".jsonl");
			string seed = Path.Combine(AppContext.BaseDirectory, "Parse", "Seed", className + ".jsonl");
			if (!File.Exists(path) && File.Exists(seed)) {
				Directory.CreateDirectory(DataFolder);
				File.Copy(seed, path);
			}
			return path;
		}

		internal static List<ParseObject> Load(string className) {
			var rows = new List<ParseObject>();
			string path = ClassFile(className);
			if (!File.Exists(path)) return rows;
			foreach (string line in File.ReadAllLines(path)) {
				if (line.Trim().Length == 0) continue;
				var row = new ParseObject(className);
				using (JsonDocument doc = JsonDocument.Parse(line)) {
					foreach (JsonProperty p in doc.RootElement.EnumerateObject()) {
						JsonElement v = p.Value;
						object value = v.ValueKind == JsonValueKind.String ? v.GetString()
							: v.ValueKind == JsonValueKind.Number ? (v.TryGetInt32(out int i) ? i : v.TryGetInt64(out long l) ? l : (object)v.GetDouble())
							: v.ValueKind == JsonValueKind.True ? true : v.ValueKind == JsonValueKind.False ? false
							: v.ValueKind == JsonValueKind.Null ? null : (object)v.GetRawText();
						if (p.Name == "objectId") row.ObjectId = (string)value;
						else if (p.Name == "createdAt") row.CreatedAt = ParseDate(value);
						else if (p.Name == "updatedAt") row.UpdatedAt = ParseDate(value);
						else row[p.Name] = value;
					}
				}
				rows.Add(row);
			}
			return rows;
		}

		static DateTime? ParseDate(object value) {
			return value == null ? (DateTime?)null : DateTime.Parse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}

		internal static void Save(ParseObject obj) {
			List<ParseObject> rows = Load(obj.ClassName);
			DateTime now = Clock();
			obj.UpdatedAt = now;
			if (obj.ObjectId == null) {
				obj.ObjectId = Guid.NewGuid().ToString("N").Substring(0, 10);
				obj.CreatedAt = now;
			}
			int index = rows.FindIndex(r => r.ObjectId == obj.ObjectId);
			if (index < 0) rows.Add(obj); else rows[index] = obj;
			File.WriteAllLines(ClassFile(obj.ClassName), rows.Select(r => {
				var d = new Dictionary<string, object>(r.Data);
				d["objectId"] = r.ObjectId;
				if (r.CreatedAt != null) d["createdAt"] = r.CreatedAt.Value.ToString("o", CultureInfo.InvariantCulture);
				if (r.UpdatedAt != null) d["updatedAt"] = r.UpdatedAt.Value.ToString("o", CultureInfo.InvariantCulture);
				return JsonSerializer.Serialize(d, json);
			}));
		}

		/// <summary>Runs the work at once; an error becomes a faulted task holding a ParseException.</summary>
		internal static Task<T> Run<T>(Func<T> work) {
			try {
				// The task is already complete when returned, so an await on it continues at once
				// on the same thread; the SDK's tasks finish later, after a server round trip.
				return Task.FromResult(work());
			} catch (ParseException e) {
				return Task.FromException<T>(e);
			} catch (Exception e) {
				return Task.FromException<T>(new ParseException(ParseException.ErrorCode.OtherCause, e.Message));
			}
		}
	}

	public class ParseObject {
		internal readonly Dictionary<string, object> Data = new Dictionary<string, object>();

		public ParseObject(string className) { ClassName = className; }

		public string ClassName { get; private set; }
		public string ObjectId { get; internal set; }
		public DateTime? CreatedAt { get; internal set; }
		public DateTime? UpdatedAt { get; internal set; }

		public object this[string key] {
			get { return Data[key]; }
			set { Data[key] = value; }
		}

		public bool ContainsKey(string key) {
			return Data.ContainsKey(key);
		}

		public static ParseQuery<ParseObject> GetQuery(string className) {
			return new ParseQuery<ParseObject>(className);
		}

		/// <summary>Writes the row to its class file; sets UpdatedAt (and, for a new row, ObjectId and CreatedAt).</summary>
		public Task SaveAsync() {
			return ParseClient.Run(() => { ParseClient.Save(this); return true; });
		}
	}

	public class ParseQuery<T> where T : ParseObject {
		readonly string className;
		readonly List<KeyValuePair<string, object>> equals = new List<KeyValuePair<string, object>>();
		string orderKey;

		public ParseQuery(string className) { this.className = className; }

		public ParseQuery<T> WhereEqualTo(string key, object value) {
			// WhereEqualTo and OrderBy change this query and return it, so every reference to the
			// query sees the new constraint; the SDK's queries are immutable and each call returns
			// a new query.
			equals.Add(new KeyValuePair<string, object>(key, value));
			return this;
		}

		public ParseQuery<T> OrderBy(string key) {
			orderKey = key;
			return this;
		}

		public Task<IEnumerable<T>> FindAsync() {
			return ParseClient.Run(() => Find());
		}

		/// <summary>The first matching row; with none, a faulted task with ParseException ObjectNotFound.</summary>
		public Task<T> FirstAsync() {
			return ParseClient.Run(() => {
				T first = Find().FirstOrDefault();
				if (first == null) throw new ParseException(ParseException.ErrorCode.ObjectNotFound, "No results matched the query.");
				return first;
			});
		}

		/// <summary>
		/// All matching rows come back with no limit, whereas a Parse server query without a limit
		/// returns at most 100.
		/// </summary>
		IEnumerable<T> Find() {
			IEnumerable<ParseObject> rows = ParseClient.Load(className).Where(r => equals.All(w => r.Data.ContainsKey(w.Key) && Compare(r.Data[w.Key], w.Value) == 0));
			if (orderKey != null) rows = rows.OrderBy(r => r.Data.ContainsKey(orderKey) ? r.Data[orderKey] : null, Comparer<object>.Create(Compare));
			return rows.Cast<T>().ToList();
		}

		static bool IsNumber(object o) {
			return o is int || o is long || o is float || o is double;
		}

		static int Compare(object a, object b) {
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
			return string.CompareOrdinal(a == null ? null : a.ToString(), b == null ? null : b.ToString());
		}
	}

	public class ParseException : Exception {
		/// <summary>
		/// Only these two of the SDK's error codes exist here, each with the SDK's value.
		/// </summary>
		public enum ErrorCode { OtherCause = -1, ObjectNotFound = 101 }

		public ParseException(ErrorCode code, string message) : base(message) { Code = code; }

		public ErrorCode Code { get; private set; }
	}
}
