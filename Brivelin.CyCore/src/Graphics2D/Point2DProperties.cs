/*
 * Holds how a 2D point is shown: marker properties, a diameter and a drawing type, with defaults
 * of 0.02 and Point. Serialized data carries a version: data above version 100 holds Diameter and
 * DrawingType, while older data gets the default diameter. Copying, cloning and CopyValuesTo all
 * go through CopyContent. Reading and writing configuration defaults is passed to the marker
 * properties.
 */
namespace Brivelin.CyCore.Graphics2D
{
	using System;
    using System.Drawing;
	using System.Runtime.Serialization;
	using Brivelin.CyCore.V2D;
    using Brivelin.CyGUI.Base;
    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.Attributes;
    using Brivelin.PrilaZo.Configuration;


	/// <summary>
	/// Summary description for Point2DProperties.
	/// </summary>
	[Serializable,
	ClassVersionAttribute(Point2DProperties.CurrentDataVersion)]
	public class Point2DProperties : BaseProperties, 
		ICyDialogPageProvider, ICyDialogDefaultsProvider
	{

		//////////////////////////////////////////////////////////////////////


        private const int CurrentDataVersion = 101;

		private readonly MarkerProperties		markerProps;
		private double							diameter;
		private PointDrawingType				drawingType;


		//////////////////////////////////////////////////////////////////////


		public Point2DProperties(Type baseObjectType, int subType) :
			base(baseObjectType, subType)
		{

			this.markerProps = new MarkerProperties();
			this.Diameter    = 0.02;
			this.drawingType = PointDrawingType.Point;

		}

		public Point2DProperties(Type baseObjectType, int subType, MarkerProperties defaultMarkerProps) :
			this(baseObjectType, subType)
		{

			// The chained constructor already set the diameter and drawing type, and they are
			// reset to the same defaults after the marker defaults are copied in. A null marker
			// argument keeps the fresh marker properties.
			if (markerProps != null && defaultMarkerProps != null)
				this.markerProps.CopyValuesFrom(defaultMarkerProps);			
			this.Diameter    = 0.02;
			this.drawingType = PointDrawingType.Point;

		}

		/// <summary>
		/// Builds its own MarkerProperties first, because CopyContent writes into the destination's
		/// instance.
		/// </summary>
		public Point2DProperties(Point2DProperties source) :
			base(source)
		{

			// test parameters
			if (source == null)
				throw new BaseArgumentNullException("source", "Trying to initialize a 'Point2DProperties' object using a null reference.");

			// init the object
			this.markerProps = new MarkerProperties();

			// copy values
			source.CopyContent(this);

		}

		protected Point2DProperties(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{

            // set values
            try
            {
                // Data at version 101 or later holds the diameter and drawing type. For older
                // data, the diameter is 0.02 and the drawing type keeps its default enum value.
                if (this.DataVersion > 100)
                {
                    this.diameter = info.GetDouble("Diameter");
                    this.drawingType = (PointDrawingType)info.GetInt32("DrawingType");
                }
                else
                {
                    this.diameter = 0.02;
                }
            }

            catch (Exception)
            {
                // A missing or unreadable entry is swallowed. If the diameter was read but the
                // drawing type failed, the diameter is still reset to 0.02 here, and the drawing
                // type keeps its default.
                this.diameter = 0.02;
            }

			// Read outside the try, so a missing MarkerProps entry is not caught here.
			this.markerProps = (MarkerProperties)info.GetValue("MarkerProps", typeof(MarkerProperties));

		}


		//////////////////////////////////////////////////////////////////////


        public override void CopyValuesTo(CyDialogData destination)
        {

            // A null destination or one of another type throws; copying onto itself does nothing.
            if (object.ReferenceEquals(destination, null))
                throw new BaseArgumentNullException("destination");
            if (object.ReferenceEquals(destination, this))
                return;

            Point2DProperties d = destination as Point2DProperties;
            if (d == null)
                throw new BaseArgumentException("Parameter 'destination' is not of type 'Point2DProperties'.");

            this.CopyContent(d);

        }

		public bool AddDialogPages(CyDialogPageArgs args)
		{

			// Both events get the same arguments; no page is added here and the result is always
			// true.
			AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);
			FireAddingDialogPages(eventArgs);
			FireAddedDialogPages(eventArgs);

			return true;
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{

			// retrieve the config category
			CyConfigCategory cat	= eventArgs.ConfigCategory;
			// Without a config category nothing is read. Otherwise true is returned whatever the
			// marker read does.
			if (cat == null)
				return false;

			markerProps.ReadDefaults(eventArgs);
			return true;

		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{

			// retrieve the config category
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category == null)
				return false;

			// Passes on the marker properties' own result.
			return markerProps.WriteDefaults(eventArgs);

		}

        public override object Clone()
		{
			return new Point2DProperties(this);
        }

        /// <summary>
        /// DataVersion is set to 101 before the base call. The deserializing constructor compares
        /// this version against 100 to decide whether to read Diameter and DrawingType.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // set data version
            this.DataVersion = CurrentDataVersion;

            // store base
            base.GetObjectData(info, context);

			// store marker props
			info.AddValue("MarkerProps", markerProps);

            // store drawing type
            info.AddValue("DrawingType", drawingType);
            // store diameter
            info.AddValue("Diameter", diameter);
		}


		//////////////////////////////////////////////////////////////////////

        [AssignableProperty(typeof(ResourceHelper), "strMarkerProperties", AssignablePropertyType.Dialog)]
		public MarkerProperties MarkerProps
		{
			get
			{
				return this.markerProps;
			}
		}

        [AssignableProperty(typeof(ResourceHelper), "strPointSize", AssignablePropertyType.Simple)]
		public double Diameter
        {
            get
            {
				return this.diameter;
            }
            set
            {
				this.diameter = value;
            }
        }

        [AssignableProperty(typeof(ResourceHelper), "strPointDrawingType", AssignablePropertyType.Simple)]
		public PointDrawingType DrawingType
        {
            get
            {
				return this.drawingType;
            }
            set
            {
				this.drawingType = value;
            }
        }


		//////////////////////////////////////////////////////////////////////


		private void CopyContent(Point2DProperties destination)
		{
			// Marker values go into the destination's existing MarkerProperties; diameter and
			// drawing type are copied as plain values.
			markerProps.CopyValuesTo(destination.MarkerProps);
            destination.diameter = this.diameter;
            destination.drawingType = this.drawingType;
		}

    }

}
