using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using Brivelin.CyRoof;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyNcStruct;
using Brivelin.CyMath;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Tools;

namespace FenviVan.MelvaTix.Elements.Beams
{
    /// <summary>
    /// Trim-cut element whose solids are the solids of the trimmed member copies held in its
    /// properties' ObjectsBuffer.
    /// </summary>
    public class BaseBeamTrimCut : AECElement
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseBeamTrimCut"/> class.
        /// </summary>
        /// <param name="props"></param>
        public BaseBeamTrimCut(BeamTrimCutProperties props)
            : base((Document)null)
        {
            // This overload has no document, so the solids are built at once from the buffered
            // members.
            this.objectProps.Add(props);
            ConstructSolidGeometry();
        }

        /// <summary>
        /// The document-bound overload leaves solid construction to later, e.g. after data is
        /// applied.
        /// </summary>
        public BaseBeamTrimCut(Document doc, BeamTrimCutProperties props)
            : base(doc)
        {
            this.objectProps.Add(props);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseBeamTrimCut"/> class as a copyconstructor.
        /// </summary>
        /// <param name="source"></param>
        public BaseBeamTrimCut(BaseBeamTrimCut source)
            : base(source)
        {
        }

        #endregion Constructors

        #region Public Methods

        public override object Clone()
        {
            return new BaseBeamTrimCut(this);
        }

        /// <summary>
        /// Reconstructs the solid geometry after data has been applied without further event data.
        /// </summary>
        /// <param name="eventArgs">The applied data event arguments.</param>
        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            base.OnAppliedData(eventArgs);

            // Solids are rebuilt only when no inner event data came with the applied data.
            if (eventArgs == null || eventArgs.EventArgs == null)
            {
                ConstructSolidGeometry();
            }
        }

        /// <summary>
        /// Copies the object including all its values.
        /// The new object has no document.
        /// </summary>
        /// <returns>
        /// New copied object that has same type and values as this object.
        /// </returns>
        public override object CloneUndo()
        {
            return new BaseBeamTrimCut(this);
        }

        public override string GetTypeName(TypeNameCase nameCase)
        {
            switch (nameCase)
            {
                case TypeNameCase.InsensativeProperName:
                    return ResourceHelper.GetString("strTrimCut");

                case TypeNameCase.SensativeProperName:
                    return ResourceHelper.GetString("strTrimCut");

                case TypeNameCase.LowerCase:
                    return ResourceHelper.GetString("strTrimCut");

                default:
                    return ResourceHelper.GetString("strTrimCut");
            }
        }

        /// <summary>
        /// Constructs the solid geometry.
        /// </summary>
        public override void ConstructSolidGeometry()
        {
            // Old solids are cleared first so repeated calls do not accumulate duplicates.
            ClearSolidGeometry();

            foreach (IBaseObject o in TrimProps.ObjectsBuffer)
            {
                // Every buffered object is cast to AECNcNodeElement; any other type throws here.
                AECNcNodeElement bo = (AECNcNodeElement)o;
                bo.ConstructSolidGeometry();
                this.Solids.AddRange(bo.Solids);
            }
        }
        #endregion Public Methods

        #region Static Methods

        public static void CutObjects(Tool theTool, BeamTrimCutProperties properties)
        {
            // Selection in all view managers is switched off while the dialog and the geometry
            // swap run; the returned flag tells whether they must be switched back on.
            bool enabled = theTool.Document.DisableAllViewMans(ViewManEnableToggleFlags.Selection);
            try
            {
                Document doc = theTool.Document;

                BaseBeamTrimCut bo = new BaseBeamTrimCut(doc, properties);

                if (DialogResult.OK == bo.ShowDialog(Brivelin.CyCore.Application.MDIParent as IWin32Window))
                {
                    BeamTrimCutProperties props = bo.TrimProps;
                    // An empty buffer means the dialog produced no trimmed results; nothing is
                    // changed and no undo entry is written.
                    if (props.ObjectsBuffer.Count > 0)
                    {
                        // The undo entry is recorded and closed before any geometry is swapped, so
                        // it captures the members in their untrimmed state.
                        TreeUndoEntry undo = new TreeUndoEntry(doc, UndoManager.UndoType.ObjectChanged, ResourceHelper.GetString("strTrimCut"));
                        undo.AddUndoElementList(props.Objects);
                        undo.CloseEntry();

                        // Objects and ObjectsBuffer are paired by index: entry i of the buffer is
                        // the trimmed result for entry i of the originals, so both lists must stay
                        // the same length and order.
                        for(int i = 0; i < props.Objects.Count; i++)
                        {
                            AECNcNodeElement source = props.Objects[i] as AECNcNodeElement;
                            AECNcNodeElement clone = props.ObjectsBuffer[i] as AECNcNodeElement;
                            // Both the original and its buffered clone are bound to the document
                            // before the bough swap; the clone may have been built without one.
                            source.Document = doc;
                            clone.Document = doc;
                            NcTree tmp = new NcTree();
                            // The buffered clone's geometry branch is hung under a fresh tree root
                            // and assigned as the source's bough, so the source takes over the
                            // trimmed geometry without being replaced in the document.
                            source.Bough = tmp.Root.AddClient(clone.Bough);
                            source.SetManuel(ComponentManuelFlags.geometrical);
                            source.CallUpdateModifiedObjectChanged();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log((object)null, ex.StackTrace, LoggingType.Error);
            }
            finally
            {
                // View managers are re-enabled only if the earlier call reported that it disabled
                // them, and this runs even when the dialog or the swap throws.
                if (enabled)
                    theTool.Document.EnableAllViewMans(true);
            }
        }


        #region MoveCut

        /// <summary>
        /// Same flow as CutObjects, but view manager selection is left enabled during the dialog
        /// and the swap.
        /// </summary>
        public static void CutAlongObjects(Tool theTool, BeamTrimCutProperties properties)
        {
            try
            {
                Document doc = theTool.Document;

                BaseBeamTrimCut bo = new BaseBeamTrimCut(doc, properties);

                if (DialogResult.OK == bo.ShowDialog(Brivelin.CyCore.Application.MDIParent as IWin32Window))
                {
                    BeamTrimCutProperties props = bo.TrimProps;
                    if (props.ObjectsBuffer.Count > 0)
                    {
                        TreeUndoEntry undo = new TreeUndoEntry(doc, UndoManager.UndoType.ObjectChanged, ResourceHelper.GetString("strTrimCut"));
                        undo.AddUndoElementList(props.Objects);
                        undo.CloseEntry();
                        for (int i = 0; i < props.Objects.Count; i++)
                        {
                            AECNcNodeElement source = props.Objects[i] as AECNcNodeElement;
                            AECNcNodeElement clone = props.ObjectsBuffer[i] as AECNcNodeElement;
                            source.Document = doc;
                            clone.Document = doc;
                            NcTree tmp = new NcTree();
                            source.Bough = tmp.Root.AddClient(clone.Bough);
                            source.SetManuel(ComponentManuelFlags.geometrical);
                            source.CallUpdateModifiedObjectChanged();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log((object)null, ex.StackTrace, LoggingType.Error);
            }
        }

        #endregion MoveCut
        #endregion Static Methods

        #region Properties

        /// <summary>
        /// Returns null when no BeamTrimCutProperties is in the object properties.
        /// </summary>
        public BeamTrimCutProperties TrimProps
        {
            get
            {
                return objectProps.GetTypedObject(typeof(BeamTrimCutProperties)) as BeamTrimCutProperties;
            }
        }

        #endregion
    }


    /// <summary>
    /// Base property set for hip and valley rafters; options are stored as attributes on the
    /// underlying node, not in fields.
    /// </summary>
    [Serializable]
    public abstract class BeamAngleValleyProperties : AECNcNodeElementProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        #region Constructors

        public BeamAngleValleyProperties(Type baseObjectType, bool createDefaultMaterials)
            : base(baseObjectType, 0, createDefaultMaterials)
        {
            // Default cross-section in model units: 0.26 high by 0.12 wide.
            Height = 0.26;
            Width = 0.12;
        }

        public BeamAngleValleyProperties(BeamAngleValleyProperties source)
            : base(source)
        {
            CopyValuesFrom(source);
        }

        public BeamAngleValleyProperties(BeamAngleValleyProperties source, NcNode ncNode)
            : base(source, ncNode)
        {
        }

        protected BeamAngleValleyProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Constructors

        #region Public Methods

        public abstract override object Clone();

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Currently copies nothing; all option values live in node attributes.
        /// </summary>
        private static void CopyValues(BeamAngleValleyProperties destination, BeamAngleValleyProperties source, bool isDialogValues)
        { }

        private static void CopyValues(BeamAngleValleyProperties destination, BeamAngleValleyProperties source)
        {
            CopyValues(destination, source, true);
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
            if (object.ReferenceEquals(destination, null))
                throw new BaseArgumentNullException("destination");
            else if (object.ReferenceEquals(destination, this))
                return;

            // A destination of the wrong type yields null and leads to the argument exception
            // below.
            BeamAngleValleyProperties destinationAs = destination as BeamAngleValleyProperties;
            if (destinationAs == null)
                throw new BaseArgumentException("Parameter has not type 'BeamAngleValleyProperties'.", "destination");

            base.CopyValuesTo(destination);
            CopyValues(destinationAs, this);
        }

        public override void CopyValuesFrom(CyDialogData source)
        {
            if (object.ReferenceEquals(source, null))
                throw new BaseArgumentNullException("source");
            else if (object.ReferenceEquals(source, this))
                return;

            // Unlike CopyValuesTo, a wrong type yields null here and raises the argument
            // exception.
            BeamAngleValleyProperties sourceAs = source as BeamAngleValleyProperties;
            if (sourceAs == null)
                throw new BaseArgumentException("Parameter has not type 'BeamAngleValleyProperties'.", "source");

            base.CopyValuesFrom(source);
            CopyValues(this, sourceAs);
        }

        /// <summary>
        /// The object's properties have to add his own dialogpage(s) respecively.
        /// </summary>
        /// <param name="args">The object has to add it's dialog page(s) into this parameter.
        /// </param>
        /// <returns>
        /// If object added it's own dialog pages or decided to add none because of args.PageDialogType (PropertiesOnly for example)
        /// return true if it's a std. object (not a mass element).
        /// If unable to add the dialog page(s) return false.
        /// </returns>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);

            this.FireAddingDialogPages(eventArgs);

            this.FireAddedDialogPages(eventArgs);

            return true;
        }

        /// <summary>
        /// Called by <see cref="Brivelin.CyGUI.Base.CyDialogDefaults"/> whenever the values for 
        /// the dialog's fields (variables) should be read from the storage.
        /// This method gets called either at application start or whenever the type of an object
        /// changes in a dialog. 
        /// CyDialogDefaults automatically adds this data holder (to) its GlobalDialogDataCollection.
        /// Implicitly call this method if you want to read your objects default settings.
        /// Overwrite this method if you want to read additional data from
        /// the storage medium. Note, you should also call the overwritten method in your own methods
        /// if the return value is true otherwise the base values are not read.
        /// </summary>
        /// <param name="eventArgs">
        /// The event arguments holding the config category whose values should be read.
        /// </param>
        /// <returns>
        /// <c>true</c> if the values were read from a config category; otherwise <c>false</c>.
        /// </returns>
        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            try
            {
                // Base values are read first; the return value of the base call is ignored.
                base.ReadDefaults(eventArgs);
                CyConfigCategory configCategory = eventArgs.ConfigCategory;
                bool ret = true;

                if (configCategory != null)
                {
                    // A missing or non-boolean option falls back to false rather than keeping the
                    // current value.
                    CyConfigOption option = configCategory.Options["GroundMove"];
                    if (option != null && option.Value != null && option.Value is Boolean)
                        this.GroundMove = (bool)option.Value;
                    else
                        this.GroundMove = false;

                    option = configCategory.Options["DeepMove"];
                    if (option != null && option.Value != null && option.Value is Boolean)
                        this.DeepMove = (bool)option.Value;
                    else
                        this.DeepMove = false;

                    option = configCategory.Options["BotGroove"];
                    if (option != null && option.Value != null && option.Value is Boolean)
                        this.BotGroove = (bool)option.Value;
                    else
                        this.BotGroove = false;

                }
                else
                {
                    this.BotGroove = false;
                    this.DeepMove = false;
                    this.GroundMove = false;
                    ret = false;
                }
                return ret;
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Called by <see cref="Brivelin.CyGUI.Base.CyDialogDefaults"/> whenever the values 
        /// of the dialog's fields (variables) should be written to the config storage.
        /// This method gets called whenever the dialog is closed.
        /// Implicitly call this method if you want to write your objects default settings.
        /// Overwrite this method if you want to write additional data to
        /// the storage medium. Note, you should also call the overwritten method in your own methods
        /// if the return value is true otherwise the base values are not written to the storage medium.
        /// </summary>
        /// <param name="eventArgs">
        /// The event arguments holding the config category the values should be written to.
        /// </param>
        /// <returns>
        /// <c>true</c> if a config category was available; otherwise <c>false</c>.
        /// </returns>
        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            try
            {
                base.WriteDefaults(eventArgs);
                bool ret = true;
                CyConfigCategory configCategory = eventArgs.ConfigCategory;

                if (configCategory != null)
                {
                    // The option is created if absent and then written with the current value.
                    CyConfigOption option = configCategory.Options["GroundMove", true];
                    if (option != null)
                        option.Value = GroundMove;

                    option = configCategory.Options["DeepMove", true];
                    if (option != null)
                        option.Value = DeepMove;

                    option = configCategory.Options["BotGroove", true];
                    if (option != null)
                        option.Value = BotGroove;

                }
                else
                {
                    ret = false;
                }
                return ret;
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Gets the crosssection info.
        /// </summary>
        /// <returns>
        /// Always <c>false</c>; no crosssection info is provided.
        /// </returns>
        public override bool GetCrosssectionInfo(out int refPoint, out Matrix34 localAxisMatrix)
        {
            refPoint = -1;
            localAxisMatrix = null;

            return false;
        }

        #endregion

        #region Properties

        public abstract bool IsValley
        {
            get;
        }

        public bool GroundMove
        {
            get
            {
                try
                {
                    bool aBool = false;
                    // A missing attribute reads as false; read errors are logged and also yield
                    // false.
                    if (mNode.Attributes.GetValue("GroundMove", ref aBool))
                        return aBool;

                    return false;
                }
                catch (Exception e)
                {
                    Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
                    return false;
                }
            }
            set
            {
                try
                {
                    // Write errors are logged and swallowed, so the caller cannot tell the value
                    // was not stored.
                    mNode.Attributes.SetValue("GroundMove", value, false);
                }
                catch (Exception e)
                {
                    Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
                    return;
                }
            }
        }


        public bool DeepMove
        {
            get
            {
                try
                {
                    bool aBool = false;
                    if (mNode.Attributes.GetValue("DeepMove", ref aBool))
                        return aBool;

                    return false;
                }
                catch (Exception e)
                {
                    Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
                    return false;
                }
            }
            set
            {
                try
                {
                    mNode.Attributes.SetValue("DeepMove", value, false);
                }
                catch (Exception e)
                {
                    Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
                    return;
                }
            }
        }

        public bool BotGroove
        {
            get
            {
                try
                {
                    bool aBool = false;
                    if (mNode.Attributes.GetValue("BotGroove", ref aBool))
                        return aBool;

                    return false;
                }
                catch (Exception e)
                {
                    Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
                    return false;
                }
            }
            set
            {
                try
                {
                    mNode.Attributes.SetValue("BotGroove", value, false);
                }
                catch (Exception e)
                {
                    Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
                    return;
                }
            }
        }


        /// <summary>
        /// Not read from or written to the dialog defaults; absent or unreadable attribute reads as
        /// 0.
        /// </summary>
        public double MinThickness
        {
            get
            {
                try
                {
                    double val = 0;
                    if (mNode.Attributes.GetValue("MinThickness", ref val))
                        return val;

                    return 0;
                }
                catch (Exception e)
                {
                    Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
                    return 0;
                }
            }
            set
            {
                try
                {
                    mNode.Attributes.SetValue("MinThickness", value, false);
                }
                catch (Exception e)
                {
                    Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
                    return;
                }
            }
        }

        public PageDialogType PreferedPageDialogType
        {
            get { return preferedPageDialog; }
            set { preferedPageDialog = value; }
        }

        #endregion Properties
    }
}
