namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// Which level of a story <see cref="BStory.LevelAtPos"/> gives at a point: the story's top,
	/// or the underside of the ceiling over the point (the surface a beam hangs from).
	/// </summary>
	public enum StoryLevelType
	{
		Global,
		Surface,
		CeilingLevel = Surface
	}
}
