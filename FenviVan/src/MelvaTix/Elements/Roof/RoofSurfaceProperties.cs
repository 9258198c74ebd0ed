/*
 * Property set for a roof surface that remembers a parent roof shape and provides dialog pages. It
 * extends AECRoofPartialProperties without creating default materials, and it copies the parent
 * shape along with the base values. Dialog pages come from firing an adding event and then an
 * added event, both with one shared argument object.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Base;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[ Serializable()]
	public class RoofSurfaceProperties : AECRoofPartialProperties, ICyDialogPageProvider
	{
		/// <summary>
		/// Set only through CopyFrom in this class, so it is null unless copied from an instance
		/// that has one.
		/// </summary>
		private BaseRoofShape m_ParentRoofShape = null;

		public BaseRoofShape ParentRoofShape => this.m_ParentRoofShape;

        #region create and dispose

		/// <summary>
		/// Passes false so that no default materials are created, and selects the normal dialog
		/// page.
		/// </summary>
		public RoofSurfaceProperties(Type baseObjectType, int subType ): base(baseObjectType, subType, false)
		{
			this.preferedPageDialog = PageDialogType.PageNormal;
		}

		public RoofSurfaceProperties( RoofSurfaceProperties source ) : base(source)
		{
			CopyFrom(this, source);
		}

		protected RoofSurfaceProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#endregion == create and dispose ==

		#region public interface

		static private void CopyFrom(RoofSurfaceProperties destination, RoofSurfaceProperties source)
		{
			destination.m_ParentRoofShape = source.m_ParentRoofShape;
		}

		/// <summary>
		/// Throws on null or on a destination of another type, and does nothing for itself. Base
		/// values are copied before the parent shape.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");

			if (ReferenceEquals(destination, this))
				return;

			RoofSurfaceProperties dest = destination as RoofSurfaceProperties;

			if (dest == null)
				throw new BaseArgumentException("Parameter has not type 'RoofSurfaceProperties'.", "destination");

			base.CopyValuesTo(destination);
			CopyFrom(dest, this);
		}

		/// <summary>
		/// Applies the same argument rules as CopyValuesTo, with base values copied before the
		/// parent shape.
		/// </summary>
		public override void CopyValuesFrom(CyDialogData source)
		{
			if (ReferenceEquals(source, null))
				throw new BaseArgumentNullException("source");

			if (ReferenceEquals(source, this))
				return;

			RoofSurfaceProperties src = source as RoofSurfaceProperties;

			if (src == null)
				throw new BaseArgumentException("Parameter has not type 'RoofSurfaceProperties'.", "source");

			base.CopyValuesFrom(source);
			CopyFrom(this, src);
		}

        #region ICyDialogPageProvider Members

        /// <summary>
        /// Both events receive the same argument object. Any exception is logged with its stack
        /// trace and makes the method return false.
        /// </summary>
        public virtual bool AddDialogPages(CyDialogPageArgs args)
		{			
			try
			{
				AddDialogPagesEventArgs eArgs = new AddDialogPagesEventArgs(args);

				FireAddingDialogPages(eArgs);

				FireAddedDialogPages(eArgs);

				return true;
			}
			catch(Exception exp)
			{
                Logging.Log(this, exp.StackTrace, LoggingType.Normal);
			}
			return false;
		}

		#endregion
		#endregion == public interface ==

		public override object Clone()
		{
			return new RoofSurfaceProperties(this);
		}

		/// <summary>
		/// Only base data is written; ParentRoofShape is neither stored here nor read back, so it
		/// is null after deserialization.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
