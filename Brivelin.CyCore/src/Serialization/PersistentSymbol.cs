/*
 * Bundles a list of V2D objects with a transformation matrix and a scale-to-object flag so they
 * can be persisted through ISerializable, along with a version number. The public constructors
 * build a fresh list and a fresh Matrix4 starting from the identity and then copy the given values
 * in, so the caller's list and matrix objects are not kept. Fields are readonly and exposed
 * through getter-only properties, though the list returned by V2DObjects can still be changed
 * through its own methods.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore.V2D;

using Brivelin.CyMath;

using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Serialization
{
	[Serializable()]
    public class PersistentSymbol : ISerializable
    {
        #region Constants

        /// <summary>
        /// Stored by the main constructor and written under "Version"; the copy constructor keeps
        /// the source's version instead.
        /// </summary>
        private const int CurrentVersion = 0;

        #endregion

        #region Constructors

        /// <summary>
        /// Passes no transformation, which leaves the identity matrix, and turns scaling to the
        /// object on.
        /// </summary>
        public PersistentSymbol(V2DObjectList v2dObjects)
            : this(v2dObjects, null, true)
        {
        }

        public PersistentSymbol(V2DObjectList v2dObjects, Matrix4 transformation, bool scaleToObject)
        {
            if (v2dObjects == null)
            {
                throw (new BaseArgumentNullException("v2dObjects"));
            }

            mVersion = CurrentVersion;

            mV2DObjects = new V2DObjectList();

            if (v2dObjects.Count > 0)
            {
                mV2DObjects.AddRange((Brivelin.CyCore.Collections.V2DObjectCollList)v2dObjects);
            }

            // Starting from a copy of the identity means a null transformation yields identity
            // instead of a null field.
            mTransformation = new Matrix4(Matrix4.identityMatrix);

            if (transformation != null)
            {
                mTransformation.CopyValuesFrom(transformation);
            }

            mScaleToObject = scaleToObject;
        }

        /// <summary>
        /// Keeps the source's version; a null or empty source list gives an empty list, and the
        /// objects added are those returned by Copy().
        /// </summary>
        public PersistentSymbol(PersistentSymbol source)
        {
            mVersion = source.mVersion;

            mV2DObjects = new V2DObjectList();
            if ((source.mV2DObjects != null) && (source.mV2DObjects.Count > 0))
            {
                mV2DObjects.AddRange(source.mV2DObjects.Copy());
            }

            mTransformation = new Matrix4(Matrix4.identityMatrix);

            if (source.mTransformation != null)
            {
                mTransformation.CopyValuesFrom(source.mTransformation);
            }

            mScaleToObject = source.mScaleToObject;
        }

		///<summary>Deserialization constructor for loading persistent data.</summary>
	    protected PersistentSymbol(SerializationInfo info, StreamingContext context)
		{
			// Reads the same four keys GetObjectData writes; a missing key makes GetValue throw a
			// SerializationException. The values are used as read, so the identity default of the
			// other constructors does not apply here.
			mVersion = (int)info.GetValue("Version", typeof(int));
        	
			mV2DObjects = (V2DObjectList)info.GetValue("V2DObjects", typeof(V2DObjectList));

        	mTransformation = (Matrix4)info.GetValue("Transformation", typeof(Matrix4));
			mScaleToObject = (bool)info.GetValue("ScaleToObject", typeof(bool));
		}
		#endregion

		#region ISerializable
		/// <summary>
		/// Serialization
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Key names must match those read by the deserialization constructor.
			info.AddValue("Version", mVersion);

			info.AddValue("V2DObjects", mV2DObjects);

			info.AddValue("Transformation", mTransformation);
			info.AddValue("ScaleToObject", mScaleToObject);
        }

        #endregion

        #region Properties

        public V2DObjectList V2DObjects
        {
            get
            {
                return (mV2DObjects);
            }
        }

        public Matrix4 Transformation
        {
            get
            {
                return (mTransformation);
            }
        }

        public bool ScaleToObject
        {
            get
            {
                return (mScaleToObject);
            }
        }

        #endregion

        #region Attributes

        private readonly int mVersion;
        private readonly V2DObjectList mV2DObjects;
        private readonly Matrix4 mTransformation;
        private readonly bool mScaleToObject;

        #endregion
    }
}
