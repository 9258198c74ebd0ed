/*
 * Shows each quantity node from QuantitySurvey.GetlElementList as a checked item in a
 * single-column list and keeps QuantitySurvey.elementListSnapshot in step as the user ticks or
 * clears items. The constructor fills the list while QuantitySurvey.isDirty is true, so the check
 * handler ignores the initial checks, then clears the flag. A second, small class pairs a quantity
 * node with a base object.
 */
#region
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
#endregion

namespace Brivelin.PlugIns.QuantitySurvey
{
    public class QuantityElementsListView : ListView
    {
        #region Fields

        private System.ComponentModel.IContainer components = null;
        private ColumnHeader columnHeader1;

        #endregion

        #region Constructors

        public QuantityElementsListView()
        {
            // Set before any item is added so that CheckItem, already wired by
            // InitializeComponents, returns early while items are checked below.
            QuantitySurvey.isDirty = true;
            InitializeComponents();
            List<IQuantityNode> list = QuantitySurvey.GetlElementList();
            // The single header-less column spans the whole control, and Resized keeps it that
            // way.
            columnHeader1.Width = this.Width;
            ListViewItem item;
            foreach (IQuantityNode node in list)
            {
                item = new ListViewItem(Brivelin.CyCore.Application.GetRegisteredBaseObjectName(node.Type));
                // Fallback text only for the three type names below; a node of any other
                // unregistered type keeps empty text.
                if (string.IsNullOrEmpty(item.Text))
                {
                    if (node.Type.Name == "BBuilding")
                        item.Text = ResourceHelper.GetString("strBuildingSingular");
                    else if (node.Type.Name == "BStory")
                        item.Text = ResourceHelper.GetString("strStoryPlural");
                    else if (node.Type.Name == "BRoom")
                        item.Text = ResourceHelper.GetString("strRoomPlural");
                }
                item.Tag = node;
                item.Checked = true;

                this.Items.Add(item);
                // Switches from the Details view set in InitializeComponents to List once any item
                // is added; an empty node list leaves Details.
                this.View = View.List;
            }
            QuantitySurvey.isDirty = false;
        }
        #endregion

        #region Methods

        private void Resized(object sender, EventArgs e)
        {
            columnHeader1.Width = this.Width;
        }

        private void CheckItem(object sender, ItemCheckedEventArgs e)
        {
            // Skips snapshot changes while the constructor is still populating the list.
            if (QuantitySurvey.isDirty)
                return;
            if (!e.Item.Checked)
            {
                // Unchecking removes the node stored in the item's Tag from the shared snapshot.
                QuantitySurvey.elementListSnapshot.Remove((IQuantityNode)e.Item.Tag);
                return;
            }
            IQuantityNode node = (IQuantityNode)e.Item.Tag;
            // The check prevents duplicate entries when an item is checked again.
            if (!QuantitySurvey.elementListSnapshot.Contains(node))
            {
                QuantitySurvey.elementListSnapshot.Add(node);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponents()
        {
            this.columnHeader1 = new ColumnHeader();
            this.SuspendLayout();
            this.CheckBoxes = true;
            this.Columns.AddRange(new ColumnHeader[] { this.columnHeader1 });
            this.FullRowSelect = true;
            this.GridLines = true;
            this.HeaderStyle = ColumnHeaderStyle.None;
            this.View = View.Details;
            // Both handlers are attached here, before the constructor adds items, which is why the
            // isDirty guard is needed.
            this.ItemChecked += new ItemCheckedEventHandler(CheckItem);
            this.SizeChanged += new EventHandler(Resized);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

namespace NodeBindings
{
    /// <summary>
    /// Holds a quantity node together with a base object; both references can be replaced through
    /// the properties.
    /// </summary>
    internal class QuantityNodeBinding
    {
        #region Fields
        private IQuantityNode mQualNode;
        private IBaseObject mBaseObj;
        #endregion
        #region Constructor
        internal QuantityNodeBinding(IQuantityNode qualNode, IBaseObject baseObj)
        {
            mQualNode = qualNode;
            mBaseObj = baseObj;
        }
        #endregion

        #region Properties

        internal IQuantityNode QualNode
        {
            get { return mQualNode; }
            set { mQualNode = value; }
        }
        internal IBaseObject BaseObj
        {
            get { return mBaseObj; }
            set { mBaseObj = value; }
        }
        #endregion
    }
}
