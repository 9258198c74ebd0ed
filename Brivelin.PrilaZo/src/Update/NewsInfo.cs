/*
 * Reads news items from an XML file. NewsInfoFile loads the document at Path and hands each News
 * child of its root element to NewsInfo.Read, which turns that element's attributes and inner text
 * into one NewsInfo. Parse failures are not caught here, so a bad date, type name or guid ends the
 * whole read with an exception, also when it comes from the path constructor.
 */
namespace Brivelin.PrilaZo.Update
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Xml;

	/// <summary>
	/// A news item (HTML text) shown at start; news about a component names it by Guid, Identifier
	/// and Version.
	/// </summary>
	public class NewsInfo : ICommonInfo
	{
		public DateTime Date { get; set; }
		public NewsInfoType InfoType { get; set; }
		public string News { get; set; }
		public bool DontShowAgain { get; set; }
		public DateTime LastShown { get; set; }
		public Guid Guid { get; set; }
		public string Identifier { get; set; }
		public VersionInfo Version { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string ToolTipURL { get; set; }
		public string MoreInfoURL { get; set; }

		/// <summary>
		/// Through ICommonInfo a news item always reports CommonInfoType.News, whatever its own
		/// NewsInfoType says.
		/// </summary>
		CommonInfoType ICommonInfo.InfoType
		{
			get { return CommonInfoType.News; }
		}

		internal static NewsInfo Read(XmlElement element)
		{
			NewsInfo info = new NewsInfo();
			// A missing Date attribute reads as an empty string, which DateTime.Parse rejects, so
			// Date is required; the other attributes fall back to empty strings, Guid.Empty, null
			// or NewsInfoType.Common.
			info.Date = DateTime.Parse(element.GetAttribute("Date"), CultureInfo.InvariantCulture);
			info.InfoType = element.HasAttribute("Type") ? (NewsInfoType)Enum.Parse(typeof(NewsInfoType), element.GetAttribute("Type")) : NewsInfoType.Common;
			info.News = element.InnerText;
			info.Guid = element.HasAttribute("Guid") ? new Guid(element.GetAttribute("Guid")) : Guid.Empty;
			info.Identifier = element.GetAttribute("Identifier");
			info.Version = element.HasAttribute("Version") ? new VersionInfo(element.GetAttribute("Version")) : null;
			info.Name = element.GetAttribute("Name");
			info.Description = element.GetAttribute("Description");
			info.ToolTipURL = element.GetAttribute("ToolTipURL");
			info.MoreInfoURL = element.GetAttribute("MoreInfoURL");
			return info;
		}
	}

	/// <summary>
	/// The news read from the news info file: &lt;NewsInfo&gt;&lt;News Date="2008-05-01" Type="AddOn"
	/// Guid=".." Identifier=".." Version=".." Name=".."&gt;html&lt;/News&gt;...
	/// </summary>
	public class NewsInfoFile
	{
		private readonly List<NewsInfo> news = new List<NewsInfo>();

		public NewsInfoFile()
		{
		}

		public NewsInfoFile(string path)
		{
			Path = path;
			Read();
		}

		public string Path { get; set; }

		public List<NewsInfo> News
		{
			get { return news; }
		}

		public void Read()
		{
			// Clearing first lets Read be called again without doubling the list.
			news.Clear();
			XmlDocument document = new XmlDocument();
			document.Load(Path);
			foreach (XmlElement element in document.DocumentElement.SelectNodes("News"))
			{
				news.Add(NewsInfo.Read(element));
			}
		}
	}
}
