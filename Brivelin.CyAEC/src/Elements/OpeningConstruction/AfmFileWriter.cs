/*
 * Turns a Construction into an AFM text file. Write fills an AfmSections buffer in a fixed order:
 * general values, raster axes, numbered size and parameter sections, the frame, then one section
 * per casement. AfmSections then writes the sections in the order they were first touched. The
 * helpers only add keys to named sections. A null construction throws, but any exception raised
 * while filling or writing is logged and turned into a false result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// Writes a construction as an AFM file (sections and keys in hundredths, as the AFM loader
	/// of the opening construction plug-in reads them). The construction's width and height are
	/// written as the parameters "Breite" and "Hoehe" over the whole raster. The option "Name",
	/// when set, names the construction in the file.
	/// </summary>
	public class AfmFileWriter : IConstructionWriter
	{
		public const string FileExtension = ".afm";

		private readonly FileTypeDescriptionList fileTypeDescriptions;
		/// <summary>
		/// Write reads only the "Name" entry; when it is not a non-empty string, the construction's
		/// own name is used.
		/// </summary>
		private readonly WriterOptions writerOptions = new WriterOptions();

		public AfmFileWriter()
		{
			fileTypeDescriptions = new FileTypeDescriptionList(1);
			fileTypeDescriptions.Add(new FileTypeDescription(ResourceHelper.GetString("strOpeningConstructionFileDescription"), FileExtension));
		}

		public string Name
		{
			get { return "AFM Window Construction Writer"; }
		}

		public FileTypeDescriptionList SupportedFileTypes
		{
			get { return fileTypeDescriptions; }
		}

		public WriterOptions WriterOptions
		{
			get { return writerOptions; }
		}

		/// <summary>
		/// Returns true only when nothing threw and the file exists afterwards.
		/// </summary>
		public bool Write(Construction construction, string fileName)
		{
			if (construction == null)
				throw new BaseArgumentNullException("construction");
			try
			{
				AfmSections ini = new AfmSections();
				string name = writerOptions["Name"] as string;
				// The as cast treats an option value that is not a string the same as no option at
				// all.
				ini.SetValue("Allgemeines", "Name", string.IsNullOrEmpty(name) ? construction.Name : name);
				ini.SetValue("Allgemeines", "Tuer", construction.IsDoor);
				// The flag comes first, then the height: a used parapet height of 0.9 gives the
				// values 1 and 0.9.
				ini.SetValues("Allgemeines", "BRH", new double[] { construction.UseParapetHeight ? 1 : 0, construction.ParapetHeight });

				Raster raster = construction.Raster;
				// Axis keys are numbered from 1, so fields of 1.0 and 0.5 give X1 = 100 and X2 =
				// 50.
				for (int i = 0; i < raster.FieldsX.Count; i++)
					ini.SetValue("Achsen", "X" + (i + 1), raster.FieldsX[i] * 100.0);
				for (int i = 0; i < raster.FieldsY.Count; i++)
					ini.SetValue("Achsen", "Y" + (i + 1), raster.FieldsY[i] * 100.0);

				// One counter numbers both the size and the parameter sections: width takes 1,
				// height 2, and the parameters follow from 3 in list order.
				int section = 1;
				// Width runs from node (0,0) to (FieldsX.Count,0) across the whole raster, so
				// three columns give Knoten2 = 3, 0; height does the same along Y.
				WriteSize(ini, section++, "Breite", construction.Width, raster.FieldsX.Count, 0);
				WriteSize(ini, section++, "Hoehe", construction.Height, 0, raster.FieldsY.Count);
				foreach (Parameter p in construction.Parameters)
					WriteParameter(ini, section++, p);

				ini.SetValue("Rahmen", "Name", construction.Frame.Name);
				ini.SetValue("Rahmen", "Rahmendicke", construction.Frame.Profile.Depth * 100.0);
				// The profile width is followed by five zeros.
				ini.SetValues("Rahmen", "RahmenDefaults", new double[] { construction.Frame.Profile.Width * 100.0, 0, 0, 0, 0, 0 });
				WriteElements(ini, "Rahmen", construction.Frame);

				// Casement sections are numbered from 1 in list order.
				for (int i = 0; i < construction.Casements.Count; i++)
					WriteCasement(ini, "Fluegel" + (i + 1), construction.Casements[i]);

				ini.Write(fileName);
				return File.Exists(fileName);
			}
			catch (Exception e)
			{
				Logging.Log(this, "Write", e, LoggingType.Error);
				return false;
			}
		}

		private static void WriteSize(AfmSections ini, int index, string name, double length, int nodeX, int nodeY)
		{
			string section = "Masz" + index;
			ini.SetValue(section, "Name", name);
			ini.SetValues(section, "Laenge", new double[] { length * 100.0, 40 });
			ini.SetValues(section, "Knoten1", new double[] { 0, 0 });
			ini.SetValues(section, "Knoten2", new double[] { nodeX, nodeY });
		}

		private static void WriteParameter(AfmSections ini, int index, Parameter p)
		{
			string section = "Masz" + index;
			ini.SetValue(section, "Name", p.Name);
			// The distance is written without its sign, so -0.05 and 0.05 both give 5.
			ini.SetValues(section, "Laenge", new double[] { p.Length * 100.0, Math.Abs(p.Distance) * 100.0 });
			ParameterFrame frame = p as ParameterFrame;
			if (frame != null)
			{
				// The frame point is written as its offset from the first node.
				Vector2 node = p.Node0.Position;
				// A node at (1.0, 2.0) with a frame point at (1.2, 2.5) gives the offsets 20 and
				// 50 after the two node numbers.
				ini.SetValues(section, "Knoten1", new double[] { p.Node0.NodeX, p.Node0.NodeY, (frame.FramePos.x - node.x) * 100.0, (frame.FramePos.y - node.y) * 100.0 });
			}
			else
				ini.SetValues(section, "Knoten1", new double[] { p.Node0.NodeX, p.Node0.NodeY });
			ini.SetValues(section, "Knoten2", new double[] { p.Node1.NodeX, p.Node1.NodeY });
			// The third node key appears only for parameters that have a Node2.
			if (p.Node2 != null)
				ini.SetValues(section, "Knoten3", new double[] { p.Node2.NodeX, p.Node2.NodeY });
			// The first value is the flag and the scaled lengths follow, so only = true with
			// lengths 0.6 and 0.8 gives 1, 60, 80; a flag with no lengths writes just 1.
			if (p.FixedLengthsOnly || p.FixedLengths.Count > 0)
			{
				double[] values = new double[p.FixedLengths.Count + 1];
				values[0] = p.FixedLengthsOnly ? 1 : 0;
				for (int i = 0; i < p.FixedLengths.Count; i++)
					values[i + 1] = p.FixedLengths[i] * 100.0;
				ini.SetValues(section, "Fixed", values);
			}
		}

		/// <summary>
		/// Z keys count only the elements actually written, from 1. An element that is neither an
		/// ElementFrameExtension nor an ElementFrame is skipped without using up a number. External
		/// extensions get nine values and other extensions seven; a bar gets its two node pairs,
		/// then width, depth and zeros.
		/// </summary>
		private static void WriteElements(AfmSections ini, string section, FrameBase frame)
		{
			int index = 1;
			foreach (ElementBase element in frame.Elements)
			{
				double w = element.Profile.Width * 100.0, d = element.Profile.Depth * 100.0;
				double[] values = null;
				ElementFrameExtension ext = element as ElementFrameExtension;
				ElementFrame bar = element as ElementFrame;
				if (ext != null && ext.External)
					values = new double[] { ext.PosID, w, d, 0, 0, 0, 0, 0, 0 };
				else if (ext != null)
					values = new double[] { ext.PosID, w, d, 0, 0, 0, 0 };
				else if (bar != null)
					values = new double[] { bar.Node1.NodeX, bar.Node1.NodeY, bar.Node2.NodeX, bar.Node2.NodeY, w, d, 0, 0, 0, 0, 0 };
				if (values != null)
					ini.SetValues(section, "Z" + index++, values);
			}
		}

		private static void WriteCasement(AfmSections ini, string section, Casement casement)
		{
			ini.SetValues(section, "Typ", ShapeCode(casement));
			ini.SetValue(section, "Name", casement.Name);
			ini.SetValue(section, "Rahmendicke", casement.Profile.Depth * 100.0);
			ini.SetValues(section, "RahmenDefaults", new double[] { casement.Profile.Width * 100.0, 0, 0, 0, 0, 0 });
			// The offset is negated, so 0.03 is written as -3.
			ini.SetValue(section, "Z-Versatz", casement.DepthOffset * -100.0);
			ini.SetValues(section, "Knoten1", new double[] { casement.NodeLeftBottom.NodeX, casement.NodeLeftBottom.NodeY });
			ini.SetValues(section, "Knoten2", new double[] { casement.NodeRightTop.NodeX, casement.NodeRightTop.NodeY });
			if (casement.NodeLeftOutside != null)
				ini.SetValues(section, "KnotenAL", new double[] { casement.NodeLeftOutside.NodeX, casement.NodeLeftOutside.NodeY });
			if (casement.NodeRightOutside != null)
				ini.SetValues(section, "KnotenAR", new double[] { casement.NodeRightOutside.NodeX, casement.NodeRightOutside.NodeY });
			// The enum values index the code tables, so the table order must follow the enum
			// order. A value past the end of a table throws, and Write then returns false.
			ini.SetValue(section, "Gangart", TypeCodes[(int)casement.Type]);
			ini.SetValue(section, "Anschlag", HingeCodes[(int)casement.Hinge]);
			ini.SetValue(section, "Mit Rahmen", casement.CreateFrame);
			ini.SetValue(section, "ZuerstAufgehend", casement.OpensFirst);
			ini.SetValue(section, "OeffSeite", casement.OpensOutside ? "Au" : "In");
			ini.SetValue(section, "TuerElem", casement.IsDoor);

			CasementPolygon polygon = casement as CasementPolygon;
			if (polygon != null)
			{
				// X is negated for p2 and p4, and Y for p1 and p2; a p2.x of 0.1 gives X2 = -10.
				Quadrangle2 t = polygon.Translation;
				ini.SetValue(section, "X1", t.p1.x * 100.0);
				ini.SetValue(section, "X2", -t.p2.x * 100.0);
				ini.SetValue(section, "X3", t.p3.x * 100.0);
				ini.SetValue(section, "X4", -t.p4.x * 100.0);
				ini.SetValue(section, "Y1", -t.p1.y * 100.0);
				ini.SetValue(section, "Y2", -t.p2.y * 100.0);
				ini.SetValue(section, "Y3", t.p3.y * 100.0);
				ini.SetValue(section, "Y4", t.p4.y * 100.0);
			}
			CasementArch arch = casement as CasementArch;
			if (arch != null)
			{
				ini.SetValue(section, "Stich", arch.ArchRiseTop * 100.0);
				ini.SetValue(section, "Stich unten", arch.ArchRiseBottom * 100.0);
				ini.SetValue(section, "Korbbogen", arch.ArchType == ArchType.ThreeCentered);
			}
			CasementArchHalf half = casement as CasementArchHalf;
			if (half != null)
				ini.SetValue(section, "Gespiegelt", half.Mirrored);
			// Casements pass through the same element writer as the frame, with their Z keys in
			// their own section.
			WriteElements(ini, section, casement);
		}

		private static readonly string[] TypeCodes = { "Fe", "Dr", "Ki", "Kl", "DK", "HD", "Sw", "We", "Sc", "HS", "Fa", "HSK", "Pen" };

		private static readonly string[] HingeCodes = { "Li", "Re", "Ob", "Un" };

		/// <summary>
		/// The pair of numbers of the casement's shape: 1 1 rectangle, 1 2 polygon, 3 4 circle,
		/// 2 3 and 5 6 round and pointed arch, 4 5 and 6 7 their halves.
		/// </summary>
		private static double[] ShapeCode(Casement casement)
		{
			// CasementArchHalf is tested before CasementArch, so a casement of both types gets the
			// half pair; pointed is read from the arch cast.
			CasementArch arch = casement as CasementArch;
			bool pointed = arch != null && arch.ArchType == ArchType.Pointed;
			if (casement is CasementArchHalf)
				return pointed ? new double[] { 6, 7 } : new double[] { 4, 5 };
			if (arch != null)
				return pointed ? new double[] { 5, 6 } : new double[] { 2, 3 };
			if (casement is CasementCircle)
				return new double[] { 3, 4 };
			if (casement is CasementPolygon)
				return new double[] { 1, 2 };
			return new double[] { 1, 1 };
		}
	}

	/// <summary>
	/// The sections of an AFM file as they are filled, written in the INI form IniFile reads
	/// (IniFile itself only changes sections it has read). The sections format the values.
	/// </summary>
	internal class AfmSections
	{
		/// <summary>
		/// This list runs parallel to keys: keys[i] holds the key names of sections[i] in the order
		/// they were first set.
		/// </summary>
		private readonly List<IniFileSection> sections = new List<IniFileSection>();
		private readonly List<List<string>> keys = new List<List<string>>();

		private IniFileSection Section(string name, string key)
		{
			// Sections are matched by exact name, and a new one is appended, so the file keeps
			// sections in the order they were first used.
			int index = sections.FindIndex(delegate(IniFileSection s) { return s.Name == name; });
			if (index < 0)
			{
				sections.Add(new IniFileSection(name));
				keys.Add(new List<string>());
				index = sections.Count - 1;
			}
			// A key is recorded once, so setting it again changes its value but not its place in
			// the file.
			if (!keys[index].Contains(key))
				keys[index].Add(key);
			return sections[index];
		}

		public void SetValue(string section, string key, string value)
		{
			Section(section, key).SetValue(key, value);
		}

		public void SetValue(string section, string key, bool value)
		{
			Section(section, key).SetValue(key, value);
		}

		public void SetValue(string section, string key, double value)
		{
			Section(section, key).SetValue(key, value);
		}

		public void SetValues(string section, string key, double[] values)
		{
			Section(section, key).SetValues(key, values);
		}

		public void Write(string path)
		{
			// Any existing file is overwritten, and the text uses the platform's default encoding.
			using (StreamWriter writer = new StreamWriter(path, false, Encoding.Default))
			{
				for (int i = 0; i < sections.Count; i++)
				{
					// A blank line separates sections but never comes before the first one.
					if (i > 0)
						writer.WriteLine(string.Empty);
					writer.WriteLine("[{0}]", sections[i].Name);
					foreach (string key in keys[i])
						writer.WriteLine("{0}={1}", key, sections[i][key]);
				}
			}
		}
	}
}
