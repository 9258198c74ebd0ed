using System;
using System.Collections;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CySolid;
using Brivelin.CyAEC.Elements.SolidConstruction;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A solid that is cut out of the building elements and objects it overlaps (a mutator): its
	/// SolidSubtractionProperties say which. The elements it cuts are found when it is inserted,
	/// and are built again without the cut when it is removed.
	/// </summary>
	[Serializable]
	public class BaseSolidSubtraction : BaseSolidConstruction, IMutatorObject
	{
		#region Constructors

		public BaseSolidSubtraction(Document doc, IList propsList, bool temporary)
			: base(doc, propsList, temporary)
		{
		}

		public BaseSolidSubtraction(BaseSolidSubtraction source)
			: base(source)
		{
		}

		protected BaseSolidSubtraction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region IMutatorObject

		public bool IsObjectInScope(IMutatorTarget mutatorTarget)
		{
			SolidSubtractionProperties props = SolidProps as SolidSubtractionProperties;
			return props != null && props.IsInScope(this, mutatorTarget as BaseObject);
		}

		public BoundsIntersectionType CheckBounds(IBounds targetBounds)
		{
			IBounds bounds = GetBounds();
			if (bounds == null || bounds.Empty || targetBounds == null || targetBounds.Empty)
				return BoundsIntersectionType.None;
			if (bounds.EnclosesBounds(targetBounds))
				return BoundsIntersectionType.Enclosure;
			if (bounds.IntersectsBounds(targetBounds))
				return BoundsIntersectionType.Intersection;
			return BoundsIntersectionType.None;
		}

		/// <summary>
		/// A copy of the body to cut with; the caller disposes it.
		/// </summary>
		public Solid GetSubtractionSolid()
		{
			if (solids.Count == 0)
				return null;
			Solid body = (Solid)solids[0].Clone();
			for (int i = 1; i < solids.Count; i++)
				body.Merge((Solid)solids[i].Clone());
			return body;
		}

		/// <summary>
		/// The body cuts with its solid only, also when it was started from a plane.
		/// </summary>
		public Plane GetSubtractionPlane()
		{
			return null;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Cuts the body out of every element in its scope once it is in the document.
		/// </summary>
		public override void FinalizeInsert(bool sendEvents)
		{
			base.FinalizeInsert(sendEvents);
			Mutation.AddMutatorReferences(this);
			UpdateTargets(Mutation.CollectMutatorTargets(this));
		}

		/// <summary>
		/// Gives the elements it cut back their whole solids before it leaves the document.
		/// </summary>
		public override void InitializeRemove(bool sendEvents)
		{
			base.InitializeRemove(sendEvents);
			BaseObjectCollList targets = Mutation.CollectMutatorTargets(this);
			Mutation.RemoveMutatorReferences(this);
			UpdateTargets(targets);
		}

		private static void UpdateTargets(BaseObjectCollList targets)
		{
			if (targets == null)
				return;
			foreach (IBaseObject item in targets)
			{
				BConstructionalElement target = item as BConstructionalElement;
				if (target == null || target.Document == null)
					continue;
				target.Document.ViewManRemove(target, true);
				target.ConstructSolidGeometry();
				target.DoMutation();
				target.Document.ViewManInsert(target, true);
			}
		}

		public override object Clone()
		{
			BaseSolidSubtraction clone = new BaseSolidSubtraction(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseSolidSubtraction(this);
		}

		#endregion
	}
}
