using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;

using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Controls.ControlListView;

using Brivelin.CyGUI.Controls.Design;


namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// Chooses whether a page dialog shows its pages as a list or as a tree.
    /// </summary>
    public enum PageDialogType { ListDialog, TreeDialog,
        ListLayout = ListDialog, FramedData = ListDialog, Property = ListDialog, TreeLayout = TreeDialog, TreeView = TreeDialog,
        // Names of the roof elements (026 MelvaTix)
        PageNormal = ListDialog }
    /// <summary>
    /// Chooses which pages or data objects receive a page event; EachDataObjectOnce gives each data
    /// object the event only once.
    /// </summary>
    public enum PageEventHandlingType { FirstPageDataObject, FirstPageDataParent, SelectedPageDataObject, SelectedPageDataParent, AllPages , EachDataObjectOnce,
        // None: the page dialog hands the event to no data object (the caller handles it itself).
        None = -1, Ignore = None, DoNothing = None, Manual = None,
        All = AllPages, ApplyAll = AllPages, Exclusive = SelectedPageDataObject,
        // Names that tell when or why the event comes, not which objects get it: the dialog's default.
        Automatic = EachDataObjectOnce, Immediately = EachDataObjectOnce, OnEveryPageActivation = EachDataObjectOnce,
        OncePerDialogClass = EachDataObjectOnce, MoveData = EachDataObjectOnce, MoveObject = EachDataObjectOnce,
        ComponentChange = EachDataObjectOnce, SimpleEvent = EachDataObjectOnce,
        // The caller builds the data objects for the dialog: every page applies its data once;
        // defaults go to the selected page's data.
        Customized = EachDataObjectOnce, ChildDialog = SelectedPageDataObject,
        Chained = EachDataObjectOnce,
        // Names of the surface editor.
        DataAcceptOrApply = EachDataObjectOnce,
        // Names of the roof elements (026 MelvaTix)
        Always = EachDataObjectOnce, AlwaysChangeable = EachDataObjectOnce, Never = None, RebuildSelf = EachDataObjectOnce }
    /// <summary>
    /// Grammatical form in which a type name is shown.
    /// </summary>
    public enum TypeNameCase { Singular, Plural, Genitive,
        Default = Singular, NominativeSingular = Singular, SingularName = Singular, Singluar = Singular,
        LowerCaseSingularName = Singular, LocalizedMediumCapitalized = Singular,
        NominativePlural = Plural, PluralName = Plural, NounPlural = Plural,
        Normal = Singular,
        // Name of the diagnostics' element list.
        Capital = Singular,
        // Names of the constructional parts (walls, openings, ceilings, building tools).
        Lower = Singular,
        // Names of the opening constructions.
        LongName = Singular, Element = Singular, Capitalize = Singular,
        // Name of the quantities.
        SingularUpper = Singular,
        // Names of the roof elements (026 MelvaTix)
        // (the roof shape tells its upper and lower case apart, the merge group its proper name: forms of their own)
        LowerCase = Genitive, Neutral = Singular, Proper = Genitive, UpperCase = Plural,
        // Names of the beams and beam tools (FenviVan).
        eStandard = Singular, ePlural = Plural, eLowcase = Genitive, SINGULAR = Singular, PLURAL = Plural, SingularLower = Genitive, PluralLower = Plural,
        InsensativeProperName = Singular, SensativeProperName = Plural, FirstLetterUpper = Singular, AllLetterLower = Plural, AllLetterUpper = Genitive,
        German = Genitive, Dative = Genitive, DescriptionSingular = Singular, TypePlural = Plural,
        SingularIntiallyCapitalized = Singular, PluralIntiallyCapitalized = Plural, SingularNotCaptialized = Genitive,
        // Names of the RoofConsEx bars and trim cuts (007): forms of their own in their switches.
        toLower = Plural, toUpper = Singular, FirstUpper = Plural, Upper = Genitive
}

    #region Event Handler

    public delegate void OptionsEventHandler(object sender, OptionsEventArgs e);
    #endregion

}
