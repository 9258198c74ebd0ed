/*
 * Holds a control shown as a toolbox tab, together with its caption, its image and a lookup key
 * derived from the caption. None of these can change after construction.
 */
using System.Windows.Forms;

namespace Brivelin.CyCore.PlugIn
{
	public class ToolboxItemData
	{
		#region Variables
		
		private Control _Control = null;
        private string _Key = null;
        private string _Text = null;
        private System.Drawing.Image _Image = null;

		#endregion

		#region Constructor
		
		public ToolboxItemData(Control control, string tabText, System.Drawing.Image tabImage)
		{
			this._Control = control;
			// For example, tab text "Layers" gives "ToolboxLayers", and a null caption gives just
			// "Toolbox".
			this._Key = "Toolbox"  + tabText;
			this._Text = tabText;
            this._Image = tabImage;
        }

		#endregion

		#region Public Properties

		public Control Control
		{
			get { return this._Control; }
		}
		
		public string Key
		{
			get { return this._Key; }
		}
		
		public string Text
		{
			get { return this._Text; }
		}

        public System.Drawing.Image Image
		{
            get { return this._Image; }
        }
        
		#endregion
    }
}
