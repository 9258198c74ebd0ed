/*
 * A split button that drops down a StructuredListView showing the items under RootItem and lets
 * the user pick a leaf item. The list view and its popup are made on the first ShowDropDown; later
 * RootItem sets are forwarded to it. When the popup opens, the current SelectedItem is selected
 * and the list gets focus; a double click on a leaf sets SelectedItem and closes the popup, and
 * Escape closes it with no change. Setting SelectedItem updates the button text, image and tooltip
 * and, once the list view exists, raises SelectionChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.PrilaZo.Drawing;
using Brivelin.PrilaZo.IO;


namespace Brivelin.CyGUI.Controls
{

    [ToolboxItem(true), DefaultEvent("SelectionChanged")]
    public class StructuredObjectSelector : DropDownSplitButton
    {
        #region Static Fields

        /// <summary>
        /// Both images are static, so they are loaded once and shared by every instance.
        /// </summary>
        private static readonly System.Drawing.Image okImage = ResourceHelper.LoadBitmap("imgFileSelectOk");

        private static readonly System.Drawing.Image warnImage = ResourceHelper.LoadBitmap("imgFileSelectWarn");

        #endregion

        #region 成员变量 

        /// <summary>
        /// 列表的根项
        /// </summary>
        private StructuredListViewItem rootItem;

        private StructuredListViewItem selectedItem;

        private StructuredListView listView;

        /// <summary>
        /// ToolTip可以覆盖按钮上限制的字数。
        /// 在这里，只有浏览按钮用到了
        /// </summary>
        private readonly ToolTip toolTip;

        /// <summary>
        /// Backing field of the SelectionChanged event; the custom accessors below update it.
        /// </summary>
        private SelectionChangedEventHandler selectionChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// 浏览按钮为用户提供组件显示文本等元数据
        /// </summary>
        public StructuredObjectSelector()
        {
            InitializeComponent();

            toolTip = new ToolTip();
            toolTip.InitialDelay = 300;
            // Long text is cut with an ellipsis on the button; the tooltip set in SelectedItem
            // still shows it in full.
            textFormatFlags = TextFormatFlags.EndEllipsis;///文本溢出时显示省略号
        }
        #endregion

        #region Protected Method Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }

        ///显示下拉列表控件
        protected override void ShowDropDown()
        {
            if (ControlContainer == null)
            {
                // The list view is created on the first drop-down with the root item current at
                // that moment; a later RootItem set is passed on to it.
                listView = new StructuredListView { BorderStyle = BorderStyle.FixedSingle, Height = 480, Width = 200, RootItem = rootItem };
                //这个控件的大小可以自定义
                listView.KeyDown += new KeyEventHandler(OnStructuredListViewKeyDown);///键盘事件处理，escape退出
                // A double click is the only way in this control to pick an item from the list.
                listView.DoubleClick += new EventHandler(SelectAndClose);

                ControlContainer = new DropDownControlContainer(listView);

                if (ControlContainer != null)
                {
                    // Selection is restored on Opened, when the list view is shown and can take
                    // focus.
                    ControlContainer.Opened += new EventHandler(OnPopupOpened);
                }
            }
            base.ShowDropDown();
        }
        #endregion

        #region Private  Method Members
        /// <summary>
        /// 根据当前选中项来设置下拉选择窗口的默认选择值
        /// </summary>
        /// <param name="_sender"></param>
        /// <param name="_e"></param>
        private void OnPopupOpened(object _sender, EventArgs _e)
        {
            // Focus moves to the list only when the item was found and selected, so the arrow keys
            // start from the current choice.
            if (listView != null && listView.SelectItem(selectedItem))
                listView.Focus();//选中后获得焦点，可以用上下键浏览
        }
        /// <summary>
        /// 双击时选中当前项并关闭下拉窗口
        /// </summary>
        /// <param name="_sender"></param>
        /// <param name="_e"></param>
        private void SelectAndClose(object _sender, EventArgs _e)
        {

            // Nothing happens when no row is selected.
            if (listView.SelectedItems.Count > 0)
            {
                StructuredListViewItem structuredListViewItem = listView.SelectedItems[0] as StructuredListViewItem;
                // Items with children are not accepted, so double-clicking a parent leaves the
                // selection and the popup as they are.
                if (structuredListViewItem != null && !structuredListViewItem.HasChildren)
                {
                    SelectedItem = structuredListViewItem;///得到双击时对应的值
                    controlContainer.Close();///为了控件关闭，随着button显示对应的text变化
                }
            }
        }
        //操作处理
        private void OnStructuredListViewKeyDown(object _sender, KeyEventArgs _e)
        {
            // Escape closes the popup without changing SelectedItem.
            if (_e.KeyCode == Keys.Escape)

                controlContainer.Close();///控件关闭
        }
        /// <summary>
        /// Raises the SelectionChanged event.
        /// </summary>
        /// <param name="e">the SelectionChangedEventArgs arguments.</param>
        protected virtual void FireSelectionChanged(StructuredItemEventArgs e)
        {
            // Subclasses can override this to act on a selection before or instead of the
            // handlers.
            if (selectionChanged != null)
                selectionChanged(this, e);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StructuredObjectSelector));

            this.SuspendLayout();

            resources.ApplyResources(this, "$this");
            SplitButton = false;

            this.ResumeLayout(false);
        }
        #endregion

        #region 属性 

        /// <summary>
        /// Occurs when the user selected a file.
        /// </summary>  
        [Description("Occurs when the user selected a file.")]
        public event SelectionChangedEventHandler SelectionChanged
        {
            add
            {
                // The add loop combines the new handler with the current list and stores it only
                // if no other thread changed the field meanwhile; if one did, it retries with the
                // newer value.
                SelectionChangedEventHandler handler = selectionChanged;
                SelectionChangedEventHandler comparand;
                do {
                    comparand = handler;
                    SelectionChangedEventHandler combined = (SelectionChangedEventHandler) System.Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<SelectionChangedEventHandler>(ref selectionChanged, combined, comparand);
                }while((object) handler != (object) comparand);
                
            }

            remove
            {
                // The remove loop uses the same compare-and-swap retry, so concurrent adds and
                // removes never lose a handler.
                SelectionChangedEventHandler handler = selectionChanged;
                SelectionChangedEventHandler comparand;
                do
                {
                    comparand = handler;
                    SelectionChangedEventHandler remaining = (SelectionChangedEventHandler)System.Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<SelectionChangedEventHandler>(ref selectionChanged, remaining, comparand);
                } while ((object)handler != (object)comparand);
            }
        }

        /// <summary>
        /// 获取或设置当前选中的项
        /// </summary>  
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public StructuredListViewItem SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                selectedItem = value;///保存一份item的参数
                if (selectedItem != null)
                {
                    // The item text becomes the button text, shown with the ok image.
                    Text = selectedItem.Text;///默认的Text是为null，没有设置默认值
                    Image = okImage;///当选中一个元素的时候，显示确认图片
                }
                else
                {
                    // With no selection the button shows a resource string and the warning image.
                    Text = ResourceHelper.GetString("strNoFileSelection");
                    Image = warnImage;
                }
                toolTip.SetToolTip(this, Text);
                if (listView != null)
                {
                    // The event fires only once the list view exists, so setting SelectedItem
                    // before the first drop-down changes the button quietly.
                    FireSelectionChanged(new StructuredItemEventArgs(selectedItem));///通知选中项已改变
                }
            }

        }
        [Browsable(false)]///是否显示
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]///设计器时，是否序列显示
        public StructuredListViewItem RootItem///得到list值
        {
            get { return rootItem; }
            set
            {
                // The value is kept for the list view to be made later, and passed on at once if
                // it already exists.
                rootItem = value;
                if (listView != null)
                    listView.RootItem = value;
            }
        }
        #endregion

    }
}
