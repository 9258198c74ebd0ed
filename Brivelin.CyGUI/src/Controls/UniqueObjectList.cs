using System.Collections.Generic;

///<summary>
///This namespace contains controls which are part of CyAPPy and not primarly intended as custom general purpose controls without context relation.
///</summary>
namespace Brivelin.CyGUI.Controls
{
    ///<summary>
    ///A list containing unique objects.
    ///</summary>
    ///<typeparam name="T">The type of the object this list contains.</typeparam>
    public class UniqueObjectList<T> : List<IUniqueObject<T>>
    {
        ///<summary>
        ///Constructs a new instance of the class.
        ///</summary>
        public UniqueObjectList() : base() { }

        ///<summary>
        ///Constructs a new instance of the class.
        ///</summary>
        ///<param name="capacity">The new list's capacity.</param>
        public UniqueObjectList(int capacity) : base(capacity) { }

        ///<summary>
        ///Returns a value indicating whether an object with a given unique identifier exists in this list.
        ///</summary>
        ///<param name="identifier">The unique identifier to look for.</param>
        ///<returns>True, if an object with the given iunique identifier exists in this list.</returns>
        public bool ContainsIdentifier(T identifier)
        {
            foreach (IUniqueObject<T> item in this)
            {
                // Linear search by Equals; the first match wins, as nothing here prevents
                // duplicate identifiers. A null item or null Identifier throws.
                if (item.Identifier.Equals(identifier))
                {
                    return true;
                }
            }

            return false;
        }

        ///<summary>
        ///Gets the object with a given unique identifier.
        ///</summary>
        ///<param name="identifier">The unique identifier to look for.</param>
        ///<returns>The object with the given unique identifier. If no such object exists, null is returned.</returns>
        public IUniqueObject<T> this[T identifier]
        {
            // Returns null instead of throwing when no item matches, unlike the integer indexer
            // inherited from List.
            get
            {
                foreach (IUniqueObject<T> item in this)
                {
                    if (item.Identifier.Equals(identifier))
                    {
                        return item;
                    }
                }

                return null;
            }
        }
    }
}
