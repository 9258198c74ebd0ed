/*
 * Lets the user scale a 2D image, symbol or polygon by picking two points and then typing the real
 * length that the picked distance should have. ToolTwoPoints collects the points. Once it reports
 * Done, the picked distance appears in a value dialog. On OK, the ratio of the entered value to
 * the picked distance scales the object's width and height between InitializeUpdate and
 * FinalizeUpdate. Other results pass through unchanged, so the tool keeps waiting for points.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using System.Windows.Forms;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore.Tools
{
	public class ToolScaleGraphics2D : ToolTwoPoints
	{
		////////////////////////////////////////
		// Class members
		private readonly BaseObject objectToScale;
		
		////////////////////////////////////////
		// Class functions
		
		#region ClassFunctions Con/Destructors
		public ToolScaleGraphics2D(BaseObject objectToScale, string undoText)
			: base(objectToScale.Document, objectToScale.Foil, undoText, null, Tool.ExclusiveMode.Exclusive)
		{
			this.restrictToWorkingPlane = false;
			this.objectToScale = objectToScale;
			this.cursor = new CursorStandard(this, CursorStandard.CursorType.RubberLine);
		}
		#endregion

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			Tool.Result res = base.TransferPoint(point);
			// Only the second point reaches this block. ToolTwoPoints returns GoOn instead of Done
			// when that point is near-equal to the start.
			if (res == Tool.Result.Done)
			{
				// Near-equal points never give Done, so this distance is not near zero. The
				// divisions by currDist below rely on that.
				double currDist = (CurrentPoint-StartPoint).Length;

				EditValueDialog valDlg = new EditValueDialog(currDist);
				string currVal = currDist.ToString();
				// If a unit exists at this index, the title shows the distance formatted in it;
				// otherwise it shows the plain double text.
				CyUtil.Unit lenUnit = Application.Settings.Unit.Units[1];
				if (lenUnit != null)
				currVal = lenUnit.FormatValue(currDist, true);
				valDlg.Text = String.Format("{0} {1}", ResourceHelper.GetString("strScaleTitle"), currVal);
				valDlg.Description = ResourceHelper.GetString("strScaleDescription");
				// If the user cancels, the object is left unchanged, but the tool still returns
				// Done.
				if (valDlg.ShowDialog(Application.MDIWindow) == DialogResult.OK)
				{
					BaseImage baseImage = objectToScale as BaseImage;
					if (baseImage != null)
					{
						// The flag returned here must be handed to the matching FinalizeUpdate
						// call.
						bool recalc = objectToScale.InitializeUpdate();
          
						// These are the signed x and y extents of the picked segment. They only
						// decide which side the picked length measures.
						double realWidth = CurrentPoint.x - StartPoint.x;
						double realHeight = CurrentPoint.y - StartPoint.y;
          
						Image2DProperties props = baseImage.ImageProps;
						if (props != null)
						{
							// For example, a picked distance of 50 with an entered value of 100
							// gives a factor of 2.
							double factor = valDlg.CurrentValue/currDist;
							props.KeepAspectRatio = true;
              
							// A segment that is more horizontal than vertical scales the width,
							// and the height is derived from it. For example, dx 40 and dy 10 give
							// KeepWidth true.
							if (CyMath.Util.Abs(realHeight) < CyMath.Util.Abs(realWidth))
							props.KeepWidth = true;
							else
							props.KeepWidth = false;
            
							// Reset base values if values are zero
							if (CyMath.Util.NearZero(props.Height) && CyMath.Util.NearZero(props.Width))
							{
								// With both stored sizes near zero, multiplying by the factor
								// would give zero. Starting from the image's own size avoids that.
								props.Width = baseImage.Width;
								props.Height = baseImage.Height;
							}
							  
							if (props.KeepWidth)
							{
								props.Width = props.Width*factor;
								// The height follows from the width through the image aspect
								// ratio, so proportions are kept. For example, width 200 with
								// ratio 2 gives height 100.
								props.Height = props.Width/props.FillProps.GetImageAspectRatio();
							}
							else
							{
								props.Height = props.Height*factor;
								props.Width = props.Height*props.FillProps.GetImageAspectRatio();
							}

							baseImage.FireAppliedData(null);
						}
          
						objectToScale.FinalizeUpdate(recalc);
					}
         
					BSymbol baseSymbol = objectToScale as BSymbol;
					if (baseSymbol != null)
					{
						bool recalc = objectToScale.InitializeUpdate();

						SymbolProperties props = baseSymbol.Props;
						if (props != null)
						{
							double factor = valDlg.CurrentValue/currDist;
							props.KeepAspectRatio = true;
              
							// Unlike images, symbols keep their stored KeepWidth setting rather
							// than taking it from the segment's direction.
							if (props.KeepWidth)
							{
								props.Width = props.Width*factor;
								props.Height = props.Width/props.GetSymbolAspectRatio();
							}
							else
							{
								props.Height = props.Height*factor;
								props.Width = props.Height*props.GetSymbolAspectRatio();
							}
              
							baseSymbol.FireAppliedData(null);
						}
          
						objectToScale.FinalizeUpdate(recalc);
					}
          
					BasePoly basePoly = objectToScale as BasePoly;
					if (basePoly != null)
					{
						bool recalc = objectToScale.InitializeUpdate();
          
						Filled2DProperties props = basePoly.Props2D;
						if (props != null)
						{
							// Both sides scale by the same factor, so a side of zero length stays zero.
							double factor = valDlg.CurrentValue/currDist;
							// These sizes are computed from the polygon's current Width and
							// Height, not from the values stored in props.
							props.Width = basePoly.Width*factor;
							props.Height = basePoly.Height*factor;
              
							basePoly.FireAppliedData(null);
						}
          
						objectToScale.FinalizeUpdate(recalc);
					}
				}
			}
			
			// The base result is returned whatever the dialog outcome, so Done still ends the
			// tool.
			return res;
		}
	}	
}
