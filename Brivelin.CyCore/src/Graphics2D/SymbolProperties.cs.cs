/*
 * Holds a symbol's width, height, rotation angle and two sizing flags as dialog data, serializes
 * them under fixed keys, and copies them between instances. Width and Height raise
 * DimensionsChanged only when the new value is not near-equal to the old one. ApplyScaling derives
 * both sizes from the parent BSymbol's bounding box and also refreshes the dialog. AddDialogPages
 * adds no pages of its own and only raises the adding and added events for listeners.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Collections;

using Brivelin.CyGUI.Base;

using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Graphics2D
{
	[Serializable()]
	[ClassVersion(1)]
	public class SymbolProperties : BaseProperties, ICyDialogPageProvider
	{
		#region member variables
		private double width;
		private double height;
		private double angle;
		private bool keepAspectRatio;
		private bool keepWidth;
		#endregion

		#region events
		public event EventHandler DimensionsChanged;
		#endregion

		#region SymbolProperties(...)
		public SymbolProperties(Type baseObjectType, int subType, double width,
													  double height)
			: base(baseObjectType, subType)
		{
			// New properties start with angle 0, the aspect ratio unlocked and keepWidth true.
			DataVersion = 1;
			this.width = width;
			this.height = height;
			this.angle = 0.0;
			this.keepAspectRatio = false;
			this.keepWidth = true;
		}

		public SymbolProperties(SymbolProperties source)
			: base(source)
		{
			// The null check runs only after base(source) has already been called with the same
			// argument; CopyTo then fills the five fields declared here.
			if (source == null)
				throw new BaseArgumentNullException("source");
			source.CopyTo(this);
		}
		#endregion

		#region deserialization constructor
		protected SymbolProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			width = info.GetDouble("Width");
			height = info.GetDouble("Height");
			angle = info.GetDouble("Angle");
			// Width, Height and Angle are read for every version, but the two flags are read only
			// from version 1, so older data leaves them false.
			if (DataVersion >= 1)
			{
				keepAspectRatio = info.GetBoolean("KeepAspectRatio");
				keepWidth = info.GetBoolean("KeepWidth");
			}
		}
		#endregion

		#region CopyValuesTo(CyDialogData destination)
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			// Copying onto itself does nothing, and any other destination must be a
			// SymbolProperties or an exception is thrown.
			if (object.ReferenceEquals(destination, this))
				return;
			SymbolProperties symDestination = destination as SymbolProperties;
			if (symDestination == null)
				throw new BaseArgumentException("Parameter 'destination' is not of"
					+ " type 'SymbolProperties'.");
			CopyTo(symDestination);
		}
		#endregion

		#region AddDialogPages(CyDialogPageArgs)
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);
			
			FireAddingDialogPages(eventArgs);
			FireAddedDialogPages(eventArgs);
			
			return true;
		}
		#endregion

		#region Clone()
		public override object Clone()
		{
			return new SymbolProperties(this);
		}
		#endregion

		#region GetObjectData(...)
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			//init data version
			DataVersion = 1;
			// All five values are written every time, matching the version-1 branch of the
			// deserialization constructor.
			base.GetObjectData(info, context);
			info.AddValue("Width", width);
			info.AddValue("Height", height);
			info.AddValue("Angle", angle);
			info.AddValue("KeepAspectRatio", keepAspectRatio);
			info.AddValue("KeepWidth", keepWidth);
		}
		#endregion

		#region properties
		[AssignableProperty(typeof(ResourceHelper), "strWidth",
			AssignablePropertyType.DialogData)]
		public double Width
		{
			get { return width; }
			set
			{
				// NearEqual filters out tiny differences, so a change within its tolerance neither
				// updates the field nor fires DimensionsChanged.
				if (!width.NearEqual(value))
				{
					width = value;
					FireDimensionsChanged();
				}
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strHeight",
			AssignablePropertyType.DialogData)]
		public double Height
		{
			get { return height; }
			set
			{
				if (!height.NearEqual(value))
				{
					height = value;
					FireDimensionsChanged();
				}
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strAngle",
			AssignablePropertyType.DialogData)]
		public double Angle
		{
			get { return angle; }
			set
			{
				// Unlike Width and Height, Angle and the two flags are stored without raising any
				// event.
				angle = value;
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strKeepAspectRatio",
			AssignablePropertyType.DialogData)]
		public bool KeepAspectRatio
		{
			get { return keepAspectRatio; }
			set
			{
				keepAspectRatio = value;
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strKeepWidth",
			AssignablePropertyType.DialogData)]
		public bool KeepWidth
		{
			get { return keepWidth; }
			set
			{
				keepWidth = value;
			}
		}
		#endregion

		#region other methods
		public double GetSymbolAspectRatio()
		{
			// Returns the width divided by the height of the parent BSymbol's bounding box, so a
			// 40 by 20 box gives 2.0. It falls back to 1.0 when there is no BSymbol parent, no
			// objects, or an empty box.
			BSymbol bSymbol = Parent as BSymbol;
			if ((bSymbol != null) && (bSymbol.V2DObjects != null))
			{
				V2DBoundingBox boundingBox = bSymbol.V2DObjects.GetBoundingBox();
				if (!boundingBox.IsEmpty)
					return boundingBox.Width / boundingBox.Height;
			}
			return 1.0;
		}
		

		public void ApplyScaling(double scaleX, double scaleY)
		{
			BSymbol bSymbol = Parent as BSymbol;
			if ((bSymbol != null) && (bSymbol.V2DObjects != null))
			{
				V2DBoundingBox boundingBox = bSymbol.V2DObjects.GetBoundingBox();
				if (!boundingBox.IsEmpty)
				{
					// Sizes are the scale times the bounding box, not times the current width. A
					// 40 by 20 box with scales 2 and 2 gives 80 by 40 and locks the aspect ratio,
					// while scales 2 and 3 give 80 by 60 and unlock it.
					width = scaleX * boundingBox.Width;
					height = scaleY * boundingBox.Height;
					keepAspectRatio = scaleX.NearEqual(scaleY);
					// The fields are written directly, so DimensionsChanged fires exactly once
					// before the dialog refresh. Nothing happens without a parent BSymbol or with
					// an empty box.
					FireDimensionsChanged();
					FireUpdateDialog(null);
				}
			}
		}

		protected void FireDimensionsChanged()
		{
			if (DimensionsChanged != null)
				DimensionsChanged(this, EventArgs.Empty);
		}

		private void CopyTo(SymbolProperties destination)
		{
			// Only the five fields declared here are copied, and setting the fields directly
			// raises no events.
			destination.width = this.width;
			destination.height = this.height;
			destination.angle = this.angle;
			destination.keepAspectRatio = this.keepAspectRatio;
			destination.keepWidth = this.keepWidth;
		}
		#endregion
	}
}
