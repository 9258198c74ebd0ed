using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// Properties of a window built from a construction file (.afm): the file, and the
	/// construction read from it by the loader registered for opening constructions.
	/// </summary>
	[Serializable]
	public class WindowConstructionProperties : OpeningConstructionProperties
	{
		private string constructionFile = string.Empty;

		public WindowConstructionProperties()
			: base(typeof(BaseWindowConstruction), (int)ConstructionType.Normal, false, 1.01, 1.26, 0.885)
		{
		}

		public WindowConstructionProperties(WindowConstructionProperties source)
			: base(source)
		{
			constructionFile = source.constructionFile;
		}

		protected WindowConstructionProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			constructionFile = info.GetString("ConstructionFile");
		}

		/// <summary>
		/// The construction file the window is built from.
		/// </summary>
		public string ConstructionFile
		{
			get { return constructionFile; }
			set { constructionFile = value ?? string.Empty; }
		}

		/// <summary>
		/// Reads <see cref="ConstructionFile"/> with the opening construction loader registered for
		/// its extension into <see cref="OpeningConstructionProperties.Construction"/>.
		/// </summary>
		/// <param name="adoptSize">True to take the window's width, height and (where the file
		/// sets one) sill height from the file.</param>
		/// <returns>False when no loader reads the file.</returns>
		public bool LoadConstructionFile(bool adoptSize)
		{
			if (string.IsNullOrEmpty(constructionFile) || AECManager.CustomOpeningConstructionFileTypeID < 0)
				return false;
			IConstructionLoader loader = IOManager.IORegistry[AECManager.CustomOpeningConstructionFileTypeID].FindLoaderByExtension(constructionFile) as IConstructionLoader;
			if (loader == null)
				return false;
			Construction loaded = loader.Load(constructionFile);
			if (loaded == null)
				return false;
			Construction.CopyValuesFrom(loaded);
			if (adoptSize)
			{
				Width = loaded.Width;
				Height = loaded.Height;
				if (loaded.UseParapetHeight)
					ParapetHeight = loaded.ParapetHeight;
			}
			else
			{
				Construction.Width = Width;
				Construction.Height = Height;
			}
			return true;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			WindowConstructionProperties props = destination as WindowConstructionProperties;
			if (props != null)
				props.constructionFile = constructionFile;
		}

		public override object Clone()
		{
			return new WindowConstructionProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("ConstructionFile", constructionFile);
		}
	}
}
