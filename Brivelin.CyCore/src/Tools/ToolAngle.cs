/*
 * Sets up a point-entry tool for angles that collects the given number of points in exclusive mode
 * with restrictToWorkingPlane cleared, and picks its status bar hint from how many points are
 * entered.
 */
using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyCore.Measurement;

namespace Brivelin.CyCore.Tools
{
	/// <summary>
	/// ToolNPoints for angles
	/// </summary>
	public class ToolAngle : ToolNPoints
	{
		/// <summary>
		/// Construcotr
		/// </summary>
		public ToolAngle(Document doc, BFoil foil, string undoText, Cursors.Cursor cursor, int numberOfPoints)
			: base(doc, foil, undoText, cursor, ExclusiveMode.Exclusive, numberOfPoints)
		{
			restrictToWorkingPlane = false;
		}

		/// <summary>
		/// Set correct information in status bar
		/// </summary>
		public override void SetStatusbarText()
		{
			// No points gives the point hint, one point the reference-line hint, and two or more
			// the target hint.
			if (Points.Count == 0)
			{
				Application.StatusbarText = String.Format("{0}: {1}.", ResourceHelper.GetString("strStatusToolAngle"), ResourceHelper.GetString("strStatusHintPoint"));
			}
			else if (Points.Count == 1)
			{
				Application.StatusbarText = String.Format("{0}: {1}.", ResourceHelper.GetString("strStatusToolAngle"),
					ResourceHelper.GetString("strStatusAngleReferenceLine"));
			}
			else
			{
				Application.StatusbarText = String.Format("{0}: {1}.", ResourceHelper.GetString("strStatusToolAngle"), ResourceHelper.GetString("strStatusAngleTarget"));
			}
		}
	}
}
