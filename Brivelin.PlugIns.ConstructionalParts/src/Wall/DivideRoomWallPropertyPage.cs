/*
 * Lets the user edit the first wall face line properties of a BaseWallProperties object that is
 * supplied as the page's Data, through the prvLineProps preview. OnInitDialogPage loads the
 * preview, and UpdateDialogData copies values between the preview and the data in the direction
 * its flag selects.
 */
#region Imports

using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;


#endregion

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	/// <summary>
	/// Summary description for DivideRoomWallPropertyPage.
	/// </summary>
	public partial class DivideRoomWallPropertyPage : CyUserDialogPage
	{
		public DivideRoomWallPropertyPage()
		{
			InitializeComponent();
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			var props = Data as BaseWallProperties;

			// When Data is not wall properties, the method returns before base initialisation
			// runs.
			if (props == null)
			{
			  return;
			}

			prvLineProps.LineProperties = props.WallFaceLineProps[0];
			
			base.OnInitDialogPage (sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
			// This flag blocks re-entrant calls while a copy is in progress.
			if (updatingDialogData) {
				return UpdateDialogDataResult.Nothing;
			}

			var props = Data as BaseWallProperties;

			if (props == null) {
				return UpdateDialogDataResult.Failed;
			}

			updatingDialogData = true;
			UpdateDialogDataResult result;

			// True writes the preview into the data; false refreshes the preview from the data.
			if (updateDialogData)
			{
			  var faceProp = props.WallFaceLineProps[0];
			  faceProp.CopyValuesFrom(prvLineProps.LineProperties);

			  result = UpdateDialogDataResult.Updated;
			}
			else
			{
			  prvLineProps.LineProperties.CopyValuesFrom(props.WallFaceLineProps[0]);

			  result = UpdateDialogDataResult.Succeeded;
			}

			updatingDialogData = false;

			return result;
		}
	}
}
