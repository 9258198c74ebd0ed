/*
 * Event data for configuration changes: a base that pairs the changed item with the action done to
 * it, and three subclasses that return that item typed as a whole configuration, a category or an
 * option.
 */
using System;

namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// A configuration item and what was done to it.
	/// </summary>
	public class CyConfigBaseEventArgs : EventArgs
	{
		private readonly CyConfigBase item;
		private readonly CyConfigBaseAction action;

		public CyConfigBaseEventArgs(CyConfigBase item, CyConfigBaseAction action)
		{
			this.item = item;
			this.action = action;
		}

		public CyConfigBase Item
		{
			get { return item; }
		}

		public CyConfigBaseAction Action
		{
			get { return action; }
		}
	}

	public class CyConfigEventArgs : CyConfigBaseEventArgs
	{
		public CyConfigEventArgs(CyConfig config, CyConfigBaseAction action)
			: base(config, action)
		{
		}

		public CyConfig Config
		{
			// The cast holds because this class's constructor only accepts a CyConfig as the item.
			get { return (CyConfig)Item; }
		}
	}

	public class CyConfigCategoryEventArgs : CyConfigBaseEventArgs
	{
		public CyConfigCategoryEventArgs(CyConfigCategory category, CyConfigBaseAction action)
			: base(category, action)
		{
		}

		public CyConfigCategory Category
		{
			get { return (CyConfigCategory)Item; }
		}
	}

	public class CyConfigOptionEventArgs : CyConfigBaseEventArgs
	{
		public CyConfigOptionEventArgs(CyConfigOption option, CyConfigBaseAction action)
			: base(option, action)
		{
		}

		public CyConfigOption Option
		{
			// The cast holds because the constructor only takes a CyConfigOption.
			get { return (CyConfigOption)Item; }
		}
	}
}
