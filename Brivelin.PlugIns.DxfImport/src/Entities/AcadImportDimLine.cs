/*
 * Turns an imported rotated or aligned dimension entity into a dimension line and a separate
 * measure text for the 2D model. The main constructor reads the three definition points and the
 * style values through a filer buffer, scales the points, snaps them onto a horizontal or vertical
 * line for rotated dimensions, and formats the measured distance with the linear unit.
 * CreateV2DObject builds the line graphic and CreateAdditionalV2DObject builds the rotated text.
 * The text keeps a 0.1 world size until UpdateWorldDimensions measures it with a view's graphics.
 * The copy constructor, CopyValuesTo and serialization carry the same fields, and each of them
 * rebuilds the font from the text data.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.DxfImport.Entities
{
	/// <summary>
	/// Implements an AutoCAD import dimension line.
	/// </summary>
	[Serializable]
	public class AcadImportDimLine : AcadImportEntity, IMultiObjectEntity
	{
		/// <summary>
		/// True when the source entity is an aligned dimension. It is set in FillValuesfromAcad and
		/// read only by the constructor, so it is neither copied nor serialized.
		/// </summary>
		private bool _isAligned;

		//----------------------------------------------------------------------
		#region dimension-line function

		private readonly Vector3 _point1;
		/// <summary>
		/// Both measured points are readonly references. FillValuesfromAcad, the snapping step and
		/// CopyValuesTo write coordinates into them in place instead of replacing them.
		/// </summary>
		private readonly Vector3 _point2;
		/// <summary>
		/// Anchor of the dimension. CreateAdditionalV2DObject places the measure text at this
		/// point.
		/// </summary>
		private Vector3 _position;

		/// <summary>
		/// Shape of the line ends, taken from the entity's first arrowhead type.
		/// </summary>
		private MarginStyle _marginStyle;
		private bool _marginFilled;
		private double _marginLength;
		/// <summary>
		/// These extension values are in drawing units after import, because FillValuesfromAcad
		/// multiplies each one by the scaling factor.
		/// </summary>
		private double _dimLineExtend;
		private double _extLineExtend;
		private double _extLineOffset;

		#endregion // dimension-line function

		//----------------------------------------------------------------------
		#region dimension-text function

		private LineProperties _lineProps;
		/// <summary>
		/// Readonly, so CopyValuesTo copies values into the existing instance. Its Scaled flag and
		/// WorldHeight decide how UpdateWorldDimensions sizes the text.
		/// </summary>
		private readonly TextData _textData;
		private string _measureText;

		/// <summary>
		/// Owned font derived from _textData. Every path that changes the text data recreates it,
		/// and Dispose releases it.
		/// </summary>
		private Font _measureTextFont;
		/// <summary>
		/// Placeholder sizes that UpdateWorldDimensions overwrites through ref parameters.
		/// </summary>
		private double _measureTextWorldHeight;
		private double _measureTextWorldWidth;

		#endregion // dimension-text function

		private bool _disposed;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AcadImportDimLine"/> class.
		/// </summary>
		/// <param name="entity">An <see cref="TeighaX.IAcadEntity"/> object.</param>
		/// <param name="color">The color of the entity.</param>
		/// <param name="scaling">The scaling-factor.</param>
		public AcadImportDimLine(TeighaX.IAcadEntity entity, Color color, double scaling)
			: base(entity)
		{
			// The points must exist before FillValuesfromAcad runs, because it writes into them. A
			// point whose code is missing from the buffer keeps its initial coordinates.
			_point1 = new Vector3();
			_point2 = new Vector3();
			_position = new Vector3();

			// These defaults stay in effect wherever FillValuesfromAcad throws before it
			// overwrites them.
			_marginStyle = MarginStyle.ClosedArrow;
			_marginFilled = false;
			_marginLength = 0.2;
			_dimLineExtend = 0.1; // distance +/- the endpoints
			_extLineExtend = 0.1;
			_extLineOffset = 0.2; // offset from geo-points

			_lineProps = new LineProperties();
			_textData = new TextData();
			_textData.HAlign = HAlignment.Center;
			_textData.VAlign = VAlignment.Bottom;
			_lineProps.LineColor = color;
			_textData.Color = color;

			_measureTextWorldHeight = 0.1;
			_measureTextWorldWidth = 0.1;

			// A failed read is only logged and construction continues. A bad entity therefore
			// yields a dimension with default or partially filled values rather than an exception.
			try
			{
				FillValuesfromAcad(entity, scaling);
			}
			catch(Exception ex)
			{
				Logging.Log(this, ex);
			}

			// apply scaling
			_point1.Scale(scaling, scaling, scaling);
			_point2.Scale(scaling, scaling, scaling);
			_position.Scale(scaling, scaling, scaling);

			// Snapping works on the already scaled points. An aligned dimension skips it and
			// measures the true distance between its two points.
			if(_isAligned == false)
			{
				// if rotated the measure-line must be horizontal or vertical
				BBox3 bbox = new BBox3(_point1, _point2);
				// Example: points (0,0) and (4,3) with position (2,5). Since 0 < 2 < 4 and 5 > 3,
				// both y values become 3, giving a horizontal line of length 4. A position inside
				// neither range, such as (6,5), leaves the points untouched.
				if(_position.x > bbox.min.x && _position.x < bbox.max.x)
				{
					if(_position.y > bbox.max.y)
					{
						// above -> choose greater
						double y = Util.Max(_point1.y, _point2.y);
						_point1.y = y;
						_point2.y = y;
					}
					else
					{
						// below -> choose smaller
						double y = Util.Min(_point1.y, _point2.y);
						_point1.y = y;
						_point2.y = y;
					}
				}
				else if(_position.y > bbox.min.y && _position.y < bbox.max.y)
				{
					// Example: points (0,0) and (4,3) with position (6,1). Since 0 < 1 < 3 and 6 >
					// 4, both x values become 4, giving a vertical line of length 3. The
					// comparisons are strict, so a position lying on an edge of the box takes the
					// smaller-value branch or no branch.
					if(_position.x > bbox.max.x)
					{
						// right -> choose greater
						double x = Util.Max(_point1.x, _point2.x);
						_point1.x = x;
						_point2.x = x;
					}
					else
					{
						// left -> choose smaller
						double x = Util.Min(_point1.x, _point2.x);
						_point1.x = x;
						_point2.x = x;
					}
				}
			}

			// The distance is taken after snapping, so a rotated dimension shows only its
			// horizontal or vertical extent.
			var measureDistance = _point1.GetDistanceTo(_point2);
			try
			{
				// Any failure while formatting with the application's linear unit falls back to
				// the plain number with two decimals, for example 4 becomes "4.00".
				Unit unit = Brivelin.CyCore.Application.Settings.Unit.Units[UnitKind.Linear];
				_measureText = unit.FormatValue(measureDistance, false);
			}
			catch(Exception ex)
			{
				Logging.Log(this, ex);
				_measureText = measureDistance.ToString("f2");
			}

			// Created last so the font reflects the text settings that FillValuesfromAcad wrote.
			_measureTextFont = _textData.CreateFont();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AcadImportDimLine"/> class.
		/// </summary>
		/// <param name="source">An <see cref="AcadImportDimLine"/> object that should be copied.</param>
		public AcadImportDimLine(AcadImportDimLine source)
			: base(source)
		{
			// Clones the points and property objects so the copy owns its own instances. It builds
			// a new font instead of sharing one, because each instance disposes its own.
			_point1 = (Vector3)source._point1.Clone();
			_point2 = (Vector3)source._point2.Clone();
			_position = (Vector3)source._position.Clone();

			_marginStyle = source._marginStyle;
			_marginFilled = source._marginFilled;
			_marginLength = source._marginLength;
			_dimLineExtend = source._dimLineExtend;
			_extLineExtend = source._extLineExtend;
			_extLineOffset = source._extLineOffset;

			_lineProps = (LineProperties)source._lineProps.Clone();
			_textData = (TextData)source._textData.Clone();
			// Also copied by CopyValuesTo.
			_measureText = source._measureText;

			_measureTextFont = _textData.CreateFont();
			_measureTextWorldHeight = source._measureTextWorldHeight;
			_measureTextWorldWidth = source._measureTextWorldWidth;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AcadImportDimLine"/> class.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		protected AcadImportDimLine(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The keys must match those written in GetObjectData. _isAligned is not restored.
			_point1 = (Vector3)info.GetValue("p1", typeof(Vector3));
			_point2 = (Vector3)info.GetValue("p2", typeof(Vector3));
			_position = (Vector3)info.GetValue("pos", typeof(Vector3));

			_marginStyle = (MarginStyle)info.GetValue("marginStyle", typeof(MarginStyle));
			_marginFilled = info.GetBoolean("marginFilled");
			_marginLength = info.GetDouble("marginLength");
			_dimLineExtend = info.GetDouble("dimLineExtend");
			_extLineExtend = info.GetDouble("extLineExtend");
			_extLineOffset = info.GetDouble("extLineOffset");

			_lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
			_textData = (TextData)info.GetValue("textData", typeof(TextData));
			_measureText = info.GetString("text");

			// The font is not serialized. It is rebuilt from the deserialized text data.
			_measureTextFont = _textData.CreateFont();
			_measureTextWorldHeight = info.GetDouble("worldHeight");
			_measureTextWorldWidth = info.GetDouble("worldWidth");
		}

		#endregion // Constructors
		#region ICloneable Members

		/// <summary>
		/// Returns a copy of this instance.
		/// </summary>
		/// <returns>An object representing a copy of this instance.</returns>
		public override object Clone()
		{
			return new AcadImportDimLine(this);
		}

		#endregion // ICloneable
		#region IDisposable

		/// <summary>
		/// Releases resources used by this object.
		/// </summary>
		/// <param name="disposing">
		/// If <see langword="true"/>, dispose all managed and unmanaged resources;
		/// if <see langword="false"/>, dispose unmanaged resources.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			// Only the first call releases anything. Both fields are set to null after disposal.
			if(!_disposed)
			{
				if(disposing)
				{
					if(_lineProps != null)
					{
						_lineProps.Dispose();
						_lineProps = null;
					}

					if(_measureTextFont != null)
					{
						_measureTextFont.Dispose();
						_measureTextFont = null;
					}
				}
			}
			_disposed = true;
		}

		/// <summary>
		/// Releases resources used by this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		#endregion // IDisposable
		#region Public Serializing

		/// <see cref="AcadImportEntity.GetObjectData"/>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("p1", _point1);
			info.AddValue("p2", _point2);
			info.AddValue("pos", _position);

			info.AddValue("marginStyle", _marginStyle);
			info.AddValue("marginFilled", _marginFilled);
			info.AddValue("marginLength", _marginLength);
			info.AddValue("dimLineExtend", _dimLineExtend);
			info.AddValue("extLineExtend", _extLineExtend);
			info.AddValue("extLineOffset", _extLineOffset);

			info.AddValue("LineProps", _lineProps);
			info.AddValue("textData", _textData);

			info.AddValue("text", _measureText);
			info.AddValue("worldHeight", _measureTextWorldHeight);
			info.AddValue("worldWidth", _measureTextWorldWidth);
		}

		#endregion // Public Serializing
		#region IMultiObjectEntity Members

		/// <see cref="IMultiObjectEntity.DeliversObjectList"/>
		public bool DeliversObjectList
		{
			// Always false, in line with CreateAdditionalV2DObjectList returning null.
			get { return false; }
		}

		/// <summary>
		/// Creating an additional V2DObject for the measuretext
		/// </summary>
		public V2DObject CreateAdditionalV2DObject()
		{
			// Compute the measuretext angle
			var vector = new Vector2(_point2.x - _point1.x, _point2.y - _point1.y);
			// The text angle follows the direction from the first point to the second. After
			// horizontal snapping the vector is (4,0), for example.
			double angle = BMeasureLine.GetMeasureTextAngle(vector);

			// Uses the current world sizes, so the result depends on whether UpdateWorldDimensions
			// ran before this call. Unlike the line object, the text is not flagged as selectable.
			return new V2DDimText(new Vector2(_position),
				_measureText, _measureTextFont, _measureTextWorldHeight,
				_measureTextWorldWidth, _textData.Scaled, angle, _textData.Color, 1,
				_textData.HAlign, _textData.VAlign, V2DObjectBehaviorFlags.Serializable | V2DObjectBehaviorFlags.Visible, 10);
		}

		/// <summary>
		/// Does nothing.
		/// </summary>
		public V2DObjectList CreateAdditionalV2DObjectList()
		{
			return null;
		}

		#endregion // IMultiObjectEntity

		/// <see cref="AcadImportEntity.CopyValuesTo"/>
		public override void CopyValuesTo(AcadImportEntity destEntity)
		{
			// A null destination throws and copying onto itself does nothing. A destination of any
			// other entity type throws before any field is changed.
			if(ReferenceEquals(destEntity, null))
				throw new BaseArgumentNullException("destEntity");

			if(ReferenceEquals(destEntity, this))
				return;

			AcadImportDimLine destDimLine = destEntity as AcadImportDimLine;
			if(destDimLine == null)
				throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportDimLine'!");

			base.CopyValuesTo(destEntity);

			// Writes into the destination's existing readonly objects, so references to them held
			// elsewhere see the new values.
			destDimLine._point1.CopyValuesFrom(_point1);
			destDimLine._point2.CopyValuesFrom(_point2);
			destDimLine._position.CopyValuesFrom(_position);

			destDimLine._marginStyle = _marginStyle;
			destDimLine._marginFilled = _marginFilled;
			destDimLine._marginLength = _marginLength;
			destDimLine._dimLineExtend = _dimLineExtend;
			destDimLine._extLineExtend = _extLineExtend;
			destDimLine._extLineOffset = _extLineOffset;

			destDimLine._lineProps.CopyValuesFrom(_lineProps);
			destDimLine._textData.CopyValuesFrom(_textData);
			destDimLine._measureText = _measureText;

			// The old font is disposed before replacement. The new font is built from the
			// destination's text data after that data has been copied.
			if(destDimLine._measureTextFont != null)
				destDimLine._measureTextFont.Dispose();
			destDimLine._measureTextFont = destDimLine._textData.CreateFont();

			destDimLine._measureTextWorldHeight = _measureTextWorldHeight;
			destDimLine._measureTextWorldWidth = _measureTextWorldWidth;
		}

		/// <summary>
		/// Creates an <see cref="V2DDimLine"/> object that represents this instance.
		/// </summary>
		/// <returns>A <see cref="V2DDimLine"/> object.</returns>
		public override V2DObject CreateV2DObject()
		{
			// Carries only the line geometry and style. The measure text comes from
			// CreateAdditionalV2DObject.
			return new V2DDimLine(new Vector2(_point1), new Vector2(_point2), new Vector2(_position),
				_marginStyle, _marginFilled, _marginLength, _dimLineExtend, _extLineExtend, _extLineOffset,
				_lineProps, V2DObjectBehaviorFlags.Serializable | V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
		}

		/// <see cref="AcadImportEntity.AddBounds"/>
		public override void AddBounds(BBox2 boundingBox)
		{
			// Grows the given box in place using only the two measured points; the text position
			// is not included. Example: box min (1,1) and a point at (0,5) lower min.x to 0.
			if(_point1.x < boundingBox.min.x)
				boundingBox.min.x = _point1.x;
			if(_point1.y < boundingBox.min.y)
				boundingBox.min.y = _point1.y;
			if(_point2.x < boundingBox.min.x)
				boundingBox.min.x = _point2.x;
			if(_point2.y < boundingBox.min.y)
				boundingBox.min.y = _point2.y;
			if(_point1.x > boundingBox.max.x)
				boundingBox.max.x = _point1.x;
			if(_point1.y > boundingBox.max.y)
				boundingBox.max.y = _point1.y;
			if(_point2.x > boundingBox.max.x)
				boundingBox.max.x = _point2.x;
			if(_point2.y > boundingBox.max.y)
				boundingBox.max.y = _point2.y;
		}

		/// <see cref="AcadImportEntity.Translate"/>
		public override void Translate(Vector2 translation)
		{
			// Moves all three points in x and y and leaves z unchanged.
			_point1.Translate(translation.x, translation.y, 0);
			_point2.Translate(translation.x, translation.y, 0);
			_position.Translate(translation.x, translation.y, 0);
		}

		/// <summary>
		/// Update all properties, which will be computed by the view.
		/// </summary>
		public void UpdateWorldDimensions(IView view)
		{
			// Measures against the view when it is a Form and otherwise against the main MDI form.
			// It throws when neither is available.
			Control viewControl = view as Form;
			if(viewControl == null)
				viewControl = Brivelin.CyCore.Application.MDIForm;
			if(viewControl == null)
				throw new InvalidOperationException("View is invalid");

			Graphics graf = viewControl.CreateGraphics();

			double transformFactor = 1.0;
			// GetTextBoxDIN writes the height, width and transform factor through its ref
			// parameters.
			V2DText.GetTextBoxDIN(graf, _measureTextFont, V2DText.GetOutputText(_measureText, view != null ? view.Document : null, view),
				ref _measureTextWorldHeight, ref _measureTextWorldWidth, ref transformFactor);
			graf.Dispose();

			if(_textData.Scaled)
			{
				// A zero width falls back to a ratio of 1 to avoid dividing by zero.
				double ratio = _measureTextWorldWidth != 0.0 ? _measureTextWorldHeight / _measureTextWorldWidth : 1.0;

				// When the text is scaled, the width comes from the factor and the stored world
				// height, and the height keeps the measured proportion. Example: measured height
				// 0.2 and width 0.8 give ratio 0.25. With factor 2 and WorldHeight 0.5, the width
				// becomes 1.0 and the height 0.25.
				_measureTextWorldWidth = transformFactor * _textData.WorldHeight;
				_measureTextWorldHeight = _measureTextWorldWidth * ratio;
			}
		}

		#region Public Properties

		/// <summary>
		/// Returns <see cref="LineProperties"/> object that describe the way the imformation is drawn.
		/// </summary>
		public LineProperties LineProps
		{
			get { return _lineProps; }
		}

		/// <summary>
		/// Gets <see cref="TextData"/> object that describe the way the imformation is drawn.
		/// </summary>
		public TextData TextData
		{
			get { return _textData; }
		}

		#endregion // Public Properties
		#region Private methods

		/// <summary>
		/// Throws unless the entity is a rotated or aligned dimension. The two branches read the
		/// same set of properties from whichever interface matched.
		/// </summary>
		private void FillValuesfromAcad(TeighaX.IAcadEntity entity, double scaling)
		{
			TeighaX.IAcadDimRotated dimRotated = entity as TeighaX.IAcadDimRotated;
			TeighaX.IAcadDimAligned dimAligned = entity as TeighaX.IAcadDimAligned;
			if(dimRotated == null && dimAligned == null)
				throw new BaseArgumentException("Entity is not an 'IAcadDimRotated' or 'IAcadDimAligned'.", "entity");

			_isAligned = dimAligned != null;

			// The filer fills two parallel arrays, one of group codes and one of values, which the
			// loop below walks by index.
			TeighaX.QualenixBagFiler bpointsfiler = new TeighaX.QualenixBagFilerClass();
			object bpoints1 = null, bpoints2 = null;

			TeighaX.IAcadDimension dim = dimRotated ?? (TeighaX.IAcadDimension)dimAligned;

			bpointsfiler.ObjectToBuffer(dim, ref bpoints1, ref bpoints2);

			short[] codes = (short[])bpoints1;
			object[] values = (object[])bpoints2;
			// Codes 13, 14 and 11 select the target point. Other codes, and values that are not
			// three-element double arrays, are skipped.
			for(int i = 0; i < codes.Length; ++i)
			{
				Vector3 pt = null;
				switch(codes[i])
				{
					case 13: pt = _point1; break;
					case 14: pt = _point2; break;
					case 11: pt = _position; break;
				}
				if(pt != null)
				{
					double[] values2 = values[i] as double[];
					if(values2 != null && values2.Length == 3)
					{
						pt.x = values2[0];
						pt.y = values2[1];
						pt.z = values2[2];
					}
				}
			}

			// Reset here because only the dot and filled cases below set it to true.
			_marginFilled = false;

			// Each length is multiplied by the import scaling, so it is in the same units as the
			// scaled points.
			if(dimRotated != null)
				_marginLength = dimRotated.ArrowheadSize * scaling;
			else
				_marginLength = dimAligned.ArrowheadSize * scaling;


			if(dimRotated != null)
				_dimLineExtend = dimRotated.DimensionLineExtend * scaling;
			else
				_dimLineExtend = dimAligned.DimensionLineExtend * scaling;

			if(dimRotated != null)
				_extLineExtend = dimRotated.ExtensionLineExtend * scaling;
			else
				_extLineExtend = dimAligned.ExtensionLineExtend * scaling;

			if(dimRotated != null)
				_extLineOffset = dimRotated.ExtensionLineOffset * scaling;
			else
				_extLineOffset = dimAligned.ExtensionLineOffset * scaling;

			// next one only implemented partial
			TeighaX.AcDimArrowheadType arrowHeadType;
			if(dimRotated != null)
				arrowHeadType = dimRotated.Arrowhead1Type;
			else
				arrowHeadType = dimAligned.Arrowhead1Type;
			// Only the first arrowhead type is read, and both ends use the resulting style.
			switch(arrowHeadType)
			{
				case TeighaX.AcDimArrowheadType.acArrowClosedBlank:
				case TeighaX.AcDimArrowheadType.acArrowClosed:
				case TeighaX.AcDimArrowheadType.acArrowBoxBlank:
				case TeighaX.AcDimArrowheadType.acArrowDatumBlank:
					_marginStyle = MarginStyle.OpenArrow;
					break;

				case TeighaX.AcDimArrowheadType.acArrowDot:
				case TeighaX.AcDimArrowheadType.acArrowDotSmall:
					_marginStyle = MarginStyle.Dot;
					_marginFilled = true;
					break;

				case TeighaX.AcDimArrowheadType.acArrowOblique:
				case TeighaX.AcDimArrowheadType.acArrowArchTick:
					_marginStyle = MarginStyle.SlashSmallLine;
					break;

				case TeighaX.AcDimArrowheadType.acArrowOrigin:
				case TeighaX.AcDimArrowheadType.acArrowOrigin2:
				case TeighaX.AcDimArrowheadType.acArrowDotBlank:
					_marginStyle = MarginStyle.Dot;
					break;

				case TeighaX.AcDimArrowheadType.acArrowBoxFilled:
				case TeighaX.AcDimArrowheadType.acArrowDatumFilled:
					_marginStyle = MarginStyle.OpenArrow;
					_marginFilled = true;
					break;

				// These types keep the closed style but get a margin length of 0.
				case TeighaX.AcDimArrowheadType.acArrowIntegral:
				case TeighaX.AcDimArrowheadType.acArrowNone:
				case TeighaX.AcDimArrowheadType.acArrowUserDefined:
					_marginStyle = MarginStyle.ClosedArrow;
					_marginLength = 0.0;
					break;

				default:
					_marginStyle = MarginStyle.ClosedArrow;
					break;
			}

			// Marks the text as scaled so UpdateWorldDimensions uses WorldHeight. Example:
			// TextHeight 2.5, ScaleFactor 1 and scaling 0.001 give a world height of 0.0025.
			_textData.Scaled = true;
			_textData.WorldHeight = dim.TextHeight * dim.ScaleFactor * scaling;
		}

		#endregion // Private methods
	}
}
