using System;
using System.Windows.Forms;
using System.Drawing;

namespace CheckBoxCombo {
	public class CheckComboBox : ComboBox {
		//event handler for this event type
		private EventHandler _CheckStateChanged = null;

		/*The constructor must set the draw mode of the combobox as well as set the new event handlers to the forms draw method and 
		 * to an event handler internal to the combobox that raises the external one.
		*/
		public CheckComboBox() {
			// Owner drawing is needed so every item is painted by Draw with a check box instead of
			// as plain text.
			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.DrawItem += new DrawItemEventHandler(Draw);
			// Each selection change flips the chosen item's check state, so picking the same item
			// twice unticks it again.
			this.SelectedIndexChanged += new EventHandler(HandleSelectedIndexChanged);
			SelectedText = "Select Options";
		}

		//Toggle the check state.
		private void HandleSelectedIndexChanged(object sender, EventArgs e) {
			CheckComboBoxItem item = SelectedItem as CheckComboBoxItem;
			if (item == null) {
				return;
			}
			// The item is changed in place; nothing else stores the check state, so listeners read
			// it back from the sender.
			item.CheckState = !item.CheckState;
			if (this._CheckStateChanged != null) {
				// The item itself, not the combo box, is passed as sender so handlers can see
				// which entry changed.
				this._CheckStateChanged(item, e);
			}
		}

		//Draw a combobox item with a checkbox.
		private void Draw(object sender, DrawItemEventArgs e) {
			//Don't draw anything if nothing is selected
			if (e.Index == -1) {
				return;
			}

			//if the item is not a CheckComboBoxItem (e.g. the default text of the combo box),
			//just draw its text.
			if (!(Items[e.Index] is CheckComboBoxItem)) {
				// Items that are not CheckComboBoxItem are drawn as plain black text at the top
				// left of their bounds, with no check box.
				e.Graphics.DrawString(Items[e.Index].ToString(), Font, System.Drawing.Brushes.Black,
					new PointF(e.Bounds.X, e.Bounds.Y));
			}
			else {//otherwise, we have a real item, and we can draw with its information.				
				//Get the item and draw it with CheckBoxRenderer.
				CheckComboBoxItem it = (CheckComboBoxItem)Items[e.Index];
				// Makes the check box follow the application's visual style rather than the
				// classic look.
				CheckBoxRenderer.RenderMatchingApplicationState = true;
				CheckBoxRenderer.DrawCheckBox(
					e.Graphics,
					new Point(e.Bounds.X, e.Bounds.Y), e.Bounds, it.Text,
					Font, (e.State & DrawItemState.Focus) == 0, (it.CheckState == true ?
						System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal :
						System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal));
			}
		}

		//Attach the check state event.
		public event EventHandler CheckStateChanged {
			// The custom accessors keep subscribers on a private delegate that only
			// HandleSelectedIndexChanged raises.
			add {
				_CheckStateChanged += value;
			}
			remove {
				_CheckStateChanged -= value;
			}
		}
	}
}
