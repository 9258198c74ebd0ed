using System.Windows.Forms;
using System.ComponentModel;

namespace Brivelin.CyGUI.Controls
{
	[ToolboxItem ( true )]
	public class TitleComboBox : System.Windows.Forms.ComboBox, ISupportInitialize
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public TitleComboBox () : base ()
		{
			this.DropDownStyle = ComboBoxStyle.DropDown;
		} // TitleComboBox ()

		/// <summary>
		/// For ISupportInitialize.
		/// </summary>
		public void BeginInit ()
		{
			// Clears the items at the start of designer initialization.
			this.Items.Clear ();
		} // BeginInit ()

		/// <summary>
		/// For ISupportInitialize, insert default titles.
		/// </summary>
		public void EndInit ()
		{
			// Clears titles serialized by the designer, so they don't add to the defaults.
			this.Items.Clear ();
			InitializeTitles ();
		} // EndInit ()

		/// <summary>
		/// insert the default titles.
		/// </summary>
		void InitializeTitles ()
		{
			// The items are localized strings, so their text depends on the current UI culture
			// when EndInit runs.
			this.Items.Add ( ResourceHelper.GetString ( "strTitleMan" ) );
			this.Items.Add ( ResourceHelper.GetString ( "strTitleWoman" ) );
		}

	} // TitleComboBox
}
