using Brivelin.CyGUI.Base;
using ResourceHelpers;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.RoofConsEx.DortaRo.Elements.RoofEdit
{
	/// <summary>
	/// Empty user control; it holds only the designer container.
	/// </summary>
	public class RoofVergeMainPage
        :System.Windows.Forms.UserControl
	{
        
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public RoofVergeMainPage()
		{
			// This call is required by the Designer.
			InitializeComponent();			
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on explicit disposal, never from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
