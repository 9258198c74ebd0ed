/*
 * Holds the report settings and the list of roofs for the timber list export, and adds one export
 * page to the settings dialog. Copies and clones share the source's roof collection object rather
 * than copying its items, so changing a list's contents shows in every copy.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC;

namespace Brivelin.PlugIns.RoofConstruction
{
	[Serializable()]
	public class TimberListData : Brivelin.CyCore.Export.ReportData
	{
		#region Construction
		private BaseObjectCollList m_RoofCollection = new BaseObjectCollList();
		public TimberListData()
			: base()
		{
			InitializeTemplateFile(ResourceHelper.GetString("strTimberListTemplateFile"));
		}

		public TimberListData(TimberListData source)
			:base(source)
		{
			// Runs after base(source), so a null source reaches the base constructor before this
			// check.
			if (source == null)
			{
				throw new BaseArgumentNullException("source", "Trying to initialize a 'TimberListData' object using a null reference.");
			}
			m_RoofCollection = source.m_RoofCollection;
		}

		protected TimberListData(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		#region ICyDialogData Members

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (Object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}
			// Copying onto itself does nothing.
			if (Object.ReferenceEquals(destination, this))
			{
				return;
			}

			TimberListData dest = destination as TimberListData;
			if (dest == null)
			{
				throw new BaseArgumentException("Parameter 'destination' is not of type 'TimberListData'.");
			}

			base.CopyValuesTo(destination);

			// Copies the reference, so both objects share one collection.
			dest.m_RoofCollection = m_RoofCollection;
		}

		public override bool AddDialogPages(CyDialogPageArgs args)
		{
			if (object.ReferenceEquals(args, null))
			{
				return false;
			}
			ReportDataPage page = new Brivelin.CyCore.Export.ReportDataPage();

			page.ListImage = ResourceHelper.LoadBitmap("imgExport32");
			page.TreeImage = ResourceHelper.LoadBitmap("imgExport16");
			page.SetDataReference(this);
			// The page goes under the parent node when there is one, otherwise at the top level of
			// the container.
			if (args.ParentPageNode != null)
			{
				args.ParentPageNode.PageNodes.Add(page);
			}
			else
			{
				args.PageContainer.PageNodes.Add(page);
			}
			return true;
		}
		public override Object Clone()
		{
			return new TimberListData(this);
		}

		#endregion

		#region Properties

		public BaseObjectCollList RoofCollection
		{
			get { return m_RoofCollection; }
			set { m_RoofCollection = value; }
		}

		#endregion

	}
}
