/*
 * Holds the output settings for rendering one 3D view point to an image: pixel size, aspect flag,
 * file name and format, background colours, compression and the raytrace flag. The default
 * constructor starts from field initializers and then overwrites them with ReadDefaults from the
 * global config category for BViewPoint settings, while WriteDefaults stores the current values
 * back into that category. The values travel three ways: between instances through CopyValuesTo
 * and the copy constructor, into a dialog page through AddDialogPages, and across serialization
 * through GetObjectData and the protected constructor, which must use the same key names.
 */
namespace Brivelin.CyCore.Settings
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Windows.Forms;
	using System.Runtime.Serialization;
	using System.Security.Permissions;

	using Brivelin.PrilaZo;
	using Brivelin.PrilaZo.Configuration;
	using Brivelin.PrilaZo.Threading;
    using Brivelin.CyVisu;
    using Brivelin.CyVisu.Public;
    using Brivelin.CyCore;
	using Brivelin.CyCore.Graphics3D;
	using Brivelin.CyGUI.Base;
	using Application = Brivelin.CyCore.Application;
	using ResourceHelper = Brivelin.CyCore.ResourceHelper;

	/// <summary>
	/// Settings for saving a rendered image of a 3D view point.
	/// </summary>
	[Serializable]
	public class RenderSettings : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider, ISerializable, ICyDialogPageCustomizer
	{
		/// <summary> Default image height </summary>
		private int height = 300;
		/// <summary> Default image width </summary>
		private int width = 400;
		/// <summary> Should aspect ratio be presevred?</summary>
		private bool preserveAspect = true;
		/// <summary> Should width and height be user-defined </summary>
		private bool sizeUserDefined = false;
		/// <summary> The file name to be saved to </summary>
		private string imageFileName = string.Empty;
		/// <summary> Text of the dialog page </summary>
		private string text = string.Empty;
		/// <summary> Create a new 3D view or not</summary>
		private bool create = false;
		/// <summary> List of available file formats </summary>
		private ArrayList fileFormats = new ArrayList();
		/// <summary> Current file format </summary>
		private ImageFormat currentFormat = ImageFormat.Png;

		/// <summary>
		/// The colours are not read from config defaults; they get values only through the setters,
		/// CopyValuesTo or deserialization.
		/// </summary>
		private Color4 colorBackground;
		private Color4 colorBottom;
		private Color4 colorHigh;
		private Color4 colorLow;
		private Color4 colorTop;

		/// <summary>
		/// Like the colours, the background mode is never set from config defaults.
		/// </summary>
		private BackgroundMode backMode;

		/// <summary>
		/// The initializer of 75 matches the fallback ReadDefaults uses when the Compression option
		/// exists but has no value.
		/// </summary>
		private int compression = 75;

		/// <summary>
		/// This flag is copied by CopyValuesTo but is neither serialized nor kept in config
		/// defaults, so it only survives in-memory copies.
		/// </summary>
		private bool disableAntialiasGroup;
		/// <summary> Has the file already been checked for overwriting</summary>
		private bool fileChecked = false;
        /// <summary> Use raytracing to render image</summary>
        private bool raytraceView = false;

		/// <summary>
		/// The base constructor gets the same BViewPoint type and index 0 that are used below to
		/// build the config category name. Fields first take their initializer values (400 x 300,
		/// Png, compression 75), and ReadDefaults then overwrites whichever options the category
		/// holds.
		/// </summary>
		public RenderSettings():base(typeof(BViewPoint), 0)
		{
			// File format list
			fileFormats.Add(ImageFormat.Bmp);
			fileFormats.Add(ImageFormat.Gif);
			fileFormats.Add(ImageFormat.Jpeg);
			fileFormats.Add(ImageFormat.Png);
			fileFormats.Add(ImageFormat.Tiff);
			fileFormats.Add(ImageFormat.Wmf);
			
			// Only this constructor fills the format list; the copy and deserialization
			// constructors do not add these entries.
			preferedPageDialog = PageDialogType.Property;

			CyDialogDefaultsEventArgs eventArgs = new CyDialogDefaultsEventArgs();

			// If the lookup yields a null category, ReadDefaults returns false and changes
			// nothing, so the initializer values stay.
			eventArgs.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.ObjectProperty, typeof(BViewPoint), 0, typeof(RenderSettings))];

			ReadDefaults(eventArgs);					
		}

		public RenderSettings(RenderSettings source):base(source)
		{
			this.CopyValuesFrom(source);
		}

		/// <summary>
		/// The key names here must match those written in GetObjectData. currentFormat,
		/// fileChecked, disableAntialiasGroup and text are not stored, so after deserialization
		/// they keep their initializer values, such as Png for the format.
		/// </summary>
		protected RenderSettings(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			//
			// Basic properties
			//
			height = (int) info.GetValue("ImageHeight", typeof(int));
			width = (int) info.GetValue("ImageWidth", typeof(int));
			try
			{
				// Streams without this key leave preserveAspect at true. Unlike the keys read
				// without a try, a missing key here does not abort deserialization.
				preserveAspect = (bool) info.GetValue("PreserveAspectRatio", typeof(bool));
			}
			catch // For backwards compatibility
			{
			}
			sizeUserDefined = (bool) info.GetValue("SizeUserDefined", typeof(bool));
			imageFileName = (string) info.GetValue("FileName", typeof(string));
			create = (bool) info.GetValue("Create", typeof(bool));
			
			//
			// OpenGL options
			//
			colorBackground = (Color4) info.GetValue("BackColor", typeof(Color4));
			colorBottom = (Color4) info.GetValue("BottomColor", typeof(Color4));
			colorHigh = (Color4) info.GetValue("HighColor", typeof(Color4));
			colorLow = (Color4) info.GetValue("LowColor", typeof(Color4));
			colorTop = (Color4) info.GetValue("TopColor", typeof(Color4));

			compression = (int) info.GetValue("Compression", typeof(int));

			backMode = (BackgroundMode) info.GetValue("BackMode", typeof(BackgroundMode));

			try
			{
                // A stream without this key keeps raytraceView at its initializer value of false.
                raytraceView = (bool)info.GetValue("RaytraceView", typeof(bool));
			}
			catch // For backwards compatibility
			{
			}
		}

		//
		// Overrides
		//
		public override void CopyValuesTo(CyDialogData destination)
		{
			// A destination that is not a RenderSettings is ignored. Every setting except the page
			// text and the format list is copied. Setting FileName on the destination also fires
			// its dialog update.
			RenderSettings renderProp = destination as RenderSettings;
			if (renderProp != null)
			{
				renderProp.ImageHeight = height;
				renderProp.ImageWidth = width;
				renderProp.PreserveAspectRatio = preserveAspect;
				renderProp.SizeUserDefined = sizeUserDefined;
				renderProp.FileName = imageFileName;
				renderProp.CurrentFileFormat = this.currentFormat;
				renderProp.Create = this.Create;
				renderProp.FileChecked = this.fileChecked;

				renderProp.colorBackground = this.BackColor;
				renderProp.colorBottom = this.BottomColor;
				renderProp.HighColor = this.HighColor;
				renderProp.LowColor = this.LowColor;
				renderProp.TopColor = this.TopColor;
				renderProp.backMode = this.backMode;

				renderProp.compression = this.compression;

				renderProp.disableAntialiasGroup = disableAntialiasGroup;
                renderProp.raytraceView = raytraceView;
			}
		}

		//
		// ICyDialogPageProvider members
		//
		public int PageCount
		{
			get 
			{
				// One page, matching the single page that AddDialogPages adds.
				return 1;
			}
		}

		/// <summary>
		/// The page is bound to this instance through SetDataReference. A title set through
		/// CustomizeText replaces the page text only when it is non-empty. The page goes under the
		/// parent node when one is given, otherwise at the container's top level. The method
		/// returns false only for null args.
		/// </summary>
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null)
				return false;

			RenderSettingsPage page = new RenderSettingsPage();
			page.SetDataReference(this);
			page.ListImage = ResourceHelper.LoadBitmap("imgSaveViewPoint32");
			if (text != string.Empty)
			{
				page.Text = text;
			}
			
			if (args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(page);
			else
				args.PageContainer.PageNodes.Add(page);
				
			return true;
		}
		
		//
		// ICyDialogDefaultsProvider members
		//
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			// The result stays true only if the category exists and every option looked up is
			// present. A missing option sets it to false, but reading goes on and the matching
			// field keeps its value.
			bool success = true;
					
			CyConfigCategory category = eventArgs.ConfigCategory;
				
			if (category != null)
			{
				//
				// Read default valus from global config file
				//				

				// Image size user defined?
				CyConfigOption option = category.Options["SizeUserDefined"];
				if (option == null)
				{
					success = false;
				}
				else
				{
					this.sizeUserDefined = option.Value != null ? (bool) option.Value : false;
				}

				// Height, aspect and width are read only when the size is user defined. Otherwise
				// they keep their current values, for example 400 x 300 from the initializers.
				if (this.sizeUserDefined)
				{
					option = category.Options["ImageHeight"];

					if (option == null)
					{
						success = false;
					}
					else
					{
						if (option.Value != null)
							this.height = (int) option.Value;
						else    // No settings, read default height from current active UIPage
						{
                            // When the active view is not a Form, a fixed height of 300 is used,
                            // the same as the field initializer.
                            System.Windows.Forms.Form frm = Application.ActiveViewMap.View as System.Windows.Forms.Form;
							if (frm != null)
							{
								this.height = frm.Height;
							}
							else
							{
								this.height = 300;
							}
						}
					}

                    option = category.Options["PreserveAspectRatio"];

                    if (option == null)
                    {
                        success = false;
                    }
                    else
                    {
                        this.preserveAspect = option.Value != null ? (bool)option.Value : true;
                    }

					option = category.Options["ImageWidth"];
					if (option == null)
					{
						success = false;
					}
					else
					{
						if (option.Value != null)
							this.width = (int) option.Value;
						else    // No settings, read default width from current active UIPage
						{
							System.Windows.Forms.Form frm = Application.ActiveViewMap.View as System.Windows.Forms.Form;

							if (frm != null)
							{
								this.width = frm.Width;
							}
							else
							{
								this.width = 400;
							}
						}
					}
				}
				
				// Create new 3D viewpoint?
				option = category.Options["Create"];
				if (option == null)
				{
					success = false;
				}
				else
				{
					// A present option with a null value turns Create on.
					this.create = option.Value != null ? (bool) option.Value : true;
				}


				option = category.Options["Compression"];

				if (option == null)
				{
					success = false;
				}
				else
				{
					compression = option.Value != null ? (int) option.Value : 75;
				}

                option = category.Options["RaytraceView"];

                if (option == null)
                {
                    success = false;
                }
                else
                {
                    // A present option with a null value turns raytracing on, although the field
                    // initializer is false.
                    raytraceView = option.Value != null ? (bool)option.Value : true;
                }

			}
			else
			{
				success = false;
			}
					
			return success;
		}
		
		
		/// <summary>
		/// A value is written only when the option is found and already holds a non-null value, so
		/// an option whose value is null stays null. File name, format and colours are not written.
		/// </summary>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			bool success = true;
			CyConfigCategory category = eventArgs.ConfigCategory;
				
			if (category != null)
			{
				//
				// Write default valus to global config file
				//				
				CyConfigOption option = category.Options["ImageHeight", true];
				if (option != null && option.Value != null)
				{
					option.Value = height;
				}
				
				option = category.Options["ImageWidth", true];	
				if (option != null && option.Value != null)
				{
					option.Value = width;
				}

                option = category.Options["PreserveAspectRatio", true];
                if (option != null && option.Value != null)
                {
                    option.Value = preserveAspect;
                }

				option = category.Options["SizeUserDefined", true];
				if (option != null && option.Value != null)
				{
					option.Value = sizeUserDefined;
				}

				option = category.Options["Create", true];
				if (option != null && option.Value != null)
				{
					option.Value = create;
				}

				option = category.Options["Compression", true];
				if (option != null && option.Value != null)
				{
					option.Value = compression;
				}

                option = category.Options["RaytraceView", true];
                if (option != null && option.Value != null)
                {
                    option.Value = raytraceView;
                }
				
				// Nothing above sets success to false, so the result here is simply the outcome of
				// PersistChanges.
				success = success ? category.Configuration.PersistChanges() : false;
			}
			else
			{
				success = false;
			}
			return success;
		}

		#region ICyDialogPageCustomizer Members

		/// <summary>
		/// pageIndex is ignored because there is only one page. The stored text becomes the page
		/// title the next time AddDialogPages runs.
		/// </summary>
		public void CustomizeText(int pageIndex, string text)
		{
			this.text = text;
		}

		public void CustomizeImage(int pageIndex, Image listImage, Image treeImage)
		{

		}

		#endregion

		public bool Create
		{
			get {return create;}
			set {create = value;}
		}

		public bool SizeUserDefined
		{
			get {return sizeUserDefined;}
			set {sizeUserDefined = value;}
		}

        public bool PreserveAspectRatio
        {
            get { return preserveAspect; }
            set { preserveAspect = value; }
        }

		public int ImageHeight
		{
			get {return height;}
			set {height = value;}
		}

		public int ImageWidth
		{
			get {return width;}
			set {width = value;}
		}

		/// <summary>
		/// Unlike the other setters, this one also fires a dialog update, so a changed file name is
		/// shown on the page.
		/// </summary>
		public string FileName
		{
			get {return imageFileName;}
			set
			{
				imageFileName = value;
				this.FireUpdateDialog(null);				
			}
		}
		
		public ArrayList FileFormats
		{
			get {return fileFormats;}
			set {fileFormats = value;}
		}
		
		/// <summary>
		/// When saving, a format of MemoryBmp skips the check for an existing file.
		/// </summary>
		public ImageFormat CurrentFileFormat
		{
			get {return currentFormat;}
			set {currentFormat = value;}
		}

		/// <summary>
		/// When this is true, the caller saving images skips the existence check and the overwrite
		/// question for this file name.
		/// </summary>
		public bool FileChecked
		{
			get {return fileChecked;}
			set {fileChecked = value;}
		}
	
		public Color4 BackColor
		{
			get {return colorBackground;}
			set {colorBackground = value;}
		}

		public Color4 BottomColor
		{
			get {return colorBottom;}
			set {colorBottom = value;}
		}

		public Color4 HighColor
		{
			get {return colorHigh;}
			set {colorHigh = value;}
		}

		public Color4 LowColor
		{
			get {return colorLow;}
			set {colorLow = value;}
		}

		public Color4 TopColor
		{
			get {return colorTop;}
			set {colorTop = value;}
		}

		public int Compression
		{
			get {return compression;}
			set {compression = value;}
		}

		public BackgroundMode BackMode
		{
			get {return backMode;}
			set { backMode = value;}
		}

		public bool DisableAntialiasGroup
		{
			get {return disableAntialiasGroup;}
			set {disableAntialiasGroup = value;}
		}

        /// <summary>
        /// When true, the view is rendered in a background render thread with a progress dialog.
        /// When false, it is rendered at once with the active 3D view's renderer.
        /// </summary>
        public bool RaytraceView
        {
            get { return raytraceView; }
            set { raytraceView = value; }
        }
		//
		// ISerializable members
		//
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// This writes the same key names the deserialization constructor reads. The order does
			// not matter to SerializationInfo.
			base.GetObjectData (info, context);
			//
			// Basic properties
			//
			info.AddValue("ImageHeight", height);
			info.AddValue("ImageWidth", width);
			info.AddValue("SizeUserDefined", sizeUserDefined);
			info.AddValue("FileName", imageFileName);
			info.AddValue("Create", create);

			//
			// OpenGL options
			//
			info.AddValue("BackColor", colorBackground);
			info.AddValue("BottomColor", colorBottom);
			info.AddValue("HighColor", colorHigh);
			info.AddValue("LowColor", colorLow);
			info.AddValue("TopColor", colorTop);
			info.AddValue("BackMode", backMode);

			info.AddValue("Compression", compression);
            info.AddValue("PreserveAspectRatio", preserveAspect);

            info.AddValue("RaytraceView", raytraceView);
		}

		//
		// Methods
		// 
		public override object Clone()
		{
			// The copy goes through the copy constructor, so it does not get the format list that
			// the default constructor builds.
			return new RenderSettings(this);
		}

		/// <summary>
		/// This also sets the current format as a side effect. Unknown extensions fall back to
		/// Bmp. A null extension
		/// throws.
		/// </summary>
		public ImageFormat GetFileFormat(string extension)
		{
			// The lower-casing makes the match case-insensitive. For example, ".JPG" becomes
			// ".jpg" and selects Jpeg, and both ".tif" and ".tiff" select Tiff.
			switch(extension.ToLower())
			{
				case ".bmp":
					currentFormat = ImageFormat.Bmp;
					break;
				case ".jpg":
					currentFormat = ImageFormat.Jpeg;
					break;
				case ".jpeg":
					currentFormat = ImageFormat.Jpeg;
					break;
				case ".gif":
					currentFormat = ImageFormat.Gif;
					break;
				case ".wmf":
					currentFormat = ImageFormat.Wmf;
					break;
				case ".png":
					currentFormat = ImageFormat.Png;
					break;
				case ".tif":
				case ".tiff":
					currentFormat = ImageFormat.Tiff;
					break;
				default:
					currentFormat = ImageFormat.Bmp;
					break;
			}

			return currentFormat;
		}

		/// <summary>
		/// This public wrapper makes the same update call that the FileName setter makes.
		/// </summary>
		public void StartFireUpdateDialog()
		{
			FireUpdateDialog(null);
		}
	}
}
