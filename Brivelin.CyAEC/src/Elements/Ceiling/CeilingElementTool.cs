using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Ceiling
{
	/// <summary>
	/// Base of the tools that insert an element into a ceiling (a hole): the ceiling of the
	/// working foil whose outline holds the cursor takes the cursoring element, which follows
	/// the cursor at the ceiling's height.
	/// </summary>
	public abstract class CeilingElementTool : Tool
	{
		/// <summary>
		/// The element following the cursor; the derived tool inserts clones of it.
		/// </summary>
		protected AECElement cursoringObject;

		/// <summary>
		/// The ceiling under the cursor, or null.
		/// </summary>
		protected BaseCeiling insertionCeiling;

		private readonly PlanPositionType planPosition;

		protected CeilingElementTool(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, PlanPositionType planPosition)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			this.planPosition = planPosition;
		}

		public AECElement CursoringObject
		{
			get { return cursoringObject; }
		}

		public BaseCeiling InsertionCeiling
		{
			get { return insertionCeiling; }
		}

		public PlanPositionType PlanPosition
		{
			get { return planPosition; }
		}

		/// <summary>
		/// Shows the cursoring element where it would be inserted.
		/// </summary>
		protected abstract void UpdateCursor();

		/// <summary>
		/// Builds the 3D cursor anew from the cursoring element.
		/// </summary>
		protected virtual void UpdateCursor3D()
		{
		}

		/// <summary>
		/// Finds the ceiling under the current point and puts the current point at the ceiling's
		/// middle height; the cursoring element is moved there.
		/// </summary>
		/// <param name="updateCursor">True to show the cursor anew.</param>
		protected void OnChangingPosition(bool updateCursor)
		{
			insertionCeiling = null;
			Vector2 p = new Vector2(currentPoint);
			foreach (IBaseObject obj in foil.BaseObjectList)
			{
				BaseCeiling ceiling = obj as BaseCeiling;
				if (ceiling != null && ceiling.Contour != null && ceiling.Contour.IsPointInside(p))
				{
					insertionCeiling = ceiling;
					break;
				}
			}
			if (insertionCeiling != null)
			{
				currentPoint = new Vector3(currentPoint.x, currentPoint.y, insertionCeiling.BottomLevel + insertionCeiling.Thickness / 2.0);
				if (cursoringObject != null)
				{
					cursoringObject.Transformation.Reset();
					cursoringObject.Transformation.Move(currentPoint);
				}
			}
			if (updateCursor)
				UpdateCursor();
		}

		public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			Result result = base.OnMouseMove(sender, e, viewMap);
			OnChangingPosition(true);
			UpdateAllViews(ViewUpdateReason.DrawCursor);
			return result;
		}

		/// <summary>
		/// A click inserts a clone of the cursoring element, or nothing beside a ceiling: the tool
		/// stays for the next placement; only a cancelled or aborted insertion ends it.
		/// </summary>
		public override Result OnMouseDown(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			Result result = base.OnMouseDown(sender, e, viewMap);
			return result == Result.Done ? Result.GoOn : result;
		}
	}
}
