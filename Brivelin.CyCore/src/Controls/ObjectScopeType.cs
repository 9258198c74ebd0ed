using System.Windows.Forms;

namespace Brivelin.CyCore.Controls
{
	/// <summary>
	/// Selects which foilsets an operation covers.
	/// </summary>
	public enum ObjectScopeType
	{
		OwnerFoil, // all foilsets of the active model
		AllFoils,  // only all foilsets of the document
		ChosenFoils // only the foilsets of the selected foils
	}
}
