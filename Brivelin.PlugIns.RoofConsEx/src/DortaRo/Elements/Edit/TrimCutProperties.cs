/*
 * Carries the input and output of a trim or cut: the original objects, one reference point per
 * object, the cutting planes, a distance, flags, and a buffer of cut copies. CutBars clones every
 * object and places a saw on each clone with up to two planes, so the buffer mirrors Objects by
 * index. CutElements also rebuilds the buffer, but keeps at most one clone. The copy constructor
 * and copyValues clone the object and buffer lists, while planes and points stay shared by
 * reference. CopyValuesTo and CopyValuesFrom validate their argument, then run the base copy
 * before copyValues.
 */
#region STD Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
#endregion

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;			// BaseObjectCollList
using Brivelin.CyGUI.Base;
using Brivelin.CyMath.Collections;			// Vector3List
using Brivelin.CyMath;						// PlanePN
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;

using Brivelin.CyNcStruct.CAM;				// CncSaws
using FenviVan.MelvaTix.Elements;			// IBarNcBaseElement


namespace DortaRo.Elements.Edit
{
	/// <summary>
	/// Definition of a trim elements.
	/// </summary>
	public class TrimCutProperties : AECProperties, ICyDialogPageProvider
	{
		#region Constructors
		/// <summary>
		/// Standard constructor.
		/// </summary>
		public TrimCutProperties() : 
			base(typeof(TrimCutProperties), ObjectBehaviorFlags.None)
		{
		}

		/// <summary>
		/// Constructor with base object type.
		/// </summary>
		public TrimCutProperties(System.Type baseObjTyp) : 
			base(baseObjTyp, ObjectBehaviorFlags.None)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public TrimCutProperties(
			  BaseObjectCollList baseObjects
			, Vector3List refPoints 
			, List<PlanePN> planes
			, bool isFreeCutting 
			, bool showChangeSideButton)
			: base(typeof(TrimCutProperties), ObjectBehaviorFlags.None)
		{
			// The caller's lists are stored as given, so later changes to them show through here.
			this.objects = baseObjects;
			this.points = refPoints;
			this.planes = planes;
			this.isFreeCutting = isFreeCutting;
			this.showChangeSideButton = showChangeSideButton;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public TrimCutProperties(TrimCutProperties source)
			: base(source)
		{
			// The objects list is cloned, while planes and points are shared with the source.
			if (source.objects != null)
            {
				this.objects = source.objects.Clone() as BaseObjectCollList;
            }
			if (source.planes != null)
			{
				this.planes = source.planes; 
			}
			if (source.points != null)
			{
				this.points = source.points; 
			}
			this.isFreeCutting = source.isFreeCutting;
			this.showChangeSideButton = source.showChangeSideButton;
			this.distance = source.distance;
			this.changeCutingSide = source.changeCutingSide;
			// The buffer is cloned only when present; otherwise it stays null.
			if (source.buffer != null)
			{
				this.buffer = source.buffer.Clone() as BaseObjectCollList;
			}
		}
		#endregion
		
		#region ICyDialogPage Members

		/// <summary>
		/// Copies values to another control point dialog.
		/// </summary>
		private static void copyValues(TrimCutProperties destination, TrimCutProperties source)
		{
			// A null source buffer is copied as null.
			destination.buffer = source.buffer == null ? null : source.buffer.Clone() as BaseObjectCollList;
			// Planes and points are shared by reference; objects and showChangeSideButton are not
			// transferred, so the destination keeps its own.
			destination.planes = source.planes;
			destination.points = source.points;
			destination.distance = source.distance;
			destination.isFreeCutting = source.isFreeCutting;
			destination.changeCutingSide = source.changeCutingSide;
			
		}
			

		/// <summary>
		/// page title.
		/// </summary>
		public override string DialogTitle
		{
			get
			{
				return "TODO:Me";
			}
		}

		/// <summary>
		/// Copy values to another dialog.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			// A null destination throws, the same instance returns at once, and any other type
			// throws.
			if (object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (object.ReferenceEquals(destination, this))
				return;

			TrimCutProperties pageDestination = destination as TrimCutProperties;
			if (pageDestination == null)
				throw new BaseArgumentException("Parameter has not type 'RoofDraggingProperties'.", "destination");

			base.CopyValuesTo(destination);

			copyValues(pageDestination, this);
		}

		/// <summary>
		/// Copy values from another dialog.
		/// </summary>
		public override void CopyValuesFrom(CyDialogData source)
		{
			// Same checks as CopyValuesTo, with the direction reversed.
			if (object.ReferenceEquals(source, null))
				throw new BaseArgumentNullException("source");
			if (object.ReferenceEquals(source, this))
				return;

			TrimCutProperties pageSource = source as TrimCutProperties;
			if (pageSource == null)
				throw new BaseArgumentException("Parameter has not type 'RoofDraggingProperties'.", "source");


			base.CopyValuesFrom(source);
			copyValues(this, pageSource);
		}

		/// <summary>
		/// Adds the user control ( = InputPageControl) to the supplied 
		/// dialog page array if any (e.g. for database parameters).
		/// </summary>
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			// Fires the adding and added events with the same arguments, and always reports true.
			AddDialogPagesEventArgs e = new AddDialogPagesEventArgs(args);
			this.FireAddingDialogPages(e);

			this.FireAddedDialogPages(e);

			return true;
		}

		#endregion


		/// <summary>
		/// Replaces the buffer on each call; points[i] belongs to objects[i], so points must be at
		/// least as long as objects.
		/// </summary>
		public void CutBars(double distance, bool trim)
		{
			buffer = new BaseObjectCollList();

			for (int i = 0; i < objects.Count; i++)
			{
				//add contruccion element to trace
				IBarNcBaseElement barElement = ((ICloneable)objects[i]).Clone() as IBarNcBaseElement;

				// cut bars at the point and with the angle of the cutting plane
				{

					// Only the first two planes are used; with none, both stay null, and with one,
					// the second stays null.
					PlanePN inclination1 = null; 
					PlanePN inclination2 = null;
					if (this.planes.Count > 0) 
					{ 
						inclination1 = Planes[0];
					}
					if (this.planes.Count > 1) 
					{
						inclination2 = Planes[1];
					}

					// trim is passed inverted; for example, trim = true with two planes gives
					// CNC_PlaceSaw(bough, points[i], Planes[0], Planes[1], distance, false).
					CncSaws.CNC_PlaceSaw(barElement.Bough, points[i], inclination1, inclination2, distance, !trim);
				}


				// Appended in object order, keeping the buffer index-aligned with Objects.
				buffer.Add(barElement as AECElement);
			}

		}

		/// <summary>
		/// Also rebuilds the buffer from clones; clones that are not INcElement are skipped.
		/// </summary>
		public void CutElements(double distance)
		{
			buffer = new BaseObjectCollList();

			for (int i = 0; i < objects.Count; i++)
			{
				//add contruccion element to trace
				BaseObject element = ((ICloneable)objects[i]).Clone() as BaseObject;

				INcElement ncElement = element as INcElement;
				if (ncElement != null)
				{

					PlanePN inclination1 = null;
					PlanePN inclination2 = null;
					if (this.planes.Count > 0)
					{
						inclination1 = Planes[0];
					}
					if (this.planes.Count > 1)
					{
						inclination2 = Planes[1];
					}

					// Returns after the first INcElement clone, so the buffer holds at most one
					// element.
					this.buffer.Add(element);
					return;

				}
			}
		}

		public BaseObjectCollList Objects
		{
			get { return objects; }
			set { objects = value; }
		}

		/// <summary>
		/// Cut copies produced by CutBars or CutElements, matched to Objects by index.
		/// </summary>
		public BaseObjectCollList ObjectsBuffer
		{
			get { return buffer; }
			set { buffer = value; }
		}
		
		public List<PlanePN> Planes
		{
			get { return planes; }
			set { planes = value; }
		}

		public Brivelin.CyMath.Collections.Vector3List RefPoints
		{
			get { return points; }
			set { points = value; }
		}

		public double Distance
		{
			get { return distance; }
			set { distance = value; }
		}

		public bool FreeCut
		{
			get { return this.isFreeCutting; }
			set { this.isFreeCutting = value; }
		}

		public bool ChangeCutingSide 
		{
			get { return this.changeCutingSide; }
			set { this.changeCutingSide = value; }
		}

		public bool ShowChangeCutingSideButton
		{
			get { return this.showChangeSideButton; }
			set { this.showChangeSideButton = value; }
		}

		/// <summary>
		/// Clones element properies.
		/// </summary>
		public override object Clone()
		{
			// Goes through the copy constructor, so the lists are cloned or shared as described
			// there.
			return new TrimCutProperties(this);
		}
		#region Membres
		private BaseObjectCollList objects;
		private BaseObjectCollList buffer;
		private List<PlanePN> planes;
		private Vector3List points;
		/// <summary>
		/// Defaults to 0 until the dialog or a copy sets it.
		/// </summary>
		private double distance = 0;

		private bool isFreeCutting = false;
		private bool changeCutingSide = false;
		private bool showChangeSideButton = false;

		#endregion

		
	}
}
