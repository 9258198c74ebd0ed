/*
 * Shows a drop-down list of hatch patterns in which each entry is painted as a swatch of its
 * HatchStyle instead of as text. The list is filled only through ISupportInitialize: BeginInit
 * empties Items and EndInit adds every value of the HatchStyle enum, so code that creates the
 * control must call both to get any entries.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace Brivelin.CyGUI.Controls

{
	/// <summary>
	/// ComboBox for HatchStyle.
	/// </summary>
	[ToolboxBitmap(typeof(HatchStyleComboBox), "Brivelin.CyGUI.Controls.HatchStyleComboBox.bmp"), ToolboxItem(true)]
	public class HatchStyleComboBox : ComboBox, ISupportInitialize
	{
		#region Constructors
		public HatchStyleComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			DrawMode = DrawMode.OwnerDrawVariable;
		} // HatchStyleComboBox
		#endregion


		#region ISupportInitialize Members
		public void BeginInit()
		{
			Items.Clear();
		} // BeginInit

		public void EndInit()
		{
			PopulateList();
		} // EndInit
		#endregion // ISupportInitialize members


		#region Properties
		[DefaultValue(typeof(HatchStyle), "BackwardDiagonal")]
		[Browsable(false)]
		[Description("Retrieves the currently selected HatchStyle.")]
		public HatchStyle SelectedHatchStyle
		{
			// With nothing selected the getter reports BackwardDiagonal, which matches the
			// DefaultValue attribute.
			get { return SelectedItem == null ? HatchStyle.BackwardDiagonal : (HatchStyle)SelectedItem; }
			set
			{
				if(SelectedItem == null || (HatchStyle)SelectedItem != value)
				{
					SelectedItem = value;
				}
			} // set
		} // SelectedHatchStyle


		/// <summary>
		/// Hidden from designer serialization so the entries that EndInit adds are not written into
		/// generated code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		new public ComboBox.ObjectCollection  Items
		{
			get { return base.Items; }
		} // Items
		#endregion // Properties


		#region Overrides
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if(e.Index > -1)
			{
				HatchBrush hb = null;
				// A selected entry draws the black hatch over LightSteelBlue, and any other entry
				// draws it over white.
				if((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
					hb = new HatchBrush((HatchStyle)Items[e.Index], Color.Black, Color.LightSteelBlue);
				}
				else
				{
					hb = new HatchBrush((HatchStyle)Items[e.Index], Color.Black, Color.White);
				}

				if(hb != null)
				{
					e.Graphics.FillRectangle(hb, e.Bounds);
					hb.Dispose();
				}
			} // if

			base.OnDrawItem(e);
		} // OnDrawItem
		#endregion // Overrides


		#region Helper functions
		void PopulateList()
		{
			Array HatchStyleList = Enum.GetValues(typeof(HatchStyle));

			foreach(object o in HatchStyleList)
			{
				Items.Add(o);
			}
		} // PopulateList
		#endregion // Helper functions
	} // class HatchStyleComboBox
} // namespace Brivelin.CyGUI.Controls
