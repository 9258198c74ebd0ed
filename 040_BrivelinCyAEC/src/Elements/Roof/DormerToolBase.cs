using System;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// Base of the tools that insert dormers of one shape into a roof: the roof surfaces the
	/// tools pick on are gathered once and shared by them until a roof changes.
	/// </summary>
	public abstract class DormerToolBase : Tool
	{
		/// <summary>
		/// The roof surfaces the dormer tools pick on; null until a tool gathers them.
		/// </summary>
		public static List<AECRoofSurface> mSurfaces;

		protected eDormerTypes dormerType;

		protected DormerToolBase(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, eDormerTypes dormerType)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			this.dormerType = dormerType;
		}

		/// <summary>
		/// A roof changed: the surfaces are gathered anew by the next tool that picks.
		/// </summary>
		public static void ClearRoofSurfaceBuffer()
		{
			mSurfaces = null;
		}
	}
}
