/*
 * Holds a story's name and height and orders stories by name in descending order. HeightFormatted
 * formats and parses the height through the unit at index 1 of GlobalConfig.Units.
 */
namespace Brivelin.PlugIns.StartWizard
{
	using System;
	using System.Collections.Generic;

	using Brivelin.PrilaZo;

	public class StoryInfo : System.IComparable<StoryInfo>
	{
		private double m_height;

		public StoryInfo(string storyName, double height)
		{
			this.Name = storyName;
			this.m_height = height;
		}

		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the distance from the ground...
		/// </summary>
		/// <value>The h.</value>
		public double Height
		{
			get
			{
				return this.m_height;
			}

			set
			{
				this.m_height = value;
			}
		}

		/// <summary>
		/// Gets or sets the distance from the ground... formatted value
		/// </summary>
		/// <value>The h.</value>
		public string HeightFormatted
		{
			get
			{
				return GlobalConfig.Units[1].FormatValue(this.Height, true);
			}

			set
			{
				// Starts from the current height so that a failed parse returns from the catch and
				// leaves the value unchanged.
				double height = this.m_height;

				try
				{
					value = value.Replace(GlobalConfig.Units[1].PresentationDescription.Token, "");
					height = System.Convert.ToDouble(value);
				}
				catch
				{
					return;
				}

				// Dividing by the unit factor turns the typed display value into the stored
				// height, e.g. with a factor of 100, typing 250 stores 2.5.
				this.m_height = height / GlobalConfig.Units[1].PresentationDescription.Factor;
				return;
			}
		}

		public static StoryInfo Find(System.Collections.Generic.List<StoryInfo> infoList, string name)
		{
			// Returns the first story with exactly that name, or null when none matches.
			return infoList.Find((StoryInfo info) => { return info.Name == name; });
		}

		public int CompareTo(StoryInfo other)
		{
			// Compares other against this, the reverse of the usual order, so sorting puts names
			// in descending order.
			return other.Name.CompareTo(this.Name);
		}
	}
}
