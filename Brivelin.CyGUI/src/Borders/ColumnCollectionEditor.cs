/*
 * Designer collection editor for a ControlListView's columns. After an edit it refreshes the
 * control so the changed columns are repainted. Each new column gets the first unused name of the
 * form "ColumnN".
 */
namespace Borders {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms;

    using Brivelin.CyGUI.Controls.ControlListView;

    internal class ColumnCollectionEditor : CollectionEditor {
        
        /// <summary>
        /// Kept for the life of the editor and never reset, so numbering goes on from the last name
        /// handed out.
        /// </summary>
        private int nameCount = 1;
        
        public ColumnCollectionEditor(Type type) : base(type) {
            
        }

        public override object EditValue(ITypeDescriptorContext context,
                                         IServiceProvider isp, object value) {

            // Resolves to null when the edited object is not a ControlListView, and then no
            // refresh happens.
            ControlListView ctrl = (context.Instance as ControlListView);
            object ob = base.EditValue(context, isp, value);

            if (ctrl != null) {
                ctrl.Refresh();
            }
            return ob;
        }
        
        protected override object CreateInstance(Type itemType) {
            object[] arr;
            string name;
            arr = GetItems(Context.PropertyDescriptor.GetValue(Context.Instance));
            // Example: the collection holds Column1 and Column2 and nameCount is 1. Column1 and
            // Column2 are found, Column3 is free, and nameCount ends at 4.
            do {
                name = "Column" + nameCount;
                nameCount++;
            } while (HasColumnNamed(arr, name));

            object obj = base.CreateInstance(itemType);
            CLVColumn column = obj as CLVColumn;
            // Items of another type keep whatever name the base editor gave them.
            if (column != null) {
                column.Name = name;
            }
            return obj;
        }        

        /// <summary>
        /// Skips items that are not CLVColumn and compares names with exact, case-sensitive
        /// equality.
        /// </summary>
        private static bool HasColumnNamed(object[] items, string name) {
            foreach (object item in items) {
                CLVColumn c = item as CLVColumn;
                if (c != null && c.Name == name) {
                    return true;
                }
            }
            return false;
        }
    }
}
