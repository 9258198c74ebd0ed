using System;

using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;


using System.Collections.Generic;


namespace Brivelin.CyCore.Tools
{
	/**
		* The ToolChoosePoly class enables the user to choose a polygon on the scene
		* for further processing. It support both choosing a 2D curve or a 3D object
		* face.
		* 
		* The result is set to a 2D or 3D polygon referencing the actual data.
		*/
	public class ToolChoosePoly : ToolOnePoint, IChooseObjectTool
	{
		#region Private members

		protected BaseObject currentObject;
		/// <summary>
		/// Cached 2D outline of the current object for each view map. An entry may be null for
		/// views without a 2D outline. The cache is cleared when the current object changes.
		/// </summary>
		private readonly IDictionary<IViewMapGeo, Poly3> viewMapPolys = new Dictionary<IViewMapGeo, Poly3>();
		private Poly3 chosenPoly;
		private readonly bool only2D;
		protected ObjectDetectionArgs detectionArgs;
		#endregion
		
		#region Con/Destructors
		/**
		 * Initializes a new instance of the ToolChoosePoly class.
		 * 
		 * The constructor uses a filter to choose a 2D curve, a 3D polygon or both.
		 * 
		 * @param doc Owning document.
		 * @param foil Owner of the tool.
		 * @param only2D Only 2D curves can be chosen.
		 * @param undoText Undo text.
		 */
		public ToolChoosePoly(Document doc, BFoil foil, bool only2D, string undoText)
			: base(doc, foil, undoText, null, Tool.ExclusiveMode.Nestable)
		{
			// Polygons can be picked on any plane, not only on the working plane.
			this.restrictToWorkingPlane = false;
			this.only2D = only2D;
			this.chosenPoly = null;
			this.currentObject = null;
			this.cursor = new CursorChoosePoly(this);
			
			this.detectionArgs = new ObjectDetectionArgs();
			// The detection skips the cursor's own 3D node, so the cursor never hits itself.
			this.detectionArgs.IgnoreNode = ((CursorChoosePoly)this.cursor).Cursor3D;
			this.detectionArgs.ActiveFoil = this.foil;

			this.ToolConstraintStack.Push(new ToolConstraintChooseObject());
		}
		#endregion

		/**
		 * \brief Gets the detection args.
		 * 
		 * \returns The detection args.
		 */
		public ObjectDetectionArgs DetectionArgs
		{
			get { return this.detectionArgs; }
		}

		/**
		 * \brief Gets or sets the current object.
		 * 
		 * \returns The current object.
		 */
		public BaseObject CurrentObject
		{
			get { return this.currentObject; }
			set 
			{
				// The cache is cleared only for a new object, so setting the same object again
				// keeps the computed outlines.
				if (!ReferenceEquals(this.currentObject, value))
				{
					this.currentObject = value;
					this.viewMapPolys.Clear();
				}
			}
		}

		/**
		 * \brief Modifies the cursor on replace.
		 * 
		 * \param viewMap The view map.
		 */
		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			// Each outline is computed once per view map until the current object changes.
			if (!this.viewMapPolys.ContainsKey(viewMap))
			{
				this.CalcPoly(viewMap);
			}
		}

		#region Is IStatusbarTextProvider
		/**
		 * \brief Sets the statusbar text.
		 */
		public override void SetStatusbarText()
		{
			if (this.only2D)
			{
				Application.StatusbarText = ResourceHelper.GetString("strStatusToolChoosePoly2D");
			}
			else
			{
				Application.StatusbarText = ResourceHelper.GetString("strStatusToolChoosePoly");
			}
		}
		#endregion

		#region Point interpretation
		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			SnapInfo snapInfo = this.SnapInfo;
			// A 3D face under the snap takes precedence over a 2D outline. The first snap entry
			// with a valid triangle wins.
			if (!this.only2D && snapInfo != null && snapInfo.Count > 0)
			//get current snap
			{
				for (int i=0; i<snapInfo.Count; i++)
				{
					if ((snapInfo[i].SnapObject3D != null) && (snapInfo[i].SnapObject3DTriangleID >= 0))
					{
						// use triangle to generate chosen poly
						Triangle3List chosenTriangles = snapInfo[i].GetSnapTriangles3D();
						if (chosenTriangles != null)
						{
							this.chosenPoly = chosenTriangles.CreatePolygon(snapInfo[i].SnapPlane);
						
							// adjust format of poly
							if (this.chosenPoly != null)
							{
								// The snap plane is kept in Tag so that later processing knows the
								// plane of the polygon.
								this.chosenPoly.Tag = snapInfo[i].SnapPlane;
								this.ResultingObject = this.chosenPoly;
								return Result.Object;
							}
						}
					}
				}			
			}
			
			// Fallback in a 2D view: the outline of the object under the cursor, tagged with the
			// view plane.
			ViewMap2D viewMap = this.currentViewMap as ViewMap2D;
			if (viewMap != null && this.currentObject != null)
			{
				Poly2 p = this.currentObject.GetPoly2D(viewMap.ViewMan2D);
				if (p != null)
				{
					this.chosenPoly = viewMap.Ve(p);
					this.chosenPoly.Tag = viewMap.ViewMan2D.ViewPlane;
					this.ResultingObject = this.chosenPoly;
					return Result.Object;
				}
			}

			// Nothing is chosen, so the tool keeps waiting for another point.
			return Result.GoOn;
		}
		#endregion
		
		/**
		 * \brief Gets the view map polys.
		 * 
		 * \returns The view map polys.
		 */
		public IDictionary<IViewMapGeo, Poly3> ViewMapPolys
		{
			get { return this.viewMapPolys; }
		}

		/**
		 * \brief Gets a value indicating whether this object only 2 d.
		 * 
		 * \returns true if this object only 2 d, false if not.
		 */
		public bool Only2D
		{
			get { return this.only2D; }
		}

		/**
		 * \brief Gets the chosen poly.
		 * 
		 * \returns The chosen poly.
		 */
		public Poly3 ChosenPoly
		{
			get { return this.chosenPoly; }
		}

		/**
		 * \brief Calculates the poly.
		 * 
		 * \param viewMap The view map.
		 */
		private void CalcPoly(IViewMapGeo viewMap)
		{
			ViewMap2D viewMap2D = viewMap as ViewMap2D;
			ViewMan2D viewMan2D = viewMap.ViewMan as ViewMan2D;
			
			// A view that is not 2D caches null. A 2D view whose object yields no outline stores
			// no entry, so it is computed again on the next call.
			if ((currentObject != null) && (viewMap2D != null) && (viewMan2D != null))
			{
				Poly2 polyl = this.currentObject.GetPoly2D(viewMan2D);
				if (polyl != null)
				{
					viewMapPolys.Add(viewMap, viewMap2D.Ve(polyl));
					return;
				}
			}
			else
			{	
				viewMapPolys.Add(viewMap, null);
				return;
			}
		}
	}
}
