/*
 * Provides a settings page for converting 3D objects: scale, rotation, material tweaks, placement
 * mode and height, company and product links, and an optional PDF document, all bound to a
 * BatchSettings object held in Data. The page can be built lazily: the pre-initialising
 * constructor reads only the page size and title from resources, and PostInitialize later creates
 * the controls. UpdateDialogData copies values between BatchSettings and the controls in either
 * direction and then refreshes which editors are enabled. OnFinishingDialogPage and
 * IsValidDocumentFileName check on OK that a checked document option points to an existing file,
 * and clear the stored document name otherwise.
 */
using Infragistics.Win.Misc;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Management;
using App.Dialogs;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.PlugIns.Converter
{
  public partial class ObjectConvertPage : Brivelin.CyGUI.Base.CyUserDialogPage
  {
    /// <summary>
    /// Controls for the manufacturer and product links and the attached document; they are created
    /// in InitializeControls and stay null until then.
    /// </summary>
    private System.Windows.Forms.GroupBox grpInternet;
    private System.Windows.Forms.CheckBox chkWithDocument;
    private Brivelin.CyGUI.Controls.PathLabel edtDocument;
    /// <summary>
    /// Controls for scale, Z rotation and material adjustments; each checkbox decides whether its
    /// paired numeric editor is enabled.
    /// </summary>
    private System.Windows.Forms.GroupBox grpScale;
    private System.Windows.Forms.CheckBox chkWeldMaterials;
    private System.Windows.Forms.CheckBox chkChangeDiffusePartIfZero;
    private Brivelin.CyGUI.Controls.NumericEditor numDiffuseRateIfZero;
    private System.Windows.Forms.CheckBox chkChangeSpecularRate;
    private Brivelin.CyGUI.Controls.NumericEditor numSpecularRate;
    private System.Windows.Forms.CheckBox chkDiffuseFactor;
    private Brivelin.CyGUI.Controls.NumericEditor numDiffuseFactor;
    private System.Windows.Forms.CheckBox chkTwoSidedMat;
    private Label lbllength;
    private Brivelin.CyGUI.Controls.NumericEditor numScale;

    /// <summary>
    /// Placement mode radio buttons; numHeight is only used when the free mode is selected.
    /// </summary>
    private System.Windows.Forms.GroupBox grpPlace;
    private System.Windows.Forms.RadioButton optPlaceNone;
    private System.Windows.Forms.RadioButton optPlaceFloor;
    private System.Windows.Forms.RadioButton optPlaceFree;
    private System.Windows.Forms.RadioButton optPlaceCeiling;
    private Brivelin.CyGUI.Controls.NumericEditor numHeight;

    private System.Windows.Forms.Label lblManufacturer;
    private System.Windows.Forms.Label lblArticle;
    private System.Windows.Forms.TextBox edtProductLink;
    private System.Windows.Forms.Label lblProductShownLink;
    private System.Windows.Forms.Label lblProductLink;
    private System.Windows.Forms.TextBox edtProductShownLink;
    private System.Windows.Forms.Label lblProduct;
    private System.Windows.Forms.Label lblCompany;
    private System.Windows.Forms.TextBox edtCompanyInternetLink;
    private System.Windows.Forms.Label lblCompanyShownLink;
    private System.Windows.Forms.Label lblCompanyInternetLink;
    private System.Windows.Forms.TextBox edtCompanyShownLink;
    private System.Windows.Forms.TextBox edtCompany;
    private System.Windows.Forms.TextBox edtProduct;
    private Brivelin.CyGUI.Controls.NumericEditor numShininess;
    private System.Windows.Forms.CheckBox chkChangeShininess;
    private System.Windows.Forms.CheckBox chkRotateZ;
    private Brivelin.CyGUI.Controls.NumericEditor numRotateObject;
    /// <summary>
    /// Stays null in the code here, so the null check in Dispose skips it.
    /// </summary>
    private readonly System.ComponentModel.Container components = null;

    public ObjectConvertPage()
      : this(false)
    {
    }
    /// <summary>
    /// With preInitialize true, only the page size and title are read from resources, so the page
    /// can be listed without building its controls. In that case PostInitialize must run before any
    /// method that touches the controls. With false, the controls are built at once.
    /// </summary>
    public ObjectConvertPage(bool preInitialize)
    {
      if (preInitialize)
      {
        preInitialized = true;
        System.Resources.ResourceManager resources =
                  new System.Resources.ResourceManager(typeof(ObjectConvertPage));
        // Reads the same "$this" keys that ApplyResources later applies to the whole page in
        // InitializeControls.
        preInitSize = (System.Drawing.Size)(resources.GetObject("$this.Size"));
        preInitText = resources.GetString("$this.Text");
      }
      else
        InitializeControls();
    }
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// A false argument loads the BatchSettings values into the controls; true writes the control
    /// values back into BatchSettings. The updatingDialogData flag makes any nested call return
    /// Nothing at once. The flag is cleared again on the failure return and before the normal
    /// return.
    /// </summary>
    protected override CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool
                                                     updateDialogData)
    {
      if (this.updatingDialogData)
        return CyGUI.Base.UpdateDialogDataResult.Nothing;

      this.updatingDialogData = true;
      // Data must be a BatchSettings; any other object, or null, yields Fail and leaves both
      // controls and data untouched.
      BatchSettings data = Data as BatchSettings;
      if (data == null)
      {
        this.updatingDialogData = false;
        return CyGUI.Base.UpdateDialogDataResult.Fail;
      }

      CyGUI.Base.UpdateDialogDataResult result;
      if (!updateDialogData)
      {
        // Values are copied as they are, with no unit conversion. The editors' MaxValue limits are
        // the only range rules set on this page.
        numScale.Value = data.ScaleFactor;

        chkChangeSpecularRate.Checked = data.ChangeSpecularRate;
        numSpecularRate.Value = data.SpecularRate;

        chkChangeDiffusePartIfZero.Checked = data.ChangeDiffuseRateIfZero;
        numDiffuseRateIfZero.Value = data.DiffuseRateIfZero;

        chkDiffuseFactor.Checked = data.ChangeDiffuseRate;
        chkChangeShininess.Checked = data.ChangeShininess;
        numDiffuseFactor.Value = data.DiffuseFactor;

        chkTwoSidedMat.Checked = data.TwoSidedMat;

        chkWeldMaterials.Checked = data.WeldMaterials;

        numShininess.Value = data.Shininess;
        numRotateObject.Value = data.RotationZ;
        chkRotateZ.Checked = data.RotateZ;

        // Each DropMode listed selects its radio button. Any other value leaves the radio buttons
        // as they were.
        switch (data.PlaceHeight)
        {
          case Brivelin.CyVisu.Public.DropMode.Free:
            optPlaceFree.Checked = true;
            break;
          case Brivelin.CyVisu.Public.DropMode.Ceiling:
            optPlaceCeiling.Checked = true;
            break;
          case Brivelin.CyVisu.Public.DropMode.Ground:
            optPlaceFloor.Checked = true;
            break;
          case Brivelin.CyVisu.Public.DropMode.None:
            optPlaceNone.Checked = true;
            break;
        }
        numHeight.Value = data.Height;

        edtCompany.Text = data.Company;
        edtCompanyInternetLink.Text = data.CompanyUrl;
        edtCompanyShownLink.Text = data.ShownCompanyUrl;

        edtProduct.Text = data.Product;
        edtProductLink.Text = data.ProductUrl;
        edtProductShownLink.Text = data.ShownProductUrl;

        // An empty stored name does not clear the label, so any path already shown stays there.
        // The checkbox then shows whether that path names an existing file. Example: "C:\a.pdf"
        // present on disk gives a checked box and an enabled label; if the file was deleted, the
        // box ends up unchecked.
        if (data.DocumentName != string.Empty)
        {
          edtDocument.Text = data.DocumentName;
        }
        chkWithDocument.Checked = IsValidDocumentFileName(false);
        edtDocument.Enabled = chkWithDocument.Checked;

        result = CyGUI.Base.UpdateDialogDataResult.Error;
      }
      else
      {
        // Write direction: control values go back into BatchSettings in the same grouping used
        // when loading.
        data.ScaleFactor = numScale.Value;

        data.ChangeSpecularRate = chkChangeSpecularRate.Checked;
        data.SpecularRate = numSpecularRate.Value;

        data.ChangeDiffuseRateIfZero = chkChangeDiffusePartIfZero.Checked;
        data.DiffuseRateIfZero = numDiffuseRateIfZero.Value;

        data.ChangeDiffuseRate = chkDiffuseFactor.Checked;
        data.DiffuseFactor = numDiffuseFactor.Value;

        data.TwoSidedMat = chkTwoSidedMat.Checked;

        data.WeldMaterials = chkWeldMaterials.Checked;

        data.ChangeShininess = chkChangeShininess.Checked;

        // The checks run in order free, ceiling, floor, none. If no radio button is checked,
        // PlaceHeight keeps its previous value.
        if (optPlaceFree.Checked)
          data.PlaceHeight = Brivelin.CyVisu.Public.DropMode.Free;
        else if (optPlaceCeiling.Checked)
          data.PlaceHeight = Brivelin.CyVisu.Public.DropMode.Ceiling;
        else if (optPlaceFloor.Checked)
          data.PlaceHeight = Brivelin.CyVisu.Public.DropMode.Ground;
        else if (optPlaceNone.Checked)
          data.PlaceHeight = Brivelin.CyVisu.Public.DropMode.None;

        // Height is only stored in free mode. For ground, ceiling or none, the old Height in
        // BatchSettings stays unchanged.
        if (data.PlaceHeight == Brivelin.CyVisu.Public.DropMode.Free)
          data.Height = numHeight.Value;

        data.Company = edtCompany.Text;
        data.CompanyUrl = edtCompanyInternetLink.Text;
        data.ShownCompanyUrl = edtCompanyShownLink.Text;

        data.Product = edtProduct.Text;
        data.ProductUrl = edtProductLink.Text;
        data.ShownProductUrl = edtProductShownLink.Text;

        // The name is kept only if the box is checked and the file exists. Example: box checked
        // but the file is missing, so an empty name is stored. Box unchecked with a valid file
        // also stores an empty name.
        if (IsValidDocumentFileName(false) && chkWithDocument.Checked)
        {
          data.DocumentName = edtDocument.Text;
        }
        else
          data.DocumentName = string.Empty;

        data.Shininess = numShininess.Value;
        data.RotationZ = numRotateObject.Value;
        data.RotateZ = chkRotateZ.Checked;
        result = CyGUI.Base.UpdateDialogDataResult.Success;
      }

      // Runs after both directions, so each editor's enabled state follows the values now in
      // BatchSettings. After a write, that means the checkbox states the user just left.
      numSpecularRate.Enabled = data.ChangeSpecularRate;
      numDiffuseRateIfZero.Enabled = data.ChangeDiffuseRateIfZero;
      numDiffuseFactor.Enabled = data.ChangeDiffuseRate;
      numHeight.Enabled = optPlaceFree.Checked;
      edtDocument.Enabled = chkWithDocument.Checked;
      numRotateObject.Enabled = data.RotateZ;

      this.updatingDialogData = false;
      return result;
    }
    /// <summary>
    /// The base handler runs first and may already set e.Cancel. On OK with the document option
    /// checked, an invalid path shows a message and cancels finishing. The null checks cover a page
    /// whose controls were never created because PostInitialize did not run.
    /// </summary>
    protected override void OnFinishingDialogPage(object sender,
                                       CyGUI.Base.CyFinishDialogEventArgs e)
    {
      base.OnFinishingDialogPage(sender, e);
      if (e.Result == DialogResult.OK)
      {
        if (chkWithDocument != null && chkWithDocument.Checked)
          e.Cancel = (IsValidDocumentFileName(true) == false);
      }
      // Only when finishing goes ahead is an unchecked document option turned into an empty
      // DocumentName. This happens whatever dialog result was chosen.
      if (e.Cancel == false)
      {
        if (chkWithDocument != null && chkWithDocument.Checked == false)
        {
          BatchSettings data = Data as BatchSettings;
          if (data != null)
            data.DocumentName = string.Empty;
        }
      }
    }

    /// <summary>
    /// Opens a file picker limited to PDF files. If the current path is not an existing file, it
    /// starts in the user's Documents folder; otherwise it starts on that file.
    /// </summary>
    private void edtDocument_Click(object sender, EventArgs e)
    {
      CyUtil.IO.FileTypeDescriptionList fileDesciptionList =
             new CyUtil.IO.FileTypeDescriptionList();
      fileDesciptionList.Add(new CyUtil.IO.FileTypeDescription(
                       ResourceHelper.GetString("strPdfFile"), ".pdf")
      );

      CyGUI.CyOpenFileDialog dialog = new CyGUI.CyOpenFileDialog(fileDesciptionList);

      if (IsValidDocumentFileName(false) == false)
        dialog.InitialFolder = new CyUtil.IO.FileSystemFolder(
                     CyUtil.Win32.Shell32Api.ShellSpecialFolderType.MyDocuments);
      else
        dialog.InitialFile = edtDocument.Text;

      // Cancelling the picker also clears the shown path, so a later IsValidDocumentFileName
      // returns false and the name will not be stored.
      if (dialog.ShowDialog(this) == DialogResult.OK)
        edtDocument.Text = dialog.ChosenFile;
      else
        edtDocument.Text = string.Empty;
    } 

    /// <summary>
    /// Returns true only when the label text is non-empty and File.Exists finds the file. Any
    /// exception during the check also counts as invalid. With alertIfInvalid set, a message box
    /// explains the failure; without it, the check is silent, which is how the load and save paths
    /// in UpdateDialogData use it.
    /// </summary>
    private bool IsValidDocumentFileName(bool alertIfInvalid)
    {
      try
      {
        if (string.IsNullOrEmpty(edtDocument.Text) ||
            System.IO.File.Exists(edtDocument.Text) == false)
        {
          if (alertIfInvalid)
          {
            // A newline character is passed as the first format argument, so the resource text can
            // place a line break where its placeholder is.
            string strMsg = string.Format(
                 ResourceHelper.GetString("strNoDocumentFile"), '\n'
                );
            System.Windows.Forms.MessageBox.Show(strMsg);
          }
          return false;
        }
      }
      catch
      {
        if (alertIfInvalid)
        {
          System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("strNoValidDocument"));
        }
        return false;
      }

      return true;
    }


    /// <summary>
    /// Second stage of lazy construction: builds the controls that the pre-initialising constructor
    /// skipped. The base call runs first.
    /// </summary>
    public override void PostInitialize()
    {
      base.PostInitialize();
      InitializeControls();
    }

    /// <summary>
    /// Creates every control, nests them in their group boxes and applies localized properties from
    /// the resources. The numeric defaults set here are placeholders until UpdateDialogData loads
    /// the BatchSettings values.
    /// </summary>
    private void InitializeControls()
    {
      System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ObjectConvertPage));
      this.grpInternet = new System.Windows.Forms.GroupBox();
      this.lblManufacturer = new System.Windows.Forms.Label();
      this.lblArticle = new System.Windows.Forms.Label();
      this.edtProductLink = new System.Windows.Forms.TextBox();
      this.lblProductShownLink = new System.Windows.Forms.Label();
      this.lblProductLink = new System.Windows.Forms.Label();
      this.edtProductShownLink = new System.Windows.Forms.TextBox();
      this.lblProduct = new System.Windows.Forms.Label();
      this.lblCompany = new System.Windows.Forms.Label();
      this.edtCompanyInternetLink = new System.Windows.Forms.TextBox();
      this.lblCompanyShownLink = new System.Windows.Forms.Label();
      this.lblCompanyInternetLink = new System.Windows.Forms.Label();
      this.edtCompanyShownLink = new System.Windows.Forms.TextBox();
      this.edtCompany = new System.Windows.Forms.TextBox();
      this.edtProduct = new System.Windows.Forms.TextBox();
      this.chkWithDocument = new System.Windows.Forms.CheckBox();
      this.edtDocument = new Brivelin.CyGUI.Controls.PathLabel();
      this.grpScale = new System.Windows.Forms.GroupBox();
      this.chkRotateZ = new System.Windows.Forms.CheckBox();
      this.numRotateObject = new Brivelin.CyGUI.Controls.NumericEditor();
      this.chkChangeShininess = new System.Windows.Forms.CheckBox();
      this.numShininess = new Brivelin.CyGUI.Controls.NumericEditor();
      this.chkWeldMaterials = new System.Windows.Forms.CheckBox();
      this.numDiffuseRateIfZero = new Brivelin.CyGUI.Controls.NumericEditor();
      this.chkChangeDiffusePartIfZero = new System.Windows.Forms.CheckBox();
      this.numSpecularRate = new Brivelin.CyGUI.Controls.NumericEditor();
      this.chkChangeSpecularRate = new System.Windows.Forms.CheckBox();
      this.chkDiffuseFactor = new System.Windows.Forms.CheckBox();
      this.numDiffuseFactor = new Brivelin.CyGUI.Controls.NumericEditor();
      this.chkTwoSidedMat = new System.Windows.Forms.CheckBox();
      this.lbllength = new System.Windows.Forms.Label();
      this.numScale = new Brivelin.CyGUI.Controls.NumericEditor();
      this.grpPlace = new System.Windows.Forms.GroupBox();
      this.optPlaceNone = new System.Windows.Forms.RadioButton();
      this.optPlaceFloor = new System.Windows.Forms.RadioButton();
      this.optPlaceFree = new System.Windows.Forms.RadioButton();
      this.optPlaceCeiling = new System.Windows.Forms.RadioButton();
      this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
      // Layout is suspended and ISupportInitialize.BeginInit is called on the numeric editors and
      // the page, so property changes do not each trigger a layout or validation. Every call has a
      // matching ResumeLayout or EndInit at the end of this method and must stay paired with it.
      this.grpInternet.SuspendLayout();
      this.grpScale.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numRotateObject)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numShininess)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numDiffuseRateIfZero)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numSpecularRate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numDiffuseFactor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numScale)).BeginInit();
      this.grpPlace.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // grpInternet
      // 
      this.grpInternet.Controls.Add(this.lblManufacturer);
      this.grpInternet.Controls.Add(this.lblArticle);
      this.grpInternet.Controls.Add(this.edtProductLink);
      this.grpInternet.Controls.Add(this.lblProductShownLink);
      this.grpInternet.Controls.Add(this.lblProductLink);
      this.grpInternet.Controls.Add(this.edtProductShownLink);
      this.grpInternet.Controls.Add(this.lblProduct);
      this.grpInternet.Controls.Add(this.lblCompany);
      this.grpInternet.Controls.Add(this.edtCompanyInternetLink);
      this.grpInternet.Controls.Add(this.lblCompanyShownLink);
      this.grpInternet.Controls.Add(this.lblCompanyInternetLink);
      this.grpInternet.Controls.Add(this.edtCompanyShownLink);
      this.grpInternet.Controls.Add(this.edtCompany);
      this.grpInternet.Controls.Add(this.edtProduct);
      this.grpInternet.Controls.Add(this.chkWithDocument);
      this.grpInternet.Controls.Add(this.edtDocument);
      // ComponentResourceManager.ApplyResources sets the properties stored under this name in the
      // resources, such as location, size and text, for the current UI culture.
      resources.ApplyResources(this.grpInternet, "grpInternet");
      this.grpInternet.Name = "grpInternet";
      this.grpInternet.TabStop = false;
      // 
      // lblManufacturer
      // 
      resources.ApplyResources(this.lblManufacturer, "lblManufacturer");
      this.lblManufacturer.Name = "lblManufacturer";
      // 
      // lblArticle
      // 
      resources.ApplyResources(this.lblArticle, "lblArticle");
      this.lblArticle.Name = "lblArticle";
      // 
      // edtProductLink
      // 
      resources.ApplyResources(this.edtProductLink, "edtProductLink");
      this.edtProductLink.Name = "edtProductLink";
      // 
      // lblProductShownLink
      // 
      resources.ApplyResources(this.lblProductShownLink, "lblProductShownLink");
      this.lblProductShownLink.Name = "lblProductShownLink";
      // 
      // lblProductLink
      // 
      resources.ApplyResources(this.lblProductLink, "lblProductLink");
      this.lblProductLink.Name = "lblProductLink";
      // 
      // edtProductShownLink
      // 
      resources.ApplyResources(this.edtProductShownLink, "edtProductShownLink");
      this.edtProductShownLink.Name = "edtProductShownLink";
      // 
      // lblProduct
      // 
      resources.ApplyResources(this.lblProduct, "lblProduct");
      this.lblProduct.Name = "lblProduct";
      // 
      // lblCompany
      // 
      resources.ApplyResources(this.lblCompany, "lblCompany");
      this.lblCompany.Name = "lblCompany";
      // 
      // edtCompanyInternetLink
      // 
      resources.ApplyResources(this.edtCompanyInternetLink, "edtCompanyInternetLink");
      this.edtCompanyInternetLink.Name = "edtCompanyInternetLink";
      // 
      // lblCompanyShownLink
      // 
      resources.ApplyResources(this.lblCompanyShownLink, "lblCompanyShownLink");
      this.lblCompanyShownLink.Name = "lblCompanyShownLink";
      // 
      // lblCompanyInternetLink
      // 
      resources.ApplyResources(this.lblCompanyInternetLink, "lblCompanyInternetLink");
      this.lblCompanyInternetLink.Name = "lblCompanyInternetLink";
      // 
      // edtCompanyShownLink
      // 
      resources.ApplyResources(this.edtCompanyShownLink, "edtCompanyShownLink");
      this.edtCompanyShownLink.Name = "edtCompanyShownLink";
      // 
      // edtCompany
      // 
      resources.ApplyResources(this.edtCompany, "edtCompany");
      this.edtCompany.Name = "edtCompany";
      // 
      // edtProduct
      // 
      resources.ApplyResources(this.edtProduct, "edtProduct");
      this.edtProduct.Name = "edtProduct";
      // 
      // chkWithDocument
      // 
      resources.ApplyResources(this.chkWithDocument, "chkWithDocument");
      this.chkWithDocument.Name = "chkWithDocument";
      // 
      // edtDocument
      // 
      this.edtDocument.BackColor = System.Drawing.SystemColors.Window;
      this.edtDocument.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.edtDocument.Cursor = System.Windows.Forms.Cursors.Hand;
      resources.ApplyResources(this.edtDocument, "edtDocument");
      this.edtDocument.Name = "edtDocument";
      // 
      // grpScale
      // 
      this.grpScale.Controls.Add(this.chkRotateZ);
      this.grpScale.Controls.Add(this.numRotateObject);
      this.grpScale.Controls.Add(this.chkChangeShininess);
      this.grpScale.Controls.Add(this.numShininess);
      this.grpScale.Controls.Add(this.chkWeldMaterials);
      this.grpScale.Controls.Add(this.numDiffuseRateIfZero);
      this.grpScale.Controls.Add(this.chkChangeDiffusePartIfZero);
      this.grpScale.Controls.Add(this.numSpecularRate);
      this.grpScale.Controls.Add(this.chkChangeSpecularRate);
      this.grpScale.Controls.Add(this.chkDiffuseFactor);
      this.grpScale.Controls.Add(this.numDiffuseFactor);
      this.grpScale.Controls.Add(this.chkTwoSidedMat);
      this.grpScale.Controls.Add(this.lbllength);
      this.grpScale.Controls.Add(this.numScale);
      resources.ApplyResources(this.grpScale, "grpScale");
      this.grpScale.Name = "grpScale";
      this.grpScale.TabStop = false;
      // 
      // chkRotateZ
      // 
      resources.ApplyResources(this.chkRotateZ, "chkRotateZ");
      this.chkRotateZ.Name = "chkRotateZ";
      this.chkRotateZ.UseVisualStyleBackColor = true;
      // 
      // numRotateObject
      // 
      this.numRotateObject.BackColor = System.Drawing.Color.Transparent;
      this.numRotateObject.DecimalPlaces = 2;
      resources.ApplyResources(this.numRotateObject, "numRotateObject");
      // With the Angle value type, this caps the rotation at about 2π, one full turn if the value
      // is in radians.
      this.numRotateObject.MaxValue = 6.28319;
      this.numRotateObject.Name = "numRotateObject";
      this.numRotateObject.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
      // 
      // chkChangeShininess
      // 
      resources.ApplyResources(this.chkChangeShininess, "chkChangeShininess");
      this.chkChangeShininess.Name = "chkChangeShininess";
      this.chkChangeShininess.UseVisualStyleBackColor = true;
      // 
      // numShininess
      // 
      this.numShininess.BackColor = System.Drawing.Color.Transparent;
      this.numShininess.DecimalPlaces = 2;
      resources.ApplyResources(this.numShininess, "numShininess");
      // The shininess, diffuse-if-zero and specular editors are all capped at 1.
      this.numShininess.MaxValue = 1D;
      this.numShininess.Name = "numShininess";
      this.numShininess.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Number;
      // 
      // chkWeldMaterials
      // 
      resources.ApplyResources(this.chkWeldMaterials, "chkWeldMaterials");
      this.chkWeldMaterials.Name = "chkWeldMaterials";
      this.chkWeldMaterials.UseVisualStyleBackColor = true;
      // 
      // numDiffuseRateIfZero
      // 
      this.numDiffuseRateIfZero.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numDiffuseRateIfZero, "numDiffuseRateIfZero");
      this.numDiffuseRateIfZero.MaxValue = 1D;
      this.numDiffuseRateIfZero.Name = "numDiffuseRateIfZero";
      // Design default only; loading BatchSettings replaces it with DiffuseRateIfZero.
      this.numDiffuseRateIfZero.Value = 0.5;
      this.numDiffuseRateIfZero.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Number;
      // 
      // chkChangeDiffusePartIfZero
      // 
      resources.ApplyResources(this.chkChangeDiffusePartIfZero, "chkChangeDiffusePartIfZero");
      this.chkChangeDiffusePartIfZero.Name = "chkChangeDiffusePartIfZero";
      this.chkChangeDiffusePartIfZero.UseVisualStyleBackColor = true;
      // 
      // numSpecularRate
      // 
      this.numSpecularRate.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numSpecularRate, "numSpecularRate");
      this.numSpecularRate.MaxValue = 1D;
      this.numSpecularRate.Name = "numSpecularRate";
      // Design default only; loading replaces it with SpecularRate.
      this.numSpecularRate.Value = 0.1;
      this.numSpecularRate.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Number;
      // 
      // chkChangeSpecularRate
      // 
      resources.ApplyResources(this.chkChangeSpecularRate, "chkChangeSpecularRate");
      this.chkChangeSpecularRate.Name = "chkChangeSpecularRate";
      this.chkChangeSpecularRate.UseVisualStyleBackColor = true;
      // 
      // chkDiffuseFactor
      // 
      resources.ApplyResources(this.chkDiffuseFactor, "chkDiffuseFactor");
      this.chkDiffuseFactor.Name = "chkDiffuseFactor";
      this.chkDiffuseFactor.UseVisualStyleBackColor = true;
      // 
      // numDiffuseFactor
      // 
      this.numDiffuseFactor.BackColor = System.Drawing.Color.Transparent;
      // Two decimal places, as for the rotation and shininess editors. No MaxValue is set in this
      // method for this editor.
      this.numDiffuseFactor.DecimalPlaces = 2;
      resources.ApplyResources(this.numDiffuseFactor, "numDiffuseFactor");
      this.numDiffuseFactor.Name = "numDiffuseFactor";
      // 
      // chkTwoSidedMat
      // 
      resources.ApplyResources(this.chkTwoSidedMat, "chkTwoSidedMat");
      this.chkTwoSidedMat.Name = "chkTwoSidedMat";
      this.chkTwoSidedMat.UseVisualStyleBackColor = true;
      // 
      // lbllength
      // 
      resources.ApplyResources(this.lbllength, "lbllength");
      this.lbllength.Name = "lbllength";
      // 
      // numScale
      // 
      this.numScale.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numScale, "numScale");
      this.numScale.Name = "numScale";
      // Design default only; loading replaces it with ScaleFactor.
      this.numScale.Value = 100D;
      this.numScale.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Number;
      // 
      // grpPlace
      // 
      this.grpPlace.Controls.Add(this.optPlaceNone);
      this.grpPlace.Controls.Add(this.optPlaceFloor);
      this.grpPlace.Controls.Add(this.optPlaceFree);
      this.grpPlace.Controls.Add(this.optPlaceCeiling);
      this.grpPlace.Controls.Add(this.numHeight);
      resources.ApplyResources(this.grpPlace, "grpPlace");
      this.grpPlace.Name = "grpPlace";
      this.grpPlace.TabStop = false;
      // 
      // optPlaceNone
      // 
      resources.ApplyResources(this.optPlaceNone, "optPlaceNone");
      this.optPlaceNone.Name = "optPlaceNone";
      // 
      // optPlaceFloor
      // 
      resources.ApplyResources(this.optPlaceFloor, "optPlaceFloor");
      this.optPlaceFloor.Name = "optPlaceFloor";
      // 
      // optPlaceFree
      // 
      resources.ApplyResources(this.optPlaceFree, "optPlaceFree");
      this.optPlaceFree.Name = "optPlaceFree";
      // 
      // optPlaceCeiling
      // 
      resources.ApplyResources(this.optPlaceCeiling, "optPlaceCeiling");
      this.optPlaceCeiling.Name = "optPlaceCeiling";
      // 
      // numHeight
      // 
      this.numHeight.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numHeight, "numHeight");
      // Height uses the Length value type with an upper bound of 200. Its 0.5 default is replaced
      // on load by BatchSettings.Height.
      this.numHeight.MaxValue = 200D;
      this.numHeight.Name = "numHeight";
      this.numHeight.Value = 0.5;
      this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      // 
      // ObjectConvertPage
      // 
      this.Controls.Add(this.grpInternet);
      this.Controls.Add(this.grpScale);
      this.Controls.Add(this.grpPlace);
      this.Name = "ObjectConvertPage";
      // Applies the same "$this" size and title that the pre-initialising constructor read,
      // together with any other page-level properties stored under that key.
      resources.ApplyResources(this, "$this");
      // Layout resumes and each EndInit matches the BeginInit calls at the start of this method.
      // The page's own EndInit and ResumeLayout come last, after all child controls are complete.
      this.grpInternet.ResumeLayout(false);
      this.grpInternet.PerformLayout();
      this.grpScale.ResumeLayout(false);
      this.grpScale.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numRotateObject)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numShininess)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numDiffuseRateIfZero)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numSpecularRate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numDiffuseFactor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numScale)).EndInit();
      this.grpPlace.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
