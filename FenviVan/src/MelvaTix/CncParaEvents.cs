/*
 * Pairs an instance auto-CNC flag, off by default, with a factory that returns a new AutoCNC
 * attribute on each call.
 */
using Brivelin.CyNcStruct;

namespace FenviVan.MelvaTix
{
	public class CncParaEvents
	{
		public bool isAutoCnc = false;
		
		public static NcAttribute CreateAutoNcAttribute(){
			return new NcAttribute("AutoCNC", "1", false);
		}
	}
}
