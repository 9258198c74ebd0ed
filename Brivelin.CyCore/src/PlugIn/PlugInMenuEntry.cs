using System;

using Brivelin.CyCore.Collections;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>
    /// This class holds informations for dynamically added menu entries in the main menu bar.
    /// </summary>
    public class PlugInMenuEntry
    {
        #region Fields

        /// <summary>
        /// The name of the entry.
        /// </summary>
        private string name = string.Empty;
        /// <summary>
        /// The MenuBar category of the entry.
        /// </summary>
        private MenuCategories menuCategory = MenuCategories.Output;
        /// <summary>
        /// The MenuBar SubCategory of the entry.
        /// </summary>
        private SubMenuCategories subMenuCategory = SubMenuCategories.ReportsLists;
        /// <summary>
        /// The name of the entry in a plugin specific category or subcategory.
        /// </summary>
        private string customCategory = string.Empty;
        /// <summary>
        /// The name of the entry in a plugin specific subcategory.
        /// </summary>
        private string customSubCategory = string.Empty;
        /// <summary>
        /// The image index of the image that should be displayed at the entry.
        /// </summary>
        private int imageIndex = -1;
        /// <summary>
        /// The unique entry index.
        /// </summary>
        private int entryIndex = -1;
        /// <summary>
        /// The activation Handler for the entry.
        /// </summary>
        private MenuEntryActivation activate;
        /// <summary>
        /// The handler to be raised of the entry.
        /// </summary>
        private MenuEntryEventHandler eventHandler;
        /// <summary>
        /// The plugin owner of the PlugInMenuEntry.
        /// </summary>
        private readonly IPlugIn plugIn;
        /// <summary>
        /// The target type (list) of the entry. The entry will only be displayed when one of the types are present in the selection.
        /// </summary>
        private TypeList targetObjects;
        /// <summary>
        /// Flags of the entry which specify capability and state.
        /// </summary>
        private MenuEntryFlags flags;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="plugIn">The plugin owner of the PlugInMenuEntry.</param>
        /// <param name="entryName">The name of the entry.</param>
        /// <param name="entryCategory">The category where the entry should be added in.</param>
        /// <param name="entrySubCategory">The subcategory where the entry should be added in.</param>
        /// <param name="entryHandler">The handler to be called on entry click.</param>
        public PlugInMenuEntry(IPlugIn plugIn, string entryName, MenuCategories entryCategory, SubMenuCategories entrySubCategory, MenuEntryEventHandler entryHandler)
        {
            // A null name raises an argument-null exception, and an empty name raises an
            // out-of-range exception.
            if (entryName == null)
            {
                throw new BaseArgumentNullException("entryName");
            }
            if (entryName == string.Empty)
            {
                throw new BaseArgumentOutOfRangeException("entryName");
            }
            if (entryHandler == null)
            {
                throw new BaseArgumentNullException("entryHandler");
            }

            // The owner is not checked and may be null. It is readonly, so the owner cannot change
            // after construction.
            this.plugIn = plugIn;
            this.name = entryName;
            this.menuCategory = entryCategory;
            this.subMenuCategory = entrySubCategory;
            this.eventHandler = entryHandler;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The plugin owner of the PlugInMenuEntry.
        /// </summary>
        public IPlugIn PlugIn
        {
            get
            {
                return this.plugIn;
            }
        }

        /// <summary>
        /// The name of the entry.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                // Null and empty values are ignored without an error, so the name set by the
                // constructor can never be cleared.
                if (value != null && value != String.Empty)
                {
                    this.name = value;
                }
            }
        }
        
        /// <summary>
        /// The MenuBar category of the entry.
        /// </summary>
        public MenuCategories Category
        {
            get
            {
                return this.menuCategory;
            }
            set
            {
                this.menuCategory = value;
            }
        }
        
        /// <summary>
        /// The MenuBar SubCategory of the entry.
        /// </summary>
        public SubMenuCategories SubCategory
        {
            get
            {
                return this.subMenuCategory;
            }
            set
            {
                this.subMenuCategory = value;
            }
        }

        /// <summary>
        /// The activation Handler for the entry.
        /// </summary>
        public MenuEntryActivation Activate
        {
            get
            {
                return this.activate;
            }
            set
            {
                this.activate = value;
            }
        }
        
        /// <summary>
        /// The handler to be raised of the entry.
        /// </summary>
        public MenuEntryEventHandler EventHandler
        {
            get
            {
                return this.eventHandler;
            }
            set
            {
                // Null is ignored, so the handler required by the constructor can never be
                // removed.
                if (value != null)
                {
                    this.eventHandler = value;
                }
            }
        }

        /// <summary>
        /// The target type (list) of the entry. The entry will only be displayed when one of the types are present in the selection.
        /// </summary>
        public TypeList TargetObjects
        {
            get
            {
                return this.targetObjects;
            }
            // Null is accepted, and the field starts as null.
            set
            {
                this.targetObjects = value;
            }
        }
        
        /// <summary>
        /// The name of the entry in a plugin specific category or subcategory.
        /// </summary>
        public string CustomCategory
        {
            get
            {
                return this.customCategory;
            }
            set
            {
                // Null and empty values are ignored, so once set this value can be changed but
                // never cleared.
                if (value != null && value != String.Empty)
                {
                    this.customCategory = value;
                }
            }
        }

        /// <summary>
        /// The name of the entry in a plugin specific subcategory.
        /// </summary>
        public string CustomSubCategory
        {
            get
            {
                return this.customSubCategory;
            }
            set
            {
                // Null and empty values are ignored, so once set this value can be changed but
                // never cleared.
                if (value != null && value != String.Empty)
                {
                    this.customSubCategory = value;
                }
            }
        }

        /// <summary>
        /// The entry key. Is used for collecting categories and subcategories.
        /// </summary>
        public string Key
        {
            get
            {
                string category;
                // The custom name is used only when the category is PlugInDefined. If CustomCategory was
                // never set, that part of the key is empty.
                if (this.menuCategory == MenuCategories.PlugInDefined)
                {
                    category = this.customCategory;
                }
                else
                {
                    // For any other category, the enum member name is used.
                    category = this.menuCategory.ToString();
                }

                string subCategory;
                if (this.subMenuCategory == SubMenuCategories.PlugInDefined)
                {
                    subCategory = this.customSubCategory;
                }
                else
                {
                    subCategory = this.subMenuCategory.ToString();
                }

                // Example: category PlugIns with CustomCategory "Tools", sub-category ReportsLists
                // and name "Export" gives "Tools, ReportsLists, Export".
                return String.Format("{0}, {1}, {2}", category, subCategory, this.name);
            }
        }
        
        /// <summary>
        /// The image index of the image that should be displayed at the entry.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return this.imageIndex;
            }
            set
            {
                this.imageIndex = value;
            }
        }

        /// <summary>
        /// The unique entry index.
        /// </summary>
        public int EntryIndex
        {
            get
            {
                return this.entryIndex;
            }
            // Starts at -1. Uniqueness is not enforced here.
            set
            {
                this.entryIndex = value;
            }
        }

        /// <summary>
        /// Determines whether an entry should be checkable
        /// </summary>
        public bool IsCheckable
        {
            get
            {
                // This is true only when the Checkable flag is present in flags.
                return FlagSet.AllFlagsSet(this.flags, MenuEntryFlags.Checkable);
            }
            set
            {
                // The flags are copied into an int because FlagSet works on an int by reference,
                // then written back to the field after the change.
                int entryFlags = (int)this.flags;
                if (value)
                {
                    FlagSet.SetFlag(ref entryFlags, (int)MenuEntryFlags.Checkable);
                }
                else
                {
                    FlagSet.RemoveFlag(ref entryFlags, (int)MenuEntryFlags.Checkable);
                }

                this.flags = (MenuEntryFlags)entryFlags;
            }
        }

        #endregion
    }
}
