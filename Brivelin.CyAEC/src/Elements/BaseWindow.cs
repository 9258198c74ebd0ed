using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Text;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A window: its pane closes the opening.
	/// </summary>
	[Serializable]
	public class BaseWindow : BaseOpening, IChildTextProvider
	{
		/// <param name="placement">Places the opening (a plan import): its translation plus the
		/// insertion point, on the wall's lower level; null to take the insertion point alone.</param>
		public BaseWindow(Document doc, BaseWall wall, Transform3D placement, Vector3 insertionPoint, System.Collections.IEnumerable properties, bool cloneProperties)
			: base(doc, wall, null, placement == null ? insertionPoint : PlacedOrigin(placement, insertionPoint, wall), properties, cloneProperties)
		{
		}

		public BaseWindow(BaseWindow source)
			: base(source)
		{
		}

		protected BaseWindow(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public BaseWindowProperties WindowProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseWindowProperties), true) as BaseWindowProperties; }
		}

		protected override double PaneThickness
		{
			get { return 0.06; }
		}

		public override object Clone()
		{
			BaseWindow clone = new BaseWindow(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseWindow(this);
		}

		/// <summary>
		/// How the window is shown in the plan, or null.
		/// </summary>
		public WindowRepresentationProperties WindowRepresentationProps
		{
			get { return objectProps.GetTypedObject(typeof(WindowRepresentationProperties)) as WindowRepresentationProperties; }
		}

		/// <summary>
		/// The size of the window's model file, or null.
		/// </summary>
		public Vector3 ObjectSize
		{
			get { return ModelSize(WindowProps == null ? null : WindowProps.ObjectFile); }
		}

		#region IChildTextProvider

		/// <summary>
		/// The sill text: the sill height in metres, e.g. "SH 0.90", with width and height when
		/// the representation asks for them ("1.20/1.40 SH 0.90").
		/// </summary>
		public string GetAutoText(int childTextIndex)
		{
			string text = String.Format("SH {0:0.00}", Level);
			WindowRepresentationProperties props = WindowRepresentationProps;
			if (props != null && props.ShowSillTextDimension)
				text = String.Format("{0:0.00}/{1:0.00} {2}", Width, Height, text);
			return text;
		}

		/// <summary>
		/// Beside the window, half a metre in front of its middle.
		/// </summary>
		public Vector3 GetAutoPosition(int childTextIndex)
		{
			Vector3 offset = new Vector3(0.0, -0.5, 0.0);
			offset.RotateZ(RefNormalRotationZ);
			Vector3 origin = transformation.Matrix.Origin;
			return new Vector3(origin.x + offset.x, origin.y + offset.y, 0.0);
		}

		public double GetAutoAngle(int childTextIndex)
		{
			return RefNormalRotationZ;
		}

		public HAlignment GetAutoHAlign(int childTextIndex)
		{
			return HAlignment.Center;
		}

		public VAlignment GetAutoVAlign(int childTextIndex)
		{
			return VAlignment.Top;
		}

		#endregion
	}
}
