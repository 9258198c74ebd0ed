using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing;

using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.PlugIns.DxfImport.Entities
{
	/// <summary>
	/// Represents an AutoCAD text object used for import operations.
	/// </summary>
	[Serializable]
	public class AcadImportText : AcadImportEntity, IDisposable
	{
		#region Initialization and disposal

		/// <summary>
		/// Class version.
		/// </summary>
		const int ClassVersion = 10;
		/// <summary>
		/// Text position.
		/// </summary>
		private readonly Vector3 point;
		/// <summary>
		/// Backing store for 'TextData'
		/// </summary>
		private readonly TextData m_TextData;
		/// <summary>
		/// Text content.
		/// </summary>
		private string text;
		/// <summary>
		/// Font created from the text data.
		/// </summary>
		private Font m_Font;
		/// <summary>
		/// Text height in world units.
		/// </summary>
		private double worldHeight;
		/// <summary>
		/// Text width in world units.
		/// </summary>
		private double worldWidth;
		/// <summary>
		/// Text rotation in radians.
		/// </summary>
		private double mAngle;
		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="insertPoint"></param>
		/// <param name="alignPoint"></param>
		public AcadImportText(TeighaX.IAcadEntity entity, Vector3 insertPoint, Vector3 alignPoint)
			: base(entity)
		{
			// Version 10 is the first version that stores "Angle"; the deserialization constructor
			// relies on this number.
			this.Version = ClassVersion;
			TeighaX.IAcadText textEnt = entity as TeighaX.IAcadText;
			if( textEnt == null )
			{
				throw new BaseArgumentException( "Entity is not an 'IAcadText'.", "entity" );
			}
			this.text = textEnt.TextString;

			m_TextData = new TextData();
			// DetermineAlignment writes HAlign and VAlign into m_TextData, so m_TextData must
			// already exist at this point.
			this.point = DetermineAlignment( textEnt, insertPoint, alignPoint );
			// The font is created after the alignment has been set, from the current text data.
			this.m_Font = m_TextData.CreateFont();
			// The drawing stores rotation in degrees, and it is kept here in radians.
			this.mAngle = Util.DegreesToRadians( textEnt.Rotation );

			// These are placeholders until UpdateWorldDimensions measures the text.
			this.worldHeight = 0.1;
			this.worldWidth = 0.1;
		}
		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source"></param>
		public AcadImportText(AcadImportText source) 
			: base(source)
		{
			if( source.point != null )
			{		
				this.point = (Vector3)source.point.Clone();
			}
			else
			{
				this.point = null;
			}
			if( source.text != null )
			{
				this.text = (string)source.text.Clone();
			}
			else
			{
				this.text = null;
			}
			if( source.m_TextData != null )
			{
				this.m_TextData = (TextData)source.m_TextData.Clone();
				// A new Font is created rather than shared, because each instance disposes its own
				// font.
				this.m_Font = m_TextData.CreateFont();
			}
			else
			{
				this.m_TextData = null;
				this.m_Font = null;
			}
			this.worldHeight = source.worldHeight;
			this.worldWidth = source.worldWidth;
			this.mAngle = source.mAngle;
		}
		/// <summary>
		/// De-serialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected AcadImportText(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{	
			this.point = (Vector3)info.GetValue("point", typeof(Vector3)) ;
			this.text = info.GetString("text");
			this.m_TextData = (TextData)info.GetValue("textData", typeof(TextData));
			this.worldHeight = info.GetDouble("worldHeight") ;
			this.worldWidth = info.GetDouble("worldWidth") ;
            // Data saved before version 10 has no "Angle" entry, so the rotation defaults to 0.
            this.mAngle = 0.0;
            try
            {
				if( this.Version >= 10 )
				{
					this.mAngle = info.GetDouble("Angle");
				}
            }
			catch( SerializationException x )
			{
				// A missing angle is only logged, so older or partial data still loads with a
				// rotation of 0.
				Logging.Log( this, "Deserialization constructor", x.Message, LoggingType.Debug );
			}

			// Font is not serialized; it is rebuilt from the restored text data.
			this.m_Font = m_TextData.CreateFont();
		}
		/// <summary>
		/// Creates a copy of this object inheriting <see cref="ICloneable"/>
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			return new AcadImportText(this);
		}				
		#endregion

		#region Dispose implementation

		/// <summary>
		/// Backing store for 'Disposed'
		/// </summary>
		private bool m_Disposed;

		/// <summary>
		/// Performs actual object disposal.
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose( bool disposing )
		{
			if( !m_Disposed )
			{
				if( disposing )
				{
					// Managed cleanup
					if( this.m_Font != null )
					{
						this.m_Font.Dispose( );
						this.m_Font = null;
					}
				}
			}
			m_Disposed = true;
		}
		/// <summary>
		/// Consumer initiated disposal.
		/// </summary>
		public void Dispose( )
		{
			this.Dispose( true );
		}		
		#endregion

		/// <summary>
		/// Serializes this object inheriting <see cref="ISerializable"/>
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Update class version.
			this.Version = ClassVersion;
			
			base.GetObjectData (info, context);
			info.AddValue("point", this.point);
			info.AddValue("text", this.text);
			info.AddValue("textData", this.m_TextData);
			info.AddValue("worldHeight", this.worldHeight);
			info.AddValue("worldWidth", this.worldWidth);
			info.AddValue("Angle", this.mAngle);
		}
		/// <summary>
		/// Copies all members to another instance of this class.
		/// </summary>
		/// <param name="destEntity"></param>
		public override void CopyValuesTo(AcadImportEntity destEntity)
		{
			if( object.ReferenceEquals( destEntity, null ) )
			{
				throw new BaseArgumentNullException( "destEntity" );
			}
			if( object.ReferenceEquals( destEntity, this ) )
			{
				return;
			}
			AcadImportText destAsThis = destEntity as AcadImportText;
			if( destAsThis == null )
			{
				throw new BaseArgumentException( "Parameter 'destEntity' is not of type 'AcadImportText'!");
			}

			base.CopyValuesTo (destEntity);
			// The point and text data are copied into the destination's own instances; the font is
			// not copied and may need UpdateFont.
			destAsThis.point.CopyValuesFrom(this.point);
			destAsThis.text = this.text;
			destAsThis.m_TextData.CopyValuesFrom(this.m_TextData);
			destAsThis.worldHeight = this.worldHeight;
			destAsThis.worldWidth = this.worldWidth;
			destAsThis.mAngle = this.mAngle;
		}
		/// <summary>
		/// Creates a new V2D object from data inside this object.
		/// </summary>
		/// <returns></returns>
		public override V2DObject CreateV2DObject()
		{
			V2DObjectBehaviorFlags behaviorFlags = V2DObjectBehaviorFlags.Selectable
				| V2DObjectBehaviorFlags.VirtualSpaceDependent
				| V2DObjectBehaviorFlags.DrawZoomed;

			// The text is placed at its X and Y only; Z is dropped.
			return new V2DText(new Vector2(this.point), this.text, this.m_Font, 
				this.worldHeight, this.worldWidth, this.m_TextData.Scaled,
				this.mAngle, this.m_TextData.Color, 1, this.m_TextData.HAlign, 
				this.m_TextData.VAlign,	behaviorFlags, 10);
		}
		/// <summary>
		/// Calculates the bounding box including this V2D object.
		/// </summary>
		/// <param name="boundingBox"></param>
		public override void AddBounds(BBox2 boundingBox)
		{
			// The box runs from the point down by worldHeight and right by worldWidth, treating
			// the point as the top-left corner; the rotation is not taken into account.
			Vector3 start = new Vector3( this.point );
			start.y -= this.worldHeight;
			Vector3 end = new Vector3( this.point );
			end.x += this.worldWidth;
			if( start.x < boundingBox.min.x )
			{
				boundingBox.min.x = start.x;
			}
			if( start.y < boundingBox.min.y )
			{
				boundingBox.min.y = start.y;
			}
			if( end.x > boundingBox.max.x )
			{
				boundingBox.max.x = end.x;
			}
			// end.y is the point's own Y, so the top of the box is the anchor point.
			if( end.y > boundingBox.max.y )
			{
				boundingBox.max.y = end.y;
			}
		}
		/// <summary>
		/// Moves an object.
		/// </summary>
		/// <param name="translation"></param>
		public override void Translate(Vector2 translation)
		{
			this.point.Translate(translation.x, translation.y, 0.0);
		}

		#region Properties

		/// <summary>
		/// Provides access to the <see cref="TextData"/> used by this class.
		/// </summary>
		public TextData TextData
		{
			get
			{
				return this.m_TextData;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Recreates the WinForms font bsed upon new text data.
		/// </summary>
		public void UpdateFont()
		{
			if( this.m_Font != null )
			{
				// The old font is disposed before it is replaced, so every change to the text data
				// frees the previous GDI font.
				this.m_Font.Dispose();
				this.m_Font = null;
			}
			this.m_Font = m_TextData.CreateFont();
		}
		/// <summary>
		/// Recreates world height and width by estimating text output metrics to screen.
		/// </summary>
		public void UpdateWorldDimensions(IView view)
		{
			// We need a graphics object
			Form activeForm = view as Form;
			// A view that is not a Form falls back to the MDI form; with neither, the dimensions
			// stay unchanged.
			if( activeForm == null )
			{
				// Acquire mdi form as fallback
				activeForm = Brivelin.CyCore.Application.MDIForm;
			}
			if( activeForm != null )
			{
                // Update world height and width
                Graphics g = activeForm.CreateGraphics();
                double output_sizeFactor = 1.0;
                // The box is measured on the display Graphics, so the result depends on the screen
                // that is current.
                V2DText.GetTextBoxDIN(g, this.m_Font,
                    V2DText.GetOutputText(this.text, view != null ? view.Document : null, view),
                    ref this.worldHeight, ref this.worldWidth, ref output_sizeFactor);
                g.Dispose();

				// For scaled text the height follows the drawing's height and the width keeps the
				// measured aspect ratio; for example, a measured height of 2 and width of 8 give
				// an aspect of 0.25, so a height of 5 gives a width of 20.
				if( this.m_TextData.Scaled )
				{
					// Calculate font aspect ratio
					double fontaspect = (this.worldWidth != 0.0) ? this.worldHeight / this.worldWidth : 1.0;

					// Calculate world height and width to match font metrics after scaling
					this.worldHeight = output_sizeFactor * m_TextData.WorldHeight;
					this.worldWidth = this.worldHeight / fontaspect;
				}
			}
		}
		/// <summary>
		/// Updates text position to match aligment setting.
		/// </summary>
		public void UpdatePosition()
		{
			// Left/Top is the reference corner that the viewer uses, so no offset is applied.
			if( m_TextData == null || ( m_TextData.HAlign == HAlignment.Left && m_TextData.VAlign == VAlignment.Top ) )
			{
				return;
			}
			if( m_TextData.HAlign == HAlignment.Center )
			{
				// Each call shifts the point again, so calling this twice moves the text twice.
				this.point.x -= ( 0.5 * this.worldWidth );
			}
			else if( m_TextData.HAlign == HAlignment.Right )
			{
				this.point.x -= this.worldWidth;
			}
			if( m_TextData.VAlign == VAlignment.Middle )
			{
				// Y is moved up by half the height so that the centre line sits on the anchor.
				this.point.y += ( 0.5 * this.worldHeight );
			}
			else if( m_TextData.VAlign == VAlignment.Baseline )
			{
				this.point.y += this.worldHeight;
			}
			return;
		}

		#endregion Public methods

		#region Private methods

		/// <summary>
		/// Sets the text alignment from the entity and returns the matching reference point.
		/// </summary>
		/// <param name="textEntity"></param>
		/// <param name="insertPoint"></param>
		/// <param name="alignPoint"></param>
		/// <returns></returns>
		private Vector3 DetermineAlignment(TeighaX.IAcadText textEntity, Vector3 insertPoint, Vector3 alignPoint)
		{
			if( textEntity == null )
			{
				return null;
			}
			// Every alignment except Left uses the alignment point; Left uses the insertion point.
			Vector3 startPoint = alignPoint;
			TeighaX.AcAlignment textAlign = textEntity.Alignment;
			switch( textAlign )
			{
				case TeighaX.AcAlignment.acAlignmentAligned:
					this.m_TextData.HAlign = HAlignment.Center;
					this.m_TextData.VAlign = VAlignment.Middle;
					break;

				case TeighaX.AcAlignment.acAlignmentBottomCenter:
					this.m_TextData.HAlign = HAlignment.Center;
					this.m_TextData.VAlign = VAlignment.Baseline;
					break;

				case TeighaX.AcAlignment.acAlignmentBottomLeft:
					this.m_TextData.HAlign = HAlignment.Left;
					this.m_TextData.VAlign = VAlignment.Baseline;
					break;

				case TeighaX.AcAlignment.acAlignmentBottomRight:
					this.m_TextData.HAlign = HAlignment.Right;
					this.m_TextData.VAlign = VAlignment.Baseline;
					break;

				case TeighaX.AcAlignment.acAlignmentCenter:
					this.m_TextData.HAlign = HAlignment.Center;
					this.m_TextData.VAlign = VAlignment.Baseline;
					break;

				// Aligned and Fit are shown centred in both directions, since the text is not
				// stretched here.
				case TeighaX.AcAlignment.acAlignmentFit:
					this.m_TextData.HAlign = HAlignment.Center;
					this.m_TextData.VAlign = VAlignment.Middle;
					break;

				case TeighaX.AcAlignment.acAlignmentLeft:
					startPoint = insertPoint;
					this.m_TextData.HAlign = HAlignment.Left;
					this.m_TextData.VAlign = VAlignment.Baseline;
					break;

				// Middle is centred in both directions, the same as MiddleCenter.
				case TeighaX.AcAlignment.acAlignmentMiddle:
					this.m_TextData.HAlign = HAlignment.Center;
					this.m_TextData.VAlign = VAlignment.Middle;
					break;

				case TeighaX.AcAlignment.acAlignmentMiddleCenter:
					this.m_TextData.HAlign = HAlignment.Center;
					this.m_TextData.VAlign = VAlignment.Middle;
					break;

				case TeighaX.AcAlignment.acAlignmentMiddleLeft:
					this.m_TextData.HAlign = HAlignment.Left;
					this.m_TextData.VAlign = VAlignment.Middle;
					break;

				case TeighaX.AcAlignment.acAlignmentMiddleRight:
					this.m_TextData.HAlign = HAlignment.Right;
					this.m_TextData.VAlign = VAlignment.Middle;
					break;

				case TeighaX.AcAlignment.acAlignmentRight:
					this.m_TextData.HAlign = HAlignment.Right;
					this.m_TextData.VAlign = VAlignment.Baseline;
					break;

				case TeighaX.AcAlignment.acAlignmentTopCenter:
					this.m_TextData.HAlign = HAlignment.Center;
					this.m_TextData.VAlign = VAlignment.Top;
					break;

				case TeighaX.AcAlignment.acAlignmentTopLeft:
					this.m_TextData.HAlign = HAlignment.Left;
					this.m_TextData.VAlign = VAlignment.Top;
					break;

				case TeighaX.AcAlignment.acAlignmentTopRight:
					this.m_TextData.HAlign = HAlignment.Right;
					this.m_TextData.VAlign = VAlignment.Top;
					// Alignments not listed keep the TextData defaults and use the alignment
					// point.
					break;
			}

			return startPoint;
		}

		#endregion Private methods
	}
}
