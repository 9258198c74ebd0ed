/*
 * Builds a timber parts table for one roof and writes it with a ReportWriter. The constructor does
 * all preparation in a fixed order: GetTimberNcTree gathers the roof's NC timber nodes into a new
 * tree. CreateExportList turns that tree into parts and fills a fresh DataTable on the writer, and
 * ResortWoodenValues replaces that table with a copy sorted by label. Run only calls Write on the
 * writer, so it relies on the constructor having set ExportTable.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyVisu;
using Brivelin.CyAEC;
using Brivelin.CyGUI.Base;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.PartsList;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyNcStruct.Solids;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MelvaTix.IxreTia
{
    public partial class WoodenPartExportHandler
    {
        #region Members
        ReportWriter    _reportWriter;
        #endregion

        #region Constructors
        public WoodenPartExportHandler(ReportWriter writer, BaseRoofShape roof)
        {
            _reportWriter = writer;
            CreateExportList(roof);

            ResortWoodenValues(roof.Document);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Collects the children of roof returned by FindChildren(null, true); only
        /// AECNcNodeElement children contribute. Each inserts its Bough under the new tree's root
        /// and tags the inserted node with its material's name as the "Material" attribute; other
        /// children are skipped.
        /// </summary>
        private NcTree GetTimberNcTree(BaseRoofShape roof)
        {
            NcTree timberTree = new NcTree();

            BaseObjectCollList timberNodes = roof.FindChildren(null, true);
            BaseObject baseObj;
            AECNcNodeElement aecTimberNode;
            NcNode timber;
            foreach (IBaseObject ibo in timberNodes)
            {
                baseObj = (BaseObject)ibo;
                aecTimberNode = baseObj as AECNcNodeElement;

                if(aecTimberNode != null)
                {
                    timber = timberTree.Root.InsertBough(aecTimberNode.Bough);
                    timber.Attributes.SetValue("Material", aecTimberNode.Material.Name, false);
                }
            }

            return timberTree;
        }

        private void CreateExportList(BaseRoofShape roof)
        {
             try
             {
                NcTree timberTree = GetTimberNcTree(roof);
                SolidObjCollection timberSolidObjColl = timberTree.CreateSolids(null);

                // When CreateSolids returns null the method returns before touching the writer, so
                // ExportTable keeps whatever it held before.
                if (timberSolidObjColl == null)
                    return;

                TimberList timberList     = new TimberList(timberTree);
                TimberPartCollection timberPartList = timberList.Create();

                new WoodenPartListData();

                // A new table is installed once solids exist. If Create returned null the table
                // stays without columns, and ResortWoodenValues then leaves it as is.
                _reportWriter.ExportTable = new DataTable();
                DataTable dataTable = _reportWriter.ExportTable;
                if (timberPartList != null)
                {
                    DataColumn rowPos = new DataColumn(ResourceHelper.GetString("strPosition"), typeof(System.Int32));
                    DataColumn rowLabel = new DataColumn(ResourceHelper.GetString("strLabel"), typeof(System.String));
                    DataColumn rowCount = new DataColumn(ResourceHelper.GetString("strNumber"), typeof(System.Int32));
                    DataColumn rowWidth = new DataColumn(ResourceHelper.GetString("strWidth"), typeof(System.Double));
                    DataColumn rowThickness = new DataColumn(ResourceHelper.GetString("strDepth"), typeof(System.Double));
                    DataColumn rowLength = new DataColumn(ResourceHelper.GetString("strLength"), typeof(System.Double));
                    DataColumn rowTotalLength = new DataColumn(ResourceHelper.GetString("strLengthOverall"), typeof(System.Double));
                    DataColumn rowSurface = new DataColumn(ResourceHelper.GetString("strSurfaceOverall"), typeof(System.Double));
                    DataColumn rowVolume = new DataColumn(ResourceHelper.GetString("strVolumeOverall"), typeof(System.Double));

                    dataTable.Columns.Add(rowPos);
                    dataTable.Columns.Add(rowLabel);
                    dataTable.Columns.Add(rowCount);
                    dataTable.Columns.Add(rowWidth);
                    dataTable.Columns.Add(rowThickness);
                    dataTable.Columns.Add(rowLength);
                    dataTable.Columns.Add(rowTotalLength);
                    dataTable.Columns.Add(rowSurface);
                    dataTable.Columns.Add(rowVolume);

                    // Positions start at 1 in the order of the parts list; ResortWoodenValues
                    // numbers them again after sorting.
                    int pos = 1;
                    DataRow row;
                    foreach (TimberPart timber in timberPartList)
                    {
                        row = dataTable.NewRow();

                        row[rowPos] = pos++;
                        row[rowLabel] = timber.NodeRef.Name;
                        // Size.y is written as width, Size.z as thickness and Size.x as length.
                        // The three totals multiply by the count, so length 4.2 with Cnt 3 gives a
                        // total length of 12.6.
                        row[rowCount] = Util.Round(timber.Cnt, 0);
                        row[rowWidth] = Util.Round(timber.Size.y, 2);
                        row[rowThickness] = Util.Round(timber.Size.z, 2);
                        row[rowLength] = Util.Round(timber.Size.x, 2);
                        row[rowTotalLength] = Util.Round(timber.Size.x * timber.Cnt, 2);
                        row[rowSurface] = Util.Round(timber.SurfaceValue * timber.Cnt, 2);
                        row[rowVolume] = Util.Round(timber.Volume * timber.Cnt, 2);

                        dataTable.Rows.Add(row);
                    }
                }
            }
            catch(System.Exception ex)
            {
                // Only the stack trace is logged before the exception is passed on to the caller.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                // throw; rethrows the same exception with its original stack trace, so the
                // constructor fails as well.
                throw;
            }
        }

        /// <summary>
        /// Sorts the rows of the export table by their label, as the timber list sorts its beams,
        /// and numbers the positions anew from 1.
        /// </summary>
        private void ResortWoodenValues(Document document)
        {
            DataTable table = _reportWriter.ExportTable;
            // Skips a missing table and one without at least the position and label columns, which
            // includes the column-less table left when no parts were found.
            if (table == null || table.Columns.Count < 2)
                return;
            DataView view = new DataView(table);
            // Column 1 is the label column and column 0 the position, as built in
            // CreateExportList. The brackets let a localised column name with spaces work in the
            // sort expression. ToTable returns a new table, so the writer's table is replaced:
            // labels Rafter at 1 and Purlin at 2 come back as Purlin 1, Rafter 2.
            view.Sort = "[" + table.Columns[1].ColumnName + "] ASC";
            DataTable sorted = view.ToTable();
            int pos = 1;
            foreach (DataRow row in sorted.Rows)
                row[0] = pos++;
            _reportWriter.ExportTable = sorted;
        }
        #endregion

        #region Public methods
        public void Run()
        {
            _reportWriter.Write();
        }
        #endregion
    }
}
