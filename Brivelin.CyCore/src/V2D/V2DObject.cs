using System;
using System.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// Abstract class that defines the basic funcionality of all V2D objects and offers
	/// basic default behavior for derived classes.
	/// </summary>
	[Serializable()]
	public abstract class V2DObject : System.ICloneable, ITransformable, ISerializable
	{
		/// <summary>
		/// Default initialization for V2D objects. Enables drawing and selecting.
		/// </summary>
		public const V2DObjectBehaviorFlags defaultBehaviorFlags =
			V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable;

		/// <summary>
		/// Default initialization for V2D Snapable objects.
		/// </summary>
		public const V2DObjectBehaviorFlags defaultBehaviorSnapable =
			V2DObjectBehaviorFlags.Visible |
			V2DObjectBehaviorFlags.Selectable |
			V2DObjectBehaviorFlags.Snapable;

		/// <summary>
		/// Default initialization for V2D Snapable objects.
		/// </summary>
		public const V2DObjectBehaviorFlags defaultBehaviorSnapableSupport =
			V2DObjectBehaviorFlags.Visible |
			V2DObjectBehaviorFlags.Selectable |
			V2DObjectBehaviorFlags.Snapable |
			V2DObjectBehaviorFlags.SupportObject;

		/////////////////////////////////////////
		// Protected class members

		protected BaseObject owner;
		/// <summary>
		/// Drawing order, held between 0 and 20 by the DrawingPriority setter. The comparison
		/// operators compare this value.
		/// </summary>
		protected int drawingPriority;
		protected V2DObjectBehaviorFlags behaviorFlags;
		/// <summary>
		/// Not copied by the clone constructor and not serialized.
		/// </summary>
		protected V2DBoundingBox lastDrawingRect;
		protected object tag;

		/////////////////////////////////////////
		// Abstract functions

		#region Abstract functions ICloneable, IV2DRenderable, IV2DObject
		/// <summary>
		/// Implements the ICloneable interface.
		/// </summary>
		/// <returns></returns>
		public abstract object Clone();

		/// <summary>
		/// Forces clipping of points of the SOs geometry to the specified range.
		/// </summary>
		/// <param name="minVal"></param>
		/// <param name="maxVal"></param>
		public abstract void ClipBounds(double minVal, double maxVal);

		/// <summary>
		/// Calculates the boundaries of all elements of V2DObject
		/// </summary>
		/// <param name="viewMan"></param>
		/// <returns></returns>
		public abstract V2DBoundingBox GetBoundingBox(ViewMan2D viewMan, ViewMap2D viewMap);

		/// <summary>
		/// Calculates the boundaries of all elements of V2DObject, considering
		/// arrows, selection, etc.
		/// </summary>
		/// <param name="viewMan"></param>
		/// <param name="viewMap"></param>
		/// <returns></returns>
		public abstract V2DBoundingBox GetDrawingRect(ViewMan2D viewMan, ViewMap2D viewMap);

		/// <summary>
		/// Calculates a collection of lines for use with V2DObjectSet.
		/// </summary>
		/// <returns>A LineList.</returns>
		/// <remarks>If this yields null there won't be snaping and intersecting.</remarks>
		public abstract Line2List GetLines();

		/// <summary>
		/// Builds the document object that corresponds to this view object in the given 2D view.
		/// </summary>
		public abstract BaseObject CreateBaseObject(ViewMan2D viewMan2D);

		/// <summary>
		/// Snap to a point if possible. This method considers drawing mode!
		/// </summary>
		/// <param name="point">in:  The 2D Point we are snapping to.</param>
		/// <param name="snapPoint">out:  The point at the object we snap to. Only valid if this method returns
		/// true.</param>
		/// <param name="distance">The length from the snap point to start the search.
		/// in:  search distance</param>
		///		out:  snap distance
		/// <returns>True if an object was detected.</returns>
		public abstract bool SnapToPoint(ViewMap2D viewMap, Vector2 point, Vector2 snapPoint, double distance);

		/// <summary>
		/// Snap to a line segment if possible. This method considers drawing mode!
		/// </summary>
		/// <param name="point">in:  The 2D Point we are snapping to.</param>
		/// <param name="snapLine">out:  The line at the object we snap to. Only valid if this method returns
		/// true.</param>
		/// <param name="snapPoint">out:  The point at the object we snap to. Only valid if this method returns
		/// true.</param>
		/// <param name="distance">The length from the snap point to start the search.
		/// in:  search distance
		/// out:  snap distance</param>
		/// <returns>True if an object was detected.</returns>
		public abstract bool SnapToLine(ViewMap2D viewMap, Vector2 point, Line2 snapLine, Vector2 snapPoint, double distance);

		/// <summary>
		/// Allows selecting an object by a single point.
		/// </summary>
		/// <param name="viewMap">The plane in which the object is located.</param>
		/// <param name="point">The point where the mouse cursor is (relative to the plane).</param>
		/// <param name="distance">The distance of the mouse cursor to the scene gets accumulated.</param>
		/// <returns>True, if the point is near the object.</returns>
		public abstract bool SelectByPoint(ViewMap2D viewMap, Vector2 point, ref double distance);

		/// <summary>
		/// Allows selecting an object by using a rect.
		/// </summary>
		/// <param name="viewMap"></param>
		/// <param name="rect">Rect spanned with mouse cursor.</param>
		/// <returns>True, object is completely inside rect, false otherwise.</returns>
		/// 
		public abstract bool SelectByRect(ViewMap2D viewMap, BBox2 rect, ref double distance);

		/// <summary>
		/// Draws the object into the given graphics, using the drawing flags passed in.
		/// </summary>
		public abstract void Draw(ViewMap2D viewMap, Graphics graphics, V2DObjectDrawingFlags drawingFlags);

		/// <summary>
		/// Allows drawing the SO in a selected mode. This can be implemented for
		/// example by drawing in a special color or drawing additional information.
		/// </summary>
		/// <param name="viewMap">The plane in that we are drawing.</param>
		/// <param name="graphics">The graphics object to be used.</param>
		public abstract void DrawSelected(ViewMap2D viewMap, Graphics graphics);

		/// <summary>
		/// Transforms the object by the given matrix.
		/// </summary>
		/// <param name="matrix">The transformation matrix.</param>
		public abstract void Transform(Matrix4 matrix);

		#endregion

		/////////////////////////////////////////
		// Class functions

		#region ClassFunctions Con/Destructors

		/// <summary>
		/// Protected construct, because V2DObject mustn't be derived directly
		/// from an application but only with the specified interface.
		/// </summary>
		protected V2DObject()
			: this(V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable)
		{ }

		/// <summary>
		/// Without an explicit priority the object gets 10, the middle of the 0 to 20 range.
		/// </summary>
		protected V2DObject(V2DObjectBehaviorFlags flags)
			: this(flags, 10)
		{ }

		protected V2DObject(V2DObjectBehaviorFlags flags, int drawingPriority)
		{
			this.owner = null;
			this.behaviorFlags = flags;
			this.drawingPriority = drawingPriority;
			this.tag = null;
		}

		/// <summary>
		/// Protected init of members of derived objects. Users should call Clone.
		/// </summary>
		/// <param name="info">Original instance to clone.</param>
		protected V2DObject(V2DObject info)
		{
			// Copies the owner and tag references, so the clone shares them with the source
			// object.
			this.owner = info.owner;
			this.behaviorFlags = info.behaviorFlags;
			this.drawingPriority = info.drawingPriority;
			this.tag = info.tag;
		}

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		protected V2DObject(SerializationInfo info, StreamingContext context)
		{
			// Owner and tag are not serialized, so after loading they are null and must be set
			// again by whoever owns the object.
			this.owner = null;
			this.behaviorFlags = (V2DObjectBehaviorFlags)info.GetValue("BehaviorFlags", typeof(V2DObjectBehaviorFlags));
			this.drawingPriority = (int)info.GetValue("DrawingPriority", typeof(int));
			this.tag = null;
		}

		#endregion

		#region Properties

		public virtual BaseObject Owner
		{
			get { return this.owner; }
			set { this.owner = value; }
		}
		public virtual int DrawingPriority
		{
			get { return this.drawingPriority; }
			set
			{
				// Values outside the range are clamped, not rejected. For example, 25 is stored as
				// 20 and -3 as 0.
				if (value < 0) this.drawingPriority = 0;
				else if (value > 20) this.drawingPriority = 20;
				else this.drawingPriority = value;
			}
		}

		/// <summary>
		/// Returns/Sets true, if object is visible.
		/// </summary>
		public virtual bool Visible
		{
			get
			{
				// True only when the Visible bit is set. The other behavior flags are ignored.
				return (((uint)this.behaviorFlags & (uint)V2DObjectBehaviorFlags.Visible) ==
						(uint)V2DObjectBehaviorFlags.Visible);
			}
			set
			{
				if (value) this.behaviorFlags |= V2DObjectBehaviorFlags.Visible;
				else this.behaviorFlags &= ~V2DObjectBehaviorFlags.Visible;
			}
		}

		/// <summary>
		/// If true, object can be selected. Defaults to true.
		/// </summary>
		public virtual bool Selectable
		{
			get
			{
				return (((uint)this.behaviorFlags & (uint)V2DObjectBehaviorFlags.Selectable) ==
						(uint)V2DObjectBehaviorFlags.Selectable);
			}
			set
			{
				if (value)
				this.behaviorFlags |= V2DObjectBehaviorFlags.Selectable;
				else
				this.behaviorFlags &= ~V2DObjectBehaviorFlags.Selectable;
			}
		}

		/// <summary>
		/// If true, object can be seen by snaping mechanism.
		/// </summary>
		public virtual bool Snapable
		{
			get
			{
				return (((uint)this.behaviorFlags & (uint)V2DObjectBehaviorFlags.Snapable) ==
						(uint)V2DObjectBehaviorFlags.Snapable);
			}
			set
			{
				if (value)
					this.behaviorFlags |= V2DObjectBehaviorFlags.Snapable;
				else
					this.behaviorFlags &= ~V2DObjectBehaviorFlags.Snapable;
			}
		}
		/// <summary>
		/// Set or clear only the SupportObject bit, leaving the other flags unchanged.
		/// </summary>
		public virtual bool SupportObject
		{
			get
			{
				return (((uint)this.behaviorFlags & (uint)V2DObjectBehaviorFlags.SupportObject) ==
						(uint)V2DObjectBehaviorFlags.SupportObject);
			}
			set
			{
				if (value)
				this.behaviorFlags |= V2DObjectBehaviorFlags.SupportObject;
				else
				this.behaviorFlags &= ~V2DObjectBehaviorFlags.SupportObject;
			}
		}
		public virtual bool Infinite
		{
			get
			{
				return (((uint)this.behaviorFlags & (uint)V2DObjectBehaviorFlags.Infinite) ==
						(uint)V2DObjectBehaviorFlags.Infinite);
			}
			set
			{
				if (value)
				this.behaviorFlags |= V2DObjectBehaviorFlags.Infinite;
				else
				this.behaviorFlags &= ~V2DObjectBehaviorFlags.Infinite;
			}
		}
		public virtual bool DrawSelectedOnly
		{
			get
			{
				return (((uint)this.behaviorFlags & (uint)V2DObjectBehaviorFlags.DrawSelectedOnly) ==
						(uint)V2DObjectBehaviorFlags.DrawSelectedOnly);
			}
			set
			{
				if (value)
				this.behaviorFlags |= V2DObjectBehaviorFlags.DrawSelectedOnly;
				else
				this.behaviorFlags &= ~V2DObjectBehaviorFlags.DrawSelectedOnly;
			}
		}

		public virtual bool DrawHighlightedOnly
		{
			get
			{
				return (((uint)this.behaviorFlags & (uint)V2DObjectBehaviorFlags.DrawHighlightedOnly) ==
						(uint)V2DObjectBehaviorFlags.DrawHighlightedOnly);
			}
			set
			{
				if (value)
				this.behaviorFlags |= V2DObjectBehaviorFlags.DrawHighlightedOnly;
				else
				this.behaviorFlags &= ~V2DObjectBehaviorFlags.DrawHighlightedOnly;
			}
		}
		public virtual bool DrawAlwaysNormal
		{
			get
			{
				return (((uint)this.behaviorFlags & (uint)V2DObjectBehaviorFlags.DrawAlwaysNormal) ==
						(uint)V2DObjectBehaviorFlags.DrawAlwaysNormal);
			}
			set
			{
				if (value)
				this.behaviorFlags |= V2DObjectBehaviorFlags.DrawAlwaysNormal;
				else
				this.behaviorFlags &= ~V2DObjectBehaviorFlags.DrawAlwaysNormal;
			}
		}

		/// <summary>
		/// The line properties of the SO.
		/// </summary>
		public virtual LineProperties LineProps
		{
			// Objects without line properties keep this null default, and the setter does nothing.
			// Subclasses override it when they have lines.
			get
			{
				return null;
			}
			set
			{ }
		}

		/// <summary>
		/// The fill properties of the SO.
		/// </summary>
		public virtual FillProperties FillProps
		{
			get
			{
				return null;
			}
			set
			{ }
		}

		public virtual object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// These operators read DrawingPriority directly, so a null operand throws.
		/// </summary>
		public static bool operator >(V2DObject vl, V2DObject vr)
		{
			return (vl.DrawingPriority > vr.DrawingPriority);
		}
		public static bool operator <(V2DObject vl, V2DObject vr)
		{
			return (vl.DrawingPriority < vr.DrawingPriority);
		}
		public static bool operator >=(V2DObject vl, V2DObject vr)
		{
			return (vl.DrawingPriority >= vr.DrawingPriority);
		}
		public static bool operator <=(V2DObject vl, V2DObject vr)
		{
			return (vl.DrawingPriority <= vr.DrawingPriority);
		}

		#endregion

		/// <summary>
		/// Serializations for V2D
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The keys must match the deserialization constructor. Renaming one breaks loading of
			// data saved earlier.
			info.AddValue("BehaviorFlags", this.behaviorFlags);
			info.AddValue("DrawingPriority", this.drawingPriority);
		}
	}
}
