/*
 * Builds a timber parts list grouped by story, part and material from roof shapes and other timber
 * members, and shows it in a dialog. WoodenPartListInfo puts each roof's child timbers into one
 * NcTree, and the other members into one NcTree per distinct Tag string, leaving out those under a
 * roof or dormer. Each tree that yields solids is turned into TimberParts by TimberList, which
 * become WoodenListBeam rows filed by material, sorted, numbered and added to a WoodenListStory
 * matched by name. Material sums are added up at the end, and the finished list is passed to
 * WoodenPartListPreviewDlg for display.
 */
namespace FenviVan.MelvaTix.IxreTia
{
    using FenviVan.MelvaTix.Elements.Beams;
    using FenviVan.MelvaTix.Elements.Roof;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Elements.Roof;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyNcStruct;
    using Brivelin.CyNcStruct.PartsList;
    using Brivelin.PrilaZo;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using ResourceHelper = FenviVan.MelvaTix.ResourceHelper;

    public class WoodenPartListInfo
    {
        /// <summary>
        /// When true, AddNodeToNcTree gives the node of every element whose IsPanel is set the Typ
        /// value 0x2711.
        /// </summary>
        private bool as_panels = false;
        /// <summary>
        /// Entries are cast to BaseRoofShape, and each one's position in this list supplies the
        /// number in its part name.
        /// </summary>
        private BaseObjectCollList roofList = new BaseObjectCollList();
        /// <summary>
        /// Entries are cast to AECNcNodeElement and grouped by the string of their Tag, which also
        /// serves as the story name of each group.
        /// </summary>
        private BaseObjectCollList xStoryList = new BaseObjectCollList();

        public WoodenPartListInfo(bool withPanels, BaseObjectCollList roofColl, BaseObjectCollList restColl)
        {
            this.roofList = roofColl;
            this.xStoryList = restColl;
            this.as_panels = withPanels;
        }

        /// <summary>
        /// A null selectedTimbers includes every timber, and otherwise only the listed elements are
        /// included. Any exception is logged and the method returns null instead of a partial list.
        /// </summary>
        public List<WoodenListStory> GetWoodenPartList(List<AECNcNodeElement> selectedTimbers)
        {
            List<WoodenListStory> list;
            try
            {
                ArrayList list2 = new ArrayList();
                list = new List<WoodenListStory>();
                new List<WoodenListPart>();
                foreach (IBaseObject roofObj in this.roofList)
                {
                    BaseRoofShape shape = (BaseRoofShape) roofObj;
                    NcTree tree = GetTree(shape, selectedTimbers);
                    // IndexOf is zero-based, so the first roof in roofList is named with 1 and the
                    // third with 3.
                    int roofNumber = this.roofList.IndexOf(shape) + 1;
                    string name = ResourceHelper.GetString("strWoodenPartListRoof") + " " + roofNumber.ToString();
                    // A roof part is filed under the DialogTitle of the roof's parent story, which
                    // is stored as part.story and used as the story key below.
                    WoodenListPart part = new WoodenListPart(name, ((BaseObject) ((AECRoofElement) shape).ParentStory).DialogTitle);
                    // A roof whose tree yields no solids from CreateSolids gets no entry at all.
                    if (tree.CreateSolids(null) != null)
                    {
                        AddPartsListData(tree, part);
                        AddPartsListToWoodenStoryList(list, part, part.story);
                    }
                }
                // Collects the distinct Tag strings in first-seen order. This check is
                // case-sensitive while story matching is not, so tags "EG" and "eg" give two parts
                // under the same story.
                ArrayList tags = new ArrayList();
                foreach (IBaseObject memberObj in this.xStoryList)
                {
                    AECNcNodeElement element = (AECNcNodeElement) memberObj;
                    if (tags.IndexOf(((BaseObject) element).Tag.ToString()) < 0)
                    {
                        tags.Add(((BaseObject) element).Tag.ToString());
                    }
                }
                foreach (string tag in tags)
                {
                    NcTree tc = new NcTree();
                    foreach (IBaseObject memberObj in this.xStoryList)
                    {
                        AECNcNodeElement element2 = (AECNcNodeElement) memberObj;
                        if (((BaseObject) element2).Tag.ToString() == tag)
                        {
                            AddNodeFromWoodenStoryList(tc, element2, selectedTimbers);
                        }
                    }
                    // A tag whose members were all skipped, for being under a roof or dormer or
                    // not selected, leaves an empty root and is dropped.
                    if (((CollectionBase) ((NcBaseTree) tc).Root.Clients).Count < 1)
                    {
                        tc = null;
                    }
                    if (tc != null)
                    {
                        // Every non-roof part gets the same resource name and is told apart only
                        // by its tag.
                        string name = ResourceHelper.GetString("strWoodenPartListRest");
                        ((NcBaseObj) ((NcBaseTree) tc).Root).Name = name;
                        WoodenListPart part2 = new WoodenListPart(name, tag);
                        if (tc.CreateSolids(null) != null)
                        {
                            AddPartsListData(tc, part2);
                            AddPartsListToWoodenStoryList(list, part2, tag);
                        }
                    }
                }
                // Sums are added onto the existing material totals, so they are computed once,
                // after every part has all its beams.
                CorrectEQArea(list);
                return list;
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace);
                list = null;
            }
            return list;
        }

        private void AddPartsListData(NcTree ctree, WoodenListPart part)
        {
            try
            {
                // Asks listeners for the current position number through the event; if nothing or
                // a non-int comes back, numbering starts at 1.
                AECEventArgs args = new AECEventArgs(null, eAECEventArgsDescription.eGetCurrentPositionNumber);
                AECEvents.FireOnSelectChangeBaseObject(this, args);
                int firstPosition = 1;
                if ((args.returnedData != null) && (args.returnedData.GetType() == typeof(int)))
                {
                    firstPosition = (int) args.returnedData;
                }
                TimberList list = new TimberList(ctree);
                TimberPartCollection coll = list.Create();
                if (coll != null)
                {
                    int position = firstPosition;
                    foreach (TimberPart part2 in coll)
                    {
                        WoodenListBeam beam = new WoodenListBeam(((NcBaseObj) ((PartBaseObj) part2).NodeRef).Name) {
                            part = part2
                        };
                        // Each part's length gets 0.005 added before every length-based value,
                        // while width and thickness are scaled by 100 and the volume uses the
                        // unscaled sizes. Example: Size (3.0, 0.08, 0.16) with Cnt 4 gives length
                        // 3.005, totalLen 12.02, width 8, thickness 16 and volume 0.08 × 0.16 ×
                        // 12.02 = 0.153856.
                        double x = part2.Size.x + 0.005;
                        double totalLength = x * ((PartBaseObj) part2).Cnt;
                        beam.width = part2.Size.y * 100.0;
                        beam.thickness = part2.Size.z * 100.0;
                        beam.length = x;
                        beam.totalLen = totalLength;
                        beam.surface = part2.SurfaceValue * ((PartBaseObj) part2).Cnt;
                        beam.volume = (part2.Size.y * part2.Size.z) * totalLength;
                        beam.count = ((PartBaseObj) part2).Cnt;
                        // This first numbering follows TimberList order and stays in PosNumber;
                        // the renumbering after sorting changes beam.position but not PosNumber.
                        beam.position = position;
                        ((PartBaseObj) part2).PosNumber = position;
                        string commentText = "";
                        bool isForCompare = false;
                        ((NcBaseNode) ((PartBaseObj) part2).NodeRef).Attributes.GetValue("WoodListComment", ref commentText, ref isForCompare);
                        if (isForCompare)
                        {
                            beam.comment = commentText;
                        }
                        string materialName = "";
                        // A node without a Material attribute puts its beam in no material, so it
                        // is neither shown nor summed, though it still uses up a number in this
                        // first pass.
                        if (((NcBaseNode) ((PartBaseObj) part2).NodeRef).Attributes.GetValue("Material", ref materialName))
                        {
                            this.UpdateWoodenListMaterialList(part.materials, beam, materialName);
                        }
                        position++;
                    }
                    // Positions are assigned again in sorted order so the displayed numbers run
                    // consecutively from firstPosition; these numbers are then written back to the members
                    // as TLIST_POS.
                    part.SortWooden();
                    int sortedPosition = firstPosition;
                    foreach (WoodenListMaterial material in part.materials)
                    {
                        foreach (WoodenListBeam beam2 in material.beams)
                        {
                            beam2.position = sortedPosition;
                            foreach (NcNode node in ((PartBaseObj) beam2.part).NodeRefList)
                            {
                                // The Tag was set to the source element in AddNodeToNcTree; nodes
                                // whose Tag is not an AECNcNodeElement get no TLIST_POS.
                                AECNcNodeElement element = ((NcBaseNode) node).Tag as AECNcNodeElement;
                                if (element != null)
                                {
                                    ((NcBaseNode) element.Bough).Attributes.Add(new NcAttribute("TLIST_POS", beam2.position.ToString(), false));
                                }
                            }
                            sortedPosition++;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace);
            }
        }

        /// <summary>
        /// Story names match case-insensitively and the part goes to the first match; otherwise a
        /// new story is appended, so stories keep first-seen order.
        /// </summary>
        private void AddPartsListToWoodenStoryList(List<WoodenListStory> wList, WoodenListPart _p, string story)
        {
            foreach (WoodenListStory story2 in wList)
            {
                if (string.Compare(story2.name, story, true) == 0)
                {
                    story2.parts.Add(_p);
                    return;
                }
            }
            WoodenListStory item = new WoodenListStory(story);
            item.parts.Add(_p);
            wList.Add(item);
        }

        /// <summary>
        /// Totals stay per material within each part, so the same material in two parts gets two
        /// separate sums.
        /// </summary>
        private void CorrectEQArea(List<WoodenListStory> storyList)
        {
            try
            {
                foreach (WoodenListStory story in storyList)
                {
                    foreach (WoodenListPart part in story.parts)
                    {
                        foreach (WoodenListMaterial material in part.materials)
                        {
                            foreach (WoodenListBeam beam in material.beams)
                            {
                                material.sumLen += beam.totalLen;
                                material.sumSur += beam.surface;
                                material.sumVol += beam.volume;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace);
            }
        }

        /// <summary>
        /// Only children that are AECNcNodeElements are added; others are ignored, and a null
        /// selection adds them all.
        /// </summary>
        private NcTree GetTree(BaseRoofShape shape, List<AECNcNodeElement> selectTimbers)
        {
            NcTree tc = new NcTree();
            BaseObjectCollList list = ((AECElement) shape).FindChildren(null, true);
            foreach (IBaseObject child in list)
            {
                BaseObject childObject = (BaseObject) child;
                AECNcNodeElement element = childObject as AECNcNodeElement;
                if (element != null)
                {
                    if ((selectTimbers != null) && (selectTimbers.IndexOf(element) < 0))
                    {
                        continue;
                    }
                    this.AddNodeToNcTree(tc, element);
                }
            }
            return tc;
        }

        private void AddNodeFromWoodenStoryList(NcTree nctree, AECNcNodeElement ebase, List<AECNcNodeElement> selectTimbers)
        {
            // Members with a roof parent are already listed with that roof's tree, and members
            // under a dormer are left out, so neither appears twice.
            if ((ebase.FindParent(typeof(BaseRoofShape)) as AECRoofElement) != null)
            {
                return;
            }
            if ((ebase.FindParent(typeof(BaseDormerShape)) as AECRoofElement) == null)
            {
                if ((selectTimbers == null) || (selectTimbers.IndexOf(ebase) >= 0))
                {
                    this.AddNodeToNcTree(nctree, ebase);
                }
            }
        }

        /// <summary>
        /// Inserts the element's Bough under the root and records its material name as the Material
        /// attribute that AddPartsListData later reads. The Tag back-reference lets the sorted
        /// position numbers be written to the element as TLIST_POS.
        /// </summary>
        private NcNode AddNodeToNcTree(NcTree tc, AECNcNodeElement e)
        {
            NcNode parent = ((NcBaseTree) tc).Root.InsertBough(e.Bough);
            ((NcBaseNode) parent).Attributes.SetValue("Material", e.Material.Name, true);
            if (this.as_panels && e.IsPanel)
            {
                ((NcBaseObj) parent).Typ = 0x2711;
            }
            ((NcBaseNode) parent).Tag = e;
            return parent;
        }

        /// <summary>
        /// Material names match case-insensitively; a new material is appended, so before
        /// SortWooden materials are in first-seen order.
        /// </summary>
        private void UpdateWoodenListMaterialList(List<WoodenListMaterial> wList, WoodenListBeam _b, string materialName)
        {
            foreach (WoodenListMaterial material in wList)
            {
                if (string.Compare(material.name, materialName, true) == 0)
                {
                    material.beams.Add(_b);
                    return;
                }
            }
            WoodenListMaterial item = new WoodenListMaterial(materialName);
            item.beams.Add(_b);
            wList.Add(item);
        }
    }

    /// <summary>
    /// Shows the list built by WoodenPartListInfo read-only, with one list view group per part.
    /// </summary>
    public class WoodenPartListPreviewDlg : Form
    {
        private List<WoodenListStory> list_woodenStory;
        internal ColumnHeader col_Anzahl;
        internal ColumnHeader col_BaseLen;
        internal ColumnHeader col_Breite;
        internal ColumnHeader col_Comment;
        internal ColumnHeader col_Dicke;
        internal ColumnHeader col_Laenge;
        internal ColumnHeader col_Name;
        internal ColumnHeader col_Pos;
        internal ColumnHeader col_Vol;
        internal ColumnHeader col_Surface;
        private System.ComponentModel.Container components = null;
        private ListView myListView;

        /// <summary>
        /// The list is only read when the form loads; if it is null the foreach throws, and the
        /// error is logged, leaving the view empty.
        /// </summary>
        public WoodenPartListPreviewDlg(List<WoodenListStory> woodenList)
        {
            this.InitializeComponent();
            this.list_woodenStory = woodenList;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager manager = new System.ComponentModel.ComponentResourceManager(typeof(FenviVan.MelvaTix.IxreTia.WoodenPartListPreviewDlg));
            this.myListView = new ListView();
            this.col_Pos = new ColumnHeader();
            this.col_Name = new ColumnHeader();
            this.col_Anzahl = new ColumnHeader();
            this.col_Breite = new ColumnHeader();
            this.col_Dicke = new ColumnHeader();
            this.col_Laenge = new ColumnHeader();
            this.col_BaseLen = new ColumnHeader();
            this.col_Surface = new ColumnHeader();
            this.col_Vol = new ColumnHeader();
            this.col_Comment = new ColumnHeader();
            this.SuspendLayout();
            ListView.ColumnHeaderCollection columns = this.myListView.Columns;
            ColumnHeader[] headerArray1 = new ColumnHeader[] { this.col_Pos, this.col_Name, this.col_Anzahl, this.col_Breite, this.col_Dicke, this.col_Laenge, this.col_BaseLen, this.col_Surface, this.col_Vol, this.col_Comment };
            columns.AddRange(headerArray1);
            manager.ApplyResources(this.myListView, "listView1");
            this.myListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.myListView.Name = "listView1";
            this.myListView.UseCompatibleStateImageBehavior = false;
            this.myListView.View = View.Details;
            manager.ApplyResources(this.col_Pos, "Pos");
            manager.ApplyResources(this.col_Name, "colName");
            manager.ApplyResources(this.col_Anzahl, "Anzahl");
            manager.ApplyResources(this.col_Breite, "Breite");
            manager.ApplyResources(this.col_Dicke, "Dicke");
            manager.ApplyResources(this.col_Laenge, "Laenge");
            manager.ApplyResources(this.col_BaseLen, "commLen");
            manager.ApplyResources(this.col_Surface, "columnSurface");
            manager.ApplyResources(this.col_Vol, "columnVol");
            manager.ApplyResources(this.col_Comment, "columnComment");
            manager.ApplyResources(this, "$this");
            this.Controls.Add(this.myListView);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WoodenPartListPreviewDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.Dialog_Shown);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Hooked to Load, not Shown. Each part's group starts with a shaded row of localized
        /// column captions and a blank row, then each material adds its beam rows, a blank row, a
        /// bold sum row and another blank row.
        /// </summary>
        private void Dialog_Shown(object sender, EventArgs e)
        {
            try
            {
                base.Text = ResourceHelper.GetString("strWoodenPartList");
                foreach (WoodenListStory story in this.list_woodenStory)
                {
                    foreach (WoodenListPart part in story.parts)
                    {
                        ListViewGroup group = new ListViewGroup(part.story + " - " + part.name);
                        ListViewItem item = null;
                        string[] items = new string[] { ResourceHelper.GetString("strWoodenListViewPos"), ResourceHelper.GetString("strWoodenListViewDis"), ResourceHelper.GetString("strWoodenListViewCnt"), ResourceHelper.GetString("strWoodenListViewWidth"), ResourceHelper.GetString("strWoodenListViewThickn"), ResourceHelper.GetString("strWoodenListViewLen"), ResourceHelper.GetString("strWoodenListViewLenSum"), ResourceHelper.GetString("strWoodenListViewArea"), ResourceHelper.GetString("strWoodenListViewVol"), ResourceHelper.GetString("strWoodenListViewCom") };
                        item = new ListViewItem(items, -1) {
                            Group = group,
                            BackColor = Color.WhiteSmoke,
                            ForeColor = Color.Black
                        };
                        this.myListView.Items.Add(item);
                        item = new ListViewItem("") {
                            Group = group
                        };
                        this.myListView.Items.Add(item);
                        foreach (WoodenListMaterial material in part.materials)
                        {
                            foreach (WoodenListBeam beam in material.beams)
                            {
                                // Volume gets three decimals so small sections do not round to
                                // zero, while the other values get two.
                                string[] textArray2 = new string[] { beam.position.ToString(), beam.name, beam.count.ToString("F2"), beam.width.ToString("F2"), beam.thickness.ToString("F2"), beam.length.ToString("F2"), beam.totalLen.ToString("F2"), beam.surface.ToString("F2"), beam.volume.ToString("F3"), beam.comment };
                                item = new ListViewItem(textArray2, -1) {
                                    Group = group
                                };
                                this.myListView.Items.Add(item);
                            }
                            item = new ListViewItem("") {
                                Group = group
                            };
                            this.myListView.Items.Add(item);
                            string text = ResourceHelper.GetString("strWoodenPartListSum");
                            // The sum row leaves count, width, thickness and length empty and has
                            // no comment entry, because only the summed columns carry values.
                            string[] textArray3 = new string[] { "", text + " ( " + material.name + " )", "", "", "", "", material.sumLen.ToString("F2"), material.sumSur.ToString("F2"), material.sumVol.ToString("F3") };
                            item = new ListViewItem(textArray3, -1);
                            item.Font = new Font(item.Font, FontStyle.Bold);
                            item.Group = group;
                            this.myListView.Items.Add(item);
                            item = new ListViewItem("") {
                                Group = group
                            };
                            this.myListView.Items.Add(item);
                        }
                        // The group is added to the view after its items were assigned to it.
                        this.myListView.Groups.Add(group);
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace);
            }
        }
    }
}
