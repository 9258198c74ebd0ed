/*
 * Builds a dialog page for choosing the material and texture transform of twelve roof parts, each
 * with a selector pair inside one group box, with layout and text taken from resources. The page
 * can be built in two steps: a pre-initialized instance reads only its size and caption, and
 * PostInitialize then creates the controls and wires their change events through OnInit. When the
 * dialog opens, OnInitDialogPage fills every selector from the roof style properties by a fixed
 * slot index. The updatingDialogData flag is raised around that fill, and UpdateDialogData returns
 * Continue while it is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Brivelin.CyAEC.Materials;

using Brivelin.CyCore.Graphics3D;

namespace Brivelin.PlugIns.RoofConstruction {
/// <summary>
/// Selectors and labels come in pairs per roof part; the material selectors and texture selectors
/// for a part share a slot number, assigned in OnInitDialogPage.
/// </summary>
public class RoofMaterialsPropertiesPage : Brivelin.CyGUI.Base.CyUserDialogPage
{
	//Control creation Variables............
	private UltraGroupBox grpMaterials;
	private Label lblGladding;
	private Label lblRidgePurlin;
	private Label lblRafter;
	private Label lblCentrePurlin;
	private Label lblInfPurlin;
	private Label lblRoofBoarding;
	private Label lblGutter;
	private Label lblLedge;
	private Label lblExtension;
	private Label lblNeckChannel;
	private Label lblVergeTiles;
	private Label lblRidgeTile;
	/// <summary>
	/// One material selector per roof part; each reads and writes its entry of the roof style's
	/// Materials collection at a fixed slot.
	/// </summary>
	private AECMaterialSelector amsCladding;
	private AECMaterialSelector amsRidgePurlin;
	private AECMaterialSelector amsRafter;
	private AECMaterialSelector amsCentrePurlin;
	private AECMaterialSelector amsInfPurlin;
	private AECMaterialSelector amsRoofBoarding;
	private AECMaterialSelector amsGutter;
	private AECMaterialSelector amsLedge;
	private AECMaterialSelector amsExtension;
	private AECMaterialSelector amsNeckChannel;
	private AECMaterialSelector amsVergeTiles;
	private AECMaterialSelector amsRidgeTiles;
	//////////////////////////////////Texture Transform
	private TextureTransformSelector tTsCladding;
	/// <summary>
	/// One texture transform selector per roof part, fed from TextureTransformList at the same slot
	/// as the matching material selector.
	/// </summary>
	private TextureTransformSelector tTsRidgePurlin;
	private TextureTransformSelector tTsRafter;
	private TextureTransformSelector tTsCentrePurlin;
	private TextureTransformSelector tTsInfPurlin;
	private TextureTransformSelector tTsRoofBoarding;
	private TextureTransformSelector tTsExtension;
	private TextureTransformSelector tTsLedge;
	private TextureTransformSelector tTsGutter;
	private TextureTransformSelector tTsNeckChannel;
	private TextureTransformSelector tTsVergeTiles;
	private TextureTransformSelector tTsRidgeTiles;
	//////////////////////////////////

	//Component designer Variables...............
	private System.ComponentModel.IContainer components = null;

	//Constructor for Pre-Initialization
    public RoofMaterialsPropertiesPage() : this(false) { }
    /// <summary>
    /// With preInitialize true no controls exist yet, so any code touching the selector fields must
    /// wait until PostInitialize has run.
    /// </summary>
    public RoofMaterialsPropertiesPage(bool preInitialize)
    {
      if (preInitialize)
      {
        // Only the page size and caption are read here, so the host can show the page's tab or
        // frame before the controls are built.
        preInitialized = true;
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RoofMaterialsPropertiesPage));
        preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
        preInitText = resources.GetString("$this.Text");
      }
      else
      {
        //Call to Designer-Generated Code. Must remain the first statement in Constructor......
        InitializeComponent();
      }
    }

	protected override void Dispose(bool disposing) 
	{
		if(disposing && components != null) 
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The selectors are wrapped in BeginInit and EndInit, and layout is suspended, so that
	/// resource values are applied as one batch before any layout pass.
	/// </summary>
	private void InitializeComponent() 
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofMaterialsPropertiesPage));
		this.grpMaterials = new Infragistics.Win.Misc.UltraGroupBox();

		this.tTsNeckChannel = new TextureTransformSelector();
		this.tTsVergeTiles = new TextureTransformSelector();
		this.tTsRidgeTiles = new TextureTransformSelector();
		this.tTsRidgePurlin = new TextureTransformSelector();
		this.tTsCentrePurlin = new TextureTransformSelector();
		this.tTsInfPurlin = new TextureTransformSelector();
		this.tTsRafter = new TextureTransformSelector();
		this.tTsRoofBoarding = new TextureTransformSelector();
		this.tTsExtension = new TextureTransformSelector();
		this.tTsLedge = new TextureTransformSelector();
		this.tTsGutter = new TextureTransformSelector();
		this.tTsCladding = new TextureTransformSelector();

		this.amsRidgePurlin = new AECMaterialSelector();
		this.amsCentrePurlin = new AECMaterialSelector();
		this.amsInfPurlin = new AECMaterialSelector();
		this.amsRafter = new AECMaterialSelector();
		this.amsRoofBoarding = new AECMaterialSelector();
		this.amsExtension = new AECMaterialSelector();
		this.amsLedge = new AECMaterialSelector();
		this.amsGutter = new AECMaterialSelector();
		this.amsNeckChannel = new AECMaterialSelector();
		this.amsVergeTiles = new AECMaterialSelector();
		this.amsRidgeTiles = new AECMaterialSelector();
		this.amsCladding = new AECMaterialSelector();

		this.lblRidgePurlin = new System.Windows.Forms.Label();
		this.lblRidgeTile = new System.Windows.Forms.Label();
		this.lblVergeTiles = new System.Windows.Forms.Label();
		this.lblNeckChannel = new System.Windows.Forms.Label();
		this.lblLedge = new System.Windows.Forms.Label();
		this.lblExtension = new System.Windows.Forms.Label();
		this.lblInfPurlin = new System.Windows.Forms.Label();
		this.lblRoofBoarding = new System.Windows.Forms.Label();
		this.lblRafter = new System.Windows.Forms.Label();
		this.lblCentrePurlin = new System.Windows.Forms.Label();
		this.lblGutter = new System.Windows.Forms.Label();
		this.lblGladding = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this.grpMaterials)).BeginInit();
		this.grpMaterials.SuspendLayout();

		((System.ComponentModel.ISupportInitialize)(this.amsRidgePurlin)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.amsCentrePurlin)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.amsInfPurlin)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.amsRafter)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.amsRoofBoarding)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.amsExtension)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.amsLedge)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.amsGutter)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.amsNeckChannel)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.amsVergeTiles)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.amsRidgeTiles)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.amsCladding)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
		this.SuspendLayout();
		// 
		// grpMaterials
		// 
		////Texture Transforms
		this.grpMaterials.Controls.Add(this.tTsNeckChannel);
		this.grpMaterials.Controls.Add(this.tTsVergeTiles);
		this.grpMaterials.Controls.Add(this.tTsRidgeTiles);
		this.grpMaterials.Controls.Add(this.tTsRidgePurlin);
		this.grpMaterials.Controls.Add(this.tTsCentrePurlin);
		this.grpMaterials.Controls.Add(this.tTsInfPurlin);
		this.grpMaterials.Controls.Add(this.tTsRafter);
		this.grpMaterials.Controls.Add(this.tTsRoofBoarding);
		this.grpMaterials.Controls.Add(this.tTsExtension);
		this.grpMaterials.Controls.Add(this.tTsLedge);
		this.grpMaterials.Controls.Add(this.tTsGutter);
		this.grpMaterials.Controls.Add(this.tTsCladding);

		this.grpMaterials.Controls.Add(this.amsRidgePurlin);
		this.grpMaterials.Controls.Add(this.amsCentrePurlin);
		this.grpMaterials.Controls.Add(this.amsInfPurlin);
		this.grpMaterials.Controls.Add(this.amsRafter);
		this.grpMaterials.Controls.Add(this.amsRoofBoarding);
		this.grpMaterials.Controls.Add(this.amsExtension);
		this.grpMaterials.Controls.Add(this.amsLedge);
		this.grpMaterials.Controls.Add(this.amsGutter);
		this.grpMaterials.Controls.Add(this.amsNeckChannel);
		this.grpMaterials.Controls.Add(this.amsVergeTiles);
		this.grpMaterials.Controls.Add(this.amsRidgeTiles);
		this.grpMaterials.Controls.Add(this.amsCladding);

		this.grpMaterials.Controls.Add(this.lblRidgePurlin);
		this.grpMaterials.Controls.Add(this.lblRidgeTile);
		this.grpMaterials.Controls.Add(this.lblVergeTiles);
		this.grpMaterials.Controls.Add(this.lblNeckChannel);
		this.grpMaterials.Controls.Add(this.lblLedge);
		this.grpMaterials.Controls.Add(this.lblExtension);
		this.grpMaterials.Controls.Add(this.lblInfPurlin);
		this.grpMaterials.Controls.Add(this.lblRoofBoarding);
		this.grpMaterials.Controls.Add(this.lblRafter);
		this.grpMaterials.Controls.Add(this.lblCentrePurlin);
		this.grpMaterials.Controls.Add(this.lblGutter);
		this.grpMaterials.Controls.Add(this.lblGladding);
		resources.ApplyResources(this.grpMaterials, "grpMaterials");
		this.grpMaterials.Name = "grpMaterials";
		// 
		// tTsNeckChannel
		// 
		resources.ApplyResources(this.tTsNeckChannel, "tTsNeckChannel");
		this.tTsNeckChannel.Name = "tTsNeckChannel";
		this.tTsNeckChannel.TextureTransform = null;
		// 
		// tTsVergeTiles
		// 
		resources.ApplyResources(this.tTsVergeTiles, "tTsVergeTiles");
		this.tTsVergeTiles.Name = "tTsVergeTiles";
		this.tTsVergeTiles.TextureTransform = null;
		// 
		// tTsRidgeTiles
		// 
		resources.ApplyResources(this.tTsRidgeTiles, "tTsRidgeTiles");
		this.tTsRidgeTiles.Name = "tTsRidgeTiles";
		this.tTsRidgeTiles.TextureTransform = null;
		// 
		// tTsRidgePurlin
		// 
		resources.ApplyResources(this.tTsRidgePurlin, "tTsRidgePurlin");
		this.tTsRidgePurlin.Name = "tTsRidgePurlin";
		this.tTsRidgePurlin.TextureTransform = null;
		// 
		// tTsCentrePurlin
		// 
		resources.ApplyResources(this.tTsCentrePurlin, "tTsCentrePurlin");
		this.tTsCentrePurlin.Name = "tTsCentrePurlin";
		this.tTsCentrePurlin.TextureTransform = null;
		// 
		// tTsInfPurlin
		// 
		resources.ApplyResources(this.tTsInfPurlin, "tTsInfPurlin");
		this.tTsInfPurlin.Name = "tTsInfPurlin";
		this.tTsInfPurlin.TextureTransform = null;
		// 
		// tTsRafter
		// 
		resources.ApplyResources(this.tTsRafter, "tTsRafter");
		this.tTsRafter.Name = "tTsRafter";
		this.tTsRafter.TextureTransform = null;
		// 
		// tTsRoofBoarding
		// 
		resources.ApplyResources(this.tTsRoofBoarding, "tTsRoofBoarding");
		this.tTsRoofBoarding.Name = "tTsRoofBoarding";
		this.tTsRoofBoarding.TextureTransform = null;
		// 
		// tTsExtension
		// 
		resources.ApplyResources(this.tTsExtension, "tTsExtension");
		this.tTsExtension.Name = "tTsExtension";
		this.tTsExtension.TextureTransform = null;
		// 
		// tTsLedge
		// 
		resources.ApplyResources(this.tTsLedge, "tTsLedge");
		this.tTsLedge.Name = "tTsLedge";
		this.tTsLedge.TextureTransform = null;
		// 
		// tTsGutter
		// 
		resources.ApplyResources(this.tTsGutter, "tTsGutter");
		this.tTsGutter.Name = "tTsGutter";
		this.tTsGutter.TextureTransform = null;
		// 
		// tTsCladding
		// 
		resources.ApplyResources(this.tTsCladding, "tTsCladding");
		this.tTsCladding.Name = "tTsCladding";
		this.tTsCladding.TextureTransform = null;

		//Materials
		// 
		// amsRidgePurlin
		// 
		resources.ApplyResources(this.amsRidgePurlin, "amsRidgePurlin");
		this.amsRidgePurlin.Name = "amsRidgePurlin";
		// 
		// amsCentrePurlin
		// 
		resources.ApplyResources(this.amsCentrePurlin, "amsCentrePurlin");
		this.amsCentrePurlin.Name = "amsCentrePurlin";
		// 
		// amsInfPurlin
		// 
		resources.ApplyResources(this.amsInfPurlin, "amsInfPurlin");
		this.amsInfPurlin.Name = "amsInfPurlin";
		// 
		// amsRafter
		// 
		resources.ApplyResources(this.amsRafter, "amsRafter");
		this.amsRafter.Name = "amsRafter";
		// 
		// amsRoofBoarding
		// 
		resources.ApplyResources(this.amsRoofBoarding, "amsRoofBoarding");
		this.amsRoofBoarding.Name = "amsRoofBoarding";
		// 
		// amsExtension
		// 
		resources.ApplyResources(this.amsExtension, "amsExtension");
		this.amsExtension.Name = "amsExtension";
		// 
		// amsLedge
		// 
		resources.ApplyResources(this.amsLedge, "amsLedge");
		this.amsLedge.Name = "amsLedge";
		// 
		// amsGutter
		// 
		resources.ApplyResources(this.amsGutter, "amsGutter");
		this.amsGutter.Name = "amsGutter";
		// 
		// amsNeckChannel
		// 
		resources.ApplyResources(this.amsNeckChannel, "amsNeckChannel");
		this.amsNeckChannel.Name = "amsNeckChannel";
		// 
		// amsVergeTiles
		// 
		resources.ApplyResources(this.amsVergeTiles, "amsVergeTiles");
		this.amsVergeTiles.Name = "amsVergeTiles";
		// 
		// amsRidgeTiles
		// 
		resources.ApplyResources(this.amsRidgeTiles, "amsRidgeTiles");
		this.amsRidgeTiles.Name = "amsRidgeTiles";
		// 
		// amsCladding
		// 
		resources.ApplyResources(this.amsCladding, "amsCladding");
		this.amsCladding.Name = "amsCladding";

		// 
		// lblRidgePurlin
		// 
		resources.ApplyResources(this.lblRidgePurlin, "lblRidgePurlin");
		this.lblRidgePurlin.Name = "lblRidgePurlin";
		// 
		// lblRidgeTile
		// 
		resources.ApplyResources(this.lblRidgeTile, "lblRidgeTile");
		this.lblRidgeTile.Name = "lblRidgeTile";
		// 
		// lblVergeTiles
		// 
		resources.ApplyResources(this.lblVergeTiles, "lblVergeTiles");
		this.lblVergeTiles.Name = "lblVergeTiles";
		// 
		// lblNeckChannel
		// 
		resources.ApplyResources(this.lblNeckChannel, "lblNeckChannel");
		this.lblNeckChannel.Name = "lblNeckChannel";
		// 
		// lblLedge
		// 
		resources.ApplyResources(this.lblLedge, "lblLedge");
		this.lblLedge.Name = "lblLedge";
		// 
		// lblExtension
		// 
		resources.ApplyResources(this.lblExtension, "lblExtension");
		this.lblExtension.Name = "lblExtension";
		// 
		// lblInfPurlin
		// 
		resources.ApplyResources(this.lblInfPurlin, "lblInfPurlin");
		this.lblInfPurlin.Name = "lblInfPurlin";
		// 
		// lblRoofBoarding
		// 
		resources.ApplyResources(this.lblRoofBoarding, "lblRoofBoarding");
		this.lblRoofBoarding.Name = "lblRoofBoarding";
		// 
		// lblRafter
		// 
		resources.ApplyResources(this.lblRafter, "lblRafter");
		this.lblRafter.Name = "lblRafter";
		// 
		// lblCentrePurlin
		// 
		resources.ApplyResources(this.lblCentrePurlin, "lblCentrePurlin");
		this.lblCentrePurlin.Name = "lblCentrePurlin";
		// 
		// lblGutter
		// 
		resources.ApplyResources(this.lblGutter, "lblGutter");
		this.lblGutter.Name = "lblGutter";
		// 
		// lblGladding
		// 
		resources.ApplyResources(this.lblGladding, "lblGladding");
		this.lblGladding.Name = "lblGladding";
		// 
		// RoofMaterialsPropertiesPage
		// 
		this.Controls.Add(this.grpMaterials);
		this.Name = "RoofMaterialsPropertiesPage";
		resources.ApplyResources(this, "$this");
		((System.ComponentModel.ISupportInitialize)(this.grpMaterials)).EndInit();
		this.grpMaterials.ResumeLayout(false);

		((System.ComponentModel.ISupportInitialize)(this.amsRidgePurlin)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.amsCentrePurlin)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.amsInfPurlin)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.amsRafter)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.amsRoofBoarding)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.amsExtension)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.amsLedge)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.amsGutter)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.amsNeckChannel)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.amsVergeTiles)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.amsRidgeTiles)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.amsCladding)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Hooks every selector's change event to one shared handler; it is called only from
	/// PostInitialize, after InitializeComponent has created the controls.
	/// </summary>
	private void OnInit()
	{
		//User Generate code...........................
		this.tTsRidgeTiles.TextureTransformed	+= new System.EventHandler(this.OnVisualSubParamChanged);
		this.tTsNeckChannel.TextureTransformed  += new System.EventHandler(this.OnVisualSubParamChanged);
		this.tTsVergeTiles.TextureTransformed   += new System.EventHandler(this.OnVisualSubParamChanged);
		this.tTsCentrePurlin.TextureTransformed += new System.EventHandler(this.OnVisualSubParamChanged);
		this.tTsRafter.TextureTransformed		+= new System.EventHandler(this.OnVisualSubParamChanged);
		this.tTsRidgePurlin.TextureTransformed	+= new System.EventHandler(this.OnVisualSubParamChanged);
		this.tTsRoofBoarding.TextureTransformed += new System.EventHandler(this.OnVisualSubParamChanged);
		this.tTsInfPurlin.TextureTransformed	+= new System.EventHandler(this.OnVisualSubParamChanged);		
		this.tTsGutter.TextureTransformed		+= new System.EventHandler(this.OnVisualSubParamChanged);
		this.tTsExtension.TextureTransformed	+= new System.EventHandler(this.OnVisualSubParamChanged);
		this.tTsLedge.TextureTransformed		+= new System.EventHandler(this.OnVisualSubParamChanged);
		this.tTsCladding.TextureTransformed		+= new System.EventHandler(this.OnVisualSubParamChanged);
		//////////////////////////////////////////////////
		this.amsCladding.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
		this.amsRidgePurlin.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
		this.amsCentrePurlin.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
		this.amsInfPurlin.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
		this.amsRafter.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
		this.amsRoofBoarding.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
		this.amsGutter.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
		this.amsLedge.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
		this.amsExtension.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
		this.amsNeckChannel.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
		this.amsVergeTiles.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
		this.amsRidgeTiles.MaterialChanged += new System.EventHandler(this.OnVisualSubParamChanged);
	}

	protected override void OnInitDialogPage(object sender, Brivelin.CyGUI.Base.CyInitDialogEventArgs e)
	{
		Brivelin.CyAEC.Elements.Roof.RoofStyleBaseProperties roofProps = this.Data as Brivelin.CyAEC.Elements.Roof.RoofStyleBaseProperties;

        // With no properties object or an empty Materials collection, the selectors keep their
        // designer state and only the base initialization runs.
        if(roofProps!= null && roofProps.Materials.Count > 0)
        {
		  // While this flag is set, UpdateDialogData returns Continue at once, so any call that
		  // reaches it during the fill below does nothing.
		  this.updatingDialogData = true;

		  // Slots run 0 to 11 in the alphabetical order of the part names; for example slot 3
		  // feeds both amsGutter and tTsGutter, so a reordering here must be matched in the
		  // texture block.
		  amsCentrePurlin.InitializeSelection(roofProps.Materials, 0);
		  amsCladding.InitializeSelection(roofProps.Materials, 1);
		  amsExtension.InitializeSelection(roofProps.Materials, 2);
		  amsGutter.InitializeSelection(roofProps.Materials, 3);
		  amsInfPurlin.InitializeSelection(roofProps.Materials, 4);
		  amsLedge.InitializeSelection(roofProps.Materials, 5);
		  amsNeckChannel.InitializeSelection(roofProps.Materials, 6);
		  amsRafter.InitializeSelection(roofProps.Materials, 7);
		  amsRidgePurlin.InitializeSelection(roofProps.Materials, 8);
		  amsRidgeTiles.InitializeSelection(roofProps.Materials, 9);
		  amsRoofBoarding.InitializeSelection(roofProps.Materials, 10);
		  amsVergeTiles.InitializeSelection(roofProps.Materials, 11);

		  //Texture transforms
		  this.tTsCentrePurlin.TextureTransform     =  roofProps.TextureTransformList[0];
		  this.tTsCladding.TextureTransform			=  roofProps.TextureTransformList[1];
		  this.tTsExtension.TextureTransform		=  roofProps.TextureTransformList[2];
		  this.tTsGutter.TextureTransform			=  roofProps.TextureTransformList[3];
		  this.tTsInfPurlin.TextureTransform	    =  roofProps.TextureTransformList[4];
		  this.tTsLedge.TextureTransform			=  roofProps.TextureTransformList[5];
		  this.tTsNeckChannel.TextureTransform      =  roofProps.TextureTransformList[6];
		  this.tTsRafter.TextureTransform           =  roofProps.TextureTransformList[7];
		  this.tTsRidgePurlin.TextureTransform      =  roofProps.TextureTransformList[8];
		  this.tTsRidgeTiles.TextureTransform       =  roofProps.TextureTransformList[9];
		  this.tTsRoofBoarding.TextureTransform		=  roofProps.TextureTransformList[10];
		  this.tTsVergeTiles.TextureTransform       =  roofProps.TextureTransformList[11];

          // The flag is cleared only inside this branch, since only this branch sets it.
          this.updatingDialogData = false;
        }

		base.OnInitDialogPage(sender, e);
	}

	/// <summary>
	/// Reports a result code to the base page: Continue while a fill is running, Failure when Data
	/// is not roof style properties, otherwise Success or NoUpdate by direction; no control values
	/// are copied in this method.
	/// </summary>
	protected override Brivelin.CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
	{
		if (this.updatingDialogData)
		{
			return Brivelin.CyGUI.Base.UpdateDialogDataResult.Continue;
		}

		Brivelin.CyAEC.Elements.Roof.RoofStyleBaseProperties roofProps = this.Data as Brivelin.CyAEC.Elements.Roof.RoofStyleBaseProperties;

		if (roofProps == null)
		{
			return Brivelin.CyGUI.Base.UpdateDialogDataResult.Failure;
		}

		this.updatingDialogData = true;
		Brivelin.CyGUI.Base.UpdateDialogDataResult result;

		// True means the dialog is being written back; false means the dialog is being set from
		// the object.
		if (updateDialogData)
		{				
			result = Brivelin.CyGUI.Base.UpdateDialogDataResult.Success;
		}
		else // don't update dialog data, set from Object3D to dialog
		{
			result = Brivelin.CyGUI.Base.UpdateDialogDataResult.NoUpdate;			
		}
		updatingDialogData = false;
		return result;
	}

    /// <summary>
    /// Completes a pre-initialized page: the controls must exist before OnInit can subscribe to
    /// their events, so the order of these two calls matters.
    /// </summary>
    public override void PostInitialize()
    {
        base.PostInitialize();
        InitializeComponent();
        OnInit();
    }
}
}//end namespace
