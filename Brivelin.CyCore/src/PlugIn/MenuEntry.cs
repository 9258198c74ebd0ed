/*
 * Describes one plug-in menu item: a fixed, non-empty Guid identity plus settable data such as its
 * text, image index, kind, click handler, check state and grouping flags. Entries nest through
 * SubMenuEntries, which holds a MenuEntryList, so whole menu trees can be built from them. Every
 * property other than EntryID is a plain get/set pair with no checks, and the defaults come from
 * the field initializers.
 */
using System;

using Brivelin.PrilaZo;

namespace Brivelin.CyCore.PlugIn
{
    public class MenuEntry
    {
        #region Nested Classes
        /// <summary>
        /// The last three members are aliases with the same underlying values as Entry, StateEntry
        /// and SubMenu, so Normal == Entry holds and either name can be used.
        /// </summary>
        public enum EntryType
        {
            Entry,
            StateEntry,
            SubMenu,
            Normal = Entry, State = StateEntry, Menu = SubMenu,
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The Guid is stored before it is checked, but the exception aborts construction, so no
        /// entry with Guid.Empty is ever returned.
        /// </summary>
        public MenuEntry(Guid newMenuEntryID)
        {
            mMenuEntryID = newMenuEntryID;

            if (mMenuEntryID == Guid.Empty)
            {
                throw new BaseArgumentException(ResourceHelper.GetString("strExcGuidArgumentEmpty"));
            }
        }
        #endregion

        #region Public Properties
        public Guid EntryID
        {
            get
            {
                return (mMenuEntryID);
            }
        }

        public EntryType MenuEntryType
        {
            get
            {
                return (mEntryType);
            }

            set
            {
                mEntryType = value;
            }
        }

        public string Text
        {
            get
            {
                return (mText);
            }

            set
            {
                mText = value;
            }
        }

        public int ImageIndex
        {
            get
            {
                return (mImageIndex);
            }

            set
            {
                mImageIndex = value;
            }
        }

        public MenuEntryList SubMenuEntries
        {
            get
            {
                return (mSubMenuEntries);
            }

            set
            {
                mSubMenuEntries = value;
            }
        }

        public MenuEntryClickEventHandler ClickHandler
        {
            get
            {
                return (mClickHandler);
            }

            set
            {
                mClickHandler = value;
            }
        }

        public bool InitiallyChecked
        {
            get
            {
                return (mInitiallyChecked);
            }

            set
            {
                mInitiallyChecked = value;
            }
        }

        public bool DocumentRelated
        {
            get
            {
                return (mDocumentRelated);
            }

            set
            {
                mDocumentRelated = value;
            }
        }

        public bool FirstInGroup
        {
            get
            {
                return (mFirstInGroup);
            }

            set
            {
                mFirstInGroup = value;
            }
        }
        #endregion

        #region Attributes
        private readonly Guid mMenuEntryID;
        private string mText = string.Empty;
        private int mImageIndex = -1;
        /// <summary>
        /// Not initialized, so a new entry has kind Entry, the enum's zero value.
        /// </summary>
        private EntryType mEntryType;
        /// <summary>
        /// Unlike the other flags, which start false, this one starts true.
        /// </summary>
        private bool mDocumentRelated = true;
        private bool mInitiallyChecked;
        private bool mFirstInGroup;
        /// <summary>
        /// Each entry starts with its own empty list, so SubMenuEntries is non-null unless null is
        /// assigned through the setter.
        /// </summary>
        private MenuEntryList mSubMenuEntries = new MenuEntryList();
        private MenuEntryClickEventHandler mClickHandler;
        #endregion		
    }
}
