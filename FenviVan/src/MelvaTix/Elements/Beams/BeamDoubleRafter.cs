/*
 * Defines a double-rafter beam that reuses all of BeamRafter's state and serialization and differs
 * only in the drawing type it reports. Each constructor forwards to the base. Only the
 * matrix-and-axis-length constructor also renames the beam from a resource string. Clone and
 * CloneUndo both go through the copy constructor.
 */
using System;
using System.Collections;//for Arraylist
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;

using Brivelin.CyMath;
using Brivelin.CyCore ;
using Brivelin.CyGUI;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BeamDoubleRafter : BeamRafter, Brivelin.CyCore.Text.IItemTextProvider
	{
		#region Constructors
        public BeamDoubleRafter( Document doc, BaseNcBeamProperties properties ) : base( doc, properties )
		{
		}

        public BeamDoubleRafter( Document doc, BaseNcBeamProperties properties, bool cloneVisuMat ) : base( doc, properties, cloneVisuMat)
		{
		}

        public BeamDoubleRafter( Document doc, Matrix34 globalMatrix, double axisLen, BaseNcBeamProperties properties )
            : base( doc, globalMatrix, axisLen, properties )
		{
            // Only this constructor sets the name; the others keep the name already in the
            // supplied properties or source beam.
            BeamProperties.Name = ResourceHelper.GetString("strDoubleRafter");
		}

        public BeamDoubleRafter( BeamDoubleRafter src ) : base( src )
		{
		}

        public BeamDoubleRafter( SerializationInfo info, StreamingContext context )
			: base(info, context)
		{
		}

        public override  void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// No fields of its own are written, matching the deserialization constructor, which
			// reads only base data.
			base.GetObjectData (info, context);
		}

		public override object Clone()
		{
            BeamDoubleRafter elem = new BeamDoubleRafter(this);
			// A fresh Guid makes the copy a separate object; CloneUndo assigns none.
			elem.objectGuid = Guid.NewGuid() ;
			return elem;
		}
		
		public override object CloneUndo()
		{
            return new BeamDoubleRafter(this);
		}
		//Beam drawing type - double rafter
		public override eBeamDrawingType BeamDrawingType
		{
			get
			{
				// Reported in place of the base rafter's drawing type, so drawing selects the
				// double-rafter style.
				return eBeamDrawingType.eBeamDoubleRafter;
			}
		}
		#endregion
	}
}
