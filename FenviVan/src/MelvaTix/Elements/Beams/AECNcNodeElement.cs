using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Tools;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Windows.Forms;


namespace FenviVan.MelvaTix.Elements.Beams
{
	/// <summary>
	/// Base class of the AEC elements which are described by a NcNode.
	/// </summary>
	[Serializable]
	public abstract partial class AECNcNodeElement : AECElement, IAECTreeElement, ISerializable, ICustomTaskProvider, IToggleOffsetProvider
	{
		public abstract override object Clone();
		public abstract override object CloneUndo();
		//----- Definiert das reale Ausssehen der AEC-Objekte ------------------

		///<summary>
		///Initializes a new instance of the AECNcNodeElement class.
		///</summary>
		public AECNcNodeElement(Document doc, AECProperties properties, bool cloneVisuMat) : base(doc)
		{
			// Bit flags: 1 stops the tree's solids from being added, 4 adds a measurement line on
			// top, 2 is no longer used.
			viewTypeFlags = 0;										//0:normal drawing, 1:suppress Node.CreateSolids(), 2:obsolete, 4:draw a sheared measurement line on top
			if (properties != null)
			{
				this.objectProps.Add(properties);
				if (cloneVisuMat)
				{
					properties.Materials.CloneOrInstantiateVisuMaterials();
				}
				// An empty visual material list means the indices stored on the materials point
				// nowhere, so they are reset before the list is rebuilt.
				if (((this.visualizationMaterials != null)) && (this.visualizationMaterials.Count < 1))
				{
					foreach (AECMaterial mm in properties.Materials)
					{
						mm.ResetVisuMaterialIndex();
					}
				}
				properties.Materials.UpdateVisuMaterials(this.visualizationMaterials);
			}
		}


		///<summary>
		///Initializes a new instance of the AECNcNodeElement class.
		///</summary>
		public AECNcNodeElement(AECNcNodeElement src) : base(src)
		{
		}


		///<summary>
		///Initializes a new instance of the AECNcNodeElement class.
		///</summary>
		public AECNcNodeElement(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}


		///<summary>
		///Nessesary for the Xml serializing algorithm to hold the volatile variables 
		///inside the serialized file.
		///</summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}


		#region Custom Task

		///<summary>
		///Add the custom tasks.
		///</summary>
		///<param name="customTasks">The custom tasks can be add to this list.</param>
		public bool AddCustomTasks(CustomTaskList customTasks)
		{
			if (customTasks == null)
			{
				throw new BaseArgumentNullException("customTasks");
			}

			BaseBeamArea parentBeamArea = this.FindParent(typeof(BaseBeamArea)) as BaseBeamArea;
			if ((parentBeamArea != null))
			{
				customTasks.Add(new CustomTask(ResourceHelper.GetString("mnuSelectChangeBeamArea")
					, new EventHandler(customTask_Dialog)
					, Shortcut.None));
			}

			AECEvents.FireOnSelectChangeBaseObject(this, new AECEventArgs(customTasks, eAECEventArgsDescription.eAddCustomTask));

			//return true to allow derived classes to call base.AddCustomTasks. Default is false
			return true;
		}


		///<summary>
		///Eventhandler for the context menu entry that opens the dialog of the beam area.
		///</summary>
		private void customTask_Dialog(object sender, EventArgs e)
		{
			BaseBeamArea parentBeamArea = this.FindParent(typeof(BaseBeamArea)) as BaseBeamArea;
			if ((parentBeamArea != null))
			{
				parentBeamArea.ShowDialog();
			}
		}


		#endregion


		//----- Funktionen zum Reagieren auf Kommandos im Structure Tree ------------

		public override void InitDelegates(TreeMutationReason reason)
		{
			base.InitDelegates(reason);
		}


		///<summary>
		///Return the data object required to mutate an element living in another tree
		///<para>Set to null, overwrite if cloning has to be guided. Will be called for the root element only</para>
		///</summary>
		///<param name="reason">Type of tree mutation to be performed. Will be called for the root element only</param>
		public override object GetUpdateData(TreeMutationReason reason)
		{
			switch (reason)
			{
				// When only a child is removed, no update data is returned, so no data guides the
				// mutation.
				case TreeMutationReason.eChildRemoveOnly:		//Case was passed through when a child of the base object was removed
					return null;
				default:
					return this;
			}
		}


		///<summary>
		///Method for recalculation of element data, update object lists etc. is needed.
		///</summary>
		public virtual void RebuildTree(AECElement sender, object data)
		{
			ConstructSolidGeometry();
		}


		private AECNcNodeElementProperties GetAECNcNodeElementProperties(IList propList)
		{
			if (propList == null)
			{
				return null;
			}
			foreach (object o in propList)
			{
				if (o is AECNcNodeElementProperties)
				{
					return o as AECNcNodeElementProperties;
				}
			}
			return null;
		}


		internal static void RemoveAllGeometricalFlags(NcNode node)
		{
			// Only the direct clients of the node lose their AutoCNC attribute; deeper nodes keep
			// theirs.
			foreach (NcBaseNode NcB in node.Clients)
			{
				NcAttribute att = NcB.Attributes.Find("AutoCNC");
				if (att != null)
				{
					NcB.Attributes.Remove(att);
				}
			}
		}


		protected override void OnApplyingData(ApplyingDataCancelEventArgs cancelEventArgs)
		{
			base.OnApplyingData(cancelEventArgs);

			// Manual flags are only compared on the final apply, not while a 3D preview is active.
			if (this.NcBeamProperties.Preview3D == null)                    //we do not do this before "Preview" OR "OK"
			{
				AECNcNodeElementProperties sourceProps = GetAECNcNodeElementProperties(cancelEventArgs.DataObjects);
				AECNcNodeElementProperties destinationProps = GetAECNcNodeElementProperties(objectProps);
				// The apply data or this element may have no node properties, for example while
				// cloning; then no flags are compared.
				if (sourceProps == null || destinationProps == null)        //can happen while cloning etc.
				{
					return;
				}
				//Entweder wurde die Trassierung veraendert oder die Durchbrueche, beides aendert die KOS	
				if (sourceProps.Bough.Clients.Count != destinationProps.Bough.Clients.Count)
				{
					sourceProps.SetManuelFlag(ComponentManuelFlags.geometrical);
					sourceProps.SetManuelFlag(ComponentManuelFlags.removed_CNC);
					destinationProps.SetManuelFlag(ComponentManuelFlags.geometrical);
					destinationProps.SetManuelFlag(ComponentManuelFlags.removed_CNC);
				}
			}
		}


		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);

			//Diese Routine macht Sinn weil: Falls die VisuMaterials Neu erstellt wurden (Instantiate), 
			//dann kann es sein, dass das AEC-Bauteil bereits SichtbaresMat.Index setzte.
			
			//hier: jetzt !!muss!! --> bestehende VisuMaterialien zurücksetzen 

			AECProperties properties = this.GetAECProperties;
			if (properties != null)
			{
				// This must run before any rebuild. Visual materials may have been newly
				// instantiated, and the element may already hold indices that point into the old
				// list.
				properties.Materials.UpdateVisuMaterials(visualizationMaterials);
			}

			// Without dialog event data the change is treated as a full apply: the solids and the
			// visualization are rebuilt.
			if (eventArgs == null || eventArgs.EventArgs == null)
			{
				ConstructSolidGeometry();

				// CreateVisualizationObject() überschreiben und innere Elemente abfragen
				visualizationObject = this.CreateVisualizationObject();		//clears out solidobject
				return;
			}

			switch (eventArgs.EventArgs.Reason)
			{
				// When the apply is finished, only the materials of the existing scene nodes are
				// refreshed and the geometry is not rebuilt.
				case DialogChangeReason.ApplyToFinished:        //F5 pressed
					UpdateMaterialsOnly();
					break;
				case DialogChangeReason.Apply:
					ConstructSolidGeometry();
					// CreateVisualizationObject() überschreiben und innere Elemente abfragen
					visualizationObject = this.CreateVisualizationObject();		//clears out solidobject
					break;
				default:
					break;
			}
		}


		//----- Konstruieren der Solid-Datenstruktur ------------------

		#region Konstruieren der Solid-Datenstruktur

		public virtual void TransformCoordinates(Matrix4 relTrans)
		{
			if (this.Bough.Matrix != null)
			{
				// The relative transform is applied on top of the current node matrix, and the
				// result is passed as the new absolute coordinates.
				Matrix34 tm = this.Bough.Matrix * relTrans.GetMatrix34();
				this.Bough.TransformCoordinates(true, tm);
				AECEvents.FireOnCreateBoxElement(this, new AECEventArgs(relTrans));
			}
		}


		#region Basic geometrical operations


		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			base.Move(translation, createUndoEntry);

			//besser Translation an Koordinaten anbringen
			this.TransformCoordinates(Matrix4.Translation(translation.x, translation.y, translation.z));
		}


		public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
		{
			base.Rotate(center, axis, angle, createUndoEntry);

			Matrix4 rotMatrix = Matrix4.Rotation(center, axis, angle);
			//besser Rotation an Koordinaten anbringen
			this.TransformCoordinates(rotMatrix);
		}


		public override void Mirror(Vector3 center, Vector3 axis, bool createUndoEntry)
		{
			//bis auf weiteres nicht unterstützen
		}


		public override void Mirror(Plane plane, bool createUndoEntry)
		{
			//bis auf weiteres nicht unterstützen
		}


		public override void Transform(Matrix4 matrix, bool createUndoEntry)
		{
			base.Transform(matrix, createUndoEntry);

			//Aenderung der Koordinaten, AEC-Objekt in der Position verschieben. 
			//Erst muss der Eltern-Koordinatenursprung ins 'Gelok' gebracht werden: 
			Matrix34 parentMatrix = this.Bough.Matrix;

			Matrix34 tm = parentMatrix * matrix.GetMatrix34();
			this.Bough.TransformCoordinates(true, tm);
		}


		#endregion

		public override void OnReconstructReferences()
		{
			try
			{
				base.OnReconstructReferences();

				AECProperties properties = this.GetAECProperties;
				if (properties != null)
				{
					properties.Materials.UpdateVisuMaterials(this.visualizationMaterials);
				}


				// Nodes loaded from XML may not belong to any tree. Reinserting the node under a
				// new tree root gives it one, and the returned node replaces Bough.
				if (this.Bough != null)
				{
					// Fix for a bad implemented mechanism to correct bad model trees loaded from XML: 
					// If Bough is not being part of a NcTree structure correct it.
					NcTree ntree = new NcTree();
					Bough = ntree.Root.InsertBough(Bough);
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}


		public override void OnReconstructSolidGeometry()
		{
			base.OnReconstructSolidGeometry();
			this.ConstructSolidGeometry();
		}

		#endregion


		///<summary>
		///Current Modifications to BaseObject allowed
		///<para></para>
		/// Default use flags:
		///<code>
		/// eguBaseObject.Move |
		/// eguBaseObject.Rotate |
		/// eguBaseObject.Mirror |
		/// eguBaseObject.Transform |
		/// eguBaseObject.Scale |
		/// eguBaseObject.DragNDrop |
		/// eguBaseObject.Select
		/// </code>
		///</summary>
		public override bool IsMutableBy(Modifications modification)
		{
			if (FlagSet.AnyFlagsSet(modification, Modifications.Move))
			{
				return true;//set true for UserInterface z.B. PopupMenuItemClick()
			}
			if (FlagSet.AnyFlagsSet(modification, Modifications.Rotate))
			{
				return true;
			}
			// Mirror is reported as allowed, but both Mirror overrides do nothing.
			if (FlagSet.AnyFlagsSet(modification, Modifications.Mirror | Modifications.DragNDrop | Modifications.Select))
			{
				return true;
			}
			if (FlagSet.AnyFlagsSet(modification, Modifications.Scale | Modifications.Mirror | Modifications.Transform))
			{
				return true;
			}
			return false;
		}


		public override Vector3 GetMutationOrigin(Modifications modification)
		{
			try
			{
				Matrix34 m;
				Vector3 v;
				if (GetBoxParameter(out m, out v))
				{
					return m.Origin;
				}
				// When the box cannot be found, the node's own origin is used; any exception falls
				// back to the zero vector.
				return Bough.Matrix.Origin;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
				return new Vector3();
			}
		}


		public override bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
		{
			Matrix34 m;
			Vector3 v;
			if (GetBoxParameter(out m, out v))
			{
				// When a box is found, the list is replaced by one zero offset, so the toggle
				// stays at the origin.
				toggleOffsets.Clear();
				toggleOffsets.Add(new Vector3());
				return true;
			}
			return false;
		}


		public bool IsTimber
		{
			get
			{
				try
				{
					// Timber node types are 10000 to 10199, inclusive at both ends. Unlike
					// IsPanel, this getter returns false instead of throwing when Bough is
					// missing.
					return (Bough.Typ >= 10000 && Bough.Typ <= 10199);
				}
				catch
				{
					return false;
				}
			}
		}


		public bool IsPanel
		{
			get
			{
				return (this.Bough.Typ >= 10401 && this.Bough.Typ <= 10499);
			}
		}

		///<summary>
		/// Returns measurement line
		///</summary>
		public virtual RayXYZ GetMeasurementLineOnTop()
		{
			try
			{
				NcPage page = new NcPage(this.Bough, eRefPageTyp.eMax, true);
				// The ray runs along the centre of the width at the top face of the maximum page;
				// the bottom version uses -0.5 of the height instead.
				return page.GetRay(0.5 * page.sizeY, 0.5 * page.sizeZ);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.Message, LoggingType.Error);
				return null;
			}
		}

		///<summary>
		/// Returns measurement line
		///</summary>
		public virtual RayXYZ GetMeasurementLineOnBot()
		{
			try
			{
				NcPage page = new NcPage(this.Bough, eRefPageTyp.eMax, true);
				return page.GetRay(0.5 * page.sizeY, -0.5 * page.sizeZ);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.Message, LoggingType.Error);
				return null;
			}
		}


		public bool TrimmCut(PlanePN pl1, PlanePN pl2, Vector3 refPt, double distance, bool addCut)
		{
			try
			{
				CncSaws.CNC_PlaceSaw(this.Bough, refPt, pl1, pl2, distance, addCut);
				return true;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
				return false;
			}
		}


		/// <summary>
		/// Überprüft, ob die RayXYZ diese AEC-Element schneidet
		/// </summary>
		/// <param name="line">Raumstrecke</param>
		/// <param name="piercingPoint">Schnittpunkt</param>
		public bool IsPiercing(Line3 line, ref Vector3 piercingPoint)
		{
			try
			{
				Ray ray = new Ray(line.p1, line.p2 - line.p1);
				double length = line.Length;
				ISceneNode sceneNode = this.GetVisualizationObject();
				if (sceneNode != null)
				{
					ISceneNode pierceNode = null;
					Vector3 pt = new Vector3();
					Vector3 pn = new Vector3();
					Vector2 uv = new Vector2();
					int triangleIndex = -1;
					Vector3 rVc = Vector3.Normalize(ray.direction);
					if (sceneNode.GetRayIntersection(ray, ref pierceNode, pt, pn, uv, out triangleIndex))
					{
						// rVc is normalized, so this dot product is its squared length, about 1.
						// It falls below the threshold only if the direction was zero length.
						double direction = Vector3.DotProduct(rVc, rVc);
						if (direction > 0.00000001)
						{
							double checkPosion = Vector3.DotProduct(rVc, pt - ray.origin);
							// The hit must lie strictly inside the segment, with a 0.00001 margin
							// at each end, so hits at the endpoints do not count.
							if (checkPosion > 0.00001 && checkPosion < length - 0.00001)
							{
								piercingPoint.CopyValuesFrom(pt);
								return true;
							}
						}
					}
				}
				return false;
			}
			catch
			{
				return false;
			}
		}


		//----- Funktionen zur Erstellung von Visualisierungen -------

		#region Erstellung von 2D - Ansichten

		public override void Insert2DRep(ViewMan2D viewMan)
		{
			try
			{
				if (this.solids == null)
				{
					return;
				}
				// Planing CNC elements may have no solids at all, and then nothing is drawn.
				if (this.solids.Count < 1)	//falls GetSolidObject gecalled wird und kein solids drin ist (bei planenden CNCs)
				{
					return;
				}
				if (viewMan is ViewManTopView)
				{
					bool manuellyMoved = NcBeamProperties.IsManuel(ComponentManuelFlags.geometrical);
					LineProperties lp = null;
					// Elements moved by hand are drawn in plan with a thin royal blue line so they
					// stand out.
					if (manuellyMoved)
					{
						lp = new LineProperties(0.25F, System.Drawing.Color.RoyalBlue);
					}
					else
					{
						lp = new LineProperties();
					}
					ISolidEnumerator eSolids = this.solids.GetEnumerator();
					while (eSolids.MoveNext())
					{
						Solid s = eSolids.Current;
						Poly3ExList faces = s.FacesPolys();
						foreach (Poly3Ex face in faces)
						{
							if (face.Contours.Count >= 1)
							{
								//View
								viewMan.InsertPoly3Ex(this, face, lp, new FillProperties(), V2DObjectBehaviorFlags.Default);
							}
						}
					}
				}
				else if (viewMan is ViewManSection)
				{
					bool manuel = FlagSet.AnyFlagsSet(NcBeamProperties.ManuelStatus, (int)(ComponentManuelFlags.geometrical));
					AECEventArgs e = new AECEventArgs(viewMan, eAECEventArgsDescription.eInsertedRep2D);
					AECEvents.FireOnLineStyleChangeBaseObject(this, e);
					// If an event handler supplies a line style, it is used. Manual elements get a
					// copy that is 0.2 wider, so the shared style object is never changed.
					if (e.returnedData is LineProperties)
					{
						//one or more AEC-Beam is created that needs manual confirmation
						LineProperties lp = e.returnedData as LineProperties;
						if (manuel)
						{
							LineProperties lp2 = lp.Clone() as LineProperties;
							lp2.Width = lp.Width + 0.2f;
							lp = lp2;
						}
						InsertSolid2DRep(viewMan, lp, FillProperties.Default);
					}
					else
					{
						LineProperties lp = null;
						if (manuel)
						{
							lp = new LineProperties(0.25F, System.Drawing.Color.RoyalBlue);
						}
						else
						{
							lp = new LineProperties();//default
						}
						InsertSolid2DRep(viewMan, lp, FillProperties.Default);
					}
				}
				else
				{
					base.Insert2DRep(viewMan);
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}

		#endregion


		#region Erstellung von 3D - Ansichten

		public override void Insert3DRep(ViewMan3D viewMan)
		{
			try
			{
				base.Insert3DRep(viewMan);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}


		public override ISceneNode GetVisualizationObject()
		{
			// The base call builds or returns visualizationObject; lines from solid line objects
			// are then appended to it.
			base.GetVisualizationObject();

			try
			{
				NcNode NcBough = this.Bough;
				foreach (NcNode scanNode in NcBough.Clients)
				{
					// Solid line objects are only searched under direct clients of type 600.
					if (scanNode.Typ == 600)
					{
						NcBaseObjCollection solids = new NcBaseObjCollection();
						scanNode.FindObjects(ref solids, typeof(FenviVan.MiviLio.NcStruct.Solids.SolidLine), true);
						foreach (FenviVan.MiviLio.NcStruct.Solids.SolidLine element in (System.Collections.IEnumerable)solids)
						{
							Line3 line = element.GetLine();
							if (line != null)
							{
								ColoredLine3 visuSolidLine = new ColoredLine3();
								visuSolidLine.Color = new Brivelin.CyVisu.Color4(System.Drawing.Color.Black);
								visuSolidLine.Line.p1.CopyValuesFrom(line.p1);
								visuSolidLine.Line.p2.CopyValuesFrom(line.p2);
								visuSolidLine.ParentNode = this.visualizationObject;
								this.visualizationObject.Lines3D.Add(visuSolidLine);
							}
						}
					}
				}
			}
			catch
			{ }

			return this.visualizationObject;
		}


		public void CreateAECNcNodeElementViewObject()
		{
			//Update Solid aus dem AEC und aus dem Tree
			try
			{
				// The element is removed from the views before the rebuild and inserted again
				// afterwards, so the views never keep the old geometry.
				this.Document.ViewManRemove(this, true);
				this.ConstructSolidGeometry();
				this.Document.ViewManInsert(this, true);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}

		#endregion


		#region IAECTreeElement Members

		///<summary>
		///Create your mutation AEC tree elements
		///and return the root element of the sub tree
		///</summary>
		///<param name="sender">BaseObject which wants to mutate, null otherwise</param>
		///<param name="reason">Type of tree mutation to be performed</param>
		public override object GetRebuildElement(object sender, TreeMutationReason reason)
		{
			switch (reason)
			{
				case TreeMutationReason.eChildRemoveOnly:
					// Removing a child element changes the parent beam area, so the area is marked
					// as manually changed.
					BaseBeamArea parent = this.Parent as BaseBeamArea;
					if ((parent != null))
					{
						parent.SetManuel(ComponentManuelFlags.geometrical);
					}
					break;
				default:
					break;
			}
			return base.GetRebuildElement(sender, reason);
		}


		#endregion


		///<summary>
		///Pass through to NcBeamProperties TreeChanged event
		///</summary>
		public void CallUpdateModifiedObjectChanged()
		{
			this.UpdateModified(new BaseObjectEventArgs(this, BaseObjectEventDescription.PropertiesChanged, null));
		}


		public override void OnPastedObject(CopyObjectsEventArgs eventArgs)
		{
			base.OnPastedObject(eventArgs);
			this.SetManuel(ComponentManuelFlags.copied);
		}


		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			try
			{
				if (eventArgs.Sender is AECNcNodeElement)
				{
					switch (eventArgs.Description)
					{
						case BaseObjectEventDescription.PropertiesChanged:
							if (this.visualizationObject != null)
							{
								DisposeVisualizationObject(false);
							}
							ConstructSolidGeometry();
							this.Document.ViewManRemove(this, true);
							this.Document.ViewManInsert(this, true);
							// Reactive updates come from a propagated change, so they do not mark
							// the parent area as manual again.
							if (!eventArgs.Reactive)
							{
								BaseBeamArea parent = this.Parent as BaseBeamArea;
								if ((parent != null))
								{
									parent.DivideProperties.ManuelStatus |= (int)(ComponentManuelFlags.geometrical);
								}
							}
							break;
						case BaseObjectEventDescription.InActiveDocument:
							AECElement parentAEC = this.Parent as AECElement;
							if (!eventArgs.Reactive)
							{
								BaseBeamArea bb = this.Parent as BaseBeamArea;
								if ((bb != null))
								{
									bb.SetManuel(ComponentManuelFlags.geometrical);
								}
								AECEventArgs ee = new AECEventArgs(this, eAECEventArgsDescription.eRoofExCreateRoofStructureTimbers);
								AECEvents.FireOnInsertBaseObject("AECNcNodeElement.UpdateModified.ObjectDocRemoved", ee);
								if ((parentAEC != null) && parentAEC.IsTreeElement)
								{
									// The element removes itself from the tree only when the
									// change is not reactive and the parent is a tree element.
									parentAEC.RemoveChildElement(this, false);
								}
							}
							break;
						case BaseObjectEventDescription.GeometryChanged:
						case BaseObjectEventDescription.NameChanged:
						case BaseObjectEventDescription.ReferenceMoved:
							if (!eventArgs.Reactive)
							{
								BaseBeamArea bb = this.Parent as BaseBeamArea;
								if ((bb != null))
								{
									bb.SetManuel(ComponentManuelFlags.geometrical);
								}
							}
							break;
						default:
							break;
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
			// The base update always runs, even when the handling above failed.
			base.UpdateModified(eventArgs);
		}


		///<summary>
		///Update the visualizationObject after changes occurred.
		///</summary>
		public override void ConstructSolidGeometry()
		{
			try
			{
				// The old visualization is disposed first so that it never shows solids that
				// ClearSolidGeometry has just removed.
				if (this.visualizationObject != null)
				{
					DisposeVisualizationObject(false);
				}

				this.ClearSolidGeometry(); //clean up existing solids

				AECProperties aecProps = GetAECProperties;
				if (aecProps == null)
				{
					return;
				}

				int index = -1;
				if (aecProps.Materials.Count > 0)
				{
					index = aecProps.Materials[0].VisuMaterialIndex;
				}

				// Externally supplied result solids take precedence: they are added as they are
				// and the tree is not evaluated at all, so the material index, the WY/HZ
				// parameters and the measurement line are all skipped.
				if (this.mExternResultObjs != null)
				{
					foreach (SolidObj objSrc in this.mExternResultObjs)
					{
						Solid ss = objSrc.mCySolid;
						this.solids.Add(ss);
					}
					return;
				}

				// Solids are built from the whole tree, so a node without a parent tree is first
				// attached to a new tree's root and the returned node replaces Bough.
				NcTree tree = this.Bough.GetParentTree() as NcTree;
				if (tree == null)
				{
					tree = new NcTree();
					this.Bough = tree.Root.AddClient(this.Bough);
				}

				NcNode nt = Bough;
				// The element's first material decides the visual material of the node; with no
				// materials the index stays -1.
				nt.MaterialID = index;
				// WY and HZ are written before CreateSolids so that formulas in the tree, such as
				// those from MoveAxis, evaluate against the current cross section.
				nt.Parameter.Set(new NcPara("WY", this.CrossSectionWidth));
				nt.Parameter.Set(new NcPara("HZ", this.CrossSectionHeight));

				// The tree is evaluated even when flag 1 is set; flag 1 only stops the resulting
				// solids from being added to this element and stops the box event from firing.
				SolidObjCollection solidsResultList = tree.CreateSolids(null);

				//die Abschirmungspunkte nicht mehr in der Aussenwelt erzeugen
				if (!FlagSet.AnyFlagsSet(this.viewTypeFlags, 1)) //1:suppress Node.CreateSolids()
				{
					if (solidsResultList != null)
					{
						foreach (SolidObj objSrc in solidsResultList)
						{
							Solid solid = objSrc.mCySolid;
							// The texture matrix is the inverse of the solid's placement, so
							// textures map in the solid's local system and do not move with its
							// position.
							solid.TextureMatrixInverted = Matrix34.Invert(objSrc.mMatrix);  //soll im geraeteunabhg System sein
							this.solids.Add(solid);
						}
						AECEvents.FireOnCreateBoxElement(this, new AECEventArgs(solidsResultList));
					}
				}

				// Flag 4 adds a cylinder along the local x axis of the box as a measurement line.
				// Its radius is at most 0.01 and at most a third of the smaller cross-section
				// side; for a 0.12 x 0.24 section that is min(0.01, 0.04) = 0.01.
				if (FlagSet.AnyFlagsSet(this.viewTypeFlags, 4))
				{
					Matrix34 v_mat;
					Vector3 v_boxSize;
					// If GetBoxParameter fails, v_mat and v_boxSize stay null and the following
					// lines throw; the catch below logs the error and the measurement line is left
					// out.
					GetBoxParameter(out v_mat, out v_boxSize);
					double dia = Util.Min((double)CrossSectionWidth, (double)CrossSectionHeight);
					double lineWidth = Util.Min((double)0.01, dia / 3);
					Solid line = new Solid();
					// The cylinder is 0.02 longer than the box and is shifted back by 0.01, so it
					// sticks out 0.01 at each end. The rotation turns its axis onto x before the
					// box matrix places it.
					line.Cylinder(lineWidth, v_boxSize.x + 2.0 * 0.01);
					line.Translate(0, 0, -0.01);
					line.Rotate(0, -Math.PI / 2, 0);
					line.Transform(new Matrix4(v_mat));
					this.solids.Add(line);
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}


		//----- Spezifische Funktionen, vor allem Funktionen für Handhabung von NcNode-Objekt -----

		#region Displaying and setting the overwritten parameter

		public bool IsManuel(ComponentManuelFlags flag)
		{
			try
			{
				ComponentBaseProperties cp = null;
				// The first ComponentBaseProperties in the list is used; the three methods below
				// look it up the same way.
				foreach (BaseProperties p in this.Properties)
				{
					cp = p as ComponentBaseProperties;
					if (cp != null)
					{
						break;
					}
				}
				if ((cp != null) && (FlagSet.AnyFlagsSet(cp.ManuelStatus, (int)flag)))
				{
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}


		///<summary>
		/// Sets the manual status of the AEC-Object.
		///</summary>
		///<param name="flag">Typ of modification done</param>
		public virtual void SetManuel(ComponentManuelFlags flag)
		{
			try
			{
				ComponentBaseProperties cp = null;
				foreach (BaseProperties p in this.Properties)
				{
					cp = p as ComponentBaseProperties;
					if (cp != null)
					{
						break;
					}
				}
				if (cp != null)
				{
					cp.SetManuelFlag(flag);
					// Every manual flag change is broadcast so listeners can react to the manually
					// changed element.
					AECEventArgs e = new AECEventArgs(this, eAECEventArgsDescription.eRoofExCreateRoofStructureTimbers);
					e.returnedData = flag;
					AECEvents.FireOnInsertBaseObject("AECNcNodeElement.SetManuel", e);
				}
			}
			catch
			{
			}
		}


		///<summary>
		///Removes a flag from the manual status of the BBeam or SBeam.
		///</summary>
		///<param name="flag">Typ of modification done</param>
		public virtual void RemoveManuelFlag(ComponentManuelFlags flag)
		{
			try
			{
				ComponentBaseProperties cp = null;
				foreach (BaseProperties p in this.Properties)
				{
					cp = p as ComponentBaseProperties;
					if (cp != null)
					{
						break;
					}
				}
				if (cp != null)
				{
					cp.RemoveManuelFlag(flag);
				}
			}
			catch
			{
			}
		}


		///<summary>
		///Removes all geometrical flags from the manual status of the BBeam or SBeam.
		///</summary>
		public virtual void RemoveAllGeometricalFlags()
		{
			try
			{
				ComponentBaseProperties cp = null;
				foreach (BaseProperties p in this.Properties)
				{
					cp = p as ComponentBaseProperties;
					if (cp != null)
					{
						break;
					}
				}
				if (cp != null)
				{
					cp.RemoveAllGeometricalFlags();
				}
			}
			catch
			{
			}
		}

		#endregion

		//----- Fkt. für Verwaltung der Kypoints der BBeams / SBeams -----------------

		private bool GetKypointsA(ref Matrix34 m, ref Vector3 size)
		{
			try
			{
				NcNode nt = Bough;
				// Only elements whose first solid is a brick get a box from the position page; an
				// empty solid list throws and is logged.
				SolidBrick sb = nt.Solids[0] as SolidBrick;
				if (sb == null)
				{
					return false;
				}

				NcPage page = new NcPage(Bough, eRefPageTyp.ePos, true);
				m = page.matrix;
				size = new Vector3(page.sizeX, page.sizeY, page.sizeZ);
				return true;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
				return false;
			}
		}


		public bool GetBoxParameter(out Matrix34 matrix, out Vector3 boxSize)
		{
			matrix = null;
			boxSize = null;
			try
			{
				if (GetKypointsA(ref matrix, ref boxSize))
				{
					return true;
				}

				//falls Kypoints keine ordentliche Info liefert, dann mit HD-Methoden versuchen.
				matrix = this.Bough.Matrix.Clone() as Matrix34;
				boxSize = new Vector3(this.Bough.GetParaDouble("LX"), this.CrossSectionWidth, this.CrossSectionHeight);
				return (matrix != null);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
				return false;
			}
		}


		///<param name="refPoint">Reference point that is nearest to point0 or cast.</param>
		public bool GetBoxParameter(out Matrix34 matrix, out Vector3 boxSize, Vector3 refPoint, ref bool onBegin)
		{
			if (!GetBoxParameter(out matrix, out boxSize))
			{
				return false;
			}
			if (refPoint == null)
			{
				return false;
			}
			double diff0 = refPoint.GetDistanceTo(matrix.Origin);
			double diff1 = refPoint.GetDistanceTo(matrix.MultPointX(boxSize.x));
			// onBegin tells whether refPoint is nearer the start of the box or its end at x =
			// length. On a tie, the end wins.
			if (diff0 < diff1)
			{
				onBegin = true;
			}
			else
			{
				onBegin = false;
			}
			return true;
		}


		public Vector3 GetBBoxSize()
		{
			try
			{
				NcNode nb = Bough;
				// Beam types accepted here are 10000 to 11000. The local box is taken from the
				// node's solids only when no solid object exists.
				if (nb.Typ >= 10000 && nb.Typ <= 11000)
				{
					Vector3 start = null;
					Vector3 end = null;
					Matrix34 m = null;
					if (nb.BeamGetLocalBox(nb.SolidObject == null, ref start, ref end, ref m))
					{
						return end - start;
					}
				}
				return null;
			}
			catch
			{
				return null;
			}
		}


		/// <summary>Liste der Ausgabedateien mit CNC-Datei zurück </summary> 
		/// <returns>Returns the list with CNC operation files.</returns>
		public List<NcNode> GetCncOperationList()
		{
			try
			{
				List<NcNode> list = new List<NcNode>();

				foreach (NcNode n in Bough.Clients)
				{
					// Node types 0 to 9999 are machining operations. Other child nodes, such as
					// 600 or 10000 and above, are left out.
					if (n.Typ >= 0 && n.Typ <= 9999)
					{
						list.Add(n);
					}
				}
				return list;
			}
			catch
			{
				return null;
			}
		}


		public string GetPostitionNumber(eBeamPositionType type)
		{
			try
			{
				string att = null;
				switch (type)
				{
					case eBeamPositionType.eTimberJoineryMachineList:
						att = "CNC_POS";
						break;
					case eBeamPositionType.eTimberPartsList:
						att = "TLIST_POS";
						break;
					default:
						return null;
				}
				NcAttribute a = Bough.Attributes.Find(att);
				if (a == null)
				{
					return null;
				}
				return a.mVal;
			}
			catch
			{
				return null;
			}
		}


		public static bool MoveAxis(NcNode node, int refPoint)
		{
			try
			{
				NcBaseSolid s = node.Solids[0] as SolidBrick;
				if (s == null)
				{
					s = node.Solids[0] as SolidPolyAlongSpline;
				}

				if (s != null)
				{
					// Earlier movements are cleared, so each call sets one axis position instead
					// of adding to the last one. X always shifts by half the length; an unlisted
					// refPoint shifts only in x, like 0.
					s.Movements.Clear();
					switch (refPoint)
					{
						case 5:
							//origin axis ridge to bot-front 
							s.Movements.AddTranslation("0.5*&LX", "0", "-0.5*&HZ");
							break;
						case 1:
							//origin axis ridge to bot-left
							s.Movements.AddTranslation("0.5*&LX", "0.5*&Wy", "-0.5*&HZ");
							break;
						case 2:
							//origin axis ridge to bot-right
							s.Movements.AddTranslation("0.5*&LX", "-0.5*&Wy", "-0.5*&HZ");
							break;
						case 7:
							//origin axis ridge to top-front
							s.Movements.AddTranslation("0.5*&LX", "0", "0.5*&HZ");
							break;
						case 4:
							//origin axis ridge to top-left
							s.Movements.AddTranslation("0.5*&LX", "0.5*&Wy", "0.5*&HZ");
							break;
						case 3:
							//origin axis ridge to top-right
							s.Movements.AddTranslation("0.5*&LX", "-0.5*&Wy", "0.5*&HZ");
							break;
						case 8:
							//origin axis ridge to mid-left
							s.Movements.AddTranslation("0.5*&LX", "0.5*&Wy", "0");
							break;
						case 6:
							//origin axis ridge to mid-right
							s.Movements.AddTranslation("0.5*&LX", "-0.5*&Wy", "0");
							break;
						case 0:
							//origin axis ridge to bottom
							s.Movements.AddTranslation("0.5*&LX", "0", "0");
							break;
					}
					// The translation formulas are only evaluated here, against the current LX, Wy
					// and HZ parameters.
					node.ComputeMovementsAndParameter();
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
				return false;
			}
		}


		public bool MoveAxis(int refPoint)
		{
			if (MoveAxis(Bough, refPoint))
			{
				// The geometry is rebuilt only if the axis was moved, and the change then counts
				// as manual.
				ConstructSolidGeometry();
				SetManuel(ComponentManuelFlags.geometrical);
				return true;
			}
			return false;
		}


		#region Handhabung der Attachements / Koordinatenberechnungen

		/// <summary>Returns the matrix of the beam axis.</summary>
		/// <param name="axP1">start point of the beam line</param>
		/// <param name="axP2">end point of the beam line</param>
		public Matrix34 GetMatrixFromAxis(Vector3 axP1, Vector3 axP2)
		{
			return Matrix34.FromTwoPoints(axP1, axP2);
		}

		#endregion


		#region Kam nach HysNcAECNcNodeElement Members

		public new void CopyMaterialFrom(AECMaterial material)
		{
			if (material == null)
			{
				return;
			}
			try
			{
				if (material != null)
				{
					AECMaterial aecMat = NcBeamProperties.Material as AECMaterial;
					aecMat.CopyValuesFrom(material);
					aecMat.ResetVisuMaterialIndex();
					// The visual list is rebuilt from this one material alone, so other material
					// entries lose their visual materials.
					this.visualizationMaterials.Clear();
					aecMat.UpdateVisuMaterials(this.visualizationMaterials);
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}

		#endregion

		/// <summary>
		/// Die akuelle Randkoordinaten.
		/// </summary>
		public virtual Line3 EdgeCoords
		{
			get
			{
				return null;
			}
			set
			{
			}
		}


		public virtual bool IsManualPossible
		{
			get
			{
				// If nothing has been set explicitly, the geometrical manual flag decides. Setting
				// true makes it always true.
				if (!this.manualPossible)
				{
					if (IsManuel(ComponentManuelFlags.geometrical))
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return this.manualPossible;
				}
			}
			set
			{
				this.manualPossible = value;
			}
		}


		public AECProperties GetAECProperties
		{
			get
			{
				foreach (BaseProperties p in this.Properties)
				{
					AECProperties aecProp = p as AECProperties;
					if (aecProp != null)
					{
						return aecProp;
					}
				}
				return null;
			}
		}


		#region Properties

		public AECNcNodeElementProperties NcBeamProperties
		{
			get
			{
				// The first entry is checked directly as the common case. If no node properties
				// exist, a FreeTimber set is created and added, so this getter never returns null.
				AECNcNodeElementProperties ncBeamProps = this.Properties[0] as AECNcNodeElementProperties;
				if (ncBeamProps != null)
				{
					return ncBeamProps;
				}
				foreach (BaseProperties p in this.Properties)
				{
					ncBeamProps = p as AECNcNodeElementProperties;
					if (ncBeamProps != null)
					{
						return ncBeamProps;
					}
				}
				Logging.Log(this, "Grrr", LoggingType.Warning);
				ncBeamProps = new BaseNcBeamProperties(this.GetType(), eNcBeamTypes.FreeTimber, true);
				this.Properties.Add(ncBeamProps);
				return ncBeamProps;
			}
		}


		public NcNode Bough
		{
			get
			{
				return NcBeamProperties.Bough;
			}
			set
			{
				NcBeamProperties.Bough = value;
			}
		}


		public override string ItemDescription
		{
			get
			{
				// Width and height are shown times 100 with no decimals; for example, 0.12 by 0.24
				// gives "12/24".
				return this.NcBeamProperties.Name + " " + string.Format("{0:0}", this.NcBeamProperties.Width * 100) + "/" + string.Format("{0:0}", this.NcBeamProperties.Height * 100);
			}
		}

		#endregion


		#region IProxiedVisualizableElement Members

		private void UpdateMaterialsOnly()
		{
			if (this.visualizationObject == null)
			{
				return;
			}
			UpdateMaterialsRecursive(this.visualizationObject);
		}


		private void UpdateMaterialsRecursive(ISceneNode sceneNode)
		{
			try
			{
				if (sceneNode == null)
				{
					return;
				}

				// Only scene nodes whose index lies inside the visual material list are updated;
				// children are updated in every case.
				if (sceneNode.SolidMaterialIndex >= 0 && sceneNode.SolidMaterialIndex < this.visualizationMaterials.Count)
				{
					sceneNode.Material.CopyFrom(this.visualizationMaterials[sceneNode.SolidMaterialIndex], false);
					sceneNode.TextureTransform.CopyValuesFrom(this.NcBeamProperties.TextureTransform);
				}
				for (int i = 0; i < sceneNode.ChildCount; i++)
				{
					UpdateMaterialsRecursive(sceneNode.GetChild(i));
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}

		#endregion


		///<summary>Global crossSection height.
		///<para>Attention : Use for gravitypoints only. This value represents not the current CrossSection height of the AEC-Object !!!</para>
		///</summary>
		public abstract double CrossSectionHeight
		{
			get;
		}


		///<summary>Global crossSection width.
		///<para>Attention : Use for gravitypoints only. This value represents not the current CrossSection width of the AEC-Object !!!</para>
		///</summary>
		public abstract double CrossSectionWidth
		{
			get;
		}


		#region IProxyVisualizableElement Members

		public IAECMaterial Material
		{
			get
			{
				AECProperties properties = this.GetAECProperties;
				if (properties == null)
				{
					return null;
				}
				// This throws if the element has properties but no materials.
				return properties.Materials[0];
			}
		}


		public abstract Transform3D TextureTransform
		{
			get;
		}


		#endregion


		public abstract eBeamDrawingType BeamDrawingType
		{
			get;
		}

		#region Member Variables

		public ToolMulti3D multiTool3D;
		public int viewTypeFlags;						//0:normal drawing, 1:suppress Node.CreateSolids(), 2:obsolete, 4:draw a sheared measurement line on top

		protected SolidObjCollection mExternResultObjs;
		internal bool manualPossible = false;

		#endregion
	}
}
