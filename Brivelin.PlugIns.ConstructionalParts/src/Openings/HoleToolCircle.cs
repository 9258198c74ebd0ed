/*
 * Interactive tool that places a circular hole, defined by a centre and a point on the rim, into a
 * ceiling for door holes or a wall for window holes. The constructor makes the matching host type
 * visible, pushes a hole constraint and loads the base property list for the hole type. The host
 * comes from CurrentInsertionObject, which must be set from outside before points arrive.
 * TransferPoint snapshots the host, lets the base circle tool take the points, then builds a
 * circular contour and hands it with the centre to HoleToolUtil.CreateAndInsertHole.
 */
using System;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;


namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public class HoleToolCircle : ToolCircle, IHoleTool
	{
		private HoleType holeType;

		private BasePropertiesCollList holeProperties;

		/// <summary>
		/// Host captured at the latest TransferPoint; the hole is inserted into it once the circle
		/// is complete.
		/// </summary>
		private BConstructionalElement insertionObject;

		/// <summary>
		/// Host set through CurrentInsertionObject; it may change between points.
		/// </summary>
		private BConstructionalElement curInsertionObject;

		/// <summary>
		/// The base is set up for two points with radius definition, so the first point is the
		/// centre and the distance to the second is the radius.
		/// </summary>
		public HoleToolCircle(Document doc, BFoil foil, String undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode, HoleType holeType) : 
			base(doc, foil, undoText, cursor, exclusiveMode, 2/* 2 points => radius */, CircleType.RadiusDefinition, false)
		{
			this.restrictToWorkingPlane = false;
 
			this.holeType = holeType;
			switch (holeType)
			{
				case HoleType.Door:
					Tool.EnsureVisibiliy(Application.ActiveView, typeof(BaseCeiling)); // null exception if no active view!
					break;
				case HoleType.Window:
					Tool.EnsureVisibiliy(Application.ActiveView, typeof(BaseWall));   // null exception if no active view!
					break;
			}
			ToolConstraintStack.Push(new HoleToolConstraint(holeType));
 
			// If no base properties are registered for this hole type, a default
			// BaseHoleProperties is added so the list has at least one entry.
			holeProperties = Application.BaseProps.FindBasePropertiesList(typeof (BaseHole), (Int32) holeType);
			if (holeProperties.Count == 0)
			{
				Logging.Log(this, "HoleToolCircle", "No base properties registered!", LoggingType.Warning);
				holeProperties.Add(new BaseHoleProperties(holeType));
			}
			insertionObject = null;
			curInsertionObject = null;
			if (cursor == null)
				CreateDefaultCursor();
		}

		public override BasePropertiesCollList Properties
		{
			get
			{ 
				return holeProperties;
			}
		}
 
		protected override Brivelin.CyCore.Tools.Tool.Result TransferPoint(Vector3 point)
		{
		// The first point is refused, with a message, when no host is set.
		if (this.Count == 0 && curInsertionObject == null)
		{
		System.Windows.Forms.MessageBox.Show(Brivelin.CyCore.Application.MDIWindow, ResourceHelper.GetString("msgHoleWithoutInsertionObject"), ResourceHelper.GetString("strHoleHowCircle"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
		return Brivelin.CyCore.Tools.Tool.Result.Rejected;
		}
  
		// Copied before the base call so that the host checked after completion is the one that
		// was current when this point arrived.
		insertionObject = curInsertionObject;
  
		Tool.Result result = base.TransferPoint (point);
		if (result == Tool.Result.Success)
		{
			if (Object.Equals(insertionObject, null))
			{
				System.Windows.Forms.MessageBox.Show(Brivelin.CyCore.Application.MDIWindow, ResourceHelper.GetString("msgHoleWithoutInsertionObject"), ResourceHelper.GetString("strHoleHowCircle"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				this.Points.Clear();
				this.Count = 0;
				return Brivelin.CyCore.Tools.Tool.Result.Rejected;
			}			
		BaseCeiling baseCeiling = null;
		BaseWall baseWall = null;
		switch (holeType)
		{
			case HoleType.Door:
			{
				baseCeiling = (insertionObject as BaseCeiling);
				break;
			}
			case HoleType.Window:
			{
				baseWall = (insertionObject as BaseWall);
				break;
			}
		}
		// For example, centre (0,0,0) and rim point (0.3,0.4,0) give radius 0.5.
		double radius = this.Points[0].GetDistanceTo(this.Points[1]);
		/* constructing local circle; this ensures plausible initialisation values */
		Circle3 circle = new Circle3(
			this.Points[0], radius,
			HoleToolUtil.RefNormal(holeType, insertionObject, null));
		// A circle that fails the plane-value check drops both points, so the user starts over.
		if (!circle.UserValidation((Brivelin.CyMath.Geo3D.Circle3.UserValidationFlags.CheckPlaneValue), true))
		{
			this.Points.Clear();
			this.Count = 0;
			return Brivelin.CyCore.Tools.Tool.Result.Rejected;
		}
				Plane plane = null;
		// A plane is passed only from a 2D view; other views pass null.
		ViewMan2D viewMan = currentViewMap.ViewMan as ViewMan2D;
		if (viewMan != null)
		{
			plane = viewMan.ViewPlane;
		}
		// The contour is laid out around the centre: for radius 0.5 its origin is (-0.5,-0.5) and
		// a circle of radius 0.5 is added.
		BaseOpeningElementContour shape = new BaseOpeningElementContour();
		shape.Origin.x = -radius;
		shape.Origin.y = -radius;
		shape.AddCircle(radius);
		switch (holeType)
		{
				case HoleType.Door:
				{
					if (baseCeiling != null)
					{
						HoleToolUtil.CreateAndInsertHole(document, foil, undoText, baseCeiling, shape, Points[0], holeProperties, holeType, plane);
					}
					break;
				}
				case HoleType.Window:
				{
					if (baseWall != null)
					{
						HoleToolUtil.CreateAndInsertHole(document, foil, undoText, baseWall, shape, Points[0], holeProperties, holeType, plane);
					}
					break;
				}
				// Any other hole type inserts nothing and returns the base result after clearing
				// the points.
				default:
					this.Points.Clear();
					this.Count = 0;
					return result;
		}
  
		// Even after a hole is inserted, the tool clears its points and returns Rejected, so the
		// next click begins a new circle.
		this.Points.Clear();
		this.Count = 0;
		return Brivelin.CyCore.Tools.Tool.Result.Rejected;
		}
		// Any base result other than Success is returned as Rejected.
		return Brivelin.CyCore.Tools.Tool.Result.Rejected;
	}
  
		public BConstructionalElement CurrentInsertionObject
		{
			set
			{
				curInsertionObject = value; 
			}
			get
			{ 
				return curInsertionObject; 
			}
		}
	}
}
