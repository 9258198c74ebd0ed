/*
 * A wizard page showing the views of a ChooseViewsData in a checked list box, with buttons to
 * select all, none or the inverse. OnInitDialogPage hands the data's ViewSelection to the list
 * box. Each ViewSelectionChanged raised by the box is forwarded as a page change.
 */
using Brivelin.PrilaZo;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Views;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Views
{
  /// <summary>Represents the user interface for choosing views.</summary>
  public class ChooseViewsPage : CyWizardPage
  {
    /// <summary>
    /// Initializes the dialog.
    /// </summary>
    public ChooseViewsPage()
    {
      // The handler is attached after InitializeComponent, once the list box exists.
      InitializeComponent();
      // event handling
      viewSelectionListBox.ViewSelectionChanged +=
        new EventHandler(this.OnWizardPageChanged);
    }
    
    protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
    {
      // The list box gets the data's own list object. With any other data type it keeps its
      // current content.
      ChooseViewsData cvd = Data as ChooseViewsData;
      if (cvd != null)
        viewSelectionListBox.ViewSelection = cvd.ViewSelection;
      base.OnInitDialogPage(sender, e);
    }

    /// <summary>
    /// updatingDialogData guards against re-entry, and no values are copied here. The result
    /// reflects only the direction flag: Ok when true, Failed when false, and UnhandledException
    /// when the data is not a ChooseViewsData.
    /// </summary>
    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
    {
      // do not update values when actually updating the dialog values (infinite loop)
      if (updatingDialogData)
        return UpdateDialogDataResult.None;
      ChooseViewsData cvd = Data as ChooseViewsData;
      if (cvd == null)
        return UpdateDialogDataResult.UnhandledException;
      updatingDialogData = true;
      UpdateDialogDataResult ret;
      if (updateDialogData)
        ret = UpdateDialogDataResult.Ok;
      else
        ret = UpdateDialogDataResult.Failed;
      //
      updatingDialogData = false;
      return ret;
    }

    /// <summary>
    /// The handler names do not match the buttons: CyButton1_Click selects all, CyButton2_Click
    /// selects none and CyButton1_Click_1 inverts. The wiring is in InitializeComponent.
    /// </summary>
    private void CyButton1_Click(object sender, System.EventArgs e)
    {
      viewSelectionListBox.SelectAll();
    }

    private void CyButton2_Click(object sender, System.EventArgs e)
    {
      viewSelectionListBox.SelectNone();
    }

    private void CyButton1_Click_1(object sender, System.EventArgs e)
    {
      viewSelectionListBox.SelectionInvert();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Texts, sizes and positions come from the resource file through ApplyResources. CheckOnClick
    /// makes a single click toggle an item.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseViewsPage));
      this.btnSelectNothing = new System.Windows.Forms.Button();
      this.btnInvertSelection = new System.Windows.Forms.Button();
      this.btnSelectAll = new System.Windows.Forms.Button();
      this.viewSelectionListBox = new Brivelin.CyCore.Views.ViewSelectionListBox();
      this.SuspendLayout();
      // 
      // btnSelectNothing
      // 
      resources.ApplyResources(this.btnSelectNothing, "btnSelectNothing");
      this.btnSelectNothing.Name = "btnSelectNothing";
      this.btnSelectNothing.Click += new System.EventHandler(this.CyButton2_Click);
      // 
      // btnInvertSelection
      // 
      resources.ApplyResources(this.btnInvertSelection, "btnInvertSelection");
      this.btnInvertSelection.Name = "btnInvertSelection";
      this.btnInvertSelection.Click += new System.EventHandler(this.CyButton1_Click_1);
      // 
      // btnSelectAll
      // 
      resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
      this.btnSelectAll.Name = "btnSelectAll";
      this.btnSelectAll.Click += new System.EventHandler(this.CyButton1_Click);
      // 
      // viewSelectionListBox
      // 
      this.viewSelectionListBox.CheckOnClick = true;
      this.viewSelectionListBox.FormattingEnabled = true;
      resources.ApplyResources(this.viewSelectionListBox, "viewSelectionListBox");
      this.viewSelectionListBox.Name = "viewSelectionListBox";
      // 
      // ChooseViewsPage
      // 
      this.Controls.Add(this.viewSelectionListBox);
      this.Controls.Add(this.btnSelectNothing);
      this.Controls.Add(this.btnInvertSelection);
      this.Controls.Add(this.btnSelectAll);
      resources.ApplyResources(this, "$this");
      this.Name = "ChooseViewsPage";
      this.ResumeLayout(false);

    }

    #endregion

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button btnSelectNothing;
    private System.Windows.Forms.Button btnInvertSelection;
    private System.Windows.Forms.Button btnSelectAll;
    private ViewSelectionListBox viewSelectionListBox;
  }
}
