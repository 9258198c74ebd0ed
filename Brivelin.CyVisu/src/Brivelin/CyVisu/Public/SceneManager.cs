using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

using App.Cameras;
using App.Rendering;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.SceneLighting;
using Brivelin.CyVisu.SceneMaterials;
using Brivelin.Preview;
using SceneGraphs;

namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// Provides the central management facilities for the engine.
	/// </summary>
	/// <threadsafety static="false" instance="false"/>
	public sealed class SceneManager
	{
		#region Fields
		// STARTUP
		//
		private static bool initDone = false;


		// MATERIALS
		//
		private static readonly MaterialDictionary materialList = new MaterialDictionary();
		private static readonly MaterialFactoryList materialFactoryList = new MaterialFactoryList();

		private static IMaterial theDefaultMaterial = null;
		private static IMaterial theSelectionMaterial = null;
		private static IMaterial theTransparentMaterial = null;
		private static IMaterial theHighlightMaterial = null;
		private static IMaterial theCustomMaterial = null;


		// TEXTURES
		//
		private static readonly TextureDictionary textureList = new TextureDictionary();
		private static readonly TextureFactoryList textureFactoryList = new TextureFactoryList();


		// SCENE NODES
		//
		private static readonly SceneNodeDictionary nodeList = new SceneNodeDictionary();
		private static readonly SceneNodeFactoryList nodeFactoryList = new SceneNodeFactoryList();


		// RENDERERS
		//
		private static readonly RendererList rendererList = new RendererList();
		private static readonly RendererFactoryList rendererFactoryList = new RendererFactoryList();


		// SCENE GRAPHS
		//
		private static readonly SceneGraphList sceneGraphList = new SceneGraphList();


		// LOCKING
		//
		private static Kernel32Api.CRITICAL_SECTION renderLock;
		private static bool firstRenderLock = true;
		#endregion


		#region Properties
		/// <summary>
		/// Gets a special default material which can not be deleted.
		/// </summary>
		public static IMaterial DefaultMaterial
		{
			get { return theDefaultMaterial; }
		}

		/// <summary>
		/// Gets a special selection material which can not be deleted.
		/// </summary>
		public static IMaterial SelectionMaterial
		{
			get { return theSelectionMaterial; }
		}

		/// <summary>
		/// Gets a special transparent material which can not be deleted.
		/// </summary>
		public static IMaterial TransparentMaterial
		{
			get { return theTransparentMaterial; }
		}

		/// <summary>
		/// Gets a special highlight material which can not be deleted.
		/// </summary>
		public static IMaterial HighlightMaterial
		{
			get { return theHighlightMaterial; }
		}

		/// <summary>
		/// Gets a special material which can not be deleted.
		/// </summary>
		public static IMaterial CustomMaterial
		{
			get { return theCustomMaterial; }
		}

		/// <summary>
		/// Gets the list of all registered renderers.
		/// </summary>
		public static RendererList Renderers
		{
			get { return RendererList.ReadOnly( rendererList ); }
		}

		/// <summary>
		/// Gets the list of all registered scene graphs.
		/// </summary>
		public static SceneGraphList SceneGraphs
		{
			get { return SceneGraphList.ReadOnly( sceneGraphList ); }
		}
		#endregion

		private SceneManager()
		{}

		#region Material Factory Methods
		/// <summary>
		/// Returns an installed material plug-in.
		/// This is a plug-in that can create appropriate instances of the IMaterial interface.
		/// Normally not needed.
		/// </summary>
		/// <param name="factoryName">The factory name of the material plug-in.</param>
		/// <returns>
		/// Returns a pointer to the plug-in, otherwise returns null, if the plug-in coundn't be found.
		/// </returns>
		public static IMaterialFactory FindMaterialFactory( string factoryName )
		{
			try
			{
				foreach( IMaterialFactory factory in materialFactoryList )
				{
					if( factory != null && string.Compare( factory.Name, factoryName, true ) == 0 )
						return factory;
				}

				return null;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Registers a material plug-in.
		/// This is a plug-in that can create appropriate instances of the IMaterial interface.
		/// Normally not needed.
		/// </summary>
		/// <param name="factory">A pointer to a material plug-in.</param>
		public static void RegisterMaterialFactory( IMaterialFactory factory )
		{
			try
			{
				if( factory == null )
					throw new BaseArgumentNullException( "factory" );

				// Names are unique in a case-insensitive way. A second factory with the same name
				// is silently ignored, not replaced.
				if( FindMaterialFactory( factory.Name ) != null )
					return;

				materialFactoryList.Add( factory );
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.RegisterMaterialFactory", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Unregisters a material plug-in.
		/// This is a plug-in that can create appropriate instances of the IMaterial interface.
		/// Normally not needed.
		/// </summary>
		/// <param name="factoryName">The factory name of the material plug-in.</param>
		/// <returns>
		/// Returns a pointer to the plug-in, otherwise returns null, if the plug-in coundn't be found.
		/// </returns>
		public static IMaterialFactory UnregisterMaterialFactory( string factoryName )
		{
			try
			{
				// Empty and null names are both treated as missing. The exception is caught and
				// the method returns null.
				if( factoryName == null || factoryName == string.Empty )
					throw new BaseArgumentNullException( "factoryName" );
				IMaterialFactory factory = FindMaterialFactory( factoryName );
				if( factory == null )
					return null;

				materialFactoryList.Remove( factory );

				return factory;
			}
			catch
			{ return null; }
		}
		#endregion

		#region Material Methods
		/// <summary>
		/// Creates a material.
		/// </summary>
		/// <param name="factoryName">The factory name of the material plug-in.</param>
		/// <returns>If successful returns a pointer to the new object, otherwise returns null.</returns>
		public static IMaterial CreateMaterial( string factoryName )
		{
			try
			{
				IMaterialFactory factory = FindMaterialFactory( factoryName );
				if( factory == null )
					return null;

				IMaterial mat = factory.CreateMaterial();
				if( mat == null )
					return null;

				// The new material is registered under its GUID. A duplicate GUID makes Add throw,
				// and the method then returns null.
				materialList.Add( mat.GUID, mat );

				return mat;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Creates a base material.
		/// </summary>
		/// <returns>
		/// Returns a new base material and adds it to the Scene Manager's list, otherwise returns null. 
		/// </returns>
		public static IMaterial CreateBaseMaterial()
		{
			try
			{
				return SceneManager.CreateMaterial( "BaseMaterial" );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Loads a material from a file.
		/// </summary>
		/// <param name="fileName">Points to the filename.</param>
		/// <returns>
		/// Returns the pointer to the loaded material, otherwise returns null, if the material coundn't be loaded.
		/// </returns>
		public static IMaterial LoadMaterial( string fileName )
		{
			try
			{
				if( PathListItem.IsRelativePath( fileName ) )
					fileName = IOManager.IORegistry[ CyFileType.Material ].DefaultPaths.GetAbsolutePath( fileName );
				ILoader loader = IOManager.IORegistry[ CyFileType.Material ].FindLoaderByExtension( fileName );
				if( loader == null || !( loader is IMaterialLoader ) )
					return null;

				return ( loader as IMaterialLoader ).Load( fileName );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Loads a material from an opened stream.
		/// </summary>
		/// <param name="inStream">The opened stream.</param>
		/// <param name="ext">The file extension by which the loader is determined.</param>
		/// <returns>
		/// Returns the pointer to the loaded material, otherwise returns null, if the material coundn't be loaded.
		/// </returns>
		public static IMaterial LoadMaterial( Stream inStream, string ext )
		{
			try
			{
				// The "x" prefix turns a bare extension such as ".png" into a name that the
				// extension lookup can parse. It assumes ext includes its dot.
				ILoader loader = IOManager.IORegistry[ CyFileType.Material ].FindLoaderByExtension( "x" + ext );
				if( loader == null || !( loader is IMaterialLoader ) )
					return null;

				return ( loader as IMaterialLoader ).Load( inStream );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Writes a material to a file.
		/// </summary>
		/// <param name="mat">A pointer to the material.</param>
		/// <param name="fileName">Points to the filename.</param>
		/// <returns>Returns TRUE if successful, otherwise FALSE.</returns>
		public static bool WriteMaterial( IMaterial mat, string fileName )
		{
			try
			{
				IWriter writer = IOManager.IORegistry[ CyFileType.Material ].FindWriterByExtension( fileName );
				if( writer == null || !( writer is IMaterialWriter ) )
					return false;

				return ( writer as IMaterialWriter ).Write( mat, fileName );
			}
			catch
			{ return false; }
		}

		/// <summary>
		/// Writes a material to an opened stream.
		/// </summary>
		/// <param name="mat">A pointer to the material.</param>
		/// <param name="inStream">The opened stream.</param>
		/// <param name="ext">The file extension by which the writer is determined.</param>
		/// <returns>Returns TRUE if successful, otherwise FALSE.</returns>
		public static bool WriteMaterial( IMaterial mat, Stream inStream, string ext )
		{
			try
			{
				IWriter writer = IOManager.IORegistry[ CyFileType.Material ].FindWriterByExtension( "x" + ext );
				if( writer == null || !( writer is IMaterialWriter ) )
					return false;

				return ( writer as IMaterialWriter ).Write( mat, inStream );
			}
			catch
			{ return false; }
		}

		/// <summary>
		/// Adds a material to the internal list.
		/// </summary>
		/// <param name="theMat">A pointer to the material.</param>
		public static void AddMaterial( IMaterial theMat )
		{
			try
			{
				if( theMat == null )
					throw new BaseArgumentNullException( "theMat" );

				// A repeated add is a no-op keyed by GUID, even if it is a different instance.
				if( materialList.ContainsKey( theMat.GUID ) )
					return;

				materialList.Add( theMat.GUID, theMat );
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.AddMaterial", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Decreases the reference counter of a material.
		/// THIS FUNCTION MAY ONLY BE CALLED BY THE ENGINE!
		/// </summary>
		/// <param name="theMaterial">A pointer to the material.</param>
		public static void DisposeMaterial( IMaterial theMaterial )
		{
			try
			{
				if( theMaterial == null )
					return;

				// Decrease reference count
				theMaterial.ReferenceCount--;
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.DisposeMaterial", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Removes an unreferenced material.
		/// THIS FUNCTION MAY ONLY BE CALLED BY THE ENGINE!
		/// </summary>
		/// <param name="theMaterial">A pointer to the material.</param>
		public static void RemoveMaterial( IMaterial theMaterial )
		{
			try
			{
				if( theMaterial == null )
					return;

				// Internal directly delete
				if( !materialList.ContainsKey( theMaterial.GUID ) )
					return;
				if( theMaterial.LockDispose )
					return;
				if( theMaterial.ReferenceCount > 0 )
					return;

				// Don't delete the special internal materials
				if( theMaterial.GUID == theDefaultMaterial.GUID )
					return;
				if( theMaterial.GUID == theSelectionMaterial.GUID )
					return;
				if( theMaterial.GUID == theTransparentMaterial.GUID )
					return;
				if( theMaterial.GUID == theHighlightMaterial.GUID )
					return;
				if( theMaterial.GUID == theCustomMaterial.GUID )
					return;

				// Dispose textures
				theMaterial.BaseTexture = null;
				theMaterial.NormalMap = null;

				// Remove from list
				materialList.Remove( theMaterial.GUID );
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.RemoveMaterial", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Disposes all unreferenced materials.
		/// THIS FUNCTION MAY ONLY BE CALLED BY THE ENGINE!
		/// </summary>
		public static void DisposeAllMaterials()
		{
			try
			{
				MaterialList disposeList = new MaterialList();
				foreach( KeyValuePair<Guid, IMaterial> pair in materialList )
				{
					// Matches are gathered first and removed in a second pass, because removing
					// from the dictionary while enumerating it would throw.
					if( ( pair.Value.ReferenceCount <= 0 ) &&
						!pair.Value.LockDispose &&
						!( pair.Value.GUID == theDefaultMaterial.GUID ) &&
						!( pair.Value.GUID == theSelectionMaterial.GUID ) &&
						!( pair.Value.GUID == theTransparentMaterial.GUID ) &&
						!( pair.Value.GUID == theHighlightMaterial.GUID ) &&
						!( pair.Value.GUID == theCustomMaterial.GUID ) )
					{
						disposeList.Add( pair.Value );
					}
				}

				foreach( IMaterial mat in disposeList )
				{
					// Dispose textures
					mat.BaseTexture = null;
					mat.NormalMap = null;

					// Remove from list
					materialList.Remove( mat.GUID );
				}
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.DisposeAllMaterials", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Obtains all currently loaded materials.
		/// THIS FUNCTION MAY ONLY BE CALLED BY THE ENGINE!
		/// </summary>
		/// <param name="skipInternal">
		/// If true, internal materials will not get into the list.
		/// </param>
		/// <returns>
		/// Returns a reference to a material list.
		/// </returns>
		public static IMaterialList GetMaterials( bool skipInternal )
		{
			MaterialList matList = new MaterialList();
			foreach( KeyValuePair<Guid, IMaterial> pair in materialList )
			{
				// Only referenced materials are returned, so newly created materials whose count
				// is still zero are left out.
				if( pair.Value.ReferenceCount > 0 )
				{
					if( skipInternal &&
						( ( pair.Value.GUID == theDefaultMaterial.GUID ) ||
						( pair.Value.GUID == theSelectionMaterial.GUID ) ||
						( pair.Value.GUID == theTransparentMaterial.GUID ) ||
						( pair.Value.GUID == theHighlightMaterial.GUID ) ||
						( pair.Value.GUID == theCustomMaterial.GUID ) ) )
					{
						continue;
					}

					matList.Add( pair.Value );
				}
			}

			return matList;
		}

		/// <summary>
		/// Returns a material from its name.
		/// </summary>
		/// <param name="materialName">The name of the material.</param>
		/// <returns>If successful returns the pointer to the object with this name, otherwise returns null.</returns>
		public static IMaterial FindMaterial( string materialName )
		{
			try
			{
				foreach( KeyValuePair<Guid, IMaterial> pair in materialList )
				{
					if( pair.Value.Name == materialName )
						return pair.Value;
				}

				return null;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Returns a material from its GUID.
		/// </summary>
		/// <param name="materialGuid">The GUID of the material.</param>
		/// <returns>If successful returns the pointer to the object with this GUID, otherwise returns null.</returns>
		public static IMaterial FindMaterial( Guid materialGuid )
		{
			try
			{
				IMaterial tmpMat;
				if( materialList.TryGetValue( materialGuid, out tmpMat ) )
					return tmpMat;

				return null;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Called by a material when its GUID has been changed, updates the internal list.
		/// </summary>
		/// <param name="mat">A pointer to the material which's GUID has changed.</param>
		/// <param name="oldGuid">The GUID which the object had before.</param>
		/// <param name="newGuid">The new GUID of the object.</param>
		public static void OnMaterialGuidChanged( IMaterial mat, Guid oldGuid, Guid newGuid )
		{
			// The entry is re-keyed under its new GUID. If another entry already uses newGuid,
			// this material is dropped from the registry instead of overwriting that entry.
			materialList.Remove( oldGuid );
			if( !materialList.ContainsKey( newGuid ) )
				materialList.Add( newGuid, mat );
		}
		#endregion

		#region Texture Factory Methods
		/// <summary>
		/// Returns an installed texture plug-in.
		/// This is a plug-in that can create appropriate instances of the ITexture interface.
		/// Normally not needed.
		/// </summary>
		/// <param name="factoryName">The factory name of the texture plug-in.</param>
		/// <returns>
		/// Returns a pointer to the plug-in, otherwise returns null, if the plug-in coundn't be found.
		/// </returns>
		public static ITextureFactory FindTextureFactory( string factoryName )
		{
			try
			{
				foreach( ITextureFactory factory in textureFactoryList )
				{
					if( factory != null && string.Compare( factory.Name, factoryName, true ) == 0 )
						return factory;
				}

				return null;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Registers a texture plug-in.
		/// This is a plug-in that can create appropriate instances of the ITexture interface.
		/// Normally not needed.
		/// </summary>
		/// <param name="factory">A pointer to a texture plug-in.</param>
		public static void RegisterTextureFactory( ITextureFactory factory )
		{
			try
			{
				if( factory == null )
					throw new BaseArgumentNullException( "factory" );

				if( FindTextureFactory( factory.Name ) != null )
					return;

				textureFactoryList.Add( factory );
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.RegisterTextureFactory", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Unregisters a texture plug-in.
		/// This is a plug-in that can create appropriate instances of the ITexture interface.
		/// Normally not needed.
		/// </summary>
		/// <param name="factoryName">The factory name of the texture plug-in.</param>
		/// <returns>
		/// Returns a pointer to the plug-in, otherwise returns null, if the plug-in coundn't be found.
		/// </returns>
		public static ITextureFactory UnregisterTextureFactory( string factoryName )
		{
			try
			{
				if( factoryName == null || factoryName == string.Empty )
					throw new BaseArgumentNullException( "factoryName" );
				ITextureFactory factory = FindTextureFactory( factoryName );
				if( factory == null )
					return null;

				textureFactoryList.Remove( factory );

				return factory;
			}
			catch
			{ return null; }
		}
		#endregion

		#region Texture Methods
		/// <summary>
		/// Creates a texture.
		/// </summary>
		/// <param name="factoryName">The factory name of the texture plug-in.</param>
		/// <returns>If successful returns a pointer to the new object, otherwise returns null.</returns>
		public static ITexture CreateTexture( string factoryName )
		{
			try
			{
				ITextureFactory factory = FindTextureFactory( factoryName );
				if( factory == null )
					return null;

				ITexture tex = factory.CreateTexture();
				if( tex == null )
					return null;

				textureList.Add( tex.GUID, tex );

				return tex;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Creates a base texture.
		/// </summary>
		/// <returns>
		/// Returns a new base texture and adds it to the Scene Manager's list, otherwise returns null. 
		/// </returns>
		public static ITexture CreateBaseTexture()
		{
			try
			{
				return SceneManager.CreateTexture( "BaseTexture" );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Loads a texture from a file.
		/// </summary>
		/// <param name="fileName">Points to the filename.</param>
		/// <returns>
		/// Returns the pointer to the loaded texture, otherwise returns null, if the texture coundn't be loaded.
		/// </returns>
		public static ITexture LoadTexture( string fileName )
		{
			return LoadTexture( fileName, FileTypeCategoryType.None );
		}
		/// <summary>
		/// Loads a texture from a file.
		/// </summary>
		/// <param name="fileName">Points to the filename.</param>
		/// <returns>
		/// Returns the pointer to the loaded texture, otherwise returns null, if the texture coundn't be loaded.
		/// </returns>
		public static ITexture LoadTexture( string fileName, FileTypeCategoryType fileTypeCategory )
		{
			try
			{
				if( PathListItem.IsRelativePath( fileName ) )
				{
					string relName = fileName;
					if( fileTypeCategory == FileTypeCategoryType.Texture )
						fileName = IOManager.IOCategories[ FileTypeCategoryType.Texture ].DefaultPaths.GetAbsolutePath( fileName );
					else if( fileTypeCategory == FileTypeCategoryType.GlslShader )
						fileName = IOManager.IOCategories[ FileTypeCategoryType.GlslShader ].DefaultPaths.GetAbsolutePath( fileName );

					// The texture-registry default paths are the fallback when no category is
					// given, or when the category lookup produced no path.
					if( ( fileTypeCategory == FileTypeCategoryType.None ) || ( fileName == null ) )
						fileName = IOManager.IORegistry[ CyFileType.Texture ].DefaultPaths.GetAbsolutePath( relName );
				}

				// A texture is reused when an existing one's name matches the absolute path,
				// compared case-insensitively. Textures renamed below to a relative path are not
				// matched by this lookup.
				ITexture tex = FindTexture( fileName );
				if( tex != null )
					return tex;

				ILoader loader = IOManager.IORegistry[ CyFileType.Texture ].FindLoaderByExtension( fileName );
				if( loader == null || !( loader is ITextureLoader ) )
					return null;

				tex = ( loader as ITextureLoader ).Load( fileName );
				if( tex == null )
					return null;

				string texFileName = null;
				if( fileTypeCategory == FileTypeCategoryType.Texture )
					texFileName = IOManager.IOCategories[ FileTypeCategoryType.Texture ].DefaultPaths.GetRelativePath( fileName );
				else if( fileTypeCategory == FileTypeCategoryType.GlslShader )
					texFileName = IOManager.IOCategories[ FileTypeCategoryType.GlslShader ].DefaultPaths.GetRelativePath( fileName );

				if( ( fileTypeCategory == FileTypeCategoryType.None ) || ( texFileName == null ) )
					texFileName = IOManager.IORegistry[ CyFileType.Texture ].DefaultPaths.GetRelativePath( fileName );
				// The stored name prefers the path relative to the default paths and falls back to
				// the absolute path.
				tex.Name = texFileName ?? fileName;

				// An optional images.dat next to the file supplies physical dimensions, keyed by
				// the lower-cased bare file name. A failure while reading it is logged and does
				// not fail the load.
				string imagesDatName = Path.Combine( Path.GetDirectoryName( fileName ), "images.dat" );
				if( File.Exists( imagesDatName ) )
				{
					using( ImageDatabaseFile imgDbf = new ImageDatabaseFile() )
					{
						try
						{
							if( imgDbf.Read( imagesDatName ) )
							{
								string pureName = Path.GetFileName( fileName ).ToLower();
								if( imgDbf.ImageDatabase.ContainsKey( pureName ) )
								{
									ImageData imgData = imgDbf.ImageDatabase[ pureName ];
									if( imgData != null )
									{
										tex.PhysicalWidth = imgData.Width;
										tex.PhysicalHeight = imgData.Height;
									}
								}
							}
						}
						catch( Exception ex )
						{ Logging.Log( null, "SceneManager.LoadTexture(string, FileTypeCategoryType)", ex, LoggingType.FileAndDebug ); }
					}
				}

				return tex;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Loads a texture from an opened stream.
		/// </summary>
		/// <param name="inStream">The opened stream.</param>
		/// <param name="ext">The file extension by which the loader is determined.</param>
		/// <returns>
		/// Returns the pointer to the loaded texture, otherwise returns null, if the texture coundn't be loaded.
		/// </returns>
		public static ITexture LoadTexture( Stream inStream, string ext )
		{
			try
			{
				ILoader loader = IOManager.IORegistry[ CyFileType.Texture ].FindLoaderByExtension( "x" + ext );
				if( loader == null || !( loader is ITextureLoader ) )
					return null;

				ITexture tex = ( loader as ITextureLoader ).Load( inStream );
				// Stream loads register the texture here, unlike file loads in this class. A null
				// result from the loader throws on this line and ends up returning null.
				if( !textureList.ContainsKey( tex.GUID ) )
				{
					textureList.Add( tex.GUID, tex );
				}

				return tex;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Writes a texture to a file.
		/// </summary>
		/// <param name="tex">A pointer to the texture.</param>
		/// <param name="fileName">Points to the filename.</param>
		/// <returns>Returns TRUE if successful, otherwise FALSE.</returns>
		public static bool WriteTexture( ITexture tex, string fileName )
		{
			try
			{
				IWriter writer = IOManager.IORegistry[ CyFileType.Texture ].FindWriterByExtension( fileName );
				if( writer == null || !( writer is ITextureWriter ) )
					return false;

				return ( writer as ITextureWriter ).Write( tex, fileName );
			}
			catch
			{ return false; }
		}

		/// <summary>
		/// Writes a texture to an opened stream.
		/// </summary>
		/// <param name="tex">A pointer to the texture.</param>
		/// <param name="inStream">The opened stream.</param>
		/// <param name="ext">The file extension by which the writer is determined.</param>
		/// <returns>Returns TRUE if successful, otherwise FALSE.</returns>
		public static bool WriteTexture( ITexture tex, Stream inStream, string ext )
		{
			try
			{
				IWriter writer = IOManager.IORegistry[ CyFileType.Texture ].FindWriterByExtension( "x" + ext );
				if( writer == null || !( writer is ITextureWriter ) )
					return false;

				return ( writer as ITextureWriter ).Write( tex, inStream, ext );
			}
			catch
			{ return false; }
		}

		/// <summary>
		/// Adds a texture to the internal list.
		/// </summary>
		/// <param name="theTex">A pointer to the texture.</param>
		public static void AddTexture( ITexture theTex )
		{
			try
			{
				if( theTex == null )
					throw new BaseArgumentNullException( "theTex" );

				if( textureList.ContainsKey( theTex.GUID ) )
					return;

				textureList.Add( theTex.GUID, theTex );
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.AddTexture", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Decreases the reference counter of a texture.
		/// THIS FUNCTION MAY ONLY BE CALLED BY THE ENGINE!
		/// </summary>
		/// <param name="theTexture">A pointer to the texture.</param>
		public static void DisposeTexture( ITexture theTexture )
		{
			try
			{
				if( theTexture == null )
					return;

				// Decrease reference count
				theTexture.ReferenceCount--;
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.DisposeTexture", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Removes an unreferenced texture.
		/// THIS FUNCTION MAY ONLY BE CALLED BY THE ENGINE!
		/// </summary>
		/// <param name="theTexture">A pointer to the texture.</param>
		public static void RemoveTexture( ITexture theTexture )
		{
			try
			{
				if( theTexture == null )
					return;

				// Internal directly delete
				if( theTexture.ReferenceCount > 0 )
					return;
				if( !textureList.ContainsKey( theTexture.GUID ) )
					return;
				if( theTexture.LockDispose )
					return;

				// Renderers are notified before the texture leaves the registry, so they can drop
				// any cached copies while it is still known.
				foreach( IRenderer rend in rendererList )
				{
					if( rend != null )
						rend.TextureDeleted( theTexture );
				}

				// Remove from list
				textureList.Remove( theTexture.GUID );
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.RemoveTexture", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Disposes all unreferenced textures.
		/// THIS FUNCTION MAY ONLY BE CALLED BY THE ENGINE!
		/// </summary>
		public static void DisposeAllTextures()
		{
			try
			{
				TextureList disposeList = new TextureList();
				foreach( KeyValuePair<Guid, ITexture> pair in textureList )
				{
					if( ( pair.Value.ReferenceCount <= 0 ) &&
						!pair.Value.LockDispose )
					{
						disposeList.Add( pair.Value );
					}
				}

				foreach( ITexture tex in disposeList )
				{
					foreach( IRenderer rend in rendererList )
					{
						// Unlike RemoveTexture, there is no null check here. A null renderer
						// throws, and the rest of the batch is skipped after the exception is
						// logged.
						rend.TextureDeleted( tex );
					}

					// Remove from list
					textureList.Remove( tex.GUID );
				}
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.DisposeAllTextures", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Returns a texture from its name.
		/// </summary>
		/// <param name="textureName">The name of the texture.</param>
		/// <returns>If successful returns the pointer to the object with this name, otherwise returns null.</returns>
		public static ITexture FindTexture( string textureName )
		{
			try
			{
				foreach( KeyValuePair<Guid, ITexture> pair in textureList )
				{
					if( string.Compare( pair.Value.Name, textureName, true ) == 0 )
						return pair.Value;
				}

				return null;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Returns a texture from its GUID.
		/// </summary>
		/// <param name="textureGuid">The GUID of the texture.</param>
		/// <returns>If successful returns the pointer to the object with this GUID, otherwise returns null.</returns>
		public static ITexture FindTexture( Guid textureGuid )
		{
			try
			{
				ITexture tmpTex;
				if( textureList.TryGetValue( textureGuid, out tmpTex ) )
					return tmpTex;

				return null;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Obtains all currently loaded textures.
		/// THIS FUNCTION MAY ONLY BE CALLED BY THE ENGINE!
		/// </summary>
		/// <returns>
		/// Returns a reference to a texture list.
		/// </returns>
		public static ITextureList GetTextures()
		{
			TextureList texList = new TextureList();
			foreach( KeyValuePair<Guid, ITexture> pair in textureList )
			{
				if( pair.Value.ReferenceCount > 0 )
				{
					texList.Add( pair.Value );
				}
			}

			return texList;
		}

		/// <summary>
		/// Called by a texture when its GUID has been changed, updates the internal list.
		/// </summary>
		/// <param name="tex">A pointer to the texture which's GUID has changed.</param>
		/// <param name="oldGuid">The GUID which the object had before.</param>
		/// <param name="newGuid">The new GUID of the object.</param>
		public static void OnTextureGuidChanged( ITexture tex, Guid oldGuid, Guid newGuid )
		{
			// Same re-keying rule as for materials: a collision on newGuid leaves this texture
			// unregistered.
			textureList.Remove( oldGuid );
			if( !textureList.ContainsKey( newGuid ) )
				textureList.Add( newGuid, tex );
		}
		#endregion

		#region SceneNode Factory Methods
		/// <summary>
		/// Returns an installed node plug-in.
		/// This is a plug-in that can create appropriate instances of the ISceneNode interface.
		/// Normally not needed.
		/// </summary>
		/// <param name="factoryName">The factory name of the node plug-in.</param>
		/// <returns>
		/// Returns a pointer to the plug-in, otherwise returns null, if the plug-in coundn't be found.
		/// </returns>
		public static ISceneNodeFactory FindSceneNodeFactory( string factoryName )
		{
			try
			{
				foreach( ISceneNodeFactory factory in nodeFactoryList )
				{
					if( factory != null && string.Compare( factory.Name, factoryName, true ) == 0 )
						return factory;
				}

				return null;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Registers a scene node plug-in.
		/// This is a plug-in that can create appropriate instances of the ISceneNode interface.
		/// Normally not needed.
		/// </summary>
		/// <param name="factory">A pointer to a node plug-in.</param>
		public static void RegisterSceneNodeFactory( ISceneNodeFactory factory )
		{
			try
			{
				if( factory == null )
					throw new BaseArgumentNullException( "factory" );

				if( FindSceneNodeFactory( factory.Name ) != null )
					return;

				nodeFactoryList.Add( factory );
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.RegisterSceneNodeFactory", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Unregisters a scene node.
		/// This is a plug-in that can create appropriate instances of the ISceneNode interface.
		/// Normally not needed.
		/// </summary>
		/// <param name="factoryName">The factory name of the node plug-in.</param>
		/// <returns>
		/// Returns a pointer to the plug-in, otherwise returns null, if the plug-in coundn't be found.
		/// </returns>
		public static ISceneNodeFactory UnregisterSceneNodeFactory( string factoryName )
		{
			try
			{
				if( factoryName == null || factoryName == string.Empty )
					throw new BaseArgumentNullException( "factoryName" );
				ISceneNodeFactory factory = FindSceneNodeFactory( factoryName );
				if( factory == null )
					return null;

				nodeFactoryList.Remove( factory );

				return factory;
			}
			catch
			{ return null; }
		}
		#endregion

		#region SceneNode Methods
		/// <summary>
		/// Creates a SceneNode.
		/// </summary>
		/// <param name="factoryName">The factory name of the node plug-in.</param>
		/// <returns>If successful returns a pointer to the new object, otherwise returns null.</returns>
		public static ISceneNode CreateSceneNode( string factoryName )
		{
			try
			{
				ISceneNodeFactory factory = FindSceneNodeFactory( factoryName );
				if( factory == null )
					return null;

				ISceneNode node = factory.CreateNode();
				if( node == null )
					return null;

				nodeList.Add( node.GUID, node );

				return node;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Creates a scene node reference.
		/// </summary>
		/// <returns>
		/// Returns a new scene node reference and adds it to the Scene Manager's list, otherwise returns null. 
		/// </returns>
		public static ISceneNodeReference CreateSceneNodeReference( ISceneNode source )
		{
			try
			{
				// This cast throws if the "SceneNodeReference" factory is missing or returns null.
				// The throw is caught and the method returns null.
				ISceneNodeReference reference = ( ISceneNodeReference ) CreateSceneNode( "SceneNodeReference" );
				reference.ReferencedNode = source;
				return reference;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Creates a group node.
		/// </summary>
		/// <returns>
		/// Returns a new group node and adds it to the Scene Manager's list, otherwise returns null. 
		/// </returns>
		public static IGroupNode CreateGroupNode()
		{
			try
			{
				return ( IGroupNode )CreateSceneNode( "GroupNode" );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Creates a geometry node.
		/// </summary>
		/// <returns>
		/// Returns a new geometry node and adds it to the Scene Manager's list, otherwise returns null. 
		/// </returns>
		public static IGeometryNode CreateGeometryNode()
		{
			try
			{
				return ( IGeometryNode )CreateSceneNode( "GeometryNode" );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Creates an ambient light.
		/// </summary>
		/// <returns>
		/// Returns a new ambient light and adds it to the Scene Manager's list, otherwise returns null. 
		/// </returns>
		public static ILightNode CreateAmbientLight()
		{
			try
			{
				return ( ILightNode )CreateSceneNode( "AmbientLight" );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Creates a directional light.
		/// </summary>
		/// <returns>
		/// Returns a new directional light and adds it to the Scene Manager's list, otherwise returns null. 
		/// </returns>
		public static ILightNode CreateDirectionalLight()
		{
			try
			{
				return ( ILightNode )CreateSceneNode( "DirectionalLight" );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Creates a spot light.
		/// </summary>
		/// <returns>
		/// Returns a new spot light and adds it to the Scene Manager's list, otherwise returns null. 
		/// </returns>
		public static ILightNode CreateSpotLight()
		{
			try
			{
				return ( ILightNode )CreateSceneNode( "SpotLight" );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Creates a positional light.
		/// </summary>
		/// <returns>
		/// Returns a new positional light and adds it to the Scene Manager's list, otherwise returns null. 
		/// </returns>
		public static ILightNode CreatePositionalLight()
		{
			try
			{
				return ( ILightNode )CreateSceneNode( "PositionalLight" );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Creates a camera node.
		/// </summary>
		/// <returns>
		/// Returns a new camera node and adds it to the Scene Manager's list, otherwise returns null. 
		/// </returns>
		public static ICameraNode CreateCameraNode()
		{
			try
			{
				return ( ICameraNode )CreateSceneNode( "BaseCamera" );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Loads a scene node from a file.
		/// </summary>
		/// <param name="fileName">Points to the filename.</param>
		/// <returns>
		/// Returns the pointer to the loaded scene node, otherwise returns null, if the node coundn't be loaded.
		/// </returns>
		public static ISceneNode LoadSceneNode( string fileName )
		{
			try
			{
				if( PathListItem.IsRelativePath( fileName ) )
					fileName = IOManager.IORegistry[ CyFileType.Scene ].DefaultPaths.GetAbsolutePath( fileName );
				ILoader loader = IOManager.IORegistry[ CyFileType.Scene ].FindLoaderByExtension( fileName );
				if( loader == null || !( loader is ISceneNodeLoader ) )
					return null;

				return ( loader as ISceneNodeLoader ).Load( fileName );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Loads a scene node from an opened stream.
		/// </summary>
		/// <param name="inStream">The opened stream.</param>
		/// <param name="ext">The file extension by which the loader is determined.</param>
		/// <returns>
		/// Returns the pointer to the loaded scene node, otherwise returns null, if the node coundn't be loaded.
		/// </returns>
		public static ISceneNode LoadSceneNode( Stream inStream, string ext )
		{
			try
			{
				ILoader loader = IOManager.IORegistry[ CyFileType.Scene ].FindLoaderByExtension( "x" + ext );
				if( loader == null || !( loader is ISceneNodeLoader ) )
					return null;

				return ( loader as ISceneNodeLoader ).Load( inStream );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Writes a scene node to a file.
		/// </summary>
		/// <param name="node">A pointer to the scene node.</param>
		/// <param name="fileName">Points to the filename.</param>
		/// <returns>Returns TRUE if successful, otherwise FALSE.</returns>
		public static bool WriteSceneNode( ISceneNode node, string fileName )
		{
			try
			{
				IWriter writer = IOManager.IORegistry[ CyFileType.Scene ].FindWriterByExtension( fileName );
				if( writer == null || !( writer is ISceneNodeWriter ) )
					return false;

				return ( writer as ISceneNodeWriter ).Write( node, fileName );
			}
			catch
			{ return false; }
		}

		/// <summary>
		/// Writes a scene node to an opened stream.
		/// </summary>
		/// <param name="node">A pointer to the scene node.</param>
		/// <param name="inStream">The opened stream.</param>
		/// <param name="ext">The file extension by which the writer is determined.</param>
		/// <returns>Returns TRUE if successful, otherwise FALSE.</returns>
		public static bool WriteSceneNode( ISceneNode node, Stream inStream, string ext )
		{
			try
			{
				IWriter writer = IOManager.IORegistry[ CyFileType.Scene ].FindWriterByExtension( "x" + ext );
				if( writer == null || !( writer is ISceneNodeWriter ) )
					return false;

				return ( writer as ISceneNodeWriter ).Write( node, inStream, ext );
			}
			catch
			{ return false; }
		}

		/// <summary>
		/// Writes one or more scene nodes to a file.
		/// </summary>
		/// <param name="nodes">A pointer to the list of scene nodes.</param>
		/// <param name="fileName">Points to the filename.</param>
		/// <returns>Returns TRUE if successful, otherwise FALSE.</returns>
		public static bool WriteSceneNode( ISceneNodeList nodes, string fileName )
		{
			try
			{
				IWriter writer = IOManager.IORegistry[ CyFileType.Scene ].FindWriterByExtension( fileName );
				if( writer == null || !( writer is ISceneNodeWriter ) )
					return false;

				return ( writer as ISceneNodeWriter ).Write( nodes, fileName );
			}
			catch
			{ return false; }
		}

		/// <summary>
		/// Writes one or more scene nodes to an opened stream.
		/// </summary>
		/// <param name="nodes">A pointer to the list of scene nodes.</param>
		/// <param name="inStream">The opened stream.</param>
		/// <param name="ext">The file extension by which the writer is determined.</param>
		/// <returns>Returns TRUE if successful, otherwise FALSE.</returns>
		public static bool WriteSceneNode( ISceneNodeList nodes, Stream inStream, string ext )
		{
			try
			{
				IWriter writer = IOManager.IORegistry[ CyFileType.Scene ].FindWriterByExtension( "x" + ext );
				if( writer == null || !( writer is ISceneNodeWriter ) )
					return false;

				return ( writer as ISceneNodeWriter ).Write( nodes, inStream, ext );
			}
			catch
			{ return false; }
		}

		/// <summary>
		/// Removes a scene node.
		/// </summary>
		/// <param name="node">A pointer to the scene node.</param>
		public static void DisposeSceneNode( ISceneNode node )
		{
			try
			{
				if( node == null )
					return;

				// Internally not known or internal nodes delete?
				if( !nodeList.ContainsKey( node.GUID ) )
					return;
				if( node.IsInternal || node.LockDispose )
					return;

				// Do not delete scene objects in scene graph
				foreach( ISceneGraph sg in sceneGraphList )
				{
					// A node that is still inside any registered scene graph is kept, and the call
					// returns without changing anything.
					if( ( sg != null ) && sg.Objects.Contains( node ) )
						return;
				}

				// Remove from list
				nodeList.Remove( node.GUID );

				// Remove material
				IDisplayList dispList = node.DisplayList;
				if( dispList != null )
					dispList.Material = null;

				// Remove child objects
				for( int i = node.ChildCount - 1; i >= 0; i-- )
				{
					DisposeSceneNode( node.GetChild( i ) );
				}

				// No more parent
				node.Parent = null;
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.DisposeSceneNode", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Removes all scene nodes.
		/// </summary>
		public static void DisposeAllSceneNodes()
		{
			try
			{
				// This works on a snapshot, because DisposeSceneNode removes entries from
				// nodeList. Internal nodes are excluded and survive.
				ISceneNodeList disposeList = GetSceneNodes( true );
				foreach( ISceneNode node in disposeList )
				{
					SceneManager.DisposeSceneNode( node );
				}
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.DisposeAllSceneNodes", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Returns a scene node from its name.
		/// </summary>
		/// <param name="nodeName">The name of the scene node.</param>
		/// <returns>If successful returns the pointer to the object with this name, otherwise returns null.</returns>
		public static ISceneNode FindSceneNode( string nodeName )
		{
			try
			{
				foreach( KeyValuePair<Guid, ISceneNode> pair in nodeList )
				{
					if( string.Compare( pair.Value.Name, nodeName, true ) == 0 )
						return pair.Value;
				}

				return null;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Returns a scene node from its GUID.
		/// </summary>
		/// <param name="nodeGuid">The GUID of the scene node.</param>
		/// <returns>If successful returns the pointer to the object with this GUID, otherwise returns null.</returns>
		public static ISceneNode FindSceneNode( Guid nodeGuid )
		{
			try
			{
				ISceneNode tmpNode;
				if( nodeList.TryGetValue( nodeGuid, out tmpNode ) )
					return tmpNode;

				return null;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Obtains all currently loaded scene nodes.
		/// THIS FUNCTION MAY ONLY BE CALLED BY THE ENGINE!
		/// </summary>
		/// <param name="skipInternal">
		/// If true, internal nodes will not get into the list.
		/// </param>
		/// <returns>
		/// Returns a reference to a scene node list.
		/// </returns>
		public static ISceneNodeList GetSceneNodes( bool skipInternal )
		{
			SceneNodeList nodeNodeList = new SceneNodeList();
			foreach( KeyValuePair<Guid, ISceneNode> pair in nodeList )
			{
				if( !skipInternal || !pair.Value.IsInternal )
				{
					nodeNodeList.Add( pair.Value );
				}
			}

			return nodeNodeList;
		}

		/// <summary>
		/// Called by a scene node when its GUID has been changed, updates the internal list.
		/// </summary>
		/// <param name="node">A pointer to the node which's GUID has changed.</param>
		/// <param name="oldGuid">The GUID which the object had before.</param>
		/// <param name="newGuid">The new GUID of the object.</param>
		public static void OnSceneNodeGuidChanged( ISceneNode node, Guid oldGuid, Guid newGuid )
		{
			// Same re-keying rule as for materials: a collision on newGuid leaves this node
			// unregistered.
			nodeList.Remove( oldGuid );
			if( !nodeList.ContainsKey( newGuid ) )
				nodeList.Add( newGuid, node );
		}
		#endregion

		#region RendererFactory Methods
		/// <summary>
		/// Returns an installed renderer plug-in.
		/// This is a plug-in that can create appropriate instances of the IRenderer interface.
		/// Normally not needed.
		/// </summary>
		/// <param name="factoryName">The factory name of the renderer plug-in.</param>
		/// <returns>
		/// Returns a pointer to the plug-in, otherwise returns null, if the plug-in coundn't be found.
		/// </returns>
		public static IRendererFactory FindRendererFactory( string factoryName )
		{
			try
			{
				foreach( IRendererFactory factory in rendererFactoryList )
				{
					if( factory != null && string.Compare( factory.Name, factoryName, true ) == 0 )
						return factory;
				}

				return null;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Registers a renderer plug-in.
		/// This is a plug-in that can create appropriate instances of the IRenderer interface.
		/// Normally not needed.
		/// </summary>
		/// <param name="factory">A pointer to a renderer plug-in.</param>
		public static void RegisterRendererFactory( IRendererFactory factory )
		{
			try
			{
				if( factory == null )
					throw new BaseArgumentNullException( "factory" );

				if( FindRendererFactory( factory.Name ) != null )
					return;

				rendererFactoryList.Add( factory );
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.RegisterRendererFactory", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Unregisters a renderer plug-in.
		/// This is a plug-in that can create appropriate instances of the IRenderer interface.
		/// Normally not needed.
		/// </summary>
		/// <param name="factoryName">The factory name of the renderer plug-in.</param>
		/// <returns>
		/// Returns a pointer to the plug-in, otherwise returns null, if the plug-in coundn't be found.
		/// </returns>
		public static IRendererFactory UnregisterRendererFactory( string factoryName )
		{
			try
			{
				if( factoryName == null || factoryName == string.Empty )
					throw new BaseArgumentNullException( "factoryName" );
				IRendererFactory factory = FindRendererFactory( factoryName );
				if( factory == null )
					return null;

				rendererFactoryList.Remove( factory );

				return factory;
			}
			catch
			{ return null; }
		}
		#endregion

		#region Renderer Methods
		/// <summary>
		/// Creates a renderer.
		/// </summary>
		/// <param name="factoryName">The factory name of the renderer plug-in.</param>
		/// <returns>If successful returns a pointer to the new object, otherwise returns null.</returns>
		public static IRenderer CreateRenderer( string factoryName )
		{
			try
			{
				IRendererFactory factory = FindRendererFactory( factoryName );
				if( factory == null )
					return null;

				IRenderer rend = factory.CreateRenderer();
				if( rend == null )
					return null;

				rendererList.Add( rend );

				return rend;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Removes a renderer.
		/// </summary>
		/// <param name="rd">A pointer to the renderer.</param>
		public static void DisposeRenderer( IRenderer rd )
		{
			try
			{
				if( rd == null )
					return;

				var index = rendererList.IndexOf( rd );
				if( index < 0 )
					return;

				// The renderer is removed from the list before its background image is cleared and
				// before the remaining renderers invalidate their texture caches.
				rendererList.RemoveAt( index );
				rd.BackgroundImage = null;

				foreach( IRenderer r in rendererList )
				{
					r.InvalidateTextureCache();
				}
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.DisposeRenderer", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Removes all renderers.
		/// </summary>
		public static void DisposeAllRenderers()
		{
			try
			{
				// The loop runs backwards because each DisposeRenderer removes its entry from
				// rendererList.
				for( int i = rendererList.Count - 1; i >= 0; i-- )
				{
					SceneManager.DisposeRenderer( rendererList[ i ] );
				}
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.DisposeAllRenderers", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Returns a renderer from its name.
		/// </summary>
		/// <param name="rendererName">The name of the renderer.</param>
		/// <returns>If successful returns the pointer to the object with this name, otherwise returns null.</returns>
		public static IRenderer FindRenderer( string rendererName )
		{
			try
			{
				foreach( IRenderer rend in rendererList )
				{
					if( rend != null && string.Compare( rend.Name, rendererName, true ) == 0 )
						return rend;
				}

				return null;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Returns a renderer from its GUID.
		/// </summary>
		/// <param name="rendererGuid">The GUID of the renderer.</param>
		/// <returns>If successful returns the pointer to the object with this GUID, otherwise returns null.</returns>
		public static IRenderer FindRenderer( Guid rendererGuid )
		{
			try
			{
				foreach( IRenderer rend in rendererList )
				{
					if( rend != null && rend.GUID == rendererGuid )
						return rend;
				}

				return null;
			}
			catch
			{ return null; }
		}
		#endregion

		#region SceneGraph Methods
		/// <summary>
		/// Creates a scene graph.
		/// </summary>
		/// <returns>If successful returns a pointer to the new object, otherwise returns null.</returns>
		public static ISceneGraph CreateSceneGraph()
		{
			try
			{
				// Scene graphs are built directly rather than through a factory, so the null check
				// after this line never fires.
				ISceneGraph sg = new SceneGraph2();
				if( sg == null )
					return null;

				sceneGraphList.Add( sg );

				return sg;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Removes a scene graph.
		/// </summary>
		/// <param name="sg">A pointer to the scene graph.</param>
		public static void DisposeSceneGraph( ISceneGraph sg )
		{
			try
			{
				if( sg == null )
					return;
				if( sg.LockDispose )
					return;

				// Internal delete
				int index = sceneGraphList.IndexOf( sg );
				if( index < 0 )
					return;

				// The graph leaves the registry before its nodes are disposed; otherwise the
				// scene-graph check in DisposeSceneNode would keep every one of them.
				sceneGraphList.RemoveAt( index );

				// Remove also all nodes of the scene graph
				foreach( ISceneNode node in sg.Objects )
				{
					SceneManager.DisposeSceneNode( node );
				}
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.DisposeSceneGraph", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Removes all scene graphs.
		/// </summary>
		public static void DisposeAllSceneGraphs()
		{
			try
			{
				// The loop runs backwards because each call removes an entry. Locked graphs stay,
				// and the index simply moves past them.
				for( int i = sceneGraphList.Count - 1; i >= 0; i-- )
				{
					SceneManager.DisposeSceneGraph( sceneGraphList[ i ] );
				}
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.DisposeAllSceneGraphs", ex, LoggingType.FileAndDebug ); }
		}
		#endregion

		#region Preview Methods
		/// <summary>
		/// Generates a preview bitmap of a scene graph and its content.
		/// </summary>
		/// <param name="theNode">The node to display in the preview.</param>
		/// <param name="width">Desired preview width.</param>
		/// <param name="height">Desired preview height.</param>
		/// <returns>If successful returns a preview bitmap, otherwise null.</returns>
		public static Bitmap CreatePreviewForObject( ISceneNode theNode, int width, int height )
		{
			try
			{
				ISceneNodeList nodes = new SceneNodeList();
				nodes.Add( theNode );
				return SceneManager.CreatePreviewForObject( nodes, width, height );
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Generates a preview bitmap of a scene graph and its content.
		/// </summary>
		/// <param name="theNodes">The nodes to display in the preview.</param>
		/// <param name="width">Desired preview width.</param>
		/// <param name="height">Desired preview height.</param>
		/// <returns>If successful returns a preview bitmap, otherwise null.</returns>
		public static Bitmap CreatePreviewForObject( ISceneNodeList theNodes, int width, int height )
		{
			try
			{
				// Create internal scene graph
				ISceneGraph sg = new SceneGraph2();
				foreach( ISceneNode node in theNodes )
				{
					sg.AddObject( node );
				}

				// Add light
				ILightNode light = SceneManager.CreateAmbientLight();
				sg.AddObject( light );
				light.Enabled = true;
				light.AmbientIntensity = 0.2;
				light = SceneManager.CreateDirectionalLight();
				sg.AddObject( light );
				light.Enabled = true;
				light.Direction = new Vector3( 1, 1, -1 );
				light.LightColor = new Color4( 1.0, 1.0, 1.0, 1.0 );
				light.CastsShadows = true;
				light = SceneManager.CreateDirectionalLight();
				sg.AddObject( light );
				light.Enabled = true;
				light.Direction = new Vector3( 1, -1, -1 );
				light.LightColor = new Color4( 0.8, 0.8, 0.8, 1 );
				light.CastsShadows = false;
				light = SceneManager.CreateDirectionalLight();
				sg.AddObject( light );
				light.Enabled = true;
				light.Direction = new Vector3( -1, 1, -1 );
				light.LightColor = new Color4( 0.6, 0.6, 0.6, 1 );
				light.CastsShadows = false;

				light = SceneManager.CreateDirectionalLight();
				sg.AddObject( light );
				light.Enabled = true;
				light.Direction = new Vector3( -1, -1, -1 );
				light.LightColor = new Color4( 0.6, 0.6, 0.6, 1 );
				light.CastsShadows = false;

				// Create image renderer
				RayTraceRenderer renImg = ( RayTraceRenderer )SceneManager.CreateRenderer( "RendererImage" );
				// IntPtr.Zero means the image renderer runs without a window. The output is read
				// back from Target.
				renImg.GotWindow( IntPtr.Zero );
				renImg.Resize( width, height );
				renImg.BackgroundColor = new Color4( 0.5, 0.5, 0.5, 0.0 );
				renImg.AAMode = AntialiasMode.Middle;

				// Create camera
				ICameraNode cam = SceneManager.CreateCameraNode();
				cam.IsInternal = true;

				// Set position
				double sphereRadius = sg.WorldBounds.SphereRadius;
				Vector3 sphereCenter = sg.WorldBounds.SphereCenter;
				// A scene with no measurable bounds (radius at or below 1e-08) keeps the camera's
				// default placement instead of being framed.
				if( sphereRadius > 1e-08 )
				{
					cam.Target = sphereCenter;

					// The aspect factor is folded into (0, 1], so the camera distance is never
					// below the 1:1 case. With 200x100 the factor is 0.5, which gives the same
					// distance as 100x200. A height of zero gives infinity or NaN here; the outer
					// catch does not guard that arithmetic.
					double wForH = ( double )width / ( double )height;
					if( wForH > 1.0 )
						wForH = 1.0 / wForH;
					// The distance is r * sqrt(5.5) / factor, which is about 2.345 * r at a square
					// size. For example, r = 2 at 200x100 gives 2 * 2.345 / 0.5, about 9.38.
					double camDist = Math.Sqrt( sphereRadius * sphereRadius * 5.5 ) / wForH;
					// The camera sits on the +Y axis relative to the centre, and SetPhiPsi then
					// sets its angles. Its Target was already set to the sphere centre.
					cam.Position = new Vector3( sphereCenter.x, sphereCenter.y + camDist, sphereCenter.z );
					cam.SetPhiPsi( 310.0, -30.0 );
				}

				// Render
				renImg.Render( sg, cam );

				// Extract bitmap
				Bitmap pic = renImg.Target;

				// Remove renderer
				renImg.LostWindow();
				SceneManager.DisposeRenderer( renImg );

				// Remove nodes from scene graph
				foreach( ISceneNode node in theNodes )
				{
					sg.RemoveObject( node );
				}

				// Remove lights and camera
				foreach( ISceneNode node in sg.Objects )
				{
					SceneManager.DisposeSceneNode( node );
				}
				nodeList.Remove( cam.GUID );

				return pic;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Generates a preview bitmap of a material.
		/// </summary>
		/// <param name="theMaterial">The material to display in the preview.</param>
		/// <param name="width">Desired preview width.</param>
		/// <param name="height">Desired preview height.</param>
		/// <returns>If successful returns a preview bitmap, otherwise null.</returns>
		public static Bitmap CreatePreviewForMaterial( IMaterial theMaterial, int width, int height )
		{
			return CreatePreviewForMaterial( theMaterial, width, height, AntialiasMode.Middle );
		}

		/// <summary>
		/// Generates a preview bitmap of a material.
		/// </summary>
		/// <param name="theMaterial">The material to display in the preview.</param>
		/// <param name="width">Desired preview width.</param>
		/// <param name="height">Desired preview height.</param>
		/// <returns>If successful returns a preview bitmap, otherwise null.</returns>
		public static Bitmap CreatePreviewForMaterial( IMaterial theMaterial, int width, int height, AntialiasMode aaMode )
		{
			try
			{
				// Create internal scene graph
				ISceneGraph sg = new SceneGraph2();

				// Create preview node
				ISceneNode node = SceneManager.CreateSceneNode( "MaterialPreviewNode" );
				node.Material = theMaterial;
				sg.AddObject( node );

				// Create image renderer
				RayTraceRenderer renImg = ( RayTraceRenderer )SceneManager.CreateRenderer( "RendererImage" );
				renImg.GotWindow( IntPtr.Zero );
				renImg.Resize( width, height );
				renImg.BackgroundColor = new Color4( 0.5, 0.5, 0.5, 0.0 );
				renImg.BackgroundMode = BackgroundMode.GradientColors;
				renImg.AAMode = aaMode;

				// Create camera
				ICameraNode cam = SceneManager.CreateCameraNode();
				cam.IsInternal = true;

				// Set position
				cam.Position = new Vector3( 1.2, -1, 0.9 );

				// Render
				renImg.Render( sg, cam );

				// Extract bitmap
				Bitmap pic = renImg.Target;

				// Remove renderer
				renImg.LostWindow();
				SceneManager.DisposeRenderer( renImg );

				// Remove node from scene graph
				sg.RemoveObject( node );
				SceneManager.DisposeSceneNode( node );
				nodeList.Remove( cam.GUID );

				return pic;
			}
			catch
			{ return null; }
		}

		/// <summary>
		/// Generates a preview bitmap for each material in a list.
		/// </summary>
		/// <param name="materials">A list of materials.</param>
		/// <param name="width">Desired preview width.</param>
		/// <param name="height">Desired preview height.</param>
		/// <returns>If successful returns a list of bitmaps of equal length, otherwise null.</returns>
		public static List<Bitmap> CreatePreviewForMaterials( IMaterialList materials, int width, int height, AntialiasMode aaMode )
		{
			if( materials == null )
				throw new BaseArgumentNullException( "materials" );

			// An empty input returns an empty list without creating a renderer. A null input
			// throws to the caller instead of returning null.
			if( materials.Count == 0 )
				return new List<Bitmap>();

			try
			{
				// Create internal scene graph
				ISceneGraph sg = new SceneGraph2();

				// Create preview node
				ISceneNode node = SceneManager.CreateSceneNode( "MaterialPreviewNode" );
				// There is one bitmap per material, in list order. A single preview node and
				// renderer are reused, and only its material is swapped between renders.
				List<Bitmap> images = new List<Bitmap>( materials.Count );
				sg.AddObject( node );

				// Create image renderer
				RayTraceRenderer renImg = ( RayTraceRenderer )SceneManager.CreateRenderer( "RendererImage" );
				renImg.GotWindow( IntPtr.Zero );
				renImg.Resize( width, height );
				renImg.BackgroundColor = new Color4( 0.5, 0.5, 0.5, 0.0 );
				renImg.BackgroundMode = BackgroundMode.GradientColors;
				renImg.AAMode = aaMode;

				// Create camera
				ICameraNode cam = SceneManager.CreateCameraNode();
				cam.IsInternal = true;

				// Set position
				cam.Position = new Vector3( 1.2, -1, 0.9 );

				// Render all images
				foreach( IMaterial mat in materials )
				{
					node.Material = mat;

					// Render
					renImg.Render( sg, cam );

					// Extract bitmap
					images.Add( renImg.Target );
				}

				// Remove renderer
				renImg.LostWindow();
				SceneManager.DisposeRenderer( renImg );

				// Remove node from scene graph
				sg.RemoveObject( node );
				SceneManager.DisposeSceneNode( node );
				nodeList.Remove( cam.GUID );

				return images;
			}
			catch
			{ return null; }
		}
		#endregion

		#region Multithreading Methods
		/// <summary>
		/// OpenGL-API calls are generally not reentry-safe.
		/// With this function we ensure that the renderer is executed only by a single thread.
		/// </summary>
		public static void GetRenderLock()
		{
			try
			{
				// The Win32 critical section must be initialised exactly once before its first
				// Enter. This lazy check is itself not synchronised, so the first call must not
				// race with another thread.
				if( firstRenderLock )
				{
					Kernel32Api.InitializeCriticalSection( ref renderLock );
					firstRenderLock = false;
				}

				// Win32 critical sections are re-entrant for the owning thread. A nested acquire
				// therefore does not deadlock, but it needs a matching number of releases.
				Kernel32Api.EnterCriticalSection( ref renderLock );
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.GetRenderLock", ex, LoggingType.FileAndDebug ); }
		}

		/// <summary>
		/// Releases a previously acquired render lock.
		/// THIS METHOD IS NOT INTENDED FOR NORMAL API USE AND MAY ONLY BE CALLED BY THE ENGINE!
		/// </summary>
		public static void ReleaseRenderLock()
		{
			try
			{
				// A release before any acquire is ignored, because leaving an uninitialised
				// critical section is undefined in Win32. Every GetRenderLock must be paired with
				// exactly one release on the same thread.
				if( !firstRenderLock )
				{ Kernel32Api.LeaveCriticalSection( ref renderLock ); }
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.ReleaseRenderLock", ex, LoggingType.FileAndDebug ); }
		}
		#endregion

		#region Initialization
		/// <summary>
		/// Initializes the Scene Manager. This method is a one time call for every app.
		/// </summary>
		public static void StartupInitialize()
		{
			try
			{
				if( !initDone )
				{
					// Init materials
					materialFactoryList.Add( new BaseMaterialFactory() );
					// Every built-in material comes from index 0, which is the BaseMaterialFactory
					// added on the line above. The list starts empty, so this holds only on the
					// first run. After a failed run, a retry would append a second base factory,
					// and initDone stays false until the very end.
					theDefaultMaterial = materialFactoryList[ 0 ].CreateMaterial();
					theDefaultMaterial.Name = ResourceHelper.GetString( "strDefMaterialName" );
					materialList.Add( theDefaultMaterial.GUID, theDefaultMaterial );

					theSelectionMaterial = materialFactoryList[ 0 ].CreateMaterial();
					theSelectionMaterial.BaseColor = new Color4( 1.0, 0.0, 0.0 );
					theSelectionMaterial.Name = ResourceHelper.GetString( "strSelectionMaterialName" );
					materialList.Add( theSelectionMaterial.GUID, theSelectionMaterial );

					theTransparentMaterial = materialFactoryList[ 0 ].CreateMaterial();
					theTransparentMaterial.Transparency = 0.5;
					theTransparentMaterial.Name = ResourceHelper.GetString( "strTransparentMaterialName" );
					materialList.Add( theTransparentMaterial.GUID, theTransparentMaterial );

					theHighlightMaterial = materialFactoryList[ 0 ].CreateMaterial();
					theHighlightMaterial.BaseColor = new Color4( 0.0, 1.0, 0.0 );
					theHighlightMaterial.Name = ResourceHelper.GetString( "strHighlightMaterialName" );
					materialList.Add( theHighlightMaterial.GUID, theHighlightMaterial );

					theCustomMaterial = materialFactoryList[ 0 ].CreateMaterial();
					theCustomMaterial.BaseColor = new Color4( 0.0, 0.0, 1.0 );
					theCustomMaterial.Name = ResourceHelper.GetString( "strCustomMaterialName" );
					theCustomMaterial.Transparency = 0.4;
					materialList.Add( theCustomMaterial.GUID, theCustomMaterial );

					IOManager.IORegistry[ CyFileType.Material ].Loaders.Add( new BaseMaterialLoader() );
					IOManager.IORegistry[ CyFileType.Material ].Writers.Add( new BaseMaterialWriter() );

					// Init texture
					textureFactoryList.Add( new BaseTextureFactory() );
					IOManager.IORegistry[ CyFileType.Texture ].Loaders.Add( new GdiTextureLoader() );
					IOManager.IORegistry[ CyFileType.Texture ].Writers.Add( new GdiTextureWriter() );

					// Init scene nodes
					nodeFactoryList.Add( new BaseLightFactory() );
					nodeFactoryList.Add( new AmbientLightFactory() );
					nodeFactoryList.Add( new DirectionalLightFactory() );
					nodeFactoryList.Add( new PositionalLightFactory() );
					nodeFactoryList.Add( new SpotLightFactory() );
					nodeFactoryList.Add( new BaseCameraFactory() );
					nodeFactoryList.Add( new SceneNodeFactory() );
					nodeFactoryList.Add( new GroupNodeFactory() );
					nodeFactoryList.Add( new GeometryNodeFactory() );
					nodeFactoryList.Add( new BoxNodeFactory() );
					nodeFactoryList.Add( new SphereNodeFactory() );
					nodeFactoryList.Add( new TorusNodeFactory() );
					nodeFactoryList.Add( new CylinderNodeFactory() );
					nodeFactoryList.Add( new SceneNodeReferenceFactory() );
					nodeFactoryList.Add( new MaterialPreviewNodeFactory() );
					IOManager.IORegistry[ CyFileType.Scene ].Loaders.Add( new CygSceneNodeLoader() );
					IOManager.IORegistry[ CyFileType.Scene ].Writers.Add( new CYGObjectWriter() );

					// Init renderers
					rendererFactoryList.Add( new BaseRendererFactory() );
					rendererFactoryList.Add( new GLRendererFactory() );
					rendererFactoryList.Add( new ImageRendererFactory() );

					// Pre-load OpenGL, so its loading time is not
					// included in the first render delay.
					SceneRenderer.PreloadOpenGL();

					// This is set only after every registration has succeeded. If anything above
					// throws, the exception is logged and a later call runs the whole block again,
					// adding duplicate factories, loaders and writers.
					initDone = true;
				}
			}
			catch( Exception ex )
			{ Logging.Log( null, "SceneManager.StartupInitialize", ex, LoggingType.FileAndDebug ); }
		}
		#endregion
	}
}
