using Brivelin.CyMath;
using Brivelin.CyCore.Tools;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Cursors
{
	/// <summary>
	/// Definition of a cursor for <see cref="ToolMaterial"/>.
	/// </summary>
	public class CursorMaterial : Cursor
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="tool">Tool, must be kind of <see cref="CyCore.Tools.ToolMaterial"/>.</param>
		public CursorMaterial(CyCore.Tools.Tool tool) : base(tool)
		{
			visuObject=SceneManager.CreateGroupNode();
			// Locking dispose lets the node be cleared and re-added on every Draw3D without being
			// freed.
			visuObject.LockDispose=true;
		}
		
		#region Cursor overrides
		/// <see cref="Cursor.Draw3D"/>
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			ViewMap3D viewMap3D=viewMap as ViewMap3D;
			if (viewMap3D==null)
			{
				return;
			}

			if (visuObject==null)
			{
				return;
			}

			// The lines are rebuilt on every draw, so only the current crosswire is shown.
			visuObject.Lines3D.Clear();
			DrawCrosswire3D(point);
			viewMap3D.AddVisuObject(visuObject);
		}
		#endregion
	}
}
