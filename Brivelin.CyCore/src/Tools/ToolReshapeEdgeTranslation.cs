/*
 * Moves one edge, or every edge, of a hooked polygon parallel to itself, and supplies the numeric
 * option panels used while doing so. The tool first constrains the pointer to the polygon so the
 * user can pick an edge. That click builds the edge line, a constraint perpendicular to the edge,
 * a reshape cursor and an options panel. Mouse moves then feed the live Distance, plus
 * DistanceInPlane when a reshape plane exists, into the panel. The second click, or a panel
 * button, calls EdgeTranslation, which offsets the polygon in its own plane, validates it and
 * hands the old and new polygon to the document.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Controls;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Settings;

namespace Brivelin.CyCore.Tools
{
	/// <summary>
	/// Option panel with one distance field; its button applies the typed value through the parent
	/// tool, measured in the polygon plane.
	/// </summary>
	public class ToolReshapeDistanceOptionsControl : ToolOptionsControl
	{	
		private Brivelin.CyGUI.Controls.NumericEditor numDistance;

		private System.Windows.Forms.Label lblDistance;
		private System.Windows.Forms.Button btnDistance;

		public ToolReshapeDistanceOptionsControl() : this (null) {}

		public ToolReshapeDistanceOptionsControl (ToolReshapeEdgeTranslation parentTool) : base (parentTool)
		{
			InitializeComponent();

			// The field starts at the tool's current distance, which is 0 until an edge has been
			// picked.
			this.numDistance.Value = ParentToolReshapeEdgeTranslation.Distance;
		}

		private ToolReshapeEdgeTranslation ParentToolReshapeEdgeTranslation
		{
			get { return ParentTool as ToolReshapeEdgeTranslation; }
		}

		public double CurrentDistance
		{
			set { this.numDistance.Value = value; }
		}

		#region Events

		private void btnDistance_Click (object sender, System.EventArgs e)
		{
			EdgeTranslation (this.numDistance.Value, false);
		}

		/// <summary>
		/// The status is Done when the translation succeeds and Abort otherwise. Either way the
		/// tool is popped from the stack when a stack exists, which ends it.
		/// </summary>
		private void EdgeTranslation (double distance, bool inPlane)
		{
			ToolReshapeEdgeTranslation parentTool = ParentToolReshapeEdgeTranslation;

			if (parentTool != null)
			{
				Tool.Result status = Tool.Result.Abort;
	
				if (parentTool.EdgeTranslation (distance, inPlane))
					status = Tool.Result.Done;

				ToolStack toolStack = ParentTool.Document.ToolStack;

				if (toolStack != null && status != Tool.Result.GoOn && status != Tool.Result.DoneAndRepeat)
					toolStack.Pop (status);
			}
		}
		#endregion

		#region Windows Form-Designer generated code

		/// <summary>
		/// The distance editor takes decimal values down to -100, so the edge can be moved to
		/// either side.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (ToolReshapeDistanceOptionsControl));
			this.numDistance = new Brivelin.CyGUI.Controls.NumericEditor();
			this.btnDistance = new System.Windows.Forms.Button();
			this.lblDistance = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize) (this.numDistance)).BeginInit();
			this.SuspendLayout();
			// 
			// numDistance
			// 
			this.numDistance.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources (this.numDistance, "numDistance");
			this.numDistance.MinValue = - 100;
			this.numDistance.Name = "numDistance";
			this.numDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.FloatDec;
			// 
			// btnDistance
			// 
			resources.ApplyResources (this.btnDistance, "btnDistance");
			this.btnDistance.Name = "btnDistance";
			this.btnDistance.Click += new System.EventHandler (this.btnDistance_Click);
			// 
			// lblDistance
			// 
			resources.ApplyResources (this.lblDistance, "lblDistance");
			this.lblDistance.Name = "lblDistance";
			// 
			// ToolReshapeDistanceOptionsControl
			// 
			this.Controls.Add (this.lblDistance);
			this.Controls.Add (this.btnDistance);
			this.Controls.Add (this.numDistance);
			this.Name = "ToolReshapeDistanceOptionsControl";
			resources.ApplyResources (this, "$this");
			((System.ComponentModel.ISupportInitialize) (this.numDistance)).EndInit();
			this.ResumeLayout (false);
			this.PerformLayout();
		}
		#endregion
	}


	/// <summary>
	/// Same as the panel above, plus a second field and button whose value is applied as an
	/// in-plane distance (inPlane true).
	/// </summary>
	public class ToolReshapeDistanceInPlaneOptionsControl : ToolOptionsControl
	{	
		private Brivelin.CyGUI.Controls.NumericEditor numDistance;
		private Brivelin.CyGUI.Controls.NumericEditor numDistanceInPlane;
		private System.Windows.Forms.Label lblDistance;
		private System.Windows.Forms.Label lblDistanceInPlane;
		private System.Windows.Forms.Button btnDistanceInPlane;
		private System.Windows.Forms.Button btnDistance;

		public ToolReshapeDistanceInPlaneOptionsControl() : this (null) {}

		public ToolReshapeDistanceInPlaneOptionsControl (ToolReshapeEdgeTranslation parentTool) : base (parentTool)
		{
			InitializeComponent();

			this.numDistance.Value = ParentToolReshapeEdgeTranslation.Distance;
			this.numDistanceInPlane.Value = ParentToolReshapeEdgeTranslation.DistanceInPlane;
		}

		private ToolReshapeEdgeTranslation ParentToolReshapeEdgeTranslation
		{
			get { return ParentTool as ToolReshapeEdgeTranslation; }
		}

		public double CurrentDistance
		{
			set { this.numDistance.Value = value; }
		}

		public double CurrentDistanceInPlane
		{
			set { this.numDistanceInPlane.Value = value; }
		}

		#region Events

		private void btnDistance_Click (object sender, System.EventArgs e)
		{
			EdgeTranslation (this.numDistance.Value, false);
		}

		private void btnDistanceInPlane_Click (object sender, System.EventArgs e)
		{
			EdgeTranslation (this.numDistanceInPlane.Value, true);
		}

		private void EdgeTranslation (double distance, bool inPlane)
		{
			ToolReshapeEdgeTranslation parentTool = ParentToolReshapeEdgeTranslation;

			if (parentTool != null)
			{
				Tool.Result status = Tool.Result.Abort;
	
				if (parentTool.EdgeTranslation (distance, inPlane))
					status = Tool.Result.Done;

				ToolStack toolStack = ParentTool.Document.ToolStack;

				if (toolStack != null && status != Tool.Result.GoOn && status != Tool.Result.DoneAndRepeat)
					toolStack.Pop (status);
			}
		}
		#endregion

		#region Windows Form-Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (ToolReshapeDistanceInPlaneOptionsControl));
			this.numDistance = new Brivelin.CyGUI.Controls.NumericEditor();
			this.btnDistance = new System.Windows.Forms.Button();
			this.numDistanceInPlane = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblDistance = new System.Windows.Forms.Label();
			this.lblDistanceInPlane = new System.Windows.Forms.Label();
			this.btnDistanceInPlane = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize) (this.numDistance)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.numDistanceInPlane)).BeginInit();
			this.SuspendLayout();
			// 
			// numDistance
			// 
			this.numDistance.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources (this.numDistance, "numDistance");
			this.numDistance.MinValue = - 100;
			this.numDistance.Name = "numDistance";
			this.numDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.FloatDec;
			// 
			// btnDistance
			// 
			resources.ApplyResources (this.btnDistance, "btnDistance");
			this.btnDistance.Name = "btnDistance";
			this.btnDistance.Click += new System.EventHandler (this.btnDistance_Click);
			// 
			// numDistanceInPlane
			// 
			this.numDistanceInPlane.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources (this.numDistanceInPlane, "numDistanceInPlane");
			this.numDistanceInPlane.MinValue = - 100;
			this.numDistanceInPlane.Name = "numDistanceInPlane";
			this.numDistanceInPlane.ValueType = Brivelin.CyGUI.Controls.NumericValueType.FloatDec;
			// 
			// lblDistance
			// 
			resources.ApplyResources (this.lblDistance, "lblDistance");
			this.lblDistance.Name = "lblDistance";
			// 
			// lblDistanceInPlane
			// 
			resources.ApplyResources (this.lblDistanceInPlane, "lblDistanceInPlane");
			this.lblDistanceInPlane.Name = "lblDistanceInPlane";
			// 
			// btnDistanceInPlane
			// 
			resources.ApplyResources (this.btnDistanceInPlane, "btnDistanceInPlane");
			this.btnDistanceInPlane.Name = "btnDistanceInPlane";
			this.btnDistanceInPlane.Click += new System.EventHandler (this.btnDistanceInPlane_Click);
			// 
			// ToolReshapeDistanceInPlaneOptionsControl
			// 
			this.Controls.Add (this.btnDistanceInPlane);
			this.Controls.Add (this.lblDistanceInPlane);
			this.Controls.Add (this.lblDistance);
			this.Controls.Add (this.numDistanceInPlane);
			this.Controls.Add (this.btnDistance);
			this.Controls.Add (this.numDistance);
			this.Name = "ToolReshapeDistanceInPlaneOptionsControl";
			resources.ApplyResources (this, "$this");
			((System.ComponentModel.ISupportInitialize) (this.numDistance)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.numDistanceInPlane)).EndInit();
			this.ResumeLayout (false);
			this.PerformLayout();
		}
		#endregion
	}

   public class ToolReshapeEdgeTranslation : Tool
   {
      #region Fields

      /// <summary>
      /// Hook data passed in: the view, the base object that gets reshaped, and its geometry.
      /// </summary>
      private readonly ViewMap2D.HookInformation hookedObject;
      private readonly Poly3 poly;
      private readonly bool moveAllEdges;

      /// <summary>
      /// Index of the picked edge, -1 until the first click. Edge i runs from point i to point i+1,
      /// and the last edge wraps back to point 0.
      /// </summary>
      private int selectedEdgeIndex = -1;
      /// <summary>
      /// Stays null until an edge is picked; TransferPoint uses this null state to tell the first
      /// click from the second.
      /// </summary>
      private Line3 triggeredEdgeLine;
      /// <summary>
      /// Plane of the polygon, used to measure signed distances to the edge; it stays null when the
      /// geometry is not a Poly3.
      /// </summary>
      private readonly Plane polyPlane;
      /// <summary>
      /// Set only for an IReshapeable base object that is modifiable by CompatiblePlane, and only
      /// when the 2D view plane's normal is near +Z; when set, the in-plane panel is used.
      /// </summary>
      private readonly Plane reshapePlane;

      #endregion

      #region Construction

      public ToolReshapeEdgeTranslation (Document doc, BFoil foil, bool moveAllEdges, ViewMap2D.HookInformation hookInformation, string undoText) 
         : base (doc, foil, undoText, null, ExclusiveMode.Exclusive)
      {
         if (hookInformation == null)
            throw new BaseArgumentNullException ("hookInformation");

         this.hookedObject = hookInformation;
         this.moveAllEdges = moveAllEdges;

         // Points may leave the working plane but must stay in the view of the first click, and
         // snapping stays off until an edge is picked.
         restrictToWorkingPlane = false;
         restrictToStartViewMap = true;
         suppressSnapping = true;

         this.poly = hookInformation.geometry as Poly3;
            
         if (this.poly != null)
         {
            // A copy of the polygon is pushed as a constraint so the first click lands on one of
            // its edges; TransferPoint pops it to read the edge index.
            ToolConstraintStack.Push (new ToolConstraintPoly (new Poly3 (this.poly)));
            this.polyPlane = this.poly.GetPolygonPlane();
         }

         IReshapeable baseObj = hookInformation.baseObject as IReshapeable;
            
         if (baseObj != null && baseObj.IsModifiableBy (ReshapeModifications.CompatiblePlane))
         {
            if (hookInformation.viewMap.ViewMan2D.ViewPlane.Normal.NearEqual (Vector3.unitZ))
               this.reshapePlane = baseObj.ReshapePlane;
         }
      }

      #endregion

      #region Properties

      public double Distance
      {
         get
         {
            // Signed distance from the picked edge to the cursor, measured with the polygon plane;
            // it is 0 before an edge is picked.
            if (polyPlane != null && triggeredEdgeLine != null)
               return triggeredEdgeLine.GetDistanceTo (currentPoint, polyPlane);

            return 0;
         }
      }

      public double DistanceInPlane
      {
         get
         {
            double distance = Distance;
            
            if (reshapePlane == null || triggeredEdgeLine == null)
               return distance;

            // The foot point on the edge and the cursor are both set to the reshape plane's height
            // at their x and y. Their distance then takes the sign of Distance; for example,
            // Distance -2 with a plane distance of 2.5 gives -2.5. Without a reshape plane or an
            // edge, the result equals Distance.
            Vector3 perPt = triggeredEdgeLine.PerpendicularPoint (currentPoint);
            
            perPt.z = reshapePlane.GetZHeightAt (perPt.x, perPt.y);

            Vector3 flatCurrentPt = new Vector3 (currentPoint);
            flatCurrentPt.z = reshapePlane.GetZHeightAt (currentPoint.x, currentPoint.y);
            double distInPlane = flatCurrentPt.GetDistanceTo (perPt);
               
            if ((distance < 0 && distInPlane > 0) || (distance > 0 && distInPlane < 0))
               distInPlane *= -1;
                  
            return distInPlane;
         }
      }

      #endregion

      protected override Result TransferPoint (Vector3 point)
      {
         base.TransferPoint (point);

         if (poly == null || polyPlane == null)
            return Result.Abort;

         if (triggeredEdgeLine == null)
         {
            // First click: the picked edge is read from the popped polygon constraint. Another
            // constraint type or a negative index aborts.
            ToolConstraintPoly topCon = ToolConstraintStack.Pop() as ToolConstraintPoly;
                  
            if (topCon != null && (selectedEdgeIndex = topCon.LineIndex) >= 0)
            {
               suppressSnapping = false;

               triggeredEdgeLine = new Line3();

               // Example: with four points, edge index 3 joins point 3 back to point 0, while
               // index 1 joins points 1 and 2.
               if (selectedEdgeIndex == poly.PointCount - 1)
               {
                  triggeredEdgeLine.p1.CopyValuesFrom (poly.Points [selectedEdgeIndex]);
                  triggeredEdgeLine.p2.CopyValuesFrom (poly.Points [0]);
               }
               else
               {
                  triggeredEdgeLine.p1.CopyValuesFrom (poly.Points [selectedEdgeIndex]);
                  triggeredEdgeLine.p2.CopyValuesFrom (poly.Points [selectedEdgeIndex + 1]);
               }

               Vector3 edgeDir = triggeredEdgeLine.GetDirection (true);

               // The constraint line has to be rotate 90 in order to reshape the poly in correct plane 
               // (e.g. reverse profile plane of lower surface of an airfoil).
               Vector3 cRotDirection = edgeDir.CrossProduct (polyPlane.Normal);
               cRotDirection.Normalize();
               // The new constraint runs through the edge midpoint along the unit in-plane normal,
               // so the second point can only move perpendicular to the edge.
               Vector3 start = triggeredEdgeLine.CreateCollinearPointEx (0.5);
               Line3 cRotEdge = new Line3 (start + cRotDirection, start + cRotDirection.Inverted());
                     
               ToolConstraintLine edgeConstraint = new ToolConstraintLine (cRotEdge, true);
               ToolConstraintStack.Push (edgeConstraint);

               IGeo3D baseGeo;

               // The cursor previews either the single edge or, when all edges move, a copy of the
               // whole polygon.
               if (moveAllEdges == false)
                  baseGeo = triggeredEdgeLine;
               else
                  baseGeo = new Poly3 (poly);

               ViewMap2D vm = startViewMap as ViewMap2D;        // restrictToStartViewMap is true, so this must be valid
               ViewMap2D.HookInformation hookedObject = new ViewMap2D.HookInformation (vm, this.hookedObject.baseObject, baseGeo);
               CursorReshapeObject cursor = new CursorReshapeObject (this, hookedObject, triggeredEdgeLine);
               this.cursor = cursor;

               if (reshapePlane != null)
                  optionsControl = new ToolReshapeDistanceInPlaneOptionsControl (this);
               else
                  optionsControl = new ToolReshapeDistanceOptionsControl (this);

               // GoOn waits for the second point, which fixes the distance.
               return Result.GoOn;
            }

            return Result.Abort;
         }

         // Second click: the cursor's distance is applied as a plane distance, not an in-plane
         // one, and a failed translation aborts.
         if (selectedEdgeIndex >= 0 && selectedEdgeIndex < poly.PointCount)
         {
            if (EdgeTranslation (triggeredEdgeLine.GetDistanceTo (currentPoint, polyPlane), false))
               return Result.Done;
         }

         return Result.Abort;
      }

      public override void SetStatusbarText()
      {
         if (triggeredEdgeLine == null)
            Application.StatusbarText = ResourceHelper.GetString ("strStatusReshapeDefineEdge");
         else
            Application.StatusbarText = ResourceHelper.GetString ("strStatusReshapeDefinePos");
      }

      #region Overrides and implementation

      public override Result OnMouseMove (object sender, MouseEventArgs e, IViewMapGeo viewMap)
      {
         Result status = base.OnMouseMove (sender, e, viewMap);

         // After base handling, the open panel's fields are refreshed so they show the distance at
         // the cursor.
         ToolReshapeDistanceInPlaneOptionsControl inPlaneCtrl = optionsControl as ToolReshapeDistanceInPlaneOptionsControl;
         if (inPlaneCtrl != null)
         {
            inPlaneCtrl.CurrentDistance = Distance;
            inPlaneCtrl.CurrentDistanceInPlane = DistanceInPlane;
         }
         ToolReshapeDistanceOptionsControl optionsCtrl = optionsControl as ToolReshapeDistanceOptionsControl;
         if (optionsCtrl != null)
         {
            optionsCtrl.CurrentDistance = Distance;
         }

         return status;
      }

      /// <summary>
      /// Returns true only when the moved polygon passes validation and has been passed to the
      /// document for reshaping; otherwise nothing changes.
      /// </summary>
      public bool EdgeTranslation (double distance, bool inPlane)
      {
         // Reversing the direction of a moved line on top view plane.

         if (currentViewMap.ViewMan is ViewManTopView && polyPlane.Normal.NearEqual (Vector3.negativeUnitZ))
            distance *= -1;

         // In-plane mode converts the passed in-plane value to the polygon plane using the ratio
         // of Distance to DistanceInPlane at the current point.
         if (inPlane && reshapePlane != null)
         {
            double distInPlane = DistanceInPlane;

            // Example: Distance 2 and DistanceInPlane 2.5 at the cursor scale a typed 5 down to 4
            // in the polygon plane. A zero in-plane distance leaves the value as typed.
            if (distInPlane != 0)
               distance *= Distance / distInPlane;
         }

         Plane pPlane = poly.GetPolygonPlane();
         // The polygon is mapped into the xy plane so the 2D offset can work on it, and it is
         // mapped back with the inverse matrix afterwards.
         Matrix4 m2xy = pPlane.CreateInverseMatrix();
         Poly3 polyRot = new Poly3 (poly);
         polyRot.Transform (m2xy);
         Poly2 poly2D = new Poly2 (polyRot);

         if (moveAllEdges)
            poly2D.MoveEdgesParallel (-distance);
         else
            poly2D.MoveEdgeParallel (selectedEdgeIndex, -distance);

         Poly3 poly3D = new Poly3 (poly2D);
         Matrix4 xy2m = m2xy.Inverse();
         poly3D.Transform (xy2m);

         // A moved polygon that fails validation is dropped, and the object is left untouched.
         if (poly3D.UserValidation (Poly3.UserValidationFlags.All, false))
         {
            // The event data carries the original polygon and its moved copy.
            BaseObjectEventDataReshaped data = new BaseObjectEventDataReshaped (poly, poly3D);
            document.ReshapeObject (hookedObject.baseObject, data, true);
               
            return true;
         }

         return false;
      }
      #endregion
   }
}
