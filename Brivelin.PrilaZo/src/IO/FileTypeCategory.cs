/*
 * Pairs a category kind and display name with a file type and a custom file-type ID, keeps default
 * paths and flags, and finds the matching IORegister in IOManager.IORegistry by custom ID or by
 * file type.
 */
namespace Brivelin.PrilaZo.IO
{
	public class FileTypeCategory : IFileTypeCategory
	{
		private readonly FileTypeCategoryType _categoryTypeEnum;
		private int _customCategoryID;
		private readonly string _localizedCategoryName;
        private readonly CyFileType _typeOfFile;
		private readonly int _customFileTypeID;
		private readonly PathList _defaultPaths;
		private FileTypeCategoryFlags _flags;

		public FileTypeCategory(FileTypeCategoryType categoryType,
								CyFileType fileType,
								int customFileTypeID)
		{
			_categoryTypeEnum = categoryType;
			// -1 until a caller sets it through CustomCategoryID.
			_customCategoryID = -1;
			// The resource key is "strCategory" followed by the enum value's name.
			_localizedCategoryName =
			       ResourceHelper.GetString(string.Format("strCategory{0}", categoryType));
			_typeOfFile = fileType;
			_customFileTypeID = customFileTypeID;
			_defaultPaths = new PathList();
			_flags = FileTypeCategoryFlags.None;
		}

		public FileTypeCategory(string localizedCategoryName,
								CyFileType fileType,
								int customFileTypeID)
		{
			_categoryTypeEnum = FileTypeCategoryType.Custom;
			_customCategoryID = -1;
			_localizedCategoryName = localizedCategoryName;
			_typeOfFile = fileType;
			_customFileTypeID = customFileTypeID;
			// _flags is not assigned here, so it keeps the enum's zero default.
			_defaultPaths = new PathList();
		}

		/// <summary>
		/// One shared instance; changes to its Flags, CustomCategoryID or DefaultPaths are seen by
		/// every user.
		/// </summary>
		public static IFileTypeCategory Unspecified
			= new FileTypeCategory("Unspecified", CyFileType.Object, -1);

		public object CategoryID
		{
			// Returns the category enum boxed as object.
			get { return _categoryTypeEnum; }
		}

		public int CustomCategoryID
		{
			get { return _customCategoryID; }
			set { _customCategoryID = value; }
		}

        public CyFileType FileType
		{
			get { return _typeOfFile; }
		}

		public int CustomFileTypeID
		{
			get { return _customFileTypeID; }
		}

		public string LocalizedCategoryName
		{
			get { return _localizedCategoryName; }
		}

		public PathList DefaultPaths
		{
			get { return _defaultPaths; }
		}

		public FileTypeCategoryFlags Flags
		{
			get { return _flags; }
			set { _flags = value; }
		}

		public IORegister IORegister
		{
			get
			{
				// Custom file types are looked up by integer ID, all others by the enum value.
				if (_typeOfFile == CyFileType.Custom) {
					return IOManager.IORegistry[_customFileTypeID];
				}
				else {
					return IOManager.IORegistry[_typeOfFile];
				}
			}
		}

		public FileTypeCategoryType CategoryType
		{
			get { return _categoryTypeEnum; }
		}
	}
}
