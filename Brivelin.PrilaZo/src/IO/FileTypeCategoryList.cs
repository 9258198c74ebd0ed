using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Brivelin.PrilaZo.Collections;

namespace Brivelin.PrilaZo.IO
{
    /// <summary>
    /// A list of available categorization tools, from which users can sort categorizable lists
    /// related to various file type information.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FileTypeCategoryList : BaseList<IFileTypeCategory>
    {

        #region Constructors...


        /// <summary>
        /// Initializes a new, empty instance of the FileTypeCategoryList class.
        /// </summary>
        public FileTypeCategoryList()
        {
        }

        /// <summary>
        /// Initializes a new, empty instance of the FileTypeCategoryList class that
        /// has the specified initial capacity.
        /// </summary>
        /// <param name="capacity">
        /// The number of elements that the new list can initially store.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="capacity"/> is less than zero.
        /// </exception>
        public FileTypeCategoryList(int capacity)
            : base(capacity) {}

        /// <summary>
        /// Initializes a new instance of the FileTypeCategoryList class
        /// from a base list.
        /// </summary>
        /// <param name="source">
        /// A file type category list instance to copy values from.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="source"/> is null.
        /// </exception>
        public FileTypeCategoryList(FileTypeCategoryList source)
            : base(source) {}

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">
        /// Object containing the necessary information to serialize the object.
        /// </param>
        /// <param name="context">
        /// Stream through which to serialize from.
        /// </param>
        protected FileTypeCategoryList(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }


        #endregion
        #region ICloneable Methods...


        /// <summary>
        /// Deeply copies all the elements of this instance to a new instance.
        /// </summary>
        /// <returns>
        /// A new <see cref="FileTypeCategoryList"/> instance with
        /// new containing instances of <see cref="IFileTypeCategory"/>
        /// whose values are identical to the original.
        /// </returns>
        public override object Clone()
        {
            return new FileTypeCategoryList(this);
        }

        #endregion
        #region ICoupleable Members...


        /// <summary>
        /// Completes an implemented coupling operation of a file type category list
        /// instance to a new one.
        /// </summary>
        /// <returns>
        /// A new coupled file type category list instance, whose containing elements
        /// are coupled with the original, i.e. they have the same values.
        /// </returns>
        public override Object Copy()
        {
            FileTypeCategoryList clone = new FileTypeCategoryList(this.Count);
            DeepCopyFieldsTo(clone);
            return clone;
        }

        #endregion
        #region Methods...

		
        /// <summary>
        /// Appends an element to the end of the file type category list.
        /// </summary>
        /// <param name="fileTypeCategory">
        /// The <see cref="IFileTypeCategory"/> instance to be appended.
        /// The value must not be null.
        /// </param>
        /// <returns>
        /// The index at which the value has been added.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="fileTypeCategory"/> is null.
        /// </exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public int Add(IFileTypeCategory fileTypeCategory)
        {
            if (fileTypeCategory == null)
                throw new BaseArgumentNullException("fileTypeCategory");
            base.Add(fileTypeCategory);
            if ((FileTypeCategoryType)fileTypeCategory.CategoryID == FileTypeCategoryType.Custom)
                fileTypeCategory.CustomCategoryID = Count - 1;
            return Count-1;

        }

        /// <summary>
        /// Gets the <see cref="IFileTypeCategory"/> instance found at the given categoryID.
        /// This type can either be a <see cref="FileTypeCategoryType"/> or an <see cref="Int32"/> value.
        /// </summary>
        public IFileTypeCategory this[object categoryID]
        {
            get
            {
                foreach (IFileTypeCategory ftc in this)
                {
                    if (ftc != null)
                    {
                        if ((FileTypeCategoryType)ftc.CategoryID == (FileTypeCategoryType)categoryID ||
                            ((FileTypeCategoryType)ftc.CategoryID == FileTypeCategoryType.Custom && ftc.CustomCategoryID == (int)categoryID))
                            return ftc;
                    }
                }
                return null;
            }
        }


        #endregion
    }
}
