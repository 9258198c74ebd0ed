/*
 * Fills an image combo box with one entry per child label type: the enum's default value followed
 * by four named types. Each entry shows the bitmap resource named "imgLabelType" plus the type's
 * name and carries the type as its value.
 */
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyCore.Text
{
	public class LabelTypeComboBox : ImageComboBox
	{
		public void InitializeContent()
		{
			this.Items.Clear();

			var types = new[] 
            {
                default(ChildTextLabelType),
                ChildTextLabelType.BaseLine,
                ChildTextLabelType.RoundBoxItemText,
                ChildTextLabelType.RoundBox,
                ChildTextLabelType.Rect
            };

			AddTypes(types);
		}

		#region Class Internals
		#region Non-Public Methods

		private void AddTypes(ChildTextLabelType[] types)
		{
			this.Items.Clear();
			foreach (var type in types)
			{
				this.Items.Add(
                    new ImageComboBoxItem("",
                            ResourceHelper.LoadBitmap("imgLabelType" + type),
                            type
                        ));
			}
		}
		#endregion
		#endregion
	}
}
