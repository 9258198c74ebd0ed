using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>
	/// The user's default materials per element type, subtype and material slot, kept in a file
	/// of the application data folder.
	/// </summary>
	public class AECMaterialContainer
	{
		private const string FileName = "UserMaterials.dat";

		private readonly string filePath;
		private List<AECMaterialContainerElement> elements = new List<AECMaterialContainerElement>();

		/// <summary>
		/// The user materials of the file in the application data folder.
		/// </summary>
		public AECMaterialContainer()
			: this(GlobalConfig.AppDataPath == null ? null : Path.Combine(GlobalConfig.AppDataPath, FileName))
		{
		}

		/// <summary>
		/// The user materials of the file; none is read or written when the path is null.
		/// </summary>
		public AECMaterialContainer(string filePath)
		{
			this.filePath = filePath;
			if (filePath != null && File.Exists(filePath))
			{
				using (FileStream stream = File.OpenRead(filePath))
					elements = (List<AECMaterialContainerElement>)new BinaryFormatter().Deserialize(stream);
			}
		}

		/// <summary>
		/// A copy of the material chosen for the slot, or null when the user chose none.
		/// </summary>
		public AECMaterial this[string typeDescription, int subType, int index]
		{
			get
			{
				AECMaterialContainerElement element = Find(typeDescription, subType, index);
				return element == null ? null : new AECMaterial(element.Material);
			}
		}

		/// <summary>
		/// Keeps the element's material for its slot, in place of an earlier one.
		/// </summary>
		public void Add(AECMaterialContainerElement element)
		{
			if (element == null)
				throw new BaseArgumentNullException("element");
			AECMaterialContainerElement old = Find(element.TypeDescription, element.SubType, element.Index);
			if (old != null)
				elements.Remove(old);
			elements.Add(element);
		}

		/// <summary>
		/// Writes the user materials to their file.
		/// </summary>
		public void Write()
		{
			if (filePath == null)
				return;
			using (FileStream stream = File.Create(filePath))
				new BinaryFormatter().Serialize(stream, elements);
		}

		private AECMaterialContainerElement Find(string typeDescription, int subType, int index)
		{
			foreach (AECMaterialContainerElement element in elements)
			{
				if (element.TypeDescription == typeDescription && element.SubType == subType && element.Index == index)
					return element;
			}
			return null;
		}
	}
}
