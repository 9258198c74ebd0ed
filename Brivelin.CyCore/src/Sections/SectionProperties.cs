using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Runtime.Serialization;
using Brivelin;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Sections
{
	/// <summary>
	/// Class encapsulating properties for project sections
	/// </summary>
	/// <permission cref="System.Security.Permissions.PublicIdentityPermission">
	/// Public for all code.
	/// </permission>
	[Serializable]
	[ClassVersion(1)]
	public class SectionProperties: BaseProperties, ICyDialogPageProvider,
		ICyDialogDefaultsProvider
	{
		/// <summary>
		/// These fields back SymbolColor, TextStyle, Line2DProps and DisplayFormat. The copy,
		/// serialization and defaults methods below must all handle each of them.
		/// </summary>
		private Color symbolColor;
		private TextData textStyle;
		private Line2DProperties line2DProps;
		private SectionDisplayFormat displayFormat;

        public System.Drawing.Color SymbolColor
        {
            get
            {
                return this.symbolColor;
            }
            set
            {
                this.symbolColor = value;
            }
        }

        /// <summary>
        /// There is no setter, so callers change line settings through the returned instance. This
        /// makes it shared by everyone holding a reference.
        /// </summary>
        public Brivelin.CyCore.Graphics2D.Line2DProperties Line2DProps
        {
            get 
            {
                return this.line2DProps;
            }
        }

        public Brivelin.CyGUI.Drawing.TextData TextStyle
        {
            get 
            {
                return this.textStyle;
            }
        }

        public SectionDisplayFormat DisplayFormat
        {
            get 
            {
                return this.displayFormat;
            }
            set
            {
                this.displayFormat = value;
            }
        }

		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		public SectionProperties(Type baseObjectType): this(baseObjectType, 0)
		{
		}

		public SectionProperties(Type baseObjectType, int subType):
			base(baseObjectType, subType)
		{
			// This must match the version that GetObjectData writes and the check in the
			// deserializing constructor.
			this.DataVersion = 1;
			this.symbolColor = Color.Black;
			this.textStyle = new TextData();
			this.displayFormat = SectionDisplayFormat.Letter;			
			// Subtype 0 with BSection is the key used for every section properties lookup.
			this.line2DProps = new Line2DProperties(typeof(BSection), 0);
		}

		/// <summary>
		/// Creates a new instance of this class as a copy of the given source.
		/// </summary>
		/// <param name="source">
		///		The object that should be used as the source object for the copy.
		/// </param>
		/// <exception cref="BaseArgumentNullException">
		///		If the <b>source</b> is <see langword="null"/>.
        /// </exception>
        public SectionProperties(SectionProperties source): base(source)
		{
            // The base constructor has already run with source before this check is reached.
            if (object.ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source", "Trying to initialize a " +
                    "'SectionProperties' object using a null reference.");
            }

            // Do a simple value copy of our variables
            source.CopyValuesToImp(this);
		}

		/// <summary>
		/// Deserializes an instance of this class
		/// </summary>
		protected SectionProperties(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
			// Color type
			this.symbolColor = (Color)info.GetValue("SymbolColor", typeof(Color));

			// DataVersion has been restored by the base constructor. Data below version 1 holds
			// only SymbolColor, so the other fields get the same defaults as a new instance.
			if (this.DataVersion >= 1)
			{
				// These keys must match the names written in GetObjectData. GetValue throws if a
				// key is absent.
				this.line2DProps = (Line2DProperties)info.GetValue("Line2DProps", typeof(Line2DProperties));
				this.textStyle = (TextData)info.GetValue("TextStyle", typeof(TextData));
				this.displayFormat = (SectionDisplayFormat)info.GetValue("DisplayFormat", typeof(SectionDisplayFormat));
			}
			else
			{
				this.textStyle = new TextData();
				this.line2DProps = new Line2DProperties(typeof(BSection), 0);
				this.displayFormat = SectionDisplayFormat.Letter;
			}
		}

        /// <summary>
        /// Copies the data values from this data object into another data object.
        /// </summary>
        /// <param name="destination">
        ///		The data object that the values are being copied to.
        /// </param>
        /// <exception cref="BaseArgumentNullException">
        ///		If the <b>destination</b> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="BaseArgumentException">
        ///		If the <b>destination</b> is not of type '<see cref="SectionProperties"/>'.
        /// </exception>
        /// <remarks>
        ///		<para>
        ///		Remember that the destination can be <see langword="this"/> with no detrimental
        ///		effects.
        ///		</para>
        /// </remarks>
		public override void CopyValuesTo(CyDialogData destination)
		{
            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            // if I can ignore, I should
            if (object.ReferenceEquals(destination, this))
            {
                return;
            }

            // Derived types of SectionProperties are accepted as well.
            SectionProperties dp = destination as SectionProperties;

            if (object.ReferenceEquals(dp, null))
            {
                throw new BaseArgumentException("Parameter 'destination' is not of " +
                    "type 'SectionProperties'.");
            }

            CopyValuesToImp(dp);
        }

        /// <summary>
        /// Adds all of the dialog pages provided by this object to the provided page container.
        /// </summary>
        /// <param name="args">
        /// 	The <see cref="CyDialogPageArgs"/> that contains the page container and
        /// 	resource manager that are to be used to generate pages and localize them.
        /// </param>
        /// <returns>
        /// 	<see langword="true"/> if the pages are successfully added or
        /// 	<see langword="false"/> if an error occurred.
        /// </returns>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            // A null argument returns false before either page event fires.
            if (object.ReferenceEquals(args, null))
            {
                return false;
            }

            // Fire the adding pages event
            AddDialogPagesEventArgs addPagesArgs = new AddDialogPagesEventArgs(args);
            // The same event arguments go to the adding and added events. The page is inserted
            // between the two.
            FireAddingDialogPages(addPagesArgs);

            SectionPropertiesPage page = new SectionPropertiesPage();

            page.SetDataReference(this);
            page.TreeImage = ResourceHelper.LoadBitmap("imgSection16");
            page.ListImage = ResourceHelper.LoadBitmap("imgSection32");

            // Without a parent node, the page goes at the top level of the container.
            if (object.ReferenceEquals(args.ParentPageNode, null))
            {
                args.PageContainer.PageNodes.Add(page);
            }
            else
            {
                args.ParentPageNode.PageNodes.Add(page);
            }

            // Fire the added pages event
            FireAddedDialogPages(addPagesArgs);
            
			return true;
        }

        /// <summary>
        /// Reads the defaults for this object type from the provided configuration.
        /// </summary>
        /// <param name="eventArgs">
        /// 	The <see cref="CyDialogDefaultsEventArgs"/> that contains the configuration
        /// 	category that contains the defaults to be read.
        /// </param>
        /// <returns>
        /// 	<see langword="true"/> if the defaults are successfully read or
        /// 	<see langword="false"/> otherwise.
        /// </returns>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
			CyConfigCategory cat = eventArgs.ConfigCategory;

			if (object.ReferenceEquals(cat, null))
			{
				return false;
			}

			// Color type
			CyConfigOption option = cat.Options["SymbolColor"];
			// A missing or null option resets the colour to black, so reading defaults always
			// overwrites the current value. The stored value must be a Color, or the cast throws.
			if ((option != null) && (option.Value != null))
			{
				this.symbolColor = (Color)option.Value;
			}
			else
			{
				this.symbolColor = Color.Black;
			}

			option = cat.Options["DisplayFormat"];
			if ((option != null) && (option.Value != null))
			{
				// The stored value must hold a SectionDisplayFormat, or the cast throws.
				this.displayFormat = (SectionDisplayFormat)option.Value;
			}
			else
			{
				this.displayFormat = SectionDisplayFormat.Letter;
			}
			
			// Text and line defaults come from the same arguments. Their results are ignored, and
			// this method returns true once the category exists.
			this.textStyle.ReadDefaults(eventArgs);
			this.line2DProps.ReadDefaults(eventArgs);

			return true;
		}

        /// <summary>
        /// Writes the defaults for this object type to the configuration.
        /// </summary>
        /// <param name="eventArgs">
        /// 	The <see cref="CyDialogDefaultsEventArgs"/> that contains the configuration
        /// 	category that will be written to.
        /// </param>
        /// <returns>
        /// 	<see langword="true"/> if the defaults are successfully written or
        /// 	<see langword="false"/> otherwise.
        /// </returns>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
			CyConfigCategory cat = eventArgs.ConfigCategory;

			if (object.ReferenceEquals(cat, null))
			{
				return false;
			}

			// Color type
			CyConfigOption option = cat.Options["SymbolColor", true];
			if (option != null)
			{
				option.Value = this.symbolColor;
			}

			option = cat.Options["DisplayFormat", true];
			if (option != null)
			{
				option.Value = this.displayFormat;
			}

			this.textStyle.WriteDefaults(eventArgs);
			this.line2DProps.WriteDefaults(eventArgs);

			// The return value reflects only whether the configuration persisted. The text and
			// line writes are not checked.
			return cat.Configuration.PersistChanges();
        }
        /// <summary>
        /// Creates a shallow copy of this dialog data object.
        /// </summary>
        /// <returns>
        /// 	A shallow copy of this object.
        /// </returns>
        public override object Clone()
        {
            // The nested text and line objects of the clone are new instances. The copy
            // constructor leaves them null, so CopyValuesToImp builds them.
            return new SectionProperties(this);
        }

        /// <summary>
        /// Gets the data about this object that will be serialized.
        /// </summary>
        /// <param name="info">
        /// 	<see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// 	Context for this serialization.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        	// First, set this object's version
        	// This is ok since we know 'this' object is the one being serialized
			this.DataVersion = 1;
        	
        	// Let the base to the work
            base.GetObjectData(info, context);
            
			// These keys must match those read by the deserializing constructor. DataVersion was
			// set to 1 above, so reading back takes the full branch.
			info.AddValue("SymbolColor", this.symbolColor);
			info.AddValue("Line2DProps", this.line2DProps);
			info.AddValue("TextStyle", this.textStyle);
			info.AddValue("DisplayFormat", this.displayFormat);
        }

		#region Private & Protected Methods
		/// <summary>
		/// Does the actual copying of values.
		/// </summary>
		private void CopyValuesToImp(SectionProperties sp)
		{
			// Color is a value type, so this assignment copies it.
			sp.symbolColor = this.symbolColor;

			// copy the text data
			if (sp.textStyle == null)
			{
				// This branch is taken when called from the copy constructor, which never creates
				// these objects itself.
				sp.textStyle = new TextData(this.textStyle);
			}
			else
			{
				// Copying into the existing instance keeps the destination's reference, so
				// anything already holding it sees the new values.
				sp.textStyle.CopyValuesFrom(this.textStyle);
			}

			// copy the line2d props
			if (sp.line2DProps == null)
			{
				sp.line2DProps = new Line2DProperties(this.line2DProps);
			}
			else
			{
				// The existing Line2DProperties instance is kept for the same reason as the text
				// data.
				sp.line2DProps.CopyValuesFrom(this.line2DProps);
			}

			// Copy the object name
			sp.objectName = this.objectName;

			// Copy my last significant parameters
			sp.displayFormat = this.displayFormat;
		}
		#endregion
	} 
    
	/// <summary>
	/// Provides a custom dialog page for editing the properties of sections.
	/// </summary>
	/// <permission cref="System.Security.Permissions.PublicIdentityPermission">
	/// Public for all code.
	/// </permission>
	public partial class SectionPropertiesPage: CyUserDialogPage
	{
        private Infragistics.Win.Misc.UltraGroupBox grpAppearance;
        private LinePropertiesPreview prvLineProps;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblLineStyle;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optFormat;
        private Brivelin.CyGUI.Controls.ColorSelection.ColorSelector colSymbol;
        private System.Windows.Forms.Label lblSymbolColor;
        private System.ComponentModel.IContainer components; 

		/// <summary>
		/// Creates an instance of this class.
		/// </summary>
		public SectionPropertiesPage(): this(false)
		{
		}

		/// <summary>
		/// Creates an instance of this class.
		/// </summary>
		public SectionPropertiesPage(bool preInitialize): base()
		{
			// Required for Windows Form Designer support
			if (!preInitialize)
			{
				// With preInitialize set, control creation waits for PostInitialize. Only size and
				// text are loaded now, from the page's resources.
				this.Initialize();
			}
			else
			{
				this.preInitialized = true;
				// Get values from embedded resource
				ResourceManager managerPageSection =
					new ResourceManager(typeof(SectionPropertiesPage));
				// "$this.Size" and "$this.Text" are the designer resource keys for the page's own
				// properties.
				this.preInitSize =
					(Size)managerPageSection.GetObject("$this.Size");

				this.preInitText =
					managerPageSection.GetString("$this.Text");
			}
		}

		#region Initialization code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit dispose, not from a finalizer.
			if(disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// <summary>
        /// Builds the controls; with preInitialize the constructor leaves this to PostInitialize.
        /// </summary>
        private void Initialize()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SectionPropertiesPage));
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            this.grpAppearance = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblSymbolColor = new System.Windows.Forms.Label();
            this.colSymbol = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
            this.optFormat = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lblName = new System.Windows.Forms.Label();
            this.lblLineStyle = new System.Windows.Forms.Label();
            this.prvLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            ((System.ComponentModel.ISupportInitialize)(this.grpAppearance)).BeginInit();
            this.grpAppearance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpAppearance
            // 
            this.grpAppearance.Controls.Add(this.lblSymbolColor);
            this.grpAppearance.Controls.Add(this.colSymbol);
            this.grpAppearance.Controls.Add(this.optFormat);
            this.grpAppearance.Controls.Add(this.lblName);
            this.grpAppearance.Controls.Add(this.lblLineStyle);
            this.grpAppearance.Controls.Add(this.prvLineProps);
            resources.ApplyResources(this.grpAppearance, "grpAppearance");
            this.grpAppearance.Name = "grpAppearance";
            // 
            // lblSymbolColor
            // 
            resources.ApplyResources(this.lblSymbolColor, "lblSymbolColor");
            this.lblSymbolColor.Name = "lblSymbolColor";
            // 
            // colSymbol
            // 
            this.colSymbol.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.colSymbol, "colSymbol");
            this.colSymbol.Name = "colSymbol";
            this.colSymbol.ColorChanged += new System.EventHandler(this.OnDialogPageChanged);
            // 
            // optFormat
            // 
            this.optFormat.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem1.DataValue = "Default Item";
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem2.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem2, "valueListItem2");
            this.optFormat.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            resources.ApplyResources(this.optFormat, "optFormat");
            this.optFormat.Name = "optFormat";
            this.optFormat.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // lblLineStyle
            // 
            resources.ApplyResources(this.lblLineStyle, "lblLineStyle");
            this.lblLineStyle.Name = "lblLineStyle";
            // 
            // prvLineProps
            // 
            this.prvLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.prvLineProps, "prvLineProps");
            this.prvLineProps.Name = "prvLineProps";
            // 
            // SectionPropertiesPage
            // 
            this.Controls.Add(this.grpAppearance);
            this.Name = "SectionPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.grpAppearance)).EndInit();
            this.grpAppearance.ResumeLayout(false);
            this.grpAppearance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region ICyDialogPage Members
        /// <summary>
        /// Called when any UI elements need to be updated with the data in the
        /// dialog data object, or vice-versa.
        /// </summary>
        /// <param name="updateDialogData">
        /// 	<see langword="true"/> if this method should update the dialog data
        /// 	using the values specified in the UI or <see langword="false"/> 
        /// 	to update the UI using the values specified in the dialog data.
        /// </param>
        /// <returns>
        /// 	One of the values contained in
        /// 	<see cref="UpdateDialogDataResult"/>.
        /// </returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // This guards against re-entry while controls or data are being set. A nested call
            // reports Unchanged and touches nothing.
            if (this.updatingDialogData)
            {
                return UpdateDialogDataResult.Unchanged;
            }

            this.updatingDialogData = true;

            SectionProperties sp = this.Data as SectionProperties;

            if (sp == null)
            {
                // The flag must be cleared on every return, or all later calls would report
                // Unchanged.
                this.updatingDialogData = false;
                return UpdateDialogDataResult.InvalidDialogData;
            }

            UpdateDialogDataResult flags;

            if (updateDialogData)
            {
                // The option items must be in the same order as the SectionDisplayFormat values,
                // because the index is cast directly.
                sp.DisplayFormat = (SectionDisplayFormat)this.optFormat.CheckedIndex;
                sp.SymbolColor = this.colSymbol.Color;
                flags = UpdateDialogDataResult.DialogDataUpdated;
            }
            else
            {
                this.optFormat.CheckedIndex = (int)sp.DisplayFormat;
                this.colSymbol.Color = sp.SymbolColor;
                flags = UpdateDialogDataResult.DialogControlsUpdated;
            }

            this.updatingDialogData = false;
            return flags;
        }

        /// <summary>
        /// Called when the page's controls are to be initialized.
        /// This method should not make any changes to the dialog data.
        /// </summary>
        /// <param name="sender">
        ///		If <see langword="null"/> is passed, then this object is the sender.
        ///	</param>
        /// <param name="e">
        ///		A <see cref="CyInitDialogEventArgs"/> object that contains the event data.
        ///	</param>
        /// <remarks>
        /// 	<note type="caution">
        ///		Derivative classes SHOULD NEVER MAKE ANY CHANGES TO THE <see cref="IDialogData"/> 
        ///		in this method.  This method should only set the state of UI elements as needed.
        ///		</note>
        ///	</remarks>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            SectionProperties sp = this.Data as SectionProperties;
            if (sp != null)
            {
                // The line preview is filled only here at page initialization, not in
                // UpdateDialogData.
                this.prvLineProps.LineProperties = sp.Line2DProps.LineProps;
            }
            base.OnInitDialogPage(sender, e);
        }
        #endregion

		#region ICyPostInitialize Members
        /// <summary>
        /// Called when the object that exposes this interface may be visualized by 
        /// the user, but before it is.
        /// </summary>
		public override void PostInitialize()
		{
			// The base runs first, then the deferred control setup for a pre-initialized page.
			base.PostInitialize();

            this.Initialize();
        }
		#endregion
	} 
} // Namespace
