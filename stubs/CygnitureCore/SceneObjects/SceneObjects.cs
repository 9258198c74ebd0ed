// Stand-in for CygnitureCore (outside library): the objects of a plan (fitments, walls with their
// windows and doors, rooms, ceilings, the story), each written into and read back from one entry
// of a plan file.
using System;
using System.Collections.Generic;
using System.IO;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using CygnitureCore.Geo;
using CygnitureCore.Project;

namespace CygnitureCore.SceneObjects
{
	/// <summary>
	/// Whether an opening of a plan is a window or a door.
	/// </summary>
	public enum OpeningType
	{
		Window,
		Door
	}

	/// <summary>
	/// Direction of a wall: along Y, along X or any other.
	/// </summary>
	public enum Axis
	{
		X,
		Y,
		Free
	}

	/// <summary>
	/// An object file of the catalog: its full path and its path below the catalog root.
	/// </summary>
	public abstract class SceneObject
	{
		private string url = string.Empty;
		private string relativeUrl = string.Empty;
		private Vector3 size = new Vector3();

		public string Url
		{
			get { return url; }
			set { url = value ?? string.Empty; }
		}

		public string RelativeUrl
		{
			get { return relativeUrl; }
			set { relativeUrl = value ?? string.Empty; }
		}

		/// <summary>
		/// Width, depth and height.
		/// </summary>
		public Vector3 Size
		{
			get { return size; }
			set { size = value; }
		}

		/// <summary>
		/// The size as stored in the plan.
		/// </summary>
		public Vector3 RealSize
		{
			get { return size; }
		}

		public float Rotation { get; set; }

		protected void WriteCommon(DataRecord record)
		{
			record.Set("Url", url);
			record.Set("RelativeUrl", relativeUrl);
			record.Set("Size", size);
			record.Set("Rotation", Rotation);
		}

		protected void ReadCommon(DataRecord record)
		{
			Url = record.GetString("Url");
			RelativeUrl = record.GetString("RelativeUrl");
			size = record.GetVector("Size");
			Rotation = (float)record.GetDouble("Rotation");
		}
	}

	/// <summary>
	/// A material or texture changed on a part of a fitment: the child indices down to the part.
	/// </summary>
	public class ChangedFile
	{
		private readonly List<int> sub = new List<int>();

		public List<int> Sub
		{
			get { return sub; }
		}

		public string RelativePath { get; set; }

		public string FullPath { get; set; }
	}

	/// <summary>
	/// A piece of furniture: position on the story, size and turn about z in degrees.
	/// </summary>
	public class SceneFitment : SceneObject
	{
		private Vector3 position = new Vector3();
		private readonly List<ChangedFile> changedMaterials = new List<ChangedFile>();
		private readonly List<ChangedFile> changedTextures = new List<ChangedFile>();

		public Vector3 Position
		{
			get { return position; }
			set { position = value; }
		}

		/// <summary>
		/// The catalog root of the reading side: a fitment stored without a full path gets it below
		/// this root.
		/// </summary>
		public string RootPath { get; set; }

		public List<ChangedFile> ChangedMaterials
		{
			get { return changedMaterials; }
		}

		public List<ChangedFile> ChangedTextures
		{
			get { return changedTextures; }
		}

		public Vector3 GetPosition()
		{
			return position;
		}

		public void WriteData(ProjectData data)
		{
			DataRecord record = new DataRecord("FITMENT");
			WriteCommon(record);
			record.Set("Position", position);
			WriteChanged(record, "Mat", changedMaterials);
			WriteChanged(record, "Tex", changedTextures);
			data.AddData(record.ToString());
		}

		public void ReadData(string data)
		{
			DataRecord record = DataRecord.Parse(data);
			ReadCommon(record);
			position = record.GetVector("Position");
			ReadChanged(record, "Mat", changedMaterials);
			ReadChanged(record, "Tex", changedTextures);
			if (Url.Length == 0 && !string.IsNullOrEmpty(RootPath)) {
				Url = Path.Combine(RootPath, RelativeUrl);
			}
		}

		private static void WriteChanged(DataRecord record, string key, List<ChangedFile> list)
		{
			record.Set(key + "Count", list.Count);
			for (int i = 0; i < list.Count; i++) {
				record.Set(key + i + "Sub", string.Join(",", list[i].Sub.ConvertAll(s => s.ToString()).ToArray()));
				record.Set(key + i + "Rel", list[i].RelativePath);
				record.Set(key + i + "Full", list[i].FullPath);
			}
		}

		private static void ReadChanged(DataRecord record, string key, List<ChangedFile> list)
		{
			list.Clear();
			int count = (int)record.GetDouble(key + "Count");
			for (int i = 0; i < count; i++) {
				ChangedFile file = new ChangedFile();
				foreach (string s in record.GetString(key + i + "Sub").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) {
					file.Sub.Add(int.Parse(s));
				}
				file.RelativePath = record.GetString(key + i + "Rel");
				file.FullPath = record.GetString(key + i + "Full");
				list.Add(file);
			}
		}
	}

	/// <summary>
	/// A window or door of a wall: its center on the story, glass (outer) and frame (inner)
	/// outlines. An opening that starts at the floor is a door.
	/// </summary>
	public class SceneWindow : SceneObject
	{
		private Vector3 position = new Vector3();

		public Poly3 OuterPoly { get; set; }

		public Poly3 InnerPoly { get; set; }

		public SceneWall Wall { get; set; }

		public void SetPosition(Vector3 center)
		{
			position = new Vector3(center);
		}

		public Vector3 GetPosition()
		{
			return position;
		}

		/// <summary>
		/// Height of the opening's sill above the story.
		/// </summary>
		public double VerticalPosition
		{
			get { return position.z - Size.z / 2.0; }
		}

		public OpeningType OpeningType
		{
			get { return VerticalPosition < 0.001 ? OpeningType.Door : OpeningType.Window; }
		}

		internal void Write(DataRecord record, string prefix)
		{
			DataRecord own = new DataRecord("W");
			WriteCommon(own);
			own.Set("Position", position);
			own.Set("Outer", OuterPoly);
			own.Set("Inner", InnerPoly);
			record.Set(prefix, own.ToString());
		}

		internal static SceneWindow Read(DataRecord record, string prefix, SceneWall wall)
		{
			DataRecord own = DataRecord.Parse(record.GetString(prefix));
			SceneWindow window = new SceneWindow();
			window.ReadCommon(own);
			window.position = own.GetVector("Position");
			window.OuterPoly = own.GetPoly("Outer");
			window.InnerPoly = own.GetPoly("Inner");
			window.Wall = wall;
			return window;
		}
	}

	/// <summary>
	/// A wall: its faces, thickness, direction, the materials and textures of both sides
	/// ([side][0] below the catalog, [side][1] full path) and its openings.
	/// </summary>
	public class SceneWall : SceneObject
	{
		private readonly string[][] materialPaths = new string[2][];
		private readonly string[][] texturePaths = new string[2][];
		private readonly List<SceneWindow> windows = new List<SceneWindow>();

		public SceneWall()
		{
		}

		/// <summary>
		/// Reads a wall from its plan file entry.
		/// </summary>
		public SceneWall(string data)
		{
			DataRecord record = DataRecord.Parse(data);
			if (record.Tag != "WALL") {
				throw new InvalidDataException("Not a wall entry: " + record.Tag);
			}
			ReadCommon(record);
			Depth = record.GetDouble("Depth");
			WallAxis = (Axis)Enum.Parse(typeof(Axis), record.GetString("Axis"));
			OuterPoly = record.GetPoly("Outer");
			Poly3 inner = record.GetPoly("Inner");
			if (inner != null) {
				WallPoly = new WallPoly(inner, OuterPoly, Depth, record.GetDouble("Angle"));
			}
			for (int side = 0; side < 2; side++) {
				materialPaths[side] = new string[] { record.GetString("Mat" + side + "0"), record.GetString("Mat" + side + "1") };
				texturePaths[side] = new string[] { record.GetString("Tex" + side + "0"), record.GetString("Tex" + side + "1") };
			}
			int count = (int)record.GetDouble("Windows");
			for (int i = 0; i < count; i++) {
				windows.Add(SceneWindow.Read(record, "Window" + i, this));
			}
		}

		public string[][] MaterialPaths
		{
			get { return materialPaths; }
		}

		public string[][] TexturePaths
		{
			get { return texturePaths; }
		}

		public List<SceneWindow> Windows
		{
			get { return windows; }
		}

		public Axis WallAxis { get; set; }

		/// <summary>
		/// The wall as its two faces; null for a wall stored with its outer face only.
		/// </summary>
		public WallPoly WallPoly { get; private set; }

		public Poly3 OuterPoly { get; private set; }

		/// <summary>
		/// Thickness.
		/// </summary>
		public double Depth { get; private set; }

		/// <summary>
		/// Takes the faces of the wall; the size is its length along the bottom, thickness and the
		/// height of the inside face.
		/// </summary>
		public void SetPolys(WallPoly poly)
		{
			WallPoly = poly;
			OuterPoly = poly.Outside;
			Depth = poly.Thickness;
			Line3 center = poly.GetCenterLine();
			double height = poly.Inside.GetPointMax(Util.AxisType.Z).z - poly.Inside.GetPointMin(Util.AxisType.Z).z;
			Size = new Vector3((center.p2 - center.p1).Length, poly.Thickness, height);
		}

		public void WriteData(ProjectData data)
		{
			DataRecord record = new DataRecord("WALL");
			WriteCommon(record);
			record.Set("Depth", Depth);
			record.Set("Axis", WallAxis.ToString());
			record.Set("Outer", OuterPoly);
			if (WallPoly != null) {
				record.Set("Inner", WallPoly.Inside);
				record.Set("Angle", WallPoly.Angle);
			}
			for (int side = 0; side < 2; side++) {
				for (int i = 0; i < 2; i++) {
					record.Set("Mat" + side + i, materialPaths[side] != null ? materialPaths[side][i] : null);
					record.Set("Tex" + side + i, texturePaths[side] != null ? texturePaths[side][i] : null);
				}
			}
			record.Set("Windows", windows.Count);
			for (int i = 0; i < windows.Count; i++) {
				windows[i].Write(record, "Window" + i);
			}
			data.AddData(record.ToString());
		}
	}

	/// <summary>
	/// A floor outline with its material and texture.
	/// </summary>
	public class SceneFloor
	{
		public SceneFloor(Poly3 contour)
		{
			Contour = contour;
			MaterialPaths = new string[1][];
			TexturePaths = new string[1][];
		}

		public Poly3 Contour { get; private set; }

		public string[][] MaterialPaths { get; private set; }

		public string[][] TexturePaths { get; private set; }
	}

	/// <summary>
	/// A ceiling outline.
	/// </summary>
	public class SceneCeiling
	{
		public SceneCeiling(Poly3 contour)
		{
			Contour = contour;
		}

		public Poly3 Contour { get; private set; }
	}

	/// <summary>
	/// A room: its floor and height.
	/// </summary>
	public class SceneRoom
	{
		public SceneRoom(SceneFloor floor, double height)
		{
			Floor = floor;
			Height = height;
		}

		public SceneFloor Floor { get; private set; }

		public double Height { get; private set; }
	}

	/// <summary>
	/// The rooms and ceilings of a story, written as one entry.
	/// </summary>
	public class SceneStory
	{
		private readonly List<SceneRoom> rooms;
		private readonly List<SceneCeiling> ceilings;
		private readonly double height;

		public SceneStory(List<SceneRoom> rooms, List<SceneCeiling> ceilings, double height)
		{
			this.rooms = rooms;
			this.ceilings = ceilings;
			this.height = height;
		}

		public void WriteData(ProjectData data)
		{
			DataRecord record = new DataRecord("STORY");
			record.Set("Height", height);
			record.Set("Rooms", rooms.Count);
			for (int i = 0; i < rooms.Count; i++) {
				record.Set("Room" + i, rooms[i].Floor.Contour);
				record.Set("Room" + i + "Height", rooms[i].Height);
				string[] mat = rooms[i].Floor.MaterialPaths[0];
				string[] tex = rooms[i].Floor.TexturePaths[0];
				record.Set("Room" + i + "Mat", mat != null ? mat[0] : null);
				record.Set("Room" + i + "Tex", tex != null ? tex[0] : null);
			}
			record.Set("Ceilings", ceilings.Count);
			for (int i = 0; i < ceilings.Count; i++) {
				record.Set("Ceiling" + i, ceilings[i].Contour);
			}
			data.AddData(record.ToString());
		}
	}
}
