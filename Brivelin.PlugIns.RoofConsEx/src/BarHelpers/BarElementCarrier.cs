/*
 * Wraps one IBarNcBaseElement reference in a mutable field so it can be passed around and
 * reassigned as an object.
 */
namespace BarHelpers {    
	internal class BarElementCarrier
	{
		//---------------------------------------------------------
		// Properties
		//---------------------------------------------------------
		internal FenviVan.MelvaTix.Elements.IBarNcBaseElement Element;
		
		//---------------------------------------------------------
		//  ~ctor
		//---------------------------------------------------------
		public BarElementCarrier( FenviVan.MelvaTix.Elements.IBarNcBaseElement b ) 
		{
			// The reference is stored as given, with no null check.
			Element = b;
		} // ~ctor
		
	} // Class (type)
} // Namespace
