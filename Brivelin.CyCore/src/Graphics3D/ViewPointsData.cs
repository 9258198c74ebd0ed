using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Graphics3D
{
	/// <summary>
	/// Summary description for ViewPointsData.
	/// </summary>
	public class ViewPointsData : CyDialogData, ICyDialogPageProvider
	{
		#region Private Members
		private StringObjectDictionary viewPoints = new StringObjectDictionary();
		#endregion

		#region Constructor
		public ViewPointsData()
		{
		}

		/// <summary>
		/// Copy constructor for the <see cref="ViewPointsData"/>.
		/// </summary>
		/// <param name="source"> original <see cref="ViewPointsData"/></param>
		/// <exception cref="CyUtil.BaseArgumentNullException">Failed if the argument "source" is null</exception>
		public ViewPointsData(ViewPointsData source) : base(source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			// The dictionary is cloned so that edits in the copy do not change the source.
			this.viewPoints = (StringObjectDictionary)source.viewPoints.Clone();
		}

		#endregion

		#region ICloneable Members
		public override object Clone()
		{
			return new ViewPointsData(this);
		}
		#endregion

		#region ICyProperty Members

		/// <summary>
		/// Copies the values from this <see cref="ViewPointsData"/> to the destination.
		/// </summary>
		/// <param name="destination">Instance of <see cref="ViewPointsData"/> that are to be copied to</param>
		/// <exception cref="CyUtil.BaseArgumentNullException">Failed if the argument "destination" null</exception>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}
			// Copying onto itself is skipped so nothing is cloned for no effect.
			if (object.ReferenceEquals(destination, this))
			{
				return;
			}

			ViewPointsData viewpointsData = destination as ViewPointsData;
			// A destination of another type is left unchanged without error.
			if (viewpointsData != null)
			{
				viewpointsData.viewPoints = this.viewPoints.Clone() as StringObjectDictionary;
			}
		}

		#endregion

		public bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null)
			{
				return false;
			}
			ViewPointsDataPage page = new ViewPointsDataPage();
			page.SetDataReference(this);

			// This page gets both a list image and a tree image.
			page.ListImage = ResourceHelper.LoadBitmap("imgViewPoints32");
			page.TreeImage = ResourceHelper.LoadBitmap("imgViewPoints16");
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
		/// <summary>
		/// Gets or sets the <see cref="viewPoints"/>.
		/// </summary>
		public StringObjectDictionary ViewPoints
		{
			get { 
				return this.viewPoints; 
			}
			set { 
				// The setter stores the reference that is passed in without copying it, so later
				// changes to that dictionary show up here; null is not rejected.
				this.viewPoints = value; 
			}
		}
	}
}
