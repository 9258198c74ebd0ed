/*
 * Carries the settings of the roof edge report for the dialog engine: the roof collection it works
 * on, the two dialog pages that edit it, and copying and cloning. CreateRoofEdgeList passes the
 * roof collection to RoofEdgeListElements and gets back a list of StoryWithRoofElements. On
 * request it shows that list in RoofEdgeListPreviewDlg; a failure is logged and reported as false
 * rather than thrown. CheckRoofElementType adds one edge's length to the matching total of a
 * RoofValues according to the edge's type ID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyVisu;
using Brivelin.CyRoof;
using Brivelin.CyGUI.Base;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct.PartsList;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Collections;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.IxreTia
{
    [Serializable]
    public class RoofEdgeListData : ReportData
    {
        #region Constants
        /// <summary>
        /// Edge type IDs as read from roofEdge.Info.TypeID. Each Contr ID feeds the same total as
        /// its plain counterpart, and both overhang IDs are matched but add nothing.
        /// </summary>
        private const int EavesType = 1;
        private const int RidgeType = 2;
        private const int HalfRidgeType = 3;
        private const int VergeType = 4;
        private const int LeftOverangeType = 5;
        private const int AngleType = 6;
        private const int AngleContrType = 7;
        private const int ValleyType = 8;
        private const int ValleyContrType = 9;
        private const int RightOverangeType = 10;
        private const int HoleType = 11;
        #endregion

        #region Member
        /// <summary>
        /// Source objects of the report, read anew by every CreateRoofEdgeList call.
        /// </summary>
        BaseObjectCollList _roofColl = new BaseObjectCollList();
        #endregion

        #region Constructors
        public RoofEdgeListData()
        {
        }

        public RoofEdgeListData(RoofEdgeListData source) :
            base(source)
        {
            if (source == null)
                throw new BaseArgumentNullException("source", "Trying to initialize a " +
                    "'TimberListData' object using a null reference.");

            _roofColl = source._roofColl;
        }

        /// <summary>
        /// Nothing is read from info here, so after deserialisation _roofColl holds the empty
        /// collection from its field initializer.
        /// </summary>
        protected RoofEdgeListData(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true once the list was built and, with preview set, once the modal preview was
        /// closed. Any exception is logged with its stack trace and returned as false. Without
        /// preview the list is built and then dropped.
        /// </summary>
        public bool CreateRoofEdgeList(bool preview)
        {
            try
            {
                RoofEdgeListElements coll = new RoofEdgeListElements(_roofColl);
                List<StoryWithRoofElements> list = coll.GetRoofEdgeList();

                if(preview)
                {
                    using(RoofEdgeListPreviewDlg dlg = new RoofEdgeListPreviewDlg(list))
                    {
                        dlg.ShowDialog();
                    }
                }

                return true;
            }
            catch(Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Length is the distance from the edge to its P2 end point. Verges always count; every
        /// other listed type counts only when Info.IsActive is set, and IDs outside the switch
        /// change nothing. ray.Tag must hold a CyRoofEdge, since the result of the as-cast is used
        /// directly.
        /// </summary>
        private void CheckRoofElementType(RayXYZ ray, ref RoofValues coll)
        {
            int typeID;
            CyRoofEdge roofEdge = ray.Tag as CyRoofEdge;
            typeID = roofEdge.Info.TypeID;

            double matVal;
            double distance;
            switch(typeID)
            {
                case VergeType:
                    {
                        // Height difference from the edge's start to its P2 end. An edge that
                        // rises by no more than 1e-8 (flat or falling) counts as left verge, and
                        // any higher rise counts as right verge. For example, z 3.0 to P2.z 5.0
                        // gives 2.0, a right verge, while 5.0 to 3.0 gives -2.0, a left verge.
                        matVal = roofEdge.P2.z - roofEdge.z;
                        distance = roofEdge.GetDistanceTo(roofEdge.P2);
                        if(matVal < 0.00000001)
                            coll.vergeLeft += distance;
                        else
                            coll.vergeRight += distance;
                        break;
                    }
                case EavesType:
                    {
                        if(roofEdge.Info.IsActive)
                        {
                            distance = roofEdge.GetDistanceTo(roofEdge.P2);
                            coll.eaves += distance;
                        }
                        break;
                    }
                case RidgeType:
                    {
                        if(roofEdge.Info.IsActive)
                        {
                            distance = roofEdge.GetDistanceTo(roofEdge.P2);
                            coll.ridge += distance;
                        }
                        break;
                    }
                case HalfRidgeType:
                    {
                        if(roofEdge.Info.IsActive)
                        {
                            distance = roofEdge.GetDistanceTo(roofEdge.P2);
                            coll.halfRidge += distance;
                        }
                        break;
                    }
                // Both angle IDs add to the one angle total; the two valley IDs below work the
                // same way.
                case AngleType:
                case AngleContrType:
                    {
                        if(roofEdge.Info.IsActive)
                        {
                            distance = roofEdge.GetDistanceTo(roofEdge.P2);
                            coll.angle += distance;
                        }
                        break;
                    }
                case ValleyType:
                case ValleyContrType:
                    {
                        if(roofEdge.Info.IsActive)
                        {
                            distance = roofEdge.GetDistanceTo(roofEdge.P2);
                            coll.valley += distance;
                        }
                        break;
                    }
                case HoleType:
                    {
                        if(roofEdge.Info.IsActive)
                        {
                            distance = roofEdge.GetDistanceTo(roofEdge.P2);
                            coll.hole += distance;
                        }
                        break;
                    }
                case LeftOverangeType:
                    {
                        break;
                    }
                case RightOverangeType:
                    {
                        break;
                    }
            }
        }
        #endregion

        #region Properties
        public BaseObjectCollList RoofCollection
        {
            get
            {
                return _roofColl;
            }
            set
            {
                _roofColl = value;
            }
        }
        #endregion

        #region Public methods
        /// <summary>clones the values of the instance.</summary>
        /// <param name="destination">The destination.</param>
        public override void CopyValuesTo(CyDialogData destination)
        {
            // A null destination throws, copying onto itself is a no-op, and a destination that is
            // not a RoofEdgeListData is rejected before anything is written.
            if(object.ReferenceEquals(destination, null))
                throw new BaseArgumentNullException("destination");

            if(object.ReferenceEquals(destination, this))
                return;

            RoofEdgeListData data = destination as RoofEdgeListData;
            if(data == null)
                throw new BaseArgumentException("Parameter 'destination' is not of type 'TimberListData'.");

            base.CopyValuesTo(destination);

            data._roofColl = _roofColl;
        }

        /// <summary>method to add own CyDialogPages for .NET UIEngine.</summary>
        /// <param name="args">main pages container</param>
        public override bool AddDialogPages(CyDialogPageArgs args)
        {
            // Two pages are created and placed under ParentPageNode when there is one, otherwise
            // at the top level of PageContainer. The first is the generic ReportDataPage, the
            // second the RoofEdgeListPage with the preview button. Both get this object as their
            // data reference, which is how the preview button later reaches CreateRoofEdgeList.
            if(args == null)
                return false;

            // UIPage: ExportDataPage
            ReportDataPage exportDataPage = new ReportDataPage();
            exportDataPage.TreeImage = ResourceHelper.LoadBitmap("imgExport16.png", 16);
            exportDataPage.ListImage = ResourceHelper.LoadBitmap("imgExport32.png", 32);
            exportDataPage.SetDataReference(this);

            if(args.ParentPageNode != null)
                args.ParentPageNode.PageNodes.Add(exportDataPage);
            else
                args.PageContainer.PageNodes.Add(exportDataPage);

            // UIPage: RoofEdgeListPage
            RoofEdgeListPage page = new RoofEdgeListPage();
            page.TreeImage = ResourceHelper.LoadBitmap("imgPreviewList16.png", 16);
            page.ListImage = ResourceHelper.LoadBitmap("imgPreviewList32.png", 32);
            page.Text = ResourceHelper.GetString("strPreviewList");
            page.SetDataReference(this);

            if(args.ParentPageNode != null)
                args.ParentPageNode.PageNodes.Add(page);
            else
                args.PageContainer.PageNodes.Add(page);

            return true;
        }

        /// <summary>clones the instance.</summary>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the clone gets the base data and this
            // instance's roof collection.
            return new RoofEdgeListData(this);
        }
        #endregion
    }
}
