/*
 * Keeps the data of one roof section as a single section object that callers read and change
 * through Data. Three constructors decide where that object comes from: built new from a reference
 * line, built from a template section, or adopted as given. The copy constructor and Clone instead
 * give each copy its own clone of the section.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements;
using System.Windows.Forms;
using Brivelin.CyMath.Geo3D;



namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Properties for one roof section. They wrap a single IxreTia.Section, which is serialized
	/// under the key "data".
	/// </summary>
	[Serializable]
	public class RoofSectionProperties : AECProperties
	{
		private IxreTia.Section rDataSection;
		
		
		public RoofSectionProperties(Type baseObjectType, Line3 line, int subType) : base(baseObjectType, subType)
		{
			this.rDataSection = new IxreTia.Section(line, false);
		}
		
		/// <summary>
		/// Copies the template but keeps just one crease: the list is cleared and one new crease is
		/// added, taking its values from the template's first crease if there is one. A template
		/// with three creases gives a result with one crease, equal to the template's first. The
		/// reference edge is a clone of line, so later changes to line do not reach it.
		/// </summary>
		public RoofSectionProperties(Type baseObjectType, Line3 line, int subType, IxreTia.Section defaultSection) : base(baseObjectType, subType)
		{
			rDataSection = new IxreTia.Section(defaultSection);
			rDataSection.RoofCreases.Clear();
			IxreTia.Crease addCrease = rDataSection.NewCrease() as IxreTia.Crease;
			if (defaultSection.RoofCreases != null && defaultSection.RoofCreases.Count > 0)	{
				addCrease.CopyValuesFrom(defaultSection.RoofCreases[0] as IxreTia.Crease);				
			}
			rDataSection.RoofCreases.Add(addCrease);
			rDataSection.ReferenceEdge = line.Clone() as Line3;
		}
		
		/// <summary>
		/// Stores secData itself, not a copy, so changes made through either reference are seen by
		/// both.
		/// </summary>
		public RoofSectionProperties(Type baseObjectType, IxreTia.Section secData, int subType) : base(baseObjectType, subType)
		{
			this.rDataSection = secData;
		}
		
		public RoofSectionProperties(RoofSectionProperties source) : base(source)
		{
			RoofSectionProperties.Copy(this, source);
		}
		
		protected RoofSectionProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			this.rDataSection = (IxreTia.Section)info.GetValue("data", typeof(IxreTia.Section));			
		}
		
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("data", this.rDataSection);
		}
		
		private static void Copy(RoofSectionProperties target, RoofSectionProperties source)
		{
			target.rDataSection = source.rDataSection.Clone() as IxreTia.Section;
		}
		
		public override object Clone()
		{
			return new RoofSectionProperties(this);
		}
		
		/// <summary>
		/// There is no setter, so callers change the section by mutating the returned object.
		/// </summary>
		public IxreTia.Section Data {
			get {
				return this.rDataSection;
			}
		}
	}
}
