/*
 * Holds the views offered for selection as dialog data. When a wizard asks for pages, it
 * contributes a ChooseViewsPage bound to this object. Clone and the copy constructor give the new
 * instance its own ViewSelectionList, while CopyValuesTo writes into the destination's existing
 * list.
 */
namespace Brivelin.CyCore.Views 
{
  using CyUtil = Brivelin.PrilaZo;

  /// <summary>
  /// Enthaelt Datenelemente fuer einen Dialog in dem Views zur Auswahl angezeigt
  /// werden.
  /// </summary>
  public class ChooseViewsData : Brivelin.CyGUI.Base.CyDialogData,
    Brivelin.CyGUI.Base.ICyWizardPageProvider
  {
    private readonly ViewSelectionList viewSelection;

    public ChooseViewsData()
    {
      this.viewSelection = new ViewSelectionList();
    }

    /// <summary>
    /// Keeps the given list itself, so selection changes made through this object are visible to
    /// the caller that passed it in.
    /// </summary>
    public ChooseViewsData(ViewSelectionList viewSelection)
    {
      this.viewSelection = viewSelection;
    }

    public ChooseViewsData(ChooseViewsData source)
      : base(source)
    {
      this.viewSelection = new ViewSelectionList(source.viewSelection);
    }

    public ViewSelectionList ViewSelection
    {
      get { return viewSelection; }
    }

    /// <summary>
    /// Throws when destination is null or not a ChooseViewsData; copying onto itself does nothing.
    /// Only the view list is transferred.
    /// </summary>
    public override void CopyValuesTo(Brivelin.CyGUI.Base.CyDialogData destination)
    {
      if (object.ReferenceEquals(destination, null))
        throw new CyUtil.BaseArgumentNullException("destination");
      if (object.ReferenceEquals(destination, this))
        return;

      ChooseViewsData dest = destination as ChooseViewsData;

      if (dest == null)
        throw new CyUtil.BaseArgumentException("Parameter has not type 'ChooseViewsData'.",
          "destination");

      dest.viewSelection.CopyValuesFrom(this.viewSelection);
    }

    /// <summary>
    /// Returns false without adding a page when args is null. Otherwise the new page receives this
    /// object as its data reference.
    /// </summary>
    public bool AddWizardPages(Brivelin.CyGUI.Base.CyWizardPageArgs args)
    {
      if (args == null)
        return false;
      Brivelin.CyCore.Views.ChooseViewsPage page = new Brivelin.CyCore.Views.ChooseViewsPage();
      page.SetDataReference(this);
      args.WizardDialog.AddWizardPage(page);
      return true;
    }

    //
    // ICloneable
    //

    public override object Clone()
    {
      return new ChooseViewsData(this);
    }
  }
}
