using System;
using Brivelin.CyCore.Serialization;
using System.Runtime.Serialization;

using System.Drawing;
using System.IO;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Serialization;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;

using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;
using Util = Brivelin.CyMath.Util;

namespace Brivelin.CyCore.Graphics3D
{
	/// <summary>
	///     Objectclass for meshobject.
	/// </summary>
	[Serializable]
	public class BMeshObject
		: BConstructionalElement, IItemTextProvider, IDrawingPropsTarget
	{
		/// <summary>
		///     Properties.
		/// </summary>
		public static readonly LineProperties MeshLineProps = new LineProperties( 0.01f, Color.Black );

		/// <summary>
		///     2D replacement symbol.
		/// </summary>
		private Replacement2D replacement2D;

		/// <summary>
		///     Axis aligned bounding box extents of the object.
		/// </summary>
		private readonly Vector3 objectAxisAlignedBoundingBoxExtents;

		/// <summary>
		///     Default size of the object.
		/// </summary>
		private readonly Vector3 objectDefaultSize;

		/// <summary>
		/// Extents of the model at its default (unscaled) size; sizes in the dialog are divided by
		/// them to get the scale, so their ratios keep the model's proportions.
		/// </summary>
		internal Vector3 boxSize { get { return objectAxisAlignedBoundingBoxExtents; } }

		/// <summary>
		///     Item text.
		/// </summary>
		private string itemText;

		/// <summary>
		///     File name of the object.
		/// </summary>
		protected string fileName = "";

		/// <summary>
		///     Indicates if the 2D replacement symbol is used.
		/// </summary>
		private bool useReplacement2D = true;

		/// <summary>
		///     Transformation of the 2D replacement symbol.
		/// </summary>
		private readonly Transform3D replacement2DTransformation = new Transform3D();

		/// <summary>
		///     Indicates if the visualization materials are owned by this object.
		/// </summary>
		private readonly bool disposableVisualizationMaterial = true;

		/// <summary>
		///     Constructor.
		/// </summary>
		/// <param name="doc">Associated document.</param>
		/// <param name="objectFileName">File of the object.</param>
		/// <exception cref="BaseInvalidOperationException">Object could not be loaded.</exception>
		public BMeshObject( Document doc, string objectFileName )
			: base( doc )
		{
			// Loads the model from disk; a null result means the file could not be read, and
			// construction is aborted rather than leaving an object without geometry.
			visualizationObject = SceneManager.LoadSceneNode( objectFileName );
			if( visualizationObject == null )
			{
				throw new BaseInvalidOperationException();
			}

			// if the object is not a group node, add a group node and use this as visu object
			if( !( visualizationObject is IGroupNode ) )
			{
				// Every later step (centering, material extraction, symbol lookup) works on a
				// group node, so a single leaf node is wrapped in a new parent first.
				IGroupNode parentNode = SceneManager.CreateGroupNode();
				visualizationObject.Parent = parentNode;
				visualizationObject = parentNode;
			}

			// Centering must happen before the default size, extents and transformation are read
			// below, or they would describe the uncentered node.
			visualizationObject.HardCenterObject();
			// get the height - note that the x-axis of the object should point in post-rotation direction
			objectDefaultSize = new Vector3(
				visualizationObject.WorldTransform.Matrix[0, 0],
				visualizationObject.WorldTransform.Matrix[1, 1],
				visualizationObject.WorldTransform.Matrix[2, 2] );
			// These extents are the reference for scaling in OnAppliedData: a width of 2 with
			// extents.x of 1 doubles the default x scale.
			objectAxisAlignedBoundingBoxExtents = visualizationObject.GetWorldExtends();

			// The element's own transformation starts as the loaded node's world transform, so the
			// placed object matches the file until edited.
			transformation.CopyValuesFrom( visualizationObject.WorldTransform );

			// set file name
			fileName = IOManager.IORegistry[ CyFileType.System ].DefaultPaths.GetRelativePath( objectFileName );
			// A path outside the registered default paths yields no relative path, so the absolute
			// path given by the caller is stored instead.
			if( string.IsNullOrEmpty( fileName ) )
			{
				fileName = objectFileName;
			}

			// The scene node carries the element's GUID so picks in the 3D view can be mapped back
			// to this element.
			visualizationObject.GUID = ObjectGuid;
			visualizationObject.Selectable = true;
			// Dispose locking keeps the node alive when views drop it; DisposeVisualizationObject
			// does nothing for this class.
			visualizationObject.LockDispose = true;
			// Must run after fileName and the centered node are set, because it copies both into
			// the new properties.
			VerifyObjectProperties();

			replacement2DTransformation = new Transform3D();
			// Runs after the extents are known, since a symbol marked ScaleToObject is scaled to
			// them.
			ReadSymbolChunk();

			if( disposableVisualizationMaterial )
			{
				// The material list is emptied before extraction so repeated calls do not add the
				// same materials twice.
				ClearVisualizationMaterials();
				visualizationObject.ExtractMaterials( visualizationMaterials );
			}

			// A newly loaded object has no item text; only the copy and serialization constructors
			// carry one over.
			itemText = string.Empty;
		}

		/// <summary>
		///     Constructor.
		/// </summary>
		/// <param name="doc">Associated document.</param>
        /// <param name="sceneNode">The loaded scene node</param>
		/// <param name="objectFileName">File of the object.</param>
		/// <exception cref="BaseInvalidOperationException">No scene node given.</exception>
        public BMeshObject( Document doc, ISceneNode sceneNode, string objectFileName )
            : base( doc )
		{
            // Same steps as the file-loading constructor, but for a node that is already loaded; a
            // null node is rejected the same way.
            visualizationObject = sceneNode;
			if( visualizationObject == null )
			{
				throw new BaseInvalidOperationException();
			}

			// if the object is not a group node, add a group node and use this as visu object
			if( !( visualizationObject is IGroupNode ) )
			{
				IGroupNode parentNode = SceneManager.CreateGroupNode();
				visualizationObject.Parent = parentNode;
				visualizationObject = parentNode;
			}

			visualizationObject.HardCenterObject();
			// get the height - note that the x-axis of the object should point in post-rotation direction
			objectDefaultSize = new Vector3(
				visualizationObject.WorldTransform.Matrix[0, 0],
				visualizationObject.WorldTransform.Matrix[1, 1],
				visualizationObject.WorldTransform.Matrix[2, 2] );
			objectAxisAlignedBoundingBoxExtents = visualizationObject.GetWorldExtends();

			transformation.CopyValuesFrom( visualizationObject.WorldTransform );

			// set file name
            if ( string.IsNullOrEmpty( objectFileName ) )
            {
                // An empty file name is kept as empty rather than resolved, so the object then has
                // no file reference.
                fileName = "";
            }
            else
            {
                fileName = IOManager.IORegistry[ CyFileType.System ].DefaultPaths.GetRelativePath( objectFileName );
                if ( string.IsNullOrEmpty( fileName ) )
                {
                    fileName = objectFileName;
                }
            }

			// Unlike the other constructors this reads the field directly; both name the element's
			// GUID here.
			visualizationObject.GUID = objectGuid;
			visualizationObject.Selectable = true;
			visualizationObject.LockDispose = true;
			VerifyObjectProperties();

			replacement2DTransformation = new Transform3D();
			ReadSymbolChunk();

			if( disposableVisualizationMaterial )
			{
				ClearVisualizationMaterials();
				visualizationObject.ExtractMaterials( visualizationMaterials );
			}

			itemText = string.Empty;
		}

		/// <summary>
		///     Copy constructor.
		/// </summary>
		/// <param name="source">Source to copy from.</param>
		public BMeshObject( BMeshObject source )
			: base( source )
		{
			fileName = source.fileName;
			// Clones the source node so both elements own separate scene graphs; the flag decides
			// whether materials are cloned too.
			visualizationObject = source.visualizationObject.Clone( disposableVisualizationMaterial, false );
			if( visualizationObject == null )
			{
				throw new BaseInvalidOperationException();
			}
			
			visualizationObject.GUID = ObjectGuid;
			visualizationObject.Selectable = true;
			visualizationObject.LockDispose = true;
			// The clone's transform control is reset before the copied element transformation is
			// applied, so the two are not combined.
			visualizationObject.TransformControl.Reset();
			visualizationObject.TransformControl.SetTransform( transformation );
			// Default size and extents are copied, not recomputed, because the clone is not
			// re-centered.
			objectDefaultSize = new Vector3( source.objectDefaultSize );

			// Properties come from the base copy constructor; without mesh properties the name,
			// drop mode and floor height cannot be applied.
			MeshObjectProperties meshProps = Props;
			if( meshProps == null )
			{
				throw new BaseInvalidOperationException();
			}

			visualizationObject.Name = meshProps.ObjectName;
			// Counts are rebuilt from the cloned graph so they match what this copy renders.
			CalculatePropertyCounts();
			visualizationObject.DropMode = meshProps.DropMode;
			visualizationObject.DefaultZ = meshProps.HeightFloor;
			// Object info now points to the chunks of the cloned node instead of the source's.
			meshProps.ObjectInfo = visualizationObject.NonVisualChunks;

			useReplacement2D = source.useReplacement2D;
			objectAxisAlignedBoundingBoxExtents = new Vector3( source.objectAxisAlignedBoundingBoxExtents );
			replacement2DTransformation = new Transform3D( source.replacement2DTransformation );
			if( source.replacement2D != null )
			{
				replacement2D = new Replacement2D( source.replacement2D );
			}

			if( disposableVisualizationMaterial )
			{
				ClearVisualizationMaterials();
				// Materials are taken from the clone so editing them does not change the source
				// element.
				visualizationObject.ExtractMaterials( visualizationMaterials );
			}

			itemText = source.itemText;
		}

		/// <summary>
		///     Serialization constructor.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Serialization context.</param>
		protected BMeshObject( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			// Read first because every failure path below reports this name.
			string objectFileName = (string)info.GetValue( "FileName", typeof( string ) );

			bool embeddedObject = false;
			// Older files have no EmbeddedObject entry; any failure while reading it is swallowed
			// and the model is loaded from its file.
			try
			{
				if( DocumentLoader.CheckFileVersion( context, 0, 5 ) )
				{
					embeddedObject = (bool)info.GetValue( "EmbeddedObject", typeof( bool ) );
				}
			}
			catch
			{
			}

			if( embeddedObject )
			{
				byte[] objectData = (byte[])info.GetValue( "EmbeddedObjectData", typeof( byte[] ) );
				if( objectData == null )
				{
					throw new ObjectFileNotFoundException( "Object file not found.", objectFileName );
				}

				// Embedded data is always written in the format registered for this extension, so
				// the same format is used to read it back.
				ISceneNodeLoader loader = IOManager.IORegistry[ CyFileType.System ].FindLoaderByExtension( "x.cyg" ) as ISceneNodeLoader;
				if( loader == null )
				{
					throw new ObjectFileNotFoundException( "Object file not found.", objectFileName );
				}

				// An embedded model is not wrapped or re-centered; it was stored from an already
				// wrapped and centered node.
				MemoryStream stream = new MemoryStream( objectData );
				visualizationObject = loader.Load( stream );
				if( visualizationObject == null )
				{
					throw new ObjectFileNotFoundException( "Object file not found.", objectFileName );
				}
			}
			else
			{
				if( string.IsNullOrEmpty( objectFileName ) )
				{
					throw new BaseInvalidOperationException();
				}

				visualizationObject = SceneManager.LoadSceneNode( objectFileName );
				if( visualizationObject == null )
				{
					// When pasting from the clipboard, the stored path may not resolve, so the
					// path saved with the clipboard data is tried next.
					SerializationContext sCtx = context.Context as SerializationContext;
					if( sCtx != null )
					{
						BClipboardCopierImpl.ClipboardData dataTag = sCtx.Tag as BClipboardCopierImpl.ClipboardData;
						if( dataTag != null )
						{
							visualizationObject = SceneManager.LoadSceneNode( dataTag.FileName );
							if( visualizationObject != null )
							{
								// The file name is only replaced when the fallback load worked, so
								// an error still reports the original path.
								objectFileName = dataTag.FileName;
							}
						}
					}

					if( visualizationObject == null )
					{
						throw new ObjectFileNotFoundException( "Object file not found.", objectFileName );
					}
				}

				// if the object is not a group node, add a group node and use this as visu object
				if( !( visualizationObject is IGroupNode ) )
				{
					IGroupNode parentNode = SceneManager.CreateGroupNode();
					visualizationObject.Parent = parentNode;
					visualizationObject = parentNode;
				}

				// Only file-loaded models are centered here; the embedded branch skips this step.
				visualizationObject.HardCenterObject();
			}

			// get the height - note that the x-axis of the object should point in post-rotation direction
			objectDefaultSize = new Vector3(
				visualizationObject.WorldTransform.Matrix[0, 0],
				visualizationObject.WorldTransform.Matrix[1, 1],
				visualizationObject.WorldTransform.Matrix[2, 2] );
			objectAxisAlignedBoundingBoxExtents = visualizationObject.GetWorldExtends();

			// Saved as given, not made relative again, unlike the other constructors.
			fileName = objectFileName;

			visualizationObject.GUID = ObjectGuid;
			visualizationObject.Selectable = true;
			visualizationObject.LockDispose = true;
			// Applies the deserialized element transformation to the freshly loaded node.
			visualizationObject.TransformControl.SetTransform( transformation );

			MeshObjectProperties meshProps = Props;
			if( meshProps == null )
			{
				throw new BaseInvalidOperationException();
			}
			
			visualizationObject.Name = meshProps.ObjectName;
			CalculatePropertyCounts();
			visualizationObject.DropMode = meshProps.DropMode;
			visualizationObject.DefaultZ = meshProps.HeightFloor;
			// Object info is rebound to the chunks of the node just loaded.
			meshProps.ObjectInfo = visualizationObject.NonVisualChunks;

			// These entries are read without a version check, so every readable file must contain
			// them.
			useReplacement2D = (bool)info.GetValue( "UseReplacement2D", typeof( bool ) );
			replacement2DTransformation = (Transform3D)info.GetValue( "Replacement2DTrans", typeof( Transform3D ) );
			// The symbol is rebuilt from the model's chunk; only its transform setting is restored
			// from the file.
			ReadSymbolChunk();

			// Item text exists only from file version 0.4 on; older files fall back to empty text.
			if( DocumentLoader.CheckFileVersion( context, 0, 4 ) )
			{
				itemText = info.GetString( "ItemText" );
			}
			else
			{
				itemText = string.Empty;
			}
		}

		/// <summary>
		///     Gets the item description. This one is shown in menus, tooltip etc.
		/// </summary>
		public override string ItemDescription
		{
			get
			{
				// The object name takes priority; an empty or missing name falls back to the base
				// description.
				MeshObjectProperties props = Props;
				if( props != null && !string.IsNullOrEmpty( props.ObjectName ) )
				{
					return props.ObjectName;
				}
				return base.ItemDescription;
			}
		}

		/// <summary>
		///     Get the item text (for <see cref="IItemTextProvider" />).
		/// </summary>
		public string ItemText
		{
			get
			{
				return itemText;
			}

			set
			{
				itemText = value;
			}
		
		}

		// IDrawingPropsTarget
		/// <summary>
		///     Apply drawing parameters to object.
		/// </summary>
		/// <param name="flags">Drawing parameters to apply.</param>
		/// <param name="lineProps">Line style.</param>
		/// <param name="fillProps">Fill style.</param>
		public void ApplyDrawingProps( ApplyDrawingPropsFlags flags, LineProperties lineProps, FillProperties fillProps )
		{
			// Only the 2D replacement symbol takes drawing props; the generated mesh outline keeps
			// MeshLineProps.
			if( replacement2D != null )
			{
				foreach( V2DObject obj in replacement2D.V2DObjects )
				{
					DrawUtil.ApplyDrawingProps( flags, lineProps, fillProps, obj.LineProps, obj.FillProps );
				}
			}
		}

		/// <summary>
		///		Gets the faces polygons (in world coordinates).
		/// </summary>
		/// <value>List of <see cref="Poly3Ex" />, one poly for each face.</value>
		public override Poly3ExList FacesPolys
		{
			get
			{
				// Built once and cached; the cache is only filled while it is empty.
				BuildSolidFacePolys();
				return solidFacePolys;
			}
		}

		/// <summary>
		///     Properties of mesh object.
		/// </summary>
		/// <value>Mesh object properties, <see langword="null" /> if properties could not be created.</value>
		[AssignableProperty( typeof( ResourceHelper ), "strMeshObjectDimensions", AssignablePropertyType.ObjectPropsGroup )]
		public MeshObjectProperties Props
		{
			get
			{
				return objectProps.GetTypedObject( typeof( MeshObjectProperties ) ) as MeshObjectProperties;
			}
		}

		/// <summary>
		///     Material properties of object.
		/// </summary>
		/// <value>Material properties, never <see langword="null" />.</value>
		[AssignableProperty( typeof( ResourceHelper ), "strMeshObjectMaterials", AssignablePropertyType.EditorHelpGroup )]
		public MaterialProxy TransferMaterials
		{
			get
			{
				return new MaterialProxy( visualizationMaterials );
			}
		}

		/// <summary>
		///     Filename of mesh object.
		/// </summary>
		public string Filename
		{
			get
			{
				return fileName;
			}
		}

		/// <summary>
		///     Builds the face polygons, iterates through the graph
		/// </summary>
		private void BuildSolidFacePolys( ISceneNode node )
		{
			// Recursive walk over the scene graph; null children are skipped.
			if( node == null )
			{
				return;
			}

			if( solidFacePolys == null )
			{
				solidFacePolys = new Poly3ExList();
			}

			// building the face polygons from the displaylist
			IDisplayList displayList = node.DisplayList;
			if( displayList != null )
			{
				// Each node's own world matrix is used, so faces from nested children land in
				// world coordinates.
				Matrix4 worldMatrix = new Matrix4( node.WorldTransform.Matrix );
				Matrix4 rotationMatrix = new Matrix4( worldMatrix );
				// This copy has its translation row cleared, leaving rotation and scale only.
				rotationMatrix[3, 0] = 0;
				rotationMatrix[3, 1] = 0;
				rotationMatrix[3, 2] = 0;

				// Reused buffers for each vertex read; Transformed gives new vectors, so stored
				// points do not share them.
				Vector3 v_0 = new Vector3();
				Vector3 v_1 = new Vector3();
				Vector3 v_2 = new Vector3();

				for( int i = 0; i < displayList.FaceCount; i++ )
				{
					int indexP1 = 0;
					int indexP2 = 0;
					int indexP3 = 0;
					// Every face is read as a triangle; each becomes its own one-polygon entry.
					displayList.GetFace( i, ref indexP1, ref indexP2, ref indexP3 );
					displayList.GetVertex( indexP1, v_0 ); 
					displayList.GetVertex( indexP2, v_1 );
					displayList.GetVertex( indexP3, v_2 );
					Vector3 p1 = v_0.Transformed( worldMatrix );
					Vector3 p2 = v_1.Transformed( worldMatrix );
					Vector3 p3 = v_2.Transformed( worldMatrix );
					Poly3 poly = new Poly3();
					Poly3Ex polyEx = new Poly3Ex();
					poly.Points.Add( p1 );
					poly.Points.Add( p2 );
					poly.Points.Add( p3 );
					polyEx.AddPoly( poly );
					solidFacePolys.Add( polyEx );
				}
			}

			// Children are visited after the node's own faces, so parent faces come first in the
			// list.
			for( int i=0; i<node.ChildCount; i++ )
			{
				BuildSolidFacePolys( node.GetChild( i ) );
			}
		}

		/// <summary>
		///     Builds the face polygons
		/// </summary>
		private void BuildSolidFacePolys()
		{
			// --> Face Polygons
			if( solidFacePolys.Count > 0 || visualizationObject == null )
			{
				return;
			}

			BuildSolidFacePolys( visualizationObject );
		}

		/// <summary>
		/// Calculates the subobjects, points, and faces of the mesh object
		/// </summary>
		private void PropertyCounter( ISceneNode node, IMaterialList materialList, ITextureList textureList )
		{
			if( node == null )
			{
				return;
			}

			// Counts are added into the existing properties, so CalculatePropertyCounts must reset
			// them first.
			MeshObjectProperties props = Props;
			if( props == null )
			{
				return;
			}

			IDisplayList displayList = node.DisplayList;
			if( displayList != null )
			{
				props.AreaCount += displayList.FaceCount;
				props.PointCount += displayList.VertexCount;

				// Materials are counted once each; shared materials across subnodes are not
				// counted again.
				if( ( materialList.IndexOf( displayList.Material ) ) < 0 )
				{
					// get ref to material list as well
					props.MaterialCount += 1;
					materialList.Add( displayList.Material );
					// get ref to base texture as well
					if( ( displayList.Material.BaseTexture != null ) && ( textureList.IndexOf( displayList.Material.BaseTexture ) < 0 ) )
					{
						props.TextureCount += 1;
						textureList.Add( displayList.Material.BaseTexture );
					}
					// or normal map
					if( ( displayList.Material.NormalMap != null ) && ( textureList.IndexOf( displayList.Material.NormalMap ) < 0 ) )
					{
						props.TextureCount += 1;
						textureList.Add( displayList.Material.NormalMap );
					}
				}
			}

			for( int i=0; i<node.ChildCount; i++ )
			{
				ISceneNode child = node.GetChild( i );
				if( child != null )
				{
					// Counts every non-null child at every depth, not only direct children of the
					// root.
					props.SubobjectCount += 1;
					// The child is fetched again here; the null check above applies to the first
					// fetch.
					PropertyCounter( node.GetChild( i ), materialList, textureList );
				}
			}
		}

		/// <summary>
		/// Calculates the subobjects, points, and faces of the mesh object
		/// </summary>
		private void CalculatePropertyCounts()
		{
			MeshObjectProperties meshProps = Props;
			if( meshProps == null )
			{
				return;
			}
			
			// Counters are zeroed because PropertyCounter only adds.
			meshProps.SubobjectCount = 0;
			meshProps.AreaCount = 0;
			meshProps.PointCount = 0;
			meshProps.MaterialCount = 0;
			meshProps.TextureCount = 0;

			// Fresh lists so duplicates are found only within this object.
			IMaterialList materials = new MaterialList();
			ITextureList textures = new TextureList();

			PropertyCounter( visualizationObject, materials, textures );
		}

		/// <summary>
		///     Read CYG_SYMBOL_CHUNK if there is one available
		/// </summary>
		private void ReadSymbolChunk()
		{
			try
			{
				ISceneNode node = visualizationObject;

				// handle old single-child hierarchy
				if( ( node.NonVisualChunks == null ) || ( node.NonVisualChunks.Count < 1 ) )
				{
					IGroupNode groupNode = node as IGroupNode;
					if( ( groupNode != null ) && ( groupNode.ChildCount == 1 ) )
					{
						node = groupNode.GetChild( 0 );
					}
				}

				PersistentSymbol symbol = SymbolLoader.ReadSymbolChunkFromSceneNode( node );
				if( symbol == null )
				{
					return;
				}

				replacement2D = new Replacement2D( symbol.V2DObjects );
				// An empty symbol is kept as is, without transform or scaling.
				if( replacement2D.V2DObjects.Count > 0 )
				{
					// The identity check skips a transform that would not change the symbol.
					if( symbol.Transformation != null && symbol.Transformation != Matrix4.identityMatrix )
					{
						replacement2D.Transform( symbol.Transformation );
					}

					// Scale to to object
					if( symbol.ScaleToObject )
					{
						V2DBoundingBox box = replacement2D.V2DObjects.GetBoundingBox();
						if( objectAxisAlignedBoundingBoxExtents != null )
						{
							// Example: extents.x of 2 and a symbol width of 0.5 give xscale 4, so
							// the symbol spans the object's width.
							double xscale = objectAxisAlignedBoundingBoxExtents.x / box.Width;
							double yscale = objectAxisAlignedBoundingBoxExtents.y / box.Height;

							Matrix4 transM = new Matrix4();
							transM.InitScaled( xscale, yscale, 1.0 );
							replacement2D.Transform( transM );
						}
					}
				}
			}
			catch( System.Exception ex )
			{
				// Any failure leaves no symbol, so 2D views fall back to the mesh outline.
				replacement2D = null;
				Logging.Log( this, ex );
			}
		}

		/// <summary>
		///     Updates or creates the properties.
		/// </summary>
		private void VerifyObjectProperties()
		{
			// Builds new properties each time and adds them; existing properties are not updated
			// in place.
			MeshObjectProperties meshProps = new MeshObjectProperties();

			meshProps.FileName = fileName;
			meshProps.ObjectName = visualizationObject.Name;
			Vector3 worldExtents = visualizationObject.GetWorldExtends();
			// Extents are used as dimensions; y is taken as depth and z as height.
			meshProps.Width = worldExtents.x; // simple-minded approach, does not work in general case
			meshProps.Height = worldExtents.z; // simple-minded approach, does not work in general case
			meshProps.Depth = worldExtents.y; // simple-minded approach, does not work in general case
			meshProps.DropMode = visualizationObject.DropMode;
			// The floor height is the default Z less half the height, so the stored value refers
			// to the bottom of the object.
			meshProps.HeightFloor = visualizationObject.DefaultZ - ( 0.5 * worldExtents.z );
			meshProps.ObjectInfo = visualizationObject.NonVisualChunks;
			meshProps.ScaleDistorted = false;

			objectProps.Add( meshProps );

			// add light sources if available
			ISceneNodeList lights = new SceneNodeList();
			// One light-properties entry is added per light found, with its order stored as the
			// preview index.
			visualizationObject.ExtractLights( lights );
			if( lights.Count > 0 )
			{
				int i = 0;
				foreach( ISceneNode sceneLight in lights )
				{
					ILightNode light = (ILightNode)sceneLight;

					LightSourceProperties lightProps = new LightSourceProperties( typeof( BMeshObject ), 0 );
					lightProps.CopyValuesFrom( light );
					// The index ties these properties to the light at the same position in later
					// ExtractLights results.
					lightProps.PreviewIndex = i;
					objectProps.Add( lightProps );

					++i;
				}
			}

			// Counts are refreshed after the new properties are in the collection, since Props
			// looks them up there.
			CalculatePropertyCounts();
		}

		/// <summary>
		///     Performs additional object changes after applying data.
		/// </summary>
		/// <param name="eventArgs">Event arguments for this event.</param>
		protected override void OnAppliedData( AppliedDataEventArgs eventArgs )
		{
			base.OnAppliedData( eventArgs );

			ISceneNodeList lightSources = new SceneNodeList();
			// Lights are extracted in the same order as when the properties were created, so
			// preview indexes still match.
			visualizationObject.ExtractLights( lightSources );

			foreach( BaseProperties props in objectProps )
			{
				{
					// handle mesh properties
					MeshObjectProperties meshProps = props as MeshObjectProperties;
					if( meshProps != null )
					{
						// setting name
						visualizationObject.Name = meshProps.ObjectName;
						// setting dropmode
						visualizationObject.DropMode = meshProps.DropMode;
						// setting floor height, dynamically it will be computed again, this is for static objects
						visualizationObject.DefaultZ = meshProps.HeightFloor;
						// applying scale
						Vector3 scale = new Vector3();
						Vector3 translation = new Vector3();
						Vector3 rotation = new Vector3();
						Vector3 shear = new Vector3();
						// Only rotation and translation are kept; scale is recomputed from the
						// dimensions below.
						Matrix4.Decompose( transformation.Matrix, scale, translation, rotation, shear );

						// Example: default size 1, width 3 and extents.x 1.5 give a scale of 2;
						// near-zero extents keep the default size to avoid dividing by zero.
						scale.x = Util.NearZero( objectAxisAlignedBoundingBoxExtents.x ) ? objectDefaultSize.x : objectDefaultSize.x * meshProps.Width / objectAxisAlignedBoundingBoxExtents.x;
						scale.y = Util.NearZero( objectAxisAlignedBoundingBoxExtents.y ) ? objectDefaultSize.y : objectDefaultSize.y * meshProps.Depth / objectAxisAlignedBoundingBoxExtents.y;
						scale.z = Util.NearZero( objectAxisAlignedBoundingBoxExtents.z ) ? objectDefaultSize.z : objectDefaultSize.z * meshProps.Height / objectAxisAlignedBoundingBoxExtents.z;

						// Scale, then rotation, then the move, so the object is scaled in its own
						// axes before being placed.
						transformation.Reset();
						transformation.Scale( scale );
						transformation.Rotate( rotation );

						// set translation according to dropping mode
						double minZ = 0;
						double maxZ = 0;

						// Without a foil both drop levels stay at 0.
						if( objectFoil != null )
						{
							minZ = objectFoil.GetDropLevel( translation.x, translation.y, true );
							maxZ = objectFoil.GetDropLevel( translation.x, translation.y, false );
						}

						double targetZ = translation.z;

						switch( meshProps.DropMode )
						{
							case DropMode.DropMaximum:
								// Hangs the object under the upper drop level: center at max less
								// half the height.
								targetZ = maxZ - ( 0.5 * meshProps.Height );
								break;

							case DropMode.FloorInc:
								// Example: floor 0, floor height 0.8 and height 0.4 put the center
								// at 1.0.
								targetZ = minZ + meshProps.HeightFloor + ( 0.5 * meshProps.Height );
								break;

							case DropMode.Inc:
								targetZ = minZ + ( 0.5 * meshProps.Height );
								break;

							case DropMode.None:
							default:
								break;
						}

						translation.z = targetZ;

						transformation.Move( translation );

						// The node transform is reset before use so the new matrix replaces the
						// old one.
						visualizationObject.TransformControl.Reset();
						visualizationObject.TransformControl.SetTransform( transformation );
					}
				}

				{
					// handle light properties
					LightSourceProperties lightProps = props as LightSourceProperties;
					if( lightProps != null )
					{
						// determine matching light object and assign extended props
						if( lightProps.PreviewIndex >= 0 && lightProps.PreviewIndex < lightSources.Count )
						{
							lightProps.CopyValuesTo( (ILightNode)lightSources[ lightProps.PreviewIndex ] );
						}
					}
				}
			}
		}

		/// <summary>
		///     Calculates the snap location depending on mutators, etc. possibly ignoring drop levels.
		/// </summary>
		/// <param name="modification">Modification to be applied.</param>
		/// <returns>Mutation origin.</returns>
		public override Vector3 GetMutationOrigin( Modifications modification )
		{
			Vector3 pos = base.GetMutationOrigin( modification );

			// fix position that the part is always hanging on the floor
			if( FlagSet.AnyFlagsSet( modification, Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ ) )
			{
				MeshObjectProperties meshProps = Props;
				if( meshProps != null )
				{
					// Drop-maximum objects hang down, so the origin is shifted up by half the
					// height; other modes shift it down to the bottom.
					if( Props.DropMode == DropMode.DropMaximum )
					{
						pos.z = pos.z + ( 0.5 * meshProps.Height );
					}
					else
					{
						pos.z = pos.z - ( 0.5 * meshProps.Height );
					}
				}
			}

			return pos;
		}

		/// <summary>
		///     Calculates the snap location depending on drop mode, etc.
		/// </summary>
		/// <param name="tool">Tool for which to get the constraint (optional, may be null).</param>
		/// <param name="modification">Modification to be applied.</param>
		/// <returns>Constraint if applicable, otherwise <see langword="null" />.</returns>
		public override ToolConstraint GetMutationConstraint( Tool tool, Modifications modification )
		{
			MeshObjectProperties meshProps = Props;
			if( meshProps != null )
			{
				// Each drop mode maps to a constraint; None (free placement) returns no constraint at
				// all instead of the base one.
				switch( meshProps.DropMode )
				{
					case DropMode.DropMaximum:
						return new ToolConstraintDropLevel( false );

					case DropMode.FloorInc:
						return new ToolConstraintFixedLevel( meshProps.HeightFloor );

					case DropMode.Inc:
						return new ToolConstraintDropLevel( true );

					case DropMode.None:
						return null;

					default:
						break;
				}
			}

			return base.GetMutationConstraint( tool, modification );
		}

		/// <summary>
		/// Moves the object.
		/// </summary>
		/// <param name="translation">Translation.</param>
		/// <param name="createUndoEntry">Create undo entry.</param>
		/// <exception cref="InvalidOperationException">Object is locked.</exception>
		public override void Move( Vector3 translation, bool createUndoEntry )
		{
			base.Move( translation, createUndoEntry );
		}

		/// <summary>
		/// Rotates the object.
		/// </summary>
		/// <param name="center">Center of rotation.</param>
		/// <param name="axis">Axis of rotation.</param>
		/// <param name="angle">Angle (in RAD) to rotate.</param>
		/// <param name="createUndoEntry">Create undo entry.</param>
		/// <exception cref="InvalidOperationException">Object is locked.</exception>
		public override void Rotate( Vector3 center, Vector3 axis, double angle, bool createUndoEntry )
		{
			base.Rotate( center, axis, angle, createUndoEntry );
		}

		/// <summary>
		///     Transforms the object.
		/// </summary>
		/// <param name="matrix">Transformation matrix.</param>
		/// <param name="createUndoEntry">Create undo entry.</param>
		/// <exception cref="InvalidOperationException">Object is locked.</exception>
		public override void Transform( Matrix4 matrix, bool createUndoEntry )
		{
			base.Transform( matrix, createUndoEntry );
		}

		/// <summary>
		///     Gets the 2D representation for given view manager.
		/// </summary>
		/// <param name="viewMan">View manager to get representation for.</param>
		/// <returns>
		///     V2D representation or <see langword="null" />, if current view manager does not support a 2D
		///     representation.
		/// </returns>
		public virtual V2DObjectList Get2DRep( ViewMan2D viewMan )
		{
			V2DObjectList rep = null;

			if( viewMan == null )
			{
				return rep;
			}

			try
			{
				// The replacement symbol is only used for top views when it exists and is enabled;
				// other cases draw the mesh outline.
				if( ( viewMan is ViewManTopView ) && ( replacement2D != null ) && useReplacement2D )
				{
					{
						rep = replacement2D.CreateV2DObjectList();

						// rotate it according to the object rotation
						Vector3 translation = new Vector3();
						Vector3 scale = new Vector3();
						Vector3 shear = new Vector3();
						Vector3 rotation = new Vector3();
						// The argument order here differs from OnAppliedData; only rotation.z is
						// used for the symbol.
						Matrix4.Decompose( transformation.Matrix, translation, scale, rotation, shear );
						Matrix4 tmpRotation = new Matrix4();
						tmpRotation.InitAxisRotated( new Vector3( 0, 0, 1 ), rotation.z );
						rep.Transform( tmpRotation );
					}
				}
				else // standard view, in case of missing symbol-chunk in top view too
				{
					rep = new V2DObjectList();
					V2DMeshObject repObject = new V2DMeshObject( visualizationObject,
						visualizationObject.GetWorldPosition(),
						viewMan.Transform.Inverse(),
						MeshLineProps,
						V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable,
						viewMan.RepresentationFlags );
					rep.Add( repObject );
				}
			}
			catch( Exception ex )
			{
				Logging.Log( this, "Get2DRep", ex, LoggingType.Error );
			}

			return rep;
		}

		/// <summary>
		///     Inserts the 2D view of this object into the given view manager's graph.
		/// </summary>
		/// <param name="viewMan">View manager to insert representation for.</param>
		public override void Insert2DRep( ViewMan2D viewMan )
		{
			if( viewMan == null || IsInvisibleByMutator() )
			{
				return;
			}

			{{{
				// Here the symbol takes the full element transformation, not only the z rotation
				// as in Get2DRep.
				if( ( viewMan is ViewManTopView ) && ( replacement2D != null ) && useReplacement2D )
				{
					V2DObjectList rep = replacement2D.CreateV2DObjectList();
					rep.Transform( transformation.Matrix );
					viewMan.InsertV2DObjectList( this, rep );
				}
				else
				{
					V2DMeshObject repObject;

					Matrix4 repTranslation;
					Matrix4 viewTransform = viewMan.Transform.Inverse();

					// check if the tool's cursor contains already a 2d representation for us
					if( viewMan is ViewManTopView && Document != null && Document.ToolStack != null )
					{
						// While an object is being placed, the cursor may already hold a 2D
						// outline for this file and view, which avoids building a new one.
						Tool tool = Document.ToolStack.Peek();
						if( tool != null && tool is ToolPlaceObject )
						{
							Cursors.CursorBaseObject cursor = tool.Cursor as Cursors.CursorBaseObject;
							if( cursor != null )
							{
								StringObjectDictionary dict = cursor.MeshObjectCache;
								if( dict != null )
								{
									if( dict.ContainsKey( viewMan.ViewManGuid.ToString() ) && visualizationObject != null )
									{
										dict = dict.GetByKey( viewMan.ViewManGuid.ToString() ) as StringObjectDictionary;
										if( dict != null && dict.ContainsKey( fileName ) )
										{
											V2DMeshObject m2d = dict.GetByKey( fileName ) as V2DMeshObject;
											if( m2d != null )
											{
												// The cached outline is cloned and moved to this
												// element's position in view coordinates.
												repObject = (V2DMeshObject)m2d.Clone();
												Vector3 translate = transformation.ExtractTranslate();
												translate.Transform( viewTransform );
												repTranslation = new Matrix4();
												repTranslation.InitTranslated( translate.x, translate.y, translate.z );
												repObject.Transform( repTranslation );
												viewMan.InsertV2DObject( this, repObject );
												return;
											}
										}
									}
								}
							}
						}
					}
					else if( viewMan is ViewManSection )
					{
						ViewManSection section = (ViewManSection)viewMan;
						section.InsertMeshObject(
							this,
							visualizationObject,
							MeshLineProps,
							FillProperties.Empty,
							V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable );
						return;
					}

					repObject = new V2DMeshObject( visualizationObject, visualizationObject.GetWorldPosition(), viewTransform, MeshLineProps, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable, viewMan.RepresentationFlags );
					viewMan.InsertV2DObject( this, repObject );
				}
			}}}
		}

		/// <summary>
		///     Inserts the 3D view of this object into the given view manager's graph.
		/// </summary>
		/// <param name="viewMan">View manager to insert representation for.</param>
		public override void Insert3DRep( ViewMan3D viewMan )
		{
			if( IsInvisibleByMutator() )
			{
				return;
			}

			ISceneNode rep = GetVisualizationObject();
			// Selection and highlight state is pushed onto the shared node before it is inserted.
			rep.Selected = objectSelected;
			rep.Highlighted = objectHighlighted;
			viewMan.InsertVisualizationObject( this, rep );
		}

		/// <summary>
		///     Gets the polygon of this object in 2D view.
		/// </summary>
		/// <param name="viewMan">View manager to get polygon for.</param>
		/// <returns>
		///     The object's polygon in 2D, is <c>null</c> if the viewmanager does not support 2D representations.
		///     If no polygon is returned, the object is ignored by the <see cref="ToolZoom" /> and <see cref="ToolSelect" />.
		/// </returns>
		public override Poly2 GetPoly2D( ViewMan2D viewMan )
		{
			if( visualizationObject != null )
			{
				Vector3 min = visualizationObject.WorldBounds.BoxMin;
				Vector3 max = visualizationObject.WorldBounds.BoxMax;
				Vector3List list = new Vector3List( 8 );
				list.Add( new Vector3( min.x, min.y, min.z ) );
				list.Add( new Vector3( max.x, min.y, min.z ) );
				list.Add( new Vector3( max.x, max.y, min.z ) );
				list.Add( new Vector3( min.x, max.y, min.z ) );
				list.Add( new Vector3( min.x, min.y, max.z ) );
				list.Add( new Vector3( max.x, min.y, max.z ) );
				list.Add( new Vector3( max.x, max.y, max.z ) );
				list.Add( new Vector3( min.x, max.y, max.z ) );

				foreach( Vector3 vec in list )
				{
					// All eight box corners are mapped into view coordinates before the 2D extent
					// is taken.
					vec.CopyValuesFrom( viewMan.WCtoViewManC( vec ) );
				}

				BBox3 box = list.GetBBox();

				// if there's no volume, grow it by the selection radius to prevent automatic removal from DRG
				if( Util.NearZero( box.Depth ) || Util.NearZero( box.Width ) )
				{
					// Used as is when the first view is not a 2D map.
					double inc = 0.1;
					ViewMap2D viewMan2D = viewMan[ 0 ] as ViewMap2D;
					if( viewMan2D != null )
					{
						Point vecBasisPx = new Point( 0, 0 );
						// The radius in pixels is turned into view units by mapping two device
						// points and measuring their distance.
						Point vecSelRadiusPx = new Point( Application.Settings.Selection.SelectionRadius, 0 );

						Vector2 vecBasis = viewMan2D.DCtoViewManC( vecBasisPx );
						Vector2 vecSelRadius = viewMan2D.DCtoViewManC( vecSelRadiusPx );

						inc = vecBasis.GetDistanceTo( vecSelRadius );
					}

					if( Util.NearZero( box.Width ) )
					{
						return Poly2.CreateShapeRectangular( box.min.x - inc, box.min.y, box.max.x + inc, box.max.y );
					}

					return Poly2.CreateShapeRectangular( box.min.x, box.min.y - inc, box.max.x, box.max.y + inc );
				}

				return Poly2.CreateShapeRectangular( box.min.x, box.min.y, box.max.x, box.max.y );
			}
			else
			{
				return base.GetPoly2D( viewMan );
			}
		}

		/// <summary>
		///     Get the tool tip info.
		/// </summary>
		/// <returns>Tooltip info.</returns>
		public override ObjectToolTipInfo GetToolTipInfo()
		{
			ObjectToolTipInfo retVal = null;

			if( visualizationObject != null && visualizationObject.NonVisualChunks != null )
			{
				foreach( FileChunk chunk in visualizationObject.NonVisualChunks )
				{
					if( chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO )
					{
						CygFileInfo earlybirdFileInfo = CygFile.DecodeInfoChunk( chunk );
						if( earlybirdFileInfo != null )
						{
							retVal = new ObjectToolTipInfo();
							retVal.ToolTipTitle = earlybirdFileInfo.ToolTipTitle;
							retVal.ToolTipText = earlybirdFileInfo.ToolTipText;
							if( earlybirdFileInfo.ToolTipImage != null )
							{
								// The image is cloned before the info is disposed, so the tooltip
								// keeps its own copy.
								retVal.ToolTipImage = (Image)earlybirdFileInfo.ToolTipImage.Clone();
								earlybirdFileInfo.Dispose();
							}
						}
					}
				}
			}

			// fall back
			if( retVal == null || retVal.IsEmpty )
			{
				retVal = base.GetToolTipInfo();
			}

			return retVal;
		}

		/// <summary>
		///     Returns the descriptive text of the tool tip info.
		/// </summary>
		/// <returns>Tooltip-text.</returns>
		public override string GetToolTipInfoObjectText()
		{
			return string.Format( "{0}: {1}", base.GetToolTipInfoObjectText(), Props.ObjectName );
		}

		/// <summary>
		/// Executed when this instance has been deserialized.
		/// </summary>
		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();

			if( visualizationObject == null ) return;

			// setup mesh object
			if( disposableVisualizationMaterial )
			{
				// Materials deserialized with the element are put back onto the loaded node, so
				// edited materials override the file's.
				visualizationObject.ReassignMaterials( visualizationMaterials );
			}

			ISceneNodeList lightSources = new SceneNodeList();
			visualizationObject.ExtractLights( lightSources );
			foreach( BaseProperties props in objectProps )
			{
				LightSourceProperties lightProps = props as LightSourceProperties;
				if( lightProps != null )
				{
					// determine matching light object and assign extended props
					if( lightProps.PreviewIndex >= 0 && lightProps.PreviewIndex < lightSources.Count )
					{
						lightProps.CopyValuesTo( (ILightNode)lightSources[ lightProps.PreviewIndex ] );
					}
				}
			}
		}

		/// <summary>
		///     Creates an undo clone for this object.
		/// </summary>
		/// <returns>Undo clone.</returns>
		public override object CloneUndo()
		{
			// Undo clones keep the same GUID; Clone below assigns a new one.
			return new BMeshObject( this );
		}

		/// <summary>
		///     Returns the name of the object's type.
		/// </summary>
		/// <param name="nameCase">Case to return.</param>
		/// <returns>Type name.</returns>
		public override string GetTypeName( TypeNameCase nameCase )
		{
			switch( nameCase )
			{
				case TypeNameCase.Singular:
					return ResourceHelper.GetString( "strMeshObjectSingular" );

				case TypeNameCase.Plural:
					return ResourceHelper.GetString( "strMeshObjectPlural" );

				case TypeNameCase.Genitive:
					return ResourceHelper.GetString( "strMeshObjectGenitive" );
			}

			return base.GetTypeName( nameCase );
		}

		/// <summary>
		///     Gets the visualization object.
		/// </summary>
		/// <returns>Visualization object, <see langword="null" /> if unavailable.</returns>
		public override ISceneNode GetVisualizationObject()
		{
			return visualizationObject;
		}

		/// <summary>
		///     Clean up the visualization object.
		/// </summary>
		/// <param name="disposeVisualizationMaterials">
		///     Indication if visualization materials for this element should be disposed,
		///     too.
		/// </param>
		public override void DisposeVisualizationObject( bool disposeVisualizationMaterials )
		{
		}

		/// <summary>
		///     Gets the visualisazion bounds of the object
		/// </summary>
		/// <returns>Visualisazion bounds of the object</returns>
		public override IBounds GetBounds()
		{
			if( visualizationObject != null )
			{
				return visualizationObject.WorldBounds;
			}
			else
			{
				return base.GetBounds();
			}
		}

		/// <summary>
		///     Gets where this object is affected by mutator.
		/// </summary>
		/// <returns>Returns TRUE if object is affected by the mutator.</returns>
		public override bool IsInvisibleByMutator()
		{
			if( ( MutatorReferences != null ) && ( visualizationObject != null ) )
			{
				IBounds bounds = GetBounds();

				// Objects without bounds are never hidden by a mutator.
				if( bounds == null || bounds.Empty )
				{
					// skip objects without any bounds
					return false;
				}

				foreach( IMutatorObject mutator in MutatorReferences )
				{
					// Any overlap reported by any mutator hides the object.
					if( mutator.CheckBounds( bounds ) != BoundsIntersectionType.None )
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		///     Returns a copy of this object as a new instance.
		/// </summary>
		/// <returns>Copy of this object.</returns>
		public override object Clone()
		{
			BMeshObject retVal = new BMeshObject( this );
			// A copy gets its own identity, and its node must carry the same new GUID.
			retVal.objectGuid = Guid.NewGuid();
			if( retVal.visualizationObject != null )
			{
				retVal.visualizationObject.GUID = retVal.objectGuid;
			}

			return retVal;
		}

		/// <summary>
		///     Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			info.AddValue( "FileName", fileName );
			info.AddValue( "UseReplacement2D", useReplacement2D );
			info.AddValue( "Replacement2DTrans", replacement2DTransformation );

			info.AddValue( "ItemText", itemText );

			// store the object data itself, if requested
			bool embeddedObjectIncluded = false;

			SerializationContext sCtx = context.Context as SerializationContext;
			DocumentWriter sWriter = sCtx != null ? sCtx.CurrentWriter as DocumentWriter : null;
			if( sWriter != null )
			{
				// Decides whether the model itself is written into the document.
				FileEmbeddingType includeObjects = (FileEmbeddingType)sWriter.WriterOptions[ "IncludeObjects" ];

				if( includeObjects == FileEmbeddingType.Always )
				{
					embeddedObjectIncluded = true;
				}
				else if( includeObjects == FileEmbeddingType.Never )
				{
					embeddedObjectIncluded = false;
				}
				else if( includeObjects == FileEmbeddingType.AutoAll || includeObjects == FileEmbeddingType.AutoUnknown )
				{
					// In the automatic modes a file that cannot be resolved to an absolute path is
					// embedded, so the document stays loadable.
					string absolutePath = IOManager.IORegistry[ CyFileType.System ].DefaultPaths.GetAbsolutePath( fileName );
					embeddedObjectIncluded = absolutePath == null;
				}

				if( embeddedObjectIncluded )
				{
					ISceneNodeWriter objectWriter = IOManager.IORegistry[ CyFileType.System ].FindWriterByExtension( "x.cyg" ) as ISceneNodeWriter;
					if( objectWriter != null )
					{
						MemoryStream objStream = new MemoryStream();
						// If writing fails, the flag is cleared so the reader loads from the file
						// name instead.
						if( objectWriter.Write( visualizationObject, objStream, null ) )
						{
							info.AddValue( "EmbeddedObjectData", objStream.ToArray() );
						}
						else
						{
							embeddedObjectIncluded = false;
						}
					}
					else
					{
						embeddedObjectIncluded = false;
					}
				}
			}

			// Written last so it states whether embedded data was actually stored.
			info.AddValue( "EmbeddedObject", embeddedObjectIncluded );
		}

		// ** proxy classes **
		/// <summary>
		///     Helper class to pass materials (assignable propertes attribute must be a reference).
		/// </summary>
		public class MaterialProxy : ICopyable<MaterialProxy>
		{
			private MaterialList materials;

			/// <summary>
			///     Constructor.
			/// </summary>
			/// <param name="materialList">Material list.</param>
			public MaterialProxy( MaterialList materialList )
			{
				materials = materialList;
			}

			/// <summary>
			///     Materials list.
			/// </summary>
			public MaterialList Materials
			{
				get
				{
					return materials;
				}
				set
				{
					materials = value;
				}
			}

			// ICopyable<MaterialProxy>
			/// <summary>
			///     Copies values to target object.
			/// </summary>
			/// <param name="destination">Object to copy to.</param>
			public void CopyValuesTo( MaterialProxy destination )
			{
				if( destination == null || destination.materials == null )
				{
					throw new BaseArgumentNullException( "destination" );
				}

				MaterialList src = materials;
				MaterialList dst = destination.materials;

				// Only matching positions are copied; extra materials on either side are left
				// alone.
				int count = Math.Min( src.Count, dst.Count );
				for( int i = 0; i < count; i++ )
				{
					if( src[ i ] != null && dst[ i ] != null )
					{
						src[ i ].CopyTo( dst[ i ], false );
					}
				}
			}

			/// <summary>
			///     Copies values from source object.
			/// </summary>
			/// <param name="source">Object to copy from.</param>
			public void CopyValuesFrom( MaterialProxy source )
			{
				if( source == null || source.materials == null )
				{
					throw new BaseArgumentNullException( "source" );
				}

				MaterialList src = source.materials;
				MaterialList dst = materials;

				int count = Math.Min( src.Count, dst.Count );
				for( int i = 0; i < count; i++ )
				{
					if( src[ i ] != null && dst[ i ] != null )
					{
						src[ i ].CopyTo( dst[ i ], false );
					}
				}
			}
		}


		/// <summary>
		///     Returns the size of the object
		/// </summary>
		internal Vector3 BoundingBoxExtents
		{
			get
			{
				return objectAxisAlignedBoundingBoxExtents;
			}
		}


		// protected check if object inside clipping planes
		protected bool InsideClipPlanes( Plane[] clippingPlanes )
		{
			if( clippingPlanes == null )
			{
				throw new BaseArgumentNullException( "clippingPlanes" );
			}


			if( visualizationObject == null )
			{
				return false;
			}


			IBounds bounds = visualizationObject.WorldBounds;
			Vector3 min = bounds.BoxMin;
			Vector3 max = bounds.BoxMax;

			Vector3 p1 = new Vector3( min.x, min.y, min.z );
			Vector3 p2 = new Vector3( min.x, max.y, min.z );
			Vector3 p3 = new Vector3( max.x, max.y, min.z );
			Vector3 p4 = new Vector3( max.x, min.y, min.z );
			Vector3 p5 = new Vector3( min.x, min.y, max.z );
			Vector3 p6 = new Vector3( min.x, max.y, max.z );
			Vector3 p7 = new Vector3( max.x, max.y, max.z );
			Vector3 p8 = new Vector3( max.x, min.y, max.z );

			foreach( Plane cP in clippingPlanes )
			{
				if( cP != null )
				{
					Util.PlaneSide side = cP.GetPlaneSide( p1 );
					if( side != Util.PlaneSide.Behind && side != Util.PlaneSide.OnPlane )
					{
						side = cP.GetPlaneSide( p2 );
						if( side != Util.PlaneSide.Behind && side != Util.PlaneSide.OnPlane )
						{
							side = cP.GetPlaneSide( p3 );
							if( side != Util.PlaneSide.Behind && side != Util.PlaneSide.OnPlane )
							{
								side = cP.GetPlaneSide( p4 );
								if( side != Util.PlaneSide.Behind && side != Util.PlaneSide.OnPlane )
								{
									side = cP.GetPlaneSide( p5 );
									if( side != Util.PlaneSide.Behind && side != Util.PlaneSide.OnPlane )
									{
										side = cP.GetPlaneSide( p6 );
										if( side != Util.PlaneSide.Behind && side != Util.PlaneSide.OnPlane )
										{
											side = cP.GetPlaneSide( p7 );
											if( side != Util.PlaneSide.Behind && side != Util.PlaneSide.OnPlane )
											{
												side = cP.GetPlaneSide( p8 );
												if( side != Util.PlaneSide.Behind && side != Util.PlaneSide.OnPlane )
												{
													// One plane with all eight corners in front makes
													// the object count as outside.
													return false;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return true;
		}

	}

}
