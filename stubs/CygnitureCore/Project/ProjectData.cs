// Stand-in for CygnitureCore (outside library): the plan file. Entries are collected and closed
// into named sections (PLAN, FITMENTS, WALLS, ..., PROJECT); the file is plain text, a header line,
// then per section a "[NAME] count" line followed by its entries, one per line, and at the end the
// entries added after the last section. Writing a file leaves only the PLAN section behind, so the
// next file (the writer's next story) starts from the plan again.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace CygnitureCore.Project
{
	public class ProjectData
	{
		private const string Header = "CygniturePlan 1";

		private readonly List<KeyValuePair<string, List<string>>> sections = new List<KeyValuePair<string, List<string>>>();
		private List<string> pending = new List<string>();

		/// <summary>
		/// Adds one entry to the section being written.
		/// </summary>
		public void AddData(string data)
		{
			pending.Add(data ?? string.Empty);
		}

		/// <summary>
		/// Adds a control code (controlCode true) or a plain number as an entry.
		/// </summary>
		public void AddData(int value, bool controlCode)
		{
			pending.Add((controlCode ? "#" : string.Empty) + value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Adds a text entry; asPath marks it as a folder (the catalog root).
		/// </summary>
		public void AddData(string data, bool asPath)
		{
			pending.Add(data ?? string.Empty);
		}

		/// <summary>
		/// Closes the entries added since the last section into the section of this name.
		/// </summary>
		public void FinishDataSection(string name)
		{
			sections.Add(new KeyValuePair<string, List<string>>(name, pending));
			pending = new List<string>();
		}

		public void WriteData(string path)
		{
			using (StreamWriter writer = new StreamWriter(path, false, new UTF8Encoding(false))) {
				writer.WriteLine(Header);
				foreach (KeyValuePair<string, List<string>> section in sections) {
					writer.WriteLine("[" + section.Key + "] " + section.Value.Count.ToString(CultureInfo.InvariantCulture));
					foreach (string entry in section.Value) {
						writer.WriteLine(Escape(entry));
					}
				}
				writer.WriteLine("[] " + pending.Count.ToString(CultureInfo.InvariantCulture));
				foreach (string entry in pending) {
					writer.WriteLine(Escape(entry));
				}
			}
			// Only the plan section stays for the next file; the rest is this file's.
			sections.RemoveAll(section => section.Key != "PLAN");
			pending = new List<string>();
		}

		/// <summary>
		/// Reads a plan file. A file that does not start with the plan header holds no sections, so
		/// PlanData stays null.
		/// </summary>
		public void LoadData(string path)
		{
			sections.Clear();
			pending = new List<string>();
			using (StreamReader reader = new StreamReader(path, Encoding.UTF8)) {
				if (reader.ReadLine() != Header) {
					return;
				}
				string line;
				List<string> current = null;
				while ((line = reader.ReadLine()) != null) {
					if (line.StartsWith("[") && line.IndexOf("] ", StringComparison.Ordinal) > 0) {
						string name = line.Substring(1, line.IndexOf("] ", StringComparison.Ordinal) - 1);
						current = new List<string>();
						if (name.Length == 0) {
							pending = current;
						} else {
							sections.Add(new KeyValuePair<string, List<string>>(name, current));
						}
						continue;
					}
					if (current == null) {
						throw new InvalidDataException("Plan file entry outside a section: " + path);
					}
					current.Add(Unescape(line));
				}
			}
		}

		/// <summary>
		/// Number of entries in all sections and after them.
		/// </summary>
		public int Count
		{
			get {
				int count = pending.Count;
				foreach (KeyValuePair<string, List<string>> section in sections) {
					count += section.Value.Count;
				}
				return count;
			}
		}

		/// <summary>
		/// The plan section (the writer's tag), or null when the file holds no plan.
		/// </summary>
		public List<string> PlanData
		{
			get { return GetSection("PLAN"); }
		}

		/// <summary>
		/// One entry per wall, or null.
		/// </summary>
		public List<string> WallData
		{
			get { return GetSection("WALLS"); }
		}

		/// <summary>
		/// The section name, then one entry per fitment.
		/// </summary>
		public List<string> FitmentDataArray
		{
			get {
				List<string> list = new List<string>();
				list.Add("FITMENTS");
				List<string> fitments = GetSection("FITMENTS");
				if (fitments != null) {
					list.AddRange(fitments);
				}
				return list;
			}
		}

		public List<string> GetSection(string name)
		{
			foreach (KeyValuePair<string, List<string>> section in sections) {
				if (section.Key == name) {
					return section.Value;
				}
			}
			return null;
		}

		private static string Escape(string entry)
		{
			return entry.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		private static string Unescape(string line)
		{
			StringBuilder sb = new StringBuilder(line.Length);
			for (int i = 0; i < line.Length; i++) {
				if (line[i] == '\\' && i + 1 < line.Length) {
					char c = line[++i];
					sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				} else {
					sb.Append(line[i]);
				}
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// One entry of a plan file: a type tag and named values ("TAG;key=value;...", values URL-escaped).
	/// </summary>
	public class DataRecord
	{
		private readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public DataRecord(string tag)
		{
			Tag = tag;
		}

		public string Tag { get; private set; }

		public static DataRecord Parse(string entry)
		{
			string[] parts = entry.Split(';');
			DataRecord record = new DataRecord(parts[0]);
			for (int i = 1; i < parts.Length; i++) {
				int eq = parts[i].IndexOf('=');
				if (eq > 0) {
					record.values[parts[i].Substring(0, eq)] = Uri.UnescapeDataString(parts[i].Substring(eq + 1));
				}
			}
			return record;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(Tag);
			foreach (KeyValuePair<string, string> pair in values) {
				sb.Append(';').Append(pair.Key).Append('=').Append(Uri.EscapeDataString(pair.Value));
			}
			return sb.ToString();
		}

		public void Set(string key, string value)
		{
			values[key] = value ?? string.Empty;
		}

		public string GetString(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : string.Empty;
		}

		public void Set(string key, double value)
		{
			values[key] = value.ToString("R", CultureInfo.InvariantCulture);
		}

		public double GetDouble(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? double.Parse(value, CultureInfo.InvariantCulture) : 0.0;
		}

		public void Set(string key, Brivelin.CyMath.Vector3 v)
		{
			values[key] = Point(v);
		}

		public Brivelin.CyMath.Vector3 GetVector(string key)
		{
			string value;
			return values.TryGetValue(key, out value) && value.Length > 0 ? ParsePoint(value) : new Brivelin.CyMath.Vector3();
		}

		public void Set(string key, Brivelin.CyMath.Geo3D.Poly3 poly)
		{
			if (poly == null) {
				return;
			}
			StringBuilder sb = new StringBuilder();
			foreach (Brivelin.CyMath.Vector3 p in poly.Points) {
				if (sb.Length > 0) {
					sb.Append(' ');
				}
				sb.Append(Point(p));
			}
			values[key] = sb.ToString();
		}

		/// <summary>
		/// The closed polygon stored under the key, or null.
		/// </summary>
		public Brivelin.CyMath.Geo3D.Poly3 GetPoly(string key)
		{
			string value;
			if (!values.TryGetValue(key, out value)) {
				return null;
			}
			Brivelin.CyMath.Geo3D.Poly3 poly = new Brivelin.CyMath.Geo3D.Poly3();
			foreach (string p in value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
				poly.Points.Add(ParsePoint(p));
			}
			poly.Closed = true;
			return poly;
		}

		private static string Point(Brivelin.CyMath.Vector3 v)
		{
			return v.x.ToString("R", CultureInfo.InvariantCulture) + "," + v.y.ToString("R", CultureInfo.InvariantCulture) + "," + v.z.ToString("R", CultureInfo.InvariantCulture);
		}

		private static Brivelin.CyMath.Vector3 ParsePoint(string s)
		{
			string[] c = s.Split(',');
			return new Brivelin.CyMath.Vector3(double.Parse(c[0], CultureInfo.InvariantCulture), double.Parse(c[1], CultureInfo.InvariantCulture), double.Parse(c[2], CultureInfo.InvariantCulture));
		}
	}
}
