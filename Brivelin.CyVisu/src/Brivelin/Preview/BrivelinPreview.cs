/*
 * Hosts a 3D scene in a WinForms control: a scene graph, a camera and lights that the control
 * owns, drawn by a renderer created lazily on first paint or pick once the window handle exists.
 * Property setters for display and background options store the value, push every setting to an
 * existing renderer through ApplySettings, then invalidate so OnPaint redraws. Mouse handlers turn
 * drags into orbit or pan, and turn a left click without a drag into picking. A pick either
 * selects an object and raises events or, while a measurement pick is running, goes to
 * MeasureClick. Snap points and measurements are edited through index-based methods, and
 * notifications go both to .NET events and to an optional COM callback object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace Brivelin.Preview
{
	/// <summary>
	/// A window showing a 3D scene: a scene graph with its own camera, drawn by an OpenGL
	/// renderer where one can be had and else by the ray tracer. The mouse orbits (left button),
	/// pans (right button) and zooms (wheel) the view, a click picks the object under the
	/// cursor. The preview also keeps snap points and measurements for the dialogs using it.
	/// </summary>
	[ToolboxItem(true)]
	public class BrivelinPreview : UserControl, IBrivelinPreview
	{
		/// <summary>
		/// Created once in the constructor and never replaced; ClearScene empties it rather than
		/// making a new one, so references handed out through Scene stay valid.
		/// </summary>
		private readonly ISceneGraph scene;
		/// <summary>
		/// Marked internal at creation; all view operations (zoom, orbit, move, ShowAll) change
		/// this node in place.
		/// </summary>
		private readonly ICameraNode camera;
		/// <summary>
		/// Null until the Renderer property first runs with a window handle, and reset to null when
		/// the handle is destroyed; code that must not create it reads this field directly.
		/// </summary>
		private IRenderer renderer;
		/// <summary>
		/// True when the fallback image renderer was chosen, in which case OnPaint must copy its
		/// picture to the screen itself.
		/// </summary>
		private bool rendererIsImage;
		/// <summary>
		/// Kept in step with each node's Selected flag by the CurrentObject setter; ClearScene sets
		/// the field directly and skips that setter.
		/// </summary>
		private ISceneNode currentObject;
		/// <summary>
		/// Snap points used while no object is selected; see SnapPointList.
		/// </summary>
		private readonly Vector3List ownSnapPoints = new Vector3List();
		/// <summary>
		/// State of one mouse drag: the last position for computing deltas, the button that started
		/// it (None when no drag), and whether the mouse moved, which makes the release a drag
		/// rather than a click.
		/// </summary>
		private Point lastMouse;
		private MouseButtons dragButton = MouseButtons.None;
		private bool dragged;
		/// <summary>
		/// Measurement-picking state: measureStart is null until the first point of a pair is
		/// clicked, measureNode is the node hit there, and chainMeasure keeps picking after each
		/// measurement.
		/// </summary>
		private bool pickingMeasurement;
		private bool chainMeasure;
		private ISceneNode measureNode;
		private Vector3 measureStart;
		/// <summary>
		/// Optional COM sink; when set, it receives the same notifications as the .NET events plus
		/// raw mouse and key input.
		/// </summary>
		private IBrivelinPreviewEvents comEvents;

		private BackgroundMode backgroundMode = BackgroundMode.SingleColor;
		private string backpicURL = string.Empty;
		private Color backgroundColor = Color.FromArgb(128, 128, 128);
		private Color backgroundTopColor = Color.LightSkyBlue;
		private Color backgroundHighColor = Color.White;
		private Color backgroundLowColor = Color.Tan;
		private Color backgroundBottomColor = Color.SaddleBrown;
		private string objectURL = string.Empty;
		private DisplayMode displayMode = DisplayMode.GouraudTextured;
		private AntialiasMode rayAntialias = AntialiasMode.None;
		private bool fixedLines;
		private Color fixedLineColor = Color.Black;
		private bool snapPointsVisible;
		private int snapPointRadius = 5;
		private Color snapPointColor = Color.Yellow;
		private Color snapPointHighlightColor = Color.Red;
		private double snapPointTransparency;
		/// <summary>
		/// -1 means no snap point is highlighted.
		/// </summary>
		private int highlightedSnapPoint = -1;
		private bool measurementsVisible = true;
		private double measurementFactor = 1.0;
		private string measurementLabel = "m";
		private SnapFlags snapsOn = SnapFlags.SnapOnNothing;
		private double pickRadius = 5.0;
		private bool uiEnabled = true;
		private bool internalLightsOn = true;
		/// <summary>
		/// The three lights from the latest AddInternalLights call, kept so InternalLightsOn can
		/// switch them together.
		/// </summary>
		private readonly List<ILightNode> internalLights = new List<ILightNode>();

		public event PickedEventFunc ObjectPicked;
		public event PickedEventFunc ObjectClicked;
		public event PickedEventFunc ObjectMoved;
		public event PickedEventFunc ObjectBeginMove;
		public event PickedEventFunc ObjectEndMove;
		public event PickedEventFunc ObjectAdded;
		public event PickedEventFunc ObjectSnapped;
		public event SnapPointAddedEventFunc SnapPointAdded;
		public event MeasurementAddedEventFunc MeasurementAdded;
		public event PickMeasurementCanceledEventFunc PickMeasurementCanceled;
		public event RaytraceProgressEventFunc RaytraceProgressAbort;

		/// <summary>
		/// SceneManager is initialized before any scene object is created. The control styles make
		/// OnPaint paint the whole control, with no separate background erase.
		/// </summary>
		public BrivelinPreview()
		{
			SceneManager.StartupInitialize();
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque, true);
			scene = SceneManager.CreateSceneGraph();
			camera = SceneManager.CreateCameraNode();
			camera.IsInternal = true;
			// Needs the scene graph, so it runs after the graph is created.
			AddInternalLights();
			// Auto-properties start false, so these assignments give the defaults of MenuEnabled
			// and ObjectsLightsOn.
			MenuEnabled = true;
			ObjectsLightsOn = true;
			PhiPsiLocked = false;
		}

		#region Properties
		[DefaultValue(true)] public bool MenuEnabled { get; set; }
		public BackgroundMode BackgroundMode { get { return backgroundMode; } set { backgroundMode = value; ApplySettings(); } }

		/// <summary>The background picture's file; an empty name removes the picture.</summary>
		public string BackpicURL
		{
			get { return backpicURL; }
			set
			{
				// Null is stored as empty so CopySettingsTo can test Length.
				backpicURL = value ?? string.Empty;
				ApplySettings();
			}
		}

		/// <summary>
		/// Each of these setters stores the color and pushes all settings to an existing renderer;
		/// with no renderer yet, the values are copied when it is created.
		/// </summary>
		public Color BackgroundColor { get { return backgroundColor; } set { backgroundColor = value; ApplySettings(); } }
		public Color BackgroundTopColor { get { return backgroundTopColor; } set { backgroundTopColor = value; ApplySettings(); } }
		public Color BackgroundHighColor { get { return backgroundHighColor; } set { backgroundHighColor = value; ApplySettings(); } }
		public Color BackgroundLowColor { get { return backgroundLowColor; } set { backgroundLowColor = value; ApplySettings(); } }
		public Color BackgroundBottomColor { get { return backgroundBottomColor; } set { backgroundBottomColor = value; ApplySettings(); } }

		/// <summary>Setting a file name clears the scene and shows the object of that file.</summary>
		public string ObjectURL
		{
			get { return objectURL; }
			set
			{
				objectURL = value ?? string.Empty;
				// The scene is cleared even when the new name is empty or fails to load, leaving
				// an empty scene with the internal lights; ShowAll runs only after a successful
				// load.
				ClearScene();
				if (objectURL.Length > 0 && AddObject(objectURL) != null)
					ShowAll();
			}
		}

		public DisplayMode DisplayMode { get { return displayMode; } set { displayMode = value; ApplySettings(); } }

		/// <summary>The distance of the camera from its target.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double Zoom
		{
			get { return camera.Position.GetDistanceTo(camera.Target); }
			set
			{
				// Zero or negative distances are ignored. The camera keeps its direction and moves
				// along it: with value 10, direction (0,0,1) and the target at the origin, the
				// camera ends at (0,0,-10).
				if (value <= 0.0) return;
				Vector3 dir = camera.Direction;
				camera.Position = camera.Target - dir * value;
				Redraw();
			}
		}

		public bool Ortho { get { return camera.Ortho; } set { camera.Ortho = value; Redraw(); } }

		/// <summary>The selected object; selecting one deselects the one before.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ISceneNode CurrentObject
		{
			get { return currentObject; }
			set
			{
				// Clears the old selection before setting the new one, so this property leaves at
				// most one node marked Selected; assigning the same node again keeps it selected.
				if (currentObject != null) currentObject.Selected = false;
				currentObject = value;
				if (currentObject != null) currentObject.Selected = true;
				Redraw();
			}
		}

		[Browsable(false)] public ISceneGraph Scene { get { return scene; } }
		[Browsable(false)] public ICameraNode Camera { get { return camera; } }
		/// <summary>
		/// Read only by Raytrace; it is not pushed to the on-screen renderer.
		/// </summary>
		public AntialiasMode RayAntialias { get { return rayAntialias; } set { rayAntialias = value; } }

		/// <summary>The preview's own lights, used for objects that bring none.</summary>
		public bool InternalLightsOn
		{
			get { return internalLightsOn; }
			set
			{
				internalLightsOn = value;
				// Only the lights from the latest AddInternalLights call are in the list.
				foreach (ILightNode light in internalLights) light.Enabled = value;
				Redraw();
			}
		}

		public bool ObjectsLightsOn { get; set; }
		public bool FixedLines { get { return fixedLines; } set { fixedLines = value; ApplySettings(); } }
		public Color FixedLineColor { get { return fixedLineColor; } set { fixedLineColor = value; ApplySettings(); } }
		public bool SnapPointsVisible { get { return snapPointsVisible; } set { snapPointsVisible = value; ApplySettings(); } }
		public int SnapPointRadius { get { return snapPointRadius; } set { snapPointRadius = value; ApplySettings(); } }
		public Color SnapPointColor { get { return snapPointColor; } set { snapPointColor = value; ApplySettings(); } }
		public Color SnapPointHighlightColor { get { return snapPointHighlightColor; } set { snapPointHighlightColor = value; ApplySettings(); } }
		public double SnapPointTransparency { get { return snapPointTransparency; } set { snapPointTransparency = value; ApplySettings(); } }
		/// <summary>
		/// Counts the list in effect, so the value changes when CurrentObject changes.
		/// </summary>
		[Browsable(false)] public int SnapPointCount { get { return SnapPointList.Count; } }

		/// <summary>The snap points edited: those of the current object, which its file keeps; the preview's own without one.</summary>
		private IVector3List SnapPointList { get { return currentObject != null ? currentObject.SnapPoints : ownSnapPoints; } }
		public bool DrawSnapGhost { get; set; }
		public double SnapRadius { get; set; }
		public bool SnapEnabled { get; set; }
		public bool SnapEditing { get; set; }
		[Browsable(false)] public int MeasurementCount { get { return scene.Measures.Count; } }
		public bool MeasurementsVisible { get { return measurementsVisible; } set { measurementsVisible = value; ApplySettings(); } }

		/// <summary>Factor and unit label given to measurements made from now on.</summary>
		public double MeasurementFactor { get { return measurementFactor; } set { measurementFactor = value; } }
		public string MeasurementLabel { get { return measurementLabel; } set { measurementLabel = value; } }
		public SnapFlags SnapsOn { get { return snapsOn; } set { snapsOn = value; } }
		public double PickRadius { get { return pickRadius; } set { pickRadius = value; } }

		/// <summary>Whether the mouse may move the view and pick objects.</summary>
		public bool UIEnabled { get { return uiEnabled; } set { uiEnabled = value; } }

		/// <summary>While set, the mouse can't turn, pan or zoom the view; clicks still pick.</summary>
		public bool ViewLocked { get; set; }
		public bool PhiPsiLocked { get; set; }
		/// <summary>
		/// Write-only: the COM sink can be set or replaced, and null switches it off.
		/// </summary>
		[Browsable(false)] public IBrivelinPreviewEvents COMEventCollback { set { comEvents = value; } }
		public string TextureBasePath { get; set; }
		public string ObjectBasePath { get; set; }
		public string MaterialBasePath { get; set; }
		public bool ShowFaceNormals { get; set; }
		public bool ShowVertexNormals { get; set; }
		public bool AllowBrivelinTransfer { get; set; }

		/// <summary>True while a measurement is being picked with the mouse.</summary>
		[Browsable(false)] public bool UIBlocked { get { return pickingMeasurement; } }
		#endregion

		#region View
		/// <summary>Moves the camera back along its direction until the whole scene is in view.</summary>
		public void ShowAll()
		{
			// The camera keeps its direction, and its distance is the radius divided by the sine
			// of half the field of view, so the bounding sphere fits the view cone. For radius 2
			// and a half-angle whose sine is 0.5, the camera ends 4 units from the center.
			IBounds bounds = scene.WorldBounds;
			double radius = bounds.SphereRadius;
			// A radius at or below 1e-8, such as an empty or point-sized scene, leaves the view
			// unchanged.
			if (radius <= 1e-8) return;
			Vector3 dir = camera.Direction;
			double distance = radius / Math.Sin(camera.FieldOfView / 2.0);
			camera.Target = bounds.SphereCenter;
			camera.Position = bounds.SphereCenter - dir * distance;
			Redraw();
		}

		public void Redraw()
		{
			// Only invalidates; drawing happens later in OnPaint, so several changes in a row cost
			// one paint.
			Invalidate();
		}

		/// <summary>Turns the camera around its target; angles in degrees.</summary>
		public void RotateViewLeft(double angle, bool redraw) { Orbit(-angle, 0, redraw); }
		/// <summary>
		/// Right and up add the angle to phi and psi; left and down subtract it.
		/// </summary>
		public void RotateViewRight(double angle, bool redraw) { Orbit(angle, 0, redraw); }
		public void RotateViewUp(double angle, bool redraw) { Orbit(0, angle, redraw); }
		public void RotateViewDown(double angle, bool redraw) { Orbit(0, -angle, redraw); }

		private void Orbit(double dPhi, double dPsi, bool redraw)
		{
			// PhiPsiLocked blocks every orbit, including the left-button drag in OnMouseMove.
			if (PhiPsiLocked) return;
			camera.SetPhiPsi(camera.Phi + dPhi, camera.Psi + dPsi);
			if (redraw) Redraw();
		}

		/// <summary>Moves camera and target together; speed is a distance in world units.</summary>
		public void MoveViewLeft(double speed, bool redraw) { Move(Side(), -speed, redraw); }
		public void MoveViewRight(double speed, bool redraw) { Move(Side(), speed, redraw); }
		public void MoveViewUp(double speed, bool redraw) { Move(camera.Up, speed, redraw); }
		public void MoveViewDown(double speed, bool redraw) { Move(camera.Up, -speed, redraw); }
		public void MoveViewForward(double speed, bool redraw) { Move(camera.Direction, speed, redraw); }
		public void MoveViewBack(double speed, bool redraw) { Move(camera.Direction, -speed, redraw); }

		private Vector3 Side()
		{
			Vector3 side = Vector3.CrossProduct(camera.Direction, camera.Up);
			side.Normalize();
			return side;
		}

		/// <summary>
		/// The new position is the old one plus axis times distance: position (0,0,0), up (0,1,0)
		/// and speed 2 give (0,2,0), which MoveTo receives as three coordinates.
		/// </summary>
		private void Move(Vector3 axis, double distance, bool redraw)
		{
			Vector3 p = camera.Position + axis * distance;
			camera.MoveTo(p.x, p.y, p.z);
			if (redraw) Redraw();
		}

		public void PanView(int dx, int dy)
		{
			// The renderer converts the pixel deltas using the scene and camera; without a
			// renderer only a repaint happens.
			if (Renderer != null) Renderer.PanBy(dx, dy, scene, camera);
			Redraw();
		}
		#endregion

		#region Picking
		/// <summary>
		/// The world point under the mouse: on the object hit, else on the plane through the
		/// camera target facing the camera.
		/// </summary>
		public Vector3 MouseToWorld(int ptMouseX, int ptMouseY, bool pickingCoords)
		{
			double x = 0, y = 0, z = 0;
			MouseToWorld2(ptMouseX, ptMouseY, null, pickingCoords, ref x, ref y, ref z);
			return new Vector3(x, y, z);
		}

		public void MouseToWorld2(int ptMouseX, int ptMouseY, ISceneNode ignoreObject, bool pickingCoords, ref double x, ref double y, ref double z)
		{
			Vector3 pos = new Vector3();
			ISceneNode node = null;
			if (!(pickingCoords && Renderer != null &&
				Renderer.PickObject(ptMouseX, ptMouseY, ignoreObject, scene, camera, ref node, pos, PickFlags, pickRadius)))
			{
				pos = OnTargetPlane(ptMouseX, ptMouseY);
			}
			x = pos.x;
			y = pos.y;
			z = pos.z;
		}

		public double MouseToWorld2X(int ptMouseX, int ptMouseY, ISceneNode ignoreObject, bool pickingCoords) { return MouseToWorld(ptMouseX, ptMouseY, pickingCoords).x; }
		public double MouseToWorld2Y(int ptMouseX, int ptMouseY, ISceneNode ignoreObject, bool pickingCoords) { return MouseToWorld(ptMouseX, ptMouseY, pickingCoords).y; }
		public double MouseToWorld2Z(int ptMouseX, int ptMouseY, ISceneNode ignoreObject, bool pickingCoords) { return MouseToWorld(ptMouseX, ptMouseY, pickingCoords).z; }

		/// <summary>
		/// Intersects the mouse ray with the plane through the target whose normal is the view
		/// direction: t = ((target - origin)·n) / (direction·n). With origin (0,0,-10), direction
		/// and normal (0,0,1) and the target at the origin, t = 10 and the point is (0,0,0).
		/// </summary>
		private Vector3 OnTargetPlane(int px, int py)
		{
			// A missing renderer, or a ray parallel to the plane (|denom| < 1e-12), gives a copy
			// of the target.
			if (Renderer == null) return new Vector3(camera.Target);
			Ray ray = Renderer.GetRay(px, py, camera);
			Vector3 normal = camera.Direction;
			double denom = Vector3.DotProduct(ray.direction, normal);
			if (Math.Abs(denom) < 1e-12) return new Vector3(camera.Target);
			double t = Vector3.DotProduct(camera.Target - ray.origin, normal) / denom;
			return ray.origin + ray.direction * t;
		}

		public bool PickObject(int ptMouseX, int ptMouseY, out Vector3 pos, out ISceneNode topNode, out ISceneNode subNode)
		{
			pos = new Vector3();
			ISceneNode node = null;
			// A pick that reports success but leaves node null counts as a miss. topNode is the
			// hit node's Root, subNode the node the pick returned; both are null on a miss.
			bool hit = Renderer != null && Renderer.PickObject(ptMouseX, ptMouseY, scene, camera, ref node, pos, PickFlags, pickRadius) && node != null;
			subNode = hit ? node : null;
			topNode = hit ? node.Root : null;
			return hit;
		}

		public bool PickObject2(int ptMouseX, int ptMouseY, out double x, out double y, out double z, out ISceneNode topNode, out ISceneNode subNode)
		{
			Vector3 pos;
			bool hit = PickObject(ptMouseX, ptMouseY, out pos, out topNode, out subNode);
			x = pos.x;
			y = pos.y;
			z = pos.z;
			return hit;
		}

		/// <summary>Faces are always hit; the snaps switched on come on top.</summary>
		private SnapFlags PickFlags
		{
			get { return snapsOn | SnapFlags.SnapOnFaces; }
		}

		public void SelectObject(ISceneNode Node)
		{
			CurrentObject = Node;
		}
		#endregion

		#region Scene content
		/// <summary>Loads an object file (relative names from ObjectBasePath) into the scene.</summary>
		public ISceneNode AddObject(string fileName)
		{
			string path = ResolvePath(fileName, ObjectBasePath);
			ISceneNode node = SceneManager.LoadSceneNode(path);
			if (node == null) return null;
			scene.AddObject(node);
			// ObjectAdded is raised after the node is in the scene, with its world position;
			// AddSolid raises no such event.
			Fire(ObjectAdded, node, node.GetWorldPosition(), false);
			Redraw();
			return node;
		}

		public bool SaveObject(ISceneNode node, string fileName)
		{
			// Returns false for a null node without calling the writer; fileName is used as given
			// and not resolved against ObjectBasePath.
			return node != null && SceneManager.WriteSceneNode(node, fileName);
		}

		public void DeleteObject(ISceneNode node)
		{
			if (node == null) return;
			// Deselects through the property first, so the node loses its Selected flag before it
			// leaves the scene.
			if (node == currentObject) CurrentObject = null;
			scene.RemoveObject(node);
			Redraw();
		}

		/// <summary>Removes every object, snap point and measurement; the preview's own lights stay.</summary>
		public void ClearScene()
		{
			// The field is cleared directly, so the old node's Selected flag is left as it was.
			// AddInternalLights then makes a fresh set and refills internalLights, so
			// InternalLightsOn afterwards acts on the new lights.
			currentObject = null;
			scene.ClearScene();
			ownSnapPoints.Clear();
			AddInternalLights();
			Redraw();
		}

		public IGeometryNode CreateConstructor() { return SceneManager.CreateGeometryNode(); }
		public IGroupNode CreateGroup() { return SceneManager.CreateGroupNode(); }
		public IMaterial CreateMaterial() { return SceneManager.CreateBaseMaterial(); }
		public ITexture LoadTexture(string fileName) { return SceneManager.LoadTexture(ResolvePath(fileName, TextureBasePath)); }
		public IMaterial LoadMaterial(string fileName) { return SceneManager.LoadMaterial(ResolvePath(fileName, MaterialBasePath)); }
		public IMaterial FindMaterial(string name) { return SceneManager.FindMaterial(name); }

		/// <summary>Creates a node of the named factory (a box, a sphere, ...) and adds it to the scene.</summary>
		public ISceneNode AddSolid(string factoryName)
		{
			ISceneNode node = SceneManager.CreateSceneNode(factoryName);
			if (node == null) return null;
			scene.AddObject(node);
			Redraw();
			return node;
		}

		/// <summary>Drops the renderer's cached textures and geometry, so both are made anew.</summary>
		public void InvalidateCaches()
		{
			if (renderer == null) return;
			renderer.InvalidateTextureCache();
			renderer.InvalidateObjectCache();
		}

		/// <summary>Object information: 0 name, 1 number of objects, 2 number of lights.</summary>
		public string GetObjectInfo(int which)
		{
			// Any other index returns an empty string, and index 0 is empty without a current
			// object.
			switch (which)
			{
				case 0: return currentObject != null ? currentObject.Name : string.Empty;
				case 1: return scene.Objects.Count.ToString();
				case 2: return scene.Lights.Count.ToString();
				default: return string.Empty;
			}
		}

		public bool BrowseForTexture(ref string fileName, bool forOpen)
		{
			// Filter entries come in label|pattern pairs; the second pair offers all files.
			return Browse(ref fileName, forOpen, "Images|*.bmp;*.jpg;*.jpeg;*.png;*.gif;*.tif;*.tiff|*.*|*.*");
		}

		public bool BrowseForObject(ref string fileName, bool forOpen)
		{
			return Browse(ref fileName, forOpen, "Objects|*.cyg|*.*|*.*");
		}

		private bool Browse(ref string fileName, bool forOpen, string filter)
		{
			// The cast lets both dialog types share one conditional, and the using disposes
			// whichever was made. fileName changes only when the user confirms with OK.
			using (FileDialog dialog = forOpen ? (FileDialog)new OpenFileDialog() : new SaveFileDialog())
			{
				dialog.Filter = filter;
				dialog.FileName = fileName;
				if (dialog.ShowDialog(this) != DialogResult.OK) return false;
				fileName = dialog.FileName;
				return true;
			}
		}

		/// <summary>Hands the current object to the program; the preview alone has no program to hand it to.</summary>
		public void TransferToBrivelin() { }

		private static string ResolvePath(string fileName, string basePath)
		{
			// Rooted names, empty names and a missing base path pass through unchanged; "box.cyg"
			// with base "C:\Objects" becomes "C:\Objects\box.cyg".
			if (string.IsNullOrEmpty(fileName) || Path.IsPathRooted(fileName) || string.IsNullOrEmpty(basePath))
				return fileName;
			return Path.Combine(basePath, fileName);
		}
		#endregion

		#region Snap points
		public void HighlightSnapPoint(int index)
		{
			// The index is stored even when out of range; the renderer gets the point only for a
			// valid index and null otherwise.
			highlightedSnapPoint = index;
			if (renderer != null)
				renderer.HilitedSnapPoint = index >= 0 && index < SnapPointList.Count ? SnapPointList[index] : null;
			Redraw();
		}

		public void AddSnapPoint(Vector3 position)
		{
			// A copy is stored, so the caller may reuse position. The events get a null node and
			// the caller's vector rather than the stored copy.
			SnapPointList.Add(new Vector3(position));
			if (SnapPointAdded != null) SnapPointAdded(this, new SnapPointAddedEventArgs(null, position));
			if (comEvents != null) comEvents.SnapPointAdded(this, new SnapPointAddedEventArgs(null, position));
			Redraw();
		}

		/// <summary>
		/// Copies into a vector the caller supplies rather than returning one; UpdateSnapPoint
		/// likewise overwrites the stored point in place.
		/// </summary>
		public void GetSnapPoint(int index, Vector3 position) { position.CopyValuesFrom(SnapPointList[index]); }
		public void UpdateSnapPoint(int index, Vector3 newPosition) { SnapPointList[index].CopyValuesFrom(newPosition); Redraw(); }

		public void DeleteSnapPoint(int index)
		{
			SnapPointList.RemoveAt(index);
			// Only a highlight index that is now past the end is reset.
			if (highlightedSnapPoint >= SnapPointList.Count) highlightedSnapPoint = -1;
			Redraw();
		}

		public void DeleteAllSnapPoints()
		{
			SnapPointList.Clear();
			highlightedSnapPoint = -1;
			Redraw();
		}
		#endregion

		#region Measurements
		/// <summary>Adds a measurement between two points; returns its index.</summary>
		public int AddMeasurement(ISceneNode node1, Vector3 position1, ISceneNode node2, Vector3 position2)
		{
			// The code takes the new measure as the last entry of scene.Measures and returns that
			// index.
			Measurement3D m = scene.NewMeasure();
			m.Node1 = node1;
			m.Node2 = node2;
			m.Position1.CopyValuesFrom(position1);
			m.Position2.CopyValuesFrom(position2);
			// Factor and label come from the current MeasurementFactor and MeasurementLabel, so
			// changing those later leaves existing measurements as they are.
			m.Factor = measurementFactor;
			m.Label = measurementLabel;
			Redraw();
			return scene.Measures.Count - 1;
		}

		public int AddMeasurement2(ISceneNode node1, double x1, double y1, double z1, ISceneNode node2, double x2, double y2, double z2)
		{
			return AddMeasurement(node1, new Vector3(x1, y1, z1), node2, new Vector3(x2, y2, z2));
		}

		public bool ModifyMeasurement(int index, Vector3 position1, Vector3 position2)
		{
			// An invalid index returns false and changes nothing.
			if (!IsMeasurement(index)) return false;
			scene.Measures[index].Position1.CopyValuesFrom(position1);
			scene.Measures[index].Position2.CopyValuesFrom(position2);
			Redraw();
			return true;
		}

		public bool RemoveMeasurement(int index)
		{
			if (!IsMeasurement(index)) return false;
			scene.RemoveMeasure(index);
			Redraw();
			return true;
		}

		/// <summary>Gives nodes and points of a measurement and returns its length times its factor (-1 for no such measurement).</summary>
		public double GetMeasurement(int index, ref ISceneNode node1, Vector3 position1, ref ISceneNode node2, Vector3 position2)
		{
			if (!IsMeasurement(index)) return -1.0;
			Measurement3D m = scene.Measures[index];
			node1 = m.Node1;
			node2 = m.Node2;
			position1.CopyValuesFrom(m.Position1);
			position2.CopyValuesFrom(m.Position2);
			return GetMeasurementLength(index);
		}

		public double GetMeasurement2(int index, ref ISceneNode node1, ref double position1X, ref double position1Y, ref double position1Z,
			ref ISceneNode node2, ref double position2X, ref double position2Y, ref double position2Z)
		{
			Vector3 p1 = new Vector3(), p2 = new Vector3();
			double length = GetMeasurement(index, ref node1, p1, ref node2, p2);
			position1X = p1.x; position1Y = p1.y; position1Z = p1.z;
			position2X = p2.x; position2Y = p2.y; position2Z = p2.z;
			return length;
		}

		public ISceneNode GetMeasurementNode1(int index) { return IsMeasurement(index) ? scene.Measures[index].Node1 : null; }
		public ISceneNode GetMeasurementNode2(int index) { return IsMeasurement(index) ? scene.Measures[index].Node2 : null; }
		/// <summary>
		/// These read the list directly, so index must be a valid measurement index.
		/// </summary>
		public double GetMeasurementPos1X(int index) { return scene.Measures[index].Position1.x; }
		public double GetMeasurementPos1Y(int index) { return scene.Measures[index].Position1.y; }
		public double GetMeasurementPos1Z(int index) { return scene.Measures[index].Position1.z; }
		public double GetMeasurementPos2X(int index) { return scene.Measures[index].Position2.x; }
		public double GetMeasurementPos2Y(int index) { return scene.Measures[index].Position2.y; }
		public double GetMeasurementPos2Z(int index) { return scene.Measures[index].Position2.z; }

		public double GetMeasurementLength(int index)
		{
			if (!IsMeasurement(index)) return -1.0;
			Measurement3D m = scene.Measures[index];
			// Straight-line distance times the factor: points (0,0,0) and (3,4,0) with factor 100
			// give 500.
			return m.Position1.GetDistanceTo(m.Position2) * m.Factor;
		}

		/// <summary>
		/// Removes from the end, so each RemoveMeasure index stays valid as the list shrinks.
		/// </summary>
		public void ClearAllMeasurements()
		{
			while (scene.Measures.Count > 0) scene.RemoveMeasure(scene.Measures.Count - 1);
			Redraw();
		}

		/// <summary>
		/// The next two clicks on objects make a measurement; chained, each further click
		/// measures on from the last point until CancelPickMeasurement.
		/// </summary>
		public void PickMeasurement(bool chainMeasure)
		{
			// Starting again discards a half-picked first point. While picking, OnMouseUp ignores
			// clicks that hit nothing.
			pickingMeasurement = true;
			this.chainMeasure = chainMeasure;
			measureStart = null;
			measureNode = null;
		}

		public void CancelPickMeasurement()
		{
			// Does nothing, and raises no event, when no pick is running.
			if (!pickingMeasurement) return;
			pickingMeasurement = false;
			measureStart = null;
			if (PickMeasurementCanceled != null) PickMeasurementCanceled(this);
			if (comEvents != null) comEvents.PickMeasurementCanceled(this);
		}

		public bool HighlightMeasurement(int index)
		{
			// Selects only the given index and deselects all others; an invalid index clears every
			// selection and returns false.
			for (int i = 0; i < scene.Measures.Count; i++) scene.Measures[i].Selected = i == index;
			Redraw();
			return IsMeasurement(index);
		}

		public bool HighlightMeasurements(int index, bool selected)
		{
			if (!IsMeasurement(index)) return false;
			scene.Measures[index].Selected = selected;
			Redraw();
			return true;
		}

		private bool IsMeasurement(int index)
		{
			return index >= 0 && index < scene.Measures.Count;
		}

		/// <summary>
		/// The first click stores a copy of the point and its node. The second adds the measurement
		/// and raises MeasurementAdded for .NET and COM listeners. Chained picking then reuses the
		/// second point as the next start, otherwise picking ends; a chain of clicks A, B, C makes
		/// measurements A–B and B–C.
		/// </summary>
		private void MeasureClick(ISceneNode node, Vector3 pos)
		{
			if (measureStart == null)
			{
				measureStart = new Vector3(pos);
				measureNode = node;
				return;
			}
			AddMeasurement(measureNode, measureStart, node, pos);
			if (MeasurementAdded != null) MeasurementAdded(this, new MeasurementAddedEventArgs(measureNode, measureStart, node, pos));
			if (comEvents != null) comEvents.MeasurementAdded(this, new MeasurementAddedEventArgs(measureNode, measureStart, node, pos));
			if (chainMeasure)
			{
				measureStart = new Vector3(pos);
				measureNode = node;
			}
			else
			{
				pickingMeasurement = false;
				measureStart = null;
			}
		}
		#endregion

		#region Images
		/// <summary>Ray traces the scene into a new picture of the given size.</summary>
		public Bitmap RaytraceToBitmap(int width, int height, AntialiasMode AAMode)
		{
			// Each call makes its own image renderer, gives it the preview's settings and the
			// requested antialiasing, and runs it without a window. Returns null when no image
			// renderer can be created.
			IRendererImage tracer = SceneManager.CreateRenderer("RendererImage") as IRendererImage;
			if (tracer == null) return null;
			try
			{
				CopySettingsTo(tracer);
				tracer.AAMode = AAMode;
				tracer.GotWindow(IntPtr.Zero);
				tracer.Resize(width, height);
				tracer.Render(scene, camera);
				return tracer.Target;
			}
			finally
			{
				tracer.LostWindow();
				SceneManager.DisposeRenderer(tracer);
			}
		}

		public void Raytrace()
		{
			// Width and Height are clamped to at least 1 for a collapsed control. The picture is
			// drawn straight onto the control outside OnPaint, so the next paint replaces it.
			using (Bitmap picture = RaytraceToBitmap(Math.Max(1, Width), Math.Max(1, Height), rayAntialias))
			using (Graphics g = CreateGraphics())
			{
				if (picture != null) g.DrawImageUnscaled(picture, 0, 0);
			}
		}

		/// <summary>Renders the scene with the preview's renderer into a new picture.</summary>
		public Bitmap RenderToBitmap(int width, int height)
		{
			// Null until the window handle exists, since Renderer makes nothing before that.
			return Renderer != null ? Renderer.RenderToImage(scene, camera, width, height) : null;
		}

		/// <summary>Asks for a file and picture settings and saves the view as a picture.</summary>
		public void SaveImage()
		{
			using (SaveImageDialog dialog = new SaveImageDialog())
			{
				dialog.Preview = this;
				dialog.ShowDialog(this);
			}
		}
		#endregion

		#region Rendering
		/// <summary>
		/// The renderer, made on first use: OpenGL when a context can be had for the window,
		/// else the ray tracer drawing into a picture.
		/// </summary>
		private IRenderer Renderer
		{
			get
			{
				// Created only once the handle exists, because the OpenGL renderer is attached to
				// it.
				if (renderer == null && IsHandleCreated)
				{
					renderer = SceneManager.CreateRenderer("RendererGL");
					rendererIsImage = false;
					try
					{
						if (renderer == null) throw new InvalidOperationException("No OpenGL renderer.");
						renderer.GotWindow(Handle);
					}
					catch (Exception)
					{
						if (renderer != null) SceneManager.DisposeRenderer(renderer);
						renderer = SceneManager.CreateRenderer("RendererImage");
						rendererIsImage = true;
						if (renderer != null) renderer.GotWindow(IntPtr.Zero);
					}
					if (renderer != null)
					{
						// Size and all settings are copied right after creation, so property
						// changes made before the renderer existed take effect.
						renderer.Resize(Math.Max(1, Width), Math.Max(1, Height));
						CopySettingsTo(renderer);
					}
				}
				return renderer;
			}
		}

		/// <summary>
		/// Does not create the renderer; only an existing one is updated.
		/// </summary>
		private void ApplySettings()
		{
			if (renderer != null) CopySettingsTo(renderer);
			Redraw();
		}

		private void CopySettingsTo(IRenderer r)
		{
			r.DisplayMode = displayMode;
			r.BackgroundMode = backgroundMode;
			r.BackgroundColor = new Color4(backgroundColor);
			r.TopColor = new Color4(backgroundTopColor);
			r.HighColor = new Color4(backgroundHighColor);
			r.LowColor = new Color4(backgroundLowColor);
			r.BottomColor = new Color4(backgroundBottomColor);
			// The background texture is loaded anew, relative to TextureBasePath, on every
			// settings copy; an empty BackpicURL gives no picture.
			r.BackgroundImage = backpicURL.Length > 0 ? LoadTexture(backpicURL) : null;
			r.FixedLines = fixedLines;
			r.FixedLineColor = new Color4(fixedLineColor);
			r.SnapPointsVisible = snapPointsVisible;
			r.SnapPointRadius = snapPointRadius;
			r.SnapPointColor = new Color4(snapPointColor);
			r.SnapPointHiliteColor = new Color4(snapPointHighlightColor);
			r.SnapPointTransparency = snapPointTransparency;
			r.ShowMeasurements = measurementsVisible;
			r.ShowFaceNormals = ShowFaceNormals;
			r.ShowVertexNormals = ShowVertexNormals;
		}

		/// <summary>
		/// Makes one ambient light at intensity 0.3 and two directional lights along (1,1,-1) and
		/// (-1,-1,-1). Each is marked internal, gets the current on/off state and is added to the
		/// scene.
		/// </summary>
		private void AddInternalLights()
		{
			internalLights.Clear();
			double[][] directions = { new double[] { 1, 1, -1 }, new double[] { -1, -1, -1 } };
			ILightNode ambient = SceneManager.CreateAmbientLight();
			ambient.AmbientIntensity = 0.3;
			internalLights.Add(ambient);
			foreach (double[] d in directions)
			{
				ILightNode light = SceneManager.CreateDirectionalLight();
				light.Direction = new Vector3(d[0], d[1], d[2]);
				internalLights.Add(light);
			}
			foreach (ILightNode light in internalLights)
			{
				light.IsInternal = true;
				light.Enabled = internalLightsOn;
				scene.AddObject(light);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			IRenderer r = Renderer;
			// The control is opaque, so its background is painted here, under what the renderer
			// draws: the OpenGL stand-in draws nothing, and the window kept what was on screen
			// before (the wizard's roof page showed the story page's buttons in its preview).
			e.Graphics.Clear(backgroundColor);
			// Nothing is rendered in the designer or without a renderer, leaving only the
			// background.
			if (r == null || DesignMode)
				return;
			r.Render(scene, camera);
			IRendererImage image = r as IRendererImage;
			// Only the image renderer's picture is copied here.
			if (rendererIsImage && image != null && image.Target != null)
				e.Graphics.DrawImageUnscaled(image.Target, 0, 0);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Only an existing renderer is resized; a new one gets the size when it is created.
			if (renderer != null) renderer.Resize(Math.Max(1, Width), Math.Max(1, Height));
			Redraw();
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			// The renderer is released with the handle and set to null, so a recreated handle gets
			// a new one through Renderer.
			if (renderer != null)
			{
				renderer.LostWindow();
				SceneManager.DisposeRenderer(renderer);
				renderer = null;
			}
			base.OnHandleDestroyed(e);
		}
		#endregion

		#region Mouse
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Focus is taken even when the UI is disabled, so key events such as Escape arrive.
			Focus();
			if (!uiEnabled) return;
			lastMouse = e.Location;
			dragButton = e.Button;
			dragged = false;
			// The COM sink hears MouseDown only when the UI is enabled, whereas MouseMove and
			// MouseUp reach it either way.
			if (comEvents != null) comEvents.MouseDown(this, e.X, e.Y, (int)MouseFlags(e.Button));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (comEvents != null) comEvents.MouseMove(this, e.X, e.Y, (int)MouseFlags(e.Button));
			// A drag needs a button pressed inside the control while the UI was enabled;
			// ViewLocked stops the drag, but the move still went to the COM sink above.
			if (!uiEnabled || ViewLocked || dragButton == MouseButtons.None) return;
			int dx = e.X - lastMouse.X, dy = e.Y - lastMouse.Y;
			if (dx == 0 && dy == 0) return;
			dragged = true;
			lastMouse = e.Location;
			// Each pixel orbits by 0.5: moving 20 pixels right adds 10 to phi, and moving up
			// (negative dy) raises psi. Any other button pans.
			if (dragButton == MouseButtons.Left) Orbit(dx * 0.5, -dy * 0.5, true);
			else PanView(dx, dy);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (comEvents != null) comEvents.MouseUp(this, e.X, e.Y, (int)MouseFlags(e.Button));
			// Only a left press and release without movement counts as a click; the drag state is
			// reset either way.
			bool click = uiEnabled && !dragged && dragButton == MouseButtons.Left;
			dragButton = MouseButtons.None;
			if (!click) return;

			Vector3 pos;
			ISceneNode top, sub;
			bool hit = PickObject(e.X, e.Y, out pos, out top, out sub);
			// While a measurement is being picked, only hits matter and no selection or click
			// events are raised.
			if (pickingMeasurement)
			{
				if (hit) MeasureClick(sub, pos);
				return;
			}
			// ObjectClicked fires on every click, with a null node on a miss, while ObjectPicked
			// fires only on a hit.
			if (hit) CurrentObject = top;
			Fire(ObjectClicked, sub, pos, false);
			if (hit) Fire(ObjectPicked, sub, pos, false);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (!uiEnabled || ViewLocked) return;
			// Each wheel step forward brings the camera to 90% of its distance and each step back
			// to 1/0.9, about 111%: 10 units becomes 9 or about 11.11. Only the sign of Delta
			// matters.
			Zoom = Zoom * (e.Delta > 0 ? 0.9 : 1.0 / 0.9);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Escape ends a running measurement pick before the key goes to the COM sink.
			if (e.KeyCode == Keys.Escape) CancelPickMeasurement();
			if (comEvents != null) comEvents.KeyDown(this, (int)e.KeyCode, (int)KeyFlags(e));
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (comEvents != null) comEvents.KeyUp(this, (int)e.KeyCode, (int)KeyFlags(e));
		}

		/// <summary>
		/// Buttons come from the event, modifier keys from the current keyboard state.
		/// </summary>
		private static MouseEventFlags MouseFlags(MouseButtons buttons)
		{
			MouseEventFlags flags = 0;
			if ((buttons & MouseButtons.Left) != 0) flags |= MouseEventFlags.LeftButton;
			if ((buttons & MouseButtons.Right) != 0) flags |= MouseEventFlags.RightButton;
			if ((ModifierKeys & Keys.Alt) != 0) flags |= MouseEventFlags.AltKey;
			if ((ModifierKeys & Keys.Shift) != 0) flags |= MouseEventFlags.ShiftKey;
			if ((ModifierKeys & Keys.Control) != 0) flags |= MouseEventFlags.ControlKey;
			return flags;
		}

		private static MouseEventFlags KeyFlags(KeyEventArgs e)
		{
			MouseEventFlags flags = 0;
			if (e.Alt) flags |= MouseEventFlags.AltKey;
			if (e.Shift) flags |= MouseEventFlags.ShiftKey;
			if (e.Control) flags |= MouseEventFlags.ControlKey;
			return flags;
		}

		/// <summary>
		/// Builds the arguments once when anyone listens and gives them to the .NET handler, then
		/// to the COM method matched by comparing the handler with the event fields. Only clicked,
		/// picked and added map to a COM method.
		/// </summary>
		private void Fire(PickedEventFunc handler, ISceneNode node, Vector3 pos, bool snapped)
		{
			if (handler == null && comEvents == null) return;
			ObjectPickedEventArgs args = new ObjectPickedEventArgs(node, pos, snapped, false);
			if (handler != null) handler(this, args);
			if (comEvents == null) return;
			if (handler == ObjectClicked) comEvents.ObjectClicked(this, args);
			else if (handler == ObjectPicked) comEvents.ObjectPicked(this, args);
			else if (handler == ObjectAdded) comEvents.ObjectAdded(this, args);
		}
		#endregion
	}
}
