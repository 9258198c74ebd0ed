using System;
using Brivelin.CyVisu.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using System.IO;
using Brivelin.PrilaZo.IO;
using System.Runtime.InteropServices;

namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// TextureMode designates how texture coordinates are projected.
	/// </summary>
	[ComVisible(true)]
	public enum TextureMode
	{
		/// <summary>
		/// These are the modes that RecalcTexcoords takes.
		/// </summary>
		Planar,
		Cylinder,
		Sphere,
		/// <summary>
		/// The names the solids and plug-ins give the modes: Plane, CylindricalMapping and
		/// SphericalMapping are the three above; None leaves the coordinates as they are; box
		/// (cube) and non-uniform mapping are set by the solids themselves.
		/// </summary>
		Plane = Planar,
		CylindricalMapping = Cylinder,
		SphericalMapping = Sphere,
		None,
		BoxMapping,
		Cube = BoxMapping,
		NonUniformMapping
	}
	/// <summary>
	/// TextureFlags designates options for the texture projection.
	/// </summary>
	[Flags]
	public enum TextureFlags
	{
		/// <summary>
		/// TextureFlags is a [Flags] enum, so its values must stay single bits. None = 0 means no
		/// options.
		/// </summary>
		None = 0,
		CylinderTopBottomPlanar = 1
	}
	/// <summary>
	/// Description of ISceneNode.
	/// </summary>
	[ComVisible(true), Guid("28C19D3D-2BEE-424f-A3D6-66B2E6E6FCAE"), InterfaceType( ComInterfaceType.InterfaceIsDual )]
	public interface ISceneNode : ICloneable
	{
		/// <summary>
		/// The name of the node, must not be null.
		/// </summary>
		[DispId(1)] string Name { get; set; }
		/// <summary>
		/// NameGUID and GUID are separate properties. Setting one does not set the other here.
		/// </summary>
		[DispId(2)] Guid NameGUID { get; set; }
		/// <summary>
		/// The parent of the node, defaults to null.
		/// </summary>
		[DispId(3)] ISceneNode Parent { get; set; }
		[DispId(4)] ISceneNode Root { get; }
		/// <summary>
		/// The number of children of this node.
		/// </summary>
		[DispId(5)] int ChildCount { get; }
		/// <summary>
		/// A node flagged as internal should not be saved, or displayed in the
		/// node tree and should not be moved or deleted.
		/// </summary>
		[DispId(6)] bool IsInternal { get; set; }
		/// <summary>
		/// Visible nodes need to be rendered.
		/// </summary>
		[DispId(7)] bool Visible { get; set; }

		/// <summary>
		/// These have getters only. Changes go through TransformControl or through the returned
		/// Transform3D object.
		/// </summary>
		[DispId(8)] Transform3D LocalTransform { get; }
		[DispId(9)] Transform3D TextureTransform { get; }
		[DispId(10)] Transform3D WorldTransform { get; }

		[DispId(11)]  ITransformControl TransformControl { get; }

		/// <summary>
		/// Returns the local Bounding Box without the Transform, not writeable.
		/// </summary>
		[DispId(12)] IBounds LocalBounds { get; }
		
		/// <summary>
		/// Returns the transformed Bounding Box.
		/// </summary>
		[DispId(13)] IBounds WorldBounds { get; }
		
		/// <summary>
		/// Is Node a DisplayListNode, not writeable
		/// </summary>
		[DispId(14)] bool Drawable { get; }

		[DispId(15)] ISceneNodeFactory Factory { get; }

		[DispId(16)] IDisplayList DisplayList { get; }
		
		/// <summary>
		/// Is node selectable?
		/// </summary>
		[DispId(17)] bool Selectable { get; set; }
		/// <summary>
		/// Has node been selected?
		/// </summary>
		[DispId(18)] bool Selected { get; set; }
		/// <summary>
		/// Renders node transparent
		/// </summary>
		[DispId(19)] bool Transparent { get; set; }
		/// <summary>
		/// Renders node highlighted, usually red.
		/// </summary>
		[DispId(20)] bool Highlighted { get; set; }
		
		/// <summary>
		/// Customized and IsCustomized carry no DispId, unlike the members around them. DispIds 1
		/// to 82 must stay fixed for late-bound COM clients.
		/// </summary>
		bool Customized { get; set; }
		
		/// <summary>
		/// Can the node be moved or deleted?
		/// </summary>
		[DispId(21)] bool Moveable { get; set; }
		
		[DispId(22)] IMaterial Material { get; set; }

		/// <summary>
		/// The depth to be used if a new object is created on top of something.
		/// </summary>
		[DispId(23)] double DefaultZ { get; set; }
		
		/// <summary>
		/// Should the default Z value be added, subtracted or should the parental depth be taken?
		/// </summary>
		[DispId(24)] DropMode DropMode { get; set; }
		
		/// <summary>
		/// Stable unique identifier.
		/// </summary>
		[DispId(25)] Guid GUID { get; set; }
		
		/// <summary>
		/// Node specific string, can be used by client.
		/// </summary>
		[DispId(26)] String GuidString { get; set; }
		
		/// <summary>
		/// Does node have SnapPoints?, not writeable
		/// </summary>
		[DispId(27)] bool HasSnapPoints { get; }
		/// <summary>
		/// List of SnapPoints, does not need to be containing all vertices
		/// </summary>
		[DispId(28)] IVector3List SnapPoints { get; }
		
		/// <summary>
		/// SnapSource means that the node is a handle for a draging operation
		/// </summary>
		[DispId(29)] bool SnapSource { get; set; }
		/// <summary>
		/// SnapTarget means that the node has surface and snapPoints that other objects can snap too.
		/// </summary>
		[DispId(30)] bool SnapTarget { get; set; }
		
		/// <summary>
		/// HasGhost sets whether a node should move with a ghost
		/// </summary>
		[DispId(31)] bool HasGhost { get; set; }
		/// <summary>
		/// Specifies an offset to the node when it has a ghost.
		/// </summary>
		[DispId(32)] Vector3 GhostOffset { get; set; }
		
		/// <summary>
		/// Node has been selected
		/// </summary>
		[DispId(33)] bool IsSelected { get; }
		/// <summary>
		/// Node is being rendered transparent
		/// </summary>
		[DispId(34)] bool IsTransparent { get; }
		/// <summary>
		/// Node is highlighted
		/// </summary>
		[DispId(35)] bool IsHighlighted { get; }
		
		/// <summary>
		/// IsCustomized has no DispId, like Customized above.
		/// </summary>
		bool IsCustomized { get; }
		
		/// <summary>
		/// Chunks in NonVisualChunks belong to the node's file data rather than to what is drawn.
		/// </summary>
		[DispId(36)] IFileChunkList NonVisualChunks { get; }
		
		/// <summary>
		/// Node is a light source
		/// </summary>
		[DispId(37)] bool HasLightSource { get; }
		
		/// <summary>
		/// User defineable, can be used by client to associate arbitrary data to node.
		/// </summary>
		[DispId(38)] object Tag { get; set; }
		
		/// <summary>
		/// Lock the object from being destroyed by the GarbageCollector.
		/// </summary>
		[DispId(39)] bool LockDispose { get; set; }
		
		[DispId(40)] int SolidMaterialIndex { get; set; }
		
		/// <summary>
		/// Does this node have related CyMeasures?
		/// </summary>
		[DispId(41)] bool HasMeasures { get; }
		/// <summary>
		/// Collection of the CyMeasures related to this node.
		/// </summary>
		[DispId(42)] IMeasurement3DList Measures { get; }
		
		[DispId(43)] bool HasLines3D { get; }
		[DispId(44)] IColoredLine3List Lines3D { get; }
		
		/// <summary>
		/// EventHandler for triggering on bounds change of the node.
		/// </summary>
		[DispId(45)] event EventHandler BoundsChanged;
		
		/// <summary>
		/// The two flags decide whether materials and textures are cloned along with the node.
		/// CopyFrom and CopyTo take the same pair.
		/// </summary>
		[DispId(46)] ISceneNode Clone(bool cloneMaterials, bool cloneTextures);
		
		[DispId(47)] void CopyFrom(ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures);
		
		[DispId(48)] void CopyTo(ISceneNode targetNode, bool cloneMaterials, bool cloneTextures);
		
		/// <summary>
		/// Valid indices run from 0 to ChildCount - 1.
		/// </summary>
		[DispId(49)] ISceneNode GetChild(int index);
		
		[DispId(50)] int AddChild(ISceneNode node);
		
		[DispId(51)] void RemoveChild(ISceneNode node);
		
		[DispId(52)] void RemoveChildren();
		
		[DispId(53)] int FindChild(ISceneNode node);
		
		[DispId(54)] void Render(IRenderer target);

		/// <summary>
		/// ReadChunk gets dataLen, the number of bytes belonging to this chunk. WriteChunk and
		/// ReadChunk must agree on layout, or saved files will not read back.
		/// </summary>
		[DispId(55)] int WriteChunk(Stream inStream);
		
		[DispId(56)] Boolean ReadChunk(Stream inStream, int dataLen);
		
		
		[DispId(57)] Boolean IntersectsRay(Ray r);
		/// <summary>
		/// node is passed by ref to return the node that was hit. face is out and is always
		/// assigned.
		/// </summary>
		[DispId(58)] Boolean GetRayIntersection(Ray r, ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face);
		
		[DispId(59)] void HardTranslate(Vector3 trans);
		[DispId(60)] void HardCenterObject();
		[DispId(61)] void ApplyTransformToGeometry();
		
		[DispId(62)] void InvalidateTransform(bool recurse);
		[DispId(63)] void InvalidateBounds(bool recurse);
		
		[DispId(64)] void ExtractLights(ISceneNodeList outLights);
		
		/// <summary>
		/// The ...2 variants return the three components as separate out doubles instead of a
		/// Vector3.
		/// </summary>
		[DispId(65)] Vector3 GetWorldPosition();
		[DispId(66)] void GetWorldPosition2(out double x, out double y, out double z);
		[DispId(67)] Vector3 GetWorldExtends();
		[DispId(68)] void GetWorldExtends2(out double x, out double y, out double z);
		
		[DispId(69)] void ExtractMaterials(IMaterialList mats);
		/// <summary>
		/// curID is passed by ref so that a running index carries over between calls across several
		/// nodes.
		/// </summary>
		[DispId(70)] void ReassignMaterials(IMaterialList mats, ref int curID);
		[DispId(71)] void ReassignMaterials(IMaterialList mats);
		[DispId(72)] int CountMaterials();
		[DispId(73)] void WeldMaterials();
		/// <summary>
		/// With ignoreName, materials can be welded even when their names differ.
		/// </summary>
		[DispId(74)] void WeldMaterials(bool ignoreName);
		[DispId(75)] void WeldGeometry();
		[DispId(76)] void RevertFaces();
		[DispId(77)] void RevertFaces(bool revertNormals);
		/// <summary>
		/// transformed chooses whether the points come back transformed or in local coordinates.
		/// </summary>
		[DispId(78)] void ExtractSnapPoints(IVector3List points, bool transformed);
		[DispId(79)] void RecalcNormals();
		[DispId(80)] void RecalcTexcoords(TextureMode mode);
		[DispId(81)] void ScaleTexcoords(Double su, Double sv);
		
		/// <summary>
		/// Each out bool reports one of the three edges of the given face: a, b and c.
		/// </summary>
		[DispId(82)] void GetFaceBorderInfo(int face, out bool aSharp, out bool bSharp, out bool cSharp);
	}
}
