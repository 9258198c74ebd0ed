using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Controls;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Tools
{
	/// <summary>
	/// Tool for entering n arbitrary points into the scene
	/// </summary>
	public class ToolNPoints : Tool, INextPointTool
	{
		#region Construction

		/// <summary>
		/// One tool instance collects numberOfPoints points. The cursor is bound to this tool right
		/// away.
		/// </summary>
		public ToolNPoints(Document doc, BFoil foil, string undoText, Cursors.Cursor cursor, ExclusiveMode exclusiveMode, int numberOfPoints)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			// A tool given no cursor makes its default cursor (CreateDefaultCursor), bound to it there.
			if (this.cursor != null)
				this.cursor.Tool = this;
			pointsToEnter = numberOfPoints;
			count = 0;
			points = new Vector3List(numberOfPoints);
		}
		#endregion

		#region Public Interface

		/// <summary>
		/// The distance to the previous point
		/// </summary>
		public double CurrentDistance
		{
			get
			{
				if (points.Count > 0)
				{
					return currentPoint.GetDistanceTo(points[points.Count - 1]);
				}
				return 0.0;
			}
		}

		/// <summary>
		/// The angle to the previous point
		/// </summary>
		public double CurrentAngle
		{
			get
			{
				if (points.Count > 0)
				{
					Vector2 v1 = null, v2 = null;
					ViewMap2D vm2d = currentViewMap as ViewMap2D;
					if (vm2d != null)
					{
						v1 = new Vector2(vm2d.ViewMan2D.WCtoViewManC(points[points.Count - 1]));
						v2 = new Vector2(vm2d.ViewMan2D.WCtoViewManC(currentPoint));
					}
					ViewMap3D vm3d = currentViewMap as ViewMap3D;
					if (vm3d != null)
					{
						// In 3D views z is just dropped. For any other view kind the angle is 0.
						v1 = new Vector2(points[points.Count - 1]);
						v2 = new Vector2(currentPoint);
					}

					if (v1 != null)
					{
						Vector2 v = v2 - v1;
						return v.Angle;
					}
				}
				return 0.0;
			}
		}

		/// <summary>
		/// The last point
		/// </summary>
		public Vector3 PreviousPoint
		{
			get
			{
				if (points.Count > 0)
				{
					return points[points.Count - 1];
				}
				return null;
			}
		}
		#endregion

		#region Interface

		/// <summary>
		/// Finish this tool. Check, if done or aborted
		/// </summary>
		/// <param name="aborted">aborted by ESC</param>
		/// <returns>Result value</returns>
		public override Result Finish(bool aborted)
		{
			// Escape with points already entered clears them and continues. With none, the tool
			// exits.
			Result result = base.Finish(aborted);

			// abort tool
			if (aborted)
			{
				// there are already points, clean up and start from beginning
				if (count > 0)
				{
					points.Clear();
					count = 0;
					result = Result.GoOn;
				}
				// nothing entered yet: quit complete tool
				else
				{
					result = Result.Exit;
				}
			}
			return result;
		}
		#endregion

		#region Implementation

		/// <summary>
		/// Store the transferred point.
		/// Returns Result.Done when all points are entered, otherwise Result.GoOn.
		/// </summary>
		/// <param name="point">Point received by the next point source</param>
		/// <returns>Result value</returns>
		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			if (count == 0)
			{
				// The options control is created only once, on the first point of each run.
				startPoint = currentPoint;
				CreateOptionsControl();
			}

			points.Add(new Vector3(currentPoint));
			count++;

			// tool is ready after numberOfPoints constructed
			if (count >= pointsToEnter)
			{
				return Result.Done;
			}

			return Result.GoOn;
		}

		/// <summary>
		/// Set the correct information on the status bar
		/// </summary>
		public override void SetStatusbarText()
		{
			if (pointsToEnter == 1)
			{
				Application.StatusbarText = string.Format("{0}: {1}.", ResourceHelper.GetString("strStatusToolOnePoint"), ResourceHelper.GetString("strStatusHintPoint"));
			}
			else
			{
				if (points.Count == 0)
				{
					Application.StatusbarText = string.Format("{0}: {1}.", ResourceHelper.GetString("strStatusToolNPoints"), ResourceHelper.GetString("strStatusHintPoint"));
				}
				else
				{
					// Despite its name, this holds the distance from the last point to the cursor.
					double angle = points[points.Count - 1].GetDistanceTo(CurrentPoint);
					Unit unit = Application.DefaultLengthUnit;
					Application.StatusbarText = string.Format("{0}: {1}. ({2}  x: {3}, y: {4}, z: {5};  {6}: {7})",
						ResourceHelper.GetString("strStatusToolNPoints"),
						ResourceHelper.GetString("strStatusHintPoint"),
						ResourceHelper.GetString("strStatusToolLastPoint"),
						unit.FormatValue(points[points.Count - 1].x, false),
						unit.FormatValue(points[points.Count - 1].y, false),
						unit.FormatValue(points[points.Count - 1].z, false),
						ResourceHelper.GetString("strStatusToolDistance"),
						unit.FormatValue(angle, false)) +
						(DoneByEnter ? "; " + ResourceHelper.GetString("strStatusToolDoneByEnter") : string.Empty);
				}
			}
		}

		/// <summary>
		/// Check if we have to create optionsControl
		/// </summary>
		protected override void CreateOptionsControl()
		{
			if (Application.Settings.Tool.ShowOptionsControl(GetType()))
			{
				optionsControl = new NextPointOptionsControl(this);
			}
		}

		/// <summary>
		/// Keyboard handler for escape key
		/// </summary>
		/// <param name="sender">sending object</param>
		/// <param name="e">eventargs</param>
		/// <param name="viewMap">viewmap</param>
		/// <returns>result value</returns>
		public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			Result result = base.OnKeyDown(sender, e, viewMap);
			// escape 
			if (result == Result.Abort)
			{
				// there is already something entered, so clean up and start new			
				if (count > 0 && pointsToEnter > 1)
				{
					points.Clear();
					count = 0;
					result = Result.GoOn;
				}
				else
				{
					result = Result.Exit;
				}
			}
			return result;
		}

		/// <summary>
		/// Update the option control
		/// </summary>
		/// <param name="sender">The event's sender</param>
		/// <param name="e">The event information</param>
		/// <param name="viewMap">The current view</param>
		/// <returns>Result</returns>
		public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			Result mouseMoveResult = base.OnMouseMove(sender, e, viewMap);

			NextPointOptionsControl c = optionsControl as NextPointOptionsControl;
			if (c != null)
			{
				c.CurrentDistance = CurrentDistance;
				c.CurrentAngle = CurrentAngle;
			}

			return mouseMoveResult;
		}
		#endregion

		#region New in 4.0

		/// <summary>
		/// How many points to enter
		/// </summary>
		public virtual int NumberOfPoints
		{
			get { return pointsToEnter; }
		}

		/// <summary>
		/// How many we have entered
		/// </summary>
		public virtual int Count
		{
			get { return count; }
			set { count = value; }
		}

		/// <summary>
		/// The points entered
		/// </summary>
		public virtual Vector3List Points
		{
			get { return points; }
		}

		/// <summary>
		/// The first point entered
		/// </summary>
		public virtual Vector3 StartPoint
		{
			get { return startPoint; }
			set { startPoint = value; }
		}

		#endregion

		#region Member Variables

		// Constructor values
		private readonly int pointsToEnter;

		protected int count;
		private readonly Vector3List points;
		protected Vector3 startPoint;

		/// <summary>
		/// How many points to enter, under the name the derived tools read.
		/// </summary>
		protected int numberOfPoints
		{
			get { return pointsToEnter; }
		}

		#endregion
	}
}
