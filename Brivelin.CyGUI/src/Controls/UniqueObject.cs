using System;
using System.Runtime.Serialization;

///<summary>
///This namespace contains controls which are part of CyAPPy and not primarly intended as custom general purpose controls without context relation.
///</summary>
namespace Brivelin.CyGUI.Controls
{
    ///<summary>
    ///Implements an object which has a unique object identifier.
    ///</summary>
    ///<typeparam name="T">The type of the unique identifier for this object.</typeparam>
    [Serializable()]
    public abstract class UniqueObject<T> : IUniqueObject<T>, ICloneable, ISerializable
    {
        /// <summary>
        /// Stored under the serialization key "identifier"; the serialization constructor and
        /// GetObjectData must use the same name.
        /// </summary>
        T identifier;

        ///<summary>
        ///Creates a deep copy of this instance.
        ///</summary>
        ///<returns>The new copy.</returns>
        public abstract object Clone();

        ///<summary>
        ///Constructs a new instance of the class.
        ///</summary>
        ///<param name="unqiqueIdentifier">The new object's identifier.</param>
        protected UniqueObject(T unqiqueIdentifier) : base()
        {
            this.identifier = unqiqueIdentifier;
        }

        ///<summary>
        ///(cp)Constructs a new instance of the class.
        ///</summary>
        ///<param name="source">The source object whose identifier is copied.</param>
        protected UniqueObject(UniqueObject<T> source) : base()
        {
            // Copies only the identifier, so a clone keeps the identity of its source.
            this.identifier = source.identifier;
        }

        ///<summary>
        ///(sc)Constructs a new instance of the class.
        ///</summary>
        ///<param name="info">A <see cref="SerializationInfo"/> instance which holds all serialized information.</param>
        ///<param name="context">A <see cref="StreamingContext"/> instance which holds the streaming context of the serialization process.</param>
        protected UniqueObject(SerializationInfo info, StreamingContext context) : base()
        {            
            // Derived types that override GetObjectData should call this base so the identifier is
            // written for this constructor to read.
            identifier = (T)info.GetValue("identifier", typeof(T));
        }

        ///<summary>
        ///Gets or sets the object identifier.
        ///</summary>
        public virtual T Identifier
        {
            get
            {
                return identifier;
            }
            set
            {
                identifier = value;
            }
        }

        #region ISerializable Member
        ///<summary>
        ///(sc)Serializes this instance.
        ///</summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("identifier", identifier);
        }
        #endregion
    }
}
