/*
 * Wraps a Parameter as a document construction object that draws it in 2D views as a dimension
 * line with its length value. The object keeps two parameters: a referenced one in
 * parameterObject, and the one held by a ParameterProperties entry in objectProps, which the
 * Parameter property reads. When edited data is applied, OnAppliedData copies the properties'
 * values into the referenced parameter. Insert2DRep reads only the properties' parameter and draws
 * a line offset by its Distance, end markers, and an opaque box with the formatted Length at the
 * base line's midpoint.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.V2D;

using Brivelin.CyAEC.Elements.OpeningConstruction;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	[Serializable]
	public class ParameterObject : ConstructionObject
	{
		/// <summary>
		/// Static, so all instances share these. Insert2DRep overwrites standardTextProps.Text on
		/// each call before measuring and drawing it.
		/// </summary>
		static readonly LineProperties standardLineProps = new LineProperties();
		static readonly TextProperties standardTextProps = StandTextProps();

		/// <summary>
		/// Marker size in drawing coordinates: the length of the marker arms, with markerHeigth
		/// being half the width of its cross bar.
		/// </summary>
		const double markerLength = 0.05; 
		const double markerHeigth = 0.02; 

		//############################################################

		Parameter parameterObject;

		//############################################################
		//constructors:
		//############################################################
		public ParameterObject(Document doc, Parameter parameter) : 
			base(doc)
		{
			// This is the parameter that OnAppliedData writes edited values back into.
			parameterObject = parameter;

			ParameterProperties paraProps = new ParameterProperties(parameter);
			objectProps.Add(paraProps);
		}

		//----------------------------------------
		internal ParameterObject(Document doc, ParameterProperties props) :
			base(doc)
		{
			// Only this constructor sets a drawing priority, and it uses the frame priority.
			drawingPriority = BViewConstruction.frameDrawingPriority;

			// With no referenced parameter, OnAppliedData skips the copy-back until
			// ParameterReference is set.
			parameterObject = null;

			// Stores a clone, not the caller's props instance.
			objectProps.Add((ParameterProperties)props.Clone());
		}

		//----------------------------------------
		public ParameterObject(ParameterObject source) :
			base(source)
		{
			// The copy shares the same referenced parameter as the source.
			parameterObject = source.parameterObject;
		}

		//----------------------------------------
		protected ParameterObject(SerializationInfo streamInfo, StreamingContext context) :
			base(streamInfo, context)
		{
			// The reference is not restored by deserialization. It stays null until
			// ParameterReference is assigned.
			parameterObject = null;
		}

		//############################################################
		//properties:
		//############################################################

		//----------------------------------------
		public Parameter ParameterReference
		{
			get{ return parameterObject; }
			set{ parameterObject = value; }
		}

		//----------------------------------------
		public Parameter Parameter
		{
			get
			{
				// Returns null when objectProps holds no ParameterProperties entry, and
				// Insert2DRep then draws nothing.
				ParameterProperties editProps = base.objectProps.GetTypedObject(typeof(ParameterProperties)) as ParameterProperties;

				if(editProps!=null)
					return editProps.Parameter;

				return null;
			}
		}

		//----------------------------------------
		public bool IsRasterParameter
		{
			get	
			{
				ParameterProperties parameterProps = base.objectProps.GetTypedObject(typeof(ParameterProperties)) as ParameterProperties;

				if(parameterProps==null)
					return false;

				// Subtype 0 counts as a raster parameter, and the property page labels it the same
				// way. Any other subtype counts as a frame.
				return parameterProps.BaseObjectSubType == 0;
			}
		}

		//############################################################
		//methods:
		//############################################################

		//----------------------------------------
		public override bool IsMutableBy(Modifications modifications)
		{           
			// True whenever the selection flag is among the modifications, even alongside others.
			// Any set of modifications without it is refused.
			if ( FlagSet.AnyFlagsSet(modifications, Modifications.selection) )    
				return true;

			return false;
		}

		//----------------------------------------
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			// Pushes the edited values into the referenced parameter before the base handler runs.
			if(parameterObject!=null)
				parameterObject.CopyValuesFrom(Parameter);

			base.OnAppliedData(eventArgs);
		}

		//----------------------------------------
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			Parameter parameter = Parameter;

			if(parameter==null)
				return;

			// Formats with the configured length unit if there is one, and falls back to plain
			// ToString otherwise.
			Unit lengthUnit = Application.Settings.Unit.Units[Base.UnitIdentifier.Length];

			if(lengthUnit != null)
				standardTextProps.Text = lengthUnit.FormatValue(parameter.Length,false);
			else
				standardTextProps.Text = parameter.Length.ToString();

			double totalHeight=0.0, totalWidth=0.0;
			// Measures the text in world units in the first view. The width and height size both
			// the background box and the text.
			standardTextProps.UpdateWorldDimensions(viewMan.ViewMaps[0].View,ref totalWidth,ref totalHeight);
			
			Line2 reference			= parameter.CreateBaseLine();
			// The midpoint is taken from the unshifted base line, so the label sits on the base
			// line and not on the offset line.
			Vector2 middlePoint		= reference.CreateCollinearPointEx(0.5);
			Line2 movedReference	= reference; movedReference.CreateParallel(parameter.Distance, reference);
			viewMan.InsertLineSegment(this,movedReference.p1,movedReference.p2,standardLineProps,V2DObjectBehaviorFlags.Scalable|V2DObjectBehaviorFlags.UseProportionalScaling);

			//add markers depending on type
			if(parameter.IsHorizontal)
			{
				// Each marker is turned to open toward the other end. For p1=(0,0) and p2=(2,0),
				// p1 gets angle 0 with arms to (0.05,±0.02), and p2 gets PI with arms to
				// (1.95,±0.02). The vertical case does the same along y, and lines that are
				// neither horizontal nor vertical get no markers.
				bool isInOrder = movedReference.p1.x < movedReference.p2.x;
				AddParameterMarker(viewMan, movedReference.p1, isInOrder ? 0 : Constants.PI);
				AddParameterMarker(viewMan, movedReference.p2, isInOrder ? Constants.PI : 0);
			}
			else if(parameter.IsVertical)
			{
				bool isInOrder = movedReference.p1.y < movedReference.p2.y;
				AddParameterMarker(viewMan, movedReference.p1, isInOrder ? Constants.PI_HALF : Constants.PI_3HALF);
				AddParameterMarker(viewMan, movedReference.p2, isInOrder ? Constants.PI_3HALF : Constants.PI_HALF);
			}


			//draw background of variable text, transparent does not receive mouse down
			Poly2 middleBox = new Poly2();
			middleBox.Closed = true;
			// Corners go counter-clockwise from bottom-left, each half the text width and height
			// away from the midpoint. The box has no outline and uses the default fill.
			middleBox.AddPoint(new Vector2(middlePoint.x-0.5*totalWidth, middlePoint.y-0.5*totalHeight));
			middleBox.AddPoint(new Vector2(middlePoint.x-0.5*totalWidth, middlePoint.y+0.5*totalHeight));
			middleBox.AddPoint(new Vector2(middlePoint.x+0.5*totalWidth, middlePoint.y+0.5*totalHeight));
			middleBox.AddPoint(new Vector2(middlePoint.x+0.5*totalWidth, middlePoint.y-0.5*totalHeight));
			viewMan.InsertPoly2(this, middleBox, LineProperties.Empty, FillProperties.Default, V2DObjectBehaviorFlags.Scalable|V2DObjectBehaviorFlags.UseProportionalScaling);

			//draw length value at middle point
			viewMan.InsertText(this,new Vector3(middlePoint),standardTextProps,totalHeight,totalWidth,V2DObjectBehaviorFlags.Scalable|V2DObjectBehaviorFlags.UseProportionalScaling);
		}

		//----------------------------------------
		public override void Insert3DRep(ViewMan3D viewMan)
		{
			//no 3d representation for parameter objects .. 
		}


		//----------------------------------------
		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			// Graphics view managers get the parameter's bounding box as the outline. Other
			// managers, or a missing parameter, fall back to the base outline.
			Parameter editWindow = Parameter;

			if(viewMan is ViewManGraphics && editWindow!=null)
			{
				BBox2 bbox2;

				bbox2 = editWindow.GetBBox();
				return bbox2.CreatePolygon();
			}

			return base.GetPoly2D(viewMan);
		}

		//----------------------------------------
		public override object Clone()
		{
			ParameterObject newParaObject	= new ParameterObject(this);
			// A regular clone gets a fresh identity, while CloneUndo keeps the source's objectGuid
			// so the undo copy stands for the same object.
			newParaObject.objectGuid			= Guid.NewGuid();

			return newParaObject;
		}

		//----------------------------------------
		public override object CloneUndo()
		{
			return new ParameterObject(this);
		}

		//----------------------------------------
		public override string GetTypeName(TypeNameCase nameCase)
		{
			// Only the Element case is localized here, and other cases use the base name.
			if(nameCase == TypeNameCase.Element)
				return ResourceHelper.GetString("strParameterObject");
			
			return base.GetTypeName(nameCase);
		}

		//----------------------------------------
		void AddParameterMarker(ViewMan2D viewMan, Vector2 position, double angle)
		{
			// Builds a marker at the origin pointing along +x: a cross bar from p1 to p2 and two
			// arms from the origin to p3 and p4. It then rotates the marker by angle and moves it
			// to position. Rotation must come before translation so it turns about the marker tip.
			Vector2 p1 = new Vector2(0,markerHeigth);
			Vector2 p2 = new Vector2(0,-markerHeigth);
			Vector2 p3 = new Vector2(markerLength,markerHeigth);
			Vector2 p4 = new Vector2(markerLength,-markerHeigth);

			p1.Rotate(angle); p2.Rotate(angle);
			p3.Rotate(angle); p4.Rotate(angle);

			p1.Translate(position); p2.Translate(position);
			p3.Translate(position); p4.Translate(position);

			viewMan.InsertLineSegment(this, p1, p2, standardLineProps, V2DObjectBehaviorFlags.Scalable|V2DObjectBehaviorFlags.UseProportionalScaling);
			viewMan.InsertLineSegment(this, position, p3, standardLineProps, V2DObjectBehaviorFlags.Scalable|V2DObjectBehaviorFlags.UseProportionalScaling);
			viewMan.InsertLineSegment(this, position, p4, standardLineProps, V2DObjectBehaviorFlags.Scalable|V2DObjectBehaviorFlags.UseProportionalScaling);
		}

		//----------------------------------------
		static TextProperties StandTextProps()
		{
			// Centers the text on both axes so InsertText at the midpoint centers the label.
			// CreateFontObject is called after the settings so that it uses them.
			TextProperties theProps = new TextProperties(typeof(ParameterObject), 0);

			theProps.TextData.FamilyName = System.Drawing.FontFamily.GenericSansSerif.Name;
			theProps.TextData.HAlign = HAlignment.Center;
			theProps.TextData.VAlign = VAlignment.Middle;
			theProps.TextData.Scaled = true;
			theProps.TextData.WorldHeight = 0.06;
			theProps.CreateFontObject();

			return theProps;
		}
	}
}
