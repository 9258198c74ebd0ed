using System.ComponentModel;
using Brivelin.CyVisu.Public;
using Xunit;

namespace Tests.Converter
{
	/// <summary>
	/// The converter shows an object's properties in a grid before it saves it: the grid asks for
	/// the converter of each property's type, the drop mode's localized one among them.
	/// </summary>
	public class ObjectPropertiesTests
	{
		[Fact]
		public void TheDropModeIsOfferedOnceAValueAndItsOtherNamesShowAsThatValue()
		{
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(DropMode));

			Assert.Equal(5, converter.GetStandardValues().Count);
			Assert.Equal(converter.ConvertToString(DropMode.Fixed), converter.ConvertToString(DropMode.Free));
			Assert.Equal(DropMode.Floor, converter.ConvertFromString(converter.ConvertToString(DropMode.Ground)));
		}
	}
}
