/*
 * Pushes a new ToolAssignProperties for the source object onto the active document's tool stack,
 * or does nothing without an active document.
 */
namespace Brivelin.CyCore.Editing.AssignProperties
{
	public static class AssignProperties
	{
		#region Public Methods
		public static void AssignObjectProperties(IBaseObject sourceObject)
		{
			Document doc = Application.ActiveDocument;
			if (doc == null)
			{
				return;
			}
			ToolAssignProperties tool = new ToolAssignProperties(doc, sourceObject);
			doc.ToolStack.Push(tool, true);
		} 
		#endregion
	}
}
