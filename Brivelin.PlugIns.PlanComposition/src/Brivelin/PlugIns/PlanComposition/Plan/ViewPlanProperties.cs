/*
 * Holds a plan view's scale together with the base object name, and supports copying,
 * serialization under the key "Scale", a property dialog page, and reading and writing defaults
 * from a configuration category. Clone goes through the copy constructor, and CopyValuesTo copies
 * only the name and the scale.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.PlugIns.PlanComposition.Plan;

using Brivelin.CyCore;

using Brivelin.CyGUI.Base;

using Brivelin.CyMath;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Serialization;


namespace Brivelin.PlugIns.PlanComposition.Plan
{
	[Serializable()]
	public class ViewPlanProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		/// <summary>
		/// A new instance starts at 50, while ReadDefaults falls back to 100 when no stored value
		/// exists.
		/// </summary>
		private double scale = 50.0;
		
		public ViewPlanProperties()
			: base(typeof(BViewPlan), 0)
		{
		}

		public ViewPlanProperties(ViewPlanProperties source)
            :base(source)
        {
			scale = source.scale;
        }

		/// <summary>
		/// Reads the "Scale" entry that GetObjectData writes; the base constructor restores the
		/// inherited values.
		/// </summary>
		protected ViewPlanProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
			scale = (double)info.GetValue("Scale", typeof(double));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("Scale", scale);
		}

		public double Scale
		{
			get
			{
				return scale;
			}

			set
			{
				scale = value;
			}
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			// A null destination throws, copying onto itself does nothing, and any destination
			// that is not a ViewPlanProperties throws.
			if (Object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}

			if (Object.ReferenceEquals(destination, this))
			{
				// nothing to do
				return;
			}

			ViewPlanProperties viewPlanProps = destination as ViewPlanProperties;

			if (viewPlanProps == null)
			{
				throw new BaseArgumentException("Parameter has not type 'ViewPlanProperties'.", "destination");
			}

            viewPlanProps.objectName = this.objectName;
			viewPlanProps.scale = this.scale;
		}

        public bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null)
			{
				return false;
			}

			// View Plan Page
			ViewPlanPropertiesPage viewPlanPage = new ViewPlanPropertiesPage();
			// The page is bound to this instance, and it is added under the parent node when one
			// is given, otherwise at the container's root.
			viewPlanPage.SetDataReference(this);
			viewPlanPage.ListImage = Brivelin.CyCore.ResourceHelper.LoadBitmap("imgViewProperties32");
			viewPlanPage.TreeImage = Brivelin.CyCore.ResourceHelper.LoadBitmap("imgViewProperties16");
			if (args.ParentPageNode != null)
			{
				args.ParentPageNode.PageNodes.Add(viewPlanPage);
			}
			else
			{
				args.PageContainer.PageNodes.Add(viewPlanPage);
			}			
			return true;
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory cat = eventArgs.ConfigCategory;

			if (cat == null)
			{
				return false;
			}

			// A missing or null option resets the value: the name becomes empty and the scale
			// becomes 100. A missing category returns false and leaves both values unchanged.
			CyConfigOption opt = cat.Options["Name"];
			if (opt != null && opt.Value != null)
			{
				objectName = (string)opt.Value;
			}
			else
			{
				objectName = String.Empty;
			}

			opt = cat.Options["Scale"];
			if (opt != null && opt.Value != null)
			{
				scale = (double)opt.Value;
			}
			else
			{
				scale = 100.0;
			}

			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory cat = eventArgs.ConfigCategory;

			if (cat == null)
			{
				return false;
			}

			CyConfigOption opt;

			// Options that come back null are skipped, and the result is whatever persisting the
			// configuration reports.
			opt = cat.Options["Name", true];
			if (opt != null)
			{
				opt.Value = objectName;
			}

			opt = cat.Options["Scale", true];
			if (opt != null)
			{
				opt.Value = scale;
			}

			return cat.Configuration.PersistChanges();
		}

		#region ICloneable
		public override object Clone()
		{
			return new ViewPlanProperties(this);
		}
		#endregion // ICloneable
	}
}
