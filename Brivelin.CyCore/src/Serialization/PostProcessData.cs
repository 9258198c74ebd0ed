/*
 * Holds the material records and the string table gathered while a document loads, and completes
 * them after loading. DoPostProcessing links textures and name strings to each material and adds
 * it to the scene; InsertAllObjects asks each view's manager to insert its objects. Both report
 * progress through the loader's dialog when a loader is given. Clear empties the gathered data and
 * resets the global GUID fix-up table that DoPostProcessing adds to.
 */
using System.Collections.Generic;

using Brivelin.CyMath;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Collections;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo.Globalization;
using Brivelin.PrilaZo.Serialization;
using System;
using Brivelin.CyCore;

namespace Brivelin.CyCore.Serialization {
    public class PostProcessData {
        #region Constructors
        public PostProcessData() {
            materials      = new List<MaterialCreationData>();
            // The string table is assigned later through StringTable; while it is null,
            // DoPostProcessing skips the name lookup.
            stringTableData = null;
        }
        #endregion Constructors
        
        #region Properties
        public List<MaterialCreationData> Materials {
            get {
                return materials;
            }
        }
        
        public DictionaryEntryList StringTable {
            get {
                return stringTableData;
            }
            set {
                stringTableData = value;
            }
        }
        #endregion Properties
        
        #region Fields
        private List<MaterialCreationData>  materials;
        private DictionaryEntryList stringTableData;
        #endregion Fields
        
        #region Methods
        /// 
        /// Cleans all attributes.
        /// 
        public void Clear() {
            materials.Clear();
            if (stringTableData != null) {
                stringTableData.Clear();
            }
            // Resets state shared with the serialization utilities, dropping the fix-ups recorded
            // for AlreadyLoaded materials.
            Brivelin.PrilaZo.Serialization.Util.CurrentGuidFixUps = null;
        }
        
        ///     
        /// Performs post loadingprocessing, so that all remembered materials are
        /// completed and added to the scene.
        ///     
        public void DoPostProcessing(DocumentLoader docLoader) {
            // The counter starts at 1 so the text reads (1/n) through (n/n); it also advances for
            // null records, keeping the bar in step with the list.
            int counter = 1;
            if (docLoader != null) {
                docLoader.progressDialogData.OverallMaximum = materials.Count;
                // DoNonBlockingEvents follows each progress change on the loader.
                docLoader.DoNonBlockingEvents();
            }
            
            foreach(MaterialCreationData createData in materials) {
                if (docLoader != null) {
                    docLoader.progressDialogData.OverallText = string.Format("{0} ({1}/{2})", 
                        ResourceHelper.GetString("strDocLoadProgressMaterial"), counter, materials.Count);
                    docLoader.DoNonBlockingEvents();
                    docLoader.progressDialogData.OverallValue = counter;
                    docLoader.DoNonBlockingEvents();
                }
                if (createData != null && createData.Material != null) {
                    // A record marked AlreadyLoaded gets a clone in place of its material, and the
                    // old GUID is recorded as mapping to the clone's GUID.
                    if (createData.AlreadyLoaded) {
                        Guid oldGuid = createData.Material.GUID;
                        createData.Material = createData.Material.Clone(false);
                        Brivelin.PrilaZo.Serialization.Util.AddGuidFixUp(oldGuid, createData.Material.GUID);
                    }

                    // Textures are looked up in the scene by GUID; an empty GUID or a texture that
                    // is not found leaves the material's current texture unchanged.
                    if (createData.TextureGuid != Guid.Empty) {
                        // try to find the associated texture in the current vfx-scene
                        ITexture texture = SceneManager.FindTexture(createData.TextureGuid);
                        if (texture != null) {
                            createData.Material.BaseTexture = texture;
                        }
                    }
                    
                    if (createData.NormalGuid != Guid.Empty) {
                        // try to find the associated texture in the current vfx-scene
                        ITexture texture = SceneManager.FindTexture(createData.NormalGuid);
                        if (texture != null) {
                            createData.Material.NormalMap = texture;
                        }
                    }
                    
                    // string table
                    if (stringTableData != null) {
                        // add the name string table entry
                        foreach(DictionaryEntry tableEntry in stringTableData) {
                            // Every matching entry is added, one per culture LCID, under the
                            // material's own NameGUID rather than the stored NameGuid.
                            if (tableEntry.EntryGuid == createData.NameGuid) {
                                Dictionary.AddEntry(createData.Material.NameGUID, 
                                    tableEntry.EntryValue, tableEntry.EntryCultureLCID);
                            }
                        }
                    }

                    SceneManager.AddMaterial(createData.Material);
                }
                counter += 1;
            }
        }
        
        /// <summary>
        /// doc must not be null, since its views are read whether or not a loader is given.
        /// </summary>
        public static void InsertAllObjects(Document doc, DocumentLoader docLoader) {
            int counter = 1;
            if (docLoader != null) {
                docLoader.progressDialogData.OverallMaximum = doc.Views.Count;
                docLoader.DoNonBlockingEvents();
            }
            
            IIViewEnumerator views = doc.Views.GetEnumerator();
            while(views.MoveNext()) {
                if (docLoader != null) {
                    docLoader.progressDialogData.OverallText = string.Format("{0} ({1}/{2})",
                        ResourceHelper.GetString("strDocLoadProgressInsert"), counter, doc.Views.Count);
                    docLoader.DoNonBlockingEvents();
                    docLoader.progressDialogData.OverallValue = counter;
                    docLoader.DoNonBlockingEvents();
                }
                // Null views are skipped but still counted, so the progress values stay in step
                // with doc.Views.Count.
                if (views.Current != null) {
                    IViewMap vewMap = views.Current.ViewMap;
                    vewMap.ViewMan.InsertAllObjects();
                }
                counter += 1;
            }
        }
        
        #endregion Methods
    }
}
