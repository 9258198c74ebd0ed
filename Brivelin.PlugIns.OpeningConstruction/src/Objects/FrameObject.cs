/*
 * Wraps a Frame as a document object that can be drawn in 2D but is never changed by a
 * modification, because IsMutableBy always returns false. The frame is kept both as a runtime
 * reference and inside a FrameProperties entry. The Frame property reads the entry, and
 * OnAppliedData copies its values into the runtime reference. Drawing uses the frame's solid
 * outlines on the horizontal plane, while GetPoly2D returns the contour of its shape.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Runtime.Serialization;

using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

#endregion

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	[Serializable]
	public class FrameObject: ConstructionObject
	{
		#region Constructors & Destructors

		public FrameObject(Document doc, Frame frame): base(doc)
		{
			this.drawingPriority = BViewConstruction.frameDrawingPriority;
			this.frameRuntimeReference = frame;

			FrameProperties frameProperties = new FrameProperties(frame);
			this.objectProps.Add(frameProperties);
		}

		public FrameObject(FrameObject source): base(source)
		{
			this.frameRuntimeReference = source.frameRuntimeReference;
		}

		/// <summary>
		/// A deserialized object has no runtime frame until FrameReference is set, so applied data
		/// is not written back before then.
		/// </summary>
		protected FrameObject(SerializationInfo info, StreamingContext context): base(info, context)
		{
			this.frameRuntimeReference = null;
		}

		#endregion

		#region Properties

		public Frame FrameReference
		{
			get
			{
				return this.frameRuntimeReference;
			}
			set
			{
				this.frameRuntimeReference = value;
			}
		}

		public Frame Frame
		{
			get
			{
				FrameProperties frameProperties = this.objectProps.GetTypedObject(typeof(FrameProperties)) as FrameProperties;
				if(frameProperties != null)
					return frameProperties.Frame;
				else
					return null;
			}
		}

		#endregion

		#region Class Methods

		/// <summary>
		/// No kind of modification is accepted, whatever flags are passed.
		/// </summary>
		public override bool IsMutableBy(Modifications modifications)
		{
			return false;
		}

		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			if(this.frameRuntimeReference != null)
				this.frameRuntimeReference.CopyValuesFrom(this.Frame);

			base.OnAppliedData(eventArgs);
		}

		public override void Insert2DRep(ViewMan2D viewMan)
		{
			Frame frame = this.Frame;
			// A missing frame, or a frame with an empty shape, draws nothing.
			if(frame == null || frame.Shape.IsEmpty)
				return;

			// Each horizontal solid outline is inserted as its own generic polygon; a null list
			// inserts nothing.
			Brivelin.CyMath.Collections.Poly3List polyList = frame.CreateSolidOutlines(PlaneType.Horz);
			if(polyList != null)
			{
				foreach(var poly3 in polyList)
				{
					viewMan.InsertPoly3((BaseObject)this, poly3,
						FrameObject.frameLinePropertiesVert, FrameObject.frameFillPropertiesVert,
						V2DObjectBehaviorFlags.GenericPoly);
				}
			}
		}

		public override void Insert3DRep(ViewMan3D viewMan)
		{
			return;
		}

		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			Frame frame = this.Frame;
			// Only graphics view managers get the frame's shape contour. Any other view manager,
			// or a missing or empty shape, falls back to the base polygon.
			if(viewMan is ViewManGraphics &&
				frame != null && frame.Shape != null && !frame.Shape.IsEmpty)
				return new Poly2(frame.Shape.Contour);
			else
				return base.GetPoly2D(viewMan);
		}

		public override object Clone()
		{
			FrameObject newFrameObject = new FrameObject(this);
			// A fresh Guid separates the clone from its source; CloneUndo keeps whatever Guid the
			// copy constructor gives.
			newFrameObject.objectGuid = Guid.NewGuid();

			return newFrameObject;
		}

		public override object CloneUndo()
		{
			return new FrameObject(this);
		}

		public override String GetTypeName(TypeNameCase nameCase)
		{
			if(nameCase == TypeNameCase.LongName)
				return (String)ResourceHelper.GetString("strFrameObject");

			return base.GetTypeName(nameCase);
		}

		#endregion

		#region Private Members

		private Frame frameRuntimeReference = null;

		private static readonly LineProperties frameLinePropertiesVert = new LineProperties();
		private static readonly FillProperties frameFillPropertiesVert = new FillProperties(FillStyle.BDiagonal, Color.DimGray);

		#endregion
	}
}
