/*
 * Implements a rafter beam tied to a roof. Creating one shows a dialog first and inserts a new
 * element only on OK. The top edge used for measuring is found by cutting a copy of the node tree
 * down to its cut nodes and matching the faces' edges against the two top rays of the beam's page.
 * Copy and paste carry the original's parent roof surface along in a field, and the first
 * non-reactive post-move event re-attaches the element to that surface. Mutation and modify events
 * rebuild the rafter from its parent roof crease, unless the geometry is marked manual.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.NcNodeTypes;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using FenviVan.MelvaTix.Tools;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Common;
using Brivelin.PrilaZo;
namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable()]
	public partial class BeamRafter : BaseNcBeam, IItemTextProvider
	{
		/// <summary>
		/// The base constructor calls ConstructSolidGeometry, which dispatches to this class's
		/// override and does nothing while Bough is null.
		/// </summary>
		public BeamRafter(Document doc,BaseNcBeamProperties properties) : base(doc,properties)
		{
		}
		public BeamRafter(Document doc,BaseNcBeamProperties properties,bool cloneVisuMat) : base(doc,properties, cloneVisuMat)
		{
		}
		public BeamRafter(Document doc,Matrix34 globalMatrix,double axisLen,BaseNcBeamProperties properties) : base(doc,globalMatrix,axisLen,properties)
		{
			// Overwrites any name, including the base's "strBeam" fallback, and marks the node as
			// a rafter.
			this.BeamProperties.Name = ResourceHelper.GetString("strRafter");
			this.Bough.Typ =  AxisTyp.Timber.eRAFTER;
		}
		public BeamRafter(BeamRafter src) : base(src)
		{
		}
		#region Seriell
		public BeamRafter(SerializationInfo info , StreamingContext context ) : base ( info , context  )
		{	}
		public override void GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
		}
		#endregion
		public override object Clone()
		{
			BeamRafter rc = new BeamRafter(this);
			rc.objectGuid = Guid.NewGuid();
			return rc as object;
		}
		public override object CloneUndo()
		{
			return new BeamRafter(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
				case TypeNameCase.eStandard		: return ResourceHelper.GetString("strBeamRafter");
				case TypeNameCase.ePlural		: return ResourceHelper.GetString("strBeamRafters");
				case TypeNameCase.eLowcase		: return ResourceHelper.GetString("strBeamRafter");
				default : return ResourceHelper.GetString("strBeamRafter");
			}
		}
		
		public override void  InitDelegates(TreeMutationReason reason)
 		{
 			base.InitDelegates (reason);
 		}
		
		public static void CreateAndInsert(ToolMulti3D theTool,BaseNcBeamProperties properties)
		{
			try
			{
				Document doc = theTool.Document;
				BFoil foil = theTool.FoilRef;
				string txt = theTool.UndoTextRef;
				// The dialog works on a clone, so the caller's properties object is not edited.
				BaseNcBeamProperties tempProperties = properties.Clone() as BaseNcBeamProperties;
				if(tempProperties == null) return;
				BeamRafter theElement = new BeamRafter(doc,tempProperties,true);
				if(theElement != null && DialogResult.OK == theElement.ShowDialog(Brivelin.CyCore.Application.MDIParent as IWin32Window))
				{
					// The element that showed the dialog is not inserted; a second one is built
					// from tempProperties and added to the tool's foil under the tool's undo text.
					// On cancel nothing is inserted.
					theElement = new BeamRafter(doc,tempProperties,true);
					doc.Insert(theElement,foil,txt);
				}
			}
			catch(Exception excep)
			{
				Logging.Log(null, excep.StackTrace, LoggingType.eMsgAll);
			}
		}

		public bool GetTopRays(out RayXYZ rayLeft,out RayXYZ rayRight)
		{
			rayLeft = rayRight = null;
			try
			{
				NcPage page = new NcPage(this.Bough,(eRefPageTyp) eMutationReferenceType.eNone);
				// The two reference rays run at half of the page's sizeY on either side and at
				// half its sizeZ.
				RayXYZ topRayLeft = page.GetRay(0.5 * page.sizeY,0.5*page.sizeZ);
				RayXYZ topRayRight = page.GetRay(-0.5 * page.sizeY,0.5*page.sizeZ);
				Vector3 pageNorm = page.matrix.MultNormal(new Vector3(0,0,1));
				// The plane goes through the left ray's origin and is normal to the page's local Z
				// axis.
				Plane pagePlane = new Plane(pageNorm,topRayLeft.Org);

				NcTree tree = new NcTree();
				NcNode top = tree.Root.InsertBough(this.Bough);
				NcBaseObjCollection rmvCol = new NcBaseObjCollection();

				// Non-cut clients are collected first and removed in a second loop, so top.Clients
				// is not changed while it is being enumerated; the solids are then built from the
				// cut nodes only.
				foreach (NcNode item in top.Clients)
				{
					if(!item.CNC_IsCutNode())
					{
						rmvCol.Add(item);
					}
				}
				foreach (NcNode item in rmvCol)
				{
					top.Clients.Remove(item);
				}
				SolidObjCollection col = tree.CreateSolids(null);
				if(col == null || col.Count < 1)
					return false;
				double delta = 0;
				foreach (SolidObj solid in col)
				{
					Poly3ExList polyEx = solid.mCySolid.GetFacesPolysPlaneSpecific(pagePlane);

					foreach(Poly3Ex poly in polyEx)
					{
						// Only the outer contour of each face is examined.
						Poly3 outline = poly.Contours[0];

						
						for (int i =0; i < outline.Points.Count;i++)
						{
							int id1 = i;
							int id2 = i + 1;
							if(id2 >= outline.Points.Count)
								id2 = 0;
							// Endpoints are swapped so each test ray runs from the lower z to the
							// higher one, or keeps its order when both are equal; the last point
							// closes back to index 0.
							if(outline.Points[id2].z < outline.Points[id1].z)
							{
								int tempId = id1;
								id1 = id2;
								id2 = tempId;
							}
							RayXYZ testRay = new RayXYZ(true,outline.Points[id1],outline.Points[id2]);
							// The same delta is passed to both tests, and when several edges
							// match, the last one found wins.
							if(RayXYZ.LineAboutLine(testRay,topRayLeft,NcDef.NC_SMALL_DELTA,ref delta))
							{
								rayLeft = testRay;
							}
							if(RayXYZ.LineAboutLine(testRay,topRayRight,NcDef.NC_SMALL_DELTA,ref delta))
							{
								rayRight = testRay;
							}
						}
					}
 
				}
				// Succeeds only when both a left and a right edge were found.
				if(rayLeft != null && rayRight != null)
					return true;
				return false;

			}
			catch(Exception excep)
			{
				Logging.Log(this, excep.StackTrace, LoggingType.eMsgAll);
				return false;
			}
		}

		public override RayXYZ GetMeasurementLineOnTop()
		{
			RayXYZ rayLeft;
			RayXYZ rayRight;
			if(GetTopRays(out rayLeft,out rayRight))
			{
				// The longer ray is chosen, with the left one winning ties within 1e-06: left
				// length 2.0 against right 2.0000005 gives 2.0 > 1.9999995, so left is returned.
				if(rayLeft.Dir.Length > (rayRight.Dir.Length - 1e-06))
				{
					return rayLeft;
				}
				return rayRight;
			}
			// Falls back to the base line when either top edge is missing or GetTopRays failed.
			return base.GetMeasurementLineOnTop();
		}

		public override bool AddToggleOffsets(Vector3List toggleOffsets,Modifications modification)
		{
			 
			{
				Matrix34 locMatrix;
				Vector3 boxSize;
				if(GetBoxParameter(out locMatrix, out boxSize))
				{
					// The list is replaced by three entries: no offset, then the differences
					// between the box origin and the points at local y = -boxSize.y/2 and
					// +boxSize.y/2; with boxSize.y 120 these are the local points (0,-60,0) and
					// (0,60,0). The list is left untouched when GetBoxParameter fails.
					toggleOffsets.Clear();
					toggleOffsets.Add(new Vector3());
					toggleOffsets.Add(locMatrix.Origin - locMatrix.MultPoint(new Vector3(0,-0.5 * boxSize.y,0)));
					toggleOffsets.Add(locMatrix.Origin - locMatrix.MultPoint(new Vector3(0,0.5 * boxSize.y,0)));
					return true;
				}
			}
			return false;
		}

		public override bool IsMutableBy(Modifications modification)
		{
			// Unlike BaseNcBeam, delete, paste and copy alone do not make a rafter mutable.
			if(FlagSet.AnyFlagsSet(modification, (Modifications) Modifications.MODIFY_GEOM | Modifications.MODIFY_COMPONENT_PROPERTIES))
				return true;
			if(FlagSet.AnyFlagsSet(modification, (Modifications) Modifications.MOVE))
				return true;
			if(FlagSet.AnyFlagsSet(modification, (Modifications) Modifications.MODIFY_TEXTURE))
				return true;				
			return false;
		}


	  
		/// <summary>
		/// Holds the original's parent roof surface from PrepareForCopying until the first
		/// non-reactive ePostMove in UpdateModified uses and clears it.
		/// </summary>
		BaseRoofSurface temporaryRoofSurfaceReference = null;
		
		public override bool PrepareForCopying(bool notifyDereferencedObjects,BaseObjectCollList origs,BaseObjectCollList copies)
		{
			//origs und copies enthalten alle AEC-Bauteile, die in die Zwischenablage kopiert werden sollen.
			this.temporaryRoofSurfaceReference = null;
			//Find index of this object in copies
			int index = copies.IndexOf(this);
			// origs and copies are parallel lists, so the original is the entry at the same index;
			// the field stays null if this element is absent or that entry is not a rafter.
			if(index >= 0)
			{
				//this object must be of type BeamRafter
				BeamRafter orig = origs[index] as BeamRafter;
				if(orig != null)
				{
					this.temporaryRoofSurfaceReference = orig.FindParent(typeof(BaseRoofSurface)) as BaseRoofSurface;
				}
			}
			return base.PrepareForCopying(notifyDereferencedObjects, origs, copies);
		}
		public override bool PrepareForPasting(Document document,BFoil foil,BaseObjectCollList copyObjects,BaseObjectCollList pasteObjects)
		{
			int index = pasteObjects.IndexOf(this);
			if(index >= 0)
			{
				BeamRafter copied = copyObjects[index] as BeamRafter;
				if(copied != null)
				{
					// The reference is shared within the copy/paste pair: whichever side has it
					// hands it to the other, and when both are set neither is changed.
					if(this.temporaryRoofSurfaceReference == null)
					{
						this.temporaryRoofSurfaceReference = copied.temporaryRoofSurfaceReference;
					}
					else
					{
						if(copied.temporaryRoofSurfaceReference == null)
							copied.temporaryRoofSurfaceReference = this.temporaryRoofSurfaceReference;
					}
				}
			}
		
			return base.PrepareForPasting(document,foil,copyObjects,pasteObjects);
		}
		
		public override ToolConstraint GetMutationConstraint(Tool tool,Modifications modification)
		{
			BaseRoofSurface roofSurface = this.FindParent(typeof(BaseRoofSurface)) as BaseRoofSurface;
			if(roofSurface != null)
			{
				// With a parent roof surface the mutation is constrained to that surface;
				// otherwise the base constraint applies.
				return new RoofSurfaceToolConstraint(this,roofSurface);
			}
			return base.GetMutationConstraint(tool, modification);
		}

		public override Brivelin.CyCore.Cursors.Cursor GetMutationCursor(Modifications modification,Tool tool,Vector3 refPoint)
		{
			// The roof-surface cursor is returned for every modification and tool, with no check
			// for a parent roof surface.
			return new CursorRoofSurfaceToolConstraint(tool as Tool,this,refPoint);
		}
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			try
			{
				base.Insert2DRep(viewMan);
				// Rafter lettering is requested only for section views, after the base
				// representation has been inserted.
				if(viewMan is ViewManSection)
				{
					AECEvents.FireOnRafterLettering(this,new AECEventArgs(viewMan,eAECEventArgsDescription.eInsertedRep2D));
				}
			}
			catch(Exception excep)
			{
				Logging.Log(this, excep.StackTrace, LoggingType.eMsgAll);
			}
		}

		internal void ProcessEdits()
		{
			try
			{
				// Manually shaped geometry is never recomputed.
				if(this.IsManuel(ComponentManuelFlags.geometrical)) return;
			
				BaseRoofCrease creaseParent = this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
				if(creaseParent != null)
				{
					AECRoofElement roofShape = creaseParent.FindParent(typeof(BaseRoofShape)) as AECRoofElement;
					RoofStaticalStructure roofStaticalStructure = new RoofStaticalStructure(roofShape);
					
					//Bei den Mutationen des NcNodes darf der Bezug innerhalb des AECElements nicht bereinigt werden.	
					//Deshalb wird hier eine Dummy collection erzeugt und dorthin der Einfügemutation referiert.
					BaseObjectCollList dummycol = new BaseObjectCollList();
					dummycol.Add(this);
			
					// The crease's roof objects and mutations are recalculated before CreateAxis,
					// so the axes are derived from the updated state.
					creaseParent.CalculateRoofObjects();
					creaseParent.CalculateMutations();	
			
					//calculate all derived beam AEC Elements 
					RayXYZArray rayArr = roofStaticalStructure.CreateAxis(creaseParent,dummycol);

					if(rayArr != null && rayArr.Rays.Count > 0)
					{
						// Only the first ray is used: its Tag carries the cut info, whose node
						// becomes the new Bough under a fresh tree.
						RayXYZ ray = rayArr.Item(0);
						RoofStatics.RafterCutInfo xmlData = ray.Tag as RoofStatics.RafterCutInfo;
						NcTree tree1 = new NcTree();
						this.Bough = tree1.Root.AddClient (xmlData.ncNode);
					}
				}

			}
			catch(Exception exc)
			{
				Logging.Log(this, exc.StackTrace, LoggingType.eMsgAll);
			}
		}

		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			try
			{
				if(eventArgs.Sender is AECNcNodeElement)
				{
					switch(eventArgs.Description)
					{
					case BaseObjectEventDescription.eMutation:
											{
												// When the cross-section reference index is valid
												// and not 5, the beam is re-referenced to index 5
												// and shifted by the difference of the two center
												// movements: deltaMid (10,0,0) and delta (4,0,0)
												// give vecUnify (6,0,0), applied before the current
												// node matrix.
												int crosssectionMasterIndex = -1;
												Matrix34 globMatrix = null;
												if(this.BeamProperties.GetCrosssectionInfo(out crosssectionMasterIndex,out globMatrix))
												{
													if(crosssectionMasterIndex != 5 && crosssectionMasterIndex >= 0)
													{
														Vector3 deltaMid = this.BeamProperties.GetCrosssectionCenterMovement(5);
														Vector3 delta = this.BeamProperties.GetCrosssectionCenterMovement(crosssectionMasterIndex);
														Vector3 vecUnify = deltaMid - delta;
														MoveAxis(this.Bough,5);
														this.Bough.TransformCoordinates(true,Matrix34.Translation(vecUnify.x,vecUnify.y,vecUnify.z) * this.Bough.Matrix);
													}
												}
											}
											// ProcessEdits runs on every mutation event, whether
											// or not a shift was applied; it returns early by
											// itself for manual geometry.
											this.ProcessEdits();
											break;
						case BaseObjectEventDescription.eModify:
											// A modify event recomputes the rafter and then
											// rebuilds its solids, unless the geometry is marked
											// manual.
											if(this.IsManuel(ComponentManuelFlags.geometrical)) break;
											this.ProcessEdits();
											this.ConstructSolidGeometry();
											break;			
						case BaseObjectEventDescription.ePreMove :
											break;
						case BaseObjectEventDescription.ePostMove :
											// Re-attaches a pasted rafter to the original's roof
											// surface once, then clears the reference so later
											// moves do not repeat it.
											if(this.temporaryRoofSurfaceReference != null && !eventArgs.Reactive)
											{
												this.temporaryRoofSurfaceReference.AddChildElement(this,false);
												this.temporaryRoofSurfaceReference = null;
											}
											break;
					}
				}
 
				// The base handler runs after the rafter-specific handling for every event, unless
				// an exception was thrown earlier.
				base.UpdateModified(eventArgs);
			}
			catch(Exception excep)
			{
				Logging.Log(this, excep.StackTrace, LoggingType.eMsgAll);
			}
		}
		public override void ConstructSolidGeometry()
		{
			// Skips building while there is no Bough, which can be the case when a base
			// constructor makes this virtual call.
			if(this.Bough != null)
			{
				base.ConstructSolidGeometry();
			}
		}

		public override eBeamDrawingType BeamDrawingType
		{
			get {return eBeamDrawingType.eBeamRafter;}
		}
	}
}
