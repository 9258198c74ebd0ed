/*
 * Measures a polyline or polygon with the points that ToolPolygon collects. Whenever the base
 * reports Done, from a clicked point, a key or Finish, InsertMeasuring replaces the previous
 * measurement with a new polygon BMeasuring. It then clears the points and returns GoOn, so the
 * tool stays active. The measuring properties are looked up once in the constructor, with a new
 * default set when none is registered. Existing measurements are also removed when the document is
 * written and when the tool is deactivated.
 */
using System;
using System.Text;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath;
using Brivelin.CyCore.Tools;
using System.Windows.Forms;
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Measuring
{
    public class MeasuringToolPolygon : ToolPolygon
    {
        private readonly MeasuringProperties measuringProperties;
        private readonly MeasuringType measuringType;

        public MeasuringToolPolygon(Document doc, BFoil foil)
            : base(doc, foil, ResourceHelper.GetString("strMeasuring"), new CursorMeasuringPolygon(null), ExclusiveMode.Exclusive, PolyType.Open)
        {
            this.restrictToWorkingPlane = false;
            // Looked up once here, so later changes to the registered properties do not reach this
            // tool instance.
            this.measuringProperties = Application.BaseProps.FindBaseProperties(typeof(BMeasuring), 0) as MeasuringProperties;
            if (this.measuringProperties == null) this.measuringProperties = new MeasuringProperties();
            // Unsubscribed in OnDeactivate.
            Application.DocManager.DocumentWriting += this.Application_DocManager_DocumentWriting;
            this.measuringType = MeasuringType.Polygon;
        }

        private void Application_DocManager_DocumentWriting(DocumentCancelEventArgs e)
        {
            Measuring.RemoveExistingMeasuring(document, this.startViewMap, foil);
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            Tool.Result r = base.TransferPoint(point);
            // The base returns Done when a clicked point equals the first point.
            if (r == Tool.Result.Done)
            {
                this.InsertMeasuring();
                return Tool.Result.GoOn;
            }
            return r;
        }

        public override void OnDeactivate(Tool.Result result)
        {
            Application.DocManager.DocumentWriting -= this.Application_DocManager_DocumentWriting;
            Measuring.RemoveExistingMeasuring(document, this.startViewMap, foil);
            base.OnDeactivate(result);
        }

        public override Tool.Result Finish(bool aborted)
        {
            // The old measurement is removed before the base runs, so an aborted Finish leaves
            // none behind.
            Measuring.RemoveExistingMeasuring(document, startViewMap, foil);

            Tool.Result r = base.Finish(aborted);
            if (r == Tool.Result.Done)
            {
                this.InsertMeasuring();
                r = Tool.Result.GoOn;
            }
            // The preview is cleared from every view whatever the result.
            this.UpdateAllViews(ViewUpdateReason.ClearCursor);

            return r;
        }

        private void InsertMeasuring()
        {
            Measuring.RemoveExistingMeasuring(this.document, this.startViewMap, this.foil);
            // A measurement is inserted only when the current view is 2D; the points are cleared
            // in either case.
            if (this.currentViewMap is ViewMap2D)
            {
                // When the last point repeats the first, as after clicking back onto the start,
                // the stored polygon is closed, so an area is measured.
                if (this.Poly.Points[0].Equals(this.Poly.Points[this.Poly.PointCount - 1])) this.Poly.Closed = true;
                BMeasuring b = new BMeasuring(this.document, true, this.Poly, this.measuringType, this.measuringProperties);
                // The measurement is inserted with Document.UndoMode.None, so it does not enter the undo
                // history.
                document.InsertExclusively(b, this.startViewMap, Document.UndoMode.None);
            }
            this.Poly.Points.Clear();
        }

        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Tool.Result r = base.OnKeyDown(sender, e, viewMap);
            // A Done from the base key handling becomes an inserted measurement and GoOn, so the
            // tool keeps running.
            if (r == Tool.Result.Done)
            {
                this.InsertMeasuring();
                r = Tool.Result.GoOn;
            }
            return r;
        }

        public override Result OnMouseDown(object sender, MouseEventArgs e, IViewMapGeo viewMap)
        {
            // On the first click, the active view map becomes the start view and is used in place
            // of the map passed in.
            if (this.Count == 0)
            {
                IViewMap vm = Brivelin.CyCore.Application.ActiveViewMap;
                this.startViewMap = vm;
                return base.OnMouseDown(sender, e, vm as IViewMapGeo);
            }
            return base.OnMouseDown(sender, e, viewMap);
        }

    }
}
