using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath.Collections;
using Brivelin.CyAEC.Materials;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// Base of the properties of every building element.
	/// </summary>
	[Serializable]
	public abstract class AECProperties : BaseProperties, ICyDialogPageProvider
	{
		/// <summary>
		/// The materials of the element's parts, indexed by their material indices.
		/// </summary>
		protected AECMaterialList materials = new AECMaterialList();

		protected AECProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
		}

		protected AECProperties(AECProperties source)
			: base(source)
		{
			if (source != null)
				materials = source.materials.Copy();
		}

		protected AECProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			materials = (AECMaterialList)info.GetValue("Materials", typeof(AECMaterialList));
		}

		/// <summary>
		/// The materials of the element's parts.
		/// </summary>
		public AECMaterialList Materials
		{
			get { return materials; }
		}

		private Transform3DList textureTransforms;

		/// <summary>
		/// One texture transformation per material, as the material pages select them; elements
		/// that keep their own list override this.
		/// </summary>
		public virtual Transform3DList TextureTransformList
		{
			get
			{
				if (textureTransforms == null)
					textureTransforms = new Transform3DList();
				while (textureTransforms.Count < Materials.Count)
					textureTransforms.Add(new Brivelin.CyMath.Transform3D());
				return textureTransforms;
			}
		}

		/// <summary>
		/// Gives the element the default materials of its parts from the material database.
		/// Elements with materials override this.
		/// </summary>
		public virtual void CreateDefaultMaterials()
		{
		}

		/// <summary>
		/// Copies the name and copies of the materials and their texture transformations to
		/// properties of the same kind.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			AECProperties props = destination as AECProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'AECProperties'.");
			props.objectName = objectName;
			props.materials = materials.Copy();
			Transform3DList transforms = props.TextureTransformList;
			if (transforms != null)
				transforms.CopyValuesFrom(TextureTransformList);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Materials", materials);
		}

		/// <summary>
		/// Properties of an element that carries no behaviour flags of its own (the trim cuts of
		/// RoofConsEx): the plain element type, subtype 0.
		/// </summary>
		protected AECProperties(Type baseObjectType, ObjectBehaviorFlags flags)
			: this(baseObjectType, (int)flags)
		{
		}

		/// <summary>
		/// The element's pages are added by the plug-ins that handle AddingDialogPages.
		/// </summary>
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);
			FireAddingDialogPages(eventArgs);
			FireAddedDialogPages(eventArgs);
			return true;
		}
	}
}
