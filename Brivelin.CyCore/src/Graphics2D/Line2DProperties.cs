/*
 * Holds the line settings and a length for 2D line objects. It takes part in the property dialogs
 * and passes configuration defaults to its LineProperties. Copying, cloning and CopyValuesTo all
 * go through CopyContent, which copies values into the destination's own LineProperties rather
 * than sharing one instance.
 */
namespace Brivelin.CyCore.Graphics2D
{
	using System;
	using System.Runtime.Serialization;
	using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Drawing;
    using Brivelin.PrilaZo;
	using Brivelin.PrilaZo.Attributes;
    using Brivelin.PrilaZo.Configuration;


	/// <summary>
	/// Summary description for Line2DProperties.
	/// </summary>
	[Serializable]
	public class Line2DProperties : BaseProperties,
		ICyDialogPageProvider, ICyDialogDefaultsProvider
	{

		//////////////////////////////////////////////////////////////////////

		private readonly LineProperties		lineProps;
		/// <summary>
		/// Kept only in memory: CopyContent copies it, but GetObjectData writes only the line
		/// properties.
		/// </summary>
		private double						length;
		/// <summary>
		/// Guards Dispose so the line properties are disposed at most once.
		/// </summary>
		private bool						disposed;


		//////////////////////////////////////////////////////////////////////


		public Line2DProperties(Type baseObjectType, int subType) :
			base(baseObjectType, subType)
		{
			this.lineProps	= new LineProperties();
		}

		public Line2DProperties(Type baseObjectType, int subType, LineProperties defaultLineProps) :
			this(baseObjectType, subType)
		{

            // The chained constructor has already created lineProps, and the given defaults
            // overwrite its values. A null argument keeps the fresh defaults.
            if (lineProps != null && defaultLineProps != null)
				this.lineProps.CopyValuesFrom(defaultLineProps);			

		}

		/// <summary>
		/// Builds its own LineProperties first, since CopyContent writes into the destination's
		/// instance rather than replacing it.
		/// </summary>
		public Line2DProperties(Line2DProperties source) :
			base(source)
		{

			// test parameters
			if (source == null)
				throw new BaseArgumentNullException("source", "Trying to initialize a 'Line2DProperties' object using a null reference.");

			// init object
			this.lineProps = new LineProperties();

			// copy values
			source.CopyContent(this);

		}

		/// <summary>
		/// Reads the line properties under the key that GetObjectData writes.
		/// </summary>
		protected Line2DProperties(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{

			// retrieve line props
			this.lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));

		}


		//////////////////////////////////////////////////////////////////////


        public override void CopyValuesTo(CyDialogData destination)
        {

            // A null destination or one of another type throws; copying onto itself does nothing.
            if (object.ReferenceEquals(destination, null))
                throw new BaseArgumentNullException("destination");
            if (object.ReferenceEquals(destination, this))
                return;

            Line2DProperties d = destination as Line2DProperties;
            if (d == null)
                throw new BaseArgumentException("Parameter 'destination' is not of type 'Line2DProperties'.");

            this.CopyContent(d);

        }

		public bool AddDialogPages(CyDialogPageArgs args)
		{

			// Both events see the same arguments; this class adds no page of its own and always
			// reports success.
			AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);
			FireAddingDialogPages(eventArgs);
			FireAddedDialogPages(eventArgs);

			return true;

		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{

			// retrieve the config category
			CyConfigCategory cat = eventArgs.ConfigCategory;
			// Without a config category nothing is read. Otherwise the result of the line
			// properties' read is ignored and true is returned.
			if (cat == null)
				return false;

			lineProps.ReadDefaults(eventArgs);
			return true;

		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{

			// retrieve the config category
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category == null)
				return false;

			// Unlike ReadDefaults, this passes on the line properties' own result.
			return lineProps.WriteDefaults(eventArgs);

		}

        public override object Clone()
		{
			return new Line2DProperties(this);
		}


		//////////////////////////////////////////////////////////////////////


		protected override void Dispose(bool disposing)
		{

			// The line properties are disposed only on an explicit dispose and only once. The base
			// Dispose runs in every case through finally.
			try
			{
				// test already disposed
				if (!disposed)
				{
					// clean up managed resources
					if (disposing)
					{
						if (lineProps != null)
							lineProps.Dispose();
					}
				} // if (!disposed)
				// mark this object as disposed
				disposed = true;
			}

			finally
			{
				// call base class implementation
				base.Dispose(disposing);
			}

		}

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {

            // store base
            base.GetObjectData(info, context);

			// store line props
			info.AddValue("LineProps", lineProps);

		}


		//////////////////////////////////////////////////////////////////////

        [AssignableProperty(typeof(ResourceHelper), "strLineProperties", AssignablePropertyType.Dialog)]
		public LineProperties LineProps
		{
			get
			{
				return this.lineProps;
			}
		}

        [AssignableProperty(typeof(ResourceHelper), "strLength", AssignablePropertyType.Simple)]
		public double Length
		{
			get
			{
				return this.length;
			}
			set
			{
				this.length = value;
			}
		}


		//////////////////////////////////////////////////////////////////////


		private void CopyContent(Line2DProperties destination)
		{
			// Values are copied into the destination's existing LineProperties, so the destination
			// keeps its own instance.
			lineProps.CopyValuesTo(destination.LineProps);
			destination.length = this.length;
		}

    }

}
