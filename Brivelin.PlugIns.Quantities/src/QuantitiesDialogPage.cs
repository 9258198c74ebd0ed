using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.Quantities
{
	/// <summary>
	/// QuantitiesDialogPage
	/// </summary>
	public class QuantitiesDialogPage : CyUserDialogPage, ICyDialogHelpProvider
	{
		#region ICyDialogHelpProvider Members

		/// <summary>
		/// Returns the help file for this dialog.
		/// </summary>
		public string HelpFile
		{
			get { return ResourceHelper.GetString( "strHelpFileName" ); }
		}

		/// <summary>
		/// Returns the help page for this type of dialog.
		/// </summary>
		public string HelpPage
		{
			// The help page key is the full type name, so a subclass gets its own page and
			// renaming the class changes the key.
			get { return GetType().FullName; }
		}

		/// <summary>
		/// Returns the help type for this dialog.
		/// </summary>
		public DialogHelpType HelpType
		{
			get { return DialogHelpType.Default; }
		}

		#endregion
	}
}
