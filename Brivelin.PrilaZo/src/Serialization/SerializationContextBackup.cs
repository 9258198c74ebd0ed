using System.Drawing.Design;
using Brivelin.PrilaZo.IO;

namespace Brivelin.PrilaZo.Serialization
{
	/// <summary>
	/// Backup-Container des Formatters- und Formatterkontext-Zustands.
	/// </summary>
	public class SerializationContextBackup
	{
		#region Variablen
		/// <summary>
		/// Plain storage for the context state, with no checks; Restore copies these values back
		/// unchanged.
		/// </summary>
		private int fileVersionHigh;
		private int fileVersionLow;
		private ILoader currentLoader;
		private IWriter currentWriter;
		private object tag;
		#endregion

		#region Properties

		/// <summary>
		/// Serialisierungsdaten (Dateiformat).
		/// </summary>
		public int FileVersionHigh
		{
			get
			{
				return fileVersionHigh;;
			}
			set
			{
				fileVersionHigh = value;
			}
		}

		/// <summary>
		/// Serialisierungsdaten (Datenformat).
		/// </summary>
		public int FileVersionLow
		{
			get
			{
				return fileVersionLow;
			}
			set
			{
				fileVersionLow = value;
			}
		}

		/// <summary>
		/// Die derzeit genutzte Loader-Implementierung.
		/// </summary>
		public ILoader CurrentLoader
		{
			get
			{
				return currentLoader;
			}
			set
			{
				currentLoader = value;
			}
		}

		/// <summary>
		/// Die derzeit genutzte Writer-Implementierung.
		/// </summary>
		public IWriter CurrentWriter
		{
			get
			{
				return currentWriter;
			}
			set
			{
				currentWriter = value;
			}
		}

		/// <summary>
		/// Ermöglicht zusätzliche Serialisierungsdaten.
		/// </summary>
		public object Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}
		#endregion

		#region Funktionen

		/// <summary>
		/// Stellt den Serialisierungszustand des Formatters wieder her.
		/// </summary>
		public void Restore()
		{
			SerializationContext context = Util.DefaultFormatter.Context.Context as SerializationContext;
			// If the default formatter's context isn't a SerializationContext, nothing is restored
			// and no error is raised.
			if (context == null) return;
			// All five values are written back, including nulls, so unset loader, writer or tag
			// fields clear those on the context.
			context.FileVersionHigh = fileVersionHigh;
			context.FileVersionLow = fileVersionLow;
			context.CurrentLoader = currentLoader;
			context.CurrentWriter = currentWriter;
			context.Tag = tag;
		}
		#endregion
	}
}
