/*
 * Edits the handrail settings for one side of a stair on a dialog page, moving values between a
 * HandrailProperties object and a set of numeric editors and image combo boxes. UpdateDialogData
 * handles both directions. On load it takes the chosen side's handrail, rebuilds the shape lists
 * with AdaptAvailableForms, selects entries with HandrailProperties2Pd and fills the editors. On
 * save, Pd2HandrailProperties reads the shape choices first, then the sizes are copied and the
 * object is assigned back to that side of the stair. Both directions end in adaptItemEnables, and
 * the combo indexes form a shared contract among these helpers. A page can be built in two steps,
 * with control creation deferred to PostInitialize, and UpdateDialogData needs those controls to
 * exist.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyGUI.Controls;
using Infragistics.Win.Misc;

namespace Brivelin.PlugIns.StairConstruction
{
	/// <summary>
	/// Dialog page for the handrail of one side of a stair.
	/// </summary>
	public partial class StairHandrailPage : Brivelin.CyGUI.Base.CyUserDialogPage
	{
		/// <summary>
		/// Container for designer components; Dispose releases it only when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Brivelin.CyGUI.Controls.NumericEditor numericEditor1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private Brivelin.CyGUI.Controls.NumericEditor numericEditor2;
		private System.Windows.Forms.Label label3;
		private Brivelin.CyGUI.Controls.NumericEditor numericEditor3;
		/// <summary>
		/// Holds the create check box, the displacement and both rail heights, which are set
		/// regardless of any form choice.
		/// </summary>
		private Infragistics.Win.Misc.UltraGroupBox gBoxGeneral;
		private System.Windows.Forms.Label lblFoodrailHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numFoodrailHeight;
		private System.Windows.Forms.Label lblHandrailHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numHandrailHeight;
		/// <summary>
		/// Its items come from AdaptAvailableForms, not from the designer, and its selected index
		/// stands for an eRailform value.
		/// </summary>
		private Brivelin.CyGUI.Controls.ImageComboBox cboHandrailform;
		private Infragistics.Win.Misc.UltraGroupBox gBoxHandrailform;
		private System.Windows.Forms.Label lblStaveDistance;
		private System.Windows.Forms.Label lblStavesThickness;
		private Brivelin.CyGUI.Controls.NumericEditor numStavesThickness;
		private System.Windows.Forms.Label lblStavesWidth;
		private Brivelin.CyGUI.Controls.NumericEditor numStavesWidth;
		/// <summary>
		/// Index 0, 1 and 2 stand for Round, Square and Freeform, in the order AdaptAvailableForms
		/// adds them.
		/// </summary>
		private Brivelin.CyGUI.Controls.ImageComboBox cboNewel;
		private Infragistics.Win.Misc.UltraGroupBox gBoxNewel;
		private System.Windows.Forms.Label lblNewelThickness;
		private Brivelin.CyGUI.Controls.NumericEditor numNewelThickness;
		private System.Windows.Forms.Label lblNewelWidth;
		private Brivelin.CyGUI.Controls.NumericEditor numNewelWidth;
		private Brivelin.CyGUI.Controls.ImageComboBox cboFoodrailform;
		private Infragistics.Win.Misc.UltraGroupBox gBoxFoodrailform;
		private System.Windows.Forms.Label lblFoodrailThickness;
		private Brivelin.CyGUI.Controls.NumericEditor numFoodrailThickness;
		private System.Windows.Forms.Label lblFoodrailWidth;
		private Brivelin.CyGUI.Controls.NumericEditor numFoodrailWidth;
		private Infragistics.Win.Misc.UltraGroupBox gBoxStaves;
		private Brivelin.CyGUI.Controls.NumericEditor numStavesDistance;
		private Brivelin.CyGUI.Controls.NumericEditor numStavesDisplacement;
		/// <summary>
		/// A check editor despite its prefix; its Checked state is the stair's CreateHandrail flag.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor rdoHandrail;
		private System.Windows.Forms.Label lblStavesDisplacement;
		private System.Windows.Forms.Label lblDisplacement;
		private Brivelin.CyGUI.Controls.NumericEditor numDisplacement;
		private System.Windows.Forms.Label lblFoodRail;
		private System.Windows.Forms.Label lblHandrail;
		private System.Windows.Forms.Label lblStaves;
		private System.Windows.Forms.Label lblNewel;
		/// <summary>
		/// Holds the handrail width and thickness editors, so adaptItemEnables can toggle them as
		/// one unit.
		/// </summary>
		private System.Windows.Forms.Panel pnlHandrailform;
		private System.Windows.Forms.Label lblHandrailformThickness;
		private Brivelin.CyGUI.Controls.NumericEditor numHandrailformThickness;
		private System.Windows.Forms.Label lblHandrailformWidth;
		private Brivelin.CyGUI.Controls.NumericEditor numHandrailformWidth;
		/// <summary>
		/// Added directly to the page rather than inside gBoxNewel, unlike the other panels, which
		/// sit inside their group boxes.
		/// </summary>
		private System.Windows.Forms.Panel pnlNewel;
		private System.Windows.Forms.Panel pnlStaves;
		private System.Windows.Forms.Panel pnlFoodrailform;
		private System.Windows.Forms.Label label4;
		private Brivelin.CyGUI.Controls.ImageComboBox cboStaves;
		/// <summary>
		/// Builds the page with its controls created at once.
		/// </summary>
		public StairHandrailPage(bool railSideLeft):this(railSideLeft,false)
		{
		}
		/// <summary>
		/// Chooses whether this page edits HandrailLeft or HandrailRight of the stair.
		/// </summary>
		bool railSideLeft=true;
		/// <summary>
		/// Replaced by the stair's own handrail object on the first load, so this initial instance
		/// is written back only if the page saves before it has ever loaded.
		/// </summary>
		HandrailProperties cpHandrail=new HandrailProperties();
		/// <summary>
		/// With preInitialize the controls are not created yet. Only the size from the resources
		/// and the side-specific title are stored, and PostInitialize builds the controls later.
		/// </summary>
		public StairHandrailPage(bool railSideLeft,bool preInitialize):base()
		{
			// Stored before the branch because the deferred path picks its title from it.
			this.railSideLeft=railSideLeft;
			if(preInitialize)
			{
				this.preInitialized=true;
				// Reads the same "$this" resource entries that ApplyResources applies to the page
				// later in InitializeComponent, so the deferred size matches the built page.
				ResourceManager resources=new ResourceManager(typeof(StairHandrailPage));
				// GetObject returns object, and the cast unboxes it; a missing entry yields null,
				// and the unboxing cast then throws NullReferenceException.
				this.preInitSize=(System.Drawing.Size)(resources.GetObject("$this.Size"));
				// The left page uses strBanisterLeft and the right page uses strBanisterRight as
				// its title.
				if(this.railSideLeft)
					this.preInitText=ResourceHelper.GetString("strBanisterLeft");
				else
					this.preInitText=ResourceHelper.GetString("strBanisterRight");
			}
			else
				this.InitializeComponent();		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is false on the finalizer path, where managed components must not be
			// touched.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base runs on both paths so its own cleanup is never skipped.
			base.Dispose(disposing);
		}
		/// <summary>
		/// A false argument loads Data into the controls and returns UpdateDialogDataSucceeds. A
		/// true argument writes the controls into Data and returns TransferDialogDataSucceeds. None
		/// means a transfer was already running, and DialogDataIsNull means Data was not stair
		/// data.
		/// </summary>
		protected override Brivelin.CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Guard against re-entry: filling the controls below can raise change events that call
			// back into this method while a transfer is in progress.
			if(this.updatingDialogData)
				return Brivelin.CyGUI.Base.UpdateDialogDataResult.None;
			// The page serves only stair data; any other Data object ends the transfer without
			// touching the controls.
			BaseStairProperties stair=this.Data as BaseStairProperties;
			if(stair==null)
				return Brivelin.CyGUI.Base.UpdateDialogDataResult.DialogDataIsNull;
			// Set before any control is written so that those nested calls return None at the
			// guard above.
			this.updatingDialogData=true;
			// Assigned in both branches, so every path past the guard returns a definite result.
			Brivelin.CyGUI.Base.UpdateDialogDataResult returnCode;
			if(!updateDialogData)// Transfer Data Directions: Data ---> GUI
			{
				// From here on cpHandrail is whatever the side property returns, and the save
				// branch assigns that same object back to the same side.
				if(this.railSideLeft)
					cpHandrail=stair.HandrailLeft;
				else
					cpHandrail=stair.HandrailRight;
				// A wooden handrail has no foot rail, so its group and combo box are hidden rather
				// than disabled.
				this.gBoxFoodrailform.Visible=!this.cpHandrail.WoodenHandrail;
				this.cboFoodrailform.Visible=!this.cpHandrail.WoodenHandrail;
				// The combo boxes must be refilled before HandrailProperties2Pd sets
				// SelectedIndex, because the index is only valid against the list built here.
				AdaptAvailableForms();
				HandrailProperties2Pd();

				// Checked raises CheckedChanged, which is wired to OnDialogPageChanged; the flag
				// set above covers it.
				rdoHandrail.Checked=this.cpHandrail.CreateHandrail;
				numDisplacement.Value=cpHandrail.Displacement;

				numHandrailHeight.Value=cpHandrail.HandrailHeight;
				numFoodrailHeight.Value=cpHandrail.FoodrailHeight;

				numHandrailformWidth.Value=cpHandrail.HandrailWidth;
				numHandrailformThickness.Value=cpHandrail.HandrailThickness;

				numFoodrailWidth.Value=cpHandrail.FoodrailWidth;
				numFoodrailThickness.Value=cpHandrail.FoodrailThickness;

				// For a round newel the width box shows the diameter; square and freeform show the
				// width.
				if(cpHandrail.Newelform==eNewelNStaves.Round)
					numNewelWidth.Value=cpHandrail.NewelDiameter;
				else
					numNewelWidth.Value=cpHandrail.NewelWidth;
				// Thickness is shown for every form; only the width box switches meaning with the
				// form.
				numNewelThickness.Value=cpHandrail.NewelThickness;
				
				if(cpHandrail.Stavesform==eNewelNStaves.Round)
					numStavesWidth.Value=cpHandrail.StavesDiameter;
				else
					numStavesWidth.Value=cpHandrail.StavesWidth;
				numStavesThickness.Value=cpHandrail.StavesThickness;

				// Displacement and distance do not depend on the baluster form and are always
				// loaded.
				numStavesDisplacement.Value=cpHandrail.StavesDisplacement;
				numStavesDistance.Value=cpHandrail.StavesDistance;
				returnCode=Brivelin.CyGUI.Base.UpdateDialogDataResult.UpdateDialogDataSucceeds;
			}
			else// Transfer Data Directions: GUI ---> Data
			{
				// Forms are read from the combo boxes first so that the form enums are current
				// before the sizes are written.
				Pd2HandrailProperties();
				// The check state is read even when the page was never loaded, in which case it is
				// the designer's default.
				cpHandrail.CreateHandrail=rdoHandrail.Checked;
				cpHandrail.Displacement=numDisplacement.Value;

				// Handrail sizes are read even when a Freeform choice has disabled their panel, so
				// they carry back the values last loaded.
				cpHandrail.HandrailHeight=numHandrailHeight.Value;
				cpHandrail.HandrailWidth=numHandrailformWidth.Value;
				cpHandrail.HandrailThickness=numHandrailformThickness.Value;

				// The one width box feeds both width and diameter. Whatever form is chosen, the
				// stored pair stays equal, e.g. 0.12 typed gives NewelWidth 0.12 and NewelDiameter
				// 0.12.
				cpHandrail.NewelWidth=numNewelWidth.Value;
				cpHandrail.NewelDiameter=numNewelWidth.Value;
				cpHandrail.NewelThickness=numNewelThickness.Value;

				// Same rule as for the newel: StavesWidth and StavesDiameter always receive the
				// same value.
				cpHandrail.StavesWidth=numStavesWidth.Value;
				cpHandrail.StavesDiameter=numStavesWidth.Value;
				cpHandrail.StavesThickness=numStavesThickness.Value;

				cpHandrail.StavesDisplacement=numStavesDisplacement.Value;
				cpHandrail.StavesDistance=numStavesDistance.Value;

				// Width and thickness are read even when a wooden handrail has hidden the foot
				// rail group, so the hidden editors return the values last loaded into them.
				cpHandrail.FoodrailHeight=numFoodrailHeight.Value;
				cpHandrail.FoodrailWidth=numFoodrailWidth.Value;
				cpHandrail.FoodrailThickness=numFoodrailThickness.Value;

				// cpHandrail was taken from this same side on load, so writing it back replaces
				// only the side this page was built for.
				if(this.railSideLeft)
					stair.HandrailLeft=cpHandrail;
				else
					stair.HandrailRight=cpHandrail;
				// TransferDialogDataSucceeds marks the save direction, while
				// UpdateDialogDataSucceeds marks the load direction.
				returnCode=Brivelin.CyGUI.Base.UpdateDialogDataResult.TransferDialogDataSucceeds;
				
			}
			// Runs after both directions so the enabled panels always match the forms now
			// selected.
			adaptItemEnables();
			// Cleared last, so control events fired after this point can start a new transfer.
			this.updatingDialogData=false;
			return returnCode;
		}
		/// <summary>
		/// Rebuilds all four image combo boxes from resources on each load. Clearing first keeps
		/// repeated loads from adding the same entries twice and leaves each box with no selection
		/// until HandrailProperties2Pd runs.
		/// </summary>
		private void AdaptAvailableForms()
		{
			this.cboHandrailform.Items.Clear();
			this.cboFoodrailform.Items.Clear();
			this.cboNewel.Items.Clear();
			this.cboStaves.Items.Clear();
			ImageComboBoxItem aItem=new ImageComboBoxItem(ResourceHelper.GetString("strNoHandrail"),
				ResourceHelper.LoadBitmap("imgNoRail"),"tag");

			aItem=new ImageComboBoxItem(ResourceHelper.GetString("strNoFoodrail"),
				ResourceHelper.LoadBitmap("imgNoRail"),"tag");

			aItem=new ImageComboBoxItem(ResourceHelper.GetString("strRailType01"),
				ResourceHelper.LoadBitmap("imgRailType01"),"tag");
			// One item instance is shared by both rail combo boxes. The order of Add calls fixes
			// the index for each form: 0 is RailType01, 1 is RailType02, and for the handrail 2 is
			// RailType03.
			this.cboHandrailform.Items.Add(aItem);
			this.cboFoodrailform.Items.Add(aItem);

			aItem=new ImageComboBoxItem(ResourceHelper.GetString("strRailType02"),
				ResourceHelper.LoadBitmap("imgRailType02"),"tag");
			this.cboHandrailform.Items.Add(aItem);
			this.cboFoodrailform.Items.Add(aItem);
			// RailType03 goes only into the handrail list, so the foot rail list holds two
			// entries.
			aItem=new ImageComboBoxItem(ResourceHelper.GetString("strRailType03"),
				ResourceHelper.LoadBitmap("imgHandrailType03"),"tag");
			this.cboHandrailform.Items.Add(aItem);

			aItem=new ImageComboBoxItem(ResourceHelper.GetString("strRound"),
				ResourceHelper.LoadBitmap("imgRound"),"tag");
			// Newel and baluster lists share items in the order Round, Square, Freeform, i.e.
			// indexes 0, 1, 2.
			this.cboNewel.Items.Add(aItem);
			this.cboStaves.Items.Add(aItem);
			aItem=new ImageComboBoxItem(ResourceHelper.GetString("strSquare"),
				ResourceHelper.LoadBitmap("imgSquare"),"tag");
			this.cboNewel.Items.Add(aItem);
			this.cboStaves.Items.Add(aItem);
			aItem=new ImageComboBoxItem(ResourceHelper.GetString("strFreeform"),
				ResourceHelper.LoadBitmap("imgFreeform"),"tag");
			this.cboNewel.Items.Add(aItem);
			this.cboStaves.Items.Add(aItem);
		}
		/// <summary>
		/// Maps the stored forms to combo indexes. The indexes must match the Add order in
		/// AdaptAvailableForms. A form with no branch here leaves the freshly cleared box with no
		/// selection.
		/// </summary>
		private void HandrailProperties2Pd()
		{
			// Example: a stored RailType02 selects index 1, and Pd2HandrailProperties maps index 1
			// back to RailType02, so a load then save keeps the form unchanged.
			if(this.cpHandrail.Handrailform==eRailform.RailType01) 
				this.cboHandrailform.SelectedIndex=0;
			else if(this.cpHandrail.Handrailform==eRailform.RailType02) 
				this.cboHandrailform.SelectedIndex=1;
			else if(this.cpHandrail.Handrailform==eRailform.RailType03) 
				this.cboHandrailform.SelectedIndex=2;

			// Only RailType01 and RailType02 are mapped for the foot rail, matching its two-entry
			// list.
			if(this.cpHandrail.Foodrailform==eRailform.RailType01) 
				this.cboFoodrailform.SelectedIndex=0;
			else if(this.cpHandrail.Foodrailform==eRailform.RailType02)
				this.cboFoodrailform.SelectedIndex=1;

			// Each SelectedIndex assignment raises SelectedIndexChanged, which is handled by
			// OnDialogPageChanged while updatingDialogData is still set.
			if(this.cpHandrail.Newelform==eNewelNStaves.Round) 
				this.cboNewel.SelectedIndex=0;
			else if(this.cpHandrail.Newelform==eNewelNStaves.Square) 
				this.cboNewel.SelectedIndex=1;
			else if(this.cpHandrail.Newelform==eNewelNStaves.Freeform) 
				this.cboNewel.SelectedIndex=2;
			// Uses the same Round, Square, Freeform order as the newel, because both lists receive
			// the same items.
			if(this.cpHandrail.Stavesform==eNewelNStaves.Round) 
				this.cboStaves.SelectedIndex=0;
			else if(this.cpHandrail.Stavesform==eNewelNStaves.Square) 
				this.cboStaves.SelectedIndex=1;
			else if(this.cpHandrail.Stavesform==eNewelNStaves.Freeform) 
				this.cboStaves.SelectedIndex=2;
		}
		/// <summary>
		/// Reverse of HandrailProperties2Pd. With no selection (index -1) the stored form is kept
		/// as it was.
		/// </summary>
		private void Pd2HandrailProperties()
		{
			// Handrail and Foodrail are always set true on writing back, whatever the combo boxes
			// hold.
			this.cpHandrail.Handrail=true;
			// Example: index 2 exists only in the handrail list and maps to RailType03.
			if(this.cboHandrailform.SelectedIndex==0)
				this.cpHandrail.Handrailform=eRailform.RailType01;
			else if(this.cboHandrailform.SelectedIndex==1) 
				this.cpHandrail.Handrailform=eRailform.RailType02;
			else if(this.cboHandrailform.SelectedIndex==2) 
				this.cpHandrail.Handrailform=eRailform.RailType03;

			// A box left at -1 matches no branch, so Newelform keeps its previous value.
			if(this.cboNewel.SelectedIndex==0)
				this.cpHandrail.Newelform=eNewelNStaves.Round;
			else if(this.cboNewel.SelectedIndex==1)
				this.cpHandrail.Newelform=eNewelNStaves.Square;
			else if(this.cboNewel.SelectedIndex==2) 
				this.cpHandrail.Newelform=eNewelNStaves.Freeform;

			// Same mapping as the newel, since both combo boxes are filled with the same three
			// items.
			if(this.cboStaves.SelectedIndex==0)
				this.cpHandrail.Stavesform=eNewelNStaves.Round;
			else if(this.cboStaves.SelectedIndex==1)
				this.cpHandrail.Stavesform=eNewelNStaves.Square;
			else if(this.cboStaves.SelectedIndex==2) 
				this.cpHandrail.Stavesform=eNewelNStaves.Freeform;

			this.cpHandrail.Foodrail=true;
			// The foot rail list holds two entries, so only indexes 0 and 1 are mapped here.
			if(this.cboFoodrailform.SelectedIndex==0)
				this.cpHandrail.Foodrailform=eRailform.RailType01; 
			else if(this.cboFoodrailform.SelectedIndex==1)
				this.cpHandrail.Foodrailform=eRailform.RailType02;
		}
		/// <summary>
		/// Freeform shapes take no sizes, so their panels are disabled. Round and square both
		/// enable width and thickness.
		/// </summary>
		private void adaptItemEnables()
		{
			// With no selection in a rail box its panel keeps its previous enabled state.
			if(this.cboHandrailform.SelectedIndex==2)
				this.pnlHandrailform.Enabled=false;
			else if(this.cboHandrailform.SelectedIndex==0 
				|| this.cboHandrailform.SelectedIndex==1)
				this.pnlHandrailform.Enabled=true;

			if(this.cboFoodrailform.SelectedIndex==2)
				this.pnlFoodrailform.Enabled=false;
			else if(this.cboFoodrailform.SelectedIndex==0 
				|| this.cboFoodrailform.SelectedIndex==1)
				this.pnlFoodrailform.Enabled=true;
			
			// Re-enabled first so that a panel disabled by an earlier Freeform choice comes back
			// when another form is picked.
			this.pnlNewel.Enabled=true;
			// The label is reset to the plain width text on every pass, including for round
			// shapes, whose value is the diameter.
			this.lblNewelWidth.Text=ResourceHelper.GetString("strWidth");
			// With no selection (index -1) no branch matches, so the panel stays enabled after the
			// reset above.
			if(this.cboNewel.SelectedIndex==0) 
			{
				this.lblNewelWidth.Enabled=true;
				this.numNewelWidth.Enabled=true;
				this.lblNewelThickness.Enabled=true;
				this.numNewelThickness.Enabled=true;
			}
			else if(this.cboNewel.SelectedIndex==1)
			{
				this.lblNewelWidth.Enabled=true;
				this.numNewelWidth.Enabled=true;
				this.lblNewelThickness.Enabled=true;
				this.numNewelThickness.Enabled=true;
			}
			else if(this.cboNewel.SelectedIndex==2)
			{
				// Disabling the panel greys out its four child controls without changing their own
				// Enabled flags, so the reset to true on the next pass restores them.
				this.pnlNewel.Enabled=false;
			}
			// Reset for the same reason as the newel panel, so a baluster panel disabled by an
			// earlier Freeform choice comes back.
			this.pnlStaves.Enabled=true;
			this.lblStavesWidth.Text=ResourceHelper.GetString("strWidth");
			// As for the newel, index -1 matches no branch and leaves the panel enabled.
			if(this.cboStaves.SelectedIndex==0) 
			{
				this.lblStavesWidth.Enabled=true;
				this.numStavesWidth.Enabled=true;
				this.lblStavesThickness.Enabled=true;
				this.numStavesThickness.Enabled=true;
			}
			else if(this.cboStaves.SelectedIndex==1)
			{
				this.lblStavesWidth.Enabled=true;
				this.numStavesWidth.Enabled=true;
				this.lblStavesThickness.Enabled=true;
				this.numStavesThickness.Enabled=true;
			}
			else if(this.cboStaves.SelectedIndex==2)
			{
				// pnlStaves also holds the displacement and distance editors, so Freeform disables
				// those as well as width and thickness.
				this.pnlStaves.Enabled=false;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StairHandrailPage));
			this.label2 = new System.Windows.Forms.Label();
			this.numericEditor2 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.label3 = new System.Windows.Forms.Label();
			this.numericEditor3 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numericEditor1 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.label1 = new System.Windows.Forms.Label();
			this.gBoxGeneral = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblDisplacement = new System.Windows.Forms.Label();
			this.numDisplacement = new Brivelin.CyGUI.Controls.NumericEditor();
			this.rdoHandrail = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.lblFoodrailHeight = new System.Windows.Forms.Label();
			this.numFoodrailHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblHandrailHeight = new System.Windows.Forms.Label();
			this.numHandrailHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.cboFoodrailform = new Brivelin.CyGUI.Controls.ImageComboBox();
			this.gBoxFoodrailform = new Infragistics.Win.Misc.UltraGroupBox();
			this.pnlFoodrailform = new System.Windows.Forms.Panel();
			this.numFoodrailWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblFoodrailThickness = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblFoodrailWidth = new System.Windows.Forms.Label();
			this.numFoodrailThickness = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblFoodRail = new System.Windows.Forms.Label();
			this.cboHandrailform = new Brivelin.CyGUI.Controls.ImageComboBox();
			this.gBoxHandrailform = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblHandrail = new System.Windows.Forms.Label();
			this.pnlHandrailform = new System.Windows.Forms.Panel();
			this.lblHandrailformThickness = new System.Windows.Forms.Label();
			this.numHandrailformThickness = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblHandrailformWidth = new System.Windows.Forms.Label();
			this.numHandrailformWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.cboStaves = new Brivelin.CyGUI.Controls.ImageComboBox();
			this.gBoxStaves = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblStaves = new System.Windows.Forms.Label();
			this.pnlStaves = new System.Windows.Forms.Panel();
			this.numStavesThickness = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblStavesDisplacement = new System.Windows.Forms.Label();
			this.numStavesWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numStavesDisplacement = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblStavesWidth = new System.Windows.Forms.Label();
			this.lblStavesThickness = new System.Windows.Forms.Label();
			this.numStavesDistance = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblStaveDistance = new System.Windows.Forms.Label();
			this.cboNewel = new Brivelin.CyGUI.Controls.ImageComboBox();
			this.gBoxNewel = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblNewel = new System.Windows.Forms.Label();
			this.lblNewelThickness = new System.Windows.Forms.Label();
			this.numNewelThickness = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblNewelWidth = new System.Windows.Forms.Label();
			this.numNewelWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.pnlNewel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.numericEditor2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericEditor3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericEditor1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gBoxGeneral)).BeginInit();
			this.gBoxGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDisplacement)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numFoodrailHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHandrailHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gBoxFoodrailform)).BeginInit();
			this.gBoxFoodrailform.SuspendLayout();
			this.pnlFoodrailform.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numFoodrailWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numFoodrailThickness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gBoxHandrailform)).BeginInit();
			this.gBoxHandrailform.SuspendLayout();
			this.pnlHandrailform.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHandrailformThickness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHandrailformWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gBoxStaves)).BeginInit();
			this.gBoxStaves.SuspendLayout();
			this.pnlStaves.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numStavesThickness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numStavesWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numStavesDisplacement)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numStavesDistance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gBoxNewel)).BeginInit();
			this.gBoxNewel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numNewelThickness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numNewelWidth)).BeginInit();
			this.pnlNewel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// numericEditor2
			// 
			this.numericEditor2.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numericEditor2, "numericEditor2");
			this.numericEditor2.Name = "numericEditor2";
			this.numericEditor2.Value = 1;
			this.numericEditor2.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// numericEditor3
			// 
			this.numericEditor3.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numericEditor3, "numericEditor3");
			this.numericEditor3.Name = "numericEditor3";
			this.numericEditor3.Value = 1;
			this.numericEditor3.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// numericEditor1
			// 
			this.numericEditor1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numericEditor1, "numericEditor1");
			this.numericEditor1.Name = "numericEditor1";
			this.numericEditor1.Value = 1;
			this.numericEditor1.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// gBoxGeneral
			// 
			this.gBoxGeneral.Controls.Add(this.lblDisplacement);
			this.gBoxGeneral.Controls.Add(this.numDisplacement);
			this.gBoxGeneral.Controls.Add(this.rdoHandrail);
			this.gBoxGeneral.Controls.Add(this.lblFoodrailHeight);
			this.gBoxGeneral.Controls.Add(this.numFoodrailHeight);
			this.gBoxGeneral.Controls.Add(this.lblHandrailHeight);
			this.gBoxGeneral.Controls.Add(this.numHandrailHeight);
			resources.ApplyResources(this.gBoxGeneral, "gBoxGeneral");
			this.gBoxGeneral.Name = "gBoxGeneral";
			// 
			// lblDisplacement
			// 
			resources.ApplyResources(this.lblDisplacement, "lblDisplacement");
			this.lblDisplacement.Name = "lblDisplacement";
			// 
			// numDisplacement
			// 
			this.numDisplacement.BackColor = System.Drawing.Color.Transparent;
			this.numDisplacement.DecimalPlaces = -4;
			resources.ApplyResources(this.numDisplacement, "numDisplacement");
			this.numDisplacement.MaxValue = 99;
			this.numDisplacement.Name = "numDisplacement";
			this.numDisplacement.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			this.numDisplacement.Value = 1;
			this.numDisplacement.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// rdoHandrail
			// 
			resources.ApplyResources(this.rdoHandrail, "rdoHandrail");
			this.rdoHandrail.Name = "rdoHandrail";
			this.rdoHandrail.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// lblFoodrailHeight
			// 
			resources.ApplyResources(this.lblFoodrailHeight, "lblFoodrailHeight");
			this.lblFoodrailHeight.Name = "lblFoodrailHeight";
			// 
			// numFoodrailHeight
			// 
			this.numFoodrailHeight.BackColor = System.Drawing.Color.Transparent;
			this.numFoodrailHeight.DecimalPlaces = -4;
			resources.ApplyResources(this.numFoodrailHeight, "numFoodrailHeight");
			this.numFoodrailHeight.MaxValue = 0.5;
			this.numFoodrailHeight.MinValue = 0.05;
			this.numFoodrailHeight.Name = "numFoodrailHeight";
			this.numFoodrailHeight.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			this.numFoodrailHeight.Value = 0.5;
			this.numFoodrailHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// lblHandrailHeight
			// 
			resources.ApplyResources(this.lblHandrailHeight, "lblHandrailHeight");
			this.lblHandrailHeight.Name = "lblHandrailHeight";
			// 
			// numHandrailHeight
			// 
			this.numHandrailHeight.BackColor = System.Drawing.Color.Transparent;
			this.numHandrailHeight.DecimalPlaces = -4;
			resources.ApplyResources(this.numHandrailHeight, "numHandrailHeight");
			this.numHandrailHeight.MaxValue = 1.5;
			this.numHandrailHeight.MinValue = 0.8;
			this.numHandrailHeight.Name = "numHandrailHeight";
			this.numHandrailHeight.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			this.numHandrailHeight.Value = 1;
			this.numHandrailHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// cboFoodrailform
			// 
			this.cboFoodrailform.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cboFoodrailform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboFoodrailform, "cboFoodrailform");
			this.cboFoodrailform.Name = "cboFoodrailform";
			this.cboFoodrailform.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// gBoxFoodrailform
			// 
			this.gBoxFoodrailform.Controls.Add(this.pnlFoodrailform);
			this.gBoxFoodrailform.Controls.Add(this.lblFoodRail);
			this.gBoxFoodrailform.Controls.Add(this.cboFoodrailform);
			resources.ApplyResources(this.gBoxFoodrailform, "gBoxFoodrailform");
			this.gBoxFoodrailform.Name = "gBoxFoodrailform";
			// 
			// pnlFoodrailform
			// 
			this.pnlFoodrailform.Controls.Add(this.numFoodrailWidth);
			this.pnlFoodrailform.Controls.Add(this.lblFoodrailThickness);
			this.pnlFoodrailform.Controls.Add(this.label4);
			this.pnlFoodrailform.Controls.Add(this.lblFoodrailWidth);
			this.pnlFoodrailform.Controls.Add(this.numFoodrailThickness);
			resources.ApplyResources(this.pnlFoodrailform, "pnlFoodrailform");
			this.pnlFoodrailform.Name = "pnlFoodrailform";
			// 
			// numFoodrailWidth
			// 
			this.numFoodrailWidth.BackColor = System.Drawing.Color.Transparent;
			this.numFoodrailWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numFoodrailWidth, "numFoodrailWidth");
			this.numFoodrailWidth.MaxValue = 0.25;
			this.numFoodrailWidth.MinValue = 0.01;
			this.numFoodrailWidth.Name = "numFoodrailWidth";
			this.numFoodrailWidth.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			this.numFoodrailWidth.Value = 0.25;
			this.numFoodrailWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// lblFoodrailThickness
			// 
			resources.ApplyResources(this.lblFoodrailThickness, "lblFoodrailThickness");
			this.lblFoodrailThickness.Name = "lblFoodrailThickness";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// lblFoodrailWidth
			// 
			resources.ApplyResources(this.lblFoodrailWidth, "lblFoodrailWidth");
			this.lblFoodrailWidth.Name = "lblFoodrailWidth";
			// 
			// numFoodrailThickness
			// 
			this.numFoodrailThickness.BackColor = System.Drawing.Color.Transparent;
			this.numFoodrailThickness.DecimalPlaces = -4;
			resources.ApplyResources(this.numFoodrailThickness, "numFoodrailThickness");
			this.numFoodrailThickness.MaxValue = 0.25;
			this.numFoodrailThickness.MinValue = 0.01;
			this.numFoodrailThickness.Name = "numFoodrailThickness";
			this.numFoodrailThickness.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			this.numFoodrailThickness.Value = 0.25;
			this.numFoodrailThickness.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// lblFoodRail
			// 
			resources.ApplyResources(this.lblFoodRail, "lblFoodRail");
			this.lblFoodRail.Name = "lblFoodRail";
			// 
			// cboHandrailform
			// 
			this.cboHandrailform.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cboHandrailform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboHandrailform, "cboHandrailform");
			this.cboHandrailform.Name = "cboHandrailform";
			this.cboHandrailform.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// gBoxHandrailform
			// 
			this.gBoxHandrailform.Controls.Add(this.lblHandrail);
			this.gBoxHandrailform.Controls.Add(this.cboHandrailform);
			this.gBoxHandrailform.Controls.Add(this.pnlHandrailform);
			resources.ApplyResources(this.gBoxHandrailform, "gBoxHandrailform");
			this.gBoxHandrailform.Name = "gBoxHandrailform";
			// 
			// lblHandrail
			// 
			resources.ApplyResources(this.lblHandrail, "lblHandrail");
			this.lblHandrail.Name = "lblHandrail";
			// 
			// pnlHandrailform
			// 
			this.pnlHandrailform.Controls.Add(this.lblHandrailformThickness);
			this.pnlHandrailform.Controls.Add(this.numHandrailformThickness);
			this.pnlHandrailform.Controls.Add(this.lblHandrailformWidth);
			this.pnlHandrailform.Controls.Add(this.numHandrailformWidth);
			resources.ApplyResources(this.pnlHandrailform, "pnlHandrailform");
			this.pnlHandrailform.Name = "pnlHandrailform";
			// 
			// lblHandrailformThickness
			// 
			resources.ApplyResources(this.lblHandrailformThickness, "lblHandrailformThickness");
			this.lblHandrailformThickness.Name = "lblHandrailformThickness";
			// 
			// numHandrailformThickness
			// 
			this.numHandrailformThickness.BackColor = System.Drawing.Color.Transparent;
			this.numHandrailformThickness.DecimalPlaces = -4;
			resources.ApplyResources(this.numHandrailformThickness, "numHandrailformThickness");
			this.numHandrailformThickness.MaxValue = 0.25;
			this.numHandrailformThickness.MinValue = 0.01;
			this.numHandrailformThickness.Name = "numHandrailformThickness";
			this.numHandrailformThickness.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			this.numHandrailformThickness.Value = 0.25;
			this.numHandrailformThickness.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// lblHandrailformWidth
			// 
			resources.ApplyResources(this.lblHandrailformWidth, "lblHandrailformWidth");
			this.lblHandrailformWidth.Name = "lblHandrailformWidth";
			// 
			// numHandrailformWidth
			// 
			this.numHandrailformWidth.BackColor = System.Drawing.Color.Transparent;
			this.numHandrailformWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numHandrailformWidth, "numHandrailformWidth");
			this.numHandrailformWidth.MaxValue = 0.25;
			this.numHandrailformWidth.MinValue = 0.01;
			this.numHandrailformWidth.Name = "numHandrailformWidth";
			this.numHandrailformWidth.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			this.numHandrailformWidth.Value = 0.25;
			this.numHandrailformWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// cboStaves
			// 
			this.cboStaves.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cboStaves.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboStaves, "cboStaves");
			this.cboStaves.Name = "cboStaves";
			this.cboStaves.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// gBoxStaves
			// 
			this.gBoxStaves.Controls.Add(this.lblStaves);
			this.gBoxStaves.Controls.Add(this.pnlStaves);
			this.gBoxStaves.Controls.Add(this.cboStaves);
			resources.ApplyResources(this.gBoxStaves, "gBoxStaves");
			this.gBoxStaves.Name = "gBoxStaves";
			// 
			// lblStaves
			// 
			resources.ApplyResources(this.lblStaves, "lblStaves");
			this.lblStaves.Name = "lblStaves";
			// 
			// pnlStaves
			// 
			this.pnlStaves.Controls.Add(this.numStavesThickness);
			this.pnlStaves.Controls.Add(this.lblStavesDisplacement);
			this.pnlStaves.Controls.Add(this.numStavesWidth);
			this.pnlStaves.Controls.Add(this.numStavesDisplacement);
			this.pnlStaves.Controls.Add(this.lblStavesWidth);
			this.pnlStaves.Controls.Add(this.lblStavesThickness);
			this.pnlStaves.Controls.Add(this.numStavesDistance);
			this.pnlStaves.Controls.Add(this.lblStaveDistance);
			resources.ApplyResources(this.pnlStaves, "pnlStaves");
			this.pnlStaves.Name = "pnlStaves";
			// 
			// numStavesThickness
			// 
			this.numStavesThickness.BackColor = System.Drawing.Color.Transparent;
			this.numStavesThickness.DecimalPlaces = -4;
			resources.ApplyResources(this.numStavesThickness, "numStavesThickness");
			this.numStavesThickness.MaxValue = 0.25;
			this.numStavesThickness.MinValue = 0.01;
			this.numStavesThickness.Name = "numStavesThickness";
			this.numStavesThickness.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			this.numStavesThickness.Value = 0.25;
			this.numStavesThickness.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// lblStavesDisplacement
			// 
			resources.ApplyResources(this.lblStavesDisplacement, "lblStavesDisplacement");
			this.lblStavesDisplacement.Name = "lblStavesDisplacement";
			// 
			// numStavesWidth
			// 
			this.numStavesWidth.BackColor = System.Drawing.Color.Transparent;
			this.numStavesWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numStavesWidth, "numStavesWidth");
			this.numStavesWidth.MaxValue = 0.25;
			this.numStavesWidth.MinValue = 0.01;
			this.numStavesWidth.Name = "numStavesWidth";
			this.numStavesWidth.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			this.numStavesWidth.Value = 0.25;
			this.numStavesWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// numStavesDisplacement
			// 
			this.numStavesDisplacement.BackColor = System.Drawing.Color.Transparent;
			this.numStavesDisplacement.DecimalPlaces = -4;
			resources.ApplyResources(this.numStavesDisplacement, "numStavesDisplacement");
			this.numStavesDisplacement.MaxValue = 99;
			this.numStavesDisplacement.MinValue = -99;
			this.numStavesDisplacement.Name = "numStavesDisplacement";
			this.numStavesDisplacement.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			this.numStavesDisplacement.Value = 1;
			this.numStavesDisplacement.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// lblStavesWidth
			// 
			resources.ApplyResources(this.lblStavesWidth, "lblStavesWidth");
			this.lblStavesWidth.Name = "lblStavesWidth";
			// 
			// lblStavesThickness
			// 
			resources.ApplyResources(this.lblStavesThickness, "lblStavesThickness");
			this.lblStavesThickness.Name = "lblStavesThickness";
			// 
			// numStavesDistance
			// 
			this.numStavesDistance.BackColor = System.Drawing.Color.Transparent;
			this.numStavesDistance.DecimalPlaces = -4;
			resources.ApplyResources(this.numStavesDistance, "numStavesDistance");
			this.numStavesDistance.MaxValue = 99;
			this.numStavesDistance.Name = "numStavesDistance";
			this.numStavesDistance.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			this.numStavesDistance.Value = 1;
			this.numStavesDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// lblStaveDistance
			// 
			resources.ApplyResources(this.lblStaveDistance, "lblStaveDistance");
			this.lblStaveDistance.Name = "lblStaveDistance";
			// 
			// cboNewel
			// 
			this.cboNewel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cboNewel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboNewel, "cboNewel");
			this.cboNewel.Name = "cboNewel";
			this.cboNewel.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// gBoxNewel
			// 
			this.gBoxNewel.Controls.Add(this.lblNewel);
			this.gBoxNewel.Controls.Add(this.cboNewel);
			resources.ApplyResources(this.gBoxNewel, "gBoxNewel");
			this.gBoxNewel.Name = "gBoxNewel";
			// 
			// lblNewel
			// 
			resources.ApplyResources(this.lblNewel, "lblNewel");
			this.lblNewel.Name = "lblNewel";
			// 
			// lblNewelThickness
			// 
			resources.ApplyResources(this.lblNewelThickness, "lblNewelThickness");
			this.lblNewelThickness.Name = "lblNewelThickness";
			// 
			// numNewelThickness
			// 
			this.numNewelThickness.BackColor = System.Drawing.Color.Transparent;
			this.numNewelThickness.DecimalPlaces = -4;
			resources.ApplyResources(this.numNewelThickness, "numNewelThickness");
			this.numNewelThickness.MaxValue = 0.25;
			this.numNewelThickness.MinValue = 0.01;
			this.numNewelThickness.Name = "numNewelThickness";
			this.numNewelThickness.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			this.numNewelThickness.Value = 0.25;
			this.numNewelThickness.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// lblNewelWidth
			// 
			resources.ApplyResources(this.lblNewelWidth, "lblNewelWidth");
			this.lblNewelWidth.Name = "lblNewelWidth";
			// 
			// numNewelWidth
			// 
			this.numNewelWidth.BackColor = System.Drawing.Color.Transparent;
			this.numNewelWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numNewelWidth, "numNewelWidth");
			this.numNewelWidth.MaxValue = 0.25;
			this.numNewelWidth.MinValue = 0.01;
			this.numNewelWidth.Name = "numNewelWidth";
			this.numNewelWidth.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			this.numNewelWidth.Value = 0.25;
			this.numNewelWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthInputValue;
			// 
			// pnlNewel
			// 
			this.pnlNewel.Controls.Add(this.numNewelThickness);
			this.pnlNewel.Controls.Add(this.numNewelWidth);
			this.pnlNewel.Controls.Add(this.lblNewelThickness);
			this.pnlNewel.Controls.Add(this.lblNewelWidth);
			resources.ApplyResources(this.pnlNewel, "pnlNewel");
			this.pnlNewel.Name = "pnlNewel";
			// 
			// StairHandrailPage
			// 
			this.Controls.Add(this.pnlNewel);
			this.Controls.Add(this.gBoxNewel);
			this.Controls.Add(this.gBoxStaves);
			this.Controls.Add(this.gBoxFoodrailform);
			this.Controls.Add(this.gBoxHandrailform);
			this.Controls.Add(this.gBoxGeneral);
			this.Name = "StairHandrailPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.numericEditor2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericEditor3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericEditor1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gBoxGeneral)).EndInit();
			this.gBoxGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numDisplacement)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numFoodrailHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHandrailHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gBoxFoodrailform)).EndInit();
			this.gBoxFoodrailform.ResumeLayout(false);
			this.pnlFoodrailform.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numFoodrailWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numFoodrailThickness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gBoxHandrailform)).EndInit();
			this.gBoxHandrailform.ResumeLayout(false);
			this.pnlHandrailform.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numHandrailformThickness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHandrailformWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gBoxStaves)).EndInit();
			this.gBoxStaves.ResumeLayout(false);
			this.pnlStaves.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numStavesThickness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numStavesWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numStavesDisplacement)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numStavesDistance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gBoxNewel)).EndInit();
			this.gBoxNewel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numNewelThickness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numNewelWidth)).EndInit();
			this.pnlNewel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Completes a page built with preInitialize by creating its controls. The base call comes
		/// first.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize ();
			// On a page built with preInitialize, this is where the controls are created; until it
			// runs, every control field is null.
			this.InitializeComponent();
		}
	}
}
