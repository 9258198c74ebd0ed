using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>
	/// Base of the tools that work on a wall picked in a view (trim, extend, split, intersect,
	/// turn): the wall under the cursor is the current wall, and a click on it ends the choice.
	/// </summary>
	public class ChooseWallTool : ToolChooseObject
	{
		/// <summary>
		/// Which walls the tool picks: any wall, or none of the selected ones.
		/// </summary>
		public enum ChooseType
		{
			All,
			Object = All,
			Choose = All,
			Target = All,
			AllExceptSelected
		}

		private readonly ChooseType chooseType;

		public ChooseWallTool(Document doc, BFoil foil, string undoText, ChooseType chooseType)
			: base(doc, foil, undoText)
		{
			this.chooseType = chooseType;
			// Only walls are looked for under the cursor (a terrain or ceiling lying over them is passed over).
			DetectionArgs.IncludeTypes.Add(typeof(BaseWall));
		}

		/// <summary>
		/// The wall under the cursor, or null.
		/// </summary>
		public BaseWall CurrentWall
		{
			get
			{
				BaseWall wall = currentObject as BaseWall;
				if (wall != null && chooseType == ChooseType.AllExceptSelected && wall.IsSelected)
					return null;
				return wall;
			}
			set { CurrentObject = value; }
		}

		/// <summary>
		/// A click on a wall chooses it (Done); elsewhere the tool goes on.
		/// </summary>
		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			return CurrentWall != null ? Result.Done : Result.GoOn;
		}
	}
}
