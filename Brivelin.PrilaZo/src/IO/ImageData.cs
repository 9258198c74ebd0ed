using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.Serialization;
using Brivelin.PrilaZo.Globalization;

namespace Brivelin.PrilaZo.IO
{
    /// <summary>
    /// Represents image metadata, such as size, name, etc.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags")]
    [Serializable]
    public class ImageData : ICloneable, ISerializable
    {
        #region Variables...


        private const double comparision_precision = 1e-08;

        private Guid nmeGuid;
        private double width;
        private double height;

        #endregion


        #region Constructors...


        /// <summary>
        /// Initializes a new instance of the ImageData class.
        /// </summary>
        public ImageData()
        {
            this.nmeGuid = Guid.NewGuid();
            this.width = 1.0;
            this.height = 1.0;
        }
        
        /// <summary>
        /// Initializes a new instance of the ImageData class,
        /// taking the value of another instance.
        /// </summary>
        /// <param name="source">The ImageData instance to copy values from.</param>
        public ImageData(ImageData source)
        {
            if (source == null)
                throw new BaseArgumentNullException("source");
            this.nmeGuid = source.nmeGuid;
            this.width = source.width;
            this.height = source.height;
        }

        /// <summary>
        /// Initializes a new instance of the ImageData class,
        /// taking the value of a specified <see cref="SerializationInfo"/>.
        /// </summary>
        /// <param name="info">The serialization info to gather values from.</param>
        /// <param name="context">The <see cref="StreamingContext"/>.</param>
        protected ImageData(SerializationInfo info, StreamingContext context)
        {
            nmeGuid = (Guid)info.GetValue("nameGuid", typeof(Guid));
            width = info.GetDouble("width");
            height = info.GetDouble("height");
        }
        
        #endregion
   

        #region ICloneable Members...


        /// <summary>
        /// Completes an implemented deep-copy duplicate operation of this ImageData instance.
        /// </summary>
        /// <returns>
        /// A new clone of this instance.
        /// </returns>
        public virtual object Clone()
        {
            return new ImageData(this);
        }

        #endregion


        #region ISerializable Members...


        /// <summary>
        /// Completes an implemented serialization of this ImageData instance.
        /// </summary>
        /// <param name="info">The serialization info to push values to.</param>
        /// <param name="context">The <see cref="StreamingContext"/>.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("nameGuid", nmeGuid);
            info.AddValue("width", width);
            info.AddValue("height", height);
        }

        #endregion


        #region Properties...


        /// <summary>
        /// The name of the image file, extracted from the <see cref="Dictionary"/>.
        /// </summary>
        public string Name
        {
            get
            {
                return Dictionary.GetEntry(nmeGuid);
            }
            set
            {
                Dictionary.AddEntry(nmeGuid, value);
            }
        }

        /// <summary>
        /// Gets/Sets the System.Guid of this instance's <see cref="Name"/>.
        /// </summary>
        public Guid NameGuid
        {
            get { return nmeGuid; }
            set { nmeGuid = value; }
        }

        /// <summary>
        /// The width of the image.
        /// </summary>
        public double Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// The height of the image.
        /// </summary>
        public double Height
        {
            get { return height; }
            set { height = value; }
        }

        #endregion


        #region Operators...


        /// <summary>
        /// Returns whether or not the given <see cref="ImageData"/>
        /// instances contain the same value.
        /// </summary>
        /// <param name="data1">The first image data to equate to.</param>
        /// <param name="data2">The second image data to equate to the first.</param>
        /// <returns>True, if the given image data contain the same value.</returns>
        public static bool operator == (ImageData data1, ImageData data2)
        {
            if (ReferenceEquals(data1, data2))
                return true;

            if (ReferenceEquals(data1, null) || ReferenceEquals(data2, null))
                return false;

            return data1.Equals(data2);
        }

        /// <summary>
        /// Returns whether or not the given <see cref="ImageData"/>
        /// instances contain the different values.
        /// </summary>
        /// <param name="data1">The first image data to inequate to.</param>
        /// <param name="data2">The second image data to inequate to the first.</param>
        /// <returns>True, if the given image data contain the different values.</returns>
        public static bool operator != (ImageData data1, ImageData data2)
        {
            return !(data1 == data2);
        }


        #endregion


        #region Methods...


        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            ImageData id = obj as ImageData;
            if(id == null)
                return false;
            return this.Name == id.Name &&
                Math.Abs(this.width - id.width) < comparision_precision &&
                Math.Abs(this.height - id.height) < comparision_precision;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            return (Name ?? String.Empty).GetHashCode();
        }
        
        /// <summary>
        /// Exposes the value of this instance as a string.
        /// </summary>
        /// <returns>
        /// The name of this instance.
        /// </returns>
        public override string ToString()
        {
            return String.Format("{0}", Name);
        }

        /// <summary>
        /// Reads <see cref="ImageData"/> information from an image data file:
        /// <see cref="ImageDatabaseFile.FileName"/>, which is
        /// described by the extracted directory from the provided <paramref name="file"/>.
        /// </summary>
        /// <param name="file">The filename and path of an image from which to create <see cref="ImageData"/>.</param>
        /// <param name="defaultOnFailure">Specifies whether or not a default instance will be returned if loading/creating operation failed.</param>
        /// <returns>The <see cref="ImageData"/> instance that was loaded from or created for the specified <paramref name="file"/>.</returns>
        public static ImageData ReadImageData(string file, bool defaultOnFailure)
        {
            if (!File.Exists(file))
                throw new BaseArgumentException("The given file doesn't exist!", "file");
            string directoryPath = Path.GetDirectoryName(file);
            string filename = Path.GetFileName(file).ToLower();
            string imageDBFilename = Path.Combine(directoryPath, ImageDatabaseFile.FileName);
            ImageData data = null;

            // Check for an image database...
            if (File.Exists(imageDBFilename))
            {
                // Load it to extract info about this image.
                ImageDatabaseFile imageDb = new ImageDatabaseFile();
                if (imageDb.Read(imageDBFilename))
                {
                    if (imageDb.ImageDatabase.ContainsKey(filename))
                        data = (ImageData)imageDb.ImageDatabase[filename].Clone();
                }
                // Clear dictionary entries of the other images...
                foreach (KeyValuePair<string, ImageData> pair in imageDb.ImageDatabase)
                {
                    if (String.Compare(filename, pair.Key, true) != 0)
                        Dictionary.RemoveEntry(pair.Value.NameGuid);
                }
                imageDb.ImageDatabase.Clear();
            }
            // Create a default instance...
            if (data == null)
            {
                if (defaultOnFailure)
                {
                    data = new ImageData();
                    Dictionary.AddEntry(data.nmeGuid, filename);
                }
            }
            return data;
        }
        
        /// <summary>
        /// Writes the specified <see cref="ImageData"/> to an image data file:
        /// <see cref="ImageDatabaseFile.FileName"/>, which is
        /// described by the extracted directory from the provided <paramref name="file"/>.
        /// </summary>
        /// <param name="file">The filename and path of an image from which to create <see cref="ImageData"/> and whom to associate with the <paramref name="imageData"/>.</param>
        /// <param name="imageData">The <see cref="ImageData"/> instance to write to.</param>
        public static void WriteImageData(string file, ImageData imageData)
        {
            if (!File.Exists(file))
                throw new BaseArgumentException("The given file doesn't exist!", "file");
            string directoryPath = Path.GetDirectoryName(file);
            string filename = Path.GetFileName(file).ToLower();
            string imageDBFilename = Path.Combine(directoryPath, ImageDatabaseFile.FileName);
            ImageDatabaseFile imageDb;

            // Check for an image database...
            if (File.Exists(imageDBFilename))
            {
                // Load, apply and save data to existing one...
                imageDb = new ImageDatabaseFile();
                if (imageDb.Read(imageDBFilename))
                {
                    if (imageDb.ImageDatabase.ContainsKey(filename))
                    {
                        ImageData imgData = imageDb.ImageDatabase[filename];
                        imgData.nmeGuid = imageData.nmeGuid;
                        imgData.height = imageData.height;
                        imgData.width = imageData.width;
                    }
                    else
                    {
                        imageDb.ImageDatabase.Add(filename, (ImageData)imageData.Clone());
                    }
                }
                else
                    return;
            }
            else
            {
                // Create a default image database, apply and save data...
                imageDb = new ImageDatabaseFile(directoryPath);
                ImageData imgData = imageDb.ImageDatabase[filename];
                if (imgData != null)
                {
                    imgData.nmeGuid = imageData.nmeGuid;
                    imgData.height = imageData.height;
                    imgData.width = imageData.width;
                }
            }
            // Create/Overwrite database...
            imageDb.Write(imageDBFilename);
            // Clear dictionary from non-necessary entries...
            foreach (KeyValuePair<string, ImageData> pair in imageDb.ImageDatabase)
            {
                if (String.Compare(filename, pair.Key, true) != 0)
                    Dictionary.RemoveEntry(pair.Value.NameGuid);
            }
            imageDb.ImageDatabase.Clear();
        }

        #endregion
    }
}
