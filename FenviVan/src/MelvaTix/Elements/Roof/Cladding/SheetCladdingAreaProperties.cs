/*
 * Holds the properties of a sheet cladding area, adding no values of its own to
 * RoofSurfaceProperties. Cloning, dialog copying and serialization all defer to the base class,
 * and the class-specific copy hook is empty. CopyValuesTo and CopyValuesFrom check their argument
 * before delegating.
 */
using System;
using Brivelin.CyAEC.Elements;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Materials;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyCore;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;

namespace FenviVan.MelvaTix.Elements.Roof.Cladding
{
	/// <summary>
	/// Zusaetzliche Daten zu den Daechern, welche nicht in den Roof - NODE direkt
	/// stehen.
	/// </summary>
	[Serializable]
	public class SheetCladdingAreaProperties : RoofSurfaceProperties, ICyDialogPageProvider
	{
		public SheetCladdingAreaProperties (System.Type baseObjectType, int subType)
		: base (baseObjectType, subType)
		{
		}

		public SheetCladdingAreaProperties (SheetCladdingAreaProperties source)
		: base (source)
		{
			CopyValues(this, source);
		}
		
		protected SheetCladdingAreaProperties (SerializationInfo info, StreamingContext context)
		: base (info, context)
		{
		}
		
		/// <summary>
		/// Called by the copy constructor and by both dialog copy methods. Because it is empty,
		/// only base-class values are transferred.
		/// </summary>
		private static void CopyValues (SheetCladdingAreaProperties destination, SheetCladdingAreaProperties source)
		{}

		public override void CopyValuesTo (CyDialogData destination)
		{
			// A null argument throws and copying onto itself does nothing. A destination of
			// another type throws before the base copy runs, so nothing is written in that case.
			if ( object.ReferenceEquals(destination, null) )
				throw new BaseArgumentNullException ( "destination") ;
			if ( object.ReferenceEquals(destination, this) )
				return;
			
			SheetCladdingAreaProperties properties = destination as SheetCladdingAreaProperties;
			if ( properties == null )
				throw new BaseArgumentException ("Parameter has not type 'SheetCladdingAreaProperties'.", "destination") ;
			
			base.CopyValuesTo (destination) ;
			
			CopyValues(properties, this);
		}

		/// <summary>
		/// Same guards as CopyValuesTo, applied in the opposite direction, with the base values
		/// copied before this class's hook runs.
		/// </summary>
		public override void CopyValuesFrom (CyDialogData source)
		{
			if ( object.ReferenceEquals(source, null) )
				throw new BaseArgumentNullException ( "source") ;
			if ( object.ReferenceEquals(source, this) )
				return;
			
			SheetCladdingAreaProperties properties = source as SheetCladdingAreaProperties ;
			if ( properties == null )
				throw new BaseArgumentException ("Parameter has not type 'SheetCladdingAreaProperties'.", "source") ;
			
			base.CopyValuesFrom (source) ;
			
			CopyValues(this, properties);
		}

		public override object Clone ()
		{
			return new SheetCladdingAreaProperties(this);
		}
		
		public override void GetObjectData ( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
		{
			base . GetObjectData ( info, context ) ;
		}
	}
}
