/*
 * Defines a roof section text that behaves like its BChildText base, except that it clones
 * differently and reports localized singular, plural and genitive type names from resource
 * strings.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Text;
using Brivelin.CyGUI.Base;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class BRoofSectionText : BChildText
	{
		public BRoofSectionText ( Document doc, BaseObject parentObject, IView view, TextProperties properties )
		: base ( doc, parentObject, view, properties, true, typeof ( BRoofSectionText ), 0 )
		{
			
		}

		public BRoofSectionText ( BRoofSectionText source )
		: base ( source )
		{
			
		}
		
		protected BRoofSectionText ( SerializationInfo info, StreamingContext context ) : base ( info, context )
		{}
		
		/// <summary>
		/// A copy made for reuse gets a fresh GUID and no parent. This lets it be inserted
		/// elsewhere without taking over the identity or tree position of the source.
		/// </summary>
		public override object Clone ()
		{
			BRoofSectionText result = new BRoofSectionText ( this ) ;
			result.objectGuid = System.Guid.NewGuid () ;
			result.Parent = null ;
			return result ;
		}
		
		/// <summary>
		/// Unlike Clone, this neither assigns a new GUID nor clears the parent. The snapshot keeps
		/// whatever the copy constructor carries over.
		/// </summary>
		public override object CloneUndo ()
		{
			BRoofSectionText result = new BRoofSectionText ( this ) ;
			return result ;
		}

		public override string GetTypeName(Brivelin.CyGUI.Base.TypeNameCase nameCase)
		{
		    switch (nameCase)
			{
                case Brivelin.CyGUI.Base.TypeNameCase.Singular:
                    return ResourceHelper.GetString("strRoofSectionTextSingular");
                case Brivelin.CyGUI.Base.TypeNameCase.Plural:
                    return ResourceHelper.GetString("strRoofSectionTextPlural");
                case Brivelin.CyGUI.Base.TypeNameCase.Genitive:
                    return ResourceHelper.GetString("strRoofSectionTextGenitive");
                // Any case other than the three handled above falls back to the type name the base
                // class gives.
                default:
				    return base.GetTypeName(nameCase);
		    }
		}
	}
}
