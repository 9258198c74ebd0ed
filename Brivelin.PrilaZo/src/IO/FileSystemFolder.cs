/*
 * Represents a folder as either a plain file system path or a shell special folder identified by
 * ShellSpecialFolderType, and _isVirtual chooses which of the two fields is in force. Two static
 * lookup tables are built once from the shell's display titles. They translate between special
 * folder types and their names, so that shell FolderItem objects can be turned into instances.
 * MoveInside navigates down. MoveUpwards climbs directory by directory to a drive root, then to
 * MyComputer, then to Desktop. Equality and hashing follow the same split: virtual folders compare
 * by type and real ones by path, ignoring case.
 */
using System;
using System.Collections;
using System.Security;
using System.Windows.Forms;
using static Brivelin.PrilaZo.Win32.Shell32Api;
using Shell32;

namespace Brivelin.PrilaZo.IO
{

	/// <summary>
	/// A folder that is either a file system path or a virtual shell special folder.
	/// </summary>
	public class FileSystemFolder
	{
		/// <summary>
		/// Maps each special folder type to the shell's display title for it. It is null if
		/// building it threw, and a type whose title came back missing or empty has no entry.
		/// </summary>
		public static readonly Hashtable specialFolderNames = CreateSpecialFolderNames();
		/// <summary>
		/// The reverse of specialFolderNames, keyed by display title. The FolderItem constructor
		/// and MoveInside look up FolderItem.Name here to find the type of a virtual folder.
		/// </summary>
		public static readonly Hashtable specialFolderTypes = CreateSpecialFolderTypes();

		/// <summary>
		/// When true, the folder is a special folder and _path is kept empty. When false, _path is
		/// used and _specialFolderType keeps whatever value it last had, which then carries no
		/// meaning.
		/// </summary>
		private bool _isVirtual;
		private string _path;
		private ShellSpecialFolderType _specialFolderType;

		#region Constructors

		public FileSystemFolder()
		{
			_isVirtual = false;
			_path = string.Empty;
		}

		public FileSystemFolder( string path )
		{
			_isVirtual = false;
			_path = path;
		}

		public FileSystemFolder( ShellSpecialFolderType specialFolderType )
		{
			_isVirtual = true;
			_path = string.Empty;
			_specialFolderType = specialFolderType;
		}

		/// <summary>
		/// File system items keep their real path. Any other item's Name must be one of the titles
		/// in specialFolderTypes, because the lookup result is unboxed straight into
		/// ShellSpecialFolderType.
		/// </summary>
		public FileSystemFolder( FolderItem folderItem )
		{
			if ( folderItem == null )
				throw new BaseArgumentNullException( "folderItem" );

			if ( folderItem.IsFileSystem )
			{
				_isVirtual = false;
				_path = folderItem.Path;
			}
			else
			{
				_isVirtual = true;
				_path = string.Empty;
				_specialFolderType = (ShellSpecialFolderType)specialFolderTypes[folderItem.Name];
			}
		}

		#endregion Constructors

		#region Public Properties

		public bool IsVirtual
		{
			get { return _isVirtual; }
		}

		/// <summary>
		/// A virtual folder is resolved to its current location through Environment.GetFolderPath,
		/// so Desktop yields the desktop directory. MyNetworkPlaces, Fonts and any unlisted type
		/// yield an empty string.
		/// </summary>
		public string Path
		{
			get 
			{
				if ( _isVirtual )
				{
					switch ( _specialFolderType )
					{
						case ShellSpecialFolderType.Desktop:
							return Environment.GetFolderPath( Environment.SpecialFolder.DesktopDirectory );
						case ShellSpecialFolderType.MyComputer:
							return Environment.GetFolderPath( Environment.SpecialFolder.MyComputer );
						case ShellSpecialFolderType.MyDocuments:
							return Environment.GetFolderPath( Environment.SpecialFolder.Personal );
						case ShellSpecialFolderType.MyNetworkPlaces:
							return string.Empty;
						case ShellSpecialFolderType.MyPictures:
							return Environment.GetFolderPath( Environment.SpecialFolder.MyPictures );
						case ShellSpecialFolderType.Favorites:
							return Environment.GetFolderPath( Environment.SpecialFolder.Favorites );
						case ShellSpecialFolderType.Fonts:
							return string.Empty;
						case ShellSpecialFolderType.History:
							return Environment.GetFolderPath( Environment.SpecialFolder.History );
						case ShellSpecialFolderType.Recent:
							return Environment.GetFolderPath( Environment.SpecialFolder.Recent );
						case ShellSpecialFolderType.Templates:
							return Environment.GetFolderPath( Environment.SpecialFolder.Templates );
						case ShellSpecialFolderType.UserProfile:
							return Environment.GetFolderPath( Environment.SpecialFolder.UserProfile );
						default:
							return string.Empty;
					}
				}
				return _path;
			}
			set
			{
				// A value that matches the stored path, ignoring case, changes nothing. A virtual
				// folder stores an empty _path, so assigning string.Empty to it leaves it virtual.
				if ( string.Compare( _path, value, true ) == 0 )
					return;

				_isVirtual = false;
				_path = value;
			}
		}

		public ShellSpecialFolderType SpecialFolderType
		{
			get { return _specialFolderType; }
			set
			{
				// The setter skips only when the folder is already virtual with the same type.
				// This lets a real folder become a special folder even when its leftover type
				// already equals the value.
				if ( _isVirtual && _specialFolderType == value )
					return;

				_specialFolderType = value;
				_isVirtual = true;
				_path = string.Empty;
			}
		}
		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Copies the raw fields, bypassing the property setters and their early-return checks.
		/// Copying to itself or to null does nothing.
		/// </summary>
		public void CopyValuesTo( FileSystemFolder destination )
		{
			if ( ReferenceEquals( destination, this ) || ReferenceEquals( destination, null ) )
				return;

			destination._specialFolderType = _specialFolderType;
			destination._isVirtual = _isVirtual;
			destination._path = _path;
		}

		/// <summary>
		/// Mirror of CopyValuesTo: a null or self source leaves this instance untouched.
		/// </summary>
		public void CopyValuesFrom( FileSystemFolder source )
		{
			if ( ReferenceEquals( source, this ) || ReferenceEquals( source, null ) )
				return;

			_specialFolderType = source._specialFolderType;
			_isVirtual = source._isVirtual;
			_path = source._path;
		}

		/// <summary>
		/// Null and non-folder items are ignored. For virtual items, _isVirtual is set first so
		/// that the SpecialFolderType setter's early return fires when the type is unchanged.
		/// Either way the result is virtual with an empty path.
		/// </summary>
		public void MoveInside( FolderItem folderItem )
		{
			if ( folderItem == null || !folderItem.IsFolder )
				return;

			if ( folderItem.IsFileSystem )
			{
				_isVirtual = false;
				_path = folderItem.Path;
			}
			else
			{
				_isVirtual = true;
				_path = string.Empty;
				SpecialFolderType = (ShellSpecialFolderType)specialFolderTypes[folderItem.Name];
			}
		}

		/// <summary>
		/// One step up the hierarchy: every special folder except Desktop goes to Desktop, and
		/// Desktop stays where it is.
		/// </summary>
		public void MoveUpwards()
		{
			if ( IsVirtual )
			{
				switch ( SpecialFolderType )
				{
					case ShellSpecialFolderType.Desktop:
						break;
					case ShellSpecialFolderType.MyComputer:
						//folder is within desktop
						SpecialFolderType = ShellSpecialFolderType.Desktop;
						break;
					default:
						//folder is within desktop
						SpecialFolderType = ShellSpecialFolderType.Desktop;
						break;
				}
				return;
			}
								//folder is within upper directory
			try
			{
				// A drive root is its own GetPathRoot (C:\ compares equal to C:\), so the parent
				// of a root is taken to be MyComputer.
				if ( string.Compare( Path, System.IO.Path.GetPathRoot( Path ), true ) == 0 )
				{
					SpecialFolderType = ShellSpecialFolderType.MyComputer;
					return;
				}
				// Appending .. and normalising gives the parent: C:\Data\Sub becomes
				// C:\Data\Sub\.. and then C:\Data. The trailing-backslash check avoids a doubled
				// separator such as C:\Data\\.. when the path already ends in one.
				Path = System.IO.Path.GetFullPath( Path.EndsWith( @"\" ) ? Path + ".." : Path + @"\.." );
			}
			catch ( Exception ex )
			{
				// Invalid paths make GetPathRoot or GetFullPath throw. The error is logged and the
				// folder keeps its previous value.
				Logging.Log( this, new BaseInvalidOperationException( Path, ex ) );
			}
		}
		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Asks the shell for each of the eleven special folders, hence the initial capacity of 11,
		/// and records each non-empty title. Any exception abandons the whole table, which is
		/// logged and returned as null.
		/// </summary>
		private static Hashtable CreateSpecialFolderNames()
		{
			try
			{
				Hashtable names = new Hashtable(11);
				Shell32.Shell shell = new Shell32.ShellClass();
				Shell32.Folder folder;

				folder = shell.NameSpace( ShellSpecialFolderType.Desktop );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					names.Add( ShellSpecialFolderType.Desktop, folder.Title );

				folder = shell.NameSpace( ShellSpecialFolderType.MyComputer );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					names.Add( ShellSpecialFolderType.MyComputer, folder.Title );

				folder = shell.NameSpace( ShellSpecialFolderType.MyDocuments );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					names.Add( ShellSpecialFolderType.MyDocuments, folder.Title );

				folder = shell.NameSpace( ShellSpecialFolderType.MyNetworkPlaces );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					names.Add( ShellSpecialFolderType.MyNetworkPlaces, folder.Title );

				folder = shell.NameSpace( ShellSpecialFolderType.MyPictures );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					names.Add( ShellSpecialFolderType.MyPictures, folder.Title );

				folder = shell.NameSpace( ShellSpecialFolderType.Favorites );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					names.Add( ShellSpecialFolderType.Favorites, folder.Title );

				folder = shell.NameSpace( ShellSpecialFolderType.Fonts );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					names.Add( ShellSpecialFolderType.Fonts, folder.Title );

				folder = shell.NameSpace( ShellSpecialFolderType.History );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					names.Add( ShellSpecialFolderType.History, folder.Title );

				folder = shell.NameSpace( ShellSpecialFolderType.Recent );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					names.Add( ShellSpecialFolderType.Recent, folder.Title );

				folder = shell.NameSpace( ShellSpecialFolderType.Templates );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					names.Add( ShellSpecialFolderType.Templates, folder.Title );

				folder = shell.NameSpace( ShellSpecialFolderType.UserProfile );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					names.Add( ShellSpecialFolderType.UserProfile, folder.Title );

				return names;
			}
			catch ( Exception ex )
			{
				Logging.Log( null, "CreateSpecialFolderNames()", ex, LoggingType.ExceptionCaught );
				return null;
			}
		}

		/// <summary>
		/// Builds the same pairs as CreateSpecialFolderNames with key and value swapped, using its
		/// own shell instance and queries.
		/// </summary>
		private static Hashtable CreateSpecialFolderTypes()
		{
			try
			{
				Hashtable types = new Hashtable(11);
				Shell32.Shell shell = new Shell32.ShellClass();
				Shell32.Folder folder;

				folder = shell.NameSpace( ShellSpecialFolderType.Desktop );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					types.Add( folder.Title, ShellSpecialFolderType.Desktop );

				folder = shell.NameSpace( ShellSpecialFolderType.MyComputer );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					types.Add( folder.Title, ShellSpecialFolderType.MyComputer );

				folder = shell.NameSpace( ShellSpecialFolderType.MyDocuments );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					types.Add( folder.Title, ShellSpecialFolderType.MyDocuments );

				folder = shell.NameSpace( ShellSpecialFolderType.MyNetworkPlaces );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					types.Add( folder.Title, ShellSpecialFolderType.MyNetworkPlaces );

				folder = shell.NameSpace( ShellSpecialFolderType.MyPictures );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					types.Add( folder.Title, ShellSpecialFolderType.MyPictures );

				folder = shell.NameSpace( ShellSpecialFolderType.Favorites );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					types.Add( folder.Title, ShellSpecialFolderType.Favorites );

				folder = shell.NameSpace( ShellSpecialFolderType.Fonts );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					types.Add( folder.Title, ShellSpecialFolderType.Fonts );

				folder = shell.NameSpace( ShellSpecialFolderType.History );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					types.Add( folder.Title, ShellSpecialFolderType.History );

				folder = shell.NameSpace( ShellSpecialFolderType.Recent );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					types.Add( folder.Title, ShellSpecialFolderType.Recent );

				folder = shell.NameSpace( ShellSpecialFolderType.Templates );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					types.Add( folder.Title, ShellSpecialFolderType.Templates );

				folder = shell.NameSpace( ShellSpecialFolderType.UserProfile );
				if ( folder != null && folder.Title != null && folder.Title.Length > 0 )
					types.Add( folder.Title, ShellSpecialFolderType.UserProfile );

				return types;
			}
			catch ( Exception ex )
			{
				Logging.Log( null, "CreateSpecialFolderTypes()", ex, LoggingType.ExceptionCaught );
				return null;
			}
		}
		#endregion Private Methods
		#region Overloaded Operators

		/// <summary>
		/// Reference equality covers two nulls and the same instance. If only one side is null they
		/// are unequal; otherwise Equals decides.
		/// </summary>
		public static bool operator ==( FileSystemFolder folder1, FileSystemFolder folder2 )
		{
			if ( ReferenceEquals( folder1, folder2 ) )
				return true;

			if ( ReferenceEquals( folder1, null ) || ReferenceEquals( folder2, null ) )
				return false;

			return folder1.Equals( folder2 );
		}
		
		public static bool operator !=( FileSystemFolder folder1, FileSystemFolder folder2 )
		{
			return !( folder1 == folder2 );
		}
		
		/// <summary>
		/// A virtual folder equals only another virtual folder of the same type, whatever their
		/// paths. A real folder equals only a real folder whose path matches ignoring case, so
		/// C:\Data equals c:\DATA.
		/// </summary>
		public override bool Equals( object obj )
		{
			if ( obj == null )
				return false;

			FileSystemFolder target = obj as FileSystemFolder;
			
			if ( target != null )
			{
				if ( _isVirtual )
				{
					if ( _isVirtual != target._isVirtual || _specialFolderType != target._specialFolderType )
						return false;
					return true;
				}
				return !target._isVirtual && string.Compare( _path, target._path, true ) == 0;
			}
			
			return false;
		}
		/// <summary>
		/// Kept consistent with Equals. Virtual folders hash by flag and type alone, and real
		/// folders hash by path with a case-insensitive current-culture comparer, the same rule
		/// string.Compare applies with ignoreCase set.
		/// </summary>
		public override int GetHashCode()
		{
			if ( _isVirtual )
				return _isVirtual.GetHashCode() ^ _specialFolderType.GetHashCode();
			return _path == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode( _path );
		}
		#endregion
	}
}
