using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Brivelin.PrilaZo.Collections;
using Brivelin.PrilaZo.Globalization;

namespace Brivelin.PrilaZo.IO
{
    /// <summary>
    /// Provides a class representing the images database file that is stored in a directory of images.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class ImageDatabaseFile : BrivelinFile
    {
        #region Constants...


        /// <summary>
        /// Defines the filename of the images database.
        /// </summary>
        public const string FileName = "images.dat";

        #endregion


        #region Variables...


        private ImageDatabase imageDatabase;

        #endregion


        #region Constructors...


        /// <summary>
        /// Default constructor. Creates an instance of the <see cref="ImageDatabaseFile"/> class.
        /// </summary>
        public ImageDatabaseFile()
        {
            imageDatabase = new ImageDatabase(); // will serve as default database.
        }
        
        /// <summary>
        /// Creates an instance of the <see cref="ImageDatabaseFile"/> class and associates a specific image database.
        /// </summary>
        /// <param name="imageDatabase">The <see cref="ImageDatabase"/> instance to associate with the database.</param>
        public ImageDatabaseFile(ImageDatabase imageDatabase)
        {
            this.imageDatabase = imageDatabase;
        }
        
        /// <summary>
        /// Creates an instance of the <see cref="ImageDatabaseFile"/> class and associates a specific <paramref name="path"/>.
        /// </summary>
        /// <param name="path">The directory which contains images and will be linked to this database instance.</param>
        public ImageDatabaseFile(string path)
        {
            imageDatabase = new ImageDatabase();
            Update(path);
        }
        
        #endregion


        #region Properties...


        /// <summary>
        /// Gets the image database file's associated <see cref="ImageDatabase"/> instance.
        /// </summary>
        public ImageDatabase ImageDatabase
        {
            get
            {
                return imageDatabase;
            }
        }
        
        #endregion


        #region Read/Write methods...


        /// <summary>
        /// Reads the chunks of a <see cref="ImageDatabaseFile"/> file.
        /// </summary>
        /// <param name="fileName">The filename of the file whose contents will be read.</param>
        /// <returns>
        /// True, if the reading operation ended successfully.<br/>
        /// If there was an error reading from the file, then false is returned,
        /// and <see cref="BrivelinFile.Chunks"/> might contain garbage or none of the proper chunks.
        /// </returns>
        public override bool Read(string fileName)
        {
            bool success = base.Read(fileName);
            if (success)
            {
                foreach (FileChunk chunk in Chunks)
                {
                    if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_IMAGEDB)
                    {
                        ImageDatabase readDatabase = ReadImageDatabaseChunk(chunk);
                        if (readDatabase != null)
                            imageDatabase = readDatabase;
                        else
                            success = false;
                    }
                    if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_STRINGS)
                    {
                        DictionaryEntryList deList = DecodeStringChunk(chunk);
                        foreach (DictionaryEntry de in deList)
                        {
                            Dictionary.AddEntry(de);
                        }
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Writes the chunks of a <see cref="ImageDatabaseFile"/> to a file.
        /// </summary>
        /// <param name="fileName">The filename of the file to write to.</param>
        /// <returns>
        /// True, if the writing operation ended successfully.<br/>
        /// If there was an error writing to the file, then false is returned,
        /// and the file might have been corrupted.
        /// </returns>
        public override bool Write(string fileName)
        {
            // Clear my current chunks...
            for (int i = 0; i < Chunks.Count; i++)
            {
                FileChunk oldChunk = Chunks[i];
                Chunks[i] = null;
                oldChunk.Dispose();
            }
            Chunks.Clear();

            // Set header information.
            Header.Signature = BrivelinChunkIDs.CYG_CHUNK_ID_IMDB_FILEHEAD;
            Header.VersionHigh = 0;
            Header.VersionLow = 1;

            // Find & create chunks...
            FileChunk imageDBChnk = CreateImageDatabaseChunk(imageDatabase);
            if (imageDBChnk == null)
                return false;
            Chunks.Add(imageDBChnk);

            // Search for names in the dictionary.
            DictionaryEntryList deList = new DictionaryEntryList();
            foreach (KeyValuePair<string, ImageData> imgData in imageDatabase)
            {
                deList.AddRange(Dictionary.GetEntries(imgData.Value.NameGuid));
            }

            // Split and categorize them by localization.
            DictionaryEntryList[] deLists = Dictionary.SplitListByLocale(deList);
            // Create string chunks for each one of them.
            if (deLists != null)
            {
                for (int i = 0; i < deLists.Length; i++)
                {
                    DictionaryEntryList list = deLists[i];
                    FileChunk stringChnk = CreateStringChunk(list[0].EntryCultureLCID, list);
                    if (stringChnk != null)
                    {
                        Chunks.Add(stringChnk);
                    }
                }
            }

            // Create file...
            if (base.Write(fileName))
            {
                File.SetAttributes(fileName, FileAttributes.Hidden);
                return true;
            }
            return false;
        }

        #endregion


        #region Update methods...


        /// <summary>
        /// Updates the filenames and image data information stored in the database.
        /// </summary>
        /// <param name="path">The directory on which to base the updating.</param>
        /// <returns>True if any alterations were done to the database.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public bool Update(string path)
        {
            bool changed = false;
            string[] files = Directory.GetFiles(path);
            // Add image names to database...
            BaseList<string> fNames = new BaseList<string>(files.Length);
            foreach (string file in files)
            {
                if (IOManager.IORegistry[CyFileType.Image].IsSupportedFileType(file))
                {
                    fNames.Add(Path.GetFileName(file).ToLower());
                }
            }

            // Find deleted file names in the database.
            BaseList<string> toDelete = null;
            foreach (KeyValuePair<string, ImageData> pair in imageDatabase)
            {
                if (!fNames.Contains(pair.Key))
                {
                    if (toDelete == null)
                        toDelete = new BaseList<string>(files.Length);
                    toDelete.Add(pair.Key);
                }
            }
            
            // Delete those files in the database...
            if (toDelete != null)
            {
                changed = toDelete.Count > 0;
                foreach (string key in toDelete)
                {
                    Dictionary.RemoveEntry(imageDatabase[key].NameGuid);
                    imageDatabase.Remove(key);
                }
            }
            
            // Add the new ones...
            foreach (string file in fNames)
            {
                if (!imageDatabase.ContainsKey(file))
                {
                    changed = true;
                    ImageData data = new ImageData();
                    imageDatabase.Add(file, data);
                    Dictionary.AddEntry(data.NameGuid, file);
                }
            }
            return changed;
        }

        #endregion


        #region Private methods...


        private ImageDatabase ReadImageDatabaseChunk(FileChunk chunk)
        {
            try
            {
                // Read image database size, to determine how many bytes should be read from the stream.
                BinaryReader br = chunk.OpenRead();
                int count = br.ReadInt32();

                // Deserialize image database...
                MemoryStream ms = new MemoryStream(br.ReadBytes(count));
                ImageDatabase result = (ImageDatabase)Serialization.Util.DefaultFormatter.Deserialize(ms);
                ms.Close();

                // We are done.
                chunk.Close();
                return result;
            }
            catch (Exception ex)
            {
                Logging.Log(this, "ReadImageDatabaseChunk", ex.ToString(), LoggingType.ExceptionCaught);
                return null;
            }
            finally
            {
                chunk.Close();
            }
        }

        private FileChunk CreateImageDatabaseChunk(ImageDatabase data)
        {
            FileChunk chunk = null;
            try
            {
                chunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_IMAGEDB);
                // Create write stream...
                BinaryWriter bw = chunk.OpenWrite();
                // Serialize image database...
                MemoryStream ms = new MemoryStream();
                Serialization.Util.DefaultFormatter.Serialize(ms, data);
                // Write to file...
                bw.Write((int)ms.Length);
                bw.Write(ms.GetBuffer(), 0, (int)ms.Length);
                ms.Close();
                // We are done...
                chunk.Close();
                return chunk;
            }
            catch (Exception ex)
            {
                Logging.Log(this, "CreateImageDatabaseChunk", ex.ToString(), LoggingType.ExceptionCaught);
                if (chunk != null)
                {
                    chunk.Close();
                    chunk.Dispose();
                }
                return null;
            }
        }


        #endregion
    }
}
