/*
 * Wraps a Raster as a construction object, keeping a referenced raster plus the one held by a
 * RasterProperties entry that edits are copied from in OnAppliedData. Insert2DRep draws the
 * raster's grid as selectable dotted lines. It places a line at 0 and at each running sum of the
 * field sizes, in X and in Y, each overshooting the raster's width or height by rasterExt at both
 * ends. The object refuses every modification, and in graphics views its outline is the raster box
 * grown by rasterExt.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;

using Brivelin.CyAEC.Elements.OpeningConstruction;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	[Serializable]
	public class RasterObject : ConstructionObject
	{
		/// <summary>
		/// Thin, dotted, light blue lines, shared by all instances.
		/// </summary>
		static readonly LineProperties standardLineProps = StandLineProps();

		/// <summary>
		/// How far grid lines overshoot the raster on each side. GetPoly2D uses the same amount to
		/// grow the outline.
		/// </summary>
		const double rasterExt = 0.2;

		//############################################################

		Raster rasterObject;	

		//############################################################
		//constructors:
		//############################################################
		public RasterObject(Document doc, Raster raster) :
			base(doc)
		{
			// Uses the raster drawing priority, unlike the parameter object's frame priority.
			drawingPriority		= BViewConstruction.rasterDrawingPriority;
			rasterObject		= raster;

			RasterProperties rasterProps = new RasterProperties(raster);
			objectProps.Add(rasterProps);
		}

		//----------------------------------------
		public RasterObject(RasterObject source) :
			base(source)
		{
			// The copy shares the source's referenced raster.
			rasterObject = source.rasterObject;
		}

		//----------------------------------------
		protected RasterObject(SerializationInfo streamInfo, StreamingContext context) :
			base(streamInfo, context)
		{
			// Not restored by deserialization, so it stays null until RasterReference is set and
			// OnAppliedData skips the copy-back.
			rasterObject = null;
		}

		//############################################################
		//properties:
		//############################################################

		//----------------------------------------
		public Raster RasterReference
		{
			get{ return rasterObject; }
			set{ rasterObject = value; }
		}		

		//----------------------------------------
		public Raster Raster
		{
			get
			{
				// Null when objectProps has no RasterProperties entry, and drawing and the custom
				// outline are then skipped.
				RasterProperties rasterProps = objectProps.GetTypedObject(typeof(RasterProperties)) as RasterProperties;

				if(rasterProps!=null)
					return rasterProps.Raster;

				return null;
			}
		}

		//############################################################
		//methods:
		//############################################################

		//----------------------------------------
		public override bool IsMutableBy(Modifications modifications)
		{
            // Refuses every modification, including selection, which ParameterObject allows.
            return false;
		}

		//----------------------------------------
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			// Pushes edited values from the properties' raster into the referenced raster before
			// the base handler runs.
			if(rasterObject!=null)
				rasterObject.CopyValuesFrom(Raster);

			base.OnAppliedData(eventArgs);
		}

		//----------------------------------------
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			Raster raster = Raster;

			if(raster==null)
				return;

			//Display at beginning of each line
			double fromX = 0.0;
			// Vertical lines run from y=-0.2 to Height+0.2. With FieldsX {1.0, 2.5}, lines are
			// drawn at x=0, 1.0 and 3.5. An empty FieldsX leaves only the line at 0.
			viewMan.InsertLineSegment(this, new Vector2(fromX,-rasterExt), new Vector2(fromX,raster.Height+rasterExt), standardLineProps, V2DObjectBehaviorFlags.Scalable|V2DObjectBehaviorFlags.UseProportionalScaling|V2DObjectBehaviorFlags.Selectable);

			//Display at end of each field
			foreach(double length in raster.FieldsX)
			{
				fromX += length;
				viewMan.InsertLineSegment(this, new Vector2(fromX,-rasterExt), new Vector2(fromX,raster.Height+rasterExt), standardLineProps, V2DObjectBehaviorFlags.Scalable|V2DObjectBehaviorFlags.UseProportionalScaling|V2DObjectBehaviorFlags.Selectable);
			}

			//Display at beginning of each column
			double fromY = 0.0;
			// Horizontal lines are built the same way from FieldsY and span x from -0.2 to
			// Width+0.2.
			viewMan.InsertLineSegment(this, new Vector2(-rasterExt,fromY), new Vector2(raster.Width+rasterExt,fromY), standardLineProps, V2DObjectBehaviorFlags.Scalable|V2DObjectBehaviorFlags.UseProportionalScaling|V2DObjectBehaviorFlags.Selectable);

			//Display at end of each field
			foreach(double length in raster.FieldsY)
			{
				fromY += length;
				viewMan.InsertLineSegment(this, new Vector2(-rasterExt,fromY), new Vector2(raster.Width+rasterExt,fromY), standardLineProps, V2DObjectBehaviorFlags.Scalable|V2DObjectBehaviorFlags.UseProportionalScaling|V2DObjectBehaviorFlags.Selectable);
			}
		}

		//----------------------------------------
		public override void Insert3DRep(ViewMan3D viewMan)
		{
			//no 3d representation for raster objects .. 
		}

		//----------------------------------------
		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			Raster raster = Raster;

			if(viewMan is ViewManGraphics && raster!=null)
			{
				// The box runs from (-0.2,-0.2) to (Width+0.2, Height+0.2), covering the overshoot
				// of the outer lines.
				BBox2 update = new BBox2(new Vector2(-rasterExt,-rasterExt), new Vector2(raster.Width+rasterExt,raster.Height+rasterExt));

				return update.CreatePolygon();
			}

			return base.GetPoly2D(viewMan);
		}

		//----------------------------------------
		public override object Clone()
		{
			RasterObject newCopyObject	= new RasterObject(this);
			// A regular clone gets a fresh identity, while CloneUndo keeps the source's
			// objectGuid.
			newCopyObject.objectGuid	= Guid.NewGuid();

			return newCopyObject;
		}

		//----------------------------------------
		public override object CloneUndo()
		{
			return new RasterObject(this);
		}

		//----------------------------------------
		public override string GetTypeName(TypeNameCase nameCase)
		{
			// Only the Element case is localized here, and other cases use the base name.
			if(nameCase == TypeNameCase.Element)
				return ResourceHelper.GetString("strRasterObject");
			
			return base.GetTypeName(nameCase);
		}

		//----------------------------------------
		static LineProperties StandLineProps()
		{
			// The pen style is set after construction because the constructor only takes style,
			// width and color.
			LineProperties theProps = new LineProperties(LineStyle.Thin,.01f,System.Drawing.Color.LightBlue);
			theProps.PenStyle		= PenStyle.Dot;
			return theProps;
		}
	}
}
