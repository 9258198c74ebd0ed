using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// Arguments of <see cref="CyInitDialogEventHandler"/>: the dialog data in one of three shapes, a single
	/// object (Data), one list (DataList) or the primary list with a list of fellow sublists (DataList, DataLists).
	/// </summary>
	public class CyInitDialogEventArgs : EventArgs
	{
		private readonly CyDialogData data;
		private readonly IList dataList;
		private readonly IList dataLists;

		public CyInitDialogEventArgs(CyDialogData data)
		{
			this.data = data;
		}

		public CyInitDialogEventArgs(IList dataList)
		{
			this.dataList = dataList;
		}

		public CyInitDialogEventArgs(IList dataList, IList dataLists)
		{
			this.dataList = dataList;
			this.dataLists = dataLists;
		}

		public CyDialogData Data { get { return data; } }
		public IList DataList { get { return dataList; } }
		public IList DataLists { get { return dataLists; } }
	}

	/// <summary>
	/// Arguments of <see cref="CyFinishDialogEventHandler"/>: the same data shapes as
	/// <see cref="CyInitDialogEventArgs"/>, the dialog result, and Cancel to keep the dialog open.
	/// </summary>
	public class CyFinishDialogEventArgs : CancelEventArgs
	{
		private readonly CyDialogData data;
		private readonly IList dataList;
		private readonly IList dataLists;
		private DialogResult result;

		public CyFinishDialogEventArgs(DialogResult result)
		{
			this.result = result;
		}

		public CyFinishDialogEventArgs(CyDialogData data, DialogResult result)
		{
			this.data = data;
			this.result = result;
		}

		public CyFinishDialogEventArgs(IList dataList, DialogResult result)
		{
			this.dataList = dataList;
			this.result = result;
		}

		public CyFinishDialogEventArgs(IList dataList, IList dataLists, DialogResult result)
		{
			this.dataList = dataList;
			this.dataLists = dataLists;
			this.result = result;
		}

		public CyDialogData Data { get { return data; } }
		public IList DataList { get { return dataList; } }
		public IList DataLists { get { return dataLists; } }

		public DialogResult Result
		{
			get { return result; }
			set { result = value; }
		}
	}

	/// <summary>
	/// Arguments of <see cref="CyUpdateDialogEventHandler"/>; Target is the object the data was applied to.
	/// </summary>
	public class CyUpdateDialogEventArgs : EventArgs
	{
		private readonly object target;

		public CyUpdateDialogEventArgs()
		{
		}

		public CyUpdateDialogEventArgs(object target)
		{
			this.target = target;
		}

		public object Target { get { return target; } }
	}

	/// <summary>
	/// Arguments for reading and writing the defaults of dialog data: the configuration category to use and
	/// the prefix index that separates several embedded objects of one type (-1: none).
	/// </summary>
	public class CyDialogDefaultsEventArgs : EventArgs
	{
		private CyConfigCategory configCategory;
		private int prefixIndex = -1;
		private CyDialogPage currentPage;

		public CyDialogDefaultsEventArgs()
		{
		}

		public CyDialogDefaultsEventArgs(CyConfigCategory configCategory)
		{
			this.configCategory = configCategory;
		}

		public CyDialogDefaultsEventArgs(object dataObject)
			: this(dataObject, false)
		{
		}

		/// <summary>
		/// Takes the dialog-defaults category of the data object; <paramref name="create"/> creates it when
		/// missing (for writing), otherwise a missing category stays null and reading finds nothing.
		/// </summary>
		public CyDialogDefaultsEventArgs(object dataObject, bool create)
		{
			if (dataObject == null)
				throw new BaseArgumentNullException("dataObject");
			ICyConfigCategoryProvider provider = dataObject as ICyConfigCategoryProvider;
			string categoryName = provider != null
				? provider.GetCategoryName(CyConfigCategoryType.DialogDefaults)
				: GlobalConfig.GetCategoryName(CyConfigCategoryType.DialogDefaults, dataObject);
			this.configCategory = GlobalConfig.Categories[categoryName, create];
		}

		public CyConfigCategory ConfigCategory
		{
			get { return configCategory; }
			set { configCategory = value; }
		}

		public int PrefixIndex
		{
			get { return prefixIndex; }
			set { prefixIndex = value; }
		}

		public CyDialogPage CurrentPage
		{
			get { return currentPage; }
			set { currentPage = value; }
		}
	}
}
