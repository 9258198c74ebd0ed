namespace Brivelin.PrilaZo
{
	/// <summary>
	/// Description IDs of the unit the values are stored in: the default description (ID 0) of each
	/// unit is the internal one (metre, radian, cubic metre; factor 1).
	/// </summary>
	public enum StorageType
	{
		DefaultUnit = 0,
		Internal = DefaultUnit
	}
}
