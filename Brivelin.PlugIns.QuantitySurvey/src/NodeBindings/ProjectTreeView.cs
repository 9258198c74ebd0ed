/*
 * Shows the active document's buildings as a tree in one of two layouts and follows the document's
 * selection. RebuildProjectTree takes its type groups from QuantitySurvey.elementListSnapshot.
 * Tree layout nests building, story, type group and element; List layout groups each building's
 * elements by type and labels them with story and building. Element nodes are named by their
 * object's Guid: Document_SelectedObjectsChanged finds and selects them by that name and records
 * their text and Guid, which ExpandMatchingNodes reads after a rebuild to reopen the matching
 * node's group. Wall numbers come from each wall's position in the shared
 * QuantitySurvey.documentGuids list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;

using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using ConcreteQuantityNodes;
using AEC = Brivelin.CyAEC;
using Application = Brivelin.CyCore.Application;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;
using QuantitySurvey = Brivelin.PlugIns.QuantitySurvey.QuantitySurvey;

namespace NodeBindings
{
    //----------------------------------------
    class ProjectTreeView : TreeView
    {
        /// <summary>
        /// The layout of the last rebuild that found an environment, reused by the parameterless
        /// overload. It defaults to Tree, the enum's first value.
        /// </summary>
        private DisplayOption _DisplayOption;
        /// <summary>
        /// Set once the user expands a node while the List layout is active; after that, List
        /// rebuilds skip CollapseAll. Nothing in this class sets it back to false.
        /// </summary>
        private bool blnTreeExpand;
        /// <summary>
        /// Text of the node last selected through the document selection; while it is empty,
        /// ExpandMatchingNodes matches nothing.
        /// </summary>
        private string _FieldText;
        /// <summary>
        /// The Guid parsed from that node's Name, checked together with _FieldText when reopening
        /// nodes after a rebuild.
        /// </summary>
        internal Guid LastNodeSelectedGuid { get; set; }
        public void RebuildProjectTree()
        {
            RebuildProjectTree(_DisplayOption);
        }
        public ProjectTreeView()
        {
            // Subscribes to the document selection event, which Dispose releases again.
            InitializeComponent();
            this.CheckBoxes = true;
            blnTreeExpand = false;
            _FieldText = string.Empty;
        }
        public void RebuildProjectTree(DisplayOption displayOption)
        {
            // The old nodes are cleared first, so with no environment the view ends empty and the
            // recorded selection text is dropped.
            Nodes.Clear();
            BEnvironment objEnvironment = AECManager.GetEnvironment(Application.ActiveDocument);
            if (objEnvironment == null)
            {
                _FieldText = string.Empty;
                return;
            }
            _DisplayOption = displayOption;
            // Tree layout: building, story, one group per story-level catalogue entry, then the
            // elements. Buildings, stories and elements carry a QuantityNodeBinding as Tag, and
            // groups carry the catalogue entry itself.
            if (displayOption == DisplayOption.Tree)
            {
                foreach (BBuilding building in objEnvironment.Buildings)
                {
                    // The catalogue entry for buildings is paired with the building, giving the
                    // building node the same kind of Tag as element nodes.
                    IQuantityNode quantityNode = QuantityNode.FindByNodeType(QuantitySurvey.elementListSnapshot, typeof(BBuilding));
                    TreeNode nodeBuilding = new TreeNode(building.Props.ObjectName);
                    BaseObject buildingObj = building;
                    QuantityNodeBinding nodeBuildingObj = new QuantityNodeBinding(quantityNode, buildingObj);
                    nodeBuilding.Tag = nodeBuildingObj;
                    Nodes.Add(nodeBuilding);
                    foreach (BStory story in building.Stories)
                    {
                        IQuantityNode quantityStoryNode = QuantityNode.FindByNodeType(QuantitySurvey.elementListSnapshot, typeof(BStory));
                        TreeNode nodeStory = new TreeNode(story.Props.ObjectName);
                        BaseObject storyObj = story;
                        QuantityNodeBinding nodeStoryObj = new QuantityNodeBinding(quantityStoryNode, storyObj);
                        nodeStory.Tag = nodeStoryObj;
                        nodeBuilding.Nodes.Add(nodeStory);
                        // Each story gets its own groups, built from entries whose parent type is
                        // BStory and named by type full name so the Find below can route elements
                        // to them.
                        foreach (IQuantityNode quantityNodeRoom in QuantitySurvey.elementListSnapshot)
                        {
                            QuantityNode quantityNodeRoomType = quantityNodeRoom as QuantityNode;
                            if (quantityNodeRoomType != null && quantityNodeRoomType.ParentType == typeof(BStory))
                            {
                                string roomNodeText = Application.GetRegisteredBaseObjectName(quantityNodeRoomType.Type);
                                TreeNode roomNode = new TreeNode(roomNodeText);
                                roomNode.Name = quantityNodeRoomType.Type.FullName;
                                if (roomNode.Name.IndexOf("BRoom") > 0)
                                {
                                    roomNode.Text = AEC.ResourceHelper.GetString("strRoomPlural");
                                }
                                // Roof groups get the roof-plural heading only in this layout; the
                                // List layout keeps the registered name.
                                if (roomNode.Name.IndexOf("BaseRoof") > 0)
                                {
                                    roomNode.Text = AEC.ResourceHelper.GetString("strRoofPlural");
                                }
                                roomNode.Tag = quantityNodeRoom;
                                nodeStory.Nodes.Add(roomNode);
                            }
                        }
                        // Every object in the story's foil list is assumed to be a BFoil; any
                        // other type throws InvalidCastException.
                        foreach (IBaseObject baseObject in story.Foils.BaseObjectList)
                        {
                            BFoil foil = (BFoil)baseObject;
                            for (int i = 0; i < foil.BaseObjectList.Count; i++)
                            {
                                Type t = foil.BaseObjectList[i].GetType();
                                IQuantityNode node = QuantityNode.FindByNodeType(QuantitySurvey.elementListSnapshot, t);
                                if (node != null)
                                {
                                    Guid wallGuid = new Guid();
                                    // Searching under this story only keeps each element in its
                                    // own story's group, unlike the List layout's shared scratch
                                    // node.
                                    TreeNode[] treeNodes = nodeStory.Nodes.Find(node.Type.FullName, true);
                                    if (treeNodes.Length > 0)
                                    {
                                        string index = string.Empty;
                                        // The default number is the element's 1-based position in
                                        // its group, so a group already holding two nodes gives
                                        // "3".
                                        index = (treeNodes[0].Nodes.Count + 1).ToString();
                                        wallGuid = foil.BaseObjectList[i].ObjectGuid;
                                        // These checks use the runtime type's short name. Any name
                                        // containing Room gets no number, and since Room is tested
                                        // first, a name containing both Room and Wall is not
                                        // numbered either.
                                        if (t.Name.IndexOf("Room") >= 0)
                                        {
                                            index = string.Empty;
                                        }
                                        else if (t.Name.IndexOf("Wall") >= 0)
                                        {
                                            // A wall's Guid is appended to the shared
                                            // QuantitySurvey.documentGuids list the first time it
                                            // appears, and its number is that 0-based position
                                            // plus 1. The third wall Guid ever added shows as 3
                                            // wherever it sits in the group, and keeps that number
                                            // across rebuilds as long as its position in the list
                                            // holds.
                                            if (!QuantitySurvey.documentGuids.Contains(wallGuid))
                                            {
                                                QuantitySurvey.documentGuids.Add(wallGuid);
                                            }
                                            int wallIndex = QuantitySurvey.documentGuids.IndexOf(wallGuid);
                                            index = wallIndex >= 0 ? (1 + wallIndex).ToString() : string.Empty;
                                        }
                                        // The label is the entry's name, a space and the number;
                                        // unnumbered types end with a trailing space.
                                        TreeNode nodeEntity = new TreeNode(node.GetName(foil.BaseObjectList[i]) + " " + index);
                                        // Naming the node by the object's Guid lets Nodes.Find
                                        // locate it from a document selection. Room nodes are
                                        // named this way too, which the floor-to-room lookup
                                        // relies on.
                                        nodeEntity.Name = wallGuid.ToString();
                                        BaseObject obj = foil.BaseObjectList[i] as BaseObject;
                                        if (obj is BaseWindow)
                                        {
                                            t = typeof(BaseDoor);
                                            IQuantityNode node2 = QuantityNode.FindByNodeType(QuantitySurvey.elementListSnapshot, t);
                                            TreeNode nodeEntity2 = new TreeNode(node2.GetName(obj));
                                        }
                                        QuantityNodeBinding nodeObj = new QuantityNodeBinding(node, obj);
                                        nodeEntity.Tag = nodeObj;
                                        treeNodes[0].Nodes.Add(nodeEntity);
                                        // The group is re-sorted after each addition, but only
                                        // when its heading equals the walls resource text.
                                        // Headings come from registered names, so sorting depends
                                        // on that text matching.
                                        if (treeNodes[0].Text == ResourceHelper.GetString("strWalls"))
                                        {
                                            SortTreeNodes(treeNodes[0].Nodes);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Set while CheckBoxes is still true; the node keeps the flag after checkboxes
                    // are switched off below.
                    nodeBuilding.Checked = true;
                }
                // This runs before ExpandAll, so this layout always ends fully expanded.
                ExpandMatchingNodes();
                this.CheckBoxes = false;
                this.ExpandAll();
            }
            else if (displayOption == DisplayOption.List)
            {
                // List layout: one root per building, and under it one group per type holding the
                // elements of all the building's stories.
                foreach (BBuilding building in objEnvironment.Buildings)
                {
                    string buildingText = building.Props.ObjectName;
                    // The root label is the resource text followed by the building name, as in "R
                    // (B)".
                    TreeNode buildingNode = new TreeNode(ResourceHelper.GetString("strElementListName") + " (" + buildingText + ")");
                    buildingNode.Tag = building;
                    Nodes.Add(buildingNode);
                    // A scratch parent that is never shown, created once per building. Each story
                    // appends another set of same-named groups, and since Find returns the first
                    // match, every element of a type lands in the first story's group; the
                    // "(story/building)" suffix keeps its origin visible.
                    TreeNode storyPlusRoomsNode = new TreeNode("internal");
                    foreach (BStory story in building.Stories)
                    {
                        string storyText = story.Props.ObjectName;
                        TreeNode nodeStory = new TreeNode(story.Props.ObjectName);
                        foreach (IQuantityNode quantityNodeRoom in QuantitySurvey.elementListSnapshot)
                        {
                            QuantityNode quantityNodeRoomType = quantityNodeRoom as QuantityNode;
                            if (quantityNodeRoomType != null && quantityNodeRoomType.ParentType == typeof(BStory))
                            {
                                string roomNodeText = Application.GetRegisteredBaseObjectName(quantityNodeRoomType.Type);
                                TreeNode roomNode = new TreeNode(roomNodeText);
                                roomNode.Name = quantityNodeRoomType.Type.FullName;
                                if (roomNode.Name.IndexOf("BRoom") > 0)
                                {
                                    roomNode.Text = AEC.ResourceHelper.GetString("strRoomPlural");
                                }
                                roomNode.Tag = quantityNodeRoom;
                                storyPlusRoomsNode.Nodes.Add(roomNode);
                            }
                        }
                        foreach (IBaseObject baseObject in story.Foils.BaseObjectList)
                        {
                            BFoil foil = (BFoil)baseObject;
                            for (int i = 0; i < foil.BaseObjectList.Count; i++)
                            {
                                Type t = foil.BaseObjectList[i].GetType();
                                IQuantityNode node = QuantityNode.FindByNodeType(QuantitySurvey.elementListSnapshot, t);
                                if (node != null)
                                {
                                    Guid wallGuid = new Guid();
                                    TreeNode[] treeNodes = storyPlusRoomsNode.Nodes.Find(node.Type.FullName, true);
                                    if (treeNodes.Length > 0)
                                    {
                                        string index = string.Empty;
                                        index = (treeNodes[0].Nodes.Count + 1).ToString();
                                        wallGuid = foil.BaseObjectList[i].ObjectGuid;
                                        if (t.Name.IndexOf("Room") >= 0)
                                        {
                                            index = string.Empty;
                                        }
                                        else if (t.Name.IndexOf("Wall") >= 0)
                                        {
                                            if (!QuantitySurvey.documentGuids.Contains(wallGuid))
                                            {
                                                QuantitySurvey.documentGuids.Add(wallGuid);
                                            }
                                            int wallIndex = QuantitySurvey.documentGuids.IndexOf(wallGuid);
                                            index = wallIndex >= 0 ? (1 + wallIndex).ToString() : string.Empty;
                                        }
                                        // The label adds story and building, as in "N 3 (S/B)". A
                                        // selection recorded as "N 3" in the Tree layout still
                                        // matches it in ExpandMatchingNodes, which tests by
                                        // prefix.
                                        TreeNode nodeEntity = new TreeNode(node.GetName(foil.BaseObjectList[i]) + " " + index + " (" + storyText + "/" + buildingText + ")");
                                        nodeEntity.Name = wallGuid.ToString();

                                        BaseObject obj = foil.BaseObjectList[i] as BaseObject;
                                        QuantityNodeBinding nodeObj = new QuantityNodeBinding(node, obj);
                                        nodeEntity.Tag = nodeObj;
                                        treeNodes[0].Nodes.Add(nodeEntity);
                                    }
                                }
                            }
                        }
                    }
                    // Each group is copied into a new node that carries only its text, so List
                    // groups have no Name or Tag; groups without elements are dropped.
                    foreach (TreeNode node in storyPlusRoomsNode.Nodes)
                    {
                        TreeNode tn = new TreeNode();
                        tn.Text = node.Text;
                        if (node.Nodes.Count > 0)
                        {
                            foreach (TreeNode subnode in node.Nodes)
                            {
                                tn.Nodes.Add(subnode);
                            }
                            // Walls are sorted once here, after every story has been collected.
                            if (tn.Text == ResourceHelper.GetString("strWalls"))
                            {
                                SortTreeNodes(tn.Nodes);
                            }
                            buildingNode.Nodes.Add(tn);
                        }
                    }
                    // Called once per building, and each call scans every root built so far.
                    ExpandMatchingNodes();
                }
                this.CheckBoxes = false;
                // CollapseAll would also undo what ExpandMatchingNodes just opened, so the
                // selected element's group stays open only once blnTreeExpand is set.
                if (!blnTreeExpand)
                {
                    CollapseAll();
                }
            }
        }
        //----------------------------------------
        internal void ExpandMatchingNodes()
        {
            // Walks exactly three levels: roots, their children and grandchildren. In the List
            // layout the grandchildren are element nodes; in the Tree layout they are type groups,
            // whose Name is a type name rather than a Guid.
            if (Nodes.Count > 0)
            {
                foreach (TreeNode ge in Nodes)
                {
                    foreach (TreeNode su in ge.Nodes)
                    {
                        foreach (TreeNode sp in su.Nodes)
                        {
                            if (!string.IsNullOrEmpty(_FieldText))
                            {
                                // The node's text must start with the recorded text (equality
                                // counts) and its Name must be the recorded Guid. When both hold,
                                // the root and the node's group are expanded, while the node
                                // itself is left as it is.
                                if (sp.Text == _FieldText || sp.Text.IndexOf(_FieldText) == 0)
                                {
                                    if (sp.Name == LastNodeSelectedGuid.ToString() && sp.Parent != null)
                                    {
                                        ge.Expand();
                                        sp.Parent.Expand();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //sorting room tree nodes by number
        private void SortTreeNodes(TreeNodeCollection tmpNodes)
        {
            // With fewer than two nodes there is nothing to order.
            if (tmpNodes.Count < 2)
            {
                return;
            }
            TreeNode nodei, nodej;
            int itmp;
            // For each position i, j walks from the last node down to i, and the two swap whenever
            // the number at i is larger than the number at j. After pass i the smallest remaining
            // number sits at i, which gives ascending order.
            for (int i = 0; i <= tmpNodes.Count; i++)
            {
                for (int j = tmpNodes.Count; j > i; )
                {
                    j--;
                    nodei = tmpNodes[i];
                    nodej = tmpNodes[j];
                    // The number is the text between the first space and the next one. "W 12
                    // (S/B)" has its first space at 1, leaving "12 (S/B)" with a space at 2, so
                    // "12". Without a second space the substring keeps the leading space, " 12",
                    // which int.TryParse accepts.
                    int indexi = nodei.Text.IndexOf(" ");
                    int nextindex = nodei.Text.Substring(indexi + 1).IndexOf(" ");
                    string numbi = nextindex < 0 ? nodei.Text.Substring(indexi) : nodei.Text.Substring(indexi + 1, nextindex);
                    int indexj = nodej.Text.IndexOf(" ");
                    nextindex = nodej.Text.Substring(indexj + 1).IndexOf(" ");
                    string numbj = nextindex < 0 ? nodej.Text.Substring(indexj) : nodej.Text.Substring(indexj + 1, nextindex);
                    // Text that does not parse yields 0, so such nodes sort ahead of numbered
                    // ones.
                    int.TryParse(numbi, out itmp);
                    int jtmp;
                    int.TryParse(numbj, out jtmp);
                    if (itmp > jtmp)
                    {
                        // Both nodes are removed, then reinserted at the lower index first, which
                        // keeps the positions right. In [a,b,c,d] with i 0 and j 2, removing a and
                        // c leaves [b,d], inserting c at 0 gives [c,b,d], and inserting a at 2
                        // gives [c,b,a,d].
                        tmpNodes.Remove(nodei);
                        tmpNodes.Remove(nodej);
                        tmpNodes.Insert(i, nodej);
                        tmpNodes.Insert(j, nodei);
                    }
                }
            }
        }


        private TreeNode GetChimneysNode(IEnumerable<ChimneyQuantity> quantityNodes)
        {
            // Nodes are numbered from 1 in the order given, by formatting the resource string with
            // the counter.
            int chimneyCount = 1;
            TreeNode nodeChimneys = new TreeNode(AEC.ResourceHelper.GetString("strChimneys"));
            foreach (ChimneyQuantity chim in quantityNodes)
            {
                TreeNode nodeChimney = new TreeNode(string.Format(ResourceHelper.GetString("strChimney"), chimneyCount++));
                nodeChimney.Tag = chim;
                nodeChimneys.Nodes.Add(nodeChimney);
            }
            return nodeChimneys;
        }
        //->>
        private TreeNode GetSupportsNode(IEnumerable<SupportQuantityNode> quantityNodes)
        {
            // Numbered from 1 like the chimney nodes, with each node's Tag holding its support
            // entry.
            int supportCount = 1;
            TreeNode nodeSupports = new TreeNode(AEC.ResourceHelper.GetString("strSupportPlural"));
            foreach (SupportQuantityNode spore in quantityNodes)
            {
                TreeNode nodeSupport = new TreeNode(string.Format(ResourceHelper.GetString("strSupport"), supportCount++));
                nodeSupport.Tag = spore;
                nodeSupports.Nodes.Add(nodeSupport);
            }
            return nodeSupports;
        }
        //->>
        private TreeNode GetGenericIntersectionsNode_NEW(
            IEnumerable<QuantityElement> quantityNodes, Type type, 
            string nodeName, string nodeText)
        {
            return null;
        }
        //->>
        private static TreeNode GetWallsNode(IEnumerable<WallQuantityElement> quantityNodes)
        {
            // Returns null rather than an empty group when the snapshot has no BaseWall entry.
            if (QuantityNode.FindByNodeType(QuantitySurvey.elementListSnapshot, typeof(BaseWall)) == null)
            {
                return null;
            }
            TreeNode nodeWalls = new TreeNode(ResourceHelper.GetString("strWalls"));
            int wallCount = 1;
            foreach (WallQuantityElement wall in quantityNodes)
            {
                TreeNode nodeWall = new TreeNode(string.Format(ResourceHelper.GetString("strWall"), wallCount++));
                nodeWall.Tag = wall;
                nodeWalls.Nodes.Add(nodeWall);
            }
            return nodeWalls;
        }
        //----------------------------------------
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ProjectTree_AfterSelect);
            this.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.ProjectTree_AfterExpand);
            Document.SelectedObjectsChanged += new Brivelin.CyCore.DocumentEventHandler(Document_SelectedObjectsChanged);
            this.ResumeLayout(false);
        }
        //----------------------------------------
        protected override void Dispose(bool disposing)
        {
            // The static document event would otherwise keep a disposed tree alive and handling
            // selections.
            if (disposing)
                Document.SelectedObjectsChanged -= new Brivelin.CyCore.DocumentEventHandler(Document_SelectedObjectsChanged);
            base.Dispose(disposing);
        }
        //----------------------------------------
        void Document_SelectedObjectsChanged(DocumentEventArgs e)
        {
            // Clearing the selection returns here and leaves the previously recorded text and Guid
            // in place.
            int iwr = (int)e.Document.SelectedObjects.Count;
            if (iwr <= 0)
                return;
            Guid wrGuidO;
            TreeNode[] wrTreeNodes;
            foreach (IBaseObject baseObject in e.Document.SelectedObjects)
            {
                // An object whose type is exactly BaseFloor is looked up by its room's Guid, so
                // picking a floor selects the room's node; subclasses of BaseFloor are looked up
                // by their own Guid.
                if (baseObject.GetType() == typeof(BaseFloor))
                {
                    wrGuidO = ((BaseFloor)baseObject).Room.ObjectGuid;
                }
                else
                {
                    wrGuidO = baseObject.ObjectGuid;
                }
                // Searches every level for a node named by that Guid. Group nodes are named by
                // type or not at all, so only element nodes can match.
                wrTreeNodes = Nodes.Find(wrGuidO.ToString(), true);
                if (wrTreeNodes.Length > 0)
                {
                    SelectedNode = wrTreeNodes[0];
                    _FieldText = SelectedNode.Text;
                    // The node was found by a Name equal to a Guid string, so parsing it back
                    // succeeds.
                    LastNodeSelectedGuid = new Guid(SelectedNode.Name);
                    // Stops at the first selected object that has a node; later selected objects
                    // are not considered.
                    return;
                }
            }
        }
        //----------------------------------------
        private void ProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }
        //----------------------------------------
        private void ProjectTree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Any expansion while the List layout is active sets the flag, which keeps later List
            // rebuilds from collapsing.
            if (_DisplayOption == DisplayOption.List)
            {
                blnTreeExpand = true;
            }
        }
        //----------------------------------------
        private void ProjectTree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
        }
        //----------------------------------------
        public void FindFittingNode(Guid objGuid)
        {
        }
        /// <summary>
        /// The layouts RebuildProjectTree can build; Tree is the value an unset _DisplayOption
        /// holds.
        /// </summary>
        public enum DisplayOption
        {
            Tree,
            List
        }
    }
}
