/*
 * Holds a rotatable text object for a 2D view: the text, its font, colour, alignment and a box
 * size in world units. The box size is set at construction or by Scale, which remeasures the text
 * through GetTextBoxDIN. GetTransRect turns that box into view coordinates by applying view scale,
 * alignment, rotation and position. Drawing, selection, bounding boxes and edge lists all use that
 * transformed box. Draw maps the same box to device pixels to derive a per-line pixel height that
 * sizes the font. Versioned serialization writes every field except the pixel font height, which
 * OnDeserialization recomputes. V2DDimText is a dimension-text variant that also rescales numeric
 * text when scaled.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.Serialization;

using Brivelin.CyGUI.Drawing;

using Brivelin.CyCore.Text;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

using Brivelin.PrilaZo;

namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// Keeps a local box rectangle (rect) anchored at the origin and rebuilds its placement from
	/// position, angle and alignment on demand, so Transform only has to move the position and
	/// adjust the angle.
	/// </summary>
	[Serializable]
	public class V2DText : V2DObject, IDeserializationCallback
	{
        private const float MilliMetersPerInch = 25.4f;
        /// <summary>
        /// Written by GetObjectData as "Version". The deserialization constructor reads
        /// TextModifier only for version 2 or higher and currentScaleFactor only for version 3 or
        /// higher.
        /// </summary>
        private const int currentObjectVersion = 3;

		protected Vector2			position;
		protected Poly2				rect;
		protected string			text;
		protected Font				theFont;
		protected Color				fontColor;
		protected double			angle;
		protected bool				scaled;
		/// <summary>
		/// Pixel height of theFont from Font.GetHeight(). Draw divides the target line height by it
		/// to get the screen scale factor. It is not serialized, so OnDeserialization restores it.
		/// </summary>
		protected float				fontHeightPx;
		/// <summary>
		/// Box height and width in world units. When scaled is false, Draw and GetTransRect
		/// multiply both by the view scale before use.
		/// </summary>
		protected double			rectHeightWC;
		protected double			rectWidthWC;
		protected int				lineCount;
		protected int				objectVersion;
		protected HAlignment		hAlign;
		protected VAlignment		vAlign;
		protected V2DTextModifier	textModifier;

		/// <summary>
		/// Last absolute factor passed to Scale. Scale divides the new factor by this one so that
		/// repeated calls do not compound.
		/// </summary>
		protected double			currentScaleFactor = 1.0;

		#region --- Constructor / Destructor ---

		/// <summary>
		/// Both shorter constructors pass scaled false, left/top alignment and their priority to
		/// the full constructor. This one uses priority 10.
		/// </summary>
		public V2DText( 	Vector2			pos, 
							string			text, 
							Font			font, 
							double			worldHeight, 
							double			worldWidth, 
							double			angle, 
							Color			color, 
							int				lineCount, 
							V2DObjectBehaviorFlags behaviorFlags )
            : this( pos, 
					text, 
					font, 
					worldHeight, 
					worldWidth, 
					false, 
					angle, 
					color, 
					lineCount, 
					HAlignment.Left, 
					VAlignment.Top, 
                    behaviorFlags, 
					10 )
		{
		}

		public V2DText( Vector2 		pos, 
                        string 			text, 
                        Font 			font, 
                        double 			worldHeight, 
                        double 			worldWidth, 
                        double 			angle, 
                        Color 			color, 
                        int 			lineCount, 
                        V2DObjectBehaviorFlags behaviorFlags,
						int	priority )
            : this( pos, 
					text, 
					font, 
					worldHeight, 
					worldWidth, 
					false, 
					angle, 
					color, 
					lineCount,
					HAlignment.Left, 
					VAlignment.Top, 
                    behaviorFlags, 
					priority )
		{
		}

		public V2DText( Vector2 		pos, 
						string 			text, 
						Font 			font, 
						double 			worldHeight, 
						double 			worldWidth, 
						bool			scaled, 
						double			angle, 
						Color 			color, 
						int 			lineCount, 
						HAlignment 		hAlign, 
						VAlignment 		vAlign, 
                        V2DObjectBehaviorFlags behaviorFlags, 
						int				priority )
			: base( behaviorFlags, priority )
        {
            // A new object always starts at the current format version. GetObjectData sets this
            // again before writing.
            objectVersion = currentObjectVersion;
			
			position = new Vector2( pos );
			this.text = text;
			theFont = font;
			this.angle = angle;
			this.scaled = scaled;
			// The font's pixel height is cached here because Draw divides by it on every screen
			// draw.
			fontHeightPx = font.GetHeight();	
			rectHeightWC = worldHeight;
			rectWidthWC = worldWidth;
			fontColor	= color;
			this.lineCount = lineCount;
			// A line count of zero or less is raised to 1, because Draw and GetTransRect both
			// divide by lineCount.
			if ( this.lineCount <= 0 )
			{
				this.lineCount = 1;
			}
			this.hAlign = hAlign;
			this.vAlign = vAlign;

			// Builds the local rectangle from the two world sizes just assigned, so rectHeightWC
			// and rectWidthWC must be set before this call.
			CreateRect();

			textModifier = null;
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source">Source object</param>
		public V2DText( V2DText source )
			: base ( source )
		{
		    objectVersion = source.objectVersion;
			position					= new Vector2( source.position );
			text						= (string) source.text.Clone();
			// The font is cloned rather than shared, because Scale disposes theFont and replaces
			// it. Sharing would leave the source with a disposed font.
			theFont						= (Font) source.theFont.Clone();
			angle						= source.angle;
			scaled						= source.scaled;
			fontHeightPx				= source.fontHeightPx;
			rectHeightWC				= source.rectHeightWC;
			rectWidthWC					= source.rectWidthWC;
			fontColor					= source.fontColor;
			lineCount					= source.lineCount;
			hAlign						= source.hAlign;
			vAlign						= source.vAlign;

			rect						= new Poly2( source.rect );

			// The modifier is deep-copied only when present. Otherwise textModifier keeps its
			// default of null.
			if ( source.TextModifier != null )
			{
				textModifier = new V2DTextModifier( source.TextModifier );
			}

            // Copying the last applied factor makes a later Scale on the copy compute the same
            // ratio as on the source.
            currentScaleFactor        = source.currentScaleFactor;
		}		
		
		/// <summary>
		/// Deserialization Constructor
		/// </summary>
		/// <param name="info">Serialization Information</param>
		/// <param name="context">Streaming Context</param>
        protected V2DText( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			// These entries are present in every stored format. Only the alignment, scaling,
			// modifier and scale-factor entries depend on the format.
			position		= (Vector2)info.GetValue("Position", typeof(Vector2));
			rect			= (Poly2)info.GetValue("Rect", typeof(Poly2));
			text			= (string)info.GetValue("Text", typeof(string));
			theFont			= (Font)info.GetValue("Font", typeof(Font));
			fontColor		= (Color)info.GetValue("FontColor", typeof(Color));
			angle			= (double)info.GetValue("Angle", typeof(double));
            lineCount		= (int)info.GetValue("LineCount", typeof(int));

			// GetObjectData always writes RectHeightPx as 0. A zero therefore marks the format
			// that also carries Version, HAlign, VAlign and Scaled.
			int	rectHeightPx	= (int)info.GetValue("RectHeightPx", typeof(int));
			rectHeightWC	= (double)info.GetValue( "RectHeightWC", typeof( double ) );
			rectWidthWC		= (double)info.GetValue( "RectWidthWC", typeof( double ) );
            
			if ( rectHeightPx == 0 )
			{
                objectVersion = (int)info.GetValue("Version", typeof(int));
                hAlign = (HAlignment)info.GetValue("HAlign", typeof(HAlignment));
                vAlign = (VAlignment)info.GetValue("VAlign", typeof(VAlignment));
                scaled = (bool)info.GetValue("Scaled", typeof(bool));
			}
			else 
			{
				// In the other format "Scaled" may be absent. The entries are scanned by name
				// first, and any failure falls back to unscaled. objectVersion stays 0 here, so
				// neither versioned block below runs.
				try
				{
					bool exist = false;
					SerializationInfoEnumerator e = info.GetEnumerator();
					while( e.MoveNext() )
					{
						if ( string.Compare( e.Name, "Scaled" ) == 0 )
						{
							exist = true;
							break;
						}
					}

					if ( exist )
					{
						scaled = (bool)info.GetValue("Scaled", typeof(bool));
					}
					else
					{
						scaled = false;
					}
				}
				catch
				{
					scaled = false;						
				}
			}
			// TextModifier may have been stored as null, in which case textModifier stays null.
			if ( objectVersion >= 2 )
			{
				textModifier = (V2DTextModifier)info.GetValue("TextModifier", typeof(V2DTextModifier));
			}

            // Older data leaves currentScaleFactor at its initial 1.0.
            if ( objectVersion >= 3 )
            {
                currentScaleFactor = info.GetDouble( "currentScaleFactor" );
            }
		}

		#endregion

		#region --- Statics ---

		/// <summary>
		/// This Method Calculates the D/N Factor for the given Font 
		/// </summary>
		/// <param name="font">The Font</param>
		/// <returns>The D/N Factor</returns>
		private static float CalcDNFactor( Font font )
		{
			// Returns the font size multiplied by line spacing over cell ascent in design units.
			// Example: size 10, line spacing 2048 and ascent 1638 give 10 × 1.25 ≈ 12.5.
			float		ht			= font.GetHeight();
			int			lineSpace	= font.FontFamily.GetLineSpacing(font.Style);
			int			ascent		= font.FontFamily.GetCellAscent(font.Style);
			int			descent		= font.FontFamily.GetCellDescent(font.Style);
			float		internal_hi	= ht * ascent / lineSpace;
			float		internal_lo	= ht * descent / lineSpace;
			return font.Size * lineSpace / ascent;
		}

		/// <summary>
		/// This Method Calculates the D/N Single-Direction Factor for the given Font 
		/// </summary>
		/// <param name="font">The Font</param>
		/// <returns>The D/N D/N Single-Direction Factor</returns>
		private static float CalcDNSingleFactor( Font font )
		{
			// Only the design-unit ratio of line spacing to cell ascent is returned, independent
			// of font size. Example: 2048 / 1638 ≈ 1.25. GetTextBoxDIN and printing in Draw
			// multiply by this ratio.
			float		ht			= font.GetHeight();
			int			lineSpace	= font.FontFamily.GetLineSpacing(font.Style);
			int			ascent		= font.FontFamily.GetCellAscent(font.Style);
			float		internal_hi	= ht * ascent / lineSpace;

			return (float)lineSpace / (float)ascent;
		}

		/// <summary>
		/// This Method Calculates the Height and Width for a Textbox with the given Text 
		/// </summary>
		/// <param name="g">Graphics Device</param>
		/// <param name="font">Font</param>
		/// <param name="text">Text</param>
		/// <param name="height">Height in mm</param>
		/// <param name="width">Width in mm</param>
		/// <returns>True / False Calculation OK</returns>
		public static bool GetTextBoxDIN( 	Graphics 	g, 
											Font 		font, 
											string 		text, 
											ref double 	height, 
											ref double 	width )
		{
			// The DIN factor computed by the full overload is discarded here.
			double fontFactorDIN = 1.0;
			return GetTextBoxDIN( g, font, text, ref height, ref width, ref fontFactorDIN );
		}

		/// <summary>
		/// This Method Calculates the Height and Width for a Textbox with the given Text 
		/// </summary>
		/// <param name="g">Graphics Device</param>
		/// <param name="font">Font</param>
		/// <param name="text">Text</param>
		/// <param name="height">Height in mm</param>
		/// <param name="width">Width in mm</param>
		/// <param name="fontFactorDIN">Fonts Factor for DIN</param>
		/// <returns>True / False Calculation OK</returns>
		public static bool GetTextBoxDIN( 	Graphics 	g, 
											Font 		font, 
											string 		text, 
											ref double 	height, 
											ref double 	width, 
											ref double	fontFactorDIN )
		{
			// For null or empty text the method returns false and leaves height and width as the
			// caller passed them. Scale relies on that to keep the old box.
			if ( string.IsNullOrEmpty(text) )
			{
				return false;
			}
			SizeF size = g.MeasureString( text, font );

			// The measured pixels are turned into millimetres through the device DPI, then
			// multiplied by line spacing over ascent, and finally multiplied by 0.001. Example: 96
			// px at 96 DPI gives 25.4 mm, then with a factor of 1.2 gives 30.48, and the result
			// is 0.0305.
			width	= ( size.Width  / g.DpiX ) * MilliMetersPerInch;
			height	= ( size.Height / g.DpiY ) * MilliMetersPerInch;

			fontFactorDIN = CalcDNSingleFactor( font );
		
			//	Wegen DIN-Angabe die in MM-Normiert ist
			width	= width  * fontFactorDIN;
			height	= height * fontFactorDIN;

			height	= height * 0.001;
			width	= width  * 0.001;

			return true;
		}

		/// <summary>
		/// This Method parses the Text and replaces all Text Variables
		/// </summary>
		/// <param name="text">Original Text</param>
		/// <param name="document">Document</param>
		/// <param name="view">View</param>
		/// <returns>The Text with all Text Variables replaced</returns>
		public static String	GetOutputText( String text, Document document, IView view )
		{
			// Text without the "[$" marker is returned unchanged, without walking the global
			// variable list. The text must not be null.
			if ( text.IndexOf( "[$" ) < 0 )
			{
				return text;
			}
			String	rt = text;

			// Variables are applied in list order to the progressively replaced string. A value
			// inserted by one variable can therefore be matched by a later key.
			foreach ( TextVariable tv in DrawUtil.GlobalTextVariables )
			{
				if ( rt.Contains( tv.Key ) )
				{
					// A fresh argument object carrying the document and view is built for each
					// variable that matches.
					rt = rt.Replace( tv.Key, tv.GetValue( new CoreTextVariableArgs( document, view ) ) );
				}
			}

            return rt;
		}

		/// <summary>
		/// Get the number of lines for a multiline string. This includes all empty lines.
		/// </summary>
		/// <param name="text">The multiline string</param>
		/// <returns>The number of lines</returns>
		public static int GetLineCount( string text )
		{
			// Splits only on Environment.NewLine and keeps empty entries. Example: "a" + NewLine +
			// "b" + NewLine gives 3, and an empty string gives 1.
			string[] s = text.Split( new string[] { System.Environment.NewLine }, StringSplitOptions.None );
		    return s.Length;
		}


		#endregion

		#region --- Properties ---

		/// <summary>
		/// World Position
		/// </summary>
		public Vector2 Position
		{
			get
			{
				return position;
			}
		}

		/// <summary>
		/// The Text
		/// </summary>
		public String Text
		{
			get
			{
				return text;
			}
		}

		/// <summary>
		/// The Font
		/// </summary>
		public Font TheFont
		{
			get
			{
				return theFont;
			}
		}

		/// <summary>
		/// The Font Color
		/// </summary>
		public Color FontColor
		{
			get
			{
				return fontColor;
			}
		}

		/// <summary>
		/// Rotation
		/// </summary>
		public double Angle
		{
			get
			{
				return angle;
			}
		}

		/// <summary>
		/// Is This Text Scaled
		/// </summary>
		public bool Scaled
		{
			get
			{
				return scaled;
			}
		}

		/// <summary>
		/// Height in World Coordinates
		/// </summary>
		public double WorldHeight
		{
			get
			{
				return rectHeightWC;
			}
		}

		/// <summary>
		/// Width in World Coordinates
		/// </summary>
		public double WorldWidth
		{
			get
			{
				return rectWidthWC;
			}
		}

		/// <summary>
		/// Number of Lines in the Text
		/// </summary>
		public int LineCount
		{
			get
			{
				return lineCount;
			}
		}

		/// <summary>
		/// Horizontal Alignment
		/// </summary>
		public HAlignment HAlign
		{
			get
			{
				return hAlign;
			}
		}

		/// <summary>
		/// Vertical Alignment
		/// </summary>
		public VAlignment VAlign
		{
			get
			{
				return vAlign;
			}
		}

		/// <summary>
		/// Optional subscript, superscript or rescale information. When it is set, Draw renders the
		/// text split around the first modification, and GetTransRect enlarges the box.
		/// </summary>
		public V2DTextModifier TextModifier
		{
			get
			{
				return textModifier;
			}
			set
			{
				textModifier = value;
			}
		}

		#endregion

		#region --- Methods ---

        public virtual void Scale( double scaleFactor )
        {
            // Without a font there is nothing to measure, so the box and currentScaleFactor stay
            // unchanged.
            if ( theFont == null )
            {
                return;
            }
            // scaleFactor is absolute, so the change applied now is its ratio to the last one.
            // Example: the last factor was 2 and the new one is 3, so the font and world height
            // grow by 1.5.
            double cumulativeFactor = scaleFactor / currentScaleFactor;
            if ( Brivelin.CyMath.Util.NearEqual( cumulativeFactor, 1.0 ) )
            {
                return;
            }
            // The new factor is recorded before any remeasuring, so a second call with the same
            // value returns early at the check above.
            currentScaleFactor = scaleFactor;
 
            // TextData carries the current font, colour and world height. Only its font height and
            // world height are scaled before a new font is created from it.
            TextData data = new TextData( theFont, fontColor, scaled, rectHeightWC, hAlign, vAlign );
            data.Height			*= (float)cumulativeFactor;
            data.WorldHeight	*= cumulativeFactor;

            // The old font is disposed before replacement. This is why the copy constructor clones
            // the font instead of sharing it.
            theFont.Dispose();
            theFont = data.CreateFont();
            fontHeightPx = theFont.GetHeight();

            // Measuring needs a Graphics. It is taken from the active view's form if there is one,
            // otherwise from the MDI form.
            System.Windows.Forms.Form form;
            if ( Application.ActiveView != null )
            {
                form = Application.ActiveView.ViewMap.ViewForm;
            }
            else
            {
                form = Application.MDIForm;
            }
            if ( form != null )
            {
                Graphics g = form.CreateGraphics();

                double fontFactor = 1.0;
                // Overwrites rectHeightWC and rectWidthWC with the measured size of the text in
                // the new font, and sets fontFactor to the line-spacing-over-ascent ratio.
                GetTextBoxDIN( g, theFont, text, ref rectHeightWC, ref rectWidthWC, ref fontFactor );
                g.Dispose();

                // Scaled text keeps the measured aspect ratio but takes its height from the scaled
                // world height times the font factor. Example: measured 0.01 by 0.04 gives a ratio
                // of 0.25, and a world height of 2 with factor 1.25 gives height 2.5 and width 10.
                if ( scaled )
                {
                    double ratio = rectHeightWC / rectWidthWC;
                    rectHeightWC = fontFactor * data.WorldHeight;
                    rectWidthWC = rectHeightWC / ratio;
                }
            }

            else
            {
                // Without any form to measure with, only the width is scaled. rectHeightWC keeps
                // its previous value.
                rectWidthWC *= cumulativeFactor;
            }

            // The local rectangle and the cached drawing box both depend on the new sizes, so both
            // are refreshed.
            CreateRect();
            lastDrawingRect = null;
        }

        private void CreateRect()
        {
			// A rectangle with exactly four points is updated in place. Any other point count is
			// cleared and rebuilt.
			if ( rect == null )
			{
				rect = new Poly2();
			}
			else if ( rect.Points.Count != 4 )
			{
				rect.Points.Clear();
			}

			if ( rect.Points.Count == 4 )
			{
				// The box runs from the origin rightward and downward (negative y), with corners
				// in the order top-left, bottom-left, bottom-right, top-right. GetTransRect's
				// alignment shifts assume this layout.
				rect.Points[0].SetValues( 0, 0 );
				rect.Points[1].SetValues( 0, -rectHeightWC );
				rect.Points[2].SetValues( rectWidthWC, -rectHeightWC );
				rect.Points[3].SetValues( rectWidthWC, 0 );
			}
			else
			{
				rect.Points.Add( new Vector2( 0, 0 ) );
				rect.Points.Add( new Vector2( 0, -rectHeightWC ) );
				rect.Points.Add( new Vector2( rectWidthWC, -rectHeightWC ) );
				rect.Points.Add( new Vector2( rectWidthWC, 0 ) );
			}
			rect.Closed = true;
        }

		/// <summary>
		/// Clamps the position and the rectangle points to the given range
		/// </summary>
		/// <param name="minVal">Minimum value</param>
		/// <param name="maxVal">Maximum value</param>
		public override void ClipBounds( double minVal, double maxVal )
		{
			// Clamps the stored position and local rectangle points in place, then drops the
			// cached drawing box built from them.
			position.Clamp( minVal, maxVal );
			foreach ( Vector2 v in rect.Points )
			{
				v.Clamp( minVal, maxVal );
			}
			lastDrawingRect = null;
		}


		public override V2DBoundingBox GetBoundingBox( ViewMan2D viewMan, ViewMap2D viewMap )
		{
			if ( rect == null )
			{
				return null;
			}

			// The bounding box is the axis-aligned extent of the scaled, aligned, rotated and
			// positioned rectangle. A rotated text therefore gets a box larger than its outline.
			Poly2	p2	= GetTransRect( viewMan );
			if ( p2 != null )
			{
				return new V2DBoundingBox( p2.GetBBox() );
			}
			return null;
        }
        public override V2DBoundingBox GetDrawingRect( ViewMan2D viewMan,  ViewMap2D viewMap  )
        {
            // The cached box is reset only in Transform, Scale and ClipBounds, so a change of the
            // view scale does not refresh it here.
            if ( lastDrawingRect == null )
            {
                lastDrawingRect = GetBoundingBox( viewMan,viewMap );
            }
            return lastDrawingRect;
        }

		/// <summary>
		/// Get Lines
		/// </summary>
		/// <returns>List of Lines</returns>
		public override Line2List	GetLines()
		{
			// Returns null when the object is neither visible nor drawn as selected only. The
			// rectangle is taken in the active view map's coordinates.
			if ( Visible || DrawSelectedOnly )
			{
				Line2List	retVal	= new Line2List();
				Poly2		p2		= GetTransRect( Application.ActiveViewMap.ViewMan as ViewMan2D );

				// One segment joins each pair of consecutive points, and the closing segment is
				// added only for a closed polygon. For the four-point box this yields four lines.
				for ( int i = 1; i < p2.PointCount; ++i )
				{
					retVal.Add( new Line2( p2.Points[i-1], p2.Points[i] ) );
				}
				if ( p2.Closed )
				{
					retVal.Add( new Line2( p2.Points[ p2.PointCount - 1 ], p2.Points[ 0 ] ) );
				}
				return retVal;
			}
			return null;
		}

		/// <summary>
		/// Create BaseObject
		/// </summary>
		/// <param name="viewMan2D">View Manager</param>
		/// <returns>The BaseObject ( BText )</returns>
		public override BaseObject	CreateBaseObject( ViewMan2D viewMan2D )
		{
			// A null view manager or document throws. A missing first view returns null instead.
			if ( viewMan2D == null )
			{
				throw new BaseArgumentNullException("viewMan2D");
			}
			if ( viewMan2D.ViewManDoc == null )
			{
				throw new BaseNullReferenceException("viewMan2D.ViewManDoc");
			}
			IView			view = viewMan2D[0].View;
			if ( view == null )
			{
				return null;
			}

			TextProperties	prop;
			// Text properties are copied from the owner when it is a BText. Otherwise they are
			// created for a BText with this object as source.
			BText			bt	= owner as BText;
			if ( bt != null )
			{
				prop	= new TextProperties( bt.TextProps );
			}
			else
			{
				prop = new TextProperties( typeof( BText ), 0, this );
			}

			// The 2D position is converted to a 3D world point for the new BText.
			Vector3		p3	= viewMan2D.ViewManCtoWC( position );
			BText		bt2	= new BText( viewMan2D.ViewManDoc, viewMan2D[0].View, true,
				 									p3, prop );
			// The property object is disposed right after the BText constructor returns.
			prop.Dispose();

			return bt2;
		}

		/// <summary>
		/// Draw Object with the given Graphics Device
		/// </summary>
		/// <param name="graphics">Graphics Device</param>
		/// <param name="viewMap">View's Map</param>
		/// <param name="drawingFlags">Drawing Flags for drawing</param>
		public override void Draw( ViewMap2D viewMap, Graphics graphics, V2DObjectDrawingFlags drawingFlags )
		{
			// viewMap.SkipsSlowContent suppresses all text drawing for this map.
			if ( viewMap.SkipsSlowContent )
			{
				return;
			}
			// Hidden objects draw nothing. With DrawSelectedOnly set, drawing happens only when
			// DrawHighlightedOnly is also set and the owner exists and is highlighted.
			if ( Visible )
			{
				// With DrawHighlightedOnly set and an owner that is not highlighted, the inner
				// check below returns before anything is drawn.
				if ( !DrawSelectedOnly || ( DrawHighlightedOnly && ( ( owner != null ) && ( owner.IsHighlighted ) ) ) )
				{
					if ( (DrawHighlightedOnly && ( ( owner != null ) && ( owner.IsHighlighted == false ) ) ) )
					{
						return;
					}
					// 50 is the view scale assumed when the map's manager is not a ViewMan2D.
					// GetTransRect uses the same value.
					double 		scale			= 50.0;
					ViewMan2D 	vm2d			= viewMap.ViewMan as ViewMan2D;
					if ( vm2d != null )
					{
						scale = vm2d.Scale;
					}

					// *** siehe BText
					double		heightWC		= rectHeightWC;
					double		widthWC			= rectWidthWC;
					// Unscaled text stores its size independent of view scale, so it is multiplied
					// by the current scale here. Scaled text is already in view units.
					if ( !scaled )
					{
						heightWC	*= scale;
						widthWC		*= scale;
					}
			
					// *** siehe BText
					Point		pos				= viewMap.ViewManCtoDC( position );
					// *** siehe BText
					Point		lPos			= viewMap.ViewManCtoDC( new Vector2( position.x + widthWC, position.y - heightWC ) );

					// The corner opposite position is mapped to device pixels, and the pixel
					// height of one line is the vertical difference divided by the line count.
					// Example: 60 pixels over 3 lines gives 20.
					if ( lineCount <= 0 )
					{
						lineCount = 1;
					}
					// Integer division rounds toward zero, so any result below 1 pixel skips
					// drawing entirely.
					int		textHeight	 = (lPos.Y - pos.Y) / lineCount;
					if ( textHeight < 1 )
					{
						//	Nicht Zeichnen, da Fonts:DrawString eine Exception provrociert wenn y <= -32768 ist
						return;
					}

					// Horizontal and vertical alignment map one to one onto StringAlignment Near,
					// Center and Far.
					StringFormat	format	= new StringFormat();
					format.Alignment		= StringAlignment.Near;
					if ( hAlign == HAlignment.Center )
					{
						format.Alignment	= StringAlignment.Center;
					}
					else if ( hAlign == HAlignment.Right )
					{
						format.Alignment	= StringAlignment.Far;
					}

					format.LineAlignment	= StringAlignment.Near;
					if ( vAlign == VAlignment.Center )
					{
						format.LineAlignment	= StringAlignment.Center;
					}
					else if ( vAlign == VAlignment.Bottom )
					{
						format.LineAlignment	= StringAlignment.Far;
					}
	
					// Highlight replaces the font colour, and Pale is then applied to whichever
					// colour is in effect, so both flags together give a pale highlight.
					Color	c = fontColor; 
					if ( FlagSet.AllFlagsSet( drawingFlags, V2DObjectDrawingFlags.Highlighted ) )
					{
						c	= DrawUtil.HighlightColor;
					}

					if ( FlagSet.AllFlagsSet( drawingFlags, V2DObjectDrawingFlags.Pale ) )
					{
						c	= DrawUtil.PaleColorFrom( c );
					}
	
					using( SolidBrush br = new SolidBrush( c ) )
					{
						// The state is saved so the transform and text rendering hint set below
						// can be undone in finally. The current transform's offsets are read
						// because the new matrix replaces it wholesale.
						System.Drawing.Drawing2D.GraphicsState	oldGS = graphics.Save();
						System.Drawing.Drawing2D.Matrix			oldMT = graphics.Transform;
						int										offX=0,offY=0;
						if ( oldMT != null)
						{
							offX = (int)graphics.Transform.OffsetX;
							offY = (int)graphics.Transform.OffsetY;
						}
						try
						{
							System.Drawing.Drawing2D.Matrix		xf	= new System.Drawing.Drawing2D.Matrix();

							//	Faktor zwischen Normalem Font und Skalierten Font berechnen
							if ( Application.IsPrinting )
							{
								// When printing, the font is scaled by the
								// line-spacing-over-ascent ratio. For scaled text this is
								// multiplied by 50 over the view scale, so at scale 100 a ratio of
								// 1.25 becomes 0.625.
								float	fact	= 1.0f;

								if ( !scaled )
								{
									fact	= CalcDNSingleFactor( theFont );
								}
								else
								{
									fact	= CalcDNSingleFactor( theFont ) * (float)( 50.0 / scale );
								}
								xf.Scale( fact, fact, MatrixOrder.Prepend );
							}
							else
							{
								// On screen the font is stretched so that its pixel height matches
								// one line. Example: a line of 20 pixels and a font height of 16
								// give 1.25.
								float	sy	= (float)textHeight / fontHeightPx;
				
								xf.Scale( sy, sy, MatrixOrder.Prepend );

							}
							// The scale is applied first, then rotation by 2π minus angle
							// converted to degrees, then the translation. Example: an angle of π/2
							// rotates by 270 degrees. The text therefore turns about its own
							// origin before being moved.
							xf.Rotate( (float)( Brivelin.CyMath.Util.RadiansToDegrees( 2 * Math.PI - angle ) ), 
										MatrixOrder.Append );
							// The saved offsets are added so that text stays aligned with content
							// drawn under the previous transform.
							xf.Translate( pos.X + offX, pos.Y + offY, MatrixOrder.Append );
			
							// The Graphics keeps its own copy of the matrix, so xf can be disposed
							// at once.
							graphics.Transform			= xf;
							xf.Dispose();
							graphics.TextRenderingHint	= TextRenderingHint.AntiAliasGridFit;

							// A tag holding an IView overrides the map's view for resolving text
							// variables.
							IView view = tag as IView;
							if ( view == null )
							{
								view = viewMap.View;
							}

							// Only this unmodified path and the empty-modifier fallback replace
							// text variables. The split path below draws the raw text.
							if ( textModifier == null )
							{
								graphics.DrawString( GetOutputText( text, viewMap.View.Document, view ), theFont, br, 0, 0, format );
							}
							else
							{
								// Only the first modification is used. The text is split into the
								// part before StartIndex, the single character at StartIndex, and
								// the rest. Example: "x2y" with index 1 gives "x", "2" and "y".
								V2DTextModificationList l = textModifier.Modifications;
								if ( l != null && l.Count>0 && ( l[0] != null ) )
								{
									int						pos1	= l[0].StartIndex;
									V2DTextModificationType	type	= l[0].ModificationType;
									double					scl		= l[0].Scale;

									// Min keeps the prefix within the text when StartIndex lies
									// past its end. In that case the middle and trailing parts
									// stay null.
									string	s1	= text.Substring( 0, Brivelin.CyMath.Util.Min( pos1, text.Length ) );
									string	s2	= null;
									if ( text.Length > pos1 )
									{
										s2		= text.Substring( pos1, 1 );
									}
									string	s3	= null;
									if ( text.Length > pos1 + 1 )
									{
										s3		= text.Substring( pos1 + 1, text.Length - ( pos1 + 1 ) );
									}
									PointF		loc	= new PointF( 0, 0 );
									graphics.DrawString( s1, theFont, br, 0, 0, format );

									float		yOffset	= 0;
									if ( s2 != null )
									{
										// The middle character starts where the measured prefix
										// ends. With centered alignment that x is halved plus 1.
										SizeF sz	= graphics.MeasureString( s1, theFont, loc, format ); 
										loc.X		+= sz.Width;
										// The shifted character is drawn in a new font sized by
										// the modification's scale, with the same name, style and
										// unit.
										if ( format.Alignment == StringAlignment.Center )
										{
											loc.X = (loc.X / 2) + 1 ;
										}
									
										float	sizeScaled = theFont.Size;
										sizeScaled *= (float)scl;

										GraphicsUnit	theGU	= theFont.Unit;
										Font			f		= new Font	( theFont.Name, 
																			sizeScaled, 
																			theFont.Style, 
																			theGU, 
																			0 );

										// Subscript moves down by the small font's height in
										// points converted to pixels. Superscript moves up by half
										// the base font's height. ReScale stays on the line.
										if ( type == V2DTextModificationType.Subscript )
										{
											float		fonth	= f.GetHeight();
											yOffset		= graphics.DpiY * ( fonth / 72.0f );
										}
										else if ( type == V2DTextModificationType.Superscript )
										{
											float		fonth	= theFont.GetHeight();
											yOffset		= -( graphics.DpiY * ( ( fonth * 0.5f ) / 72.0f ) );
										}
										else if ( type == V2DTextModificationType.ReScale )
										{
											yOffset		= 0;
										}

										graphics.DrawString( s2, f, br,loc.X, yOffset, format );
										f.Dispose();
									}
									// The trailing text is drawn back at y 0. Its x is advanced by
									// the middle character's width measured in the base font, not
									// the scaled one.
									if ( s3 != null )
									{
										PointF loc2	= new PointF( loc.X, yOffset );					
										loc.X		+= graphics.MeasureString( s2, theFont, loc2, format ).Width;
										graphics.DrawString( s3, theFont, br, loc.X, 0, format );
									}
								}
								else
								{
									graphics.DrawString( GetOutputText( text, viewMap.View.Document, view ), theFont, br, 0, 0, format );
								}

							}
						}
						finally
						{
							// Restoring the saved state also resets the transform and text
							// rendering hint for later drawing on this Graphics.
							graphics.Restore( oldGS );
							format.Dispose();
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws Object Selected with the given Graphics Device
		/// </summary>
		/// <param name="graphics">Graphics Device</param>
		/// <param name="viewMap">View's Map</param>
		public override void DrawSelected( ViewMap2D viewMap, Graphics graphics )
		{
			if ( Visible || DrawSelectedOnly )
			{
				// The outline and text use the font colour when DrawAlwaysNormal is set, otherwise
				// the selection colour from the settings.
				Color	save	= DrawAlwaysNormal ? fontColor : Application.Settings.Selection.SelectionColor;

				Poly2	p2 = GetTransRect( viewMap.ViewMan as ViewMan2D );

				using ( Pen pen = new Pen( save, 1.0f ) )
				{
					// Walks the first four points of the transformed rectangle and wraps index 4
					// back to 0, drawing four device-space edges.
					for ( int i = 0; i < 4; ++i )
					{
						int ii = i + 1;
						if ( ii > 3 )
						{
							ii = 0;
						}
						Point pnt1 = viewMap.ViewManCtoDC( p2.Points[i] );
						Point pnt2 = viewMap.ViewManCtoDC( p2.Points[ii] );
						graphics.DrawLine( pen, pnt1, pnt2 );
					}
				}
				{
					// The font colour is swapped for the selection colour only for the duration of
					// this Draw call. Drawing flags of None prevent highlight or pale from
					// overriding it.
					Color	tmp	= fontColor;
					fontColor	= save;
					Draw( viewMap, graphics, V2DObjectDrawingFlags.None );
					fontColor	= tmp;
				}
			}
		}

		/// <summary>
		/// Not used for Text
		/// </summary>
		public override bool SnapToPoint( ViewMap2D viewMap, Vector2 point, Vector2 snapPoint, double distance )
		{
			return false;
		}

		/// <summary>
		/// Not used for Text
		/// </summary>
		public override bool SnapToLine( ViewMap2D viewMap, Vector2 point, Line2 snapLine, Vector2 snapPoint, double distance )
		{
			return false;
		}

		/// <summary>
		/// Selection by this Point
		/// </summary>
		public override bool SelectByPoint( ViewMap2D viewMap, Vector2 point, ref double distance )
		{
			Poly2 p2 = GetTransRect( viewMap.ViewMan as ViewMan2D );

			// A hit is any point inside the transformed, rotated rectangle. The distance argument
			// is left unchanged.
			return p2 != null && p2.IsPointInside( point );
		}

		/// <summary>
		/// Selection by this Rect
		/// </summary>
		public override bool SelectByRect( ViewMap2D viewMap, BBox2 rect, ref double distance )
		{
			return false;
		}

		/// <summary>
		/// Clone Object
		/// </summary>
		/// <returns>A copy of this object</returns>
		public override object Clone()
		{
			return new V2DText( this );
		}

		/// <summary>
		/// Transform (Move, Rotate, Scale) Object by given Matrix
		/// </summary>
		/// <param name="matrix">Transformation matrix</param>
		public override void Transform( Matrix4 matrix )
		{
			// Only the anchor point moves. The local rectangle keeps its size, and the matrix's
			// scale component is not applied to the text.
			position.Transform( matrix );

			Vector3	t	= new Vector3();
			Vector3 r	= new Vector3();
			Vector3 s	= new Vector3();
			Vector3 p	= new Vector3();
			// Decompose hands the rotation angles in its last argument.
			Matrix4.Decompose( matrix, t, s, p, r );
			// Only the z rotation from the matrix changes the angle.
			if ( !Brivelin.CyMath.Util.NearZero( r.z ) )
			{
				// The z rotation is added to the current angle, so successive rotations
				// accumulate.
				angle += r.z;
			}

			// The cached drawing box depends on position and angle, so it is dropped.
			lastDrawingRect = null;			
		}


		#region --- ISerializable Implementation ---

		/// <summary>
		/// GetObjectData forSerialisation
		/// </summary>
		/// <param name="info">Serialization Information</param>
		/// <param name="context">Streaming Context</param>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
            // The object is always written in the current format, and it upgrades to that version
            // in memory while doing so.
            objectVersion = currentObjectVersion;

			base.GetObjectData(info, context);

			info.AddValue( "Position", position );
			info.AddValue( "Rect", rect );
			info.AddValue( "Text", text );
			info.AddValue( "Font", theFont );
			info.AddValue( "FontColor", fontColor );
			info.AddValue( "Angle", angle );
			info.AddValue( "LineCount", lineCount );
			// Writing 0 selects the deserialization branch that reads Version, HAlign, VAlign and
			// Scaled.
			info.AddValue( "RectHeightPx", 0 );
			info.AddValue( "RectHeightWC", rectHeightWC );
			info.AddValue( "RectWidthWC", rectWidthWC );
			info.AddValue( "Scaled", scaled );
			info.AddValue( "Version", objectVersion );
			info.AddValue( "HAlign", hAlign );
			info.AddValue( "VAlign", vAlign );
			info.AddValue( "TextModifier", textModifier );

            info.AddValue( "currentScaleFactor", currentScaleFactor );
		}

		/// <summary>
		/// Deserializationn Callback
		/// </summary>
		/// <param name="sender">Sender</param>
		public void OnDeserialization(object sender)
		{
			if ( theFont != null )
			{
				// fontHeightPx is not part of the stored data, so it is recomputed once the font
				// has been deserialized.
				fontHeightPx = theFont.GetHeight();
			}
		}

		#endregion

		#region --- Helpers ---

		private Poly2 GetTransRect( ViewMan2D viewMan )
		{
			// 50 is the view scale assumed when no view manager is given, the same default Draw
			// uses.
			double	scale	= 50;
			if ( viewMan != null )
			{
				scale = viewMan.Scale;
			}

            Poly2 p2 = null;

			{
				// With a modifier present, a new box is built whose height leaves room for shifted
				// characters instead of copying rect.
				if ( TextModifier != null )
				{
					bool	higherThanNormal	= false;
					bool	lowerThanNormal		= false;
					double	scaleFactor			= 0;


					// Per-line height times the modification scale is the extra room, and the
					// largest value over all modifications is used. Example: a height of 10 over 2
					// lines gives 5, and a subscript at 0.6 adds 3 below, for a total of 13.
					double	lineHeight			= rectHeightWC / lineCount;
					//	Erst die Modifications scannen und gucken, ob überhaupt irgendwelche Tiefs oder Hochs vorkommen.
					//	Wenn nicht, dann reicht der Texthöhe aus.
					foreach ( V2DTextModification mod in TextModifier.Modifications )
					{
						if ( mod != null )
						{
							if ( mod.ModificationType == V2DTextModificationType.Subscript )
							{
								lowerThanNormal		= true;
								scaleFactor = Brivelin.CyMath.Util.Max( scaleFactor, lineHeight * mod.Scale );
							}
							else if ( mod.ModificationType == V2DTextModificationType.Superscript )
							{
								higherThanNormal	= true;
								scaleFactor = Brivelin.CyMath.Util.Max( scaleFactor, lineHeight * mod.Scale );
							}
                            else if ( mod.ModificationType == V2DTextModificationType.ReScale )
                            {
                                if ( mod.Scale > 1.0 )
                                {
							        higherThanNormal	= true;
							        lowerThanNormal		= true;
                                    // A rescale above 1 adds half its growth on both sides.
                                    // Example: 5 × 0.5 × 0.5 = 1.25 above and below. Rescales of 1
                                    // or less add nothing.
                                    scaleFactor = Brivelin.CyMath.Util.Max( scaleFactor, lineHeight * ( mod.Scale - 1.0 ) * 0.5 );
                                }
                            }
						}
					}
					// The extra room is added once per side that needs it. The width always stays
					// rectWidthWC.
					double	height	= rectHeightWC;
					if ( higherThanNormal )		height += scaleFactor;
					if ( lowerThanNormal )		height += scaleFactor;
					double width	= rectWidthWC;

					p2	= new Poly2();
					p2.Points.Add( new Vector2( 0, 0 ) );
					p2.Points.Add( new Vector2( 0, -height ) );
					p2.Points.Add( new Vector2( width, -height ) );
					p2.Points.Add( new Vector2( width, 0 ) );
					p2.Closed	= true;
				}
			}

			if ( p2 == null )
			{
                p2 = new Poly2( rect );
			}
			// Unscaled boxes are scaled about the origin by the view scale, matching the size Draw
			// uses.
			if ( !scaled )
			{
				p2.Scale( scale, scale );
			}

			//	Baseline aendern
			BBox2	bbox	= p2.GetBBox();
			// Alignment shifts the box so that position becomes its centre or right edge. Because
			// the box hangs below the origin, shifting up by half or the full height puts position
			// at its middle or bottom.
			if ( hAlign == HAlignment.Center )
			{
				p2.Translate( -bbox.Width/2, 0 );
			}
			else if ( hAlign == HAlignment.Right )
			{
				p2.Translate( -bbox.Width, 0 );
			}
			if ( vAlign == VAlignment.Center )
			{
				p2.Translate( 0, bbox.Height/2 );
			}
			else if ( vAlign == VAlignment.Bottom )
			{
				p2.Translate( 0, bbox.Height );
			}

			// Rotation happens about the origin after alignment and before the move to position,
			// so the text turns about its anchor.
			p2.Rotate( angle );

			p2.Translate( position.x, position.y );

			return p2;
		}

		#endregion
		
		#endregion
	}


    /// <summary>
    /// DimText uses this
    /// </summary>
    [Serializable]
    public class V2DDimText : V2DText
    {
		private const double NoNumericValue = 4.711471147114711e+07;

		public V2DDimText( Vector2 		pos,
						   string 		text,
						   Font 		font,
						   double 		worldHeight,
						   double 		worldWidth,
						   bool			scaled,
						   double		angle,
						   Color 		color,
						   int 			lineCount,
						   HAlignment 	hAlign,
						   VAlignment 	vAlign,
						   V2DObjectBehaviorFlags behaviorFlags,
						   int			priority )
                : base( pos, text, font, worldHeight, worldWidth, scaled, angle,
					    color, lineCount, hAlign, vAlign, behaviorFlags, priority )
		{
		}
		
		
		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source">Source object</param>
        public V2DDimText( V2DDimText source )
			: base( source )
		{
		}		
		
		/// <summary>
		/// Deserialization Constructor
		/// </summary>
		/// <param name="info">Serialization Information</param>
		/// <param name="context">Streaming Context</param>
        protected V2DDimText( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}
		
		#region --- Overrides of V2DText ---
		/// <summary>
		/// Dimension text yields no base object.
		/// </summary>
		public override BaseObject CreateBaseObject( ViewMan2D viewMan2D )
		{
            return null;
		}
		
		/// <summary>
		/// Overriding Clone keeps the copy a V2DDimText rather than the base type.
		/// </summary>
		public override object Clone()
		{
			return new V2DDimText( this );
		}

		public override void Scale( double scaleFactor )
		{
			// The text is rescaled only when it parses as a number; NoNumericValue is the sentinel
			// for text that does not parse. Like the font, the value is scaled by the ratio to the
			// last factor applied, since the factors are absolute. The base Scale still runs either
			// way, so the font and box are always resized.
			double	val	= Brivelin.CyMath.Util.ParseNumericString( this.text );
			if ( val != NoNumericValue && !Brivelin.CyMath.Util.NearEqual( scaleFactor / currentScaleFactor, 1.0 ) )
			{
				val	*= scaleFactor / currentScaleFactor;
				try 
				{
					// The rescaled number is formatted with the second unit in the settings' unit
					// list.
					Unit	unit = Application.Settings.Unit.Units[ 1 ];
	                text		= unit.FormatValue( val, false );
				} 
				catch( Exception e ) 
				{
                    Logging.Log( this, e );
					// On any formatting failure the error is logged and the value is written with
					// two decimal places. Example: 12.5 becomes "12.50".
					text = val.ToString("f2");
				}
			}

			base.Scale( scaleFactor );
		}
		#endregion
	}
	

}
