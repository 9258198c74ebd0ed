using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Xunit;

namespace Tests.PrilaZo
{
	public class CategoryNameTests
	{
		/// <summary>
		/// A tool reads its settings from the category named after its own type (ToolPlaceObject,
		/// the multi-copy and shadow tools pass only themselves).
		/// </summary>
		[Fact]
		public void ASettingsCategoryGivenOnlyItsObjectIsNamedAfterTheObjectsType()
		{
			object tool = new System.Text.StringBuilder();

			Assert.Equal("System.Text.StringBuilder", GlobalConfig.GetCategoryName(CyConfigCategoryType.ToolSettings, tool));
		}
	}
}
