/*
 * Base class for a tool's options panel. It stores the owning tool and an optional-control flag,
 * both fixed at construction and exposed read-only, so subclasses reach their tool through
 * ParentTool.
 */
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyVisu.Public;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath;


namespace Brivelin.CyCore.Tools
{
	/// <summary>
	/// Summary description for ToolOptionsControl.
	/// </summary>
	public class ToolOptionsControl : System.Windows.Forms.UserControl
	{
		private readonly Tool		parentTool = null;
		private readonly bool		optionalControl;

		/// <summary>
		/// Default constructor
		/// </summary>
		public ToolOptionsControl() : this(null, false) {}

		/// <summary>
		/// Constructor
		/// </summary>
		public ToolOptionsControl(Tool parentTool) : this(parentTool, false) {}

		/// <summary>
		/// Constructor
		/// </summary>
		public ToolOptionsControl(Tool parentTool, bool optionalControl)
		{
			// The parameterless and one-argument constructors both pass false for optionalControl,
			// and parentTool may be null, so subclasses must check ParentTool before use.
			this.parentTool = parentTool;
			this.optionalControl = optionalControl;
		}

		public Tool ParentTool
		{
			get { return parentTool; }
		}

		public bool OptionalControl
		{
			get { return optionalControl; }
		}
	}
}
