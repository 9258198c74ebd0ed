/*
 * Keeps the download and install state of each component and the shown state of each news item,
 * and stores both in one XML file. StatusInfoFile's constructor parses the file at the given path
 * into two collections, callers look entries up by status ID or by news date through the
 * collection indexers, and Write puts both collections back under the same Path. Numbers and dates
 * are written with the invariant culture and round-trip formats, so a value read back equals the
 * one written.
 */
namespace Brivelin.PrilaZo.Update
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Xml;

	/// <summary>
	/// How far a component got on its way from download to installation.
	/// </summary>
	public class StatusInfo : ICopyable<StatusInfo>
	{
		public string UniqueStatusID { get; set; }
		public UpdateStatusType UpdateStatus { get; set; }
		public string LocalFile { get; set; }

		/// <summary>
		/// The part of the download done, 0 to 1.
		/// </summary>
		public double DownloadProgress { get; set; }

		/// <summary>
		/// A download has been started and not finished.
		/// </summary>
		public bool UpdateStatusAvailable
		{
			get { return UpdateStatus == UpdateStatusType.DownloadInitialized || UpdateStatus == UpdateStatusType.DownloadInProgress; }
		}

		/// <summary>
		/// The download is complete and may be installed.
		/// </summary>
		public bool DownloadInstallable
		{
			get
			{
				return UpdateStatus == UpdateStatusType.DownloadCompleted || UpdateStatus == UpdateStatusType.DownloadValidated ||
					UpdateStatus == UpdateStatusType.InstallationConfirmed;
			}
		}

		public void CopyValuesTo(StatusInfo destination)
		{
			destination.CopyValuesFrom(this);
		}

		/// <summary>
		/// Copies the four properties one to one; source must not be null.
		/// </summary>
		public void CopyValuesFrom(StatusInfo source)
		{
			UniqueStatusID = source.UniqueStatusID;
			UpdateStatus = source.UpdateStatus;
			LocalFile = source.LocalFile;
			DownloadProgress = source.DownloadProgress;
		}
	}

	/// <summary>
	/// Whether and when a news item was shown.
	/// </summary>
	public class NewsStatus
	{
		public NewsStatus(DateTime date)
		{
			Date = date;
		}

		public DateTime Date { get; private set; }
		public bool DontShowAgain { get; set; }
		public DateTime LastShown { get; set; }
	}

	public class StatusInfoCollection : List<StatusInfo>
	{
		public StatusInfo this[string uniqueStatusID]
		{
			// Returns the first entry whose ID matches ignoring case, or null, so an entry with a
			// duplicate ID after the first is never found.
			get { return Find(s => string.Equals(s.UniqueStatusID, uniqueStatusID, StringComparison.OrdinalIgnoreCase)); }
		}
	}

	public class NewsStatusCollection : List<NewsStatus>
	{
		public NewsStatus this[DateTime date]
		{
			// DateTime equality compares ticks only, so an entry is found by the same instant
			// whatever its Kind; no match gives null.
			get { return Find(s => s.Date == date); }
		}
	}

	/// <summary>
	/// The stored status of the components and news: &lt;Status&gt;&lt;Update Id=".." Status="40"
	/// LocalFile=".." Progress="1"/&gt;&lt;News Date=".." DontShowAgain="true" LastShown=".."/&gt;...
	/// </summary>
	public class StatusInfoFile
	{
		private readonly StatusInfoCollection infos = new StatusInfoCollection();
		private readonly NewsStatusCollection newsStats = new NewsStatusCollection();

		public StatusInfoFile()
		{
		}

		public StatusInfoFile(string path)
		{
			Path = path;
			XmlDocument document = new XmlDocument();
			document.Load(path);
			CultureInfo ci = CultureInfo.InvariantCulture;
			foreach (XmlElement element in document.DocumentElement.SelectNodes("Update"))
			{
				StatusInfo info = new StatusInfo();
				info.UniqueStatusID = element.GetAttribute("Id");
				// The number is cast to UpdateStatusType unchecked, so any integer is kept; a
				// missing Status or Progress attribute makes the parse throw, and nothing in the
				// constructor catches it.
				info.UpdateStatus = (UpdateStatusType)int.Parse(element.GetAttribute("Status"), ci);
				info.LocalFile = element.GetAttribute("LocalFile");
				info.DownloadProgress = double.Parse(element.GetAttribute("Progress"), ci);
				infos.Add(info);
			}
			foreach (XmlElement element in document.DocumentElement.SelectNodes("News"))
			{
				NewsStatus status = new NewsStatus(DateTime.Parse(element.GetAttribute("Date"), ci, DateTimeStyles.RoundtripKind));
				// Only the exact text "true" counts as set, matching what Write emits; "True" or a
				// missing attribute reads as false.
				status.DontShowAgain = element.GetAttribute("DontShowAgain") == "true";
				status.LastShown = DateTime.Parse(element.GetAttribute("LastShown"), ci, DateTimeStyles.RoundtripKind);
				newsStats.Add(status);
			}
		}

		public string Path { get; set; }

		public StatusInfoCollection Infos
		{
			get { return infos; }
		}

		public NewsStatusCollection NewsStats
		{
			get { return newsStats; }
		}

		/// <summary>
		/// Writes the status to Path; false when the file cannot be written.
		/// </summary>
		public bool Write()
		{
			try
			{
				CultureInfo ci = CultureInfo.InvariantCulture;
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
				using (XmlWriter writer = XmlWriter.Create(Path, settings))
				{
					writer.WriteStartElement("Status");
					foreach (StatusInfo info in infos)
					{
						writer.WriteStartElement("Update");
						writer.WriteAttributeString("Id", info.UniqueStatusID);
						writer.WriteAttributeString("Status", ((int)info.UpdateStatus).ToString(ci));
						// A null LocalFile is written as empty, so it comes back from the file as
						// an empty string rather than null.
						writer.WriteAttributeString("LocalFile", info.LocalFile ?? string.Empty);
						// The R format writes enough digits for double.Parse to get the same value
						// back, so 0.1 stays 0.1.
						writer.WriteAttributeString("Progress", info.DownloadProgress.ToString("R", ci));
						writer.WriteEndElement();
					}
					foreach (NewsStatus status in newsStats)
					{
						writer.WriteStartElement("News");
						// The o format keeps the Kind (UTC or local offset), which the constructor
						// restores with DateTimeStyles.RoundtripKind.
						writer.WriteAttributeString("Date", status.Date.ToString("o", ci));
						writer.WriteAttributeString("DontShowAgain", status.DontShowAgain ? "true" : "false");
						writer.WriteAttributeString("LastShown", status.LastShown.ToString("o", ci));
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}
				return true;
			}
			catch (Exception exception)
			{
				// Any failure, including a null Path left by the parameterless constructor, is
				// logged and reported as false instead of thrown.
				Logging.Log(this, exception);
				return false;
			}
		}
	}
}
