/*
 * Draws the tool's cursor by handing drawing to the cursor held by each modification in a
 * multi-selection list. Each modification's cursor is drawn at that modification's CurrentPoint
 * rather than at the point passed in. Cursor3D reads and writes the first modification's cursor
 * when one exists, and otherwise uses the base cursor.
 */
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools.MultiSelection
{
	#region CursorMultiSelection class

	public class CursorMultiSelection : Cursor
	{
		#region Constructors

		public CursorMultiSelection(Tool tool, MultiSelectionModificationList modificationList) : base(tool)
		{
			this.modificationList = modificationList;
		}

		#endregion Constructors

		#region Properties

		public override Brivelin.CyVisu.Public.ISceneNode Cursor3D
		{
			get
			{
				// Only the first modification's cursor supplies the 3D node. If the list is empty
				// or that entry has no cursor, the base cursor's node is used.
				if (this.modificationList != null && this.modificationList.Count > 0 && this.modificationList[0].Cursor != null)
				{
					return this.modificationList[0].Cursor.Cursor3D;
				}

				return base.Cursor3D;
			}
			set
			{
				if (this.modificationList != null && this.modificationList.Count > 0 && this.modificationList[0].Cursor != null)
				{
					// The base value is not written on this path, so base.Cursor3D keeps whatever
					// it held before.
					this.modificationList[0].Cursor.Cursor3D = value;
					return;
				}

				base.Cursor3D = value;
			}
		}

		#endregion Properties

		#region Drawing

		public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			IMultiSelectionTool tool = this.tool as IMultiSelectionTool;
			foreach (MultiSelectionModification modification in this.modificationList)
			{
				if (modification.Cursor != null)
				{
					// The tool's ToggleOffset is subtracted when there are several modifications,
					// or when there is one and the tool uses a reference point. A single
					// modification without a reference point draws unshifted at its CurrentPoint.
					if (this.modificationList.Count > 1 || (tool != null && tool.WithReferencePoint))
					{
						modification.Cursor.Draw(graphics, viewMap, modification.CurrentPoint - this.tool.ToggleOffset);
					}
					else
					{
						modification.Cursor.Draw(graphics, viewMap, modification.CurrentPoint);
					}
				}
			}
		}

		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			IMultiSelectionTool tool = this.tool as IMultiSelectionTool;
			foreach (MultiSelectionModification modification in this.modificationList)
			{
				if (modification.Cursor != null)
				{
					// Uses the same offset rule as Draw, so the 2D and 3D cursors stay in the same
					// place.
					if (this.modificationList.Count > 1 || (tool != null && tool.WithReferencePoint))
					{
						modification.Cursor.Draw3D(viewMap, modification.CurrentPoint - this.tool.ToggleOffset);
					}
					else
					{
						modification.Cursor.Draw3D(viewMap, modification.CurrentPoint);
					}
				}
			}
		}

		public override void Clear3D(IViewMapGeo viewMap)
		{
			// Clears every modification's cursor, whatever the list count or reference-point
			// setting.
			foreach (MultiSelectionModification modification in this.modificationList)
			{
				if (modification.Cursor != null)
				{
					modification.Cursor.Clear3D(viewMap);
				}
			}
		}

		#endregion Drawing

		#region Data members

		/// <summary>
		/// Stored as passed to the constructor.
		/// </summary>
		private MultiSelectionModificationList modificationList;

		#endregion Data members
	}

	#endregion CursorMultiSelection class
}
