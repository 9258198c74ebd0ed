/*
 * Abstract base for data objects that a dialog edits, which tells the dialog and the edited target
 * about changes through events. Pages write values and call OnDialogChanged or OnDataChanged,
 * which run FirePreview: that refreshes any preview interface the subclass implements, then sets
 * Changed (raising UpdateDialogUI) and Validated. CommitChanges clears the change flags and raises
 * AppliedToData or AppliedToObject, and InvokeEvent lets outside code raise any of the five events
 * by enum value. ShowDialog picks a tree or list page dialog for page providers, or else creates
 * the type named by DialogType. Subclasses supply copying through CopyValuesTo and Clone, and only
 * the preferred page dialog and data version are serialized.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyVisu;

#endregion 

namespace Brivelin.CyGUI.Base
{
    #region CyDialogData

    #region Using directives

    using System.Security.Permissions;

    #endregion

    [Serializable()]
    public abstract class CyDialogData : ICloneable,
                                          IDisposable,
                                          ISerializable,
                                          IDeserializationCallback,
                                          ICyDialogService,
                                          ICyConfigCategoryProvider,
                                          ICopyable<CyDialogData>
    {
        #region CyDialogData Implementation

        #region Private Fields

        #region Serialization

        /// <summary>
        /// Set and read only through Parent; nothing else in this class uses it.
        /// </summary>
        private object parent;
        /// <summary>
        /// Position of this object in the list that a target's GetDataFromObject returns;
        /// FireAppliedToObject uses it to find the matching entry.
        /// </summary>
        private int dataIndex;
        private bool changing = false;
        private bool changed = false;
        /// <summary>
        /// Sibling data objects searched by GetDialogDataByType; the copy constructor shares the
        /// same list reference rather than copying the list.
        /// </summary>
        private IList dialogDataObjects;
        /// <summary>
        /// Stored version, returned by DataVersion only when no class version is found, and raised
        /// but never lowered by its setter.
        /// </summary>
        private int dataVersion = 0;
        /// <summary>
        /// Starts true; FirePreview sets it true again after every change.
        /// </summary>
        private bool validated = true;

        #endregion

        #region General

        /// <summary>
        /// Selects CyTreeDialog for TreeDialog and CyListDialog for any other value in ShowDialog;
        /// it has no public setter, so only subclasses, the copy constructor and deserialization
        /// change it.
        /// </summary>
        protected PageDialogType preferedPageDialog = PageDialogType.ListDialog;

        #endregion

        #endregion

        #region Standard Event Declarations

        #region CyUpdateDialog

        [Description("Occurs when the dialog needs to be updated after its " +
                     "data has been changed.")]
        [Category("CyDialogData")]
        public event CyUpdateDialogEventHandler UpdateDialog;

        #endregion

        #region UpdateDialogUI

        [Category("CyDialogData")]
        [Description("Occurs when the dialog's UI needs to be updated.")]
        public event CyUpdateDialogEventHandler UpdateDialogUI;

        #endregion

        #region AppliedToObject

        [Category("CyDialogData")]
        [Description("Occurs after this data object has been applied to its " +
                     "parent object.")]
        public event CyUpdateDialogEventHandler AppliedToObject;

        #endregion

        #region AppliedToData

        [Description("Occurs after this data object has been applied to " +
                     "itself.")]
        [Category("CyDialogData")]
        public event CyUpdateDialogEventHandler AppliedToData;

        #endregion

        #region DialogRequest

        [Description("May be fired by this data object to perform different " +
                     "tasks on the parent page dialog.")]
        [Category("CyDialogData")]
        public event CyDialogRequestEventHandler DialogRequest;

        #endregion

        #endregion

        #region Constructors

        public CyDialogData()
        {
        }

        /// <summary>
        /// Copies every field of source but no event handlers, so the copy starts with no
        /// subscribers; a null source throws NullReferenceException on the first line.
        /// </summary>
        public CyDialogData(CyDialogData source)
        {
            parent = source.parent;
            dataIndex = source.dataIndex;
            changing = source.changing;
            changed = source.changed;
            validated = source.validated;
            dialogDataObjects = source.dialogDataObjects;
            preferedPageDialog = source.preferedPageDialog;
            dataVersion = source.dataVersion;
        }

        #region Deserialization Constructor

        /// <summary>
        /// The standard constructor for deserialization. See
        /// <see cref="GetObjectData"/> for details.
        /// </summary>
        protected CyDialogData(SerializationInfo info,
                               StreamingContext context)
        {
            // Reads back the two values GetObjectData writes, under the same keys; the other
            // fields keep their initializer values (changing and changed false, validated true,
            // dataIndex 0, parent and dialogDataObjects null).
            preferedPageDialog =
                (PageDialogType)
                info.GetValue("PreferedPageDialog", typeof(PageDialogType));
            dataVersion =
                (int) info.GetValue("DataVersion", typeof(int));
        }

        #endregion

        #endregion

        #region Public Methods

        #region GetDialogDataByType

        /// <summary>
        /// Returns the first entry whose runtime type equals dataType exactly, so an instance of a
        /// subclass of dataType does not match; returns null when the list is unset or nothing
        /// matches.
        /// </summary>
        public CyDialogData GetDialogDataByType(Type dataType)
        {
            if (dialogDataObjects != null)
            {
                foreach (object dataObject in dialogDataObjects)
                {
                    if (dataObject.GetType() == dataType)
                        return dataObject as CyDialogData;
                }
            }
            
            return null; 
        }

        #endregion
 
        #region InvokeEvent
        
        /// <summary>
        /// target is used only for AppliedToObject and eventArgs only for UpdateDialog and
        /// DialogRequest; DialogRequest args of any other type arrive as null, and an enum value
        /// with no case does nothing.
        /// </summary>
        public void InvokeEvent(DialogDataEventType eventType, object target, 
                                EventArgs eventArgs)
        {
            switch (eventType)
            {
                case DialogDataEventType.AppliedToObject:
                    FireAppliedToObject(target);
                    break;

                case DialogDataEventType.AppliedToData:
                    FireAppliedToData();
                    break;

                case DialogDataEventType.UpdateDialog:
                    FireUpdateDialog(eventArgs);
                    break;

                case DialogDataEventType.UpdateDialogUI:
                    FireUpdateDialogUI();
                    break;
                    
                case DialogDataEventType.DialogRequest:
                    FireDialogRequest(eventArgs as CyDialogRequestEventArgs);
                    break;
            }            
        }

        #endregion

        #region OnWrittenDefaults

        /// <summary>
        /// Empty hook that subclasses override to react when defaults have been written.
        /// </summary>
        protected internal virtual void OnWrittenDefaults(
                                        CyDialogDefaultsEventArgs eventArgs)
        {
        }

        #endregion

        #endregion

        #region Protected Methods

        #region Fire Methods

        /// <summary>
        /// Handlers receive null arguments; e only goes on to FirePreview, so every UpdateDialog
        /// also refreshes previews and sets Changed and Validated.
        /// </summary>
        protected virtual void FireUpdateDialog(EventArgs e)
        {
            if (UpdateDialog != null)
                UpdateDialog(this, null);
            FirePreview(e);
        }

        protected virtual void FireUpdateDialogUI()
        {
            if (UpdateDialogUI != null)
                UpdateDialogUI(this, null);
        }

        /// <summary>
        /// Raises AppliedToObject twice over: first on the matching entry from the target's own
        /// data list, then on this object, with this as sender both times.
        /// </summary>
        internal void FireAppliedToObject(object target)
        {
            ICyDialogObject dialogObject = target as ICyDialogObject;

            if (dialogObject != null)
            {
                IList list = dialogObject.GetDataFromObject(false);

                // The bounds check skips the entry when dataIndex is out of range; for a list of 3
                // items, index 2 reaches list[2] and index 3 is skipped.
                if ((dataIndex >= 0) && (dataIndex < list.Count))
                {
                    CyDialogData dialogData = list[dataIndex] as CyDialogData;

                    // The entry's handlers run only if that item is a CyDialogData with
                    // subscribers; items of any other type become null through the as cast.
                    if (dialogData != null && dialogData.AppliedToObject != null)
                        dialogData.AppliedToObject(this, 
                                    new CyUpdateDialogEventArgs(target));
                }
            }

            if (AppliedToObject != null)
                AppliedToObject(this, new CyUpdateDialogEventArgs(target));
        }

        internal void FireAppliedToData()
        {
            if (AppliedToData != null)
                AppliedToData(this, new CyUpdateDialogEventArgs());
        }

        protected virtual void FireDialogRequest(CyDialogRequestEventArgs eventArgs)
        {
            if (DialogRequest != null)
                DialogRequest(this, eventArgs);
        }

        #endregion

        #endregion

        #endregion
    
        #region IDialogData Implementation

        #region Properties

        #region Serialization

        public object Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// Check this property at the value of DialogValueChanged to find out,
        /// whether the ongoing change is permanent.
        /// </summary>
        public bool Changing
        {
            get { return changing; }
            set
            {
                if (value != changing)
                    changing = value;
            }
        }

        /// <summary>
        /// The setter raises UpdateDialogUI only when the value actually flips, so setting Changed
        /// to true repeatedly refreshes the UI once.
        /// </summary>
        public bool Changed
        {
            get { return changed; }
            set
            {
                if (value != changed)
                {
                    changed = value;
                    FireUpdateDialogUI();
                }
            }
        }

        public bool Validated
        {
            get { return validated; }
            set { validated = value; }
        }

        /// <summary>
        /// Read-only here; ShowDialog reads the backing field directly.
        /// </summary>
        public PageDialogType PreferedPageDialog
        {
            get { return preferedPageDialog; }
        }

        public int DataIndex
        {
            get { return dataIndex; }
            set { dataIndex = value; }
        }

        public IList DialogDataObjects
        {
            get { return dialogDataObjects; }
            set { dialogDataObjects = value; }
        }

        protected int DataVersion
        {
            get
            {
                // The getter looks up a version for the class that declares the calling method
                // (stack frame 1), so a base-class member reading it gets the base class's version
                // rather than the runtime type's.
                int ret;
                try
                {
                    StackTrace stackTrace = new StackTrace();
                    StackFrame frame = stackTrace.GetFrame(1);
                    ret = Util.GetCurrentClassVersion(
                                        frame.GetMethod().ReflectedType.FullName);
                }
                catch (Exception ex)
                {
                    Logging.Log(this, ex);
                    ret = Util.GetCurrentClassVersion(this.GetType().FullName);
                }
                // A negative result means no version was found, so the stored dataVersion is
                // returned; otherwise the looked-up version wins over the stored one.
                if (ret < 0)
                    return dataVersion;
                else
                    return ret;
            }
            set
            {
                // Only raises the value: with dataVersion 3, setting 2 leaves 3 and setting 5
                // stores 5.
                if (value >= dataVersion)
                    dataVersion = value;
            }
        }

        #endregion

        #region General

        /// <summary>
        /// Null by default; a subclass that is not an ICyDialogPageProvider must return a CyDialog
        /// subtype here, or ShowDialog returns Abort.
        /// </summary>
        public virtual Type DialogType
        {
            get { return null; }
        }

        public virtual string DialogTitle
        {
            get
            {
                return (ResourceHelper.GetString("strDataObjectDialogTitle"));
            }
        }

        #endregion

        #endregion

        #region Methods

        #region ShowDialog

        /// <summary>
        /// Don't override this method!
        /// </summary>
        /// <returns></returns>
        public virtual DialogResult ShowDialog()
        {
            // Opens with no owner and all seven create flags, the same flag set the owner overload
            // uses.
            return (this.ShowDialog(null,
                                    DialogCreateFlags.ApplyButton |
                                    DialogCreateFlags.DefaultButton |
                                    DialogCreateFlags.HelpButton |
                                    DialogCreateFlags.PresetNewButton |
                                    DialogCreateFlags.PresetOpenButton |
                                    DialogCreateFlags.PresetSaveButton |
                                    DialogCreateFlags.Preview3DButton));
        }

        /// <summary>
        /// Don't override this method!
        /// </summary>
        /// <param name="owner"></param>
        /// <returns></returns>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            // Same flag set as the parameterless overload, with the given owner.
            return (this.ShowDialog(owner,
                                    DialogCreateFlags.ApplyButton |
                                    DialogCreateFlags.DefaultButton |
                                    DialogCreateFlags.HelpButton |
                                    DialogCreateFlags.PresetNewButton |
                                    DialogCreateFlags.PresetOpenButton |
                                    DialogCreateFlags.PresetSaveButton |
                                    DialogCreateFlags.Preview3DButton));
        }

        /// <summary>
        /// Don't override this method!
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner,
                                       DialogCreateFlags createFlags)
        {
            DialogResult ret;

            // A page provider takes precedence: DialogType is consulted only when this object does
            // not implement ICyDialogPageProvider.
            ICyDialogPageProvider pageProvider = this as ICyDialogPageProvider;
            if (pageProvider != null)
            {
                CyPageDialog pageDialog;

                switch (preferedPageDialog)
                {
                    case PageDialogType.TreeDialog:
                        pageDialog = new CyTreeDialog(createFlags);
                        break;
                    default:
                        pageDialog = new CyListDialog(createFlags);
                        break;
                }
                ret = pageDialog.ShowDialog(owner, this);
            }
            else
            {
                if (this.DialogType != null)
                {
                    // representing dialog datas (like CyCnmmlData)
                    // which only presents a CyDialog without any page tabs
                    CyDialog dialogInstance =
                        (CyDialog) Activator.CreateInstance(this.DialogType);
                    ret = dialogInstance.ShowDialog(owner, this);
                }
                else
                    // error!
                    ret = DialogResult.Abort;        
            }

            return ret;
        }

        #endregion

        #region GetCategoryName

        /// <summary>
        /// Delegates to GlobalConfig, passing this object so the name can depend on it.
        /// </summary>
        public virtual string GetCategoryName(CyConfigCategoryType categoryType)
        {
            return GlobalConfig.GetCategoryName(categoryType, this);
        }
        #endregion

        #region CopyValuesFrom

        /// <summary>
        /// Null throws BaseArgumentNullException and copying from itself is a no-op; otherwise the
        /// source's CopyValuesTo writes into this object, so the copy logic lives only in
        /// CopyValuesTo overrides.
        /// </summary>
        public virtual void CopyValuesFrom(CyDialogData source)
        {
            if (object.ReferenceEquals(source, null))
                throw new BaseArgumentNullException("source");

            if (object.ReferenceEquals(source, this))
                return;

            source.CopyValuesTo(this);
       }

        #endregion

        #endregion

        #endregion
 
        #region ICloneable Implementation

        #region Methods

        #region CopyValuesTo

        /// <summary>
        /// Implementations write this object's values into destination; CopyValuesFrom relies on
        /// this for the reverse direction.
        /// </summary>
        public abstract void CopyValuesTo(CyDialogData destination);

        #endregion

        #region Clone

        public abstract object Clone();

        #endregion

        #endregion

        #endregion

        #region Private Methods

        #region Change notification and commit

        /// <summary>
        /// Called by a page or dialog after it wrote validated control values into this data:
        /// refreshes the preview and marks the data as changed and validated.
        /// </summary>
        protected internal virtual void OnDataChanged(EventArgs e)
        {
            FirePreview(e);
        }

        /// <summary>
        /// Called by a <see cref="CyDialog"/> after it wrote validated control values into this data.
        /// </summary>
        protected internal virtual void OnDialogChanged(EventArgs e)
        {
            OnDataChanged(e);
        }

        /// <summary>
        /// Ends editing after the data was copied into this original object: clears the change
        /// flags and raises <see cref="AppliedToData"/>.
        /// </summary>
        public void CommitChanges()
        {
            // changing is cleared through the field with no event, while Changed goes through its
            // property, so UpdateDialogUI fires only if the data had been marked changed.
            changing = false;
            Changed = false;
            FireAppliedToData();
        }

        /// <summary>
        /// Ends editing after this data was applied to <paramref name="target"/>: clears the change
        /// flags and raises <see cref="AppliedToObject"/>.
        /// </summary>
        public void CommitChanges(object target)
        {
            // Same flag reset as the parameterless overload, but it then raises AppliedToObject
            // for target, including the matching entry in the target's data list.
            changing = false;
            Changed = false;
            FireAppliedToObject(target);
        }

        /// <summary>
        /// Alias for CommitChanges().
        /// </summary>
        internal void OnUpdateOriginal()
        {
            CommitChanges();
        }

        /// <summary>
        /// Also only runs CommitChanges(), the same as OnUpdateOriginal.
        /// </summary>
        internal void AdjustBoundControlObject()
        {
            CommitChanges();
        }

        /// <summary>
        /// Forwards to CommitChanges(boundObject), clearing the flags before raising
        /// AppliedToObject.
        /// </summary>
        internal void AdjustBoundControlObject(object boundObject)
        {
            CommitChanges(boundObject);
        }

        /// <summary>
        /// Raises AppliedToObject for owner without clearing Changing or Changed, unlike
        /// CommitChanges(object).
        /// </summary>
        internal void NotifyOwnerOfUpdatedData(object owner)
        {
            FireAppliedToObject(owner);
        }

        #endregion

        #region FirePreview

        /// <summary>
        /// A subclass may implement both preview interfaces, and both are then updated in order;
        /// each gets e only when it is a CyDialogChangeEventArgs, and null otherwise.
        /// </summary>
        internal void FirePreview(EventArgs e)
        {
            ICyDialogPreviewProvider previewProvider =
                                                  this as ICyDialogPreviewProvider;
            if (previewProvider != null)
            {
                if ((e != null) && (e is CyDialogChangeEventArgs))
                    previewProvider.UpdatePreviewObject(e as CyDialogChangeEventArgs);
                else
                    previewProvider.UpdatePreviewObject(null);
            }

            ICyDialogPreviewUpdater previewUpdater =
                                                  this as ICyDialogPreviewUpdater;

            if (previewUpdater != null)
            {
                if ((e != null) && (e is CyDialogChangeEventArgs))
                    previewUpdater.UpdatePreviewObject(e as CyDialogChangeEventArgs);
                else
                    previewUpdater.UpdatePreviewObject(null);
            }
            // Runs even when no preview interface is implemented, so every call marks the data
            // changed (raising UpdateDialogUI if it was unchanged) and validated.
            Changed = true;
            this.Validated = true;
        }

        #endregion

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Set by Dispose(bool); no other member reads it.
        /// </summary>
        private bool disposed = false;

        #region Dispose

        /// <summary>
        /// Holds no resources of its own; it only records that disposal happened, and subclasses
        /// override it to release theirs.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
            }
            this.disposed = true;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Always passes true, so Dispose(bool) runs its managed-disposal path.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        #endregion

        #region ISerializable Implementation

        #region Methods

        #region GetObjectData

        /// <summary>
        /// The LinkDemand requires the immediate caller to hold the serialization formatter
        /// permission; only these two keys are written, and they must match the names read by the
        /// deserialization constructor.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand,
                            Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info,
                                          StreamingContext context)
        {
            info.AddValue("PreferedPageDialog", this.preferedPageDialog);
            info.AddValue("DataVersion", this.dataVersion);
        }

        #endregion

        #endregion 

        #endregion

        #region IDeserializationCallback Implementation

        #region Methods

        #region OnDeserialization

        /// <summary>
        /// Empty hook, run after the whole object graph has been deserialized, for subclasses that
        /// rebuild state the stream does not hold.
        /// </summary>
        public virtual void OnDeserialization(Object sender)
        {
        }

        #endregion

        #endregion 

        #endregion
    }

    #endregion
}
