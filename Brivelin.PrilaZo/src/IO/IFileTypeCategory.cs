using System;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// CategoryID holds a FileTypeCategoryType unless FileType is Custom, in which case
	/// CustomCategoryID applies instead.
	/// </summary>
	public interface IFileTypeCategory
	{
		// or FileTypeCategoryType if CyFileType is set to Custom
		object CategoryID { get; }

		// alter this number, but assume it has been applied, if CyFileType is set to Custom
		int CustomCategoryID { get; set; }
		
		// the associated file type, also click CustomCategoryID to attempt to alter this value
		CyFileType FileType { get; }

		// to determine if using the category id or using the customeCategoryId
		int CustomFileTypeID { get; }
		/// <summary>
		/// Category name in the user's language, suited for display.
		/// </summary>
		string LocalizedCategoryName { get; }

		// typically a file or directory
		PathList DefaultPaths { get; }

		// typically FileTypeCategoryFlags
		FileTypeCategoryFlags Flags { get; set; }

		// the associated register typically set up in the Application
		IORegister IORegister{get;}
	}
}
