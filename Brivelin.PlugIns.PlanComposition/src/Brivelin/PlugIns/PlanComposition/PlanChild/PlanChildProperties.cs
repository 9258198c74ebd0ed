/*
 * Holds a plan child's data: two corner points, the frame's line properties, whether the frame is
 * shown, and a name. It acts as dialog data and adds a PlanChildPropertiesPage, bound to itself,
 * to a properties dialog. It also supports cloning, copying values into another instance, and
 * serialization under named keys. Both copy paths give the target its own LineProperties values
 * rather than a shared reference to this object's instance.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
	/// <summary>
	///  BaseProperties derivate.
	/// </summary>
	[Serializable]
	public class PlanChildProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		#region  Constructors/Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public PlanChildProperties()
			: base(typeof(BPlanChild), 0)
		{
			//property initialize
			this.lineProps = new LineProperties();
		}

		/// <summary>
		/// Builds a new LineProperties from the source's, so the copy and the source do not share
		/// one instance.
		/// </summary>
		public PlanChildProperties(PlanChildProperties source)
			: base(source)
		{
			this.lineProps = new LineProperties(source.lineProps);
			this.showFrame = source.showFrame;
			this.planChildName = string.Copy(source.planChildName);
			
		}
		#endregion Constructors/Destructor

		#region  Properties/Indexers/Events

		/// <summary>
		/// Point 1.
		/// </summary>
		public Vector3 StartPoint
		{
			get { return this.startPoint; }
			set
			{
				// A null point is ignored and the previous value kept.
				if (value == null) return;
				this.startPoint = value;
			}
		}

		/// <summary>
		/// Point 2.
		/// </summary>
		public Vector3 EndPoint
		{
			get { return this.endPoint; }
			set
			{
				if (value == null) return;
				this.endPoint = value;
			}
		}

		/// <summary>
		/// Line properties.
		/// </summary>
		public LineProperties LineProps
		{
			get { return this.lineProps; }
		}

		/// <summary>
		/// Show frame.
		/// </summary>
		public bool ShowFrame
		{
			get { return this.showFrame; }
			set { this.showFrame = value; }
		}

		/// <summary>
		/// Name.
		/// </summary>
		public string PlanChildName
		{
			get { return this.planChildName; }
			set
			{
				// Null is ignored, which keeps planChildName usable for the string.Copy calls made
				// while copying.
				if (value == null) return;
				this.planChildName = value;
			}
		}
		#endregion Properties/Indexers/Events

		#region  Methods

		/// <summary>
		/// Throws on null or on a destination of another type, and does nothing when copying onto
		/// itself. Line properties go into the destination's existing object instead of replacing
		/// it.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");

			if (object.ReferenceEquals(destination, this))
				return;

			PlanChildProperties dest = destination as PlanChildProperties;
			if (dest == null)
				throw new BaseArgumentException("Parameter has not type 'PlanChildProperties'.", "destination");


			dest.showFrame = this.showFrame;
			this.lineProps.CopyValuesTo(dest.lineProps);
			dest.planChildName = string.Copy(this.planChildName);
		}
		#endregion Methods

		#region ICyDialogPageProvider Members

		/// <summary>
		/// The page gets this object as its data reference. It is added under the parent page node
		/// when one is given, otherwise at the top level of the page container. Returns false only
		/// for null args.
		/// </summary>
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null) return false;

			PlanChildPropertiesPage p1 = new PlanChildPropertiesPage();
			p1.SetDataReference(this);
			p1.ListImage = ResourceHelper.LoadBitmap("imgPlanChildProperties32");
			p1.TreeImage = ResourceHelper.LoadBitmap("imgPlanChildProperties16");
			if (args.ParentPageNode != null)
			{
				args.ParentPageNode.PageNodes.Add(p1);
			}
			else
			{
				args.PageContainer.PageNodes.Add(p1);
			}
			
			return true;
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory config = eventArgs.ConfigCategory;
			// eventArgs itself must not be null, since its ConfigCategory is read without a check;
			// a missing category yields false.
			if (config == null) return false;

			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory config = eventArgs.ConfigCategory;
			if (config == null) return false;

			// Returns whatever persisting the configuration reports.
			return config.Configuration.PersistChanges();
		}
		#endregion

		#region ICloneable Member

		public override object Clone()
		{
			return new PlanChildProperties(this);
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Constructor (needed for serialization).
		/// </summary>
		protected PlanChildProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// These keys must match the ones written in GetObjectData. The order of the AddValue
			// calls does not matter, but renaming a key breaks the reading of stored data.
			this.startPoint = (Vector3)info.GetValue("P1", typeof(Vector3));
			this.endPoint = (Vector3)info.GetValue("P2", typeof(Vector3));
			this.lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
			this.showFrame = (bool)info.GetValue("ShowFrame", typeof(bool));
			this.planChildName = (string)info.GetValue("PlanChildName", typeof(string));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("P1", this.startPoint, typeof(Vector3));
			info.AddValue("P2", this.endPoint, typeof(Vector3));
			info.AddValue("PlanChildName", this.planChildName, typeof(string));
			info.AddValue("LineProps", this.lineProps);
			info.AddValue("ShowFrame", this.showFrame);
		}
		#endregion Serialization

		#region Declarations

		private bool showFrame;
		private LineProperties lineProps;
		protected Vector3 startPoint;
		protected Vector3 endPoint;
		private string planChildName = "";
		#endregion Declarations
	}
}
