namespace CheckBoxCombo {
	/// <summary>
	/// One tickable entry of a CheckComboBox; Tag can carry any caller object alongside the text.
	/// </summary>
	public class CheckComboBoxItem {
		private bool _isChecked = false;
		private object _tag = null;
		private string _text = "";

		public CheckComboBoxItem(string text, bool initialCheckState) {
			_isChecked = initialCheckState;
			_text = text;
		}

		public bool CheckState {
			get {
				return _isChecked;
			}
			set {
				_isChecked = value;
			}
		}

		public string Text {
			get {
				return _text;
			}
			set {
				_text = value;
			}
		}

		public object Tag {
			get {
				return _tag;
			}
			set {
				_tag = value;
			}
		}

		//Return this so that instead of getting the typename to show on the combobox when the checkcomboboxitem is selected, "(select options)" is shown instead.
		public override string ToString() {
			// The text shown in the closed box is always the same placeholder, whichever item is
			// selected; the item's own text is drawn only in the list.
			return "Select Options";
		}

	}
}
