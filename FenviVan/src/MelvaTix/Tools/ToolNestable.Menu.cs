using System;
using System.Windows.Forms;

namespace FenviVan.MelvaTix.Tools {

	/// <summary>
	/// The context menu of the nestable tools: the tools that select (beams, planes, lines) keep the
	/// menu they are handed on a right click to add their own entries to it.
	/// </summary>
	public partial class ToolNestable {

		/// <summary>
		/// The context menu handed to the tool by the last right click (null before one).
		/// </summary>
		protected ContextMenu menu;

		/// <summary>
		/// The exit entry of the context menu. The tools that offer it call this first and then pop
		/// themselves from the tool stack with the result they give back to the tool below; the base
		/// tool has nothing of its own to end.
		/// </summary>
		public virtual void Menu_ExitClick(object sender, EventArgs e) {
		}
	}
}
