using Brivelin.PlugIns.RoofConsEx;
using FenviVan.MelvaTix;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// The roof extension (007) as the roof construction (016) and its own tools reach it: through
	/// FenviVan's command events, named by their sender string.
	/// </summary>
	public class RoofConsExTests
	{
		[Fact]
		public void TheRoofToolsCheckFindsTheRoofExtensionOnceItIsLoaded()
		{
			// As the host collects it from bin/PlugIns at the start.
			new Brivelin.PlugIns.RoofConsEx.RoofConsEx();

			// RoofToolUtil.CreateAndInsertRoof (016) asks before it makes a roof; an answer makes
			// it an extended roof (BaseRoofShapeEx).
			AECEventArgs check = new AECEventArgs(null, eAECEventArgsDescription.CheckRoofConsExPlugin);
			AECEvents.FireOnInsertBaseObject("CreateAndInsertRoof.CheckRoofConsExPlugin", check);
			Assert.Equal(true, check.returnedData);

			// The extension's own round-plan tool asks the same under its own name.
			AECEventArgs own = new AECEventArgs(null, eAECEventArgsDescription.AECEvents_OnCheckRoofConsExPluginInstalled);
			AECEvents.FireOnInsertBaseObject("CreateAndInsertRoof.CheckRoofConsExPlugin", own);
			Assert.Equal(true, own.returnedData);
		}

		[Fact]
		public void ACommandTheExtensionDoesNotKnowIsLeftUnanswered()
		{
			new Brivelin.PlugIns.RoofConsEx.RoofConsEx();
			AECEventArgs other = new AECEventArgs(null, eAECEventArgsDescription.CheckRoofConsExPlugin);
			AECEvents.FireOnInsertBaseObject("SomeOtherPage.SomethingChanged", other);
			Assert.Null(other.returnedData);
		}
	}
}
