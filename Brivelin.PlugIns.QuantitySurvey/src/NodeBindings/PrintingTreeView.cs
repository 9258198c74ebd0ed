/*
 * Builds a flat, printable list of the active document's elements, with one root per building.
 * GetElementList fills a static catalogue of quantity nodes once and copies it into
 * SharedElementList. BuildPrintingTree reads only that copy, so GetElementList has to run first or
 * the loop over the copy fails. Each story's foil objects are matched by runtime type to a
 * catalogue entry and gathered under scratch group nodes keyed by type name, then moved under the
 * building root. Each element node's Tag is a QuantityNodeBinding that pairs the catalogue entry
 * with its model object.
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
    class PrintingTreeView : TreeView
    {
        /// <summary>
        /// Built lazily by GetElementList; null means the catalogue has not been built yet.
        /// </summary>
        private static List<IQuantityNode> ElementList;
        /// <summary>
        /// A separate list holding the same entries, created together with ElementList. Adding or
        /// removing entries in one list leaves the other unchanged, though both refer to the same
        /// node objects.
        /// </summary>
        internal static List<IQuantityNode> SharedElementList;

        public PrintingTreeView()
        {
            InitializeComponent();
            // Checkboxes start on, and BuildPrintingTree switches them off once the tree is
            // filled.
            this.CheckBoxes = true;
        }

        /// <summary>
        /// Returns the same list on every call, and only the first call builds it and
        /// SharedElementList. The order is building, story, room, wall, support, door, window
        /// construction, plain window, ceiling, chimney, roof.
        /// </summary>
        public static List<IQuantityNode> GetElementList()
        {
            if (ElementList == null)
            {
                ElementList = new List<IQuantityNode>();
                ElementList.Add(new BuildingQuantity());
                ElementList.Add(new StoryQuantityNode());
                ElementList.Add(new RoomQuantityNode());
                ElementList.Add(new WallQuantityElement());
                ElementList.Add(new SupportQuantityNode());
                ElementList.Add(new DoorQuantity(typeof(BaseDoor)));
                ElementList.Add(new WindowQuantityElement(typeof(BaseWindowConstruction)));
                ElementList.Add(new WindowQuantityElement(typeof(BaseWindow)));
                ElementList.Add(new CeilingQuantity());
                ElementList.Add(new ChimneyQuantity());
                ElementList.Add(new RoofQuantity(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape)));

                // Copied only here, so SharedElementList stays null until GetElementList is first
                // called.
                SharedElementList = new List<IQuantityNode>(ElementList);
            }
            return ElementList;
        }
        //----------------------------------------
        public void BuildPrintingTree()
        {
            // Cleared before the environment check, so a document without an environment leaves an
            // empty tree.
            Nodes.Clear();
            BEnvironment objEnvironment = AECManager.GetEnvironment(Application.ActiveDocument);
            if (objEnvironment == null)
                return;
            foreach (BBuilding building in objEnvironment.Buildings)
            {
                string buildingText = building.Props.ObjectName;
                // The root shows the element-list resource text; the building's name appears in
                // each element's label instead.
                TreeNode buildingNode = new TreeNode(ResourceHelper.GetString("strElementListName"));
                buildingNode.Tag = building;
                Nodes.Add(buildingNode);

                // A scratch parent that is never added to the view. Its children are per-type
                // groups whose Name is the type's full name, so Nodes.Find can route elements to
                // them. Because it is created once per building and each story adds another set of
                // same-named groups, Find returns the group added for the first story, so all
                // elements of a type collect there.
                TreeNode storyPlusRoomsNode = new TreeNode("internal");
                foreach (BStory story in building.Stories)
                {
                    string storyText = story.Props.ObjectName;
                    TreeNode nodeStory = new TreeNode(story.Props.ObjectName);
                    foreach (IQuantityNode quantityNodeRoom in SharedElementList)
                    {
                        QuantityNode quantityNodeRoomType = quantityNodeRoom as QuantityNode;
                        // Only catalogue entries deriving from QuantityNode whose parent type is
                        // BStory become groups.
                        if (quantityNodeRoomType != null && quantityNodeRoomType.ParentType == typeof(BStory))
                        {
                            string roomNodeText = Application.GetRegisteredBaseObjectName(quantityNodeRoomType.Type);
                            TreeNode roomNode = new TreeNode(roomNodeText);
                            roomNode.Name = quantityNodeRoomType.Type.FullName;
                            // A match at position 0 is ignored, but FullName puts the namespace
                            // first, so a type such as X.BRoom (match at index 2) gets the
                            // room-plural heading.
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
                        // Every object in the story's foil list is assumed to be a BFoil; any
                        // other type throws InvalidCastException here.
                        BFoil foil = (BFoil)baseObject;
                        for (int i = 0; i < foil.BaseObjectList.Count; i++)
                        {
                            Type t = foil.BaseObjectList[i].GetType();
                            // Objects whose runtime type has no catalogue entry come back as null
                            // and are left out.
                            IQuantityNode node = QuantityNode.FindByNodeType(SharedElementList, t);
                            if (node != null)
                            {
                                TreeNode[] treeNodes = storyPlusRoomsNode.Nodes.Find(node.Type.FullName, true);
                                if (treeNodes.Length > 0)
                                {
                                    // The label is the entry's name for the object, two spaces,
                                    // then story and building, so name N in story S of building B
                                    // reads "N  (S/B)".
                                    TreeNode nodeEntity = new TreeNode(node.GetName(foil.BaseObjectList[i]) + "  (" + storyText + "/" + buildingText + ")");
                                    Guid entGuid = foil.BaseObjectList[i].ObjectGuid;
                                    // A foil object that is not a BaseObject gives null here, and
                                    // the binding is built with that null.
                                    BaseObject obj = foil.BaseObjectList[i] as BaseObject;
                                    QuantityNodeBinding nodeObj = new QuantityNodeBinding(node, obj);
                                    nodeEntity.Tag = nodeObj;
                                    treeNodes[0].Nodes.Add(nodeEntity);
                                }
                            }
                        }
                    }
                }
                // Only groups that received elements contribute, so the empty duplicates from
                // later stories add nothing.
                foreach (TreeNode node in storyPlusRoomsNode.Nodes)
                {
                    if (node.Nodes.Count > 0)
                    {
                        foreach (TreeNode subnode in node.Nodes)
                        {
                            // The group headings themselves are dropped, leaving a flat list
                            // under the root.
                            buildingNode.Nodes.Add(subnode);
                        }
                    }
                }
            }
            // Once filled, the list loses its checkboxes and is fully expanded.
            this.CheckBoxes = false;
            this.ExpandAll();

        }

        //->>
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
            // Returns null rather than an empty group when the snapshot has no BaseWall entry, so
            // a caller must check for null.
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
            this.ResumeLayout(false);
        }
        //----------------------------------------
        private void ProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }
        public enum DisplayOption
        {
            Tree,
            List
        }
    }
}
