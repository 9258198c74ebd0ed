using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Drawing;
using Brivelin.PrilaZo.Globalization;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyGUI;
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Text;

namespace Brivelin.CyCore.Serialization
{
	/// <summary>
	/// <b><font color=#800000>Base class for BriveLin project file loading.</font></b><br/><br/>
	/// Loads a <see cref="Document"/> from a BriveLin project file.
	/// </summary>
	/// <seealso cref="IDocumentLoader"/>
	public class DocumentLoader : IDocumentLoader
	{
		/// <summary>
		/// The serialization context's Tag while the object of a missing file is read again with
		/// the file chosen in its place (a <see cref="ReplaceableMissingFile"/>): the object loads
		/// that file when its stored one fails.
		/// </summary>
		public interface DocumentContextTag
		{
			/// <summary>The file chosen in place of the missing one.</summary>
			string FileName { get; }
		}

		#region --- Private Fields ---
		private readonly FileTypeDescriptionList s_FileTypes;
		private readonly PostProcessData m_PostProcessData;
		private ExceptionStack m_BugStack;
		private CyProgressDialog m_ProgressDialog;
		private bool m_UserCancel;
		#endregion

		#region --- Fields ---
		/// <summary>
		/// Indicates that a document is currently closed by this loader
		/// to prevent closing it by its views multiple times.
		/// </summary>
		private static Document s_ClosingDocument;
		#endregion

		#region --- Construction ---
		/// <summary>
		/// Standard constructor
		/// </summary>
		public DocumentLoader()
		{
			s_FileTypes = new FileTypeDescriptionList(1);
			s_FileTypes.Add( new FileTypeDescription(ResourceHelper.GetString("strProjectFileDescription"), ".cyp") );
			m_PostProcessData = new PostProcessData();
			m_BugStack = new ExceptionStack();
		}
		#endregion

		#region --- ILoader Interface ---

		/// <summary>
		/// <b><font color=#000080>Gets the name of the loader.</font></b><br/><br/>
		/// See <see cref="ILoader.Name"/> for further information about this member.
		/// </summary>
		/// <value>The name of the loader</value>
		/// <seealso cref="ILoader.Name"/>
		public virtual string Name
		{
			get { return "BriveLin Project Loader"; }
		}

		/// <summary>
		/// <b><font color=#000080>Gets a FileTypeDescriptionList with the supported project file types.</font></b><br/><br/>
		/// See <see cref="ILoader.SupportedFileTypes"/> for further information about this member.
		/// </summary>
		/// <value>A file type description list</value>
		/// <seealso cref="ILoader.SupportedFileTypes"/>
		/// <seealso cref="FileTypeDescriptionList"/>
		public virtual FileTypeDescriptionList SupportedFileTypes
		{
			get { return s_FileTypes; }
		}
		#endregion
		#region --- ILoaderPreviewProvider Interface ---

		/// <summary>
		/// <b><font color=#000080>Creates a preview info for the PreviewInfoTreeView.</font></b><br/><br/>
		/// See <see cref="BrivelinFile.CreatePreviewInfo(string, IFileType)"/> for further information about this member.
		/// </summary>
		/// <param name="file">File name</param>
		/// <returns>A preview info or null</returns>
		/// <seealso cref="ILoaderPreviewProvider.CreatePreviewInfo"/>
		/// <seealso cref="BrivelinFile.CreatePreviewInfo"/>
		public PreviewInfo CreatePreviewInfo(string file)
		{
			return BrivelinFile.CreatePreviewInfo(file, CyFileType.Project);
		}
		#endregion
		#region --- IBrivelinLoader Interface ---

		/// <summary>
		/// <b><font color=#000080>Gets the signature ID of the loader.</font></b><br/><br/>
		/// See <see cref="BrivelinChunkIDs.CYG_CHUNK_ID_CYP_FILEHEAD"/> for further information about this member.
		/// </summary>
		/// <value>The signature ID of the loader</value>
		/// <seealso cref="IBrivelinLoader.Signature"/>
		/// <seealso cref="BrivelinChunkIDs.CYG_CHUNK_ID_CYP_FILEHEAD"/>
		public FourCC Signature
		{
			get { return BrivelinChunkIDs.CYG_CHUNK_ID_CYP_FILEHEAD; }
		}

		/// <summary>
		/// <b><font color=#000080>Gets the highest file version supported by the loader.</font></b><br/><br/>
		/// See <see cref="IBrivelinLoader.VersionHigh"/> for further information about this member.
		/// </summary>
		/// <value>The highest file version supported by the loader</value>
		/// <seealso cref="IBrivelinLoader.VersionHigh"/>
		public int VersionHigh
		{
			get { return 0; }
		}

		/// <summary>
		/// <b><font color=#000080>Gets the lowest file version supported by the loader.</font></b><br/><br/>
		/// See <see cref="IBrivelinLoader.VersionLow"/> for further information about this member.
		/// </summary>
		/// <value>The lowest file version supported by the loader</value>
		/// <seealso cref="IBrivelinLoader.VersionLow"/>
		public int VersionLow
		{
			get { return 6; }
		}

		/// <summary>
		/// <b><font color=#000080>Gets the ExceptionStack of the loader.</font></b><br/><br/>
		/// See <see cref="IBrivelinLoader.BugStack"/> for further information about this member.
		/// </summary>
		/// <value>The exception stack</value>
		/// <seealso cref="IBrivelinLoader.BugStack"/>
		/// <seealso cref="ExceptionStack"/>
		public ExceptionStack BugStack
		{
			get { return m_BugStack; }
		}

		#endregion
		#region --- IDocumentLoader Interface ---

		/// <summary>
		/// <b><font color=#000080>Loads a <see cref="Document"/> from a project file.</font></b><br/><br/>
		/// See <see cref="IDocumentLoader.Load(String, EventHandlerList)"/> for further information about this member.
		/// </summary>
		/// <param name="fileName">The file name of the project to load</param>
		/// <param name="documentDelegates">May contain several document delegates</param>
		/// <returns>A <see cref="Document"/> from the project file specified</returns>
		/// <seealso cref="IDocumentLoader.Load(String, EventHandlerList)"/>
		/// <seealso cref="DocumentCreatingEventHandler"/>
		/// <seealso cref="DocumentCreatedEventHandler"/>
		public virtual Document Load(string fileName, EventHandlerList documentDelegates)
		{
			Stream stream = null;
			m_BugStack.Reset();

			try
			{
				if(File.Exists(fileName) == false)
				{
					throw new BaseUserException("File not found.", ResourceHelper.GetString("msgDocumentFileNotFound") + Environment.NewLine + "(" + fileName + ")");
				}

				/*
				 * load file
				 */
				stream = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				Document doc = ((IDocumentLoader)this).Load( stream, documentDelegates );
				stream.Close();

				if(doc != null)
				{
					doc.DocumentFileName = fileName;
				}

				return doc;
			}
			catch(Exception ex)
			{
				Brivelin.PrilaZo.Logging.Log(this, "Load", ex, LoggingType.Warning);
				this.PushException(ex);
				m_BugStack.ProcessAborted = true;
				if(stream != null)
				{
					stream.Close();
				}
				return null;
			}
		}

		/// <summary>
		/// <b><font color=#000080>Loads a <see cref="Document"/> from a stream.</font></b><br/><br/>
		/// See <see cref="IDocumentLoader.Load(Stream, EventHandlerList)"/> for further information about this member.
		/// </summary>
		/// <param name="inStream">The stream to load from</param>
		/// <param name="documentDelegates">May contain several document delegates</param>
		/// <returns>A <see cref="Document"/> from the stream specified</returns>
		/// <seealso cref="IDocumentLoader.Load(Stream, EventHandlerList)"/>
		/// <seealso cref="DocumentCreatingEventHandler"/>
		/// <seealso cref="DocumentCreatedEventHandler"/>
		public virtual Document Load(Stream inStream, EventHandlerList documentDelegates)
		{
			long oldPosition = inStream.Position;
			int nFoilCount;
			int nObjCount;
			Document doc = null;

			m_BugStack.Reset();

			m_UserCancel = false;

			/*
			 * create progress dialog
			 */
			this.m_ProgressDialog = new CyProgressDialog();
			m_ProgressDialog.ShowBothBars = false;
			m_ProgressDialog.CancelClicked += new EventHandler(CbProgressCancelClicked);
			m_ProgressDialog.Show(Application.MDIWindow);

			m_ProgressDialog.Text = ResourceHelper.GetString("strDocLoadProgressTitle");
			m_ProgressDialog.OverallText = ResourceHelper.GetString("strDocLoadProgressInitializing");

			SerializationContextBackup contextBackup = SerializationContext.BackupContext();

			try
			{
				m_PostProcessData.Clear();

				nFoilCount = 0;
				nObjCount = 0;

				using(BrivelinFile file = new BrivelinFile())
				{
					if(file.Read(inStream) == false)
					{
						throw new BaseException("Reading the document's stream failed.");
					}

					if(CheckFileSignature(file) == false)
					{
						throw new BaseUserException("File not compatible with this version.", ResourceHelper.GetString("msgProjectFileNotCompatible"));
					}

					#region initialize serialization context
					StreamingContext streamingContext = Brivelin.PrilaZo.Serialization.Util.DefaultFormatter.Context;
					SerializationContext context = streamingContext.Context as SerializationContext;

					if(context != null)
					{
						context.CurrentLoader = this;
						context.CurrentWriter = null;
						context.CurrentBugStack = this.m_BugStack;
						context.FileVersionHigh = file.Header.VersionHigh;
						context.FileVersionLow = file.Header.VersionLow;

						context.CachedImages.Clear();
					}
					#endregion

					int nChunkNum = 1;
					m_ProgressDialog.OverallMaximum = file.Chunks.Count;
					CheckProgressCancelled();

					BFoil currFoil = null;
					BGroup currGroup = null;
					BaseObject currObject = null;

					#region process chunks
					foreach(FileChunk chunk in file.Chunks)
					{
						m_ProgressDialog.OverallValue = nChunkNum;
						CheckProgressCancelled();
						m_ProgressDialog.OverallText = string.Format(
							"{0} ({1}/{2})",
							ResourceHelper.GetString("strDocLoadProgressChunk"),
							nChunkNum,
							file.Chunks.Count);
						CheckProgressCancelled();

						if(chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_DOC)
						{
							doc = ReadDocumentChunk(chunk, file.Header);

							if(doc == null)
							{
								throw new BaseNullReferenceException("Reading a document chunk failed.");
							}
							
							DocumentCancelEventArgs e = new DocumentCancelEventArgs(doc, m_BugStack);
							DocumentCancelEventHandler handler = documentDelegates["DocumentLoading"] as DocumentCancelEventHandler;

							if(handler != null)
							{
								handler(e);
							}

							if(e.Cancel)
							{
								inStream.Position = oldPosition;

								return null;
							}

							// this chunk is only for reading the document version!
							// it is not stored in pfoil or pgroup!
							nChunkNum++;
							continue;
						}
						else if(chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_BFOIL)
						{
							currFoil = ReadBFoilChunk(chunk, doc);

							if((currFoil != null) && (doc != null))
							{
								currFoil.Document = doc;
								doc.DocumentGroup.AddBaseObject(currFoil);
								nFoilCount++;
							}
							else
							{
								throw new BaseNullReferenceException("Reading a foil chunk failed.");
							}
						}
						else if(chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_BGROUP)
						{
							currGroup = ReadBGroupChunk(chunk, doc);

							if((currGroup != null) && (currFoil != null))
							{
								currGroup.Document = doc;
								currFoil.AddBaseObject(currGroup);
								nObjCount++;
							}
						}
						else if(chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_BASEOBJECT)
						{
							int nBugCount = this.m_BugStack.Exceptions.Count;
							currObject = ReadBaseObjectChunk(chunk);

							if((currObject != null) && (currFoil != null))
							{
								currObject.Document = doc;
								currFoil.AddBaseObject(currObject);
								nObjCount++;
							}
							else if(currFoil != null)
							{
								// if currObject == null push chunk on stack to recover it later!
								if(currFoil.BaseObjectsFileChunks == null)
								{
									currFoil.BaseObjectsFileChunks = new FileChunkList();
								}

								FileChunk objChunk = (FileChunk)chunk.Clone();

								if(this.m_BugStack.HasErrors && (this.m_BugStack.Exceptions.Count > nBugCount))
								{
									IDocumentException docEx = this.m_BugStack.Exceptions.Peek() as IDocumentException;

									if(docEx != null)
									{
										docEx.Foil = currFoil;
										docEx.FileChunk = objChunk;
									}
								}

								currFoil.BaseObjectsFileChunks.Add(objChunk);
							}
						}
						else if(chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_MATERIAL)
						{
							MaterialCreationData data = new MaterialCreationData();

							data.Material = CygFile.DecodeMaterialChunk(chunk, out data.MaterialGuid, out data.TextureGuid, out data.NormalGuid, out data.NameGuid, true, out data.AlreadyLoaded);

							m_PostProcessData.Materials.Add(data);
						}
						else if(chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_TEXTURE)
						{
							Guid guid = Guid.Empty;
							string strParam = null;
							ITexture texture = CygFile.DecodeTextureChunk(chunk, out guid, true, out strParam);

							if(texture != null)
							{
								SceneManager.AddTexture(texture);
							}
							else
							{
								FileChunk texChunk = (FileChunk)chunk.Clone();
								ImageFileNotFoundException ex = new ImageFileNotFoundException("Texture file not found.", strParam);
								ex.FileChunk = texChunk;
								this.m_BugStack.Exceptions.Push(ex);
							}
						}
						else if(chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_STRINGS)
						{
							DictionaryEntryList strings = BrivelinFile.DecodeStringChunk(chunk);

							if(m_PostProcessData.StringTable == null)
							{
								m_PostProcessData.StringTable = strings;
							}
							else
							{
								m_PostProcessData.StringTable.AddRange(strings);
							}
						}
						else if(chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_IMAGECACHE)
						{
							Singleton<ImageCache>.Instance.DecodeImageCacheChunk(chunk);
						}

						nChunkNum++;
					}
					#endregion
				}

				#region Post processing
				if(doc != null)
				{
					// check for view count limit
					foreach(System.Collections.Generic.KeyValuePair<Type,int> entry in Application.BaseObjectLimits)
					{
						doc.CheckBaseObjectLimit(entry.Key, true, 0);
					}

					MissingFilesData tools = new MissingFilesData(doc, this);
					tools.ShowMissingFileDialog(m_ProgressDialog);

					bool viewWasEnabled = doc.DisableAllViewMans(ViewManEnableToggleFlags.WaitCursor);

					m_PostProcessData.DoPostProcessing(this);

					BFoilInternal internalFoil = null;

					foreach(BaseObject obj in doc.DocumentGroup.BaseObjectList)
					{
						internalFoil = obj as BFoilInternal;

						if(internalFoil != null)
						{
							break;
						}
					}

					if(internalFoil == null)
					{
						internalFoil = new BFoilInternal(doc, "Internal", new WorkingPlane("Internal"));
						doc.AddFoil( internalFoil, true );
						nFoilCount++;
					}

					int nPass = 1;
					m_ProgressDialog.OverallMaximum = nFoilCount + nObjCount;
					CheckProgressCancelled();

					System.Collections.Generic.List<Guid> allChildTexts = new System.Collections.Generic.List<Guid>();

					foreach(BFoil foil in doc.DocumentGroup.BaseObjectList)
					{
						m_ProgressDialog.OverallText = string.Format(
							"{0} ({1}/{2})",
							ResourceHelper.GetString("strDocLoadProgressReferences"),
							nPass,
							m_ProgressDialog.OverallMaximum);
						CheckProgressCancelled();
						m_ProgressDialog.OverallValue = nPass;
						CheckProgressCancelled();
						try
						{
							foil.OnReconstructReferences();
						}
						catch(Exception ex)
						{
							Brivelin.PrilaZo.Logging.Log(this, "Load(Stream, EventHandlerList), foil.OnReconstructReferences()", ex, LoggingType.Warning);
						}

						nPass++;

						foreach(BaseObject obj in foil.BaseObjectList)
						{
							m_ProgressDialog.OverallText = string.Format(
								"{0} ({1}/{2})",
								ResourceHelper.GetString("strDocLoadProgressReferences"),
								nPass,
								m_ProgressDialog.OverallMaximum);
							CheckProgressCancelled();
							m_ProgressDialog.OverallValue = nPass;
							CheckProgressCancelled();
							try
							{
								if(obj is BChildText)
								{
									if(allChildTexts.Contains(obj.ObjectGuid))
									{
										(obj as BChildText).ChangeGuid();
									}
									else
									{
										allChildTexts.Add(obj.ObjectGuid);
									}
								}

								obj.OnReconstructReferences();
							}
							catch(Exception ex)
							{
								Brivelin.PrilaZo.Logging.Log(this, "Load(Stream, EventHandlerList), baseObject.OnReconstructReferences()", ex, LoggingType.Warning);
							}

							nPass++;
						}

						foil.SeparatedChildList = null;
					}

					doc.SeparatedChildList = null;

					nPass = 1;
					m_ProgressDialog.OverallMaximum = nObjCount;
					CheckProgressCancelled();

					foreach(BFoil foil in doc.DocumentGroup.BaseObjectList)
					{
						foreach(BaseObject obj in foil.BaseObjectList)
						{
							m_ProgressDialog.OverallText = string.Format(
								"{0} ({1}/{2})",
								ResourceHelper.GetString("strDocLoadProgressGeometries"),
								nPass,
								m_ProgressDialog.OverallMaximum);
							CheckProgressCancelled();
							m_ProgressDialog.OverallValue = nPass;
							CheckProgressCancelled();
							BConstructionalElement constElem = obj as BConstructionalElement;

							if(constElem != null)
							{
								try
								{
									constElem.OnReconstructSolidGeometry();
								}
								catch(Exception ex)
								{
									Brivelin.PrilaZo.Logging.Log(this, "Load(Stream, EventHandlerList), constructionalElement.OnReconstructSolidGeometry()", ex, LoggingType.Warning);
								}
							}

							nPass++;
						}
					}

					nPass = 1;
					m_ProgressDialog.OverallMaximum = doc.ViewManContainer.Count + nFoilCount + nObjCount;
					CheckProgressCancelled();

					foreach(ViewMan viewMan in doc.ViewManContainer)
					{
						m_ProgressDialog.OverallText = string.Format(
							"{0} ({1}/{2})",
							ResourceHelper.GetString("strDocLoadProgressFinishing"),
							nPass,
							m_ProgressDialog.OverallMaximum);
						CheckProgressCancelled();
						m_ProgressDialog.OverallValue = nPass;
						CheckProgressCancelled();

						try
						{
							viewMan.OnDeserializationFinished();
						}
						catch(Exception ex)
						{
							Brivelin.PrilaZo.Logging.Log(this, "Load(Stream, EventHandlerList), viewMan.OnDeserializationFinished()", ex, LoggingType.Warning);
						}

						nPass++;
					}

					foreach(BFoil foil in doc.DocumentGroup.BaseObjectList)
					{
						m_ProgressDialog.OverallText = string.Format(
							"{0} ({1}/{2})",
							ResourceHelper.GetString("strDocLoadProgressFinishing"),
							nPass,
							m_ProgressDialog.OverallMaximum);
						CheckProgressCancelled();
						m_ProgressDialog.OverallValue = nPass;
						CheckProgressCancelled();
						try
						{
							foil.OnDeserializationFinished();
						}
						catch(Exception ex)
						{
							Brivelin.PrilaZo.Logging.Log(this, "Load(Stream, EventHandlerList), foil.OnDeserializationFinished()", ex, LoggingType.Warning);
						}

						nPass++;

						// A roof rebuilt here may take its children (wind zones) out of the foil.
						foreach(BaseObject obj in BaseObjectCollList.ReadOnly(foil.BaseObjectList))
						{
							m_ProgressDialog.OverallText = string.Format(
								"{0} ({1}/{2})",
								ResourceHelper.GetString("strDocLoadProgressFinishing"),
								nPass,
								m_ProgressDialog.OverallMaximum);
							CheckProgressCancelled();
							m_ProgressDialog.OverallValue = nPass;
							CheckProgressCancelled();
							try
							{
								obj.OnDeserializationFinished();
							}
							catch(Exception ex)
							{
								Brivelin.PrilaZo.Logging.Log(this, "Load(Stream, EventHandlerList), baseObject.OnDeserializationFinished()", ex, LoggingType.Warning);
							}

							nPass++;
						}
					}

					if(doc.Views.Count == 0)
					{
						BaseObjectCollList foils = doc.GetSelectableFoils();

						if((foils != null) && (foils.Count > 0))
						{
							DocumentManager docMan = Application.DocManager as DocumentManager;

							if(docMan != null)
							{
								docMan.CreateTopView(doc, foils[0] as BFoil);
							}
						}
					}

					// remove view managers that doesn't have its own views and cannot create them
					ViewManCollList removeMans = null;
					foreach(ViewMan vm in doc.ViewManContainer)
					{
						if(vm.Count == 0)
						{
							if(removeMans == null)
							{
								removeMans = new ViewManCollList();
							}

							removeMans.Add(vm);
						}
						else
						{
							ViewManPlan vmp = vm as ViewManPlan;

							if(vmp != null)
							{
								vmp.ValidateVisibilities();
							}
						}
					}

					if(removeMans != null)
					{
						Logging.Log(this, "Load", "Removing invalid view managers!", LoggingType.Debug);
						foreach(ViewMan vm in removeMans)
						{
							doc.ViewManContainer.Remove(vm);
						}
					}

					try
					{
						DocumentEventHandler docDelegate = documentDelegates["DocumentDeserialized"] as DocumentEventHandler;

						if(docDelegate != null)
						{
							docDelegate(new DocumentEventArgs(doc));
						}
					}
					catch(Exception ex)
					{
						PushException(ex);
					}
					finally
					{
						PostProcessData.InsertAllObjects(doc, this);

						if(viewWasEnabled)
						{
							doc.EnableAllViewMans(true);
						}
					}
				}
				#endregion

				return doc;
			}
			catch(ProgressAbortException ex)
			{
				Logging.Log(this, "Load", ex, LoggingType.Info);
				m_BugStack.ProcessAborted = true;
				CloseDocumentViews(doc);
				inStream.Position = oldPosition;
			}
			catch(Exception ex)
			{
				Brivelin.PrilaZo.Logging.Log(this, "Load", ex, LoggingType.Warning);
				this.PushException(ex);
				m_BugStack.ProcessAborted = true;
				CloseDocumentViews(doc);
				inStream.Position = oldPosition;
			}
			finally
			{
				m_ProgressDialog.Close();

				if(contextBackup != null)
				{
					contextBackup.Restore();
				}
			}

			return null;
		}

		#endregion

		internal CyProgressDialog ProgressDialog
		{
			get { return m_ProgressDialog; }
		}
		
		/// <summary>
		/// The progress dialog of the running load; the post processing steps report through it.
		/// </summary>
		internal CyProgressDialog progressDialogData
		{
			get { return m_ProgressDialog; }
		}

		/// <summary>
		/// Lets the progress dialog paint and take the user's cancel click during a long step,
		/// then stops the load if the user cancelled.
		/// </summary>
		internal void DoNonBlockingEvents()
		{
			System.Windows.Forms.Application.DoEvents();
			CheckProgressCancelled();
		}

		internal void CheckProgressCancelled()
		{
			if(m_UserCancel)
			{
				throw new ProgressAbortException();
			}
		}

		private void CbProgressCancelClicked(Object sender, EventArgs e)
		{
			m_UserCancel = true;
		}

		/// <summary>
		/// Reads a document chunk
		/// </summary>
		/// <param name="chunk">The chunk to read</param>
		/// <param name="fileHeader">The file header</param>
		/// <returns>A document</returns>
		/// <seealso cref="IFileChunk"/>
		/// <seealso cref="DocumentCreatingEventHandler"/>
		/// <seealso cref="BrivelinFile"/>
		/// <seealso cref="Document"/>
		private Document ReadDocumentChunk(IFileChunk chunk, BrivelinHeader fileHeader)
		{
			try
			{
				BinaryReader reader = ((FileChunk)chunk).OpenRead();
				int nLength = reader.ReadInt32();

				// very important line for chunked reading the file
				MemoryStream objStream = new MemoryStream(reader.ReadBytes(nLength));

				Document doc = (Document)Brivelin.PrilaZo.Serialization.Util.DefaultFormatter.Deserialize(objStream);

				objStream.Close();
				((FileChunk)chunk).Close();

				if(doc != null)
				{
					doc.StoreVersion(fileHeader.VersionHigh, fileHeader.VersionLow);
				}

				return doc;
			}
			catch(Exception ex)
			{
				Logging.Log(this, "ReadDocumentChunk", ex, LoggingType.Warning);
				this.PushException(ex);
				((FileChunk)chunk).Close();
				return null;
			}
		}

		/// <summary>
		/// Reads a BFoil chunk
		/// </summary>
		/// <param name="chunk">The chunk to read</param>
		/// <param name="doc">A reference to a document</param>
		/// <returns>A BFoil</returns>		
		/// <seealso cref="IFileChunk"/>
		/// <seealso cref="BrivelinFile"/>
		private BFoil ReadBFoilChunk(IFileChunk chunk, Document doc)
		{
			if(doc == null)
			{
				throw new BaseArgumentNullException("docReference", "Trying to read a foil chunk without a document!");
			}
			
			try
			{
				BinaryReader reader = ((FileChunk)chunk).OpenRead();
				int nLength = reader.ReadInt32();
				
				// very important line for chunked reading the file
				MemoryStream objStream = new MemoryStream(reader.ReadBytes(nLength));
				
				BFoil foil = (BFoil)Brivelin.PrilaZo.Serialization.Util.DefaultFormatter.Deserialize(objStream);

				objStream.Close();

				((FileChunk)chunk).Close();

				return foil;
			}
			catch(InvalidCastException ex)
			{
				if(GlobalConfig.LoggingLevel == LoggingLevelType.Debug)
				{
					Logging.Log(this, ex);
				}
				
				return new BFoilUnknown(doc, (FileChunk)chunk);
			}
			catch(SerializationException ex)
			{
				if(GlobalConfig.LoggingLevel == LoggingLevelType.Debug)
				{
					Logging.Log(this, "ReadBFoilChunk", ex, LoggingType.Warning);
				}
				
				return new BFoilUnknown(doc, (FileChunk)chunk);
			}
			catch(Exception ex)
			{
				Logging.Log(this, "ReadBFoilChunk", ex, LoggingType.Warning);
				this.PushException(ex);
				((FileChunk)chunk).Close();
				return null;
			}
		}

		/// <summary>
		/// Reads a BGroup chunk
		/// </summary>
		/// <param name="chunk">The chunk to read</param>
		/// <param name="doc">A reference to a document</param>
		/// <returns>A BGroup</returns>
		/// <seealso cref="IFileChunk"/>
		/// <seealso cref="BrivelinFile"/>
		private BGroup ReadBGroupChunk(IFileChunk chunk, Document doc)
		{
			if(doc == null)
			{
				throw new BaseArgumentNullException("docReference", "Trying to read a group chunk without a document!");
			}

			try
			{
				BinaryReader reader = ((FileChunk)chunk).OpenRead();
				int nLength = reader.ReadInt32();
				
				// very important line for chunked reading the file
				MemoryStream objStream = new MemoryStream(reader.ReadBytes(nLength));

				BGroup group = (BGroup)Brivelin.PrilaZo.Serialization.Util.DefaultFormatter.Deserialize(objStream);

				objStream.Close();

				((FileChunk)chunk).Close();
				return group;
			}
			catch(Exception ex)
			{
				Logging.Log(this, "ReadBGroupChunk", ex, LoggingType.Warning);
				this.PushException(ex);
				((FileChunk)chunk).Close();
				return null;
			}
		}

		/// <summary>
		/// Reads a BaseObject chunk
		/// </summary>
		/// <param name="chunk">The chunk to read</param>
		/// <returns>A BaseObject</returns>
		/// <seealso cref="IFileChunk"/>
		/// <seealso cref="BrivelinFile"/>
		private BaseObject ReadBaseObjectChunk(IFileChunk chunk)
		{
			string strObjectName = string.Empty;
			
			try
			{
				BinaryReader reader = ((FileChunk)chunk).OpenRead();
				strObjectName = reader.ReadString();
				int nLength = reader.ReadInt32();

				// very important line for chunked reading the file
				MemoryStream objStream = new MemoryStream(reader.ReadBytes(nLength));

				BaseObject obj = (BaseObject)Brivelin.PrilaZo.Serialization.Util.DefaultFormatter.Deserialize(objStream);

				objStream.Close();

				return obj;
			}
			catch(InvalidCastException ex)
			{
				if(GlobalConfig.LoggingLevel == LoggingLevelType.Debug)
				{
					Logging.Log(this, ex);
				}
				
				return null;
			}
			catch(SerializationException ex)
			{
				if(GlobalConfig.LoggingLevel == LoggingLevelType.Debug)
				{
					Logging.Log(this, "ReadBaseObjectChunk(-> " + strObjectName + ")", ex, LoggingType.Warning);
				}

				return null;
			}
			catch(Exception ex)
			{
				Logging.Log(this, "ReadBaseObjectChunk(-> " + strObjectName + ")", ex, LoggingType.Warning);
				this.PushException(ex);
				return null;
			}
			finally
			{
				((FileChunk)chunk).Close();
			}
		}

		private void PushException(Exception ex)
		{
			if((m_BugStack == null) || (ex == null))
			{
				return;
			}
			
			if(ex.InnerException != null)
			{
				m_BugStack.Exceptions.Push(ex.InnerException);
			}
			else
			{
				m_BugStack.Exceptions.Push(ex);
			}
		}

		#region --- Internals ---
		/// <summary>
		/// Checks if a serialization context was created by a document loader.
		/// </summary>
		/// <param name="context">The serialization context to check</param>
		/// <param name="minVersionHigh">The required minimum file version high</param>
		/// <param name="minVersionLow">The required minimum file version low</param>
		/// <returns><b>True</b> if the context was created by a document loader, otherwise <b>false</b></returns>
		/// <seealso cref="SerializationContext"/>
		/// <seealso cref="DocumentLoader"/>
		public static bool CheckFileVersion(StreamingContext context, int minVersionHigh, int minVersionLow)
		{
			SerializationContext cont = context.Context as SerializationContext;

			return ((cont != null) && (cont.CurrentLoader is DocumentLoader) && ((cont.FileVersionLow >= minVersionLow && cont.FileVersionHigh >= minVersionHigh) || cont.FileVersionHigh > minVersionHigh));
		}

		/// <summary>
		/// Closes all views of a document save, without removing the document!
		/// </summary>
		/// <param name="doc">The document to remove the views from</param>
		public static void CloseDocumentViews(Document doc)
		{
			if(doc == null)
			{
				return;
			}

			s_ClosingDocument = doc;

			try
			{
				int count = doc.Views.Count;
				while(doc.Views.Count > 0 && count > 0)
				{
					IView removeView = doc.Views[0];

					if(removeView.ViewMap != null && removeView.ViewMap.ViewMan != null)
					{
						doc.RemoveViewMan(removeView.ViewMap.ViewMan);
					}

					Application.MDIParent.CloseView(removeView);

					count--;
				}
			}
			finally
			{
				s_ClosingDocument = null;
			}
		}

		public static bool IsClosingDocument(Document doc)
		{
			return object.ReferenceEquals(s_ClosingDocument, doc);
		}

		private static bool CheckFileSignature(BrivelinFile file)
		{
			if(file == null || file.Header == null)
			{
				return false;
			}

			return (file.Header.Signature == BrivelinChunkIDs.CYG_CHUNK_ID_CYP_FILEHEAD);
		}
		#endregion
	}
}
