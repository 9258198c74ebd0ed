namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Class to represent a dormer shape element.
	/// </summary>
	[System.Serializable]
	public partial class BaseDormerShape : Brivelin.CyAEC.Elements.BaseDormer, Brivelin.CyAEC.Elements.IAECTreeElement
	{
		private BaseRoofShape undoCloneShape;

		//-----------------------------------------------------------------------------
		#region New Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseDormerShape"/> class.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="parent">The parent of the section.</param>
		/// <param name="cursoring">The Cursoring.</param>
		/// <param name="propsList">The PropertiesList.</param>
		public BaseDormerShape(Brivelin.CyCore.Document doc, Brivelin.CyAEC.Elements.Roof.RoofSection parent, bool cursoring, System.Collections.IList propsList)
			: base(doc, parent, cursoring, propsList)
		{
			drawingPriority = Brivelin.CyAEC.AECManager.wallDrawingPriority + 2;
			base.ParentSection = parent;
		} // BaseDormer.new (...)

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseDormerShape"/> class.
		/// </summary>
		/// <param name="source">The source.</param>
		public BaseDormerShape(BaseDormerShape source)
			: base(source)
		{
		} // BaseDormerShape.new (...)

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseDormerShape"/> class.
		/// </summary>
		/// <param name="a">The a.</param>
		/// <param name="b">The b.</param>
		protected BaseDormerShape(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b)
			: base(a, b)
		{
		} // BaseDormerShape.new (...)

		#endregion // New Constructor
		//-----------------------------------------------------------------------------
		#region BaseDormer

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseDormerShape"/> class.
		/// </summary>
		/// <param name="dormerProps">The dormerProps</param>
		public BaseDormerShape(DormerShapeProperties dormerProps)
			: base(dormerProps)
		{
		} // BaseDormerShape.new (...)

		/// <summary>
		/// Standard clone
		/// </summary>
		/// <returns>Clone</returns>
		public override object Clone()
		{
			BaseDormerShape dormerSource = new BaseDormerShape(this);
			// A fresh guid keeps the clone from colliding with this dormer in guid-keyed lookups
			// such as IndexOfKey and GetByKey. CloneUndo keeps the guid because its copy stands
			// for the same object.
			dormerSource.objectGuid = System.Guid.NewGuid();

			return dormerSource;
		} // BaseDormerShape.Clone (...)

		/// <summary>
		/// InitializeUpdateUndo
		/// </summary>
		protected override void InitializeUpdateUndo()
		{
			// A captured roof snapshot takes precedence: the undo entry stores the whole roof
			// instead of this dormer. This lets the roof change made by CreateShapeStructure be
			// reverted.
			if (undoCloneShape != null)
			{
				if ((objectDocument != null) && (objectDocument.DocUndoManager != null))
				{
					string name = this.GetTypeName(Brivelin.CyGUI.Base.TypeNameCase.Neutral);
					objectDocument.DocUndoManager.OpenEntry(Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Update,
						name);
					objectDocument.DocUndoManager.AddElement(undoCloneShape);
				} // if
			}
			else
			{
				base.InitializeUpdateUndo();
			} // if
		} // BaseDormerShape.InitializeUpdateUndo (...)

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns></returns>
		public override object CloneUndo()
		{
			return new BaseDormerShape(this);
		} // BaseDormerShape.CloneUndo (...)

		/// <summary>
		/// Standard preparation method for dialog pages.
		/// </summary>
		/// <param name="args">Dialog arguments.</param>
		/// <returns>List of dialog pages.</returns>
		public override System.Collections.IList PreparePageDialog(Brivelin.CyGUI.Base.CyDialogPageArgs args)
		{
			if (args == null)
			{
				return null;
			} // if

			// When template sections exist, no roof snapshot is kept and the normal update undo is
			// used. With no templates, the parent roof is captured before the structure is built,
			// so InitializeUpdateUndo can record the roof's state from before this edit.
			undoCloneShape = null;
			if (DormerProperties.TemplateRoofSections != null && DormerProperties.TemplateRoofSections.Count > 0)
			{
				CreateShapeStructure();
			}
			else
			{
				BaseRoofShape roof = FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
				if (roof != null)
				{
					undoCloneShape = roof.CloneUndo() as BaseRoofShape;
				}
				CreateShapeStructure();
			}
			System.Collections.IList pages = base.PreparePageDialog(args);

			return pages;
		} // BaseDormerShape.PreparePageDialog (...)

		/// <summary>
		/// Inserts a 2D representation of this object into the given ViewMan.
		/// Note: This function should be overridden by deriving classes,
		/// that have a visual representation in 2D.
		/// </summary>
		/// <param name="viewMan">The ViewMan.</param>
		public override void Insert2DRep(Brivelin.CyCore.ViewMan2D viewMan)
		{
			// Drawing errors are logged and swallowed, so one failing dormer does not stop the
			// view from being drawn.
			try
			{
				// Textures cannot be applied for 2D view 
				// => just insert shape into viewman
				if (viewMan != null)
				{
					if (viewMan is Brivelin.CyCore.ViewManTopView)
					{
						Brivelin.CyCore.ViewMap2D vm1 = null;
						// The first 2D view map found is taken. With none, the properties of the
						// application's active view map are used instead.
						foreach (Brivelin.CyCore.IViewMap vm in (Brivelin.CyCore.Collections.ViewMapCollList)viewMan)
						{
							Brivelin.CyCore.ViewMap2D vm2 = (Brivelin.CyCore.ViewMap2D)vm;
							if (vm2 != null)
							{
								vm1 = vm2;
								break;
							}
						} // foreach

						Brivelin.CyAEC.ViewAECProperties viewProperties;
						if (vm1 != null)
						{
							viewProperties =
								(vm1.ViewFoil.Properties.GetTypedObject(typeof(Brivelin.CyAEC.ViewAECProperties))
								as Brivelin.CyAEC.ViewAECProperties);
						}
						else
						{
							viewProperties = (Brivelin.CyCore.Application.ActiveViewMap.ViewFoil.Properties.
								GetTypedObject(typeof(Brivelin.CyAEC.ViewAECProperties)) as Brivelin.CyAEC.ViewAECProperties);
						} // if

						// Without view AEC properties, the roof surfaces are drawn directly. Only
						// holes with at least three points that come from a dormer are drawn, and
						// the search does not go into nested dormers.
						if (viewProperties != null)
						{
							RoofReplacementDraw roofReplacementDrawObj = new RoofReplacementDraw(this);
							roofReplacementDrawObj.ReplaceElement(viewMan, viewProperties);
						}
						else
						{
							foreach (Brivelin.CyCore.IBaseObject curChild in FindChildren(
								typeof(BaseRoofSurface), true, typeof(Brivelin.CyAEC.Elements.BaseDormer)))
							{
								BaseRoofSurface roof = (BaseRoofSurface)curChild;
								Brivelin.CyRoof.CyRoofSurface surface = roof.RoofSurface;
								if (surface != null)
								{
									viewMan.InsertPoly3Ex(this, new Brivelin.CyMath.Geo3D.Poly3Ex(surface),
										new Brivelin.CyGUI.Drawing.LineProperties(), new Brivelin.CyGUI.Drawing.FillProperties(),
										Brivelin.CyCore.V2D.V2DObjectBehaviorFlags.Hoverable |
										Brivelin.CyCore.V2D.V2DObjectBehaviorFlags.Selectable);

									if (surface.Holes != null)
									{
										foreach (Brivelin.CyMath.Geo3D.Poly3 poly3 in surface.Holes)
										{
											if (poly3.Points.Count >= 3)
											{
												Brivelin.CyRoof.CyRoofSurface surfPolyHole =
													poly3 as Brivelin.CyRoof.CyRoofSurface;
												if ((surfPolyHole != null) && surfPolyHole.IsFromDormer)
												{
													viewMan.InsertPoly3Ex(this, new Brivelin.CyMath.Geo3D.Poly3Ex(poly3),
														new Brivelin.CyGUI.Drawing.LineProperties(),
														new Brivelin.CyGUI.Drawing.FillProperties(),
														Brivelin.CyCore.V2D.V2DObjectBehaviorFlags.Hoverable |
														Brivelin.CyCore.V2D.V2DObjectBehaviorFlags.Selectable);
												}
											}
										} // foreach
									} // if (surface.Holes != null)
								} // if (surface != null)
							} // foreach
						} // if
					} // if (viewMan is Brivelin.CyCore.ViewManTopView)

					if (viewMan is Brivelin.CyCore.ViewManSection)
					{
						InsertSolid2DRep(viewMan, new Brivelin.CyGUI.Drawing.LineProperties(),
							new Brivelin.CyGUI.Drawing.FillProperties());
					} // if
				}
			}
			catch (System.Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this,
					System.Reflection.MethodBase.GetCurrentMethod().Name, e);
			}
		} // BaseDormerShape.Insert2DRep (...)

		/// <summary>
		/// Inserts a 3D representation of this object into the given viewMan.
		/// </summary>
		/// <param name="viewMan">The viewMan to insert the 3D rep into.</param>
		public override void Insert3DRep(Brivelin.CyCore.ViewMan3D viewMan)
		{
			// The base 3D insert runs only when solids exist. A dormer without solids draws
			// nothing in 3D.
			if ((solids != null) && (solids.Count > 0))
			{
				base.Insert3DRep(viewMan);
			} // if
		} // BaseDormerShape.Insert3DRep (...)

		/// <summary>
		/// Add a child element. This sets the child parent.
		/// </summary>
		/// <param name="childElement">The child element to add.</param>
		/// <param name="undoRedo">Should this action be undoable?</param>
		/// <returns></returns>
		public override int AddChildElement(Brivelin.CyAEC.Elements.IAECElement childElement, bool undoRedo)
		{
			int index = base.AddChildElement(childElement, undoRedo);

			BaseRoofShape.RoofSectionSetValues(childElement, this);

			return index;
		} // BaseDormerShape.AddChildElement (...)

		/// <summary>
		/// Checks if 'this' can be modified by 'modification'.
		/// </summary>
		/// <param name="modification">The modification.</param>
		/// <returns></returns>
		public override bool IsMutableBy(Brivelin.CyCore.Modifications modification)
		{
			// Only movement changes are accepted. Every other modification is refused.
			if (Brivelin.PrilaZo.FlagSet.AnyFlagsSet(modification, Brivelin.CyCore.Modifications.Movability))
			{
				return true;
			} // if

			return false;
		} // BaseDormerShape.IsMutableBy (...)

		/// <summary>
		/// Called on update of a modified object.
		/// </summary>
		/// <param name="eventArgs">Event args.</param>
		public override void UpdateModified(Brivelin.CyCore.BaseObjectEventArgs eventArgs)
		{
			try
			{
				base.UpdateModified(eventArgs);
			}
			catch (System.Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(null,
					System.Reflection.MethodBase.GetCurrentMethod().Name, e);
			}
		} // BaseDormerShape.UpdateModified (...)

		/// <summary>
		/// On reconstruct references.
		/// </summary>
		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();

			BaseRoofSection parentSectionElement = Parent as BaseRoofSection;

			// Set section from parent
			if (parentSectionElement != null)
			{
				DormerProperties.ParentSection =
					(Brivelin.CyAEC.Elements.Roof.RoofSection)parentSectionElement.SectionProperties.Data;
			} // if
		} // BaseDormerShape.OnReconstructReferences (...)

		/// <summary>
		/// On event ReconstructSolidGeometry.
		/// </summary>
		public override void OnReconstructSolidGeometry()
		{
		} // BaseDormerShape.OnReconstructSolidGeometry (...)

		/// <summary>
		/// On finished deserialization.
		/// </summary>
		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();
		} // BaseDormerShape.OnDeserializationFinished (...)

		/// <summary>
		/// Sets the wall layout in Dormer
		/// </summary>
		/// <param name="wallList">The list of walls</param>
		internal void AssignWallLayouts(Brivelin.CyCore.Collections.BaseObjectCollList wallList)
		{
			try
			{
				Brivelin.CyCore.Collections.BaseObjectCollList sectionChildrenList =
					this.FindChildren(typeof(BaseRoofSection), false);

				// set a tolerance so it is easier to find a wall ... in the meter dimension
				double maxDist = 0.001;

				foreach (Brivelin.CyAEC.Elements.BaseWall elem in wallList)
				{
					Brivelin.CyAEC.Elements.BaseWall wallElement = elem;

					// The wall axis is shifted sideways by half the thickness along the left-hand
					// normal (-y, x). This moves it from the wall's center line to one face, so it
					// can be matched against a section's reference edge.
					Brivelin.CyNcStruct.Lib3D.RayXYZ wallAxis =
						new Brivelin.CyNcStruct.Lib3D.RayXYZ(wallElement.CenterLine, null);

					Brivelin.CyMath.Vector3 normal = wallAxis.Dir.Normalized();
					Brivelin.CyMath.Vector3 offset =
						new Brivelin.CyMath.Vector3(-normal.y, normal.x, 0) *
						(0.5 * wallElement.Thickness);
					wallAxis.Org = wallAxis.Org - offset;

					foreach (Brivelin.CyCore.IBaseObject curChild1 in sectionChildrenList)
					{
						BaseRoofSection roofSectionElement = (BaseRoofSection)curChild1;
						Brivelin.CyNcStruct.Lib3D.RayXYZ sectionAxis =
							new Brivelin.CyNcStruct.Lib3D.RayXYZ(roofSectionElement.SectionProperties.Data.ReferenceEdge, null);

						// Every section whose reference edge lies on the shifted wall axis has its
						// wall link cleared to Guid.Empty. The wall's layout is then taken over by
						// its subtype (front, left, right). Walls of any other subtype only clear
						// the link.
						if (Brivelin.CyNcStruct.Lib3D.RayXYZ.LineAboutLine(wallAxis, sectionAxis, 0.001, ref maxDist))
						{
							roofSectionElement.SectionProperties.Data.WallInfo.WallGuid =
								System.Guid.Empty;

							switch ((int)wallElement.LayoutProps.BaseObjectSubType)
							{
								case (int)Brivelin.CyAEC.AECObjectSubType.Wall_Front:
								case (int)
									Brivelin.CyAEC.AECObjectSubType.FlatRoof_Wall_Front:
									if (FrontWallLayoutProps != wallElement.LayoutProps)
									{
										FrontWallLayoutProps = wallElement.LayoutProps;
									}
									break;
								case (int)Brivelin.CyAEC.AECObjectSubType.Wall_Left:
								case (int)
									Brivelin.CyAEC.AECObjectSubType.FlatRoof_Wall_Left:
									if (LeftWallLayoutProps != wallElement.LayoutProps)
									{
										LeftWallLayoutProps = wallElement.LayoutProps;
									}
									break;
								case (int)Brivelin.CyAEC.AECObjectSubType.Wall_Right:
								case (int)
									Brivelin.CyAEC.AECObjectSubType.FlatRoof_Wall_Right:
									if (RightWallLayoutProps != wallElement.LayoutProps)
									{
										RightWallLayoutProps = wallElement.LayoutProps;
									}
									break;
							} // switch
						} // if
					} // foreach
				} // foreach

				// Derived dormer data is cached in the properties buffer. It is cleared after the
				// walls or sections change, so the next read recomputes it.
				DormerShapeProperties bdp = DormerProperties as DormerShapeProperties;
				if (bdp != null)
				{
					bdp.ClearBuffer();
				} // if
			}
			catch (System.Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(null,
					System.Reflection.MethodBase.GetCurrentMethod().Name, e);
			}
		} // BaseDormerShape.AssignWallLayouts (...)

		/// <summary>
		/// Copies the wall links of sourceDormerShape's first three sections onto this dormer's
		/// sections. A wall is matched by its position in the child wall list, not by its guid, so
		/// both dormers must list their sections and walls in the same order. A missing index
		/// throws, is logged, and only skips that section.
		/// </summary>
		internal void RelinkSectionWalls(BaseDormerShape sourceDormerShape)
		{
			Brivelin.CyCore.Collections.BaseObjectCollList dormerChildSections =
				this.FindChildren(typeof(BaseRoofSection), false);
			Brivelin.CyCore.Collections.BaseObjectCollList newDormerChildSections =
				sourceDormerShape.FindChildren(typeof(BaseRoofSection), false);
			Brivelin.CyCore.Collections.BaseObjectCollList dormerChildWalls =
				this.FindChildren(typeof(Brivelin.CyAEC.Elements.BaseWall), false);
			Brivelin.CyCore.Collections.BaseObjectCollList newDormerChildWalls =
				sourceDormerShape.FindChildren(typeof(Brivelin.CyAEC.Elements.BaseWall), false);

			// Exactly three sections are assumed. With fewer children, the indexer fails for the
			// missing ones and each failure is logged on its own.
			for (int j = 0; j < 3; ++j)
			{
				try
				{
					BaseRoofSection newSection = newDormerChildSections[j] as BaseRoofSection;
					BaseRoofSection curSection = dormerChildSections[j] as BaseRoofSection;

					if ((newSection != null) && (curSection != null))
					{
						int index = newDormerChildWalls.IndexOfKey(newSection.SectionProperties.Data.WallInfo.WallGuid);
						if ((index >= 0) && (index < dormerChildWalls.Count))
						{
							Brivelin.CyAEC.Elements.BaseWall wall =
								dormerChildWalls[index] as Brivelin.CyAEC.Elements.BaseWall;
							if (wall != null)
							{
								curSection.SectionProperties.Data.WallInfo.WallGuid = wall.ObjectGuid;
							} // if
						} // if
					} // if
				}
				catch (System.Exception e)
				{
					Brivelin.PrilaZo.Logging.Log(null,
						System.Reflection.MethodBase.GetCurrentMethod().Name, e);
				}
			} // for

			DormerShapeProperties bdp = DormerProperties as DormerShapeProperties;
			if (bdp != null)
			{
				bdp.ClearBuffer();
			} // if
		} // BaseDormerShape.RelinkSectionWalls (...)

		/// <summary>
		/// InitDelegates.
		/// </summary>
		/// <param name="reason">The reason.</param>
		public override void InitDelegates(Brivelin.CyAEC.Elements.TreeMutationReason reason)
		{
			// The dormer sets its own update delegates only when the roof-rooted setup succeeds.
			// Otherwise the base handling applies.
			if (!BaseRoofShape.InitDelegatesWithRoofAsRoot(true, this, reason))
			{
				base.InitDelegates(reason);
				return;
			} // if

			switch (reason)
			{
				case Brivelin.CyAEC.Elements.TreeMutationReason.Rebuild:
					// Before a rebuild, the section edges are re-placed from the current parent
					// section and the dormer is registered for update data. An UpdateTree reason
					// leaves the delegates unchanged.
					SetSectionCoordinates(FindParent(typeof(BaseRoofSection)) as BaseRoofSection);
					Tree.SetGetUpdateDataDelegate = this;
					Tree.SetUpdateDelegates = this;
					break;
				case Brivelin.CyAEC.Elements.TreeMutationReason.UpdateTree:
					break;
				default:
					Tree.SetUpdateDelegates = this;
					break;
			} // switch
		} // BaseDormerShape.InitDelegates (...)

		/// <summary>
		/// Rebuilds the tree.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="data">The data.</param>
		public virtual void RebuildTree(Brivelin.CyAEC.Elements.AECElement sender, object data)
		{
			// Only panel and window changes trigger a solid rebuild. Other senders are ignored.
			if (sender is Brivelin.CyAEC.Elements.BaseRoofPanel ||
				sender is Brivelin.CyAEC.Elements.BaseRoofWindow)
			{
				ConstructSolidGeometry();
			} // if
		} // BaseDormerShape.RebuildTree (...)

		/// <summary>
		/// Updates the tree.
		/// </summary>
		/// <param name="undoMode">The undoMode.</param>
		/// <param name="updateData">The updateData.</param>
		/// <param name="reactive">If set to <c>true</c> [reactive].</param>
		/// <param name="replace">If set to <c>true</c> [replace].</param>
		/// <param name="sendEvents"></param>
		public override void UpdateTree(Brivelin.CyCore.Document.UndoMode undoMode,
			object updateData, bool reactive, bool replace, bool sendEvents)
		{
			// The section edges are placed before the base update so the update works with the
			// current dormer position.
			SetSectionCoordinates(FindParent(typeof(BaseRoofSection)) as BaseRoofSection);
			base.UpdateTree(undoMode, updateData, reactive, replace, sendEvents);
		} // BaseDormerShape.UpdateTree (...)

		/// <summary>
		/// CloneWithChildren.
		/// </summary>
		/// <param name="types">The types parameter.</param>
		/// <param name="recursive">If set to <c>true</c> [recursive].</param>
		/// <param name="recursiveStop">The recursiveStop parameter.</param>
		/// <param name="guidsBeOver">If set to <c>true</c> [guids be over].</param>
		/// <returns></returns>
		public override Brivelin.CyAEC.Elements.AECElement CloneWithChildren(
			Brivelin.CyCore.Collections.TypeList types, bool recursive,
			System.Type recursiveStop, bool guidsBeOver)
		{
			// The base is always called with types null and recursive true, whatever the caller
			// passes, so the whole subtree is always cloned. The new guids break the
			// section-to-wall links, so RelinkSectionWalls restores them from this original.
			BaseDormerShape result = base.CloneWithChildren(null, true, recursiveStop, guidsBeOver) as BaseDormerShape;

			BaseRoofShape.ReconnectClonedSections(result, this);

			// Correct layout problems, etc ...
			if (result != null)
			{
				result.RelinkSectionWalls(this);
			} // if

			return result;
		} // BaseDormerShape.CloneWithChildren (...)

		/// <summary>
		/// Find a roof section.
		/// </summary>
		/// <param name="sectionReference">The reference of the section.</param>
		/// <returns>The found section element.</returns>
		public BaseRoofSection FindRoofSection(System.Guid sectionReference)
		{
			Brivelin.CyCore.Collections.BaseObjectCollList sections =
				this.FindChildren(typeof(BaseRoofSection), false);

			foreach (Brivelin.CyCore.IBaseObject curChild in sections)
			{
				BaseRoofSection roofSectionElement = (BaseRoofSection)curChild;
				if (roofSectionElement.ObjectGuid == sectionReference)
				{
					return roofSectionElement;
				} // if
			} // foreach

			return null;
		} // BaseDormerShape.FindRoofSection (...)

		/// <summary>
		/// Returns a roof section specified by index.
		/// </summary>
		/// <param name="index">The index of the section (0..2)</param>
		/// <returns>The section at the index or null if it does not exist</returns>
		public BaseRoofSection GetRoofSection(int index)
		{
			Brivelin.CyCore.Collections.BaseObjectCollList sections =
				this.FindChildren(typeof(BaseRoofSection), false);

			if (index >= 0 && index < sections.Count)
			{
				return sections[index] as BaseRoofSection;
			}

			return null;
		} // BaseDormerShape.GetRoofSection (...)

		/// <summary>
		/// Returns crease from position
		/// </summary>
		/// <param name="pos">The Position</param>
		/// <returns>The Crease or Nothing</returns>
		public override Brivelin.CyAEC.Elements.Roof.RoofCrease GetRoofCreaseAtPos(Brivelin.CyMath.Vector3 pos)
		{
			try
			{
				Brivelin.CyCore.Collections.BaseObjectCollList xchildren =
					this.FindChildren(typeof(BaseRoofCrease), true, null);

				double z = this.GetLevelZ();
				foreach (Brivelin.CyCore.IBaseObject curChild in xchildren)
				{
					BaseRoofCrease roofcrease = (BaseRoofCrease)curChild;
					BaseRoofSurface roofsurface = roofcrease.IsPosInside(pos);
					if (roofsurface != null)
					{
						// The height is taken from the surface plane unless the plane is vertical
						// (normal z near zero). In that case the given z is kept. The dormer's
						// level z is then always added.
						Brivelin.CyMath.Plane plane = ((Brivelin.CyMath.Geo3D.Poly3)roofsurface.RoofSurface).GetPolygonPlane();
						if (!Brivelin.CyMath.Util.NearZero(plane.Normal.z))
						{
							pos.z = plane.GetZHeightAt(pos.x, pos.y);
						}
						pos.z = pos.z + z;
						return roofcrease.CreaseProperties.Data;
					} // if
				} // foreach
			}
			catch (System.Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this, e);
			} // try
			return null;
		} // BaseDormerShape.GetRoofCreaseAtPos (...)

		/// <summary>
		/// Setzt die Roofection Parent
		/// </summary>
		public override void RoofsectionsSetParent()
		{
			try
			{
				DormerShapeProperties bdp = DormerProperties as DormerShapeProperties;
				if (bdp != null)
				{
					bdp.ClearBuffer();
				} // if

				BaseRoofShape.SetSectionParents(this);
			}
			catch (System.Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this, System.Reflection.MethodBase.GetCurrentMethod().Name, e);
			} // try
		} // BaseDormerShape.RoofsectionsSetParent (...)

		/// <summary>
		/// The dormer properties
		/// </summary>
		public override Brivelin.CyAEC.Elements.Roof.DormerBaseProperties DormerProperties
		{
			get
			{
				try
				{
					return objectProps.GetTypedObject(typeof(DormerShapeProperties)) as Brivelin.CyAEC.Elements.Roof.DormerBaseProperties;
				}
				catch (System.Exception e)
				{
					Brivelin.PrilaZo.Logging.Log(this, System.Reflection.MethodBase.GetCurrentMethod().Name, e);
					return null;
				}
			}
		} // BaseDormerShape.DormerProperties

		/// <summary>
		/// Properties of the Dormer
		/// </summary>
		public override Brivelin.CyAEC.Elements.Roof.RoofStyleBaseProperties RoofProps
		{
			get
			{
				return objectProps.GetTypedObject(typeof(DormerShapeProperties)) as Brivelin.CyAEC.Elements.Roof.RoofStyleBaseProperties;
			}
		} // BaseDormerShape.RoofProps

		/// <summary>
		/// Liefert die LayoutProps für eine bestimmte LayoutGuid
		/// </summary>
		/// <param name="layoutGuid"></param>
		/// <returns></returns>
		private Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties GetWallLayoutProps(System.Guid layoutGuid)
		{
			Brivelin.CyCore.Collections.BaseObjectCollList walls =
				this.FindChildren(typeof(Brivelin.CyAEC.Elements.BaseWall), false);

			Brivelin.CyAEC.Elements.BaseWall refWall =
				walls.GetByKey(layoutGuid) as Brivelin.CyAEC.Elements.BaseWall;

			if (refWall != null)
			{
				return refWall.LayoutProps;
			}
			return null;
		} // BaseDormerShape.GetWallLayoutProps (...)

		/// <summary>
		/// Gets or sets the layout properties of the wall 1.
		/// </summary>
		/// <value>The LayoutProps.</value>
		public override Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties FrontWallLayoutProps
		{
			get
			{
				try
				{
					Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties ret = base.FrontWallLayoutProps;

					// When the base holds no layout, the front layout is taken from the child wall
					// linked to the section. Any exception gives null.
					if (ret == null)
					{
						return GetWallLayoutProps(DormerProperties.SecFront.WallInfo.WallGuid);
					}
					else
					{
						return ret;
					}
				}
				catch
				{
					return null;
				} // try
			}
			set
			{
				base.FrontWallLayoutProps = value;
			}
		} // BaseDormerShape.FrontWallLayoutProps

		/// <summary>
		/// Gets or sets the layout properties of the wall 2.
		/// </summary>
		/// <value>The LayoutProps.</value>
		public override Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties LeftWallLayoutProps
		{
			get
			{
				try
				{
					Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties ret = base.LeftWallLayoutProps;

					// Falls back to the child wall linked to the left section when the base holds
					// no layout. Any exception gives null.
					if (ret == null)
					{
						return GetWallLayoutProps(DormerProperties.SecLeft.WallInfo.WallGuid);
					}
					else
					{
						return ret;
					}
				}
				catch
				{
					return null;
				} // try
			}
			set
			{
				base.LeftWallLayoutProps = value;
			}
		} // BaseDormerShape.LeftWallLayoutProps

		/// <summary>
		/// Gets or sets the layout properties of the wall 3.
		/// </summary>
		/// <value>The LayoutProps.</value>
		public override Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties RightWallLayoutProps
		{
			get
			{
				try
				{
					Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties ret = base.RightWallLayoutProps;

					// Falls back to the child wall linked to the right section when the base holds
					// no layout. Any exception gives null.
					if (ret == null)
					{
						return GetWallLayoutProps(DormerProperties.SecRight.WallInfo.WallGuid);
					}
					else
					{
						return ret;
					}
				}
				catch
				{
					return null;
				} // try
			}
			set
			{
				base.RightWallLayoutProps = value;
			}
		} // BaseDormerShape.RightWallLayoutProps

		/// <summary>
		/// Create the roof structure from the sections in the given array.
		/// </summary>
		public void CreateShapeStructure(Brivelin.CyAEC.Elements.Roof.RoofSectionList sections)
		{
			try
			{
				foreach (Brivelin.CyAEC.Elements.Roof.RoofSection curSection in sections)
				{
					Brivelin.CyAEC.Elements.Roof.RoofSection section = curSection;
					Brivelin.CyMath.Geo3D.Line3 axis = section.ReferenceEdge;
					// Sections with a reference edge of 0.0001 or shorter are skipped and do not
					// become child elements.
					if (axis.Length > 0.0001)
					{ // Setze in das Rafter (BaseSection) ein RoofSection welches ein Kindelement des BaseRoofShape ist
						section.SetParents();
						BaseRoofSection roofSectionElement = new BaseRoofSection(Document, curSection);
						AddChildElement(roofSectionElement, false);
						roofSectionElement.ChangeSectionShapeStructure(roofSectionElement.SectionProperties.Data);
					}
				} // foreach

				// The template data is cleared once it has been turned into child elements. A
				// second call then builds nothing new from these properties.
				DormerProperties.Clear();
			}
			catch (System.Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(null,
					System.Reflection.MethodBase.GetCurrentMethod().Name, e);
			}
		} // BaseDormerShape.CreateShapeStructure (1)(...)

		/// <summary>
		/// Create the roof structure from the sections in the Roof Shape properties
		/// Use BaseDormerShape.CreateShapeStructure(RoofSectionList sections) to create a non standard style break.
		/// </summary>
		public void CreateShapeStructure()
		{
			try
			{
				CreateShapeStructure(DormerProperties.TemplateRoofSections);
			}
			catch (System.Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this, System.Reflection.MethodBase.GetCurrentMethod().Name, e);
			} // try
		} // BaseDormerShape.CreateShapeStructure (2)(...)

		/// <summary>
		/// Copies values to Cursoring.
		/// </summary>
		/// <param name="parentSection">The Parent.</param>
		/// <param name="destination">The Destination</param>
		/// <param name="dormerIndex">The Index.</param>
		public override void CopyValuesToCyRoof(Brivelin.CyRoof.CyRoofSection parentSection, Brivelin.CyRoof.CyRoofStyle destination, int dormerIndex)
		{
			Brivelin.CyCore.Collections.BaseObjectCollList dormerSectionChildrenList =
				this.FindChildren(typeof(BaseRoofSection), false);
			// Without child sections, for example while cursoring, only the base values are
			// copied.
			if (dormerSectionChildrenList.Count < 1)
			{ // the dormer has not been initialized yet (e.g. in Cursoring)
				System.Diagnostics.Trace.WriteLine("CopyValuesToCyRoof : Cursoring");
				base.CopyValuesToCyRoof(parentSection, destination, dormerIndex);
				return;
			} // if

			DormerShapeProperties bdp = DormerProperties as DormerShapeProperties;
			if (bdp != null)
			{
				try
				{
					bdp.ClearBuffer();

					// Exactly three sections are read. A dormer with one or two sections throws on
					// the indexer, and the exception is caught. The base copy still runs
					// afterwards.
					for (int i = 0; i < 3; ++i)
					{
						BaseRoofSection section = dormerSectionChildrenList[i] as BaseRoofSection;
						if (section != null)
						{
							FenviVan.MelvaTix.IxreTia.Section bmSection = section.SectionProperties.Data;
							section.CreateAndFillSectionData(ref bmSection);
							// Each section and crease is stamped with its element's guid, so a
							// later lookup by BaseObjectReference, as in GetSectionElement and
							// RelinkRoofCreases, can find the element again.
							bmSection.BaseObjectReference = section.ObjectGuid;

							Brivelin.CyCore.Collections.BaseObjectCollList creaseChildrenList =
								section.FindChildren(typeof(BaseRoofCrease), false);
							foreach (Brivelin.CyCore.IBaseObject curChild in creaseChildrenList)
							{
								BaseRoofCrease crease = (BaseRoofCrease)curChild;
								crease.CreaseProperties.Data.BaseObjectReference = crease.ObjectGuid;
							} // foreach
						} // if
					} // for
				}
				catch (System.Exception e)
				{
					Brivelin.PrilaZo.Logging.Log(this, e);
				}

				base.CopyValuesToCyRoof(parentSection, destination, dormerIndex);
				return;
			} // if

			base.CopyValuesToCyRoof(parentSection, destination, dormerIndex);
		} // BaseDormerShape.CopyValuesToCyRoof (...)

		/// <summary>
		/// Gets the section element of the roof for the given section.
		/// </summary>
		/// <param name="parentSection">The parent section.</param>
		/// <returns>
		/// Section element of the roof, which
		/// matches the given section.
		/// </returns>
		public override Brivelin.CyAEC.Elements.AECElement GetSectionElement(Brivelin.CyAEC.Elements.Roof.RoofSection parentSection)
		{
			FenviVan.MelvaTix.IxreTia.Section section = parentSection as FenviVan.MelvaTix.IxreTia.Section;
			if (section == null)
			{
				return null;
			} // if

			BaseRoofShape roof = section.ParentObject as BaseRoofShape;
			if (roof == null)
			{
				return null;
			} // if

			// ParentSection is set before the lookup, so it changes even when no matching section
			// element is found.
			ParentSection = section;

			return roof.FindRoofSection(section.BaseObjectReference);
		} // BaseDormerShape.GetSectionElement (...)

		/// <summary>
		/// Insert the dormer into a section element.
		/// </summary>
		/// <param name="roofSection">
		/// The BaseRoofSection element, which is parent of this dormer shape.
		/// </param>
		/// <returns>Was insertion of this dormer shape successful?</returns>
		public override bool InsertIntoRoof(Brivelin.CyAEC.Elements.AECElement roofSection)
		{
			try
			{
				BaseRoofSection sectionElement = roofSection as BaseRoofSection;
				if (sectionElement == null)
				{
					return false;
				} // if

				BaseRoofShape roof = sectionElement.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
				if (roof == null)
				{
					return false;
				} // if

				SetSectionCoordinates(FindParent(typeof(BaseRoofSection)) as BaseRoofSection);

				Brivelin.CyCore.Collections.BaseObjectCollList childrenDormerList =
					sectionElement.FindChildren(typeof(BaseDormerShape), false);
				// If the dormer is already a child of this section, it is not added again. The
				// roof values are only recomputed.
				if (childrenDormerList.Contains(this))
				{
					roof.CopyValuesTo(roof.Roof);
					return roof.Roof.ComputeRoof();
				}

				sectionElement.AddChildElement(this, false);

				// Walls are placed only after the roof surfaces are rebuilt, because only the new
				// roof's wall axes are in the right position. If the rebuild fails, the method
				// returns false and the walls are left unplaced.
				if (roof.RebuildSurfaces(true))
				{
					// Reposition walls after creating the new roof, 
					// because only new roof wall axis is in the right position.
					PlaceWalls(roof.Foil, false);
					return true;
				} // if
			}
			catch (System.Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this,
					System.Reflection.MethodBase.GetCurrentMethod().Name, e);
			} // try
			return false;
		} // BaseDormerShape.InsertIntoRoof (...)

		/// <summary>
		/// Insert the dormer into a section element.
		/// </summary>
		/// <param name="parentSection">
		/// The section, whose element becomes parent of this dormer shape.
		/// </param>
		/// <param name="addChild">Not used.</param>
		/// <returns>Was insertion of this dormer shape successful?</returns>
		public override bool InsertIntoRoof(Brivelin.CyAEC.Elements.Roof.RoofSection parentSection, bool addChild)
		{
			bool doEnable = false;

			try
			{
				// The view managers are disabled for the whole insertion and re-enabled in finally
				// only if this call disabled them. This keeps nested calls from re-enabling views
				// early.
				doEnable = Document.DisableAllViewMans(Brivelin.CyCore.ViewManEnableToggleFlags.EnableCollect);

				FenviVan.MelvaTix.IxreTia.Section section = parentSection as FenviVan.MelvaTix.IxreTia.Section;
				if (section == null)
				{
					return false;
				} // if

				BaseRoofShape roof = section.ParentObject as BaseRoofShape;
				if (roof == null)
				{
					return false;
				} // if

				FenviVan.MelvaTix.Elements.Common.TreeUndoEntry undoEntry =
					new FenviVan.MelvaTix.Elements.Common.TreeUndoEntry(Document,
					Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Update,
					ResourceHelper.GetString("strInsertDormer"));
				// The roof is added to the undo entry before any change. The entry is closed right
				// away, so even an early return after this point leaves an undo entry behind.
				undoEntry.AddUndoElement(roof);
				undoEntry.CloseEntry();

				ParentSection = section;

				BaseRoofSection sectionElement = roof.FindRoofSection(section.BaseObjectReference);
				if (sectionElement == null)
				{
					return false;
				} // if

				// The coordinates use the current parent section, which can differ from the
				// parentSection argument before AddChildElement.
				SetSectionCoordinates(FindParent(typeof(BaseRoofSection)) as BaseRoofSection);

				Brivelin.CyCore.Collections.BaseObjectCollList childrenDormerList =
					sectionElement.FindChildren(typeof(BaseDormerShape), false);

				if (childrenDormerList.Contains(this))
				{
					roof.CopyValuesTo(roof.Roof);
					return roof.Roof.ComputeRoof();
				}

				sectionElement.AddChildElement(this, false);

				return roof.RebuildSurfaces(true);
			}
			catch (System.Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this,
					System.Reflection.MethodBase.GetCurrentMethod().Name, e);
			}
			finally
			{
				if (doEnable)
				{
					Document.EnableAllViewMans(true);
				} // if
			} // try

			return false;
		} // BaseDormerShape.InsertIntoRoof (...)

		/// <summary>
		/// DocumentInsert.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <param name="foil">The foil.</param>
		public override void DocumentInsert(Brivelin.CyCore.Document doc,
			Brivelin.CyCore.BFoil foil)
		{
			BaseRoofSection sectionElement = FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
			if (sectionElement == null)
			{
				return;
			} // if

			BaseRoofShape roof = sectionElement.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
			if (roof == null)
			{
				return;
			} // if

			// The roof is replaced in the document before the walls are placed, because the walls
			// are positioned from the new roof.
			roof.ReplaceRoofInDocument(true, foil);
			PlaceWalls(foil);
		} // BaseDormerShape.DocumentInsert (...)

		/// <summary>
		/// Create the 3D representation of the shape.
		/// </summary>
		protected override bool CreateSolids()
		{
			ConstructSolidGeometry();

			return true;
		} // BaseDormerShape.CreateSolids (...)

		/// <summary>
		/// Sets the section coordinates of the roof parent section
		/// </summary>
		/// <param name="parentSectionElement">Section of the dormer.</param>
		/// <param name="dormerChildSections"></param>
		/// <param name="dormerProps"></param>
		internal void PlaceSectionReferenceEdges(BaseRoofSection parentSectionElement,
			Brivelin.CyCore.Collections.BaseObjectCollList dormerChildSections,
			Brivelin.CyAEC.Elements.Roof.DormerBaseProperties dormerProps)
		{
			if (parentSectionElement == null)
			{
				return;
			} // if

			Brivelin.CyMath.Geo3D.Line3 sectionAxis = parentSectionElement.SectionProperties.Data.ReferenceEdge;

			// The direction of the host section's reference edge sets the dormer's rotation about
			// Z. A zero-length edge gives Atan2(0,0).
			Brivelin.CyMath.Vector3 dir = sectionAxis.p2 - sectionAxis.p1;

			// The transform is built as Translation(local) * RotationZ(-angle) * Translation(p1)
			// of the host section's reference edge. It maps dormer-local points onto the host
			// section. For example, a host edge from (0,0) to (0,5) has direction angle 90
			// degrees. With LocalPosition (2,0), the local point (Width,0,0) is rotated by -90
			// degrees and shifted by 2 and by p1.
			Brivelin.CyMath.Matrix34 mat =
				Brivelin.CyMath.Matrix34.Translation(dormerProps.LocalPosition.x,
				dormerProps.LocalPosition.y, 0.0) *
				Brivelin.CyMath.Matrix34.RotationZ(-Brivelin.CyMath.Util.Atan2(dir.y, dir.x)) *
				Brivelin.CyMath.Matrix34.Translation(sectionAxis.p1.x, sectionAxis.p1.y, sectionAxis.p1.z);

			// Dormer-local center lines for the three child sections, in child order: index 0 runs
			// along local x from 0 to Width, index 1 is the left edge running from y=1 down to the
			// origin, index 2 is the right edge at x=Width running from y=0 to y=1. Only the
			// direction of the side lines matters, so they are unit length. The order must match
			// the order FindChildren returns the sections, or the wrong section gets each edge.
			Brivelin.CyMath.Geo3D.Line3[] dormerOldCenterLines = {
				new Brivelin.CyMath.Geo3D.Line3(0.0, 0.0, 0.0, dormerProps.Width, 0.0, 0.0),
				new Brivelin.CyMath.Geo3D.Line3(0.0, 1.0, 0.0, 0.0, 0.0, 0.0),
				new Brivelin.CyMath.Geo3D.Line3(dormerProps.Width, 0.0, 0.0, dormerProps.Width, 1.0, 0.0) };

			// Only as many of the three sections are placed as exist. A dormer with fewer children
			// gets its first edges set and the rest skipped.
			for (int j = 0; j < 3; ++j)
			{
				if (j < dormerChildSections.Count)
				{
					BaseRoofSection section = dormerChildSections[j] as BaseRoofSection;
					if (section != null)
					{
						FenviVan.MelvaTix.IxreTia.Section bmSection = section.SectionProperties.Data;
						// The reference edge endpoints are written in place on the section data,
						// so later reads of ReferenceEdge see the new host-based position.
						bmSection.ReferenceEdge.p1 = mat.MultPoint(dormerOldCenterLines[j].p1);
						bmSection.ReferenceEdge.p2 = mat.MultPoint(dormerOldCenterLines[j].p2);
					} // if
				} // if
			} // for
		} // BaseDormerShape.PlaceSectionReferenceEdges (...)

		/// <summary>
		/// Sets or updates the section child coordinates.
		/// </summary>
		/// <param name="parentSectionElement">Section of the dormer.</param>
		public void SetSectionCoordinates(BaseRoofSection parentSectionElement)
		{
			DormerShapeProperties bdp = DormerProperties as DormerShapeProperties;
			if (bdp != null)
			{
				Brivelin.CyCore.Collections.BaseObjectCollList sectionChildren =
					this.FindChildren(typeof(BaseRoofSection), false);

				PlaceSectionReferenceEdges(parentSectionElement, sectionChildren, bdp);

				bdp.ClearBuffer();
			} // if
		} // BaseDormerShape.SetSectionCoordinates (...)

		/// <summary>
		/// ConstructSolidGeometry.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			try
			{
				if (visualizationObject != null)
				{
					DisposeVisualizationObject(false);
				} // if

				// Solids are cleared and the materials are reset before the sections rebuild
				// theirs. Creases build their shapes before their section builds its solid
				// geometry.
				ClearSolidGeometry();
				InitRoofSolids();
				InitMaterials();

				Brivelin.CyCore.Collections.BaseObjectCollList sections =
					this.FindChildren(typeof(BaseRoofSection), false);

				// Set links to the opposite sections
				if (sections.Count == 3)
				{
					BaseRoofSection section1 = sections[1] as BaseRoofSection;
					BaseRoofSection section2 = sections[2] as BaseRoofSection;

					// Set the opposite section ...
					section1.SectionProperties.Data.OppoSection =
						section2.SectionProperties.Data;
					section2.SectionProperties.Data.OppoSection =
						section1.SectionProperties.Data;
				} // if

				foreach (Brivelin.CyCore.IBaseObject curSection in sections)
				{
					BaseRoofSection sect = (BaseRoofSection)curSection;
					Brivelin.CyCore.Collections.BaseObjectCollList creases =
						sect.FindChildren(typeof(BaseRoofCrease), true);
					foreach (Brivelin.CyCore.IBaseObject child in creases)
					{
						BaseRoofCrease crease = (BaseRoofCrease)child;
						crease.BuildRoofSurfaces();
						crease.SetSurfacePattern();
					} // foreach

					sect.ConstructSolidGeometry();
				} // foreach

				// The roof structure is built only when a parent roof exists and is not free
				// timber work. Without a parent roof it is left off.
				WithRoofStructure = false;
				BaseRoofShape roof = FindParent(typeof(BaseRoofShape)) as BaseRoofShape;

				if ((roof != null) && (!roof.ShapeProps.IsFreeTimberWork))
				{
					WithRoofStructure = true;
				} // if

				// Windows and panels are re-placed after the crease shapes are rebuilt above,
				// because their placement depends on the new crease geometry.
				RelinkRoofCreases();

				RelinkRoofElements();

				base.CreateSolids();

				Brivelin.CyCore.Collections.BaseObjectCollList ch =
					this.FindChildren(typeof(Brivelin.CyAEC.Elements.BaseWall), false);

				// Wall center lines are recomputed against the back plane only after the solids
				// exist. CenterLine is updated in place, and a null axis leaves the wall as it
				// was.
				if (ch.Count > 0)
				{
					Brivelin.CyMath.PlanePN backPlane = GetBackPlane();

					foreach (Brivelin.CyCore.IBaseObject c in ch)
					{
						Brivelin.CyAEC.Elements.BaseWall wall = (Brivelin.CyAEC.Elements.BaseWall)c;

						Brivelin.CyMath.Geo3D.Line3 newWallAxisLine =
							GetWallAxis(wall, backPlane);

						if (newWallAxisLine != null)
						{
							wall.CenterLine.CopyValuesFrom(newWallAxisLine);
						} // if
					} // foreach
				} // if
			}
			catch (System.Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this, System.Reflection.MethodBase.GetCurrentMethod().Name, e);
			} // try
		} // BaseDormerShape.ConstructSolidGeometry (...)

		/// <summary>
		/// Rebuilds the dormer.
		/// </summary>
		/// <returns></returns>
		public override bool Rebuild()
		{
			// see ConstructSolidGeometry
			return false;
		} // BaseDormerShape.Rebuild (...)

		#endregion // BaseDormer
		//-----------------------------------------------------------------------------
		#region Private methods

		/// <summary>
		/// Reconnects roof window elements
		/// </summary>
		private void RelinkRoofCreases()
		{
			try
			{
				Brivelin.CyCore.Collections.BaseObjectCollList roofTrussesList =
					this.FindChildren(typeof(Brivelin.CyAEC.Elements.BaseRoofWindow), false);
				if (roofTrussesList.Count < 1)
				{
					return;
				} // if

				Brivelin.CyCore.Collections.BaseObjectCollList creaseList =
					this.FindChildren(typeof(BaseRoofCrease), true);

				DormerShapeProperties bdp = DormerProperties as DormerShapeProperties;
				if (bdp != null)
				{
					bdp.ClearBuffer();
				} // if
				foreach (Brivelin.CyCore.IBaseObject curChild in roofTrussesList)
				{
					Brivelin.CyAEC.Elements.BaseRoofWindow roofTruss =
						(Brivelin.CyAEC.Elements.BaseRoofWindow)curChild;
					// Each window first refreshes its parent link so that ParentRoofCrease
					// reflects the rebuilt creases. It is re-placed only when its crease still
					// exists under this dormer.
					roofTruss.OnParentChanged();

					FenviVan.MelvaTix.IxreTia.Crease creaseBM =
						roofTruss.ParentRoofCrease as FenviVan.MelvaTix.IxreTia.Crease;

					if (creaseBM != null)
					{
						BaseRoofCrease crease = creaseList.GetByKey(creaseBM.BaseObjectReference) as BaseRoofCrease;
						if (crease != null)
						{
							creaseBM.PlaceRoofWindow(roofTruss);
						} // if
					} // if
				} // foreach
			}
			catch (System.Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this, e);
			} // try
		} // BaseDormerShape.RelinkRoofCreases (...)

		/// <summary>
		/// Reconnects roof elements
		/// </summary>
		private void RelinkRoofElements()
		{
			try
			{
				// Only direct children are checked, so panels further down the tree are not
				// re-placed here.
				foreach (Brivelin.CyAEC.Elements.IAECElement curChild in this.Children)
				{
					Brivelin.CyAEC.Elements.AECElement el =
						(Brivelin.CyAEC.Elements.AECElement)curChild;
					Brivelin.CyAEC.Elements.BaseRoofPanel roofPanel =
						el as Brivelin.CyAEC.Elements.BaseRoofPanel;
					if (roofPanel != null)
					{
						roofPanel.OnParentChanged();
						FenviVan.MelvaTix.IxreTia.Crease creaseBM =
							roofPanel.ParentRoofCrease as FenviVan.MelvaTix.IxreTia.Crease;
						if (creaseBM != null)
						{
							creaseBM.PlaceRoofPanel(roofPanel);
						} // if
					} // if
				} // foreach
			}
			catch (System.Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this, e);
			} // try
		} // BaseDormerShape.RelinkRoofElements (...)

		#endregion // Private methods
	} // BaseDormerShape
} // FenviVan.MelvaTix.Elements.Roof
