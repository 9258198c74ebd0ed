/*
 * Adds the document constructor, the selection display and the change handling of the crease
 * element. Selecting or deselecting marks every edge of its 2D area visualization and drops the
 * wire, which is rebuilt only while the crease is selected. Every modification event rebuilds the
 * solid geometry after the base handling.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;


namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// RoofCrease: the rest of the crease element of BaseRoofCrease.cs.
	/// </summary>
	public partial class BaseRoofCrease
	{
		// construction
		public BaseRoofCrease(Document doc)
			: base(doc)
		{
		}


		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info,context);
		}

		protected override void SetVisuSelection(bool selected)
		{
			try
			{
				// Only a Graph2DArea visualization has its edges marked; for any other
				// visualization only the wire step below runs.
				Graph2DArea visu = this.Visualization as Graph2DArea;
				if (visu != null)
				{
					for (int i = 0; i < visu.Edge3DList.Count; i++)
					{
						ColoredEdge3D e3d = visu.Edge3DList[i] as ColoredEdge3D;
						e3d.Selected = selected;
					}
				}

				// The old wire is destroyed before a new one is created, so reselecting replaces
				// it.
				DestroyWire();
				if (selected)
				{
					CreateWire();
				}
			}
			catch (Exception ex)
			{
				// Errors are logged with their stack trace and are not passed on to the caller.
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}

		// events
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			try
			{
				// Geometry is rebuilt for every event kind, after the base class has handled the
				// event.
				base.UpdateModified(eventArgs);
				BaseObjectEventDescription description = eventArgs.Description;

				{
					ConstructSolidGeometry();
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}

	}
}
