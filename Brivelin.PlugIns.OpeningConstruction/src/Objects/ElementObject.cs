/*
 * Wraps an opening-construction element as a document object that can be drawn in 2D and edited
 * through its properties. The constructor keeps the element as a runtime reference and also wraps
 * it in a new ElementProperties entry in objectProps. The Element property reads the element back
 * from that entry, and OnAppliedData copies that element's values into the runtime reference.
 * Insert2DRep and GetPoly2D work from the element's outline, and only once the element reports
 * IsComputed. No 3D representation is produced.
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
using Brivelin.PrilaZo;

#endregion

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	[Serializable]
	public class ElementObject: ConstructionObject
	{
		#region Constructors & Destructors

		public ElementObject(Document doc, ElementBase element): base(doc)
		{
			this.drawingPriority = BViewConstruction.frameDrawingPriority;
			this.elementReference = element;

			ElementProperties elementProperties = new ElementProperties(element);
			this.objectProps.Add(elementProperties);
		}

	    /// <summary>
	    /// Builds an object from existing properties without a runtime element, so OnAppliedData
	    /// has nothing to write back to. It stores the result of Clone, not elemProps itself.
	    /// </summary>
	    internal ElementObject(Document doc, ElementProperties elemProps): base(doc)
	    {
            this.drawingPriority = BViewConstruction.frameDrawingPriority;
            this.elementReference = null;

            this.objectProps.Add((BaseProperties)((CyDialogData)elemProps).Clone());
        }

		public ElementObject(ElementObject source): base(source)
		{
			this.elementReference = source.elementReference;
		}

		/// <summary>
		/// A deserialized object starts with no runtime reference. ElementReference must be set
		/// again before applied data can reach a live element.
		/// </summary>
		protected ElementObject(SerializationInfo info, StreamingContext context): base(info, context)
		{
			this.elementReference = null;
		}

		#endregion

		#region Properties

		public ElementBase ElementReference
		{
			get
			{
				return this.elementReference;
			}
			set
			{
				this.elementReference = value;
			}
		}

		/// <summary>
		/// Returns null when objectProps holds no ElementProperties entry. This element is kept
		/// apart from ElementReference.
		/// </summary>
		public ElementBase Element
		{
			get
			{
				ElementProperties props = this.objectProps.GetTypedObject(typeof(ElementProperties)) as ElementProperties;
				if(props != null)
					return props.Element;
				else
					return null;
			}
           
		}

		#endregion

		#region Class Methods

		public override bool IsMutableBy(Modifications modifications)
		{
			// Only the Properties flag counts; any other combination of modification flags is
			// refused.
			if(FlagSet.AnyFlagsSet(modifications, Modifications.Properties))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Copies the values of the properties element into the runtime element before the base
		/// handler runs, so the live element matches the applied data.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			if(this.elementReference != null)
				this.elementReference.CopyValuesFrom(this.Element);

			base.OnAppliedData(eventArgs);
		}

		public override void Insert2DRep(ViewMan2D viewMan)
		{
			ElementBase element = this.Element;
			// An element that is missing or not yet computed gets no 2D representation at all.
			if(element == null || !element.IsComputed)
				return;

			Poly2 polyOut = element.CreateOutlinePoly2(0);
			viewMan.InsertPoly2((BaseObject)this, polyOut,
				ElementObject.elementLineProperties, ElementObject.elementFillProperties,
				V2DObjectBehaviorFlags.Dragable | V2DObjectBehaviorFlags.SelectableByBody);
		}

		public override void Insert3DRep(ViewMan3D viewMan)
		{
			return;
		}

		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			ElementBase element = this.Element;
			if(viewMan is ViewManGraphics && element != null && element.IsComputed)
				return element.CreateOutlinePoly2(0);
			else
				return base.GetPoly2D(viewMan);
		}

		public override object Clone()
		{
			ElementObject newElementObject = new ElementObject(this);
			// The clone gets a fresh Guid so it becomes a separate document object; CloneUndo
			// below skips this step.
			newElementObject.objectGuid = Guid.NewGuid();

			return newElementObject;
		}

		public override object CloneUndo()
		{
			return new ElementObject(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			if(nameCase == TypeNameCase.LongName)
			{
				ElementProperties props = this.objectProps.GetTypedObject(typeof(ElementProperties)) as ElementProperties;
				if(props != null)
					return props.ElementTypeName;
			}
			
			return base.GetTypeName(nameCase);
		}

		#endregion

		#region Private Members

		private ElementBase elementReference = null;

			private static readonly LineProperties elementLineProperties = new LineProperties();
			private static readonly FillProperties elementFillProperties = new FillProperties(FillStyle.BDiagonal, Color.DimGray);

		#endregion
    }
}
