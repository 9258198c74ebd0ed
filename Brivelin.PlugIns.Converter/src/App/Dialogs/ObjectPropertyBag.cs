/*
 * Exposes the preview's current 3D object as a property-grid bag. The constructor reads the
 * object's world extents, placement and info chunk into fields and a BatchSettings, then registers
 * the bag's PropertyDefinitions. The grid reads values through OnGetValue and writes through
 * OnSetValue, which routes size and percent edits into setters that rescale the object in the
 * preview and keep the other axes in step. After each handled edit, SetPropCheckValues pushes the
 * settings back onto the object (PDF chunk, drop mode, default Z, info chunk) and ObjectChanged
 * fires. ApplyAndSave applies material tweaks down the node tree and writes the object to
 * filePath.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using Brivelin.PlugIns.Converter;
using ResourceHelper = Brivelin.PlugIns.Converter.ResourceHelper;


namespace App.Dialogs
{
	/// <summary>
	/// Editable properties of the current object.
	/// </summary>
	internal class ObjectPropertyBag : PropertyContainer
	{
		#region Constructors

		
		/// <summary>
		/// With a null preview or no current object the constructor returns right after creating
		/// the settings, so no properties are registered and the extent fields stay zero.
		/// </summary>
		public ObjectPropertyBag(BrivelinPreview prev, string fileName)
		{
			preview = prev;
			settings = new BatchSettings(false);

			if (prev == null) return;
			if (prev.CurrentObject == null) return;

			Vector3 extents = prev.CurrentObject.GetWorldExtends();
			objectName = prev.CurrentObject.Name;
			
			// From here on, dimensions and scale factors are rounded to four decimals; before this
			// line decimals is 0.
			decimals = 4;

			// This must be a separate copy, because ScaleToOriginalExtents compares against it after the object has
			// been rescaled.
			originalExtents = (Vector3)prev.CurrentObject.GetWorldExtends().Clone();					// Save initial size in ww

			// The axis mapping used throughout is z to height, x to width and y to depth; the
			// percent and size setters follow the same mapping.
			height = Util.Round(extents.z, decimals);
			width = Util.Round(extents.x, decimals);
			depth = Util.Round(extents.y, decimals);

			// initialSize is the base for every percent and scale calculation, e.g. initialSize.x
			// 2 and PercentX 150 give a width of 3.
			initialSize = prev.CurrentObject.GetWorldExtends();						// Save initial size in ww

			// The file must exist, because FileInfo.Length throws FileNotFoundException otherwise.
			FileInfo info = new FileInfo(fileName);
			fileSize = info.Length;
			filePath = fileName;

			settings.PlaceHeight	= prev.CurrentObject.DropMode;
			// The placement height is measured at the object's base: DefaultZ 5 with a z extent of
			// 2 gives 4. SetPropCheckValues adds the half extent back.
			settings.Height		= prev.CurrentObject.DefaultZ - (prev.CurrentObject.GetWorldExtends().z/2);

			// A PDF chunk only sets hasPdf, while an info chunk prefills the company and product
			// fields; if several info chunks exist, the last one decoded wins.
			foreach(FileChunk chunk in (IFileChunkCollection)prev.CurrentObject.NonVisualChunks)
			{
				// Ist es eine PDF Datei  ?
				if(chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_PDF)
				{
					hasPdf = true;
				}

				// Additional infos
				if(chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
				{
					CygFileInfo info2 = CygFile.DecodeInfoChunk(chunk);
					if(info2 != null)
					{
						settings.Company				= info2.Company;
						settings.Product				= info2.Product;
						settings.ProductUrl			= info2.ProductLink;
						settings.ShownProductUrl		= info2.ProductLinkText;
						settings.CompanyUrl			= info2.CompanyLink;
						settings.ShownCompanyUrl		= info2.CompanyLinkText;
					}
				}
			}

			PropertyDefinition prop;
			
			// A zero dimension (a flat object) forces distorted scaling and locks the
			// ScaleDistorted toggle, and each zero axis also gets its own percent and size fields
			// locked below.
			bool ro = false;
			if (height == 0.0 || width == 0.0 || depth == 0.0)
			{
				ro = true;
				scaleDistorted = true;
			}

			// This one read-only attribute array is shared by every locked property.
			System.Attribute[] attr = new System.Attribute[]{ReadOnlyAttribute.Yes};

			// The first argument is the key that OnGetValue and OnSetValue switch on, so a new
			// property needs a matching case in both.
			prop = new PropertyDefinition("ScaleDistorted", ResourceHelper.GetString("strDistorted"), typeof(bool), ResourceHelper.GetString("strScale"), "", scaleDistorted);
			if (ro) prop.Attributes = attr;
			base.Properties.Add(prop);

			// Percents start at 100, matching the scale factors' initial value of 1.0.
			prop = new PropertyDefinition("PercentX", ResourceHelper.GetString("strPercentX"), typeof(double), ResourceHelper.GetString("strScale"),"", 100.0);
			if (width == 0.0) prop.Attributes = attr;
			base.Properties.Add(prop);

			prop = new PropertyDefinition("PercentY", ResourceHelper.GetString("strPercentY"), typeof(double), ResourceHelper.GetString("strScale"), "", 100.0);
			if (depth == 0.0) prop.Attributes = attr;
			base.Properties.Add(prop);

			prop = new PropertyDefinition("PercentZ", ResourceHelper.GetString("strPercentZ"), typeof(double), ResourceHelper.GetString("strScale"), "", 100.0);
			if (height == 0.0) prop.Attributes = attr;
			base.Properties.Add(prop);

			prop = new PropertyDefinition("Height", ResourceHelper.GetString("strHeight"), typeof(double), ResourceHelper.GetString("strProps"),"", height);
			if (height == 0.0) prop.Attributes = attr;
			base.Properties.Add(prop);

			prop = new PropertyDefinition("Width", ResourceHelper.GetString("strWidth"), typeof(double), ResourceHelper.GetString("strProps"),"", width);
			if (width == 0.0) prop.Attributes = attr;
			base.Properties.Add(prop);

			prop = new PropertyDefinition("Depth", ResourceHelper.GetString("strDepth"), typeof(double), ResourceHelper.GetString("strProps"), "", depth);
			if (depth == 0.0) prop.Attributes = attr;
			base.Properties.Add(prop);

			base.Properties.Add(new PropertyDefinition("PlaceHeight", ResourceHelper.GetString("strPlaceHeight"), typeof(double), ResourceHelper.GetString("strProps"),"", settings.Height));

			// Name
			base.Properties.Add(new PropertyDefinition("Name", ResourceHelper.GetString("strName"), typeof(string), ResourceHelper.GetString("strProps"), "", prev.CurrentObject.Name));
			prop = new PropertyDefinition("FileName", ResourceHelper.GetString("strFileName"), typeof(string), ResourceHelper.GetString("strCategorFile"), "", fileName);
			prop.Attributes = attr;		// ReadOnly Attribute 
			base.Properties.Add(prop);

			// Dropmode
			prop = new PropertyDefinition("Placing", ResourceHelper.GetString("strPlacing"), typeof(DropMode), ResourceHelper.GetString("strProperties"), "", settings.PlaceHeight);
			base.Properties.Add(prop);

			prop = new PropertyDefinition("FileSize", ResourceHelper.GetString("strFileSize"), typeof(long), ResourceHelper.GetString("strCategorFile"), "", fileSize);
			prop.Attributes = attr;		// ReadOnly Attribute 
			base.Properties.Add(prop);
		
			// Document
			System.Attribute[] editorAttr = new System.Attribute[]{new EditorAttribute(typeof(PdfFileNameEditor), 
																typeof(UITypeEditor))};

			prop = new PropertyDefinition("Document", ResourceHelper.GetString("strDocument"), typeof(string), "Document", 
				"", settings.DocumentName);
			prop.Attributes = editorAttr;
			base.Properties.Add(prop);

			// OnGetValue answers this key with hasPdf, so what the grid shows depends on whether
			// the object carried a PDF chunk when the bag was built.
			prop = new PropertyDefinition("WithDocument", ResourceHelper.GetString("strWithDocumet"), typeof(bool), "Document", 
				"", settings.DocumentName != string.Empty);
			prop.Attributes = attr;
			base.Properties.Add(prop);

			// Standard Information
			base.Properties.Add(new PropertyDefinition("Article", ResourceHelper.GetString("strArticle"), typeof(string), "Information", 
				ResourceHelper.GetString("strInformation"), settings.Product));

			base.Properties.Add(new PropertyDefinition("Manufacturer", ResourceHelper.GetString("strManufacturer"), typeof(string), "Information",
				ResourceHelper.GetString("strInformation"), settings.Company));
				
			// Additional information
			base.Properties.Add(new PropertyDefinition("CompanyUrl", ResourceHelper.GetString("strUrlCompany"), typeof(string), "Information", "", settings.CompanyUrl));
			base.Properties.Add(new PropertyDefinition("ShownCompanyUrl", ResourceHelper.GetString("strShownCompanyUrl"), typeof(string), "Information",
				ResourceHelper.GetString("strInformation"), settings.ShownCompanyUrl));
			base.Properties.Add(new PropertyDefinition("ProductUrl", ResourceHelper.GetString("strProductUrl"), typeof(string), "Information", "", settings.ProductUrl));
			base.Properties.Add(new PropertyDefinition("ShownProductUrl", ResourceHelper.GetString("strShownProductUrl"), typeof(string), "Information",
				ResourceHelper.GetString("strInformation"), settings.ShownProductUrl));
		}
		#endregion

		#region Attributes

		long fileSize = 0;
		double height;
		double width;
		double depth;
		
		/// <summary>
		/// False means proportional mode, in which editing any one axis rescales all three.
		/// </summary>
		bool scaleDistorted = false;
		bool hasPdf = false;

		#endregion

		#region Properties

		
		private BrivelinPreview preview;	// Vorschaufenster
		/// <summary>
		/// Any handled edit, rename or resize sets this flag; only a successful ApplyAndSave clears
		/// it.
		/// </summary>
		private bool dirty = false;
		private BatchSettings settings;
		private double scaleX = 1.0;
		private double scaleY = 1.0;
		private double scaleZ = 1.0;
		private int decimals = 0;
		private Vector3 initialSize = new Vector3();
		private Vector3 originalExtents = Vector3.zeroVector;
		private string objectName = string.Empty;
		private string filePath = string.Empty;
		/// <summary>
		/// Holds the document name last seen by SetPropCheckValues, so the PDF file is re-read only
		/// when the name changes.
		/// </summary>
		private string lastPdfFile = string.Empty;	// last pdf file
		public delegate void ChangeHandler(object sender);
		public event ChangeHandler ObjectChanged;
		public event ChangeHandler ObjectNameChanged;

		/// <summary>
		/// Does a linear search by key and returns the PropertyDefinition itself rather than its
		/// value. Returns null when no key matches, and the first match when keys repeat.
		/// </summary>
		public object this[string key]
		{
			get
			{
				foreach(PropertyDefinition pd in this.Properties)
				{
					if(pd.Key == key)
					{
						return pd;
					}
				}
				
				return null;
			}
		}
		
		/// <summary>
		/// The setter forwards to ObjectWidth, which recomputes scaleX from the rounded width. With
		/// an initial x of 4, PercentX 50 gives width 2 and scaleX 0.5, and in proportional mode
		/// height and depth halve too.
		/// </summary>
		private double ScaleXFactor
		{
			get{return scaleX;}
			set
			{
				scaleX = value;

				ObjectWidth = initialSize.x*scaleX;
			}	
		}
		/// <summary>
		/// Same as ScaleXFactor for the y axis, driving ObjectDepth.
		/// </summary>
		private double ScaleYFactor
		{
			get{return scaleY;}
			set
			{
				scaleY = value;

				ObjectDepth = initialSize.y*scaleY;
			}
		}

		/// <summary>
		/// Same as ScaleXFactor for the z axis, driving ObjectHeight.
		/// </summary>
		private double ScaleZFactor
		{
			get{return scaleZ;}
			set
			{
				scaleZ = value;

				ObjectHeight = initialSize.z*scaleZ;
			}
		}

		/// <summary>
		/// Does nothing without a current object. The factor is taken against the old height before
		/// the field is overwritten, and is used only in distorted mode, e.g. height 2 to 3 applies
		/// ScaleBy(1,1,1.5).
		/// </summary>
		private double ObjectHeight
		{
			get{return height;}
			set
			{
				if(preview.CurrentObject != null)
				{
					double factor = value/height;

					height = Util.Round(value,decimals);
					// scaleZ is measured against initialSize, not the current height, so it is an
					// absolute scale that the proportional branch can apply after resetting.
					scaleZ = Util.Round(value/initialSize.z,decimals);
					// In proportional mode the object is first reset to its original extents by
					// ScaleToOriginalExtents, then scaled uniformly from there. For example, if the initial z is 2
					// and x is 4, a height of 3 gives scaleZ 1.5 and a width of 6.
					if(scaleDistorted == false)
					{
						ScaleToOriginalExtents();
						preview.CurrentObject.TransformControl.ScaleBy(scaleZ,scaleZ,scaleZ);

						depth = Util.Round(initialSize.y*scaleZ, decimals);
						width = Util.Round(initialSize.x*scaleZ, decimals);
						scaleY  = scaleZ;
						scaleX = scaleY;
					}
					else
					{
						preview.CurrentObject.TransformControl.ScaleBy(1,1,factor);
					}
					// The preview is redrawn and the bag marked dirty in both modes.
					preview.Redraw();
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Mirrors ObjectHeight on the x axis. In proportional mode with initial extents x 4, y 1,
		/// z 2, a width of 6 gives scaleX 1.5, height 3 and depth 1.5.
		/// </summary>
		private double ObjectWidth
		{
			get{return width;}
			set
			{
				if(preview.CurrentObject != null)
				{
					double factor = value/width;

					width = Util.Round(value,decimals);
					scaleX = Util.Round(value/initialSize.x,decimals);
					if(scaleDistorted == false)
					{
						ScaleToOriginalExtents();
						preview.CurrentObject.TransformControl.ScaleBy(scaleX,scaleX,scaleX);

						height = Util.Round(initialSize.z*scaleX, decimals);
						depth = Util.Round(initialSize.y*scaleX, decimals);
						scaleY = scaleX;
						scaleZ = scaleY;
					}
					else
					{
						// In distorted mode only x is scaled, relative to the current width.
						preview.CurrentObject.TransformControl.ScaleBy(factor,1,1);
					}
					preview.Redraw();
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Mirrors ObjectHeight on the y axis, with the factor applied to y in distorted mode.
		/// </summary>
		private double ObjectDepth
		{
			get{return depth;}
			set
			{
				if(preview.CurrentObject != null)
				{
					double factor = value/depth;

					depth = Util.Round(value,decimals);
					scaleY = Util.Round(value/initialSize.y,decimals);
					if(scaleDistorted == false)
					{
						ScaleToOriginalExtents();
						preview.CurrentObject.TransformControl.ScaleBy(scaleY,scaleY,scaleY);

						height = Util.Round(initialSize.z*scaleY, decimals);
						width = Util.Round(initialSize.x*scaleY, decimals);
						scaleX = scaleY;
						scaleZ = scaleY;
					}
					else
					{
						preview.CurrentObject.TransformControl.ScaleBy(1,factor, 1);
					}
					preview.Redraw();
					IsDirty = true;
				}
			}
		}
		
		/// <summary>
		/// Computes per-axis ratios of the saved extents to the current world extents and applies
		/// them, returning the object to its loaded size. For example, an original x of 4 and a
		/// current x of 6 give 0.667.
		/// </summary>
		private void ScaleToOriginalExtents()
		{
			Vector3 scales = new Vector3();
			
			scales.x = (originalExtents.x / preview.CurrentObject.GetWorldExtends().x);
			scales.y = (originalExtents.y / preview.CurrentObject.GetWorldExtends().y);
			scales.z = (originalExtents.z / preview.CurrentObject.GetWorldExtends().z);
			
			preview.CurrentObject.TransformControl.ScaleBy(scales);
		}

		internal string ObjectName
		{
			set
			{
				// RenameNodes runs first so it can use the root's current name as the text to
				// replace; only then are the field, the dirty flag and ObjectNameChanged updated.
				RenameNodes(preview.CurrentObject, preview.CurrentObject.Name, value);
				objectName = value;
				IsDirty = true;
				if (ObjectNameChanged != null)
					ObjectNameChanged(this);
			}
			get{return objectName;}
		}
		internal long FileSize
		{
			get{return fileSize;}
		}
		internal string FilePath
		{
			set{filePath = value;}
			get{return filePath;}
		}
		internal bool IsDirty
		{
			set{dirty = value;}
			get{return dirty;}
		}
		/// <summary>
		/// Returns whether or not the current file is a cyg file.
		/// </summary>
		internal bool IsCygFile
		{
			get
			{
				// The comparison ignores case, so ".CYG" also counts.
				return string.Equals(Path.GetExtension(filePath), ".cyg", StringComparison.OrdinalIgnoreCase);
			}
		}
		internal BatchSettings ExportSettings
		{
			get{return settings;}
			set
			{
				// The whole settings object is replaced, and SetPropCheckValues(true) is called.
				// In proportional mode this resizes the object to initialSize times the new
				// ScaleFactor on all three axes.
				settings = value;
				SetPropCheckValues(true);
				if (settings.TwoSidedMat)
				{
					// Two-sided materials are applied to the node tree right away, not only at
					// save.
					SetTwoSided(preview.CurrentObject);
				}

				// Fire the event to send the new settings to the progress dialog.
				if (ObjectChanged != null)
				{
					ObjectChanged(this);
				}
			}
		}

		#endregion

		/// <summary>
		/// The ObjectChanged event fires after the switch below applies the new value to settings.
		/// </summary>
		public override void OnSetValue(PropertyDefinitionEventArgs e)
		{
			// The base call comes first. Keys without a case (FileName, FileSize, WithDocument)
			// return early, so they never mark the bag dirty or fire ObjectChanged.
			base.OnSetValue(e);

			switch(e.Property.Key)
			{
				case "Article":
					settings.Product = (string)e.Value;
					break;
				case "Manufacturer":
					settings.Company = (string)e.Value;
					break;
				case "ScaleDistorted":
					scaleDistorted = (bool)e.Value;
					break;
				case "PercentX":
					ScaleXFactor = ((double)e.Value)/100.0;
					break;
				case "PercentY":
					ScaleYFactor = ((double)e.Value)/100.0;
					break;
				case "PercentZ":
					ScaleZFactor = ((double)e.Value)/100.0;
					break;
				case "Height":
					ObjectHeight = (double)e.Value;
					break;
				case "Width":
					ObjectWidth = (double)e.Value;
					break;
				case "Depth":
					ObjectDepth = (double)e.Value;
					break;
				case "PlaceHeight":
					settings.Height = (double)e.Value;
					break;
				case "Name":
				  ObjectName = (string)e.Value;
					break;
				case "Placing":
					settings.PlaceHeight = (DropMode)e.Value;
					break;
				case "Document":
					settings.DocumentName = (string)e.Value;
					break;
				case "CompanyUrl":
					settings.CompanyUrl = (string)e.Value;
					break;
				case "ShownCompanyUrl":
					settings.ShownCompanyUrl = (string)e.Value;
					break;
				case "ProductUrl":
					settings.ProductUrl = (string)e.Value;
					break;
				case "ShownProductUrl":
					settings.ShownProductUrl = (string)e.Value;
					break;
				default:
					return;
			}

			dirty = true;
			// Passing false keeps SetPropCheckValues from resizing the object again after the
			// setter above has already done so.
			SetPropCheckValues(false);		// if one property changed not all property values are The same
			// ScaleFactor is only updated when all three scales agree, as after any proportional
			// edit. A distorted edit leaves the previous ScaleFactor in place.
			if(scaleX == scaleY && scaleX == scaleZ)
				settings.ScaleFactor = scaleX;

			// Fire the event to send the new settings to the progress dialog.
			if (ObjectChanged != null)
			{
				ObjectChanged(this);
			}
		}

		public override void OnGetValue(PropertyDefinitionEventArgs e)
		{
			// Computed keys are filled in before the base call. An unknown key leaves e.Value as
			// it came in.
			switch(e.Property.Key)
			{
				case "PercentX":
					// A scale of 1.5 shows as 150.
					e.Value = ScaleXFactor*100.0;
					break;
				case "PercentY":
					e.Value = ScaleYFactor*100.0;
					break;
				case "PercentZ":
					e.Value = ScaleZFactor*100.0;
					break;
				case "Height":
					e.Value = ObjectHeight;
					break;
				case "Width":
					e.Value = ObjectWidth;
					break;
				case "Depth":
					e.Value = ObjectDepth;
					break;
				case "PlaceHeight":
					e.Value = settings.Height;
					break;
				case "Name":
					e.Value = ObjectName;
					break;
				case "ScaleDistorted":
					e.Value = scaleDistorted;
					break;
				case "FileName":
					e.Value = filePath;
					break;
				case "FileSize":
					e.Value = fileSize;
					break;
				case "Document":
					e.Value = settings.DocumentName;
					break;
				case "WithDocument":
					e.Value = hasPdf;
					break;
				case "Article":
					e.Value = settings.Product;
					break;
				case "Manufacturer":
					e.Value = settings.Company;
					break;
				case "ProductUrl":
					e.Value = settings.ProductUrl;
					break;
				case "ShownProductUrl":
					e.Value = settings.ShownProductUrl;
					break;
				case "CompanyUrl":
					e.Value = settings.CompanyUrl;
					break;
				case "ShownCompanyUrl":
					e.Value = settings.ShownCompanyUrl;
					break;
				case "Placing":
					e.Value = settings.PlaceHeight;
					break;

			}

			base.OnGetValue(e);
		}

		#region Methods

		/// <summary>
		/// Material tweaks are applied to the node tree before it is saved. The dirty flag is
		/// cleared only when the save succeeds, and the return value reports the save.
		/// </summary>
		internal bool ApplyAndSave()
		{
			// The wait cursor is restored after the save, before the result is returned.
			Cursor oldcursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			if (settings.TwoSidedMat)
				SetTwoSided(preview.CurrentObject);

			if (settings.ChangeShininess)
				SetShininess(preview.CurrentObject, settings.Shininess);

			if (settings.ChangeSpecularRate)
				SetSpecularIntensity(preview.CurrentObject, settings.SpecularRate);

			// A factor of 1.0 skips ScaleDiffuse entirely, including its replacement of zero
			// intensities.
			if (settings.DiffuseFactor != 1.0 && settings.ChangeDiffuseRate)
				ScaleDiffuse(preview.CurrentObject, settings);

			// Materials are welded before geometry.
			if (settings.WeldMaterials)
			{
				preview.CurrentObject.WeldMaterials(true);
				preview.CurrentObject.WeldGeometry();
			}

			bool suc = preview.SaveObject(preview.CurrentObject, filePath);

			Cursor.Current = oldcursor;
			// The dirty flag stays set when the save fails, so the caller can retry.
			if (suc)
				dirty = false;
			return suc;
		}


		/// <summary>
		/// The act argument is true only from the ExportSettings setter, where the object is
		/// resized to the new ScaleFactor.
		/// </summary>
		private void SetPropCheckValues(bool act) // Method to call if field is changed.
		{
			// The result of AttachPdf is ignored, and lastPdfFile is updated even if attaching
			// fails.
			if(lastPdfFile != settings.DocumentName)
				AttachPdf(preview.CurrentObject, settings.DocumentName, filePath);

			lastPdfFile = settings.DocumentName;
			if (!scaleDistorted)
			{
                if(act)
                {
                    // In proportional mode each setter rescales all three axes, so the last call
                    // wins. With one shared factor, all three calls agree.
                    ObjectHeight = initialSize.z * settings.ScaleFactor;
                    ObjectWidth = initialSize.x * settings.ScaleFactor;
                    ObjectDepth = initialSize.y * settings.ScaleFactor;
                }
			}

			// Drop-Mode and height settings
			preview.CurrentObject.DropMode		= settings.PlaceHeight;
			// This is the inverse of the constructor's calculation. It uses the current z extent,
			// so after a rescale the object's base stays at settings.Height.
			preview.CurrentObject.DefaultZ		= settings.Height + (preview.CurrentObject.GetWorldExtends().z/2);

			WriteInfoChunk();
		}
		
		/// <summary>
		/// Unlike SetPropCheckValues, this reattaches the PDF even when the document name has not
		/// changed.
		/// </summary>
		internal void RefreshChunks()
		{
			AttachPdf(preview.CurrentObject, settings.DocumentName, filePath);
			WriteInfoChunk(preview.CurrentObject, filePath, settings);
		}

		private void WriteInfoChunk()
		{
			WriteInfoChunk(preview.CurrentObject, filePath, settings);
		}
		
		/// <summary>
		/// Takes over the first info chunk, decoding and removing it. Non-empty settings then
		/// overwrite the decoded fields, while an empty setting keeps the stored value. The result
		/// is always true.
		/// </summary>
		internal static bool WriteInfoChunk(ISceneNode current, string fileName, BatchSettings info)
		{
			CygFileInfo fileInfo = null;
			bool changed = false;

			// Take over and remove the existing info chunk
			for (int i = 0; i < current.NonVisualChunks.Count; ++i)
			{
				FileChunk chunk = current.NonVisualChunks[i];
				if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
				{
					fileInfo = CygFile.DecodeInfoChunk(chunk);
					current.NonVisualChunks.Remove(chunk);
					// Marking a change here makes sure the removed chunk is re-added even when no
					// setting is filled in.
					changed = true;
					break;
				}
			}

			if (fileInfo == null)
			{
				// With no previous chunk, a fresh CygFileInfo is used, and a chunk is written only
				// if at least one setting is non-empty.
				fileInfo = new CygFileInfo();
			}

			if(!string.IsNullOrEmpty(info.Company))
			{
				changed = true;
				fileInfo.Company = info.Company;
			}
			if(!string.IsNullOrEmpty(info.CompanyUrl))
			{
				changed = true;
				fileInfo.CompanyLink = info.CompanyUrl;
			}
			if(!string.IsNullOrEmpty(info.ShownCompanyUrl))
			{
				fileInfo.CompanyLinkText = info.ShownCompanyUrl;
				changed = true;
			}
			if(!string.IsNullOrEmpty(info.Product))
			{
				changed = true;
				fileInfo.Product = info.Product;
			}
			if(!string.IsNullOrEmpty(info.ProductUrl))
			{
				changed = true;
				fileInfo.ProductLink = info.ProductUrl;
			}
			if(!string.IsNullOrEmpty(info.ShownProductUrl))
			{
				changed = true;
				fileInfo.ProductLinkText = info.ShownProductUrl;
			}

			if (changed)
				current.NonVisualChunks.Add(CygFile.CreateInfoChunk(fileInfo));
			
			return true;
		}

		/// <summary>
		/// An empty document name returns true without touching the chunks. Otherwise existing PDF
		/// chunks are removed before the file is read.
		/// </summary>
		internal static bool AttachPdf(ISceneNode current, string fileName, string currentFileName)
		{
			if (fileName == string.Empty)
				return true;

			// Remove previous pdf ChunkPdf
			if (current != null)
			{
				for (int i = 0; i < current.NonVisualChunks.Count; ++i)
				{
					FileChunk chunk = current.NonVisualChunks[i];
					if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_PDF)
					{
						current.NonVisualChunks.Remove(chunk);
					}
				}
			}

			// Write out pdf 
			FileChunk pdfChunk = null;

			// If opening or reading the file throws, the method returns false; the earlier PDF
			// chunks have already been removed by then.
			try
			{
				pdfChunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_PDF);
				FileInfo file = new FileInfo(fileName);
				using (FileStream inStream = file.Open(FileMode.Open))
				using (BinaryReader streamReader = new BinaryReader(inStream))
				{
					// The buffer is sized to the whole file, and the complete contents become the
					// chunk data.
					pdfChunk.ChunkData = new byte [(int)inStream.Length];
					streamReader.Read(pdfChunk.ChunkData, 0, (int)inStream.Length); 
				}
			}
			catch
			{
				if (pdfChunk != null)
					pdfChunk.Close();
				return false;
			}

			// With a null node the file is still read, and the result reports only whether reading
			// worked.
			if (current != null)
				current.NonVisualChunks.Add(pdfChunk);
			pdfChunk.Close();

			return true;
		}
		/// <summary>
		/// Walks the tree depth-first, skipping nodes without a material but still descending into
		/// their children.
		/// </summary>
		internal static void SetTwoSided(ISceneNode node)
		{
			if (node.Material != null)
				node.Material.TwoSided = true;

			for (int i = 0; i < node.ChildCount; ++i)
				SetTwoSided(node.GetChild(i));
		}

		/// <summary>
		/// Same walk as SetTwoSided, setting an absolute specular intensity.
		/// </summary>
		internal static void SetSpecularIntensity(ISceneNode node, double rate)
		{
			if (node.Material != null)
				node.Material.SpecularIntensity = rate;

			for (int i = 0; i < node.ChildCount; ++i)
				SetSpecularIntensity(node.GetChild(i), rate);
		}

		/// <summary>
		/// Same walk as SetTwoSided, setting an absolute shininess.
		/// </summary>
		internal static void SetShininess(ISceneNode node, double shine)
		{
			if (node.Material != null)
				node.Material.Shininess = shine;

			for (int i = 0; i < node.ChildCount; ++i)
				SetShininess(node.GetChild(i), shine);
		}
		/// <summary>
		/// A zero diffuse intensity is replaced only when ChangeDiffuseRateIfZero is set, while a
		/// non-zero one is multiplied. Either way the result is capped at 100, e.g. 60 times 2
		/// becomes 100.
		/// </summary>
		internal static void ScaleDiffuse(ISceneNode node, BatchSettings info)
		{
			if (node.Material != null)
			{
				if (node.Material.DiffuseIntensity == 0)
				{
					if (info.ChangeDiffuseRateIfZero)
						node.Material.DiffuseIntensity = info.DiffuseRateIfZero;
				}
				else
				{
					node.Material.DiffuseIntensity = node.Material.DiffuseIntensity * info.DiffuseFactor;
				}
				if (node.Material.DiffuseIntensity > 100)
					node.Material.DiffuseIntensity = 100;
			}

			for (int i = 0; i < node.ChildCount; ++i)
				ScaleDiffuse(node.GetChild(i), info);
		}

		//This method is to rename all ISceneNodes.
		internal void RenameNodes (ISceneNode node, string oldtext, string newtext)
		{
			// A null oldtext or an unnamed node gets newtext outright. Other nodes change only if
			// their name starts with oldtext, and then every occurrence is replaced, e.g. old
			// "Chair", new "Seat", node "Chair_Leg" becomes "Seat_Leg".
			if (oldtext == null || node.Name == string.Empty)
			{
				if (newtext != null)
					node.Name = newtext;
			}
			else
			{
				if (oldtext != string.Empty && node.Name.StartsWith(oldtext))
					node.Name = node.Name.Replace(oldtext, newtext);
			}

			//This Loop is for renaming the sceneNodes which come from the CAD.
			for (int i = 0; i < node.ChildCount; ++i)
			{
				ISceneNode node1 = node.GetChild(i);
				RenameNodes(node1, oldtext, newtext);
			}
			
			// Every visited node sets the dirty flag, so a rename marks the bag dirty even when no
			// node name matched.
			IsDirty = true;
		}

		#endregion
	}
}
