/*
 * Abstract base for partial roof elements, which sit inside a roof shape. It rebuilds solid
 * geometry and the scene object when dialog data is applied, and it pushes material colours down
 * the scene-node tree recursively. RebuildTree walks up to the enclosing roof shape or merge
 * group, rebuilds their surfaces, and then rebuilds this element's solids. The 2D and 3D drawing
 * overrides draw nothing until solids and face polygons exist. Move, Rotate and Transform log any
 * exception and swallow it.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements;

using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Tools;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu;
using Brivelin.PrilaZo;

namespace FenviVan.MelvaTix.Elements.Roof
{
	#region Serialization of PertialBases
	[Serializable]
	#endregion
	public abstract class AECRoofPartialElement : AECElement, IAECTreeElement, ISerializable
	{
		#region tools
		/// <summary>
		/// Public and never assigned in this class; subclasses or callers set it.
		/// </summary>
		public ToolMulti3D multiTool3D;
		#endregion

		#region constructors / destructor

		public AECRoofPartialElement( Document doc )
			: base( doc )
		{

		}

		/// <summary>
		/// Copy Constructor for <code>AECRoofPartialElement</code>
		/// </summary>
		/// <param name="src"><code>AECRoofPartialElement</code> to use as the source.</param>
		public AECRoofPartialElement( AECRoofPartialElement src )
			: base( src )
		{

		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		public AECRoofPartialElement( SerializationInfo info, StreamingContext context )
		: base( info, context )
		{
		}

		#endregion

		/// <summary>
		/// Serializes this object with all fields.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// First write the base stuff.
			base.GetObjectData( info, context );
		}

		/// <summary>
		/// Clone
		/// </summary>
		/// <returns>referenz to the new cloned AECElement</returns>
		#region clone
		public abstract override object Clone();

		/// <summary>
		/// Each subclass provides its own copy for normal cloning and for undo.
		/// </summary>
		public abstract override object CloneUndo();
		#endregion


		#region IModifyable Members

		/// <summary>
		/// Returns false for every modification kind.
		/// </summary>
		public override bool IsMutableBy( Modifications modification )
		{
			return false;
		}

		#endregion


		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData( eventArgs );

			//if the object properties contain materials,
			//update the visualization materials from them.
			AECProperties aecProps = this.BaseProps;
			// Materials are refreshed before any geometry or scene rebuild below. The null check
			// is made on BaseProps, which the update then calls again.
			if ( aecProps != null && aecProps.Materials.Count > 0 )
			{
				this.BaseProps.Materials.UpdateVisuMaterials( visualizationMaterials );
			}

			// With no dialog info to go on, the code falls back to a full rebuild, as in the OK
			// case.
			if ( eventArgs == null || eventArgs.EventArgs == null )
			{
				this.ConstructSolidGeometry();
				visualizationObject = CreateVisualizationObject();
				return;
			}

			// OK rebuilds the solids and replaces the scene object; MaterialsChanged only restyles
			// the existing scene nodes; any other reason changes nothing beyond the material
			// refresh above.
			switch ( eventArgs.EventArgs.Reason )
			{
				case (DialogChangeReason.OK):

					//renew the complete solid graphics
					this.ConstructSolidGeometry();
					this.visualizationObject = this.CreateVisualizationObject();
                    break;

				case (DialogChangeReason.MaterialsChanged):

					//only visuproperties of material has changed
					this.UpdateVisuObject();
					break;
			}
		}


		public override void OnReconstructReferences()
		{
			try
			{
				base.OnReconstructReferences();

				// Uses the first AECProperties in Properties, not BaseProps, to refresh the
				// materials; any exception is logged rather than thrown.
				AECProperties aecProps = this.GetAECProperties;
				if ( aecProps != null )
					aecProps.Materials.UpdateVisuMaterials( visualizationMaterials );
			}
			catch ( Exception e )
			{
				Logging.Log( this, e.StackTrace, LoggingType.Error );
			}
		}
		public override void OnReconstructSolidGeometry()
		{
			base.OnReconstructSolidGeometry();
		}

		#region Move/Rotate/Scale/Mirror/Transform
		public override void Move( Vector3 translation, bool createUndoEntry )
		{
			try
			{
				// An exception is logged and not rethrown, so the caller cannot tell a failed move
				// from a successful one; Rotate and Transform behave the same way.
				base.Move( translation, createUndoEntry );
			}
			catch ( Exception e )
			{
				Logging.Log( this, e.StackTrace, LoggingType.Error );
			}
		}

		public override void Rotate( Vector3 center, Vector3 axis, double angle, bool createUndoEntry )
		{
			try
			{
				base.Rotate( center, axis, angle, createUndoEntry );
			}
			catch ( Exception e )
			{
				Logging.Log( this, e.StackTrace, LoggingType.Error );
			}
		}

		public override void Mirror( Vector3 center, Vector3 axis, bool createUndoEntry )
		{
		}

		public override void Mirror( Plane plane, bool createUndoEntry )
		{
		}

		public override void Transform( Matrix4 matrix, bool createUndoEntry )
		{
			try
			{
				base.Transform( matrix, createUndoEntry );
			}
			catch ( Exception e )
			{
				Logging.Log( this, e.StackTrace, LoggingType.Error );
			}
		}
		#endregion

		#region Generate 2d and 3d graphics

		public override void Insert2DRep( ViewMan2D viewMan )
		{
			//drawing can't work, if there are no solids
			if ( this.solids == null )
				return;

			// Drawing stops here when the solid list is missing or empty, or when there are no
			// face polygons.
			if ( this.solids.Count < 1 )
				return;

			if ( this.solidFacePolys == null )
				return;


			base.Insert2DRep( viewMan );
		}
		public override void Insert3DRep( ViewMan3D viewMan )
		{
			//drawing can't work, if there are no solids
			if ( this.solids == null )
				return;

			if ( this.solids.Count < 1 )
				return;

			if ( this.solidFacePolys == null )
				return;


			base.Insert3DRep( viewMan );
		}

		#endregion

		public virtual void RebuildTree( AECElement sender, object data )
		{
			try
			{
				// Runs only for an element inside a BaseRoofShape; without one the whole method
				// does nothing.
				BaseRoofShape roofShape = this.FindParent( typeof( BaseRoofShape ) ) as BaseRoofShape;
				if ( roofShape != null )
				{
					// When the shape belongs to a merge group, the group rebuilds the surfaces of
					// all its members; otherwise the shape rebuilds only its own.
					BaseRoofMergeGroup mergeGroup = roofShape.Parent as BaseRoofMergeGroup;
					if ( mergeGroup != null )
						mergeGroup.RebuildSurfaces( false, true );
					else
						roofShape.RebuildSurfaces( false );

					// The optional data is rebuilt only when it is a BaseBeamArea, and that
					// happens after the roof surfaces are rebuilt.
					BaseBeamArea beamArea = data as BaseBeamArea;
					if ( beamArea != null )
						beamArea.RebuildTree( null, null );

					this.ConstructSolidGeometry();
				}
			}
			catch ( Exception e )
			{
				Logging.Log( this, e.StackTrace, LoggingType.Error );
			}
		}

		protected virtual void UpdateVisuObject()
		{
			if ( this.visualizationObject == null )
				return;

			ApplyPropertiesToSceneNode( visualizationObject );
		}

		protected virtual void ApplyPropertiesToSceneNode( ISceneNode sceneNode )
		{
			if ( sceneNode == null )
				return;

			// An index outside the material list leaves this node's material and texture
			// unchanged; with 3 materials, indexes -1 and 3 are both skipped. Child nodes are
			// still visited in either case.
			if ( sceneNode.SolidMaterialIndex >= 0 &&
				sceneNode.SolidMaterialIndex < this.visualizationMaterials.Count )
			{
				sceneNode.Material.CopyFrom(
					this.visualizationMaterials[ sceneNode.SolidMaterialIndex ], false );
				sceneNode.TextureTransform.CopyValuesFrom( this.BaseProps.TextureTransform );
			}

			for ( int index = 0; index < sceneNode.ChildCount; index++ )
				ApplyPropertiesToSceneNode( sceneNode.GetChild( index ) );
		}


		/// <summary>
		/// Returns the first AECRoofPartialProperties in objectProps, or null when there is none.
		/// </summary>
		public AECRoofPartialProperties BaseProps
		{
			get
			{ 
				foreach ( object o in objectProps )
				{
					AECRoofPartialProperties brpProps = o as AECRoofPartialProperties;
					if ( brpProps != null )
						return brpProps;
				}

				return null;
			}
		}
		/// <summary>
		/// Like BaseProps, but it searches Properties for the first AECProperties.
		/// </summary>
		public AECProperties GetAECProperties
		{
			get
			{
				foreach ( BaseProperties props in Properties )
				{
					AECProperties aecProps = props as AECProperties;
					if ( aecProps != null )
						return aecProps;
				}

				return null;
			}
		}

		protected override void OnBaseObjectNotification( BaseObjectEventArgs eventArgs )
		{
			base.OnBaseObjectNotification( eventArgs );
		}
	}
}
