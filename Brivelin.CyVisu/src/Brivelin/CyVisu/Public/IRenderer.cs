using System;

using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Collections;

namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// SnapFlags designates where snapping should occur.
	/// </summary>
	[Flags, System.Runtime.InteropServices.ComVisible(true)]
	public enum SnapFlags
	{
		/// <summary>
		/// The values are single bits so they can be OR-combined. Zero means snapping is off.
		/// </summary>
		SnapOnNothing = 0,
		SnapOnPoints = 1,
		SnapOnEdges = 2,
		SnapOnFaces = 4,
		SnapOnLines = 8,
		/// <summary>
		/// This equals 1|2|4|8 = 15. A new single-bit flag has to be added here too, or SnapOnAll
		/// will not include it.
		/// </summary>
		SnapOnAll = 15,
		All = SnapOnAll,
		// A snap on a line segment, and the perpendicular foot on a face edge.
		SegmentSnap = SnapOnLines,
		NormalToSegmentSnap = SnapOnEdges,
		SnapVertices = SnapOnPoints, Order = SnapOnPoints, SnapEdges = SnapOnEdges, Edges = SnapOnEdges, Faces = SnapOnFaces,
		IsoGlobal = SnapOnAll,
		AxisEndPoints = SnapOnLines, VertexSnap = SnapOnPoints, PointSnap = SnapOnPoints, FaceMidPoints = SnapOnFaces,
		// Names of the start wizard's roof preview.
		EndPoint = SnapOnPoints, MidPoint = SnapOnEdges, CrossPoint = SnapOnLines
	}
	
	/// <summary>
	/// Method of object selection.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public enum SelectionMode
	{
		Frame,
		Material,
		Outline = Frame,
		Annotation,
	}
	
	/// <summary>
	/// SnapResult
	/// </summary>
	public struct SnapResult
	{
		/// <summary>
		/// SnapResult is a struct, so assigning it copies the fields. NodeHit is still a reference
		/// to the same node.
		/// </summary>
		public Boolean hit;						// Was anything hit?
		public SnapFlags SnappedOn;				// What did we snap on?
		public ISceneNode NodeHit;				// the node we hit
		public int FaceHit;						// the face on that mesh that got hit
		public Plane PlaneHit;					// the plane that got hit
		public Brivelin.CyMath.Geo3D.Line3 LineHit;		// the line that was hit
		public Vector3 PointHit;				// the point that got hit
	};
	
	/// <summary>
	/// IRenderer is the driver for 3D rendering in CyVisu.
	/// </summary>
	public interface IRenderer
	{
		string Name { get; set; }
		Guid GUID { get; set; }

		IRendererFactory Factory { get; }

		// these can be changed using SetViewport
		int Width { get; }
		int Height { get; }

		/// <summary>
		/// Window handle that we're rendering into.
		/// </summary>
		IntPtr Window { get; }
		DisplayMode DisplayMode { get; set; }

		BackgroundMode BackgroundMode { get; set; }
		Color4 BackgroundColor { get; set; }
		ITexture BackgroundImage { get; set; }
		int ImageOffsetX { get; set; }
		int ImageOffsetY { get; set; }
		Color4 TopColor { get; set; }
		Color4 HighColor { get; set; }
		Color4 LowColor { get; set; }
		Color4 BottomColor { get; set; }

		// shows projected lines of stuff that is normally not visible in the current frame
		bool FixedLines { get; set; }
		Color4 FixedLineColor { get; set; }

		bool SnapPointsVisible { get; set; }
		int SnapPointRadius { get; set; }
		Color4 SnapPointColor { get; set; }
		double SnapPointTransparency { get; set; }
		Color4 SnapPointHiliteColor { get; set; }
		
		/// <summary>
		/// Sets the 3D location of the currently hilited snap point, nice for visual feedback during a move operation.
		/// </summary>
		Vector3 HilitedSnapPoint { get; set; }
		
		/// <summary>
		/// When enabled, the CyMeasures in the SceneGraph will be drawn into the 3D scene.
		/// </summary>
		bool ShowMeasurements { get; set; }
		
		SelectionMode SelectionMethod { get; set; }
		
		bool ShowFaceNormals { get; set; }
		bool ShowVertexNormals { get; set; }
		
		/// <summary>
		/// GotWindow hands over the handle that Window describes. LostWindow is its counterpart for
		/// when that window goes away.
		/// </summary>
		void GotWindow(IntPtr hWnd);
		void LostWindow();

		/// <summary>
		/// Recalculates the projection matrix to fit a new viewport size.
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		void Resize(int width, int height);
		/// <summary>
		/// Performs the actual render operation for a given scene.
		/// </summary>
		/// <param name="theScene">ISceneGraph to render</param>
		/// <param name="theCamera">Perspective Camera to use when rendering</param>
		void Render(ISceneGraph theScene, ICameraNode theCamera);

		System.Drawing.Bitmap RenderToImage(ISceneGraph theScene, ICameraNode theCamera, int imageWidth, int imageHeight);
		
		/// <summary>
		/// PushTransform and PopTransform bracket SetTransform like a stack. Unbalanced calls leave
		/// a wrong transform for the nodes drawn after them.
		/// </summary>
		void PushTransform();
		void SetTransform(Transform3D trans);
		void PopTransform();

		/// <summary>
		/// Helper function to draw node
		/// </summary>
		/// <param name="node">ISceneNode to draw</param>
		void RenderMe(ISceneNode node);

		/// <summary>
		/// Clipping helper function to cull node, returns true is node is to be culled
		/// </summary>
		/// <param name="node">ISceneNode to test</param>
		/// <returns>True if node is OUTSIDE viewing volume</returns>
		Boolean CullMe(ISceneNode node);

		/// <summary>
		/// Tells renderer that a texture was deleted
		/// </summary>
		/// <param name="theTexture"></param>
		void TextureDeleted(ITexture theTexture);
		void TextureChanged(ITexture theTexture);

		void ShowAll(ISceneGraph theScene, ICameraNode theCamera);
		Ray GetRay(double x, double y, ICameraNode theCamera);
		
		/// <summary>
		/// node is passed by ref so that the node that was hit can be handed back to the caller.
		/// </summary>
		Boolean PickObject(double x, double y, ISceneGraph theScene, ICameraNode theCamera, ref ISceneNode node, Vector3 pos, SnapFlags snapsOn, double pickRadius);
		Boolean PickObject(double x, double y, ISceneNode ignoreNode, ISceneGraph theScene, ICameraNode theCamera, ref ISceneNode node, Vector3 pos, SnapFlags snapsOn, double pickRadius);
		/// <summary>
		/// Methods for snapping to stuff in the 3D world.
		/// Can find SnapPoints, ObjectPositions and lines on objects.
		/// </summary>
		/// <param name="pixelPos"></param>
		/// <param name="r"></param>
		/// <param name="ignoreNode"></param>
		/// <param name="theScene"></param>
		/// <param name="theCamera"></param>
		/// <param name="node"></param>
		/// <param name="pos"></param>
		/// <param name="snapsOn"></param>
		/// <param name="pickRadius"></param>
		/// <returns></returns>
		Boolean PickObject(Vector2 pixelPos, Ray r, ISceneNode ignoreNode, ISceneGraph theScene, ICameraNode theCamera, ref ISceneNode node, Vector3 pos, SnapFlags snapsOn, double pickRadius);
		
		/// <summary>
		/// Snaps Mouse Cursor to Items in the scene depending on the flags.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="theScene"></param>
		/// <param name="theCamera"></param>
		/// <param name="ignoreNode"></param>
		/// <param name="result"></param>
		/// <returns></returns>
		bool SnapCursor(double x, double y, ISceneGraph theScene, ICameraNode theCamera, ISceneNode ignoreNode, SnapFlags snapsOn, double pickRadius, out SnapResult result);
		/// <summary>
		/// This overload skips a whole list of nodes instead of a single ignoreNode. result is an
		/// out parameter, so it is assigned even when the call returns false.
		/// </summary>
		bool SnapCursor(double x, double y, ISceneGraph theScene, ICameraNode theCamera, ISceneNodeList ignoreNodes, SnapFlags snapsOn, double pickRadius, out SnapResult result);

		/// <summary>
		/// Panning the View by mouse from the old position to the new one.
		/// </summary>
		/// <param name="dx"></param>
		/// <param name="dy"></param>
		void PanBy(int dx, int dy, ISceneGraph theScene, ICameraNode theCamera);

		/// <summary>
		/// Pan takes two absolute window points. PanBy takes their difference directly.
		/// </summary>
		void Pan(System.Drawing.Point from, System.Drawing.Point to, ISceneGraph theScene, ICameraNode theCamera);
		
		/// <summary>
		/// Zoom in or out using a factor, 2 = zoom in twice as much, 0.5 = zoom out twice as much.
		/// </summary>
		/// <param name="factor"></param>
		void ZoomFactor(double factor, ISceneGraph theScene, ICameraNode theCamera);
		
		/// <summary>
		/// Zoom to the given area.
		/// Does never zoom out more then the overall scene size.
		/// 
		/// ZoomRect takes a 2D box such as {0,0} to {100,100} which defines the area of the window that you wish to zoom on.
		/// </summary>
		/// <param name="zoomBox"></param>
		void ZoomRect(Brivelin.CyMath.Geo2D.BBox2 zoomBox, ISceneGraph theScene, ICameraNode theCamera);

		/// <summary>
		/// This method snaps the SnapSource Objects to the nearest item in the SnapTarget List.
		/// This method is being called when the mouse get released when an Drag is occuring.
		/// </summary>
		bool SnapObjects(double SnapRadius, ISceneNodeList SnapSources, ISceneNodeList SnapTargets, Vector3 MoveDir);
		
		bool SnapToSnapPoints(ISceneNode sourceNode, ISceneNodeList ignoreNodes, int snapRadius, Vector3 snapDir, ISceneGraph theScene, ICameraNode theCamera);
		
		/// <summary>
		/// DCtoWC3 converts in the opposite direction of WCtoDC3. The 3 variants carry a third
		/// component, and WCtoDC drops it.
		/// </summary>
		Vector2 WCtoDC(Vector3 worldPoint);
		Vector3 WCtoDC3(Vector3 worldPoint);
		Vector3 DCtoWC3(Vector3 devicePoint);
		
		void InvalidateTextureCache();
		/// <summary>
		/// These drop cached renderer data. Call them when textures or objects change in ways the
		/// notifications below do not report.
		/// </summary>
		void InvalidateObjectCache();

		/// <summary>
		/// The scene graph reports changes to the renderer through these calls. This keeps
		/// per-object renderer data in step with the graph.
		/// </summary>
		void ObjectRemovedFromSceneGraph(IDisplayListList nodes);
		void ObjectAddedToSceneGraph(IDisplayListList nodes);
		void ObjectTransformed(IDisplayListList nodes);
		
		/// <summary>
		/// Copies all background and color settings of the source renderer to this renderer.
		/// </summary>
		/// <param name="source"></param>
		void CopyBackgroundSettingsFrom(IRenderer source);
	}
}
