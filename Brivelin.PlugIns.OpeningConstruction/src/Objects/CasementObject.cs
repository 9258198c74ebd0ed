/*
 * Wraps a casement as a drawable document object. The casement it shows and edits is a copy kept
 * in a CasementProperties entry of objectProps. A separate field can hold an outside casement,
 * which receives the edited values when data is applied. UpdateModified keeps the enclosing
 * construction view consistent as children are removed or inserted. The 2D representation layers
 * the frame outlines, the glass filling, the type-symbol lines, the bars and the filling outline
 * in that order. A custom task opens the bar editor on the referenced casement.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyAEC.Controls.OpeningConstruction;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

////////////////////////////////////////////////////////////////////

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	/// <summary>
	/// The <i>CasementObject</i> class.
	/// </summary>
	[Serializable]
	public class CasementObject : ConstructionObject, ICustomTaskProvider
	{
		/// <summary>
		/// Outside casement reference, as opposed to the copy returned by the Casement property; it
		/// is null when the object is built from properties or by deserialization.
		/// </summary>
		private Casement casement;

		#region "Constructors"
		public CasementObject (Document doc, Casement casement)
			:
			base (doc)
		{
			drawingPriority = BViewConstruction.casementDrawingPriority;

			this.casement = casement;

			// CasementProperties clones the casement, so editing the properties leaves the passed
			// object untouched until OnAppliedData copies values back.
			CasementProperties casementProperties = new CasementProperties (casement);
			objectProps.Add (casementProperties);
		} // CasementObject

		// Used only internally
		internal CasementObject (Document doc, CasementProperties properties) : base (doc)
		{
			drawingPriority = BViewConstruction.casementDrawingPriority;

			this.casement = null;

			// Cloned so this object does not share a properties instance with the caller.
			objectProps.Add ((CasementProperties) (properties.Clone ()));
		} // CasementObject

		public CasementObject (CasementObject source) : base (source)
		{
			// The copy shares the same outside reference, so copies made by Clone and CloneUndo
			// write back into the same casement.
			casement = source.casement;
		} // CasementObject

		protected CasementObject (SerializationInfo info, StreamingContext context) : base (info, context)
		{
			// With no outside reference, OnAppliedData skips the copy-back and AddCustomTasks
			// offers no bar editing.
			casement = null;
		} // CasementObject
		#endregion

		public override bool IsMutableBy (Modifications modifications)
		{
			// Only graphics modifications may change this object; every other flag combination is
			// refused.
			if ( FlagSet.AnyFlagsSet (modifications, Modifications.Graphics) )
				return true;

			return false;
		} // IsMutableBy

		protected override void OnAppliedData (AppliedDataEventArgs eventArgs)
		{
			// Pushes the edited copy from the properties into the outside casement before the base
			// handling runs.
			if (casement != null)
			{
				casement.CopyValuesFrom (Casement);
			}

			base.OnAppliedData (eventArgs);
		} // OnAppliedData

		public override void UpdateModified (BaseObjectEventArgs eventArgs)
		{
			BViewConstruction bView = null;

			// Uses the cached foil when present, otherwise looks the view up by its stored guid;
			// anything that is not a BViewConstruction skips all maintenance.
			if (objectFoil == null)
				bView = objectDocument.FindBaseObjectByGuid (objectFoilGuid) as BViewConstruction;
			else
				bView = objectFoil as BViewConstruction;

			if (bView != null)
			{
				if (eventArgs.Description == BaseObjectEventDescription.RemovedChild ||
					eventArgs.Description == BaseObjectEventDescription.RemovedChildDirectly)
				{
					// After a removal, counts the casements still in the view; the dependent
					// objects are deleted only when this reaches 0.
					int numberOfCasements = 0;

					foreach (IBaseObject member in bView.BaseObjectList)
					{
						CasementObject casementObject = member as CasementObject;
						if (casementObject != null)
							numberOfCasements++;
					}

					if (numberOfCasements == 0)
					{
						// Elements, frames and parameters are gathered first and removed
						// afterwards, so the removals do not change the list being enumerated.
						BaseObjectCollList childrenList = new BaseObjectCollList();

						foreach (IBaseObject member in bView.BaseObjectList)
						{
							ElementObject openingElementObject = member as ElementObject;
							if (openingElementObject != null)
								childrenList.Add (openingElementObject);

							FrameObject frameObject = member as FrameObject;
							if (frameObject != null)
								childrenList.Add (frameObject);

							ParameterObject parameterObject = member as ParameterObject;
							if (parameterObject != null)
								childrenList.Add (parameterObject);
						}

						foreach (IBaseObject childObject in childrenList)
						{
							// Removed without undo, since these deletions follow from the removal
							// that triggered this update.
							objectDocument.Remove (childObject as BaseObject, Document.UndoMode.NoUndo);
						}
					}
				}
				else if (eventArgs.Description == BaseObjectEventDescription.InsertedChild ||
					eventArgs.Description == BaseObjectEventDescription.InsertedChildDirectly)
				{
					// After an insertion, a frame is created only if the view holds none, so
					// repeated insertions add at most one frame.
					bool foundFrame = false;

					foreach (IBaseObject member in bView.BaseObjectList)
					{
						FrameObject frameObject = member as FrameObject;
						if (frameObject != null)
						{
							foundFrame = true;
							break;
						}
					}

					if (!foundFrame)
					{
						// The new frame is built from the view's construction frame and inserted
						// without undo.
						FrameObject frameObject = new FrameObject (objectDocument, bView.Construction.Frame);

						objectDocument.InsertExclusively (frameObject, bView.View.ViewMap, Document.UndoMode.NoUndo);
					}
				}
			}

			base.UpdateModified (eventArgs);
		} // UpdateModified

		public override void Insert2DRep (ViewMan2D viewMan)
		{
			Casement casement = Casement;
			// Nothing is drawn for a missing casement or one with an empty shape.
			if ( (casement == null) || casement.Shape.IsEmpty )
				return;

			if (casement.CreateFrame)
			{
				// Solid frame outlines are drawn only when the casement creates a frame; they are
				// taken in the XY plane and filled with the steel-blue fill.
				Poly3List muroOutlinesList = casement.CreateSolidOutlines (PlaneType.XY);
				if (muroOutlinesList != null)
				{
					foreach (Poly3 poly in muroOutlinesList)
						viewMan.InsertPoly3 (this, poly, lineProps, solidFillProps, V2DObjectBehaviorFlags.STANDARD);
				}
			}

			//
			// Filling 
			//
			if (casement.Filling != null)
			{
				// The glass gradient fill is drawn without a border; the border is added
				// afterwards at the end of this method.
				viewMan.InsertPoly2 (this, casement.Filling.Shape.Contour, LineProperties.Empty, glassingFillProps, V2DObjectBehaviorFlags.STANDARD);
			}

			{
				//
				// Type-symbol lines 
				//
				Line2List lines = casement.CreateTypeSymbol ();
				if (lines != null && lines.Count > 0)
				{
					// Symbol lines are selectable on their own and excluded from snapping.
					foreach (Line2 line in lines)
						viewMan.InsertLineSegment (this, line.p1, line.p2, lineProps, V2DObjectBehaviorFlags.SELECT_INDEPENDENT | V2DObjectBehaviorFlags.NO_SNAP);
				}

				//
				// Bars 
				//
				if (casement.Filling != null)
				{
					// Bars are drawn only once the arrangement has been computed: brown-filled
					// contours first, then their edges.
					if (casement.Filling.BarArrangement != null && casement.Filling.BarArrangement.IsComputed)
					{
						foreach (Poly2 cont in casement.Filling.BarArrangement.BarContours)
							viewMan.InsertPoly2 (this, cont, LineProperties.Empty, bars, V2DObjectBehaviorFlags.STANDARD);

						foreach (Line2 line in casement.Filling.BarArrangement.BarEdges)
							viewMan.InsertLineSegment (this, line.p1, line.p2, lineProps, V2DObjectBehaviorFlags.STANDARD);
					}

					// The filling outline comes last with no fill, so it is drawn after the glass
					// and the bars.
					viewMan.InsertPoly2 (this, casement.Filling.Shape.Contour, lineProps, FillProperties.Empty, V2DObjectBehaviorFlags.SELECT_INDEPENDENT);
				}
			}
		} // Insert2DRep

		/// <summary>
		/// No 3D representation is produced.
		/// </summary>
		public override void Insert3DRep (ViewMan3D viewMan)
		{
		} // Insert3DRep

		public override Poly2 GetPoly2D (ViewMan2D viewMan)
		{
			Casement casement = Casement;
			// Only a graphics view manager gets the inner contour; other managers, or a null
			// contour, fall back to the base polygon.
			if ((viewMan is ViewManGraphics) && (casement != null))
			{
				Poly2 innerCont = casement.CreateInnerContour ();
				if (innerCont != null)
					return innerCont;
			}

			return base.GetPoly2D (viewMan);
		} // GetPoly2D

		#region "Cloneable interface implementations"
		public override object Clone ()
		{
			CasementObject casementObject = new CasementObject (this);

			// Clone gets a fresh guid, while CloneUndo keeps it so the undo copy stands for the
			// same object.
			casementObject.objectGuid = Guid.NewGuid ();

			return casementObject;
		} // Clone

		public override object CloneUndo ()
		{
			return new CasementObject (this);
		} // CloneUndo
		#endregion

		#region "IBaseObject interface implementations"
		public override string GetTypeName(TypeNameCase nameCase)
		{
			// Only the capitalized name is overridden; other cases use the base name.
			if (nameCase == TypeNameCase.Capitalize)
				return ResourceHelper.GetString("strCasementObject");

			return base.GetTypeName (nameCase);
		} // GetTypeName
		#endregion

		#region "ICustomTaskProvider interface implementations"
		public bool AddCustomTasks (CustomTaskList customTasks)
		{
			if (customTasks == null)
				throw new BaseArgumentNullException ("customTasks");

			// Bar editing is offered only when an outside casement reference exists; the return
			// value reports whether a task was added.
			if (casement != null)
			{
				customTasks.Add (new CustomTask (ResourceHelper.GetString ("mnuEditBars"), new EventHandler (OnEditBars), System.Windows.Forms.Shortcut.None));
				return true;
			}

			return false;
		} // AddCustomTasks

		private void OnEditBars (Object sender, EventArgs e)
		{
			// Edits the bar arrangement of the outside casement's filling, not of the properties
			// copy; without a filling there is nothing to edit.
			if (casement.Filling == null)
				return;

			// The flag from InitializeUpdate is handed to FinalizeUpdate so that only the call
			// that began the update ends it.
			bool didInitialize = InitializeUpdate ();

			// The dialog works on a BarArrangementData built from the arrangement; its result is
			// not checked, and the view is redrawn in any case.
			BarArrangementData barArrangementData = new BarArrangementData (casement.Filling.BarArrangement);
			BarEditorDialog barEditorDialog = new BarEditorDialog ();

			barEditorDialog.ShowDialog (Application.MDIWindow, barArrangementData);

			BViewConstruction bView = objectFoil as BViewConstruction;
			// Rebuilds this object's representation in the owning view so the edited bars become
			// visible.
			if (bView != null)
				bView.RepInsertAll (this);

			FinalizeUpdate (didInitialize);
		} // OnEditBars
		#endregion

		/// <summary>
		/// Gets or sets the outside reference without copying; setting null disables write-back and
		/// bar editing.
		/// </summary>
		public Casement CasementReference
		{
			get { return casement; }
			set { casement = value; }
		} // CasementReference

		/// <summary>
		/// Returns the copy held by the CasementProperties in objectProps, or null when no such
		/// entry is present.
		/// </summary>
		public Casement Casement
		{
			get
			{
				CasementProperties casementProperties = objectProps.GetTypedObject (typeof (CasementProperties)) as CasementProperties;
				if (casementProperties != null)
					return casementProperties.Casement;

				return null;
			}
		} // Casement

		#region "Attributes"
		private static readonly LineProperties lineProps = new LineProperties ();
		private static readonly FillProperties bars = new FillProperties (FillStyle.Solid, Color.Brown);
		private static readonly FillProperties solidFillProps = new FillProperties (FillStyle.Solid, Color.LightSteelBlue);
		/// <summary>
		/// Glass fill: a forward-diagonal linear gradient from white to powder blue.
		/// </summary>
		private static readonly FillProperties glassingFillProps = FillGradient();

		private static FillProperties FillGradient()
		{
			FillProperties fillProps = new FillProperties (FillStyle.LinearGradient, Color.White);
			fillProps.LinearGradientMode = LinearGradientMode.ForwardDiagonal;
			fillProps.BackColor = Color.PowderBlue;
			return fillProps;
		} // FillGradient

		#endregion
	} // CasementObject
} // namespace
