// Stand-in for Easy Save 2 (ES2): values saved under "File.txt?tag=Name" in plain text files under Application.persistentDataPath.
// One line per tag: tag, type, then the values (one for a single value, each item for a list), tab-separated and escaped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class ES2
{
	const string NullItem = "\\0";

	public static void Save<T>(T value, string path)
	{
		var fields = new List<string>();
		if (value == null)
			fields.Add("null");
		else if (value is IEnumerable items && !(value is string))
		{
			fields.Add("List<" + typeof(T).GetGenericArguments()[0].Name + ">");
			foreach (object item in items)
				fields.Add(Escape(item));
		}
		else
		{
			fields.Add(typeof(T).Name);
			fields.Add(Escape(value));
		}
		var tags = Read(path, out string file, out string tag);
		tags[tag] = fields.ToArray();
		Write(file, tags);
	}

	// A missing tag (or a saved null) loads as default: null for strings and lists.
	public static T Load<T>(string path)
	{
		string[] fields = Find(path);
		return fields == null || fields.Length < 2 ? default : To<T>(fields[1]);
	}

	public static List<T> LoadList<T>(string path)
	{
		string[] fields = Find(path);
		return fields == null ? null : fields.Skip(1).Select(To<T>).ToList();
	}

	// With a tag: whether that tag is in the file; without: whether the file exists.
	public static bool Exists(string path)
	{
		var tags = Read(path, out string file, out string tag);
		return tag == null ? File.Exists(file) : tags.ContainsKey(tag);
	}

	// With a tag: removes that tag; without: removes the file.
	public static void Delete(string path)
	{
		var tags = Read(path, out string file, out string tag);
		if (tag == null)
			File.Delete(file);
		else if (tags.Remove(tag))
			Write(file, tags);
	}

	static string[] Find(string path)
	{
		var tags = Read(path, out string file, out string tag);
		return tags.TryGetValue(tag ?? "", out string[] fields) && fields[0] != "null" ? fields : null;
	}

	static Dictionary<string, string[]> Read(string path, out string file, out string tag)
	{
		int q = path.IndexOf('?');
		file = Application.persistentDataPath + "/" + (q < 0 ? path : path.Substring(0, q));
		tag = q < 0 ? null : path.Substring(q + 1).Replace("tag=", "");
		var tags = new Dictionary<string, string[]>();
		if (File.Exists(file))
			foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length > 1)
					tags[Unescape(parts[0])] = parts.Skip(1).ToArray();
			}
		return tags;
	}

	static void Write(string file, Dictionary<string, string[]> tags)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllLines(file, tags.Select(t => Escape(t.Key) + "\t" + string.Join("\t", t.Value)), Encoding.UTF8);
	}

	static T To<T>(string field)
	{
		string s = Unescape(field);
		return s == null ? default : (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture);
	}

	static string Escape(object value)
	{
		if (value == null)
			return NullItem;
		return Convert.ToString(value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
	}

	static string Unescape(string s)
	{
		if (s == NullItem)
			return null;
		var sb = new StringBuilder();
		for (int i = 0; i < s.Length; ++i)
		{
			char c = s[i];
			if (c == '\\' && i + 1 < s.Length)
			{
				c = s[++i];
				c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
			}
			sb.Append(c);
		}
		return sb.ToString();
	}
}
