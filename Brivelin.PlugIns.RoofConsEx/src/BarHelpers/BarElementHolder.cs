/*
 * Wraps one IBarNcBaseElement reference in a mutable field; its shape is the same as
 * BarElementCarrier's.
 */
namespace BarHelpers {    
	internal class BarElementHolder
	{
		//---------------------------------------------------------
		// Properties
		//---------------------------------------------------------
		internal FenviVan.MelvaTix.Elements.IBarNcBaseElement Element;
		
		//---------------------------------------------------------
		//  ~ctor
		//---------------------------------------------------------
		public BarElementHolder( FenviVan.MelvaTix.Elements.IBarNcBaseElement b ) 
		{
			// The reference is stored as given, with no null check.
			Element = b;
		} // ~ctor
		
	} // Class (type)
} // Namespace
