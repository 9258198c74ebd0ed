using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.V2D;
using Brivelin.CyVisu.Files;
using Util = Brivelin.PrilaZo.Serialization.Util;

namespace Brivelin.CyCore.Graphics2D
{
	/// <summary>
	/// Represents a symbol from an external file stored inside Brivelin's cpl-format
	/// </summary>
	[Serializable()]
	public class BSymbol : BaseObject, IGrapics2DElement, IToggleOffsetProvider, ICustomTaskProvider, IItemTextProvider, IReshapeable
	{
		protected string fileName;
		/// <summary>
		/// These are the actual objects
		/// </summary>
		protected V2DObjectList v2dObjects;
		
		/// <summary>
		/// This is a special non-visual item text section in the XML-body
		/// </summary>
		private string itemText;

		private readonly IFileChunkList brivelin2DNonVisualChunks = new FileChunkList();

		/// <summary>
		/// Construct a BSymbol.
		/// </summary>
		/// <param name="doc">the document that owns this object</param>
		/// <param name="v2dObjectList">The actual objects</param>
		/// <param name="symbolFile">The source file of the symbol - if v2dObjectList is null the objects are loaded from this file.</param>
		/// <exception cref="BaseInvalidOperationException">if symbolFile is null or empty.</exception>
		/// <exception cref="BaseArgumentOutOfRangeException">if v2dObjectList is null and no loader for symbolFile is available.</exception>
		public BSymbol(Document doc, V2DObjectCollList v2dObjectList, string symbolFile) : base(doc)
		{
			// A source file is always required, even when objects are passed in, because the file
			// name is stored and later used to reload the objects.
			if ((symbolFile == null || symbolFile.Length == 0) )
			{
				throw new BaseInvalidOperationException("No source-file present for BSymbol");
			}
			else if (v2dObjectList == null)
			{
				IGraphics2DLoader loader = IOManager.IORegistry[CyFileType.Graphics2D].FindLoaderByExtension(symbolFile) as IGraphics2DLoader;

				if (loader == null)
				{
					throw new BaseArgumentOutOfRangeException("symbolFile", "No loader for source-file available.");
				}

				this.v2dObjects = loader.Load(symbolFile);
				// A loader that returns null still leaves an empty list, so the bounding box and
				// the owner promotion below always have a list to work on.
				if (this.v2dObjects == null) this.v2dObjects = new V2DObjectList();
			}
			else
			{
				this.v2dObjects = new V2DObjectList(v2dObjectList.Count);
				this.v2dObjects.AddRange(v2dObjectList.Copy());
			}
			this.v2dObjects.PromoteOwner(this);

			// The file name is stored relative to the default paths when possible, so drawings can
			// still find it after being moved. Otherwise the given path is kept.
			this.fileName = IOManager.IORegistry[CyFileType.Graphics2D].DefaultPaths.GetRelativePath(symbolFile);
			if (this.fileName == null || this.fileName.Length <= 0) this.fileName = symbolFile;

			V2DBoundingBox bbox = this.v2dObjects.GetBoundingBox();
		
			SymbolProperties sp = new SymbolProperties(typeof(BSymbol), 0, bbox.Width, bbox.Height);
			objectProps.Add(sp);

			ReloadNonVisualChunks(symbolFile);
			if (this.brivelin2DNonVisualChunks.Count > 0)
			{
				SymbolFileInfoProperties sfip = new SymbolFileInfoProperties(this.brivelin2DNonVisualChunks, this.fileName);
				objectProps.Add(sfip);
			}
			// The copy constructor shares the chunk instances with the source object instead of
			// copying them.
			this.itemText = string.Empty;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="source">Source-BaseObject we are eating</param>
		public BSymbol(BSymbol source) : base(source)
		{
			if (source.v2dObjects != null)
			{
				this.v2dObjects = new V2DObjectList(source.v2dObjects.Count);
				this.v2dObjects.AddRange(source.v2dObjects.Copy());
			}

			this.fileName = source.fileName;
			this.itemText = source.itemText;
			foreach(FileChunk fc in source.brivelin2DNonVisualChunks)
			{
				brivelin2DNonVisualChunks.Add(fc);
			}
		}

		#region Virtual Methodes

		/// <summary>
		/// Determine if a specific Modification on the object is permitted.
		/// </summary>
		/// <param name="modification">The Modification</param>
		/// <returns>true if the Modification is permitted</returns>
		public override bool IsMutableBy(Modifications modification)
		{
			// A rotation about X, Y or Z is refused, even when it comes combined with other flags.
			// This keeps the symbol in the drawing plane; it is turned there by RotateInViewPlane.
			if (((modification & Modifications.RotateX) == (Modifications.RotateX)) ||
				((modification & Modifications.RotateY) == (Modifications.RotateY)) ||
				((modification & Modifications.RotateZ) == (Modifications.RotateZ))) return false;
			else return true;
		}

		/// <summary>
		/// Update the cursor-overlays.
		/// </summary>
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			// preferes to not call base here because the Hit-Area is added automatically 
			// at the end of the paint-process of the Graphics2D-renderer
		}

		public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
		{
			//only rotation around the Z-axis is allowed
			base.Rotate(center, Vector3.unitZ, angle, createUndoEntry);
		}

		/// <summary>
		/// This BaseObject has been reshaped - do some post reshaping changes here.
		/// </summary>
		/// <param name="reshapeData">the Reshaping data, can be empty (empty) and can be null</param>
		/// <param name="createUndoEntry">true to create undo-redo item, false to avoid undo-redo item creation</param>
		public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
		{
			base.Reshape(reshapeData, createUndoEntry);

			if (reshapeData != null && reshapeData.newGeo != null)
			{
				Rect3 rect3 = reshapeData.newGeo as Rect3;

				if (rect3 != null)
				{
					SymbolProperties sp = Props;

					if (sp != null)
					{
						sp.Height = rect3.Height;
						sp.Width = rect3.Width;
						// The symbol is centred on the new rectangle before rescaling, because the
						// rescale keeps whatever translation is in the matrix at that point.
						transformation.Move(rect3.GetCenter() - transformation.Matrix.Origin);

						RescaleV2DObjects();
					}
				}
			}
		}
		/// <summary>
		/// Insert 2D graphical representation of this BaseObject.
		/// </summary>
		/// <param name="viewMan">The ViewManager that is used to create the representation</param>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			// An object that is not view specific is skipped in views that want only view-specific
			// content.
			if (!IsViewSpecific && viewMan.PrefersViewSpecific) return;
			if (this.v2dObjects != null)
			{
				// The rendering works on a copy, so the stored objects keep their untransformed
				// file coordinates.
				V2DObjectList tmpVV2DObjects = new V2DObjectList(this.v2dObjects);
				Matrix4 tmpTransformation = GetTransformationInternal(viewMan, false);

				tmpVV2DObjects.Transform(tmpTransformation);
				viewMan.InsertV2DObjectList(this, tmpVV2DObjects);
			}
		}
		/// <summary>
		/// Insert 3D graphical representation of this BaseObject.
		/// </summary>
		/// <param name="viewMan">The ViewManager that is used to create the representation</param>
		public override void Insert3DRep(ViewMan3D viewMan)
		{
		}
		/// <summary>
		/// Retrieve the geometrical representation of this BaseObject as Poly2
		/// </summary>
		/// <param name="viewMan">The ViewManager that supplies the context</param>
		/// <returns>The Poly2 representation</returns>
		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			SymbolProperties sp = Props;

			if (viewMan != null && sp != null)
			{
				Poly2 ret = Poly2.CreateShapeRectangular(-0.5 * sp.Width, -0.5 * sp.Height, 0.5 * sp.Width, 0.5 * sp.Height);

				Matrix4 tmpTransformation = GetTransformationInternal(viewMan, true);

				ret.Transform(tmpTransformation);

				return ret;
			}
			else return base.GetPoly2D (viewMan);
		}

		public override object Clone()
		{
			BSymbol ret = new BSymbol(this);
			// A clone gets a new identity. The undo copy keeps the same Guid so that it can
			// replace the original.
			ret.objectGuid = Guid.NewGuid();
			return ret;
		}

		public override object CloneUndo()
		{
			return new BSymbol(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
				case TypeNameCase.Singular:
					return ResourceHelper.GetString("strSymbolSingular");
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strSymbolPlural");
				case TypeNameCase.Genitive:
					return ResourceHelper.GetString("strSymbolGenitive");

				default:
					return base.GetTypeName(nameCase);
			}
		}

		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData (eventArgs);

			RescaleV2DObjects();
		}
		#endregion

		#region Serialization
		protected BSymbol(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// The drawing objects are not stored in the document. They are reloaded from the
			// source file in OnDeserialization.
			this.v2dObjects = null;

			this.fileName = info.GetString("SourceFile");
			// ItemText is read only from file versions that carry it. Older files get an empty
			// text.
			if(DocumentLoader.CheckFileVersion(context, 0, 4))
			{
				this.itemText = info.GetString("ItemText");
			}
			else
				this.itemText = string.Empty;
		}

		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished ();
			SymbolProperties sp = Props;

			if (sp != null && this.v2dObjects != null)
			{
				// compute the scale of the rep-objects
				V2DBoundingBox bbox = this.v2dObjects.GetBoundingBox();
				Vector3 scale = new Vector3();

				// Scale is the ratio of the stored size to the symbol file's own extent, e.g.
				// width 40 over a file box width of 20 gives 2. Only the text objects are scaled
				// here, by the y factor, so that fonts match the height of the placed symbol.
				scale.x = sp.Width / bbox.Width;
				scale.y = sp.Height / bbox.Height;
				scale.z = 1f;

				//...and fonts that need to be scaled now
				foreach(V2DObject v2do in this.v2dObjects)
				{
					V2DText v2dt = v2do as V2DText;
					if(v2dt != null) v2dt.Scale(scale.y);
				}
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);

			info.AddValue("SourceFile", fileName);
			info.AddValue("ItemText", itemText);
		}

		public override void OnDeserialization(object sender)
		{
			base.OnDeserialization (sender);

			IGraphics2DLoader loader = IOManager.IORegistry[CyFileType.Graphics2D].FindLoaderByExtension(fileName) as IGraphics2DLoader;

			if (loader == null)
			{
				throw new SerializationException("No Loader present to deserialize this BSymbol!");
			}
			else
			{
				string absolutePath;
				if (PathListItem.IsRelativePath(fileName))
				{
					absolutePath = IOManager.IORegistry[CyFileType.Graphics2D].DefaultPaths.GetAbsolutePath(fileName);
				}
				else
				{
					absolutePath = fileName;
				}

				// The first attempt loads from the stored path. If that fails, the path from the
				// loading context tag is tried next, and fileName follows it only when that load
				// succeeds.
				v2dObjects = loader.Load(absolutePath);
				if (v2dObjects == null)
				{
					SerializationContext context = (Util.DefaultFormatter.Context.Context as SerializationContext);
					if (context != null)
					{
						DocumentLoader.DocumentContextTag tag = context.Tag as DocumentLoader.DocumentContextTag;
						if (tag != null)
						{
							if (PathListItem.IsRelativePath(tag.FileName))
							{
								absolutePath = IOManager.IORegistry[CyFileType.Graphics2D].DefaultPaths.GetAbsolutePath(tag.FileName);
							}
							else
							{
								absolutePath = tag.FileName;
							}
							v2dObjects = loader.Load(absolutePath);
							if (v2dObjects != null) fileName = tag.FileName;
						}
					}
				}

				if (v2dObjects != null) v2dObjects.PromoteOwner(this);

				// A missing file throws. A file that exists but yields no objects leaves
				// v2dObjects null, and later code reading the list has to cope with that.
				if (v2dObjects == null)
				{
					if (string.IsNullOrEmpty(absolutePath) || !System.IO.File.Exists(absolutePath))
					{
						throw new SymbolFileNotFoundException("Symbol file not found during deserialization.", fileName);
					}
				}

				// The file info is only rebuilt when the saved object had one, so objects saved
				// without file info stay without it.
				SymbolFileInfoProperties info = objectProps.GetTypedObject(typeof (SymbolFileInfoProperties)) as SymbolFileInfoProperties;
				if(info != null)
				{
					ReloadNonVisualChunks(absolutePath);
					objectProps.Remove(info);

					objectProps.Add(new SymbolFileInfoProperties(this.brivelin2DNonVisualChunks, this.fileName));
				}
			}
		}
		#endregion

		#region IToggleOffsetProvider
		public bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
		{
			SymbolProperties sp = Props;
			if (sp != null)
			{ 
				// Eight handles are placed at the corners and edge midpoints, going around the
				// symbol's local rectangle starting from the upper left.
				toggleOffsets.Add(new Vector3(-0.5 * sp.Width , 0.5 * sp.Height, 0));
				toggleOffsets.Add(new Vector3(-0.5 * sp.Width,              0.0, 0));
				toggleOffsets.Add(new Vector3(-0.5 * sp.Width, -0.5 * sp.Height, 0));
				
				toggleOffsets.Add(new Vector3(           0.0, -0.5 * sp.Height, 0));
				
				toggleOffsets.Add(new Vector3( 0.5 * sp.Width, -0.5 * sp.Height, 0));
				toggleOffsets.Add(new Vector3( 0.5 * sp.Width,              0.0, 0));
				toggleOffsets.Add(new Vector3( 0.5 * sp.Width,  0.5 * sp.Height, 0));
			    
				toggleOffsets.Add(new Vector3(           0.0,  0.5 * sp.Height, 0));

				return true;
			}
			return false;
		}

		public void TransformToggleOffset(Vector3 toggleOffset)
		{
			SymbolProperties sp = Props;
			if(sp != null)
			{
				// The handle offsets are turned by the negative of the stored angle.
				Matrix4 m = Matrix4.RotationZ(-sp.Angle);

				//first transfrom rotation
				if(this.IsViewSpecific)
				{
					//transform to viewMan-coordinates
					ViewManSection vms = Application.ActiveViewMan as ViewManSection;
					if(vms != null)
					{
						// For view-specific symbols the offset is added in section coordinates and
						// turned back into a world delta relative to the symbol's origin.
						Vector3 v1 = transformation.ExtractTranslate();
						Vector3 v2 = vms.WCtoViewManC(v1);
						toggleOffset.Transform(m);
						v2 += toggleOffset;//add the offset
						Vector3 v3 = vms.ViewManCtoWC(v2);
						toggleOffset.CopyValuesFrom(v3 - v1);
					
					}
				}
				else toggleOffset.Transform(m);

			}
		}
		#endregion

		#region ICustomTaskProvider
		public virtual bool AddCustomTasks(CustomTaskList customTasks)
		{
			if (customTasks == null)
			{
				throw new BaseArgumentNullException("customTasks");
			}

			ViewMan viewMan = Application.ActiveViewMan;
			if (viewMan != null && viewMan is ViewMan2D)
			{
				string menuTitle = string.Format("{0} {1}...", GetTypeName(TypeNameCase.Singular), ResourceHelper.GetString("strSeparateToBaseObjects"));

				customTasks.Add(new CustomTask(menuTitle, new EventHandler(OnSeparateIntoBaseObjects), Shortcut.None));
				// Adjust scaling is offered only for this exact type, not for subclasses.
				if (GetType () == typeof(BSymbol))
				{
					customTasks.Add(new CustomTask(ResourceHelper.GetString("mnuAdjustScaling"), new EventHandler(OnAdjustScaling), Shortcut.None));
				}

				return true;
			}
			else return false;
		}

		#endregion

		#region IItemTextProvider Members

		public string ItemText
		{
			get
			{
				return itemText;
			}
			set
			{
				itemText = value;
			}
		}

		#endregion

		#region IReshapeable Members

		public void RotateInViewPlane(Vector3 center, double angle)
		{
			//noop
		}

		public bool IsModifiableBy(ReshapeModifications modification)
		{
			// Only point translation is allowed, and it may be combined with other flags.
			if ((modification & ReshapeModifications.PointTranslation) == (ReshapeModifications.PointTranslation))
			{
				return true;
			}
			else return false;
		}

		public IGeo3D GeometricData
		{
			get
			{
				ViewMan2D viewMan;
				BView bView = this.objectFoil as BView;

				if (bView != null)
				{
					viewMan = bView.View.ViewMap.ViewMan as ViewMan2D;
				}
				else
				{
					viewMan = Application.ActiveViewMan as ViewMan2D;
				}

				if(viewMan == null) return null;

				SymbolProperties sp = Props;

				if (sp != null)
				{
					Vector3 lu = new Vector3((-0.5 * sp.Width),  (+0.5 * sp.Height), 0);
					Vector3 ld = new Vector3((-0.5 * sp.Width),  (-0.5 * sp.Height), 0);
					Vector3 ru = new Vector3((+0.5 * sp.Width),  (+0.5 * sp.Height), 0);
				
					Matrix4 tmpTransformation = GetTransformationInternal(viewMan, true);
				
					lu.Transform(tmpTransformation);
					ld.Transform(tmpTransformation);
					ru.Transform(tmpTransformation);
				
					//third input vector of Rect3 must be outside in directon to 'up' and 'right'
					return new Rect3(viewMan.ViewManCtoWC(ld), viewMan.ViewManCtoWC(lu), viewMan.ViewManCtoWC(ru));
				}
				return null;
			}
		}
		public Plane ReshapePlane
		{
			get
			{
				return null;
			}
		}
		#endregion

		public override ObjectToolTipInfo GetToolTipInfo()
		{
			ObjectToolTipInfo ret = null;
			foreach (FileChunk fc in brivelin2DNonVisualChunks)
			{
				if (fc.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
				{
					CygFileInfo info = CygFile.DecodeInfoChunk(fc);
					if (info != null)
					{
						ret = new ObjectToolTipInfo();
						ret.ToolTipTitle = info.ToolTipTitle;
						ret.ToolTipText = info.ToolTipText;
						if (info.ToolTipImage != null)
						{
							// The image is cloned before the file info is disposed. The info is
							// disposed only on that path.
							ret.ToolTipImage = (System.Drawing.Image)info.ToolTipImage.Clone();

							info.Dispose();
						}
					}
				}
			}

			// When the file gives no tooltip, or only an empty one, the base tooltip is used.
			if (ret == null || ret.IsEmpty) ret = base.GetToolTipInfo ();

			return ret;
		}

		/// <summary>
		/// Reload Non-Visual Chunks from File
		/// </summary>
		/// <param name="fileName"></param>
		private void ReloadNonVisualChunks(string fileName)
		{
			BrivelinFile tmpFile = new BrivelinFile();
			tmpFile.Read(fileName);
			// Only the info and PDF chunks are kept. Chunks are appended, so calling this twice
			// duplicates them.
			foreach(FileChunk fc in tmpFile.Chunks)
			{
				if (fc.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO || fc.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_PDF)
				{
					this.brivelin2DNonVisualChunks.Add(fc);
				}
			}
		}

		private Matrix4 GetTransformationInternal(ViewMan2D viewMan, bool normal)
		{
		    if (viewMan == null) return null;

			Vector3 scale = new Vector3();
			Vector3 translate = new Vector3();
			Vector3 rotate = new Vector3();
			Vector3 quatRotate = new Vector3();

			// Only the Z part of the decomposed rotation is used further down, because the symbol
			// can turn only in the drawing plane.
			Matrix4.Decompose(transformation.Matrix, scale, translate, rotate, quatRotate);
							
            //scale, rotate transform are always related to the ViewMap-Renderer (i,e. 'Symbol' coordinates)
            //the translate is related to viewMan 
            //so we move back to 'World Coords', then to viewMan

			Vector3 x = new Vector3();

			x.Translate(translate);
			// The translation is taken from world coordinates into this view manager's
			// coordinates, while scale and rotation stay in symbol coordinates.
			Vector3 z = viewMan.WCtoViewManC(x);

			// When normal is true the scale is left out, because callers that ask for it already
			// build their outline from the stored width and height. Scaling it again would apply
			// the size twice.
			Matrix4 ret = normal ? new Matrix4() : Matrix4.Scaling(scale.x, scale.y, scale.z);
			//we need global coordinates (xy-plane) - so no stack/plane-rotation
			Matrix4 rotMat = new Matrix4();
			rotMat.InitZRotated(rotate.z);
			ret.PostConcat(rotMat);		
			ret.PostTranslate(z);

			return ret;
		}

		private void RescaleV2DObjects()
		{
			SymbolProperties sp = Props;
			if (sp != null && this.v2dObjects != null)
			{
				V2DBoundingBox bbox = this.v2dObjects.GetBoundingBox();

				// extract scale and translation and set to 0 in multplication-matrix
				Vector3 scale = new Vector3();
				Vector3 translate = new Vector3();
				Vector3 rotate = new Vector3();
				Vector3 quatRotate = new Vector3();

				Matrix4.Decompose(transformation.Matrix, scale, translate, rotate, quatRotate);

				// The old scale from the decomposition is discarded and rebuilt from the stored
				// size over the file's extent, e.g. height 30 over a box height of 10 gives 3.
				// Rotation and translation are kept, and the order scale, rotate, move is applied
				// so the symbol grows about its own origin.
				scale.x = sp.Width / bbox.Width;
				scale.y = sp.Height / bbox.Height;
				scale.z = 1f;

				// The matrix is rebuilt from scratch, so any shear or non-Z rotation it held is
				// dropped.
				transformation.Reset();

				transformation.Scale(scale);
				transformation.Rotate(rotate);
				transformation.Move(translate);

				//...and fonts that need to be scaled now
				foreach(V2DObject v2do in this.v2dObjects)
				{
					V2DText v2dt = v2do as V2DText;
					if(v2dt != null) v2dt.Scale(scale.y);
				}
			}
		}

		/// <summary>
		/// Get the V2DObjectList representation of this symbol.
		/// </summary>
		public virtual V2DObjectList V2DObjects
		{
			get { return this.v2dObjects; }
		}

		public IFileChunkList NonVisualChunks
		{
			get { return this.brivelin2DNonVisualChunks; }
		}

		/// <summary>
		/// Get the used source file.
		/// </summary>
		public string FileName
		{
			get { return this.fileName; }
		}

		/// <summary>
		/// Get the common properties of this BSymbol
		/// </summary>
		[AssignablePropertyAttribute(typeof (ResourceHelper), "strCommonProps", AssignablePropertyType.Single)]
		public virtual SymbolProperties Props
		{
			get
			{
				return objectProps.GetTypedObject(typeof (SymbolProperties)) as SymbolProperties;
			}
		}

		private void OnSeparateIntoBaseObjects(object sender, EventArgs e)
		{
			ViewMan2D viewMan = Application.ActiveViewMan as ViewMan2D;
			ViewMap2D viewMap = Application.ActiveViewMap as ViewMap2D;
			if (viewMan == null || viewMap == null || v2dObjects == null) return;

			//this action is a little bit tricky - we need to define an undo-range...
			Document document = objectDocument;
			if (document == null) return;

			string completeUserText = string.Format("{0} {1}",
				GetTypeName(TypeNameCase.Singular), ResourceHelper.GetString("strSeparateToBaseObjects")
				);

			// Everything from here to CloseEntry forms one undo step that holds all the inserted
			// parts.
			document.DocUndoManager.OpenEntry(UndoManager.UndoType.Inserted, completeUserText);

			//make foot point
			V2DBoundingBox bbox = new V2DBoundingBox();
			Poly2 poly = GetPoly2D(viewMan);
			foreach (Vector2 v in poly.Points)
			{
				bbox.Add(v);
			}

			// The foot point is the centre of the outline's bounding box, and it serves as the
			// pivot for the section rotation.
			Vector3 footPoint = viewMap.ToVector3(bbox.GetCenter());
			bool viewSpecific = IsViewSpecific;
			BaseObjectCollList insertionList = new BaseObjectCollList();
			Vector3 rgscale = new Vector3();
			Vector3 rgtranslate = new Vector3();
			Vector3 rotate = new Vector3();
			Vector3 rgrot = new Vector3();

			//Decompose Matrix
			Matrix4.Decompose(transformation.Matrix, rgscale, rgtranslate, rotate, rgrot);

			foreach (V2DObject v2dObject in v2dObjects)
			{
				BaseObject bo = null;
				
				try
				{
					// One part that fails to convert is logged and skipped, and the rest are still
					// inserted.
					bo = v2dObject.CreateBaseObject(viewMan);
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}

				if (bo != null)
				{
					// If ViewSpecific distance of translate to sectionLine
			
					Vector3 viewManTranslation = viewMan.WCtoViewManC(Vector3.zeroVector);
					ViewManSection viewManSection = viewMan as ViewManSection;
					if (viewManSection != null)
					{
						//viewMan on a section - the viewspecifity orientation is calculated this way
						Vector3 distanceV = viewManSection.SectionData.TotalSectionLine.p2 - viewManSection.SectionData.TotalSectionLine.p1;
						distanceV.Normalize();
						Matrix4 transformOnSection = Matrix4.Translation(rgtranslate + distanceV * viewManTranslation.x);

						// This roatation is not supposed to rotate around symbol's origin
						Matrix4 rotateOnly = new Matrix4();

						Vector3 axis = new Vector3(viewMan.Transform.ZAxis);
						if (viewMan is ViewManSection)
						{
							// On a section whose axis faces negative Y, the axis is flipped so
							// that the rotation keeps the same sense.
							if (axis.NearEqual(new Vector3(0, -1, 0)))
							{
								axis.Invert();
							}
						}
						rotateOnly.InitAxisRotated(axis, rotate.z);

						// The rotation is applied about the foot point rather than the symbol's
						// origin.
						transformOnSection.PostTranslate(footPoint.Inverted());

						transformOnSection.PostConcat(rotateOnly);

						transformOnSection.PostTranslate(footPoint);
						bo.Transform(transformOnSection, false);
					}
					else
					{
						Matrix4 transformOnSection = Matrix4.Scaling(rgscale.x,rgscale.y,rgscale.z);

						Matrix4 rotateOnly = new Matrix4();
						rotateOnly.InitZRotated(rotate.z);

						transformOnSection.PostConcat(rotateOnly);
						transformOnSection.PostTranslate(rgtranslate);
						bo.Transform(transformOnSection, false);
					}

					bo.IsViewSpecific = viewSpecific;
					insertionList.Add(bo);
				}
			}
			if (insertionList.Count > 0)
			{
				try
				{
					if (viewSpecific)
					{
						document.InsertExclusively(insertionList, viewMap, Document.UndoMode.CreateItem, true);
					}
					else
					{
						document.Insert(insertionList, this.objectFoil, Document.UndoMode.CreateItem, true);
					}
				}
				catch(Exception ex)
				{
					Logging.Log(this, ex);
					document.DocUndoManager.CloseEntry();
					return;
				}
			}
			document.DocUndoManager.CloseEntry();

			//delete this 
			document.Remove(this);
		}

		private void OnAdjustScaling(object sender, EventArgs e)
		{
			ToolScaleGraphics2D scaleTool = new ToolScaleGraphics2D(this, ResourceHelper.GetString("mnuAdjustScaling"));
			objectDocument.ToolStack.Push(scaleTool, true);
		}
	}
}
