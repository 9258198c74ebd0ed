/*
 * Defines a beam subclass that reuses BaseNcBeam's node handling and changes only its type names,
 * its drawing type, and its cross-section and texture values, which are read from BeamProperties.
 * Its properties constructor goes through the base overload that builds no solids, then builds
 * them itself.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct;
using Brivelin.CyAEC.Elements;
namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable()]
	public class BeamCouplingPurlin : BaseNcBeam
	{
		/// <summary>
		/// The base overload with cloneVisuMat does not construct geometry, so it is built here.
		/// </summary>
		public BeamCouplingPurlin(Document doc,BaseNcBeamProperties properties) : base(doc,properties,true)
		{
			this.ConstructSolidGeometry();
		}
		/// <summary>
		/// No solids are built here; the base matrix constructor only creates the beam node.
		/// </summary>
		public BeamCouplingPurlin(Document doc,Matrix34 globalMatrix,double axisLen,BaseNcBeamProperties properties) : base(doc,globalMatrix,axisLen,properties)
		{
		}
		public BeamCouplingPurlin(BeamCouplingPurlin src):base(src)
		{
		}
		#region Seriell
		public BeamCouplingPurlin(SerializationInfo info , StreamingContext context ) : base ( info , context )
		{	}
		public override void GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
		}
		#endregion
		public override object Clone()
		{
			BeamCouplingPurlin rc = new BeamCouplingPurlin(this);
			// The copy gets a new Guid, while CloneUndo below keeps the source's identity.
			rc.objectGuid = Guid.NewGuid();
			return rc as object;
		}
		public override object CloneUndo()
		{
			return new BeamCouplingPurlin(this);
		}
		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
				case TypeNameCase.eStandard		: return ResourceHelper.GetString("strBeamCouplingPurlin");
				case TypeNameCase.ePlural		: return ResourceHelper.GetString("strBeamCouplingPurlins");
				case TypeNameCase.eLowcase		: return ResourceHelper.GetString("strBeamCouplingPurlin");
				default : return ResourceHelper.GetString("strBeamCouplingPurlin");
			}
		}
		public override eBeamDrawingType BeamDrawingType
		{
			get {return eBeamDrawingType.eBeamPurlin;}
		}
		/// <summary>
		/// Unlike BaseNcBeam, height and width come from BeamProperties rather than
		/// NcBeamProperties.
		/// </summary>
		public override double CrossSectionHeight
		{
			get {return this.BeamProperties.Height;}
		}
		public override double CrossSectionWidth
		{
			get {return this.BeamProperties.Width;}
		}
		public override Transform3D TextureTransform
		{
			get
			{
				return this.BeamProperties.TextureTransform;
			}
		}
	}
}
