namespace Brivelin.PrilaZo.Attributes
{
	/// <summary>
	/// How an assignable property is offered when properties are assigned from one object to others.
	/// </summary>
	public enum AssignablePropertyType
	{
		System,
		Object,
		Group,
		Dialog,
		Struct,
		Common,
		General,
		Mandatory,
		Simple,
		Single,
		String,
		Length,
		Color,
		ListBox,
		Out,
		Wide,
		Fix,
		Display,
		Resource,
		RtfText,
		Any,
		ByReference,
		CompatibleValue,
		DialogData,
		DialogPage,
		DialogChildGroup,
		EditorHelpGroup,
		ObjectPropsGroup,
		ExcludeReferencedProperties,
		BaseTypesAndBaseValues,
		RangeMaps,
		ViewSpecific,
		eCAD,
		matching
	}
}
