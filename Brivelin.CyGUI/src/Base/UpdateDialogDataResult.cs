/*
 * Defines the result codes that dialog data update routines return. Six distinct values come
 * first: NoOperation 0, DataTypeInvalid 1, DataValidated 2, DataInvalid 3, DialogUpdated 4 and
 * DialogIndeterminate 5. Every later member is an alias whose initializer sets it equal to one of
 * the first five, so comparing an alias with its base value gives true. Because aliases share
 * integers, a switch can carry only one case label per value. Two names that differ only in letter
 * case may still differ in value.
 */
using System.Windows.Forms;

using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// Used as return value by UpdateDialogData_XXX functions
    /// </summary>
    public enum UpdateDialogDataResult
    {
        /// <summary>
        /// Value 0, so it is also default(UpdateDialogDataResult): a field or array element of this
        /// type that was never assigned reads as NoOperation.
        /// </summary>
        NoOperation,
        /// <summary>
        /// Value 1. Type-related aliases such as WrongType, TypeMismatch, NullData and Reject equal
        /// it, and it is distinct from DataInvalid 3.
        /// </summary>
        DataTypeInvalid,
        /// <summary>
        /// Value 2, the target of success and write-to-data aliases such as Success, OK, Saved and
        /// ToBase.
        /// </summary>
        DataValidated,
        /// <summary>
        /// Value 3; Error, Failed, Exception and FatalError all equal it.
        /// </summary>
        DataInvalid,
        /// <summary>
        /// Value 4; load-into-controls aliases such as Loaded, ToDialog and FromBase equal it.
        /// </summary>
        DialogUpdated,
        /// <summary>
        /// Value 5; no alias below refers to it, so this name is its only spelling.
        /// </summary>
        DialogIndeterminate,
        // Names callers use. The page dialog tells apart only DataValidated (the controls' values were
        // written to the data), DataInvalid and the rest; DialogUpdated is the other direction.
        None = NoOperation, Nothing = NoOperation, Nop = NoOperation, NoChange = NoOperation, Unchanged = NoOperation,
        /// <summary>
        /// Names that differ only in case are distinct members. unchanged, Unchanged and UNCHANGED
        /// all equal NoOperation, but Updated is DataValidated (2) while updated is DialogUpdated
        /// (4), so the casing written in code decides the value.
        /// </summary>
        unchanged = NoOperation, NothingChanged = NoOperation, NoUpdate = NoOperation, NoUpdates = NoOperation,
        NotUpdated = NoOperation, NoUpdateNecessary = NoOperation, Ignored = NoOperation, Clean = NoOperation,
        NoData = NoOperation, NoDialogData = NoOperation, ObjectIsNull = NoOperation, LoopPrevented = NoOperation,
        Prevented = NoOperation, Updating = NoOperation, Cancel = NoOperation, Canceled = NoOperation, Cancelled = NoOperation,
        /// <summary>
        /// OK, Ok and ok all equal 2, so result == UpdateDialogDataResult.ok is the same test as
        /// result == DataValidated.
        /// </summary>
        Success = DataValidated, Successful = DataValidated, Ok = DataValidated, OK = DataValidated, ok = DataValidated,
        Valid = DataValidated, NoError = DataValidated, Handled = DataValidated, Updated = DataValidated,
        DataUpdated = DataValidated, DataChanged = DataValidated, Changed = DataValidated, ValuesChanged = DataValidated,
        Data = DataValidated, DataFilled = DataValidated, SetData = DataValidated, Saved = DataValidated,
        SavedData = DataValidated, WroteData = DataValidated, WrittenSuccessful = DataValidated,
        DialogDataUpdated = DataValidated, ObjectDataUpdated = DataValidated, DataUpdatedFromDialog = DataValidated,
        TransferedToData = DataValidated, DialogValuesToCaller = DataValidated, ChangesTransferred = DataValidated,
        AccepedPageChanges = DataValidated, SucceedUpdateDialogData = DataValidated, UpdateSuccess = DataValidated,
        UpdateSuccessClose = DataValidated, CompleteUpdate = DataValidated,
        /// <summary>
        /// Failure names resolve to 3. A check against DataInvalid catches them, but it does not
        /// catch the type-problem names that resolve to 1.
        /// </summary>
        Error = DataInvalid, Failed = DataInvalid, Invalid = DataInvalid, InvalidData = DataInvalid,
        invalidData = DataInvalid, InvalidDialogData = DataInvalid, DataNotAccepted = DataInvalid,
        DataNotOk = DataInvalid, UnhandledException = DataInvalid,
        WrongType = DataTypeInvalid, IncorrectDataType = DataTypeInvalid, NotSupported = DataTypeInvalid,
        /// <summary>
        /// Each of these equals 4, so a switch with one case for Dialog and another for
        /// DialogUpdated does not compile: the two labels repeat one value.
        /// </summary>
        Dialog = DialogUpdated, Form = DialogUpdated, DialogChanged = DialogUpdated, ControlsUpdated = DialogUpdated,
        ControlsChanged = DialogUpdated, ControlsFilled = DialogUpdated, DialogControlsUpdated = DialogUpdated,
        DialogUpdatedFromData = DialogUpdated, UiUpdated = DialogUpdated, PageUpdated = DialogUpdated,
        SucceedUpdateForm = DialogUpdated, TransferedToDialog = DialogUpdated, CallerValuesToDialog = DialogUpdated,
        Loaded = DialogUpdated, ReadSuccessful = DialogUpdated, RetrievedData = DialogUpdated, GotData = DialogUpdated,
        /// <summary>
        /// Every alias has its own initializer, so its value never follows from its position:
        /// NewCycle sits among DialogUpdated names yet equals 0.
        /// </summary>
        Update = DialogUpdated, Initialization = DialogUpdated, OKRefresh = DialogUpdated, NewCycle = NoOperation,
        Leave = NoOperation, ParentNotFound = DataTypeInvalid, UseDialogValue = DataValidated,
        SearchObjectMembers = DataValidated, ControlChange = DataValidated, FailUnspecified = DataInvalid,
        UpdatedModelData = DataValidated, ChangesMade = DataValidated, DataRequested = DataValidated,
        UpdatedDialogData = DialogUpdated, InitializationComplete = DialogUpdated, ControlDataUpdated = DialogUpdated,
        Same = NoOperation, Transferred = DataValidated, NoProperty = DataTypeInvalid, Inapplicable = DataTypeInvalid,
        UpdatedDialog = DialogUpdated, TypeMismatch = DataTypeInvalid, UNCHANGED = NoOperation, FAILURE = DataInvalid,
        /// <summary>
        /// ToString and Enum.GetName return just one of the names that share a value, and which one
        /// is not specified, so a logged name may differ from the name written in the code.
        /// </summary>
        Fail = DataInvalid, DIALOG = DialogUpdated, DATA = DataValidated, Skipped = NoOperation, Skiped = NoOperation,
        AbortedNoData = NoOperation, Completed = DialogUpdated, UpdatedInterface = DialogUpdated, UpdateData = DataValidated,
        UpdateDialog = DialogUpdated, ApplyPending = DataValidated, Applied = DialogUpdated, NothingToDo = NoOperation,
        InvalidArgumentDatum = DataTypeInvalid, SuccessfulApply = DataValidated, SuccessfulRead = DialogUpdated,
        // Names of the start wizard's pages.
        NewValues = DataValidated, Selectioning = DialogUpdated, InvalidParameter = DataTypeInvalid,
        // Names of the solid and stair pages.
        DataViewChanged = DialogUpdated, FromNode = DialogUpdated, ValuesCopiedToControls = DialogUpdated,
        /// <summary>
        /// Enum.Parse accepts any of these spellings exactly as written. With ignoreCase set, a
        /// text such as updated matches both Updated (2) and updated (4).
        /// </summary>
        VALUES_SET = DialogUpdated, ProceedTraverse = DialogUpdated, ReceivedDate = DialogUpdated,
        UpdateDialogDataSucceeds = DialogUpdated, Initialized = DialogUpdated, DataUpdated_NoPartRegeneration = DialogUpdated,
        DataHasChanged = DataValidated, ToNode = DataValidated, Modified = DataValidated, UpdatedAndRebuild = DataValidated,
        PropertiesChanged = DataValidated, DATA_UPDATED = DataValidated, ProceedTraverseAndReset = DataValidated,
        ValidDataSent = DataValidated, TransferDialogDataSucceeds = DataValidated,
        ControlsEnableStateChangedOnly = NoOperation, NONE = NoOperation, DataNotTransferred = NoOperation,
        DataNotAvailable = NoOperation, DialogDataIsNull = NoOperation, NoDataUpdate = NoOperation,
        UPDATE_ERROR = DataInvalid, Failure = DataInvalid,
        Synchronized = DialogUpdated, Some = DialogUpdated, SomethingChanged = DialogUpdated,
        ToDialog = DialogUpdated, DataCopiedToDialog = DialogUpdated, InitControls = DialogUpdated,
        NoRedraw = DataValidated, FillDialogData = DataValidated, FromDialog = DataValidated,
        DataCopiedFromDialog = DataValidated, DisplayDataUpdate = DataValidated, VisualParamChanged = DataValidated,
        NonVisualParamChanged = DataValidated, OKCancel = DataValidated,
        FatalError = DataInvalid, Abort = DataInvalid, Undefined = DataInvalid,
        New = NoOperation, DataUnchanged = NoOperation,
        // Names of the plan sheet's pages.
        NotPossible = NoOperation, UpdateDialogDataNotAllowed = NoOperation, InitializationMissing = DataTypeInvalid,
        /// <summary>
        /// DialogDataInValid equals DataTypeInvalid (1), not DataInvalid (3), despite the
        /// near-identical spelling.
        /// </summary>
        DialogDataInValid = DataTypeInvalid, DataSet = DialogUpdated,
        // Names of the surface pages.
        FailedObjectNull = NoOperation, Void = NoOperation, UpdatedBaseData = DataValidated,
        // Names of the constructional parts (walls, openings, ceilings, building tools).
        GetData = DialogUpdated, ParameterError = DataTypeInvalid, NonSystemVisualChanged = DataValidated, NothingToUpdate = NoOperation,
        /// <summary>
        /// DataUpdateNeeded and VisualUpdateNeeded both equal 2, so the two cannot be told apart by
        /// value.
        /// </summary>
        DataUpdateNeeded = DataValidated, VisualUpdateNeeded = DataValidated, Exception = DataInvalid, DataTransfered = DataValidated,
        NothingDone = NoOperation, DialogPageUpdated = DialogUpdated, NoSuchData = DataTypeInvalid, Succeeded = DataValidated,
        ApplyDialogDataToData = DataValidated, Initialize = DialogUpdated, DataRead = DialogUpdated, DataWritten = DataValidated,
        ConnectionRefused = NoOperation, InvalidProperties = DataTypeInvalid, HasModifiedDialogData = DataValidated,
        HasUpdatedDialog = DialogUpdated, BUSY = NoOperation, ERROR = DataInvalid, ERROR_NOT_OK = DataInvalid, RedrawPage = DialogUpdated,
        /// <summary>
        /// failed and Failed both equal 3, while initialized and Initialized both equal 4; these
        /// case pairs agree in value.
        /// </summary>
        failed = DataInvalid, preInitialized = NoOperation, updated = DialogUpdated, initialized = DialogUpdated, Unknown = NoOperation,
        NotTested = NoOperation, CheckPageData = DataValidated, PageDataChanged = DataValidated, DialogDataChanged = DataValidated,
        // Names of the opening constructions' pages.
        CallerSkipped = NoOperation, ChangesSaved = DataValidated, ChangesApplied = DialogUpdated, OKInvalid = DataInvalid,
        // Names of the roof pages: nothing changed or no data, the controls filled from the data,
        // the data written from the controls.
        noChange = NoOperation, nullData = NoOperation, stock = DialogUpdated,
        /// <summary>
        /// nullData above equals 0, while NullData further down equals 1 (DataTypeInvalid);
        /// DataAreNull is 0, like nullData.
        /// </summary>
        RoofSectionsUpdated = DataValidated, DataAreNull = NoOperation, DataAreUpdated = DataValidated,
        UIAreUpdated = DialogUpdated, NoChanges = NoOperation, NoChangesPossible = NoOperation,
        ListBoxFill = DialogUpdated, UnloadMe = DataTypeInvalid, UpdateCommit = DataValidated,
        Continue = NoOperation,
        // Names of the plan file export's page.
        SuccessUpdateData = DataValidated, SuccessDisplayData = DialogUpdated,
        // Names of the room book page and the start wizard's roof page.
        All = DialogUpdated, FromPageToDialogData = DataValidated, FromDialogDataToPage = DialogUpdated,
        // Names of the roof elements (026 MelvaTix)
        DataToForm = DataValidated, NotChanged = NoOperation, NullData = DataTypeInvalid, PageActive = DialogUpdated, PageFinished = DataTypeInvalid, PageSuspend = DataValidated, Refreshed = DialogUpdated, ReturnWithError = NoOperation, Unsuccessful = DataTypeInvalid, eUpdateElements = DataValidated, eUpdateNone = NoOperation, eUpdateWarnings = DialogUpdated,
        // Names of the roof list pages and the roof side copy dialog.
        NoValidationNeeded = NoOperation, NoValidationPossible = NoOperation, UpdateOK = DialogUpdated,
        /// <summary>
        /// ThisDialogIsShown and RequestAccepted equal 2, the same as ValidationOK beside them.
        /// </summary>
        ValidationOK = DataValidated, RequestAccepted = DataValidated, ThisDialogIsShown = DataValidated,
        WasCanceled = NoOperation,
        // Names of the RoofConsEx pages (007): nothing to do or no data, the controls filled from the data,
        // the data written from the controls (the model and its preview rebuilt from it).
        NoAction = NoOperation, NoEntity = NoOperation, NoProperties = NoOperation, NotInitialized = NoOperation,
        /// <summary>
        /// NO_ERROR equals 0 (NoOperation) while NoError equals 2 (DataValidated), so the two
        /// compare unequal.
        /// </summary>
        DeviceIndependentError = NoOperation, NO_ERROR = NoOperation,
        DataLoaded = DialogUpdated, FromPage = DialogUpdated, RefreshDialogData = DialogUpdated, PartialChange = DialogUpdated,
        /// <summary>
        /// DATA_CHANGED equals 4 (DialogUpdated), but DataChanged equals 2 (DataValidated).
        /// </summary>
        DATA_CHANGED = DialogUpdated,
        DataSaved = DataValidated, FormToSet = DataValidated, UpdatePage = DataValidated, INPUTDATA_UPDATED = DataValidated,
        Data3D = DataValidated, RefreshVisu = DataValidated,
        // Names of the dormer, roof window, solar panel and roof pages (016 RoofConstruction).
        FromBase = DialogUpdated, ToBase = DataValidated, GuiUpdated = DialogUpdated, DataInController = DialogUpdated,
        eUsingDialogDataUpdated = DialogUpdated, eDataUpdated = DataValidated, GetFormData = DataValidated,
        ValidUpdate = DataValidated, RefreshGuiData = DataValidated, eStay = NoOperation, OtherUpdatingThreadExists = NoOperation,
        ePageChangeFailed = DataTypeInvalid, ParameterIsNull = DataTypeInvalid, NoDataOrInvalidType = DataTypeInvalid,
        /// <summary>
        /// Reject equals 1, the same value as ParameterIsNull and NoDataOrInvalidType just before
        /// it.
        /// </summary>
        Reject = DataTypeInvalid
    }
}
