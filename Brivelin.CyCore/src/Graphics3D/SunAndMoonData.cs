/*
 * Holds the sun-and-moon lighting settings of a 3D view: a location (city, country, time zone,
 * longitude and latitude in radians), a date and time, and the color and intensity of the ambient,
 * sun and moon lights. The same sixteen fields move between instances through CopyTo, which the
 * copy constructor, Clone and CopyValuesTo share. They also move through binary serialization,
 * where the constructor and GetObjectData use matching key names, through a configuration category
 * in ReadDefaults/WriteDefaults, and through a dialog page bound to this instance. ApplyToViewMap
 * turns the settings into the light nodes of a ViewMap3D, computing the sun direction with
 * GetSunPosition and taking the moon direction from Util.GetMoonDirection.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Drawing;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

using Brivelin.CyMath;

using Brivelin.CyVisu.Public;

using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>
    /// Sun and Moon data.
    /// </summary>
    [Serializable]
    public class SunAndMoonData : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        //
        // Private variables
        //
        #region PRIVATE_VARIABLES

        /// <summary>
        /// Name of the City.
        /// </summary>
        private string cityName;

        /// <summary>
        /// Name of the Country.
        /// </summary>
        private string countryName;

        /// <summary>
        /// The current time zone.
        /// </summary>
        private double timeZone;

        /// <summary>
        /// The longitude value of the current city.
        /// </summary>
        private double longitude;

        /// <summary>
        /// The latitude value of the current city.
        /// </summary>
        private double latitude;

        /// <summary>
        /// The date and time value.
        /// </summary>
        private DateTime timeTime;
        
        /// <summary>
        /// Flag whether to use the Sun and the Moon as a light source.
        /// </summary>
        private bool useSunAndMoon;

        /// <summary>
        /// Ambient light color.
        /// </summary>
        private Color ambientColor;
        
        /// <summary>
        /// Intensity of the ambient light.
        /// </summary>
        private double ambientIntensity;

        /// <summary>
        /// Color of the light source 0 and 1 (the sun).
        /// </summary>
        private Color sunColor;

        /// <summary>
        /// Intensity of the sun.
        /// </summary>
        private double sunIntensity;

        /// <summary>
        /// Color of the moon.
        /// </summary>
        private Color moonColor;

        /// <summary>
        /// Intensity of the moon.
        /// </summary>
        private double moonIntensity;

        /// <summary>
        /// Automatically switches the sun off if the sun is below the horizon.
        /// </summary>
        private bool sunAutoOff;

        /// <summary>
        /// Automatically switches the moon off if the moon is below the horizon.
        /// </summary>
        private bool moonAutoOff;
        /// <summary>
        /// Copied to LightSource2.CastsShadows in ApplyToViewMap; the main sun light always casts
        /// shadows and the second sun light never does, so this is the only shadow switch stored
        /// here.
        /// </summary>
        private bool moonCastsShadow;

        #endregion PRIVATE_VARIABLES

        #region PUBLIC_PROPERTIES

        public string City
        {
            get { return cityName; }
            set { cityName = value; }
        }

        public string Country
        {
            get { return countryName; }
            set { countryName = value; }
        }

        /// <summary>
        /// Stored, copied, serialized and written to the defaults, but neither GetSunPosition nor
        /// ApplyToViewMap reads it.
        /// </summary>
        public double TimeZone
        {
            get { return timeZone; }
            set { timeZone = value; }
        }
        
        /// <summary>
        /// Held in radians: the constructor converts degrees with Util.DegreesToRadians, and
        /// GetSunPosition converts it back with 180/π to get an hour offset.
        /// </summary>
        public double Longitude
        {
            get { return longitude; }
            set { longitude = value; }
        }

        /// <summary>
        /// Held in radians and passed straight to Util.Sin and Util.Cos in GetSunPosition, so
        /// assigning degrees here would give a wrong sun position.
        /// </summary>
        public double Latitude
        {
            get { return latitude; }
            set { latitude = value; }
        }

        /// <summary>
        /// GetSunPosition reads DayOfYear, Hour, Minute and Second of this value as they stand; its
        /// DateTime.Kind is not looked at.
        /// </summary>
        public DateTime Time
        {
            get { return timeTime; }
            set { timeTime = value; }
        }
        
        public bool UseSunAndMoon
        {
            get { return useSunAndMoon; }
            set { useSunAndMoon = value; }
        }
        
        public Color AmbientColor
        {
            get { return ambientColor; }
            set { ambientColor = value; }
        }
        
        public double AmbientIntensity
        {
            get { return ambientIntensity; }
            set { ambientIntensity = value; }
        }
        
        public Color SunColor
        {
            get { return sunColor; }
            set { sunColor = value; }
        }
        
        public double SunIntensity
        {
            get { return sunIntensity; }
            set { sunIntensity = value; }
        }
        
        public Color MoonColor
        {
            get { return moonColor; }
            set { moonColor = value; }
        }
        
        public double MoonIntensity
        {
            get { return moonIntensity; }
            set { moonIntensity = value; }
        }
        
        public bool SunAutoOff
        {
            get { return sunAutoOff; }
            set { sunAutoOff = value; }
        }
        
        public bool MoonAutoOff
        {
            get { return moonAutoOff; }
            set { moonAutoOff = value; }
        }
        
        public bool MoonCastsShadow
        {
            get { return moonCastsShadow; }
            set { moonCastsShadow = value; }
        }
        
        #endregion PUBLIC_PROPERTIES

        //
        // Public variables
        //
        #region PUBLIC_VARIABLES

        /// <summary>
        /// Short DateTime string without seconds.
        /// </summary>
        public string ShortDateTimeString
        {
            get
            {
                // Uses the current culture's short date and short time patterns, joined by a comma
                // and a space.
                return string.Format("{0}, {1}", timeTime.ToShortDateString(),timeTime.ToShortTimeString());
            }
        }

        #endregion PUBLIC_VARIABLES


        #region CTOR

        /// <summary>
        /// CTOR
        /// </summary>
        public SunAndMoonData() : base( typeof( BView3D ), 0 )
        {
            // With these defaults UseSunAndMoon is false, so ApplyToViewMap only resets the lights
            // until it is switched on. The latitude of 52.099998° and longitude of 9.350° are
            // stored as radians, and Time is the local clock reading at construction.
            cityName = "Hameln";
            countryName = "Deutschland";
            timeZone = -1.0;
            latitude = Util.DegreesToRadians( 52.099998 );
            longitude = Util.DegreesToRadians( 9.350 );
            timeTime = System.DateTime.Now;
            useSunAndMoon = false;
            ambientColor = Color.LightGoldenrodYellow;
            ambientIntensity = 0.20;
            sunColor = Color.White;
            sunIntensity = 1.00;
            moonColor = Color.WhiteSmoke;
            moonIntensity = 0.10;
            sunAutoOff = true;
            moonAutoOff = true;
            moonCastsShadow = true;
        }

        /// <summary>
        /// CTOR
        /// </summary>
        public SunAndMoonData( SunAndMoonData source ) : base( source )
        {
            // The cast to object forces a reference comparison, so any overloaded == on the type
            // is bypassed.
            if ( (object)source == null )
                throw new BaseArgumentNullException( "source" );

            // Copies the sixteen fields of this class; the base state comes from base(source).
            source.CopyTo( this );
        }

        /// <summary>
        /// CTOR.
        /// </summary>
        public SunAndMoonData( SerializationInfo info, StreamingContext context ) : base( info, context )
        {
            // Each key must match the name GetObjectData writes. SerializationInfo throws if a key
            // is missing, so renaming a key makes previously stored data unreadable.
            cityName = info.GetString( "City" );
            countryName = info.GetString( "Country" );
            timeZone = info.GetDouble( "TimeZone" );
            longitude = info.GetDouble( "Longitude" );
            latitude = info.GetDouble( "Latitude" );
            timeTime = (DateTime)info.GetValue( "Time", typeof( DateTime ) );
            useSunAndMoon = info.GetBoolean( "UseSunAndMoon" );
            ambientColor = (Color)info.GetValue( "AmbientColor", typeof(Color) );
            ambientIntensity = info.GetDouble( "AmbientIntensity" );
            sunColor = (Color)info.GetValue( "SunColor", typeof( Color ) );
            sunIntensity = info.GetDouble( "SunIntensity" );
            moonColor = (Color)info.GetValue( "MoonColor", typeof( Color ) );
            moonIntensity = info.GetDouble( "MoonIntensity" );
            sunAutoOff = info.GetBoolean( "SunAutoOff" );
            moonAutoOff = info.GetBoolean( "MoonAutoOff" );
            moonCastsShadow = info.GetBoolean( "MoonCastsShadow" );
        }
        
        #endregion CTOR


        #region PUBLIC_METHODS

        /// <summary>
        /// Copies the configuration to another <see cref="SunAndMoonData"/> instance.
        /// </summary>
        /// <param name="destination">The instance that receives the values.</param>
        public override void CopyValuesTo( CyDialogData destination )
        {
            // A null destination throws and copying onto itself is a no-op. A destination of any
            // other dialog data type is silently left unchanged, and base-class state is not
            // copied here.
            if ( object.ReferenceEquals( destination, null ) )
                throw new BaseArgumentNullException( "destination" );

            if ( object.ReferenceEquals( destination, this ) )
                return;

            SunAndMoonData other = destination as SunAndMoonData;

            if( (object)other == null )
                return;

            CopyTo( other );
        }
        
        /// <summary>
        /// Performs a field-by-field copy of this class only. A new field must also be added to the
        /// serialization constructor, GetObjectData and WriteDefaults, or it will be lost on one of
        /// those paths.
        /// </summary>
        private void CopyTo(SunAndMoonData other)
        {
            other.cityName = this.cityName;
            other.countryName = this.countryName;
            other.timeZone = this.timeZone;
            other.longitude = this.longitude;
            other.latitude = this.latitude;
            other.timeTime = this.timeTime;
            other.useSunAndMoon = this.useSunAndMoon;
            other.ambientColor = this.ambientColor;
            other.ambientIntensity = this.ambientIntensity;
            other.sunColor = this.sunColor;
            other.sunIntensity = this.sunIntensity;
            other.moonColor = this.moonColor;
            other.moonIntensity = this.moonIntensity;
            other.sunAutoOff = this.sunAutoOff;
            other.moonAutoOff = this.moonAutoOff;
            other.moonCastsShadow = this.moonCastsShadow;
        }
        
        #region ICyDialogPageProvider Members

        /// <summary>
        /// Creates a property page bound to this same instance through SetDataReference, so edits
        /// on the page act on this object. Returns false only for null args; otherwise the page is
        /// added and true is returned.
        /// </summary>
        public bool AddDialogPages( CyDialogPageArgs args )
        {
            if ( (object)args == null )
                return false;
            
            SunAndMoonPropertyPage page;

            page = new SunAndMoonPropertyPage();
            page.SetDataReference( this );
            page.ListImage = ResourceHelper.LoadBitmap( "imgSunAndMoonPage" );
            page.TreeImage = null;

            // The page goes under the given parent node when there is one, otherwise at the top
            // level of the page container.
            if ( (object)args.ParentPageNode != null )
            {
                args.ParentPageNode.PageNodes.Add( page );
            }
            else
            {
                args.PageContainer.PageNodes.Add( page );
            }
            
            return true;
        }
        
        #endregion ICyDialogPageProvider Members
        
        #region ICyDialogDefaultsProvider Members

        /// <summary>
        /// Returns false when the event carries no configuration category; otherwise it queries
        /// every key with a fallback value and returns true.
        /// </summary>
        public bool ReadDefaults( CyDialogDefaultsEventArgs eventArgs )
        {
            CyConfigCategory cat = eventArgs.ConfigCategory;

            if ( (object)cat == null )
                return false;

            cat.GetValue( "City", string.Empty );
            cat.GetValue( "Country", string.Empty );
            cat.GetValue( "TimeZone", 0.0 );
            cat.GetValue( "Longitude", 0.0 );
            cat.GetValue( "Latitude", 0.0 );
            cat.GetValue( "Time", DateTime.Now );

            cat.GetValue( "UseSunAndMoon", true );
            cat.GetValue( "AmbientColor", Color.LightGoldenrodYellow );
            cat.GetValue( "AmbientIntensity", 0.15 );
            cat.GetValue( "SunColor", Color.White );
            cat.GetValue( "SunIntensity", 1.0 );
            cat.GetValue( "MoonColor", Color.WhiteSmoke );
            cat.GetValue( "MoonIntensity", 0.10 );
            cat.GetValue( "SunAutoOff", true );
            cat.GetValue( "MoonAutoOff", true );
            cat.GetValue( "MoonCastsShadow", true );
            
            return true;
        }

        /// <summary>
        /// Uses the same key names as serialization. Longitude and latitude are written in radians.
        /// The result is whatever PersistChanges reports, while a missing category returns false
        /// before anything is written.
        /// </summary>
        public bool WriteDefaults( CyDialogDefaultsEventArgs eventArgs )
        {
            CyConfigCategory cat = eventArgs.ConfigCategory;

            if ( (object)cat == null )
                return false;
            
            cat.SetValue( "City", cityName );
            cat.SetValue( "Country", countryName );
            cat.SetValue( "TimeZone", timeZone );
            cat.SetValue( "Longitude", longitude );
            cat.SetValue( "Latitude", latitude );
            cat.SetValue( "Time", timeTime );
            cat.SetValue( "UseSunAndMoon", useSunAndMoon );
            cat.SetValue( "AmbientColor", ambientColor );
            cat.SetValue( "AmbientIntensity", ambientIntensity );
            cat.SetValue( "SunColor", sunColor );
            cat.SetValue( "SunIntensity", sunIntensity );
            cat.SetValue( "MoonColor", moonColor );
            cat.SetValue( "MoonIntensity", moonIntensity );
            cat.SetValue( "SunAutoOff", sunAutoOff );
            cat.SetValue( "MoonAutoOff", moonAutoOff );
            cat.SetValue( "MoonCastsShadow", moonCastsShadow );
            
            return cat.Configuration.PersistChanges();
        }
        
        #endregion ICyDialogDefaultsProvider Members

        #endregion PUBLIC_METHODS


        #region ISerializable Members
        
        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            // Base entries are added first, matching the base(info, context) call in the
            // deserialization constructor.
            base.GetObjectData( info, context );

            info.AddValue( "City", cityName );
            info.AddValue( "Country", countryName );
            info.AddValue( "TimeZone", timeZone );
            info.AddValue( "Longitude", longitude );
            info.AddValue( "Latitude", latitude );
            info.AddValue( "Time", timeTime );
            info.AddValue( "UseSunAndMoon", useSunAndMoon );
            info.AddValue( "AmbientColor", ambientColor );
            info.AddValue( "AmbientIntensity", ambientIntensity );
            info.AddValue( "SunColor", sunColor );
            info.AddValue( "SunIntensity", sunIntensity );
            info.AddValue( "MoonColor", moonColor );
            info.AddValue( "MoonIntensity", moonIntensity );
            info.AddValue( "SunAutoOff", sunAutoOff );
            info.AddValue( "MoonAutoOff", moonAutoOff );
            info.AddValue( "MoonCastsShadow", moonCastsShadow );
        }
        
        #endregion ISerializable Members

        #region ICloneable Members

        /// <summary>
        /// Goes through the copy constructor, so both base(source) and CopyTo run on the new
        /// instance.
        /// </summary>
        public override object Clone()
        {
            return new SunAndMoonData( this );
        }

        #endregion ICloneable Members


        /// <summary>
        /// Configures four light sources: ambient light, LightSource0 as the main sun with shadows,
        /// LightSource1 as a second sun at half intensity without shadows, LightSource2 as the
        /// moon, and LightSource3 switched off.
        /// </summary>
        public void ApplyToViewMap( ViewMap3D viewMap )
        {
            // When the feature is off, the view's lights are reset and none of the nodes below are
            // touched.
            if ( useSunAndMoon == false )
            {
                viewMap.ResetLights();
                return;
            }

            // AmbientLightSource: Hauptlicht
            ILightNode node = viewMap.AmbientLightSource;
            node.LightColor.CopyValuesFrom( ambientColor );
            node.AmbientIntensity = ambientIntensity;
            
            DateTime time = timeTime;
            // The returned unit vector points from the scene toward the sun, with z equal to the
            // sine of the sun's elevation.
            Vector3 sunDirection = GetSunPosition( time, longitude, latitude );

            BNorthArrow arrow = BNorthArrow.FindNorthArrow( viewMap.View.Document );

            // Turns the sun vector about Z by the negative of the north arrow's rotation. This is
            // skipped when no arrow is found, it has no Props, or its rotation is exactly 0.
            if ( (object)arrow != null && (object)arrow.Props != null && arrow.Props.Rotation != 0.0 )
                sunDirection.RotateZ( -arrow.Props.Rotation );
            
            // LightSource0: Sonne 1
            node =  viewMap.LightSource0;
            node.LightColor.CopyValuesFrom( sunColor );
            node.Intensity = sunIntensity;
            node.Enabled = true;
            node.CastsShadows = true;
            // Inverting makes the light travel from the sun toward the scene. For example, an
            // elevation of −10° gives a sun vector z of about −0.17, so the inverted z is 0.17 and
            // the test below disables the light.
            node.Direction = sunDirection.Inverted();
            
            if ( sunAutoOff && node.Direction.z > 0.0 )
                node.Enabled = false;

            // LightSource1: Sonne 2
            node =  viewMap.LightSource1;
            node.LightColor.CopyValuesFrom( sunColor );
            // Same color and direction as the main sun at half strength, e.g. an intensity of 1.0
            // gives 0.5.
            node.Intensity = sunIntensity / 2.0;
            node.Enabled = true;
            node.CastsShadows = false;
            node.Direction = sunDirection.Inverted();
            
            if ( sunAutoOff && node.Direction.z > 0.0 )
                node.Enabled = false;


            // Computed from the same time, longitude and latitude as the sun.
            Vector3 moonDirection = Util.GetMoonDirection( time, longitude, latitude );
            
            // LightSource2: Mond
            node = viewMap.LightSource2;
            node.LightColor.CopyValuesFrom( moonColor );
            node.Intensity = moonIntensity;
            node.Enabled = true;
            node.CastsShadows = moonCastsShadow;
            // Shadowing follows MoonCastsShadow, and the direction is inverted as for the sun
            // lights.
            node.Direction = moonDirection.Inverted();
            
            // The test has the same sign as the sun lights: the moon is switched off when its
            // inverted direction has z > 0.
            if ( moonAutoOff && node.Direction.z > 0.0 )
                node.Enabled = false;

            // LightSource3: ungenutzt
            node = viewMap.LightSource3;
            // This node is switched off on every call that gets past the UseSunAndMoon check.
            node.Enabled = false;
        }
        

        /// <summary>
        /// Takes longitude and latitude in radians and returns a normalized vector toward the sun,
        /// with z as the upward component.
        /// </summary>
        private static Vector3 GetSunPosition( DateTime time, double longitude, double latitude )
        {
            // Scales the day of the year by 365/366 and truncates it, e.g. day 183 gives
            // (int)182.5 = 182 and day 366 gives 365.
            double numberOfDay = (int)( (double)time.DayOfYear / 366.0 * 365.0 );
            // Local time as fractional hours, e.g. 14:30:36 gives 14 + 0.5 + 0.01 = 14.51.
            double localMeanTime = time.Hour + time.Minute / 60.0 + time.Second / 3600.0;

            // This is the correction of the mean star time in hours over the year.
            double meanStarTimeZero =
                ( 0.170 * ( Util.Sin( 4.0 * Math.PI * ( numberOfDay - 80.0 ) / 373.0 ) ) ) -
                ( 0.129 * ( Util.Sin( 2.0 * Math.PI * ( numberOfDay - 8.0 ) / 355.0 ) ) );

            // This is the mean star time in hours based on the time of the day.
            double meanStarTime = localMeanTime + meanStarTimeZero - ( longitude * 180.0 / Math.PI ) / 15.0;

            // This is the declination (the declination angle between the rays of the star and the surface
            // of the earth) expressed in angular measures and gives the height of the star above the horizon
            // (in angles) for any location with a certain latitude.
            double declinationAngle = 0.4093 * Util.Sin( 2.0 * Math.PI * ( numberOfDay - 81.0 ) / 368.0 );

            // meanStarTime is in hours, so π·meanStarTime/12 maps 24 hours onto 2π. At
            // meanStarTime 12 the cosine is −1 and the expression becomes cos(latitude −
            // declination). With latitude 52.1° and declination 0 this gives sin(elevation) =
            // cos(52.1°), an elevation of about 37.9°.
            double scalpoint1 =
                Util.Sin( latitude ) * Util.Sin( declinationAngle ) -
                Util.Cos( latitude ) * Util.Cos( declinationAngle ) *
                Util.Cos( Math.PI * meanStarTime / 12.0 );

            // Gives the elevation in [−π/2, π/2]; a negative value means the sun is below the
            // horizon, which is what the auto-off tests in ApplyToViewMap react to.
            double sunAngleOverHorizon = Util.ASin( scalpoint1 );


            // scalpoint2 and scalpoint3 are the two components whose Atan2 gives the sun's
            // horizontal angle.
            double scalpoint2 = -( Util.Cos( declinationAngle ) * ( Util.Sin( Math.PI * meanStarTime / 12.0 ) ) );

            double scalpoint3 =
                -( ( Util.Cos( latitude ) * Util.Sin( declinationAngle ) ) +
                ( Util.Sin( latitude ) * Util.Cos( declinationAngle ) *
                ( Util.Cos( Math.PI * meanStarTime / 12.0 ) ) ) );

            // Atan2 returns a value in (−π, π], which the next step shifts into [0, 2π), e.g. −π/2
            // becomes 3π/2.
            double sunAngleLeftRight = Util.Atan2( scalpoint2, scalpoint3 );

            if ( sunAngleLeftRight < 0 )
                sunAngleLeftRight += 2.0 * Math.PI;

            // At meanStarTime 12 with latitude above declination, scalpoint2 is 0 and scalpoint3
            // is positive, so the angle is 0 and this value is π.
            double inverseSunAngleLeftRight = Math.PI - sunAngleLeftRight;
            Vector3 ret = new Vector3();

            // Continuing that case, x = −cos(elevation)·sin(π) = 0 and y = cos(elevation)·cos(π) =
            // −cos(elevation).
            ret.x = -( Util.Cos( sunAngleOverHorizon ) * Util.Sin( inverseSunAngleLeftRight ) );
            ret.y = ( Util.Cos( sunAngleOverHorizon ) * Util.Cos( inverseSunAngleLeftRight ) );
            ret.z = ( Util.Sin( sunAngleOverHorizon ) );
            // cos²·(sin² + cos²) + sin² is already 1 in exact arithmetic, so this only removes
            // rounding error.
            ret.Normalize();

            return ret;
        }
    }
}
