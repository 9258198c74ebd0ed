/*
 * Edits a beam element's length, cross-section width and height, name, comment, manual flags and
 * cross-section reference position. UpdateDialogData copies values between the Data properties and
 * the controls in either direction. In the form-to-data direction it pushes the new size to the
 * active 3D beam tool, or, with no tool, previews it on the parent node element. OnInitDialogPage
 * snapshots the node element's properties and computes nine cross-section center offsets, which
 * the position radio buttons use to move the beam geometry. OnFinishingDialogPage restores the
 * snapshot after a width or height preview and, on OK, writes the manual flags.
 */
namespace FenviVan.MelvaTix.Elements.Common
{
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
public partial class BeamMainPage : CyUserDialogPage
{
/// <summary>
/// Parent node element of the Data properties, set in OnInitDialogPage; UpdateTool previews size
/// changes on it when no tool is active.
/// </summary>
private Beams.AECNcNodeElement nodeElement;
/// <summary>
/// Clone taken in OnInitDialogPage, used to undo previews when the page finishes; while it is null
/// the position group stays disabled and no restore happens.
/// </summary>
private Beams.AECNcNodeElementProperties originalProperties;
/// <summary>
/// Cross-section reference page of the Bough; its matrix is combined with a center offset whenever
/// a position button moves the geometry.
/// </summary>
private NcPage crossSectionPage;
private Label lblWidth;
private Brivelin.CyGUI.Controls.NumericEditor numWidth;
private Label lblHeight;
private Brivelin.CyGUI.Controls.NumericEditor numHeight;
private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxForm;
private Label lblComponentTitle;
private ComboBox cboComponentTitle;
private GroupBox groupBoxManual;
private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkManuel;
private Label lblComment;
private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCommentInList;
private ComboBox cboComment;
private RadioButton rdoMB;
private RadioButton rdoMM;
private RadioButton rdoLB;
private RadioButton rdoLM;
private RadioButton rdoRT;
private RadioButton rdoMT;
private RadioButton rdoLT;
private RadioButton rdoRB;
private RadioButton rdoRM;
private PictureBox pictureBox1;
private PictureBox pictureBox3;
private PictureBox pictureBox2;
private PictureBox pictureBox4;
private PictureBox pictureBox5;
private PictureBox pictureBox6;
private Infragistics.Win.Misc.UltraGroupBox groupBox;
private Brivelin.CyGUI.Controls.NumericEditor numLenX;
private Label labelLenX;
private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCNC_Auto;
private System.ComponentModel.Container components;
public BeamMainPage()
: this ((bool)(false))
{
}
/// <summary>
/// Currently applied position, 0 to 8 in the numbering of GetCheckedPosition, or -1 when none is
/// known.
/// </summary>
private int crossSectionPosition = - 1;
/// <summary>
/// One offset per position index 0 to 8, filled once in OnInitDialogPage.
/// </summary>
private Vector3[] crossSectionCenterMovements = new Vector3[9];
/// <summary>
/// With preInitialize, only the size and text are read from resources. InitializeComponent then runs in
/// PostInitialize.
/// </summary>
public BeamMainPage(bool preInitialize)
{
if (preInitialize)
{
this.preInitialized = true;
// The manager is keyed by the runtime type, so a derived page reads size and text from its own
// resources.
System.Resources.ResourceManager resources = new System.Resources.ResourceManager(this.GetType());
this.preInitSize = (System.Drawing.Size)(resources.GetObject("$this.Size"));
this.preInitText = resources.GetString("$this.Text");
}
else
{
this.InitializeComponent();
}
}
protected override void Dispose(bool disposing)
{
if (disposing)
{
if (this.components != null)
this.components.Dispose();
}
base.Dispose(disposing);
}
/// <summary>
/// Yields null unless Data is BaseNcBeamProperties whose parent is a BaseNcBeam holding a
/// ToolBeamBase; callers treat null as "no tool active".
/// </summary>
private BeamTools.ToolBeamBase CurrentTool
{
get
{
Beams.BaseNcBeamProperties bNBProp = this.Data as Beams.BaseNcBeamProperties;
if (bNBProp == null)
{
return null;
}
BaseNcBeam parent = bNBProp.Parent as BaseNcBeam;
if (parent == null)
{
return null;
}
return parent.multiTool3D as BeamTools.ToolBeamBase;
}
}
/// <summary>
/// With a tool, copies width and height onto it and, when length is editable, moves the target
/// point along the P1 direction to distance Length: P1 at the origin, target (3,4,0) and Length 10
/// give direction (0.6,0.8,0) and target (6,8,0). Without a tool, copies the properties onto the
/// node element and rebuilds its view.
/// </summary>
private void UpdateTool(Keys keyCode)
{
Beams.BaseNcBeamProperties bNCP = this.Data as Beams.BaseNcBeamProperties;
if (bNCP == null)
{
return;
}
BeamTools.ToolBeamBase currentTool = this.CurrentTool;
if (currentTool != null)
{
// Aufbau des Werkzeugs auffrischen
currentTool.CrossSectionWidth = bNCP.Width;
currentTool.CrossSectionHeight = bNCP.Height;
if (bNCP.lenXEditable)
{
// In dem Fall darf kein neuer Punkt z.B. im 3D aufgefangen werden!!!
Vector3 firstTarget = currentTool.TargetPoint - currentTool.P1;
// A target lying on P1 has no direction, so normalizing is skipped and the target is left as is.
if (firstTarget.Length > 0.00001)
{
firstTarget.Normalize();
Vector3 target = currentTool.P1 + (firstTarget * bNCP.Length);
currentTool.TargetPoint.CopyValuesFrom(target);
}
}
// F5 redraws the cursor unconditionally; any other key redraws only when ChangeCursorStyle reports
// a change.
if (keyCode == Keys.F5 /* Refresh erzwingen */)
{
currentTool.ShowCursorInAllViews();
}
else if (currentTool.ChangeCursorStyle(keyCode))
{
currentTool.ShowCursorInAllViews();
}
}
else
{
// Für den Fall, dass ein Bauteil in der Elementliste
// doppelt angeklickt wird.
if (this.nodeElement == null)
{
return;
}
// Bauteilaufbau aktivieren.
this.nodeElement.NcBeamProperties.CopyValuesFrom(bNCP);
this.nodeElement.CreateAECNcNodeElementViewObject();
}
}
protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
{
// Returns NotChanged while a data-to-form copy is running, so nested calls caused by setting
// control values, such as the CheckedChanged handler raising OnDialogPageChanged, do nothing.
if (this.updatingDialogData) return UpdateDialogDataResult.NotChanged;
// Balken-Parameter auf Formular- oder Datenseite kopieren
Beams.AECNcNodeElementProperties bNCP = this.Data as Beams.AECNcNodeElementProperties;
if (bNCP == null)
{
// Data of any other type leaves both the form and the data untouched.
return UpdateDialogDataResult.Unsuccessful;
}
UpdateDialogDataResult result;
// Kopieranweisungen ---------------------------------------------
if (!updateDialogData)
{
this.updatingDialogData = true;
this.numLenX.Editable = bNCP.lenXEditable;
this.chkManuel.Checked = bNCP.IsManuel(ComponentManuelFlags.geometrical);
bool removedCNCbool = bNCP.IsManuel(ComponentManuelFlags.removed_CNC);
this.chkCNC_Auto.Checked = !removedCNCbool;
this.numLenX.Value = bNCP.Length;
// Valley boards show Height in the width field and Width in the height field; the form-to-data
// branch swaps them back.
if (bNCP is Beams.BeamValleyBoardProperties)
{
this.numWidth.Value = bNCP.Height;
this.numHeight.Value = bNCP.Width;
}
else
{
this.numWidth.Value = bNCP.Width;
this.numHeight.Value = bNCP.Height;
}
this.cboComponentTitle.Text = bNCP.Name;
string comment = this.cboComment.Text;
bool isCommentInList = this.chkCommentInList.Checked;
// The current control values go in by ref as defaults, and whatever GetComment leaves in them is
// written back to the controls.
bNCP.GetComment(ref comment, ref isCommentInList);
this.cboComment.Text = comment;
this.chkCommentInList.Checked = isCommentInList;
// Querschnittelement
bool existsBeamPositionPage = false;
// The position group is enabled only when no sibling page is an ElementPositionPage, a snapshot
// exists and GetCrosssectionInfo succeeds.
foreach (CyPageNode pageNode in this.PageNode.Parent.PageNodes)
{
ElementPositionPage elementPositionPage = pageNode.DialogPage as ElementPositionPage;
if (elementPositionPage != null)
{
existsBeamPositionPage = true;
break;
}
}
if (!existsBeamPositionPage && this.originalProperties != null)
{
int posMarker;
Matrix34 crosssectionCenterTransformation;
if (bNCP.GetCrosssectionInfo(out posMarker, out crosssectionCenterTransformation))
{
this.groupBox.Enabled = true;
// Recording the position before checking the button makes the CheckedChanged handler find the
// value unchanged, so it does not move the geometry.
this.crossSectionPosition = posMarker;
this.SetCheckedPosition(posMarker);
}
else
{
this.groupBox.Enabled = false;
}
}
else
{
this.groupBox.Enabled = false;
}
result = UpdateDialogDataResult.Successful;
}
else // if (!updateDialogData)
{
// Länge, Breite und Höhe aus der Form holen
if (!Util.NearEqual(bNCP.Length, this.numLenX.Value, 0.0001))
{
bNCP.Length = this.numLenX.Value;
}
bNCP.Width = this.numWidth.Value;
bNCP.Height = this.numHeight.Value;
//Valley-Boards restaurieren
if (bNCP is Beams.BeamValleyBoardProperties)
{
bNCP.Height = this.numWidth.Value;
bNCP.Width = this.numHeight.Value;
}
// Bauteilbezeichnung
bNCP.Name = this.cboComponentTitle.Text;
bNCP.SetComment(this.cboComment.Text, this.chkCommentInList.Checked);
result = UpdateDialogDataResult.DataToForm;
//Einstellung auf Bauteile übertragen
this.UpdateTool(Keys.F5 /* Refresh erzwingen */);
}
// ---------------------------------------------------------------
Beams.AECNcNodeElement parentNcNdElem = bNCP.Parent as Beams.AECNcNodeElement;
// If the parent is not an AECNcNodeElement, the manual group keeps its previous enabled state.
if (parentNcNdElem != null)
{
this.groupBoxManual.Enabled = parentNcNdElem.IsManualPossible;
}
this.UpdateManualText();
// The flag is cleared after both branches, ending the reentrancy guard.
this.updatingDialogData = false;
return result;
}
protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
{
// Cleared first, so a page without a node element keeps the position group disabled and skips the
// restore on finish.
this.originalProperties = null;
System.Diagnostics.Trace.WriteLine("BeamMainPage::OnInitDialogPage");
Beams.AECNcNodeElementProperties bNCP = this.Data as Beams.AECNcNodeElementProperties;
if (bNCP != null)
{
this.nodeElement = bNCP.Parent as Beams.AECNcNodeElement;
if (this.nodeElement != null && this.nodeElement.NcBeamProperties != null)
{
this.originalProperties = this.nodeElement.NcBeamProperties.Clone() as Beams.AECNcNodeElementProperties;
this.crossSectionPage = new NcPage(bNCP.Bough, eRefPageTyp.CrossSectionRef, true);
// Querschnittsmitte berechnen
this.crossSectionCenterMovements[0] = bNCP.GetCrosssectionCenterMovement(0);
this.crossSectionCenterMovements[1] = bNCP.GetCrosssectionCenterMovement(1);
this.crossSectionCenterMovements[2] = bNCP.GetCrosssectionCenterMovement(2);
this.crossSectionCenterMovements[3] = bNCP.GetCrosssectionCenterMovement(3);
this.crossSectionCenterMovements[4] = bNCP.GetCrosssectionCenterMovement(4);
this.crossSectionCenterMovements[5] = bNCP.GetCrosssectionCenterMovement(5);
this.crossSectionCenterMovements[6] = bNCP.GetCrosssectionCenterMovement(6);
this.crossSectionCenterMovements[7] = bNCP.GetCrosssectionCenterMovement(7);
this.crossSectionCenterMovements[8] = bNCP.GetCrosssectionCenterMovement(8);
}
}
base.OnInitDialogPage(sender, e);
}
/// <summary>
/// Acts only for the button becoming checked. The Bough is moved only when the group is enabled and
/// the choice differs from crossSectionPosition; the page-changed notice is raised either way.
/// </summary>
private void rdoPosition_CheckedChanged(object sender, EventArgs e)
{
RadioButton current = sender as RadioButton;
if (current == null)
{
return;
}
if (current.Checked)
{
Beams.AECNcNodeElementProperties bNCP = this.Data as Beams.AECNcNodeElementProperties;
int checkedValue = this.GetCheckedPosition();
if (bNCP != null && this.groupBox.Enabled && checkedValue != this.crossSectionPosition)
{
// Since the sender is checked, GetCheckedPosition returns 0 to 8 here. Only the y and z parts of
// the offset are used, composed with the cross-section page matrix.
Vector3 offset = this.crossSectionCenterMovements[checkedValue];
Matrix34 transformation = (Matrix34.Translation(0, offset.y, offset.z) * crossSectionPage.matrix);
bNCP.Bough.TransformCoordinates(true, transformation);
Beams.AECNcNodeElement.MoveAxis(bNCP.Bough, checkedValue);
this.crossSectionPosition = checkedValue;
}
this.OnDialogPageChanged(sender, e);
}
}
/// <summary>
/// Position numbering: MM 0, RT 1, LT 2, LB 3, RB 4, MT 5, LM 6, MB 7, RM 8; it must match
/// SetCheckedPosition and the center offset indices. Returns -1 when no button is checked.
/// </summary>
private int GetCheckedPosition()
{
// Zahl für neues Control-Feld!!!
int checkedValue = -1;
if (this.rdoMM.Checked)
{
checkedValue = 0;
}
else if (this.rdoRT.Checked)
{
checkedValue = 1;
}
else if (this.rdoLT.Checked)
{
checkedValue = 2;
}
else if (this.rdoLB.Checked)
{
checkedValue = 3;
}
else if (this.rdoRB.Checked)
{
checkedValue = 4;
}
else if (this.rdoMT.Checked)
{
checkedValue = 5;
}
else if (this.rdoLM.Checked)
{
checkedValue = 6;
}
else if (this.rdoMB.Checked)
{
checkedValue = 7;
}
else if (this.rdoRM.Checked)
{
checkedValue = 8;
}
return checkedValue;
}
/// <summary>
/// Inverse of GetCheckedPosition; -1 disables the group and unchecks all nine buttons, and any
/// other unknown value changes nothing.
/// </summary>
private void SetCheckedPosition(int position)
{
switch (position)
{
case 0:
this.rdoMM.Checked = true;
break;
case 1:
this.rdoRT.Checked = true;
break;
case 2:
this.rdoLT.Checked = true;
break;
case 3:
this.rdoLB.Checked = true;
break;
case 4:
this.rdoRB.Checked = true;
break;
case 5:
this.rdoMT.Checked = true;
break;
case 6:
this.rdoLM.Checked = true;
break;
case 7:
this.rdoMB.Checked = true;
break;
case 8:
this.rdoRM.Checked = true;
break;
case -1:
this.groupBox.Enabled = false;
this.rdoLT.Checked = false;
this.rdoLM.Checked = false;
this.rdoLB.Checked = false;
this.rdoMT.Checked = false;
this.rdoMM.Checked = false;
this.rdoMB.Checked = false;
this.rdoRT.Checked = false;
this.rdoRM.Checked = false;
this.rdoRB.Checked = false;
break;
default:
break;
}
}
/// <summary>
/// Required method for Designer support - do not modify
/// the contents of this method with the code editor.
/// </summary>
private void InitializeComponent()
{
System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeamMainPage));
this.lblWidth = new System.Windows.Forms.Label();
this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
this.lblHeight = new System.Windows.Forms.Label();
this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
this.ultraGroupBoxForm = new Infragistics.Win.Misc.UltraGroupBox();
this.groupBox = new Infragistics.Win.Misc.UltraGroupBox();
this.rdoRB = new System.Windows.Forms.RadioButton();
this.rdoRM = new System.Windows.Forms.RadioButton();
this.rdoMB = new System.Windows.Forms.RadioButton();
this.rdoMM = new System.Windows.Forms.RadioButton();
this.rdoLB = new System.Windows.Forms.RadioButton();
this.rdoLM = new System.Windows.Forms.RadioButton();
this.rdoRT = new System.Windows.Forms.RadioButton();
this.rdoLT = new System.Windows.Forms.RadioButton();
this.rdoMT = new System.Windows.Forms.RadioButton();
this.pictureBox6 = new System.Windows.Forms.PictureBox();
this.pictureBox5 = new System.Windows.Forms.PictureBox();
this.pictureBox4 = new System.Windows.Forms.PictureBox();
this.pictureBox2 = new System.Windows.Forms.PictureBox();
this.pictureBox3 = new System.Windows.Forms.PictureBox();
this.pictureBox1 = new System.Windows.Forms.PictureBox();
this.lblComponentTitle = new System.Windows.Forms.Label();
this.cboComponentTitle = new System.Windows.Forms.ComboBox();
this.groupBoxManual = new System.Windows.Forms.GroupBox();
this.chkManuel = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
this.lblComment = new System.Windows.Forms.Label();
this.chkCommentInList = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
this.cboComment = new System.Windows.Forms.ComboBox();
this.numLenX = new Brivelin.CyGUI.Controls.NumericEditor();
this.labelLenX = new System.Windows.Forms.Label();
this.chkCNC_Auto = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxForm)).BeginInit();
this.ultraGroupBoxForm.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
this.groupBox.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
this.groupBoxManual.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.numLenX)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
this.SuspendLayout();
//
// lblWidth
//
resources.ApplyResources(this.lblWidth, "lblWidth");
this.lblWidth.Name = "lblWidth";
//
// numWidth
//
this.numWidth.BackColor = System.Drawing.Color.Transparent;
this.numWidth.DecimalPlaces = -4;
resources.ApplyResources(this.numWidth, "numWidth");
this.numWidth.MaxValue = 1000;
this.numWidth.MinValue = -1000;
this.numWidth.Name = "numWidth";
this.numWidth.Value = 1;
this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Decimal;
//
// lblHeight
//
resources.ApplyResources(this.lblHeight, "lblHeight");
this.lblHeight.Name = "lblHeight";
//
// numHeight
//
this.numHeight.BackColor = System.Drawing.Color.Transparent;
this.numHeight.DecimalPlaces = -4;
resources.ApplyResources(this.numHeight, "numHeight");
this.numHeight.MaxValue = 1000;
this.numHeight.MinValue = -1000;
this.numHeight.Name = "numHeight";
this.numHeight.Value = 1;
this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Decimal;
//
// ultraGroupBoxForm
//
this.ultraGroupBoxForm.Controls.Add(this.lblHeight);
this.ultraGroupBoxForm.Controls.Add(this.numHeight);
this.ultraGroupBoxForm.Controls.Add(this.numWidth);
this.ultraGroupBoxForm.Controls.Add(this.lblWidth);
this.ultraGroupBoxForm.Controls.Add(this.groupBox);
resources.ApplyResources(this.ultraGroupBoxForm, "ultraGroupBoxForm");
this.ultraGroupBoxForm.Name = "ultraGroupBoxForm";
//
// groupBox
//
this.groupBox.Controls.Add(this.rdoRB);
this.groupBox.Controls.Add(this.rdoRM);
this.groupBox.Controls.Add(this.rdoMB);
this.groupBox.Controls.Add(this.rdoMM);
this.groupBox.Controls.Add(this.rdoLB);
this.groupBox.Controls.Add(this.rdoLM);
this.groupBox.Controls.Add(this.rdoRT);
this.groupBox.Controls.Add(this.rdoLT);
this.groupBox.Controls.Add(this.rdoMT);
this.groupBox.Controls.Add(this.pictureBox6);
this.groupBox.Controls.Add(this.pictureBox5);
this.groupBox.Controls.Add(this.pictureBox4);
this.groupBox.Controls.Add(this.pictureBox2);
this.groupBox.Controls.Add(this.pictureBox3);
this.groupBox.Controls.Add(this.pictureBox1);
resources.ApplyResources(this.groupBox, "groupBox");
this.groupBox.Name = "groupBox";
//
// rdoRB
//
resources.ApplyResources(this.rdoRB, "rdoRB");
this.rdoRB.Name = "rdoRB";
this.rdoRB.TabStop = true;
this.rdoRB.UseVisualStyleBackColor = true;
this.rdoRB.CheckedChanged += new System.EventHandler(this.rdoPosition_CheckedChanged);
//
// rdoRM
//
resources.ApplyResources(this.rdoRM, "rdoRM");
this.rdoRM.Name = "rdoRM";
this.rdoRM.TabStop = true;
this.rdoRM.UseVisualStyleBackColor = true;
this.rdoRM.CheckedChanged += new System.EventHandler(this.rdoPosition_CheckedChanged);
//
// rdoMB
//
resources.ApplyResources(this.rdoMB, "rdoMB");
this.rdoMB.Name = "rdoMB";
this.rdoMB.TabStop = true;
this.rdoMB.UseVisualStyleBackColor = true;
this.rdoMB.CheckedChanged += new System.EventHandler(this.rdoPosition_CheckedChanged);
//
// rdoMM
//
resources.ApplyResources(this.rdoMM, "rdoMM");
this.rdoMM.Name = "rdoMM";
this.rdoMM.TabStop = true;
this.rdoMM.UseVisualStyleBackColor = true;
this.rdoMM.CheckedChanged += new System.EventHandler(this.rdoPosition_CheckedChanged);
//
// rdoLB
//
resources.ApplyResources(this.rdoLB, "rdoLB");
this.rdoLB.Name = "rdoLB";
this.rdoLB.TabStop = true;
this.rdoLB.UseVisualStyleBackColor = true;
this.rdoLB.CheckedChanged += new System.EventHandler(this.rdoPosition_CheckedChanged);
//
// rdoLM
//
resources.ApplyResources(this.rdoLM, "rdoLM");
this.rdoLM.Name = "rdoLM";
this.rdoLM.TabStop = true;
this.rdoLM.UseVisualStyleBackColor = true;
this.rdoLM.CheckedChanged += new System.EventHandler(this.rdoPosition_CheckedChanged);
//
// rdoRT
//
resources.ApplyResources(this.rdoRT, "rdoRT");
this.rdoRT.Name = "rdoRT";
this.rdoRT.TabStop = true;
this.rdoRT.UseVisualStyleBackColor = true;
this.rdoRT.CheckedChanged += new System.EventHandler(this.rdoPosition_CheckedChanged);
//
// rdoLT
//
resources.ApplyResources(this.rdoLT, "rdoLT");
this.rdoLT.Name = "rdoLT";
this.rdoLT.TabStop = true;
this.rdoLT.UseVisualStyleBackColor = true;
this.rdoLT.CheckedChanged += new System.EventHandler(this.rdoPosition_CheckedChanged);
//
// rdoMT
//
resources.ApplyResources(this.rdoMT, "rdoMT");
this.rdoMT.Name = "rdoMT";
this.rdoMT.TabStop = true;
this.rdoMT.UseVisualStyleBackColor = true;
this.rdoMT.CheckedChanged += new System.EventHandler(this.rdoPosition_CheckedChanged);
//
// pictureBox6
//
this.pictureBox6.BackColor = System.Drawing.Color.Black;
resources.ApplyResources(this.pictureBox6, "pictureBox6");
this.pictureBox6.Name = "pictureBox6";
this.pictureBox6.TabStop = false;
//
// pictureBox5
//
this.pictureBox5.BackColor = System.Drawing.Color.Black;
resources.ApplyResources(this.pictureBox5, "pictureBox5");
this.pictureBox5.Name = "pictureBox5";
this.pictureBox5.TabStop = false;
//
// pictureBox4
//
this.pictureBox4.BackColor = System.Drawing.Color.Black;
resources.ApplyResources(this.pictureBox4, "pictureBox4");
this.pictureBox4.Name = "pictureBox4";
this.pictureBox4.TabStop = false;
//
// pictureBox2
//
this.pictureBox2.BackColor = System.Drawing.Color.Black;
resources.ApplyResources(this.pictureBox2, "pictureBox2");
this.pictureBox2.Name = "pictureBox2";
this.pictureBox2.TabStop = false;
//
// pictureBox3
//
this.pictureBox3.BackColor = System.Drawing.Color.Black;
resources.ApplyResources(this.pictureBox3, "pictureBox3");
this.pictureBox3.Name = "pictureBox3";
this.pictureBox3.TabStop = false;
//
// pictureBox1
//
this.pictureBox1.BackColor = System.Drawing.Color.Black;
resources.ApplyResources(this.pictureBox1, "pictureBox1");
this.pictureBox1.Name = "pictureBox1";
this.pictureBox1.TabStop = false;
//
// lblComponentTitle
//
resources.ApplyResources(this.lblComponentTitle, "lblComponentTitle");
this.lblComponentTitle.Name = "lblComponentTitle";
//
// cboComponentTitle
//
this.cboComponentTitle.FormattingEnabled = true;
resources.ApplyResources(this.cboComponentTitle, "cboComponentTitle");
this.cboComponentTitle.Name = "cboComponentTitle";
//
// groupBoxManual
//
this.groupBoxManual.Controls.Add(this.chkCNC_Auto);
this.groupBoxManual.Controls.Add(this.chkManuel);
resources.ApplyResources(this.groupBoxManual, "groupBoxManual");
this.groupBoxManual.Name = "groupBoxManual";
this.groupBoxManual.TabStop = false;
//
// chkManuel
//
resources.ApplyResources(this.chkManuel, "chkManuel");
this.chkManuel.Name = "chkManuel";
//
// lblComment
//
resources.ApplyResources(this.lblComment, "lblComment");
this.lblComment.Name = "lblComment";
//
// chkCommentInList
//
resources.ApplyResources(this.chkCommentInList, "chkCommentInList");
this.chkCommentInList.Name = "chkCommentInList";
//
// cboComment
//
this.cboComment.FormattingEnabled = true;
resources.ApplyResources(this.cboComment, "cboComment");
this.cboComment.Name = "cboComment";
//
// numLenX
//
this.numLenX.BackColor = System.Drawing.Color.Transparent;
this.numLenX.DecimalPlaces = -4;
resources.ApplyResources(this.numLenX, "numLenX");
this.numLenX.MaxValue = 1000;
this.numLenX.MinValue = -1000;
this.numLenX.Name = "numLenX";
this.numLenX.Value = 1;
this.numLenX.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Decimal;
//
// labelLenX
//
resources.ApplyResources(this.labelLenX, "labelLenX");
this.labelLenX.Name = "labelLenX";
//
// chkCNC_Auto
//
resources.ApplyResources(this.chkCNC_Auto, "chkCNC_Auto");
this.chkCNC_Auto.Name = "chkCNC_Auto";
//
// BeamMainPage
//
this.Controls.Add(this.labelLenX);
this.Controls.Add(this.cboComment);
this.Controls.Add(this.numLenX);
this.Controls.Add(this.chkCommentInList);
this.Controls.Add(this.lblComment);
this.Controls.Add(this.groupBoxManual);
this.Controls.Add(this.cboComponentTitle);
this.Controls.Add(this.lblComponentTitle);
this.Controls.Add(this.ultraGroupBoxForm);
resources.ApplyResources(this, "$this");
this.Name = "BeamMainPage";
this.Load += new System.EventHandler(this.BeamMainPage_Load);
((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxForm)).EndInit();
this.ultraGroupBoxForm.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
this.groupBox.ResumeLayout(false);
this.groupBox.PerformLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
this.groupBoxManual.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.numLenX)).EndInit();
((System.ComponentModel.ISupportInitialize)(this)).EndInit();
this.ResumeLayout(false);
}
public override void PostInitialize()
{
// Builds the controls that the preInitialize constructor left uncreated.
base.PostInitialize();
this.InitializeComponent();
}
private void BeamMainPage_Load(object sender, EventArgs e)
{
// Lists are cleared first so a repeated Load does not duplicate entries; the entries are localized
// strings.
cboComponentTitle.Items.Clear();
cboComponentTitle.Items.Add(ResourceHelper.GetString("strBeam"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboBlockbatten"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboRoofbatten"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboRidgefishplate"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboPackingPiece"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboAngleRidge"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboCollarBeam"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboCollarSlab"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboCollarRafter"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboBracket"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboAngleBrace"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboPurlin"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboMount"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboGirt"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboGroundPlate"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboRafter"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboSheetSteel"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboLeg"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboEavesBoard"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboTrimmerJoist"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboTieBack"));
cboComponentTitle.Items.Add(ResourceHelper.GetString("strCboTiePiece"));
cboComment.Items.Clear();
cboComment.Items.Add(ResourceHelper.GetString("strCmtNo"));
cboComment.Items.Add(ResourceHelper.GetString("strCmtSidesPlaned"));
cboComment.Items.Add(ResourceHelper.GetString("strCmtHeadPlaned"));
cboComment.Items.Add(ResourceHelper.GetString("strCmtHeadContoured"));
}
/// <summary>
/// Runs at the end of every UpdateDialogData, so the caption follows the geometrical manual flag
/// just loaded into the checkbox.
/// </summary>
private void UpdateManualText()
{
if (chkManuel.Checked)
{
chkManuel.Text = ResourceHelper.GetString("strGeometricalManuel1");
}
else
{
chkManuel.Text = ResourceHelper.GetString("strGeometricalManuel2");
}
}
protected override void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
{
// Runs only with no active tool, the case in which UpdateTool previews on the node element. A
// changed length alone does not trigger the restore.
if (this.nodeElement != null && this.originalProperties != null && this.CurrentTool == null)
{
Beams.AECNcNodeElementProperties nodeProps = this.nodeElement.NcBeamProperties;
if (!Util.NearEqual(nodeProps.Width, this.originalProperties.Width)
|| !Util.NearEqual(nodeProps.Height, this.originalProperties.Height))
{
this.nodeElement.NcBeamProperties.CopyValuesFrom(this.originalProperties);
this.nodeElement.CreateAECNcNodeElementViewObject();
}
if (e.Result == DialogResult.OK)
{
Beams.AECNcNodeElementProperties bNCP = this.Data as Beams.AECNcNodeElementProperties;
if (bNCP != null)
{
// A checked CNC Auto box clears the removed_CNC flag; an unchecked one sets it.
if (chkCNC_Auto.Checked)
bNCP.RemoveManuelFlag(ComponentManuelFlags.removed_CNC);
else
bNCP.SetManuelFlag(ComponentManuelFlags.removed_CNC);
// Unchecking removes all geometrical flags, but only if the geometrical flag is currently set.
if (chkManuel.Checked)
bNCP.SetManuelFlag(ComponentManuelFlags.geometrical);
else
{
if (bNCP.IsManuel(ComponentManuelFlags.geometrical))
bNCP.RemoveAllGeometricalFlags();
}
}
}
}
base.OnFinishingDialogPage(sender, e);
}
}
}
