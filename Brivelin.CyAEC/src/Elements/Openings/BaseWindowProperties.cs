using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.OpeningConstruction;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Size and sill height of a window, the object file it is shown with and its hinge side.
	/// </summary>
	[Serializable]
	public class BaseWindowProperties : OpeningObjectProperties
	{
		private string objectFile = string.Empty;
		private bool leftHinge = true;
		private bool choosableHinge = true;

		public BaseWindowProperties()
			: base(typeof(BaseWindow), (int)OpeningType.Window, 1.01, 1.26, 0.9)
		{
		}

		/// <summary>
		/// The window properties of another element type (a roof window).
		/// </summary>
		protected BaseWindowProperties(Type baseObjectType, int subType, double width, double height, double parapetHeight)
			: base(baseObjectType, subType, width, height, parapetHeight)
		{
		}

		public BaseWindowProperties(BaseWindowProperties source)
			: base(source)
		{
			objectFile = source.objectFile;
			leftHinge = source.leftHinge;
			choosableHinge = source.choosableHinge;
		}

		protected BaseWindowProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			objectFile = info.GetString("ObjectFile");
			leftHinge = info.GetBoolean("LeftHinge");
			choosableHinge = info.GetBoolean("ChoosableHinge");
		}

		/// <summary>
		/// The 3D object file the window is shown with, or empty.
		/// </summary>
		public string ObjectFile
		{
			get { return objectFile; }
			set { objectFile = value ?? string.Empty; }
		}

		public bool LeftHinge
		{
			get { return leftHinge; }
			set { leftHinge = value; }
		}

		/// <summary>
		/// True when the user may choose the hinge side.
		/// </summary>
		public bool ChoosableHinge
		{
			get { return choosableHinge; }
			set { choosableHinge = value; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			BaseWindowProperties props = (BaseWindowProperties)destination;
			props.objectFile = objectFile;
			props.leftHinge = leftHinge;
			props.choosableHinge = choosableHinge;
		}

		public override object Clone()
		{
			return new BaseWindowProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("ObjectFile", objectFile);
			info.AddValue("LeftHinge", leftHinge);
			info.AddValue("ChoosableHinge", choosableHinge);
		}
	}
}
