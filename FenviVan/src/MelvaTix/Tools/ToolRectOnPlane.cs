/*
 * Lets the user first fix a reference plane by clicking a point, then pick two corners of a
 * rectangle. TransferPoint drives this: the first accepted point sets the plane and switches the
 * cursor to a crosswire. Later points fill P1 and then P2 depending on Count, and the tool
 * finishes with Result.ok.
 */
using System;
using System.Text;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Sketches;

namespace FenviVan.MelvaTix.Tools
{
	/// <summary>
	/// Zeichnet ein Rechteck in Bezug zu einer Bezugsfläche
	/// </summary>
	public class ToolRectOnPlane : ToolMulti3D
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="doc">Document</param>
		/// <param name="foil">BFoil</param>
		/// <param name="undoText">Undo Text</param>
		/// <param name="cursor">Cursor</param>
		public ToolRectOnPlane(Document doc, BFoil foil, string undoText, Cursor cursor)
			: base(doc, foil, undoText, cursor, ExclusiveMode.Single, PolyType.Rect)

		{
			// No working-plane restriction and no plane yet, so the first click always defines the
			// reference plane.
			this.restrictToWorkingPlane = false;
			this.referencePlane = null;
		}

		#endregion Constructors

		#region Methods
		/// <summary>
		/// Übernimmt den aktuellen Punkt
		/// </summary>
		/// <param name="point">der aktuelle Punkt</param>
		/// <returns>das Ergebnis</returns>
		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			if (Referenceplane == null)
			{
				SetReferencePlane(point);
				MultiCursor3D.cursorFlags = CursorMulti3DFlags.none;
				MultiCursor3D.cursorFlags = CursorMulti3DFlags.crosswire;
				return Result.running;
			}
			else
			{
				// Count is read after base.TransferPoint has handled the point; one point yields
				// the first corner and adds the rectangle cursor, more yield the second corner and
				// end the tool.
				if (Count == 1)
				{
					this.P1 = new Vector3(this.targetPoint);
					MultiCursor3D.cursorFlags = CursorMulti3DFlags.none;
					MultiCursor3D.cursorFlags = CursorMulti3DFlags.crosswire | CursorMulti3DFlags.rect;
					return Result.running;
				}
				else if (Count > 1)
				{
					this.P2 = new Vector3(this.targetPoint);
					return Result.ok;
				}
				return Result.running;
			}
		}

		public override void SetStatusbarText()
		{
			base.SetStatusbarText();

			// The plane prompt replaces the base text only while no reference plane is chosen.
			if (referencePlane == null)
				Application.StatusbarText = ResourceHelper.GetString("strEnterPlane");
		}
		#endregion Methods
	}
}
