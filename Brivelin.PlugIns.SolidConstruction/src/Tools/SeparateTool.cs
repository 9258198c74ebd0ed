using System;
using System.Collections.Generic;
using System.Linq;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
	/// <summary>
	/// A tool that lets the user choose a solid construction and splits it into separate objects.
	/// </summary>
	public class SeparateTool : ToolChooseObject
	{
		#region Construction and Initialization

		private BaseSolidConstruction objSolidCon = null;
		private readonly bool dissolve = false;

		/// <summary>
		/// Creates an instance of this object.
		/// </summary>
		/// <param name="doc">The document wherein the object is located and the resulting object is created.</param>
		/// <param name="foil">The foil wherein the resulting solid object is created.</param>
		/// <param name="dissolve">
		/// True to dissolve solid to separate objects denoting every leaf in solid csg tree of the original solid object,
		/// or false to simply separate whole construction (like dividing a compound tree to separate objects for solid construction and solid subtractions).
		/// </param>
		public SeparateTool(Document doc, BFoil foil, bool dissolve)
			: base (doc, foil, ResourceHelper.GetString("strEditObjectsSeparate"))
		{
			exclusivityMode = ExclusiveMode.NoExclusive;
			this.dissolve = dissolve;
			detectionArgs.IncludeTypes.Add(typeof(BaseSolidConstruction));
			objSolidCon = null;
		}

		#endregion

		#region Interactive Input

		/// <summary>
		/// Called when user inputs a point in document wherein this object is created.
		/// </summary>
		/// <param name="point">The point's position in drawing's coordinate system.</param>
		protected override Result TransferPoint(Vector3 point)
		{
			Result res = base.TransferPoint(point);

			// The chosen object is captured only while none is held yet, so a later pick cannot
			// replace it before the action runs.
			if (NeedsOperand && res == Result.ElementsChosen && resultingObject is BaseSolidConstruction)
				objSolidCon = (BaseSolidConstruction)resultingObject;

			//If the tool has operand(s) - it's time to make the action.
			if (NeedsOperand == false)
			{
				// Clearing the highlight before the document changes keeps it off an object that
				// is about to be removed.
				CurrentObject = null; //(just in case) let the current object no longer be highlighted.

				// The chosen object stays set after the action, so the tool performs at most one
				// split per instance; on failure the result is NotUsed.
				if (dissolve && DoDissolving(objSolidCon))
					return Result.OneObjectChosen;
				else if (!dissolve && DoSeparation(objSolidCon))
					return Result.OneObjectChosen;
			}
			// Also returned right after the first pick, when the operand has just been captured
			// and the action already ran in the same call.
			return Result.NotUsed;
		}

		public override void SetStatusbarText()
		{
			if (objSolidCon == null)
			{
				//Choose a solid
				CyCore.Application.StatusbarText = string.Format("{0}: {1}", undoText, ResourceHelper.GetString("strStatusTextSeparate"));
			}
		}

		private bool NeedsOperand
		{
			get
			{
				// Once an object is held, the next point triggers the split.
				return objSolidCon == null;
			}
		}

		#endregion

		#region Tool function implementation

		/// <summary>
		/// Splits the construction into one object per leaf of its root node; returns false without
		/// touching the document when there is nothing to split.
		/// </summary>
		public static bool DoSeparation(BaseSolidConstruction subject)
		{
			if (subject == null || subject.Document == null || subject.Foil == null)
				return false;
			Document doc = subject.Document;
			BFoil foil = subject.Foil;

			SolidConstructionProperties sp = subject.SolidProps as SolidConstructionProperties;
			// A root that is itself a leaf has nothing to split.
			if (sp == null || sp.SolidTree == null || sp.SolidTree.Root == null || sp.SolidTree.Root.IsLeaf)
				return false;
			// Only operation or plane roots are split; any other node type is rejected.
			if (sp.SolidTree.Root is CySolid.Csg.CsgNodeOperation == false && sp.SolidTree.Root is CySolid.Csg.CsgNodePlane == false)
				return false;

			// View updates are suspended during the edit and restored only if this call was the
			// one that disabled them.
			bool tmpDisabled = subject.Document.DisableAllViewMans(ViewManEnableToggleFlags.All);
			try
			{

			//Create all new leaf objects
			BaseObjectCollList objects = new BaseObjectCollList(sp.SolidTree.Root.Leaves.Count);
			// Each new object is bound to the leaf by its index into the original, so every object
			// is built before the original is removed.
			for (int i = 0; i < sp.SolidTree.Root.Leaves.Count; i++)
			{
				//Create a solid construction bound to the tree leaf's properties
				BaseSolidConstruction solid = new BaseSolidConstruction(doc, subject, i);
				solid.Transformation.Matrix.CopyValuesFrom(solid.SolidProps.SolidTree.Root.Transformation);
				// Applying the original root transformation places the leaf where it sat inside
				// the original object.
				solid.Transform(sp.SolidTree.Root.Transformation, false); //transform back, so that it is at same position as the leaf of the original
				solid.ConstructSolidGeometry(); //construct its geometry
				objects.Add(solid);
			}

			//The undo step name
			string strStep = ResourceHelper.GetString("strToolStep");
			string strName = ResourceHelper.GetString("strEditObjectsSeparate");
			// Removal and insertion are two separate undo entries, step 1 of 2 and step 2 of 2, so
			// undoing the split takes two steps.
			string undoName = string.Format("{0} ({1} 1//2)", strName, strStep);

			//Replace the old object
			doc.DocUndoManager.OpenEntry(CyCore.UndoRedo.UndoManager.UndoType.Standard, undoName, null, false);
			// The original is removed before the new objects are inserted, so both never exist
			// together in the document.
			doc.Remove(subject, CyCore.Document.UndoMode.UndoAction);
			doc.DocUndoManager.CloseEntry();

			//Insert all new ojects
			doc.DocUndoManager.OpenEntry(CyCore.UndoRedo.UndoManager.UndoType.Create, string.Format("{0} ({1} 2//2)", strName, strStep), null, false);
			doc.Insert(objects, foil, CyCore.Document.UndoMode.UndoAction);
			doc.DocUndoManager.CloseEntry();

			}
			finally
			{
				if (tmpDisabled)
					subject.Document.EnableAllViewMans(true);
			}

			return true;
		}

		/// <summary>
		/// Like DoSeparation, but creates one object for every leaf node in the whole tree, each
		/// placed by its accumulated transformation.
		/// </summary>
		public static bool DoDissolving(BaseSolidConstruction subject)
		{
			if (subject == null || subject.Document == null || subject.Foil == null)
				return false;
			Document doc = subject.Document;
			BFoil foil = subject.Foil;

			SolidConstructionProperties sp = subject.SolidProps as SolidConstructionProperties;
			if (sp == null || sp.SolidTree == null || sp.SolidTree.Root == null || sp.SolidTree.Root.IsLeaf)
				return false;
			if (sp.SolidTree.Root is CySolid.Csg.CsgNodeOperation == false && sp.SolidTree.Root is CySolid.Csg.CsgNodePlane == false)
				return false;

			bool tmpDisabled = subject.Document.DisableAllViewMans(ViewManEnableToggleFlags.All);
			try
			{

			//Get all leaf nodes
			List<CySolid.Csg.CsgTreeNode> leafNodes = sp.SolidTree.Root.CollectLeafNodes();

			//Get all leaf tranformations
			List<Matrix4> leafTrans = new List<Matrix4>(leafNodes.Count);
			// Final transformations are gathered before any new object is created, so they reflect
			// the untouched original tree.
			for (int i = 0; i < leafNodes.Count; i++)
				leafTrans.Add(leafNodes[i].GetFinalTransformation());

			//Create all new leaf objects
			BaseObjectCollList objects = new BaseObjectCollList(leafNodes.Count);
			for (int i = 0; i < leafNodes.Count; i++)
			{
				//Create a solid construction bound to a global node for this leaf
				BaseSolidConstruction solid = new BaseSolidConstruction(doc, subject, leafNodes[i]);
				
				//Copy the transformations
				solid.SolidProps.SolidTree.Root.Transformation.CopyValuesFrom(leafTrans[i]); //for csg tree node
				// The object transformation mirrors the root node just set, keeping object and
				// tree in the same position.
				solid.Transformation.Matrix.CopyValuesFrom(solid.SolidProps.SolidTree.Root.Transformation); //for object

				//Construct its geometry
				solid.ConstructSolidGeometry(); //construct its geometry
				objects.Add(solid);
			}

			//The undo step name
			string strStep = ResourceHelper.GetString("strToolStep");
			string strName = ResourceHelper.GetString("strEditObjectsDissolve");
			string undoName = string.Format("{0} ({1} 1//2)", strName, strStep);

			//Replace the old object
			doc.DocUndoManager.OpenEntry(CyCore.UndoRedo.UndoManager.UndoType.Standard, undoName, null, false);
			// Same two-step undo order as DoSeparation: removal first, then insertion.
			doc.Remove(subject, CyCore.Document.UndoMode.UndoAction);
			doc.DocUndoManager.CloseEntry();

			//Insert all new ojects
			doc.DocUndoManager.OpenEntry(CyCore.UndoRedo.UndoManager.UndoType.Create, string.Format("{0} ({1} 2//2)", strName, strStep), null, false);
			doc.Insert(objects, foil, CyCore.Document.UndoMode.UndoAction);
			doc.DocUndoManager.CloseEntry();

			}
			finally
			{
				if (tmpDisabled)
					subject.Document.EnableAllViewMans(true);
			}

			return true;
		}

		#endregion
	}

}
