using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CySolid.Csg;

using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.SolidConstruction
{
	/// <summary>
	/// Properties of a solid subtraction (BaseSolidSubtraction): the body that is cut out, and
	/// which building elements and which other objects it cuts, on which foils and of which types.
	/// An empty foil selection means the foil of the subtraction itself.
	/// </summary>
	[Serializable]
	public class SolidSubtractionProperties : SolidProperties
	{
		#region Attributes

		private bool elementSubtraction = true;
		private bool objectSubtraction = true;
		private TypeList excludedElementTypes = new TypeList();
		private TypeList excludedObjectTypes = new TypeList();

		[NonSerialized]
		private BaseObjectCollList elementFoils = new BaseObjectCollList();
		[NonSerialized]
		private BaseObjectCollList objectFoils = new BaseObjectCollList();

		private GuidCollList elementFoilGuids;
		private GuidCollList objectFoilGuids;

		#endregion

		#region Constructors

		public SolidSubtractionProperties(PrimitiveType primitiveType)
			: base(typeof(BaseSolidSubtraction), primitiveType)
		{
			objectName = ResourceHelper.GetString("strSolidSubtraction");
		}

		public SolidSubtractionProperties(SolidSubtractionProperties source)
			: base(source)
		{
		}

		protected SolidSubtractionProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			elementSubtraction = info.GetBoolean("ElementSubtraction");
			objectSubtraction = info.GetBoolean("ObjectSubtraction");
			excludedElementTypes = (TypeList)info.GetValue("ExcludedElementTypes", typeof(TypeList));
			excludedObjectTypes = (TypeList)info.GetValue("ExcludedObjectTypes", typeof(TypeList));
			elementFoilGuids = (GuidCollList)info.GetValue("ElementFoils", typeof(GuidCollList));
			objectFoilGuids = (GuidCollList)info.GetValue("ObjectFoils", typeof(GuidCollList));
			elementFoils = new BaseObjectCollList();
			objectFoils = new BaseObjectCollList();
		}

		#endregion

		#region Properties

		/// <summary>
		/// True when the body cuts building elements.
		/// </summary>
		public bool ElementSubtraction
		{
			get { return elementSubtraction; }
			set { elementSubtraction = value; }
		}

		/// <summary>
		/// The foils whose building elements are cut.
		/// </summary>
		public BaseObjectCollList ElementFoils
		{
			get { return elementFoils; }
			set { elementFoils = value ?? new BaseObjectCollList(); }
		}

		/// <summary>
		/// Types of building elements that are not cut.
		/// </summary>
		public TypeList ExcludedElementTypes
		{
			get { return excludedElementTypes; }
		}

		/// <summary>
		/// True when the body cuts other objects.
		/// </summary>
		public bool ObjectSubtraction
		{
			get { return objectSubtraction; }
			set { objectSubtraction = value; }
		}

		/// <summary>
		/// The foils whose objects are cut.
		/// </summary>
		public BaseObjectCollList ObjectFoils
		{
			get { return objectFoils; }
			set { objectFoils = value ?? new BaseObjectCollList(); }
		}

		/// <summary>
		/// Types of objects that are not cut.
		/// </summary>
		public TypeList ExcludedObjectTypes
		{
			get { return excludedObjectTypes; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Whether the body cuts the target: a building element (a type of the subtraction
		/// element categories) or another object, when its kind is switched on, its foil is
		/// chosen and its type is not excluded.
		/// </summary>
		public bool IsInScope(BaseObject owner, BaseObject target)
		{
			if (target == null || ReferenceEquals(target, owner))
				return false;
			Type type = target.GetType();
			bool isElement = AECManager.SubtractionElements.FindCategoryByType(type) != null;
			if (isElement)
				return elementSubtraction && IsFoilChosen(elementFoils, owner, target) && !excludedElementTypes.Contains(type);
			if (AECManager.SubtractionObjects.FindCategoryByType(type) == null)
				return false;
			return objectSubtraction && IsFoilChosen(objectFoils, owner, target) && !excludedObjectTypes.Contains(type);
		}

		private static bool IsFoilChosen(BaseObjectCollList foils, BaseObject owner, BaseObject target)
		{
			if (foils == null || foils.Count == 0)
				return owner != null && ReferenceEquals(owner.Foil, target.Foil);
			return foils.Contains(target.Foil);
		}

		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();
			BaseObject parent = Parent as BaseObject;
			Document doc = parent != null ? parent.Document : null;
			elementFoils = FindFoils(doc, elementFoilGuids);
			objectFoils = FindFoils(doc, objectFoilGuids);
		}

		private static BaseObjectCollList FindFoils(Document doc, GuidCollList guids)
		{
			BaseObjectCollList foils = new BaseObjectCollList();
			if (doc == null || guids == null)
				return foils;
			foreach (IBaseObject item in doc.DocumentGroup.BaseObjectList)
			{
				BFoil foil = item as BFoil;
				if (foil != null && guids.Contains(foil.ObjectGuid))
					foils.Add(foil);
			}
			return foils;
		}

		private static GuidCollList GetGuids(BaseObjectCollList foils)
		{
			GuidCollList guids = new GuidCollList();
			foreach (IBaseObject foil in foils)
				guids.Add(((BaseObject)foil).ObjectGuid);
			return guids;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			SolidSubtractionProperties props = destination as SolidSubtractionProperties;
			if (props == null || ReferenceEquals(props, this))
				return;
			props.elementSubtraction = elementSubtraction;
			props.objectSubtraction = objectSubtraction;
			props.excludedElementTypes = new TypeList();
			props.excludedElementTypes.AddRange(excludedElementTypes);
			props.excludedObjectTypes = new TypeList();
			props.excludedObjectTypes.AddRange(excludedObjectTypes);
			props.elementFoils = new BaseObjectCollList(elementFoils);
			props.objectFoils = new BaseObjectCollList(objectFoils);
		}

		public override object Clone()
		{
			return new SolidSubtractionProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("ElementSubtraction", elementSubtraction);
			info.AddValue("ObjectSubtraction", objectSubtraction);
			info.AddValue("ExcludedElementTypes", excludedElementTypes);
			info.AddValue("ExcludedObjectTypes", excludedObjectTypes);
			info.AddValue("ElementFoils", GetGuids(elementFoils));
			info.AddValue("ObjectFoils", GetGuids(objectFoils));
		}

		#endregion
	}
}
