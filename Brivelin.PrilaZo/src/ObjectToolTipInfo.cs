/*
 * Holds a tooltip's title, text and optional image, together with an untyped tag. It serializes
 * itself through ISerializable: GetObjectData writes a format number and three fields, and the
 * protected constructor reads them back. The object owns its image, disposing it when the image is
 * replaced or when the object is disposed.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;

namespace Brivelin.PrilaZo
{
	[Serializable]
	public class ObjectToolTipInfo : ISerializable, IDisposable
	{
		/// <summary>
		/// Written on every save. The deserializing constructor reads it back without checking it.
		/// </summary>
		private const int InfoVersion = 0;

		private int infoVersion;
		private string toolTipTitle;
		private string toolTipText;
		private Image toolTipImage;
		private object tag;
		private bool disposed;

		public ObjectToolTipInfo()
		{
			infoVersion = InfoVersion;
			toolTipTitle = string.Empty;
			toolTipText = string.Empty;
			toolTipImage = null;
			tag = null;
		}

		#region ISerializable Members

		/// <summary>
		/// Only the version, title, text and image are restored. Tag is not serialized, so it comes
		/// back null.
		/// </summary>
		protected ObjectToolTipInfo(SerializationInfo info, StreamingContext context)
		{
			infoVersion = info.GetInt32("infoVersion");
			toolTipTitle = info.GetString("toolTipTitle");
			toolTipText = info.GetString("toolTipText");

			toolTipImage = (Image)info.GetValue("toolTipImage", typeof(Image));
		}

		public string ToolTipTitle
		{
			get { return toolTipTitle; }
			set { toolTipTitle = value; }
		}

		public string ToolTipText
		{
			get { return toolTipText; }
			set { toolTipText = value; }
		}

		public Image ToolTipImage
		{
			get { return toolTipImage; }
			// Assigning a different image disposes the old one, so callers must not keep using a
			// replaced image. Reassigning the same instance leaves it intact.
			set
			{
				if (toolTipImage != null && toolTipImage != value)
				{
					toolTipImage.Dispose();
				}
				toolTipImage = value;
			}
		}

		#endregion

		/// <summary>
		/// True only when the title and text are both null or empty and there is no image.
		/// </summary>
		public bool IsEmpty
		{
			get { return string.IsNullOrEmpty(toolTipTitle) && string.IsNullOrEmpty(toolTipText) && toolTipImage == null; }
		}

		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// With disposing false the image is left alone but the object is still marked disposed. A
		/// second call does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					if (this.toolTipImage != null)
					{
						this.toolTipImage.Dispose();
						this.toolTipImage = null;
					}
				}
			}
			this.disposed = true;
		}

		#region IDisposable Members

		public void Dispose()
		{
			this.Dispose(true);
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// infoVersion is reset to the constant before writing, so a deserialized older number is
		/// never written back.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			infoVersion = InfoVersion;
			info.AddValue("infoVersion", infoVersion);
			info.AddValue("toolTipTitle", toolTipTitle);
			info.AddValue("toolTipText", toolTipText);
			info.AddValue("toolTipImage", toolTipImage);
		}

		#endregion
	}
}
