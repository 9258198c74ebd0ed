namespace Brivelin.PrilaZo.Attributes
{
	/// <summary>
	/// How an assignable property is offered when properties are assigned from one object to others.
	/// Assigning (CyCore's ToolAssignProperties) knows four ways: a value set as it is (System), an
	/// object whose own assignable properties are offered and assigned one by one (Object, which
	/// the assigning code calls Group), dialog data copied whole (Dialog) and a value copied by its
	/// CopyValuesTo method (Struct). The other names are the ones the attributes use for them.
	/// </summary>
	public enum AssignablePropertyType
	{
		System,
		Object,
		Dialog,
		Struct,

		Group = Object,
		Common = Object,
		Fix = Object,
		Any = Object,
		Single = Object,
		ObjectPropsGroup = Object,
		RangeMaps = Object,
		ViewSpecific = Object,
		RtfText = Object,
		eCAD = Object,

		DialogPage = Dialog,
		Display = Dialog,
		Out = Dialog,
		Resource = Dialog,
		ExcludeReferencedProperties = Dialog,

		EditorHelpGroup = Struct,

		General = System,
		Mandatory = System,
		Simple = System,
		String = System,
		Length = System,
		Color = System,
		ListBox = System,
		Wide = System,
		ByReference = System,
		CompatibleValue = System,
		DialogData = System,
		DialogChildGroup = System,
		BaseTypesAndBaseValues = System,
		matching = System
	}
}
