using System.Drawing.Printing;
using System.Runtime.Serialization;

namespace Brivelin.PrilaZo.Serialization
{
	/// <summary>
	/// Writes and reads printer and page settings for the document formatter, which can't write
	/// them as they are under Mono (they hold a PrinterResolutionCollection, not serializable): the
	/// printer's name and the page's paper size, margins and orientation. They are read back for
	/// the named printer where it is installed, else for the default printer.
	/// </summary>
	public class PrintSettingsSurrogate : ISerializationSurrogate
	{
		/// <summary>
		/// A selector that hands PrinterSettings and PageSettings to this surrogate.
		/// </summary>
		public static SurrogateSelector CreateSelector(StreamingContext context)
		{
			SurrogateSelector selector = new SurrogateSelector();
			PrintSettingsSurrogate surrogate = new PrintSettingsSurrogate();
			selector.AddSurrogate(typeof(PrinterSettings), context, surrogate);
			selector.AddSurrogate(typeof(PageSettings), context, surrogate);
			return selector;
		}

		public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
			PrinterSettings printer = obj as PrinterSettings;
			PageSettings page = printer != null ? printer.DefaultPageSettings : (PageSettings)obj;
			info.AddValue("PrinterName", page.PrinterSettings.PrinterName);
			// Without a valid printer the page has no values to read.
			bool withPage = page.PrinterSettings.IsValid;
			info.AddValue("WithPage", withPage);
			if (!withPage)
				return;
			PaperSize paper = page.PaperSize;
			info.AddValue("PaperName", paper.PaperName);
			info.AddValue("PaperKind", paper.RawKind);
			info.AddValue("PaperWidth", paper.Width);
			info.AddValue("PaperHeight", paper.Height);
			Margins margins = page.Margins;
			info.AddValue("Margins", new int[] { margins.Left, margins.Right, margins.Top, margins.Bottom });
			info.AddValue("Landscape", page.Landscape);
		}

		public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			PrinterSettings printer = new PrinterSettings();
			string name = info.GetString("PrinterName");
			foreach (string installed in PrinterSettings.InstalledPrinters)
			{
				if (installed == name)
					printer.PrinterName = name;
			}
			PageSettings page = obj is PrinterSettings ? printer.DefaultPageSettings : new PageSettings(printer);
			if (info.GetBoolean("WithPage"))
			{
				PaperSize paper = new PaperSize(info.GetString("PaperName"), info.GetInt32("PaperWidth"), info.GetInt32("PaperHeight"));
				paper.RawKind = info.GetInt32("PaperKind");
				page.PaperSize = paper;
				int[] margins = (int[])info.GetValue("Margins", typeof(int[]));
				page.Margins = new Margins(margins[0], margins[1], margins[2], margins[3]);
				page.Landscape = info.GetBoolean("Landscape");
			}
			return obj is PrinterSettings ? (object)printer : page;
		}
	}
}
