using System;
using System.Collections;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyRoof;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A dormer: a small roof (front, left and right section) standing on a section of a roof,
	/// with a wall under each of its sections. The roof kernel computes it together with its
	/// roof (<see cref="CopyValuesToCyRoof"/>).
	/// </summary>
	[Serializable]
	public abstract class BaseDormer : AECRoofElement
	{
		[NonSerialized]
		private RoofSection parentSection;
		private BaseLayoutProperties frontWallLayoutProps;
		private BaseLayoutProperties leftWallLayoutProps;
		private BaseLayoutProperties rightWallLayoutProps;

		/// <param name="parent">The roof section the dormer stands on.</param>
		/// <param name="cursoring">True for a dormer that follows the cursor: it keeps the
		/// tool's properties instead of copies.</param>
		protected BaseDormer(Document doc, RoofSection parent, bool cursoring, IList propsList)
			: base(doc)
		{
			parentSection = parent;
			if (propsList != null)
			{
				foreach (BaseProperties props in propsList)
					objectProps.Add(cursoring ? props : (BaseProperties)props.Clone());
			}
			// A dormer placed by a tool stands on its section's element from the start (the tools
			// insert it into the roof from there); one following the cursor stands on none.
			if (parent != null && !cursoring)
				parent.AddDormer(this);
		}

		/// <summary>
		/// A dormer made from its properties alone (the dormer of a library or a preview).
		/// </summary>
		protected BaseDormer(DormerBaseProperties dormerProps)
			: base((Document)null)
		{
			if (dormerProps != null)
			{
				objectProps.Add(dormerProps);
				parentSection = dormerProps.ParentSection;
			}
		}

		protected BaseDormer(BaseDormer source)
			: base(source)
		{
			parentSection = source.parentSection;
			frontWallLayoutProps = source.frontWallLayoutProps;
			leftWallLayoutProps = source.leftWallLayoutProps;
			rightWallLayoutProps = source.rightWallLayoutProps;
		}

		protected BaseDormer(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			frontWallLayoutProps = (BaseLayoutProperties)info.GetValue("FrontWallLayoutProps", typeof(BaseLayoutProperties));
			leftWallLayoutProps = (BaseLayoutProperties)info.GetValue("LeftWallLayoutProps", typeof(BaseLayoutProperties));
			rightWallLayoutProps = (BaseLayoutProperties)info.GetValue("RightWallLayoutProps", typeof(BaseLayoutProperties));
		}

		/// <summary>
		/// The sub type of the properties of the dormer's wall on the given side.
		/// </summary>
		public static int WallSubType(WallLocation location)
		{
			switch (location)
			{
				case WallLocation.eLeft:
					return (int)AECObjectSubType.Wall_Left;
				case WallLocation.eRight:
					return (int)AECObjectSubType.Wall_Right;
				default:
					return (int)AECObjectSubType.Wall_Front;
			}
		}

		public abstract DormerBaseProperties DormerProperties { get; }

		public override RoofStyleBaseProperties RoofProps
		{
			get { return DormerProperties; }
		}

		/// <summary>
		/// The roof section the dormer stands on.
		/// </summary>
		public RoofSection ParentSection
		{
			get { return parentSection; }
			set
			{
				parentSection = value;
				DormerBaseProperties props = DormerProperties;
				if (props != null)
					props.ParentSection = value;
			}
		}

		public virtual BaseLayoutProperties FrontWallLayoutProps
		{
			get { return frontWallLayoutProps ?? (BaseLayoutProperties)SideProperties(WallLocation.eFront, typeof(BaseLayoutProperties)); }
			set { frontWallLayoutProps = value; }
		}

		public virtual BaseLayoutProperties LeftWallLayoutProps
		{
			get { return leftWallLayoutProps ?? (BaseLayoutProperties)SideProperties(WallLocation.eLeft, typeof(BaseLayoutProperties)); }
			set { leftWallLayoutProps = value; }
		}

		public virtual BaseLayoutProperties RightWallLayoutProps
		{
			get { return rightWallLayoutProps ?? (BaseLayoutProperties)SideProperties(WallLocation.eRight, typeof(BaseLayoutProperties)); }
			set { rightWallLayoutProps = value; }
		}

		/// <summary>
		/// Hands the dormer to the roof kernel: each of its sections becomes a dormer section of
		/// the kernel's roof, on the parent section, with the dormer's index there.
		/// </summary>
		public virtual void CopyValuesToCyRoof(CyRoofSection parentSection, CyRoofStyle destination, int dormerIndex)
		{
			DormerBaseProperties props = DormerProperties;
			if (props == null || destination == null)
				return;
			foreach (RoofSection section in props.RoofSections)
			{
				CyDormerSection dormerSection = new CyDormerSection(section.ReferenceEdge, parentSection, dormerIndex);
				section.AddCyRoofCreases(dormerSection, () => NewCyDormerCrease(props.Typ, dormerSection));
				destination.AddSection(dormerSection);
			}
		}

		/// <summary>
		/// The kernel's crease of the dormer's type; gable and hip dormers have plain creases.
		/// </summary>
		private static CyRoofCreaseBase NewCyDormerCrease(eDormerTypes typ, CyRoofSection section)
		{
			switch (typ)
			{
				case eDormerTypes.eShed:
					return new CyDormerCreaseShed(section);
				case eDormerTypes.eTriangle:
					return new CyDormerCreaseTriangle(section);
				case eDormerTypes.eTrapezoidal:
					return new CyDormerCreaseTrapezoidal(section);
				case eDormerTypes.eArc:
					return new CyDormerCreaseArc(section);
				case eDormerTypes.eEyebrow:
					return new CyDormerCreaseEyebrow(section);
				default:
					return new CyRoofCrease();
			}
		}

		/// <summary>
		/// The element of the roof that holds the given section, or null.
		/// </summary>
		public virtual AECElement GetSectionElement(RoofSection parentSection)
		{
			return null;
		}

		/// <summary>
		/// Sets the dormer's sections' parent (the dormer's properties).
		/// </summary>
		public override void RoofsectionsSetParent()
		{
			DormerBaseProperties props = DormerProperties;
			if (props == null)
				return;
			foreach (RoofSection section in props.RoofSections)
				section.ParentObject = props;
		}

		/// <summary>
		/// Inserts the dormer into the element of a roof section; false when it cannot stand
		/// there.
		/// </summary>
		public virtual bool InsertIntoRoof(AECElement roofSection)
		{
			if (roofSection == null)
				return false;
			roofSection.AddChildElement(this, false);
			return true;
		}

		/// <summary>
		/// Inserts the dormer into the roof that holds the given section.
		/// </summary>
		public virtual bool InsertIntoRoof(RoofSection parentSection, bool addChild)
		{
			AECElement sectionElement = GetSectionElement(parentSection);
			ParentSection = parentSection;
			if (sectionElement == null)
				return false;
			if (addChild)
				sectionElement.AddChildElement(this, false);
			return true;
		}

		/// <summary>
		/// The dormer was inserted into the document on the foil: it is there through its roof,
		/// the dormer shapes place the walls they add.
		/// </summary>
		public virtual void DocumentInsert(Document doc, BFoil foil)
		{
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("FrontWallLayoutProps", frontWallLayoutProps);
			info.AddValue("LeftWallLayoutProps", leftWallLayoutProps);
			info.AddValue("RightWallLayoutProps", rightWallLayoutProps);
		}

		#region The properties of the dormer's walls (the dormer wall page)

		/// <summary>
		/// The properties of the wall under the dormer's front, left and right section: those of
		/// the dormer's wall on that side, or before it has one the dormer's own wall properties
		/// of that side (its tools hand them the defaults), of which the wall is made.
		/// </summary>
		public Brivelin.CyAEC.Elements.Wall.BaseWallProperties FrontWallProps
		{
			get { return (Brivelin.CyAEC.Elements.Wall.BaseWallProperties)SideProperties(WallLocation.eFront, typeof(Brivelin.CyAEC.Elements.Wall.BaseWallProperties)); }
		}

		public Brivelin.CyAEC.Elements.Wall.BaseWallProperties LeftWallProps
		{
			get { return (Brivelin.CyAEC.Elements.Wall.BaseWallProperties)SideProperties(WallLocation.eLeft, typeof(Brivelin.CyAEC.Elements.Wall.BaseWallProperties)); }
		}

		public Brivelin.CyAEC.Elements.Wall.BaseWallProperties RightWallProps
		{
			get { return (Brivelin.CyAEC.Elements.Wall.BaseWallProperties)SideProperties(WallLocation.eRight, typeof(Brivelin.CyAEC.Elements.Wall.BaseWallProperties)); }
		}

		/// <summary>
		/// The properties of the given type of the dormer's wall on the given side, or before it
		/// has one its own for that side; null where it has neither.
		/// </summary>
		private BaseProperties SideProperties(WallLocation location, Type type)
		{
			DormerBaseProperties dormerProps = DormerProperties;
			RoofSection section = dormerProps == null ? null
				: location == WallLocation.eLeft ? dormerProps.SecLeft : location == WallLocation.eRight ? dormerProps.SecRight : dormerProps.SecFront;
			BaseWall wall = section == null || section.WallInfo == null ? null
				: FindChildren(typeof(BaseWall), false).GetByKey(section.WallInfo.WallGuid) as BaseWall;
			foreach (BaseProperties props in wall != null ? wall.Properties : objectProps)
			{
				if (type.IsInstanceOfType(props) && props.BaseObjectSubType == WallSubType(location))
					return props;
			}
			return null;
		}

		#endregion

		/// <summary>
		/// A dormer dropped before it went into the document (its dialog cancelled) leaves the
		/// section it stood on.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && Parent != null && Foil == null)
				Parent.RemoveChildElement(this, false);
			base.Dispose(disposing);
		}

		/// <summary>
		/// A dormer put into a section of a roof in the document has the roof rebuilt around it
		/// (its surfaces, the dormer's and the timber), the parts going onto the foil.
		/// </summary>
		public override void FinalizeInsert(bool sendEvents)
		{
			base.FinalizeInsert(sendEvents);
			if (Parent != null && !treeInDocumentChanging)
				RebuildTreeInDocument();
		}

		/// <summary>
		/// A dormer whose insertion is undone has the roof rebuilt without it, as its insertion
		/// had it rebuilt around it: it left its section's children (in AECElement) but stays hung
		/// under the section for a Redo, which puts it back (FinalizeInsert). The timber laid on
		/// its valleys hangs under the roof's section (tagged with the roof face's edge beside the
		/// dormer's) and leaves with it, else the rebuild fits it onto an edge lying near (a hip).
		/// </summary>
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			base.UpdateModified(eventArgs);
			if (Parent != null && !eventArgs.Reactive && eventArgs.Description == BaseObjectEventDescription.ObjectUndoRemoved)
			{
				Brivelin.CyCore.Collections.BaseObjectCollList valleyParts = new Brivelin.CyCore.Collections.BaseObjectCollList();
				Brivelin.CyCore.Collections.BaseObjectCollList surfaces = FindChildren(typeof(AECRoofSurface), true);
				foreach (AECElement part in GetRoot().FindChildren(null, true))
				{
					CyRoofEdge edge = part.Tag as CyRoofEdge;
					if (edge == null || edge.Info == null)
						continue;
					foreach (AECRoofSurface surface in surfaces)
						if (surface.RoofSurface != null && surface.RoofSurface.Points.Contains(edge.Info.NeighbourEdge))
						{
							valleyParts.Add(part);
							break;
						}
				}
				foreach (AECElement part in valleyParts)
					part.Parent.RemoveChildElement(part, false);
				if (valleyParts.Count > 0 && objectDocument != null)
					objectDocument.Remove(valleyParts, Document.UndoMode.None);
				RebuildTreeInDocument();
			}
		}

		// How far in from its section's edge the dormer stood before its dialog.
		[NonSerialized]
		private double placeBeforeUpdate;

		public override bool InitializeUpdate()
		{
			if (DormerProperties != null)
				placeBeforeUpdate = DormerProperties.LocalPosition.y;
			return base.InitializeUpdate();
		}

		/// <summary>
		/// After its dialog a dormer of a roof in the document is placed anew as edited (its
		/// width, place and sections), its eaves raised or lowered with the roof at its new place,
		/// and the roof is rebuilt around it.
		/// </summary>
		public override void FinalizeUpdate(bool initializeResult)
		{
			DormerBaseProperties props = DormerProperties;
			if (props != null && props.ParentSection != null && props.ParentSection.RoofCreases.Count > 0)
				props.OnDisplaceRoof(Math.Tan(props.ParentSection.RoofCreases[0].Pitch) * (Math.Abs(props.LocalPosition.y) - Math.Abs(placeBeforeUpdate)));
			UpdateTree(Document.UndoMode.None, null, false, true, false);
			base.FinalizeUpdate(initializeResult);
		}
	}
}
