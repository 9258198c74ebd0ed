/*
 * Implements a serializable beam element whose geometry lives in an NC node tree: each geometric
 * constructor creates a fresh NcTree, builds one beam node on its root and stores it as Bough. The
 * beam's settings are read by scanning the inherited Properties collection for the first
 * BaseNcBeamProperties. Solid geometry is built immediately by two constructors, while the others
 * leave it to a later ConstructSolidGeometry call. Client nodes under Bough count as edits. When
 * TransparentSolidList is set, the visualization gains one transparent child per solid, outlined
 * with red edge lines.
 */
using System;
using System.Diagnostics;
using FenviVan.MelvaTix.Elements.Beams;
using Infragistics.Win;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyVisu.Public;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.CyVisu;
using Brivelin.CyAEC.Elements;

namespace FenviVan.MelvaTix.Elements
{
	[Serializable()]
	public class BaseNcBeam : AECNcNodeElement, IBarNcBaseElement
	{
		/// <summary>
		/// This and the next constructor build solids right away; the cloneVisuMat, document-only,
		/// copy and deserialization constructors do not, so subclasses such as BeamCouplingPurlin
		/// call ConstructSolidGeometry themselves.
		/// </summary>
		public BaseNcBeam(Document doc,BaseNcBeamProperties properties) : base(doc,properties,true)
		{
			this.ConstructSolidGeometry();
		}
		public BaseNcBeam(Document doc,AECNcNodeElementProperties properties) : base(doc,properties,true)
		{
			this.ConstructSolidGeometry();
		}
		public BaseNcBeam(Document doc,BaseNcBeamProperties properties,bool cloneVisuMat) : base(doc,properties,cloneVisuMat)
		{
		}
		public BaseNcBeam(Document doc):base(doc,null,true)
		{
		}
	
		public BaseNcBeam(BaseNcBeam src):base(src)
		{
		}
		/// <summary>
		/// Builds the node from the axis line's two endpoints, with the cross-section taken from
		/// the properties and rotX as the rotation.
		/// </summary>
		public BaseNcBeam(Document doc,Line3 axis,double rotX,BaseNcBeamProperties properties) : base(doc,properties,true)
		{
			NcTree tree = new NcTree();
			this.Bough = tree.Root.CreateBeamNode(true,properties.Name,axis.p1,axis.p2,properties.AxisPosture,properties.Width,properties.Height,rotX,1);
			// An empty name is replaced by the "strBeam" resource text on BeamProperties; here the
			// node has already been created with properties.Name, whereas the cross-section
			// constructor below applies the fallback before creating its node.
			if (properties.Name.Length < 1)
			{
				this.BeamProperties.Name = ResourceHelper.GetString("strBeam");
			}
		}
		public BaseNcBeam(Document doc,Matrix34 globalMatrix,double axisLen,BaseNcBeamProperties properties) : base(doc,properties,true)
		{
			NcTree tree = new NcTree();
			this.Bough = tree.Root.CreateBeamNode(true,properties.Name,globalMatrix,properties.AxisPosture,axisLen,properties.Width,properties.Height,1);
			if (properties.Name.Length < 1)
			{
				this.BeamProperties.Name = ResourceHelper.GetString("strBeam");
			}
		}
		public BaseNcBeam(Document doc,Matrix34 globalMatrix,double axisLen,Poly2List crossSection,BaseNcBeamProperties properties) : base(doc,properties,true)
		{
			// The axis runs along the matrix's local X axis: with axisLen 3000 the points are the
			// images of local x = 0 and x = 3000.
			Vector3List axisPoints = new Vector3List();
			axisPoints.Add(globalMatrix.MultPointX(0));
			axisPoints.Add(globalMatrix.MultPointX(axisLen));
			if (properties.Name.Length < 1)
			{
				this.BeamProperties.Name = ResourceHelper.GetString("strBeam");
			}
			NcTree tree = new NcTree();
			// Only crossSection[0] is used, so the list must hold at least one polygon.
			this.Bough = tree.Root.CreateBeamNode(true,properties.Name,globalMatrix,axisLen,axisPoints,crossSection[0],1);
		}
		
		[AssignableProperty(typeof(ResourceHelper),"strBeamProps",AssignablePropertyType.eCAD)]
		public BaseNcBeamProperties BeamProperties
		{
			get 
			{
				// Returns the first matching entry in Properties, or null when no
				// BaseNcBeamProperties is present.
				foreach (object obj in this.Properties)
				{
					BaseNcBeamProperties rc = obj as BaseNcBeamProperties;
					if(rc != null)
						return rc;
				}
				return null;
			}
		}
		
		public IBarNcBaseProperties IBarNcBaseProperties
		{
			get
			{
				foreach (object obj in this.Properties)
				{
					BaseNcBeamProperties rc = obj as BaseNcBeamProperties;
					// The "as" cast also yields null when the found properties do not implement
					// IBarNcBaseProperties.
					if(rc != null)
						return rc as IBarNcBaseProperties;
				}
				return null;
			}
		}
		
		public override eBeamDrawingType BeamDrawingType
		{
			get {return eBeamDrawingType.eBaseNcBeam;}
		}
		
		public Tool Tool3D
		{
			get {return this.multiTool3D;}
		}

		public override double CrossSectionHeight
		{
			get {return this.NcBeamProperties.Height;}
		}
		public override double CrossSectionWidth
		{
			get {return this.NcBeamProperties.Width;}
		}
		public override Transform3D TextureTransform
		{
			get
			{
				return this.BeamProperties.TextureTransform;
			}
		}
 
	
		/// <summary>
		/// Optional extra solids; while null, GetVisualizationObject returns only the base scene
		/// node.
		/// </summary>
		SolidCollList transparentSolidList;
		
		public SolidCollList TransparentSolidList
		{
			get { return transparentSolidList; }
			set { transparentSolidList = value; }
		}
		#region Seriell
		public BaseNcBeam(System.Runtime.Serialization.SerializationInfo info , System.Runtime.Serialization.StreamingContext context) : base(info , context)
		{	}
		public override void GetObjectData ( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
		{
			base.GetObjectData( info, context );
		}
		#endregion
		public override object Clone()
		{
			BaseNcBeam rc = new BaseNcBeam(this);
			// A clone gets a new Guid so it is a distinct object, while CloneUndo keeps the
			// identity for undo snapshots.
			rc.objectGuid = Guid.NewGuid();
			return rc as object;
		}
		public override object CloneUndo()
		{
			return new BaseNcBeam(this);
		}
		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
				case TypeNameCase.eStandard		: return ResourceHelper.GetString("strBeam");
				case TypeNameCase.ePlural		: return ResourceHelper.GetString("strBeams");
				case TypeNameCase.eLowcase		: return ResourceHelper.GetString("strBeam");
				default : return ResourceHelper.GetString("strBeam");
			}
		}	
		public override bool IsMutableBy( Modifications modification )
		{
			// Any single flag among move, delete, paste, copy, geometry, component properties or
			// texture is enough to return true.
			if(FlagSet.AnyFlagsSet(modification,(Modifications) Modifications.MOVE)) {return true;}
			if(FlagSet.AnyFlagsSet(modification,(Modifications) Modifications.DELETE | Modifications.PASTE | Modifications.COPY)) {return true;}
			if(FlagSet.AnyFlagsSet(modification,(Modifications) Modifications.MODIFY_GEOM  |  Modifications.MODIFY_COMPONENT_PROPERTIES)) {return true;}
			if(FlagSet.AnyFlagsSet(modification,(Modifications) Modifications.MODIFY_TEXTURE)) {return true;}
			return false;
		}
		public bool HasEdits()
		{
			if(this.Bough.Clients.Count > 0) return true;
			return false;
		}
		public bool RemoveEdits(NcNode bough)
		{
			// The edit check uses this element's own Bough, but the clearing applies to the passed
			// node, so the result is true whenever this element has edits, even if bough is null
			// and nothing is cleared.
			if(this.HasEdits() == false) return false;
			if(bough != null)
			{
				if(bough.Clients.Count > 0){ bough.Clients.Clear();}
			}
			return true;
		}
		public void CreateBarNcBaseElementViewObject()
		{
			try
			{
				// The element is taken out of the view, rebuilt and reinserted so the view shows
				// the new solids; if ConstructSolidGeometry throws, the reinsertion is skipped and
				// the exception is only logged.
				this.Document.ViewManRemove(this,true);
				this.ConstructSolidGeometry();
				this.Document.ViewManInsert(this,true);
			}
			catch(Exception exc)
			{
				Logging.Log(this, exc.StackTrace, LoggingType.eMsgAll);
			}
		}
		void AddLine(ISceneNode snode,Solid solid)
		{
			Poly3ExList polyEx = solid.FacesPolys();

			foreach(Poly3Ex poly in polyEx)
			{
 
 
				if(poly.Contours.Count >= 1)
				{
 
 
					foreach(Poly3 contourPoly in poly.Contours){
 
						Vector3 p1 = null;
						// Each point is joined to its successor, and the last point to the first:
						// a 4-point contour yields edges 0-1, 1-2, 2-3 and 3-0.
						for (int i = 0; i < contourPoly.Points.Count;i++)
						{
							if( i < contourPoly.Points.Count - 1)
								p1 = contourPoly.Points[i + 1]; 
							else
								p1 = contourPoly.Points[0]; 
						
							
							ColoredLine3 line = new ColoredLine3();
							line.Color = new Color4((System.Drawing.Color.Red));
							line.Line.p1.CopyValuesFrom(contourPoly.Points[i]);
							line.Line.p2.CopyValuesFrom(p1);
							line.ParentNode = snode;
							snode.Lines3D.Add(line);
						}
 
					}
	
				}
			}
		}
		public override ISceneNode GetVisualizationObject()
		{
			// Called for its effect on the visualizationObject field; the return value is ignored
			// and the field is extended below.
			base.GetVisualizationObject();
			if(this.transparentSolidList == null) return visualizationObject;
			foreach (Solid solid in this.transparentSolidList)
			{
				// Each transparent solid becomes a transparent child node outlined by AddLine.
				ISceneNode sNodeTransp = solid.VisualizationObject(this.VisualizationMaterials);
				sNodeTransp.Transparent = true;
				
				AddLine(sNodeTransp,solid);
				
				visualizationObject.AddChild(sNodeTransp);
			}
			
			return visualizationObject;
		}

		public override bool PrepareForCopying(bool notifyDereferencedObjects,BaseObjectCollList origs,BaseObjectCollList copies)
		{
			//origs und copies enthalten alle AEC-Bauteile, die in die Zwischenablage kopiert werden sollen.
		
			return base.PrepareForCopying(notifyDereferencedObjects, origs, copies);
		}
		public override bool PrepareForPasting(Document document,BFoil foil,BaseObjectCollList copyObjects,BaseObjectCollList pasteObjects)
		{
		 	return base.PrepareForPasting(document,foil,copyObjects,pasteObjects);
		}
	}
}
