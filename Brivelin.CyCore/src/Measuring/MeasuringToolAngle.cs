/*
 * Measures an angle from three clicked points: the vertex, a point on the first leg and a point on
 * the second leg. When the third point arrives, it stretches the first leg to the second leg's
 * length and stores end, vertex and third point as an angle BMeasuring. It then clears its points,
 * so the next click starts a new angle. The previous measurement is removed first unless the
 * measuring properties are permanent. It is also removed when the document is written and when the
 * tool is deactivated, which also unhooks the DocumentWriting handler.
 */
using System.Text;
using System.Windows.Forms;
using U = Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Measuring
{
    public class MeasuringToolAngle : ToolAngle, IRefPointTool
    {
        public MeasuringToolAngle(Document doc, BFoil foil)
            : base(doc, foil, ResourceHelper.GetString("strMeasuring"), new CursorAngle(null), 3)
        {
            this.restrictToWorkingPlane = false;
            // Unsubscribed in OnDeactivate; the handler removes the measurement before a write.
            Application.DocManager.DocumentWriting += this.Application_DocManager_DocumentWriting;
        }

        private void Application_DocManager_DocumentWriting(DocumentCancelEventArgs e)
        {
            Measuring.RemoveExistingMeasuring(document, this.startViewMap, foil);
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            Tool.Result r = base.TransferPoint(point);
            // Points[0] is the vertex, and Points[1] and Points[2] are the leg points.
            if (this.Points.Count == 3)
            {
                MeasuringProperties props = Application.BaseProps.FindBaseProperties(typeof(BMeasuring), 0) as MeasuringProperties;
                // A default property set is used when none is registered for BMeasuring.
                if (props == null) props = new MeasuringProperties();

                Line3 line1 = new Line3(Points[0], Points[1]);
                Line3 line2 = new Line3(Points[0], Points[2]);
                // Legs of 2 and 5 extend the first leg by 3, so both arms of the stored angle are
                // 5 long.
                line1.Extend(0, line2.Length - line1.Length);
                Poly3 poly = new Poly3();
                poly.Points.Add(line1.p2);
                poly.Points.Add(Points[0]);
                poly.Points.Add(Points[2]);

                if (!props.Permanent) Measuring.RemoveExistingMeasuring(document, this.startViewMap, this.foil);

                BMeasuring b = new BMeasuring(document, true, poly, MeasuringType.Angle, props);
                document.InsertExclusively(b, this.startViewMap, Document.UndoMode.None);
                // Resetting Count and the points and returning GoOn keeps the tool active for the
                // next angle.
                Count = 0;
                this.Points.Clear();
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

        public override Tool.Result OnMouseDown(object sender, MouseEventArgs e, IViewMapGeo viewMap)
        {
            // On the first click, the application's active view map becomes the start view and
            // replaces the map passed in, so later removal and insertion use it.
            if (this.Count == 0)
            {
                IViewMap vm = Brivelin.CyCore.Application.ActiveViewMap;
                this.startViewMap = vm;
                return base.OnMouseDown(sender, e, vm as IViewMapGeo);
            }
            return base.OnMouseDown(sender, e, viewMap);
        }

        #region IRefPointTool Members

        public Vector3 RefPoint
        {
            // The vertex, or null before the first click.
            get { return Points.Count > 0 ? Points[0] : null; }
        }

        #endregion

    }
}
