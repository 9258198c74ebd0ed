/*
 * Provides a base for tools that take a start point and an end point. count holds how many points
 * have been accepted, and startPoint keeps a copy of the first one. TransferPoint reports Done on
 * a second point that is not near-equal to the start. An abort while only the start is set resets
 * to zero points and keeps the tool running. While the tool waits for the end point, mouse moves
 * feed the current distance and angle to a NextPointOptionsControl, and the status bar shows the
 * start coordinates and the length.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyGUI.Drawing;
using CyUtil = Brivelin.PrilaZo;


namespace Brivelin.CyCore.Tools
{
	public class ToolTwoPoints : Tool, INextPointTool
	{
		
		/////////////////////////////////////////
		// Class functions
		
		#region ClassFunctions Con/Destructors
		public ToolTwoPoints(
			Document doc, BFoil foil, string undoText, Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			// startPoint stays null here, so CurrentDistance and CurrentAngle report 0 until a
			// first point arrives.
			count = 0;
		}
		#endregion
		
		/// <summary>
		/// The count is 0 before the start point and 1 while waiting for the end point. It reaches
		/// 2 only when TransferPoint returns Done.
		/// </summary>
		protected int count;
		protected Vector3 startPoint;
		
		public double CurrentDistance
		{
			get
			{
				if (startPoint != null)
				return currentPoint.GetDistanceTo(startPoint);
				else return 0;
			}
		}
		/// <summary>
		/// The angle comes from the vector from start to current point. In a 2D view both points
		/// are first converted to view-manager coordinates; in a 3D view they are used directly.
		/// Any other view type yields 0.
		/// </summary>
		public double CurrentAngle
		{
			get
			{
				if (startPoint != null)
				{	
					Vector2 start = null; Vector2 end = null;
					
					ViewMap2D viewMap2D = currentViewMap as ViewMap2D;
					if (viewMap2D != null)
					{
						start = new Vector2(viewMap2D.ViewMan2D.WCtoViewManC(startPoint));
						end = new Vector2(viewMap2D.ViewMan2D.WCtoViewManC(currentPoint));
					}
					
					ViewMap3D viewMap3D = currentViewMap as ViewMap3D;
					if (viewMap3D != null)
					{
						start = new Vector2(startPoint);
						end = new Vector2(currentPoint);
					}
					
					if (start != null)
					{
						Vector2 Dy = end-start;
						return Dy.Angle;
					}
				}
				return 0;
			}
		}
		
		public Vector3 PreviousPoint
		{
			get
			{
				return startPoint;
			}
		}
		
		#region Tool overrides
		public override Tool.Result Finish(bool aborted)
		{
			Tool.Result ret = base.Finish(aborted);
			
			// Aborting after only the start point clears it and returns GoOn. The tool then waits
			// for a new start point instead of ending.
			if (aborted && (count == 1))
			{
				count = 0;
				startPoint = null;
				ret = Tool.Result.GoOn;
			}
			
			return ret;
		}
		#endregion
		
		#region Point interpretation
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			
			// Because of the pre-increment, the first point makes count 1 and takes the else
			// branch.
			if (++count >= 2)
			{
				// Two points recieved, we need to check if the points are equal.
				// If that's the case count=1 and proceed but do NOT return a result.
				if (startPoint.NearEqual(point))
				{
					// Keeping count at 1 and the start point unchanged lets a repeated click on
					// the start spot be ignored instead of finishing with zero length.
					count = 1;
					return Tool.Result.GoOn;
				}
					
				// Close options
				if (ShouldCloseToolOptionsWindow)
				Application.CloseToolOptionsWindow();
				return Tool.Result.Done;
			}
			else
			{
				// First point; indicate that we need a second point
				// NOTE: don't change the order of the statements
				startPoint = new Vector3(CurrentPoint);
				CreateOptionsControl();
				return Tool.Result.GoOn;
			}
		}
		#endregion
		
		#region Is IStatusbarTextProvider
		public override void SetStatusbarText()
		{
			// This reads the virtual Count, so a subclass that overrides Count changes which
			// message appears.
			if (Count == 0)
			{
				Application.StatusbarText = String.Format("{0}: {1}.",
					ResourceHelper.GetString("strStatusToolTwoPoints"),
					ResourceHelper.GetString("strStatusHintStartPoint"));
			}
			else
			{
				double dist = StartPoint.GetDistanceTo(CurrentPoint);
				
				CyUtil.Unit unit = Application.DefaultLengthUnit;
				
				Application.StatusbarText = String.Format("{0}: {1}. ({2}  x: {3}, y: {4}, z: {5};  {6}: {7})",
					ResourceHelper.GetString("strStatusToolTwoPoints"),
					ResourceHelper.GetString("strStatusHintEndPoint"),
					ResourceHelper.GetString("strStatusToolStartPoint"),
					unit.FormatValue(startPoint.x, false),
					unit.FormatValue(startPoint.y, false),
					unit.FormatValue(startPoint.z, false),
					ResourceHelper.GetString("strStatusToolLength"),
					unit.FormatValue(dist, false));
			}
		}
		#endregion
		
		#region Is IOptionsControlProvider
		protected override void CreateOptionsControl()
		{
			// A control is built only when settings enable options for this tool type. An existing
			// NextPointOptionsControl is reused; any other control is replaced.
			if (Application.Settings.Tool.ShowOptionsControl(this.GetType()))
			{
				if (optionsControl == null ||
					!(optionsControl is NextPointOptionsControl))
				{
					optionsControl = new NextPointOptionsControl(this);
				}
			}
		}
		#endregion
		
		#region Input processing
		public override Tool.Result OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e, IViewMapGeo viewMap)
		{
			Tool.Result tr = base.OnKeyDown(sender, e, viewMap);

			// Escape or abort with a start point set rewinds to the first step and closes the
			// options window instead of ending the tool.
			if (tr == Tool.Result.Abort && count == 1)
			{
				// Reset to start of process
				count = 0;
				startPoint = null;
				
				// Close options
				if (ShouldCloseToolOptionsWindow)
				Application.CloseToolOptionsWindow();
				
				// Override base result.
				return Tool.Result.GoOn;
			}
			else
			return tr;
		}
		
		public override Tool.Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
		{
			Tool.Result ret = base.OnMouseMove(sender, e, viewMap);

			// Only a NextPointOptionsControl is kept up to date with the live distance and angle.
			NextPointOptionsControl npoc = optionsControl as NextPointOptionsControl;
			if (npoc != null)
			{
				npoc.CurrentDistance = CurrentDistance;
				npoc.CurrentAngle = CurrentAngle;
			}
			
			return ret;
		}
		#endregion

		/**
		 * \brief Gets or sets the start point of the tool.
		 * 
		 * \returns The start point of the tool.
		 */
		public virtual Vector3 StartPoint
		{
			get { return this.startPoint; }
			// Setting the start point does not change count, so callers must keep the two
			// consistent.
			set { this.startPoint = value; }
		}

		/**
		 * \brief Gets or sets the count member of the object.
		 * 
		 * \returns The count.
		 */
		public virtual int Count
		{
			get { return this.count; }
			set { this.count = value; }
		}
	}
}
