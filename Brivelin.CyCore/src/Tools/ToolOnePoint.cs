/*
 * Implements a tool that finishes on its first point. TransferPoint records the point through the
 * base class and then reports Done, and the status bar asks the user for that single point.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyCore.Cursors;
using System.Windows.Forms;

namespace Brivelin.CyCore.Tools
{
	public class ToolOnePoint : Tool
	{
		/////////////////////////////////////////
		// Class functions
		
		#region ClassFunctions Con/Destructors
		public ToolOnePoint(
			Document doc, BFoil foil, string undoText, Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
		}
		#endregion
		
		/// <summary>
		/// The one point the tool takes finishes it.
		/// </summary>
		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			// Done ends the tool after one point. ToolChoosePoly calls this base method and
			// ignores its result, returning GoOn or Object instead.
			return Result.Done;
		}

		#region Is IStatusbarTextProvider
		public override void SetStatusbarText()
		{
			Application.StatusbarText = String.Format("{0}: {1}.",
				ResourceHelper.GetString("strStatusToolOnePoint"),
				ResourceHelper.GetString("strStatusHintPoint"));
		}
		#endregion
	}
}
