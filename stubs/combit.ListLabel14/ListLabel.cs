// Stand-in for combit.ListLabel14, the List & Label 14 report engine the quantity export prints
// and exports reports with. The engine (its designer, templates and PDF/XLS/RTF filters) is not
// available here. This stand-in has the members the program calls and exports the bound data
// itself, without a template: the report variables, then one table row per record (the lists a
// record holds as sub-tables below it), as an HTML
// table (HTML, and XLS, which spreadsheet programs read as HTML), as RTF, or as a plain text PDF
// of as many pages as its lines fill. The interactive designer is not available; Design reports a
// user abort.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace combit.ListLabel14
{
	[Flags]
	public enum LlProject { Label = 1, List = 2, FixedName = 0x4000 }

	public enum LlPrintMode { Normal, Export, Preview }

	public enum LlBoxType { None, Normal, Emptywait = 2, EmptyWait = 2 }

	public enum LlLanguage { Default, German, English, French }

	public enum LlExtensionType { Export }

	public enum LlPrintOptionString { Export, PrintDestinationFileName }

	public enum LlAutoMasterMode { None, AsFields, AsVariables }

	public class ListLabelException : Exception
	{
		public ListLabelException(string message) : base(message) { }
	}

	public class LL_User_Aborted_Exception : ListLabelException
	{
		public LL_User_Aborted_Exception() : base("The user aborted.") { }
	}

	public class LL_CannotCreateTempFile_Exception : ListLabelException
	{
		public LL_CannotCreateTempFile_Exception(string file) : base("Cannot create the file " + file + ".") { }
	}

	public class ExpressionErrorEventArgs : EventArgs
	{
		public ExpressionErrorEventArgs(string errorText) { ErrorText = errorText; }
		public string ErrorText { get; private set; }
	}

	public class AutoDefineNewPageEventArgs : EventArgs
	{
		public AutoDefineNewPageEventArgs(bool isDesignMode) { IsDesignMode = isDesignMode; }
		public bool IsDesignMode { get; private set; }
	}

	public delegate void DefinePrintOptionsHandler(object sender, EventArgs e);
	public delegate void ExpressionErrorHandler(object sender, ExpressionErrorEventArgs e);
	public delegate void AutoDefineNewPageHandler(object sender, AutoDefineNewPageEventArgs e);

	/// <summary>Report variables (name, value) in the order they were defined.</summary>
	public class VariableCollection
	{
		private readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();

		public void Add(string name, object value) { items.Add(new KeyValuePair<string, object>(name, value)); }
		public void Clear() { items.Clear(); }
		public int Count { get { return items.Count; } }
		internal IEnumerable<KeyValuePair<string, object>> Items { get { return items; } }
	}

	/// <summary>The low-level API: export options set by name.</summary>
	public class LlCore
	{
		internal readonly Dictionary<string, string> Options = new Dictionary<string, string>();

		public void LlXSetParameter(LlExtensionType type, string exportType, string key, string value)
		{
			Options[key] = value;
		}

		public void LlPrintSetOptionString(LlPrintOptionString option, string value)
		{
			Options[option.ToString()] = value;
		}
	}

	public class ListLabel : IDisposable
	{
		private readonly LlCore core = new LlCore();
		private readonly VariableCollection variables = new VariableCollection();
		private object dataSource;

		public event DefinePrintOptionsHandler DefinePrintOptions;
		public event ExpressionErrorHandler ExpressionError;
		public event AutoDefineNewPageHandler AutoDefineNewPage;

		public LlCore Core { get { return core; } }
		public VariableCollection Variables { get { return variables; } }
		public LlLanguage Language { get; set; }
		public string LicensingInfo { get; set; }
		public LlAutoMasterMode AutoMasterMode { get; set; }
		public string AutoDesignerFile { get; set; }

		public void SetDataBinding(object dataSource, string dataMember) { this.dataSource = dataSource; }

		/// <summary>The report designer is not available: reported as a user abort.</summary>
		public void Design(int userData, IntPtr parentHandle, string title, LlProject project, string projectFile, bool showFileSelect)
		{
			throw new LL_User_Aborted_Exception();
		}

		/// <summary>Exports the bound data to the destination file set in DefinePrintOptions.</summary>
		public void Print(int userData, LlProject project, string projectFile, bool showFileSelect, LlPrintMode printMode,
			LlBoxType boxType, IntPtr windowHandle, string printerName, bool showPrintOptions, string tempPath)
		{
			if (DefinePrintOptions != null) DefinePrintOptions(this, EventArgs.Empty);
			if (AutoDefineNewPage != null) AutoDefineNewPage(this, new AutoDefineNewPageEventArgs(false));
			string file;
			if (!core.Options.TryGetValue(LlPrintOptionString.PrintDestinationFileName.ToString(), out file) || string.IsNullOrEmpty(file))
			{
				if (ExpressionError != null) ExpressionError(this, new ExpressionErrorEventArgs("No export file given."));
				throw new LL_User_Aborted_Exception();
			}
			string format;
			core.Options.TryGetValue(LlPrintOptionString.Export.ToString(), out format);
			List<string> columns;
			List<string[]> rows = ReadRows(out columns);
			string text;
			string kind = (format ?? Path.GetExtension(file).TrimStart('.')).ToUpperInvariant();
			switch (kind)
			{
				case "PDF": text = ToPdf(columns, rows); break;
				case "RTF": text = ToRtf(columns, rows); break;
				default: text = ToHtml(columns, rows); break;
			}
			try
			{
				File.WriteAllText(file, text, kind == "PDF" ? Encoding.GetEncoding("iso-8859-1") : Encoding.UTF8);
			}
			catch (IOException)
			{
				throw new LL_CannotCreateTempFile_Exception(file);
			}
		}

		public void Dispose() { }

		/// <summary>The records of the data source as text: a DataTable, a list of objects, or one object.</summary>
		private List<string[]> ReadRows(out List<string> columns)
		{
			columns = new List<string>();
			List<string[]> rows = new List<string[]>();
			DataTable table = dataSource as DataTable;
			if (table != null)
			{
				foreach (DataColumn column in table.Columns) columns.Add(column.ColumnName);
				foreach (DataRow row in table.Rows)
				{
					string[] cells = new string[table.Columns.Count];
					for (int i = 0; i < cells.Length; i++) cells[i] = Convert.ToString(row[i]);
					rows.Add(cells);
				}
				return rows;
			}
			IEnumerable records = dataSource as IEnumerable;
			if (records == null || dataSource is string) records = dataSource == null ? new object[0] : new[] { dataSource };
			AddRecords(records, columns, rows, 0);
			return rows;
		}

		/// <summary>
		/// One row per record: its plain public properties, or its public fields where it has none;
		/// each list a record holds follows its row as a sub-table (its column names, then its
		/// records), indented one cell a level, as List &amp; Label prints the relations of an object
		/// data source.
		/// </summary>
		private static void AddRecords(IEnumerable records, List<string> columns, List<string[]> rows, int depth)
		{
			bool first = true;
			foreach (object record in records)
			{
				if (record == null) continue;
				List<string> names = new List<string>();
				List<string> cells = new List<string>();
				List<IEnumerable> lists = new List<IEnumerable>();
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(record);
				foreach (PropertyDescriptor property in properties)
					AddMember(property.Name, property.PropertyType, property.GetValue(record), names, cells, lists);
				if (properties.Count == 0)
					foreach (System.Reflection.FieldInfo field in record.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
						AddMember(field.Name, field.FieldType, field.GetValue(record), names, cells, lists);
				if (first)
				{
					if (depth == 0) columns.AddRange(names);
					else rows.Add(Indented(depth, names));
					first = false;
				}
				rows.Add(Indented(depth, cells));
				foreach (IEnumerable list in lists)
					AddRecords(list, columns, rows, depth + 1);
			}
		}

		private static void AddMember(string name, Type type, object value, List<string> names, List<string> cells, List<IEnumerable> lists)
		{
			if (type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type))
			{
				if (value != null) lists.Add((IEnumerable)value);
				return;
			}
			names.Add(name);
			cells.Add(Convert.ToString(value));
		}

		private static string[] Indented(int depth, List<string> cells)
		{
			cells.InsertRange(0, new string[depth]);
			for (int i = 0; i < depth; i++) cells[i] = "";
			return cells.ToArray();
		}

		private string ToHtml(List<string> columns, List<string[]> rows)
		{
			StringBuilder sb = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body>\n");
			foreach (KeyValuePair<string, object> variable in variables.Items)
				sb.AppendFormat("<p>{0}: {1}</p>\n", WebUtility.HtmlEncode(variable.Key), WebUtility.HtmlEncode(Convert.ToString(variable.Value)));
			sb.Append("<table border=\"1\">\n<tr>");
			foreach (string column in columns) sb.AppendFormat("<th>{0}</th>", WebUtility.HtmlEncode(column));
			sb.Append("</tr>\n");
			foreach (string[] row in rows)
			{
				sb.Append("<tr>");
				foreach (string cell in row) sb.AppendFormat("<td>{0}</td>", WebUtility.HtmlEncode(cell));
				sb.Append("</tr>\n");
			}
			return sb.Append("</table>\n</body></html>\n").ToString();
		}

		private string ToRtf(List<string> columns, List<string[]> rows)
		{
			StringBuilder sb = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\\f0\\fs20\n");
			foreach (string line in TextLines(columns, rows)) sb.Append(RtfEscape(line)).Append("\\par\n");
			return sb.Append("}\n").ToString();
		}

		/// <summary>A PDF with the report as lines of text (Courier), 70 lines a page.</summary>
		private string ToPdf(List<string> columns, List<string[]> rows)
		{
			List<string> lines = new List<string>(TextLines(columns, rows));
			List<string> objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null,
				"<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>" };
			StringBuilder kids = new StringBuilder();
			for (int first = 0; first == 0 || first < lines.Count; first += 70)
			{
				StringBuilder content = new StringBuilder("BT /F1 9 Tf 40 800 Td 11 TL\n");
				foreach (string line in lines.GetRange(first, Math.Min(70, lines.Count - first)))
					content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
				content.Append("ET\n");
				kids.Append(objects.Count + 1).Append(" 0 R ");
				objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
				objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "endstream");
			}
			objects[1] = "<< /Type /Pages /Kids [" + kids + "] /Count " + (objects.Count - 3) / 2 + " >>";
			StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
			List<int> offsets = new List<int>();
			for (int i = 0; i < objects.Count; i++)
			{
				offsets.Add(pdf.Length);
				pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
			}
			int xref = pdf.Length;
			pdf.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Count + 1);
			foreach (int offset in offsets) pdf.AppendFormat("{0:D10} 00000 n \n", offset);
			pdf.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Count + 1, xref);
			return pdf.ToString();
		}

		private IEnumerable<string> TextLines(List<string> columns, List<string[]> rows)
		{
			foreach (KeyValuePair<string, object> variable in variables.Items) yield return variable.Key + ": " + variable.Value;
			yield return string.Join("\t", columns.ToArray());
			foreach (string[] row in rows) yield return string.Join("\t", row);
		}

		private static string RtfEscape(string text)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in text)
			{
				if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
				else if (c == '\t') sb.Append("\\tab ");
				else if (c > 127) sb.Append("\\u").Append((int)c).Append('?');
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
