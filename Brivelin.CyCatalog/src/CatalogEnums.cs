using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml.Xsl;

using Brivelin.CyCatalog.Addresses;
using Brivelin.CyCatalog.ProducerCatalog;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCatalog
{
	#region Enums
	/// <summary>
	/// Specifies a category in the catalog bar of Catalog.
	/// </summary>
	public enum ActiveCategory
	{
		/// <summary>Specifies the Catalog category.</summary>
		Catalog = 0,
		/// <summary>Specifies the Database category.</summary>
		DataBase,
		/// <summary>Specifies the Addresses category.</summary>
		Addresses
	}

	/// <summary>
	/// Specifies flags which suppress the appearance of the material and textures dialog.
	/// </summary>
	[Flags]
		public enum SuppressedDialogFlags
	{
		/// <summary>Do not suppress the dialog.</summary>
		None = 0,
		/// <summary>Suppress the object dialog.</summary>
		Object	= 1 << 0,
		/// <summary>Suppress the material dialog.</summary>
		Material	= 1 << 1,
		/// <summary>Suppress the textures dialog.</summary>
		Textures	= 1 << 2,
	}

	/// <summary>
	/// Specifies flags which apply to the Catalog Toolbar.
	/// </summary>
	[Flags]
		public enum CatalogToolbarFlags
	{
		/// <summary>Specifies nothing.</summary>
		None = 0,
		/// <summary>Do not allow adding to the Arts & Ends Catalog.</summary>
		NoAEC = 1 << 0,
		/// <summary>Do not allow adding to the Objects catalog.</summary>
		NoObjects = 1 << 1,
		/// <summary>Do not allow adding to the Textures catalog.</summary>
		NoTextures = 1 << 2,
		/// <summary>Don
		/// t allow adding to the Materials catalog.</summary>
		NoMaterials = 1 << 4,
		/// <summary>Don
		/// t allow adding to the Graphics2D catalog.</summary>
		NoGraphics2D = 1 << 5,
		/// <summary>Don
		/// t allow adding to the Producer catalog.</summary>
		NoProducer = 1 << 6,
		/// <summary>Don
		/// t allow adding to the Architects catalog.</summary>
		NoArchitects = 1 << 7
	}
	#endregion

	#region Event Handlers

	/// <summary>
	/// Delegate for catalog events that concern a file.
	/// </summary>
	public delegate void FileEventHandler(object sender, CatalogFileEventArgs e);

	/// <summary>
	/// Delegate for changes to catalog visibility.
	/// </summary>
	public delegate void CatalogVisibilityEventHandler(object sender, CatalogVisibilityEventArgs e);

	#endregion

	#region Internal Enums
	/// <summary>
	/// Image indices for producer catalog nodes. The values must match the order of the images in
	/// the image list that uses them.
	/// </summary>
	internal enum ProducerCatImageIndex
	{
		Category = 0,
		Company,
		Internet,
		Information,
		Product,
		Category24 = Category, Company24 = Company, Inet24 = Internet, Info24 = Information, Product24 = Product
	}
	#endregion

}
