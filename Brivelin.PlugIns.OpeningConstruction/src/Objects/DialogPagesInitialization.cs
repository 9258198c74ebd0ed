namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	public partial class ConstructionCommonPage
	{
		/// <summary>
		/// Builds the page's controls and reports edits of the name to the dialog.
		/// </summary>
		private void InitializeDialogPage()
		{
			this.InitializeComponent();
			txtName.TextChanged += base.OnDialogPageChanging;
			txtName.Leave += base.OnDialogPageMayChanged;
		}
	}

	public partial class ConstructionProfilesPage
	{
		/// <summary>
		/// Builds the page's controls (their handlers are attached by InitializeComponent).
		/// </summary>
		private void InitializeDialogPage()
		{
			this.InitializeComponent();
		}
	}

	public partial class ParameterPropertiesPage
	{
		/// <summary>
		/// Builds the page's controls and reports edits of its name, length and distance to the
		/// dialog, which reads them back when it is finished.
		/// </summary>
		private void InitializeControls()
		{
			InitializeComponent();
			txtEditWindowName.TextChanged += base.OnDialogPageChanging;
			numUnitLength.ValueChanging += base.OnDialogPageChanging;
			numOffset.ValueChanging += base.OnDialogPageChanging;
		}
	}

	public partial class RasterPropertiesPage
	{
		/// <summary>
		/// Builds the page's controls, which a pre-initialized page leaves until PostInitialize.
		/// </summary>
		private void InitializePreInitializableControls()
		{
			InitializeComponent();
		}
	}
}
