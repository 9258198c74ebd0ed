/*
 * Abstract roof property base that sits between ComponentBaseProperties and RoofSurfaceProperties.
 * It adds no fields of its own: its copy overrides check the argument and then forward to the
 * base, and it requires subclasses to implement Clone. Its constructor can create default
 * materials through the virtual CreateDefaultMaterials.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using FenviVan.MelvaTix.Elements.Common;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[ Serializable()]
	public abstract class AECRoofPartialProperties : ComponentBaseProperties
	{
		/// <summary>
		/// Redeclaring Clone as abstract forces every concrete subclass to supply its own
		/// implementation.
		/// </summary>
		public abstract override object Clone();


		#region create and dispose
		/// <summary>
		/// CreateDefaultMaterials is virtual, so the most derived override runs here, before any
		/// subclass constructor body.
		/// </summary>
		public AECRoofPartialProperties(Type baseObjectType, int subType, bool createDefaultMaterials) : base(baseObjectType, subType)
		{
			if (createDefaultMaterials)
				this.CreateDefaultMaterials();
		}

		public AECRoofPartialProperties( AECRoofPartialProperties source) : base(source)
		{
			// CopyValuesFrom is virtual too, so in a derived copy constructor this call dispatches
			// to the derived override before the derived constructor body runs.
			CopyValuesFrom(source);
		}

		protected AECRoofPartialProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#endregion == create and dispose ==

		#region public interface


		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
		static private void CopyTo(AECRoofPartialProperties destination, AECRoofPartialProperties source)
		{
		}
		/// <summary>
		/// Null throws, the object itself is a no-op, and a destination of another type throws.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");

			if (ReferenceEquals(destination, this))
				return;

			AECRoofPartialProperties dest = destination as AECRoofPartialProperties;

			if (dest == null)
				throw new BaseArgumentException("Parameter has not type 'AECRoofPartialProperties'.", "destination");

			base.CopyValuesTo(destination);
			CopyTo(dest, this);
		}

		static private void CopyFrom(AECRoofPartialProperties destination, AECRoofPartialProperties source)
		{
		}

		/// <summary>
		/// Applies the same rules as CopyValuesTo, with the base values copied first.
		/// </summary>
		public override void CopyValuesFrom(CyDialogData source)
		{
			if (ReferenceEquals(source, null))
				throw new BaseArgumentNullException("source");

			if (ReferenceEquals(source, this))
				return;

			AECRoofPartialProperties src = source as AECRoofPartialProperties;

			if (src == null)
				throw new BaseArgumentException("Parameter has not type 'AECRoofPartialProperties'.", "source");

			base.CopyValuesFrom(source);
			CopyFrom(this, src);
		}
		#endregion == public interface ==
   	}
}
