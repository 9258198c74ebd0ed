/*
 * Holds a list of CyDialogData items and an optional fellow-object list, and opens a list or tree
 * page dialog over itself. ShowDialog picks the dialog class from the first item's preferred
 * dialog type. PreparePageDialog checks its arguments, and AddDialogPages then builds a copied
 * item list through GetDataFromObject and lets each item that provides pages add them.
 * ApplyDataToObject writes edited values back onto the held items, either by position or by
 * DataIndex. Serialization stores only the data list and the version number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Resources;
using Brivelin;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyGUI;

namespace Brivelin.CyGUI.Base {
	/// <summary>
	/// This class provides an interface to a set of CyDialogData objects
	/// Use with CyDialog.
	/// </summary>
    [Serializable]
    public abstract class CyDialogObject : ICyDialogObject, ICyDialogService, IDisposable, ISerializable {

        #region Dispose method exept GUI part

        private bool disposed;

        /// <summary>
        /// Virtual Dispose method gets implicityly called by dialog, if dialog is closed.
        /// All external handles should be closed here, including ones of collection members.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing) {
            // The flag makes repeated calls skip disposing the items again.
            if (!disposed) {
                if (disposing) {
                    //free managed resources here
                    foreach (CyDialogData data in dataObjects) {
                        data.Dispose();
                    }
                }
            }
            // The flag is set even when disposing is false, so a later call with true will not
            // dispose the items.
            disposed = true;
        }

        /// <summary>
        /// Method which can be resulted by user if something important has to be cleaned up first, othwerwise the GC does his job automatically
        /// </summary>
        public void Dispose() {
            Dispose(true);
        }

        #endregion

        /// <summary>
        /// The items disposed in Dispose and overwritten in place by ApplyDataToObject.
        /// </summary>
        protected CyDialogDataList dataObjects;
        protected CyDialogFellowObjectList fellowObjects;
        /// <summary>
        /// Starts at 0, is copied by the copy constructor and is round-tripped through
        /// serialization.
        /// </summary>
        protected int			objectVersion;

        /// <summary>
        /// required to generate a serialized object in case of a constructor with System.Runtime.Serialization.SerializationInfo as argument
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>		
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            // Fellow objects are not written, and the matching constructor reads back only these
            // two keys.
            info.AddValue("DataObjects", this.dataObjects);
            info.AddValue("ObjectVersion", this.objectVersion);
        }
        public CyDialogObject() {
            // fellowObjects stays null here, so HasFellowObjects is false until it is assigned.
            this.dataObjects = new CyDialogDataList(this, 1);
            this.objectVersion = 0;
        }

        public CyDialogObject(CyDialogObject source) {
            // Uses Copy, the call GetDataFromObject makes for a deep copy, while the fellow list
            // is cloned and a null list stays null.
            this.dataObjects = source.dataObjects.Copy();
            this.fellowObjects = source.fellowObjects != null ? (CyDialogFellowObjectList)source.fellowObjects.Clone() : null;
            this.objectVersion = source.objectVersion;
        }

        protected CyDialogObject(SerializationInfo info, StreamingContext context) {
            // fellowObjects is left null after deserialization.
            this.dataObjects = (CyDialogDataList)info.GetValue("DataObjects", typeof(CyDialogDataList));
            this.objectVersion = (int)info.GetValue("ObjectVersion", typeof(int));
        }

        /// <summary>
        /// Public Members
        /// </summary>		
        public CyDialogDataList DataObjects { get { return this.dataObjects; } }
        public virtual Type DialogType { get { return null; } }
        public virtual string DialogTitle { get { return ResourceHelper.GetString("strDataObjectDialogTitle"); } }

        public DialogResult ShowDialog() {
            // Defaults to every listed button and to preselecting page node 0.
            return this.ShowDialog(null, DialogCreateFlags.ApplyButton | DialogCreateFlags.DefaultButton | DialogCreateFlags.HelpButton | DialogCreateFlags.PresetNewButton | DialogCreateFlags.PresetOpenButton | DialogCreateFlags.PresetSaveButton | DialogCreateFlags.Preview3DButton);
        }

        public DialogResult ShowDialog(IWin32Window owner) {
            return this.ShowDialog(owner, DialogCreateFlags.ApplyButton | DialogCreateFlags.DefaultButton | DialogCreateFlags.HelpButton | DialogCreateFlags.PresetNewButton | DialogCreateFlags.PresetOpenButton | DialogCreateFlags.PresetSaveButton | DialogCreateFlags.Preview3DButton);
        }

        public DialogResult ShowDialog(IWin32Window owner, DialogCreateFlags createFlags) {
            return ShowDialog(owner, createFlags, 0);
        }

        public DialogResult ShowDialog(IWin32Window owner, DialogCreateFlags createFlags, int preselectPageNode) {
            CyPageDialog dialog = null;
            // An empty item list falls back to a list dialog. A first item preferring any other
            // type leaves dialog null, and Abort is returned.
            if (dataObjects.Count > 0){
                if (dataObjects[0].PreferedPageDialog == PageDialogType.ListDialog) dialog = new CyListDialog(createFlags);
                if (dataObjects[0].PreferedPageDialog == PageDialogType.TreeDialog) dialog = new CyTreeDialog(createFlags);
            } else {
                dialog = new CyListDialog(createFlags);
            }

            return dialog != null ? dialog.ShowDialog(owner, this, preselectPageNode) : DialogResult.Abort;
        }

        public virtual string GetTypeName(TypeNameCase nameCase) {
            switch (nameCase) {
                case TypeNameCase.Singular:
                default:
                    // Singular and any value not matched below share this string.
                    return ResourceHelper.GetString("strDialogObjectSingular");
                case TypeNameCase.Plural:
                    return ResourceHelper.GetString("strDialogObjectPlural");
                case TypeNameCase.Genitive:
                    return ResourceHelper.GetString("strDialogObjectGenitive");
            }
        }

        public virtual IList PreparePageDialog(CyDialogPageArgs args) {
            // A null args or a null dialog is logged as an error, and the method returns null
            // instead of adding pages.
            if (args != null && args.PageDialog != null) {
                return AddDialogPages(args);
            } else {
                Logging.Log(this, "PreparePageDialog", "Invalid arguments!", LoggingType.Error);
                return null;
            }
        }

        public virtual IList AddDialogPages(CyDialogPageArgs args) {
            // This local shadows the field, so page providers and the caller get the copied list,
            // not the held items.
            IList dataObjects = GetDataFromObject(args.DeepCopyDataObjects);
            foreach (CyDialogData data in dataObjects){
                ICyDialogPageProvider child = data as ICyDialogPageProvider;
                if (child != null){
                    child.AddDialogPages(args);
                }
            }
            return dataObjects;
        }

        public virtual IList GetDataFromObject(bool deepCopyDataObjects) {
            // true uses Copy, the deep variant; false uses Clone, cast back to CyDialogDataList.
            if (deepCopyDataObjects) {				                
                return this.dataObjects.Copy();
            } else {				
                return (CyDialogDataList)this.dataObjects.Clone();
            }			
        }

        public virtual bool ApplyDataToObject(IList modifiedDataObjects, CyDialogChangeEventArgs eventArgs) {
            // The lengths must match, because items are paired by index. With 3 held and 3
            // modified items, each held item copies from its partner and the result is true. With
            // 2 modified items nothing is copied and the result is false.
            if (modifiedDataObjects != null && modifiedDataObjects.Count == this.dataObjects.Count) {
                for (int i = 0; i < modifiedDataObjects.Count; i++) {
                    // An element that is not a CyDialogData reaches CopyValuesFrom as null.
                    this.dataObjects[i].CopyValuesFrom(modifiedDataObjects[i] as CyDialogData);
                }
                return true;
            } else {
                return false;
            }
        }

        public virtual bool ApplyDataToObject(CyDialogData modifiedData, CyDialogChangeEventArgs eventArgs) {
            // The item's DataIndex selects the held item to overwrite, and an index at or past
            // Count returns false.
            if (modifiedData != null && modifiedData.DataIndex < this.dataObjects.Count) {
                this.dataObjects[modifiedData.DataIndex].CopyValuesFrom(modifiedData);
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// The base class has nothing to prepare, so it always reports success.
        /// </summary>
        public virtual bool InitializeUpdate() {
            return true;
        }

        /// <summary>
        /// Receives InitializeUpdate's result and does nothing in the base class.
        /// </summary>
        public virtual void FinalizeUpdate(bool initializeResult) {
        }

        public virtual bool HasFellowObjects {
            get {
                // Both a null list and an empty list report false.
                return (this.fellowObjects != null && this.fellowObjects.Count > 0);
            }
        }

        public virtual CyDialogFellowObjectList FellowObjects {
            get {
                // Callers get a read-only wrapper, so changes have to go through the protected
                // field.
                return CyDialogFellowObjectList.ReadOnly(this.fellowObjects);
            }
        }
    }
}
