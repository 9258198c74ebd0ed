/*
 * Provides a base dialog form whose left-hand group box holds OK and Cancel plus an optional bar
 * of icon buttons chosen by DialogCreateFlags. Apply, Default and Help stack downward below
 * Cancel, while the resize marker, preset, 3D preview and options buttons stack upward from the
 * group's bottom edge. Construction builds the fixed controls and the flag constructor adds the
 * optional ones; each time the form becomes visible it runs OnDialogUpdate, the virtual
 * InitializeLayout and then centres itself, and on the first activation it calls
 * ActivateFirstControl. Closing copies the chosen result into the shared finishEventArgs and
 * raises FinishingDialog, whose handlers may veto the close through Cancel; a modeless close then
 * raises FinishedDialog. Help requests go to a help file and navigator picked from HelpType,
 * HelpPage and, for page dialogs, the selected page.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Controls;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Appearance = Infragistics.Win.Appearance;

namespace Brivelin.CyGUI.Base
{
	#region Class: CyBaseDialog

	/// <summary>
	/// This class is used as the base class for all dialog windows.
	/// </summary>
	public class CyBaseDialog : Form, ICyDialogHelpProvider
	{
		#region Fields

		/// <summary>
		/// Group box hosting OK, Cancel and every optional bar item; its width feeds
		/// ControlBarWidth and its height fixes where the bottom stack starts.
		/// </summary>
		private UltraGroupBox defaultGroup;
		/// <summary>
		/// Created with the form rather than through a container, so Dispose releases it
		/// explicitly.
		/// </summary>
		private readonly System.Windows.Forms.ToolTip toolTips = new System.Windows.Forms.ToolTip();
		private readonly IContainer components;

		public const int		layoutGapSmall = 4;
		public const int		layoutGapNormal = 8;

        /// <summary>
        /// Optional bar buttons; each stays null unless its DialogCreateFlags bit was passed to the
        /// flag constructor, so code touching them must check for null as RelocateDynamicButtons
        /// does.
        /// </summary>
        protected UltraButton		btnApply;
		protected UltraButton		btnDefault;
		protected UltraButton		btnHelp;
		protected UltraButton		btnOptions;
		protected UltraButton		btnPreview3D;
		protected UltraButton		btnPresetNew;
		protected UltraButton		btnPresetOpen;
		protected UltraButton		btnPresetSave;
		/// <summary>
		/// Always created by InitializeComponent; their designer positions are the reference from
		/// which every optional item's place is computed.
		/// </summary>
		private UltraButton		btnOk;
		private UltraButton		btnCancel;
		/// <summary>
		/// Resize marker image, created only for SizableArrow and positioned like a bottom-stack
		/// button.
		/// </summary>
		private UltraPictureBox	picSizable;

		protected PreviewToolWindow	previewWindow;
		protected OptionsToolWindow	optionsWindow;

		/// <summary>
		/// Cleared after the first Activated event so ActivateFirstControl runs once per instance,
		/// not each time the window regains activation.
		/// </summary>
		private bool				firstActivation = true;
		/// <summary>
		/// Returned by HelpType and used by btnHelp_Click to choose the help navigator.
		/// </summary>
		protected DialogHelpType	helpType;

		/// <summary>
		/// Additional dialog information for the event InitDialog.
		/// </summary>
		internal CyInitDialogEventArgs	initEventArgs;
		/// <summary>
		/// Additional dialog information for the events FinishingDialog and FinishedDialog.
		/// </summary>
		internal CyFinishDialogEventArgs finishEventArgs;

		/// <summary>
		/// The initially activated sub window. If not specified CyDialogForm automatically activates the first available sub window.
		/// </summary>
		protected Control	initiallyFocusedControl;
		/// <summary>
		/// The minimum possible height of the dialog window based on the size of its visible buttons.
		/// </summary>
		protected int		minimumDialogHeight = 100;

		/// <summary>
		/// Optional text that is added after the default title of the dialog.
		/// </summary>
		private string	customizedDialogTitle;
		/// <summary>
		/// Backing delegates for the four explicit events; the internal On... methods read them and
		/// invoke only when at least one handler is attached.
		/// </summary>
		private CyInitDialogEventHandler	initDialogHandler;
		private CyFinishDialogEventHandler	finishingDialogHandler;
		private CyFinishDialogEventHandler	finishedDialogHandler;
		private OptionsEventHandler			dialogOptionChangedHandler;

		/// <summary>
		/// Everything except OptionsButton and SizableArrow. None of the three flag constants
		/// includes SizableArrow, so the resize marker appears only when a caller adds that bit
		/// itself.
		/// </summary>
		public const DialogCreateFlags defaultCreateFlags =
			DialogCreateFlags.ApplyButton				|
			DialogCreateFlags.DefaultButton				|
			DialogCreateFlags.HelpButton				|
			DialogCreateFlags.PresetNewButton			|
			DialogCreateFlags.PresetOpenButton			|
			DialogCreateFlags.PresetSaveButton			|
			DialogCreateFlags.Preview3DButton;

		/// <summary>
		/// This value represents the minimum number of buttons of the standard button panel which should be created when making use of the Brivelin Exceptional Platform.
		/// Using this value means all dynamically created buttons lose their 'ApplyButton' flag.
		/// </summary>
		public const DialogCreateFlags minCreateFlags =
			DialogCreateFlags.DefaultButton				|
			DialogCreateFlags.HelpButton				|
			DialogCreateFlags.PresetNewButton			|
			DialogCreateFlags.PresetOpenButton			|
			DialogCreateFlags.PresetSaveButton			|
			DialogCreateFlags.Preview3DButton;

		/// <summary>
		/// This value represents the maximum number of buttons of the standard button panel. If used CyDialogForm will 
		/// always create all buttons even if a CyDialogForm descendant closes with first instance creation and will only 
		/// be visually used at runtime.
		/// </summary>
		public const DialogCreateFlags allCreateFlags =
			DialogCreateFlags.ApplyButton				|
			DialogCreateFlags.DefaultButton				|
			DialogCreateFlags.HelpButton				|
			DialogCreateFlags.PresetNewButton			|
			DialogCreateFlags.PresetOpenButton			|
			DialogCreateFlags.PresetSaveButton			|
			DialogCreateFlags.Preview3DButton			|
			DialogCreateFlags.OptionsButton;

		#endregion

		#region Construction & Destruction

		/// <summary>
		/// Initializes a new instance of the CyBaseDialog class.
		/// </summary>
		public CyBaseDialog()
		{
			// Needed by Windows Form at design-time
			InitializeComponent();
			// Pages are laid out in pixels and scaled by dpi alone (CyDialogPageContainer.ShowPageNode);
			// no scaling by the measure of the font against AutoScaleBaseSize, which Mono's substitute
			// font makes x1.28 wide.
			AutoScaleMode = AutoScaleMode.None;

			// Enter = OK, Escape = Cancel
			AcceptButton = btnOk;
			// With btnOk and btnCancel also carrying DialogResult values, Enter or Escape on a
			// modal dialog sets the form's result and ends ShowDialog.
			CancelButton = btnCancel;

			// Set tooltips for action elements
			toolTips.InitialDelay = 300;
			// Tooltip texts are looked up by key through ResourceHelper; the optional items get
			// theirs the same way when the flag InitializeLayout creates them.
			toolTips.SetToolTip(btnOk, ResourceHelper.GetString("tipOk"));
			toolTips.SetToolTip(btnCancel, ResourceHelper.GetString("tipCancel"));
		}

		/// <summary>
		/// Initializes a new instance of the CyBaseDialog class.
		/// </summary>
		/// <param name="dialogCreateFlags"></param>
		public CyBaseDialog(DialogCreateFlags dialogCreateFlags) : this ()
		{
			// Initialize layout
			InitializeLayout(dialogCreateFlags);
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Called before releasing memory.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup happens only on the disposing path; the finalizer path goes straight
			// to the base.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
				toolTips.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Properties

		/// <summary>
		/// The inner tooltip component of the CyDialogForm instance.
		/// </summary>
		public System.Windows.Forms.ToolTip ToolTips
		{
			// Exposes the same tooltip instance that Dispose releases, so tooltips added through
			// it share its 300 ms initial delay.
			get { return toolTips; }
		}

		/// <summary>
		/// Returns the width of the automatically created control bar. This property is primary used by CyPageNode.
		/// </summary>
		public int ControlBarWidth
		{
			// Bar width plus the small gap, i.e. the horizontal offset at which content beside the
			// bar can begin; a 40-pixel group gives 44.
			get { return defaultGroup.Width + layoutGapSmall; }
		}

		/// <summary>
		/// Returns or sets an optional String value that is added after the default title of the dialog.
		/// </summary>
		public string CustomizedDialogTitle
		{
			get { return customizedDialogTitle; }
			set { customizedDialogTitle = value; }
		}

		#endregion

		#region Method Dispatcher

		/// <summary>
		/// Occurs before the dialog is shown.
		/// </summary>
        [Category("CyBaseDialog"), Description("Occurs before the dialog is shown.")]
        public event CyInitDialogEventHandler InitDialog
        {
            add { initDialogHandler += value; }
            remove { initDialogHandler -= value; }
        }

		/// <summary>
		/// Passes the caller's args through unchanged; being virtual, a derived form can act before
		/// or instead of raising the event.
		/// </summary>
		internal virtual void OnInitDialog(CyInitDialogEventArgs e)
		{
			// Needed by child forms
			if (initDialogHandler != null)
				initDialogHandler(this, e);
		}

		/// <summary>
		/// Occurs before the dialog is closed.
		/// </summary>
        [Category("CyBaseDialog"), Description("Occurs before the dialog is closed.")]
        public event CyFinishDialogEventHandler FinishingDialog
        {
            add { finishingDialogHandler += value; }
            remove { finishingDialogHandler -= value; }
        }

		/// <summary>
		/// Handlers receive the shared finishEventArgs, null included if nothing set it; a handler
		/// setting Cancel there vetoes the close in CyBaseDialog_Closing.
		/// </summary>
		internal virtual void OnFinishingDialog()
		{
			// Needed by child forms
			if (finishingDialogHandler != null)
				finishingDialogHandler(this, finishEventArgs);
		}

		/// <summary>
		/// Occurs after the dialog is closed.
		/// </summary>
        [Category("CyBaseDialog"), Description("Occurs after the dialog is closed.")]
        public event CyFinishDialogEventHandler FinishedDialog
        {
            add { finishedDialogHandler += value; }
            remove { finishedDialogHandler -= value; }
        }

		/// <summary>
		/// Raised from CyBaseDialog_Closed only for modeless dialogs, with the same finishEventArgs
		/// instance the FinishingDialog handlers saw.
		/// </summary>
		internal virtual void OnFinishedDialog()
		{
			// Needed by child forms
			if (finishedDialogHandler != null)
				finishedDialogHandler(this, finishEventArgs);
		}

		/// <summary>
		/// Occurs after the value of a dialog option has been changed.
		/// </summary>
        [Category("CyBaseDialog"), Description("Occurs after the value of a dialog option has been changed.")]
        public event OptionsEventHandler DialogOptionChanged
        {
            add { dialogOptionChangedHandler += value; }
            remove { dialogOptionChangedHandler -= value; }
        }

		/// <summary>
		/// Not virtual, unlike the other raisers; it is reached through
		/// optionsWindow_OptionChanged.
		/// </summary>
		internal void OnDialogOptionChanged(OptionsEventArgs e)
		{
			// Needed by child forms
			if (dialogOptionChangedHandler != null)
				dialogOptionChangedHandler(this, e);
		}

		#endregion

		#region Events

		/// <summary>
		/// Records OK in the shared args and clears any earlier veto. A modal dialog needs no Close
		/// call, because btnOk's DialogResult ends ShowDialog and CyBaseDialog_Closing then takes
		/// the result from the form; a modeless one must be closed here.
		/// </summary>
		private void btnOk_Click( object sender, System.EventArgs e )
		{
			if( finishEventArgs != null )
			{
				finishEventArgs.Cancel = false;
				finishEventArgs.Result = DialogResult.OK;
			}

			if( !Modal )
				Close();
		}

		/// <summary>
		/// Mirror of btnOk_Click with Cancel as the recorded result.
		/// </summary>
		private void btnCancel_Click( object sender, System.EventArgs e )
		{
			if( finishEventArgs != null )
			{
				finishEventArgs.Cancel = false;
				finishEventArgs.Result = DialogResult.Cancel;
			}

			if( !Modal )
				Close();
		}

		/// <summary>
		/// Wired only to the Help button created by the flag InitializeLayout; HelpFile and
		/// HelpPage are read at click time, so a page dialog follows its currently selected page.
		/// </summary>
		private void btnHelp_Click(object sender, EventArgs e)
		{
			string helpPage = HelpPage;
			// Turns null into an empty string so the HtmlPage test and the Search keyword never
			// see null.
			if (helpPage == null)
				helpPage = "";

			switch (HelpType)
			{
				case DialogHelpType.Content:
					Help.ShowHelp(this, HelpFile, HelpNavigator.TableOfContents);
					break;
				case DialogHelpType.HtmlPage:
					// An empty page, which the base HelpPage always returns, falls back to the
					// table of contents instead of opening the file without a topic.
					if (String.IsNullOrEmpty(helpPage))
					{
						Help.ShowHelp(this, HelpFile, HelpNavigator.TableOfContents);
					}
					else
					{
						Help.ShowHelp(this, HelpFile, helpPage);
					}
					break;
				case DialogHelpType.Index:
					Help.ShowHelp(this, HelpFile, HelpNavigator.Index);
					break;
				case DialogHelpType.Search:
					// For Search the page string is passed as the Find parameter, not as a topic
					// to open.
					Help.ShowHelp(this, HelpFile, HelpNavigator.Find, helpPage);
					break;
				// Any other HelpType value also opens the table of contents.
				default:
					Help.ShowHelp(this, HelpFile, HelpNavigator.TableOfContents);
					break;
			}
		}

		/// <summary>
		/// Only the first activation moves focus; later activations, such as returning from another
		/// window, leave the user's focus where it was.
		/// </summary>
		private void CyBaseDialog_Activated( object sender, System.EventArgs e )
		{
			if( firstActivation )
			{
				// Run only after Activated event has been raised for the first time!
				ActivateFirstControl();
				firstActivation = false;
			}
		}

		/// <summary>
		/// Runs on every change to visible, not only the first show, so InitializeLayout overrides
		/// must tolerate being called again when a hidden dialog reappears. The order is update,
		/// layout, then centre, so CenterToScreen works on the size the layout produced.
		/// </summary>
		private void CyBaseDialog_VisibleChanged( object sender, System.EventArgs e )
		{
			if( Visible )
			{
				OnDialogUpdate( new CyDialogUpdateEventArgs() );
				// Create Layout
				InitializeLayout();
				// Place Window
				CenterToScreen();
			}
		}

		#endregion

		#region Virtual event methods

		/// <summary>
		/// Called when the dialog window is loaded.
		/// </summary>
		protected virtual void CyBaseDialog_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Called immediately before a modal dialog window is through.
		/// </summary>
		protected virtual void CyBaseDialog_Closing(object sender, CancelEventArgs e)
		{
            // Mono raises Closing as soon as a button sets DialogResult, before the button's Click
            // handler has recorded the result, so the result is taken from the form here.
            if( finishEventArgs != null && Modal && DialogResult != DialogResult.None )
            {
                // Cancel is reset so a veto left by an earlier, refused close attempt does not
                // block this one.
                finishEventArgs.Cancel = false;
                finishEventArgs.Result = DialogResult;
            }

            // For a modeless close not started by OK or Cancel, finishEventArgs still holds
            // whatever result it had before.
            OnFinishingDialog();

			// A handler's Cancel becomes the form's Cancel and keeps the dialog open; with null
			// args the close always proceeds.
			if( finishEventArgs != null )
				if( finishEventArgs.Cancel )
					e.Cancel = true;
		}

		/// <summary>
		/// Called immediately after a modal dialog window has been closed.
		/// </summary>
		protected virtual void CyBaseDialog_Closed(object sender, EventArgs e)
		{
			// Send notification that dialog window is closed
            if( !Modal )
                OnFinishedDialog();
		}

		/// <summary>
		/// Called immediately after a value of a dialog option has been changed.
		/// </summary>
		protected void optionsWindow_OptionChanged(object sender, OptionsEventArgs e)
		{
			// Forwards option changes to DialogOptionChanged subscribers with this dialog, not the
			// options window, as sender.
			OnDialogOptionChanged(e);
		}

		#endregion

		#region Virtual dialog methods

		/// <summary>
		/// The base versions of these hooks only log a debug hint. This overload runs on each show,
		/// while the private flag overload builds the button bar once at construction.
		/// </summary>
		internal virtual void InitializeLayout()
		{
			Logging.Log(this, "InitializeLayout", "Override 'CyBaseDialog.InitializeLayout' to provide basic layout mechanisms!", LoggingType.Debug);
		}

		internal virtual void AdjustLayout()
		{
			Logging.Log(this, "AdjustLayout", "Override 'CyBaseDialog.AdjustLayout' to provide basic layout mechanisms!", LoggingType.Debug);
		}

		/// <summary>
		/// Called once, from the first Activated event.
		/// </summary>
		internal virtual void ActivateFirstControl()
		{
			Logging.Log(this, "ActivateFirstControl", "Override 'CyBaseDialog.ActivateFirstControl' to provide automatic focus handling!", LoggingType.Debug);
		}

		/// <summary>
		/// Empty in the base; called on each show just before InitializeLayout.
		/// </summary>
		internal virtual void OnDialogUpdate( CyDialogUpdateEventArgs e )
		{
			// Needed by child dialog forms
		}

		internal virtual void OnLayoutComplete()
		{
			// Needed by child dialog forms
		}

		#endregion

		#region Protected dialog methods

		/// <summary>
		/// Activates the specified control. This is necessary in order to ensure the right focus behaviour when placing controls within TabControl's.
		/// </summary>
		protected internal static void ActivateInitiallyFocusedControl( Control control )
		{
			// Null is ignored, and a control that already has focus is left alone, so its current
			// text selection is kept.
			if( control == null ) return;
			if ( control.Focused ) return;

			// After focusing, text is selected in full for the three editor kinds below so typing
			// replaces the value; the first matching type wins and any other control is only
			// focused.
			control.Focus();

			// Select text by default
			NumericEditor NumericControl = control as NumericEditor;

			if ( NumericControl != null )
			{
				NumericControl.SelectText();
				return;
			}

			TextBox TextControl = control as TextBox;

			if ( TextControl != null )
			{
				TextControl.SelectAll();
				return;
			}

			UltraTextEditor UltraTextControl = control as UltraTextEditor;

			if ( UltraTextControl != null )
			{
				UltraTextControl.SelectAll();
				return;
			}
		}

		/// <summary>
		/// Activates the first control of a collection of child controls that can receive focus.
		/// This is necessary in order to ensure the right focus behaviour when placing controls within TabControl's.
		/// </summary>
		protected internal static void ActivateControlInCollection( Control.ControlCollection controls )
		{
            // Walks the top-level controls in collection order. For each it first tries its direct
            // children, one level only, then the control itself, and stops at the first control
            // that is focused after its Focus call; disabled or non-tab-stop controls are skipped.
            foreach ( Control control in controls )
			{
				// Validate
				bool SubActivated = false;

				// Activate child controls
				if ( control.Controls.Count > 0 )
				{
					foreach ( Control C in control.Controls )
					{
						if (C.TabStop && C.Enabled)
						{
							// A child that already holds focus is not counted as activated, so the
							// search moves on to later children.
							if (!C.Focused)
							{
								C.Focus();
								// Success is read back from Focused rather than assumed, since
								// calling Focus does not guarantee the control receives focus.
								if (C.Focused) SubActivated = true;
							}

							if (SubActivated) break;
						}
					}
				}

				// Break on first focus
				if ( SubActivated ) break;

				// Reached only when none of this control's children took focus; the same
				// focus-then-check rule applies to the control itself.
				if ( control.TabStop && control.Enabled )
				{
					if ( !control.Focused ) control.Focus();

					if ( control.Focused ) break;
				}
			}
		}


		/// <summary>
		/// Returns the control with current focus.
		/// </summary>
		protected internal static Control GetFocusedControl( Control parentControl )
		{
			// Returns the focused control among the direct children of parentControl, or null when
			// none of them, nor anything inside a GroupBox among them, has focus.
			Control returnValue = GetFocusedControl(parentControl.Controls);

			return returnValue;
		}


		private static Control GetFocusedControl( Control.ControlCollection controls )
		{
			foreach (Control C in controls)
			{
				// Check group boxes
				if (C is GroupBox)
				{
					// GroupBox contents are searched recursively before the box itself; other
					// containers are checked only for their own focus, not their children's.
					Control c2 = GetFocusedControl( ((GroupBox)C).Controls);

					if (c2 != null)
						return c2;
				}

				if ( C.Focused )
					return C;
			}
		
			return null;
		}

		/// <summary>
		/// Sorts the dialog buttons after changing their visibility status at runtime.
		/// </summary>
		protected void RelocateDynamicButtons()
		{
			// Recomputes the positions of the flag InitializeLayout, but only for items that exist
			// and are Visible, so hiding one closes its gap. sX is OK's height and y is OK's top
			// offset, reused as the gap between items.
			int x = btnOk.Location.X;
			int sX = btnOk.Size.Height;
			int y = btnOk.Location.Y;
			// The top stack starts one gap below Cancel. With OK at Y 8, height 24, and Cancel at
			// Y 40, yO starts at 72, and Apply, Default and Help land at 72, 104 and 136.
			int yO = btnCancel.Location.Y + sX + y;
			// The bottom stack starts one gap plus one button above the group's lower edge and
			// moves upward; with a 400-pixel group and the numbers above, the first visible bottom
			// item sits at 368, the next at 336.
			int hp = defaultGroup.Size.Height - y - sX;

			// Reposition buttons
			if (btnApply != null && btnApply.Visible)
			{
				// Width and Height are the form's, but BoundsSpecified.Location makes SetBounds
				// apply only x and yO, so item sizes stay as created.
				btnApply.SetBounds( x, yO, Width, Height, BoundsSpecified.Location );
				yO += sX + y;
			}
			
			if (btnDefault != null && btnDefault.Visible)
			{
				btnDefault.SetBounds( x, yO, Width, Height, BoundsSpecified.Location );
				yO += sX + y;
			}

			if (btnHelp != null && btnHelp.Visible)
			{
				btnHelp.SetBounds( x, yO, Width, Height, BoundsSpecified.Location );
				yO += sX + y;
			}

			// Top stack plus one button and four gaps; with Help ending at yO 168 in the example
			// this gives 168 + 24 + 32 = 224, and each visible bottom item adds another 32.
			minimumDialogHeight = yO + sX + y + y + y + y;

			// Bottom order from the lower edge upward is resize marker, PresetSave, PresetOpen,
			// PresetNew, Preview3D, Options, the same as creation order.
			if (picSizable != null && picSizable.Visible)
			{
				picSizable.SetBounds( x, hp, Width, Height, BoundsSpecified.Location );
				hp -=  sX + y;
				minimumDialogHeight += sX + y;
			}

			if (btnPresetSave != null && btnPresetSave.Visible)
			{
				btnPresetSave.SetBounds( x, hp, Width, Height, BoundsSpecified.Location );
				hp -= sX + y;
				minimumDialogHeight += sX + y;
			}
			
			if (btnPresetOpen != null && btnPresetOpen.Visible)
			{
				btnPresetOpen.SetBounds( x, hp, Width, Height, BoundsSpecified.Location );
				hp -= sX + y;
				minimumDialogHeight += sX + y;
			}

			if (btnPresetNew != null && btnPresetNew.Visible)
			{
				btnPresetNew.SetBounds( x, hp, Width, Height, BoundsSpecified.Location );
				hp -= sX + y;
				minimumDialogHeight += sX + y;
			}

			if (btnPreview3D != null && btnPreview3D.Visible)
			{
				btnPreview3D.SetBounds( x, hp, Width, Height, BoundsSpecified.Location );
				hp -= sX + y;
				minimumDialogHeight += sX + y;
			}

			if (btnOptions != null && btnOptions.Visible)
			{
				btnOptions.SetBounds( x, hp, Width, Height, BoundsSpecified.Location );
				hp -= sX + y;
				minimumDialogHeight += sX + y;
			}
		}

		#endregion

		#region GUI Code

		/// <summary>
		/// Creates the optional bar items selected by the flags, once, at construction, using the
		/// same geometry as RelocateDynamicButtons. The parameter hides the constant of the same
		/// name, so the bits tested are always the caller's.
		/// </summary>
		private void InitializeLayout( DialogCreateFlags defaultCreateFlags )
		{
			// General XP style settings
			int TabIndex = 3;
			// Tab indexes for created items start at 3 and rise in creation order, top stack
			// first, then the bottom stack from the lower edge upward.
			int x = btnOk.Location.X;
			int sX = btnOk.Size.Height;
			int y = btnOk.Location.Y;
			int yO = btnCancel.Location.Y + sX + y;
			int hp = defaultGroup.Size.Height - y - sX;

			if ((defaultCreateFlags & DialogCreateFlags.ApplyButton) != 0)
			{
				btnApply = new UltraButton();
				Appearance appearance2 = new Appearance();

				appearance2.BackColor = Color.FromArgb(228, 238, 248);
				appearance2.BackColor2 = Color.FromArgb(140, 170, 200);
				appearance2.BackGradientAlignment = GradientAlignment.Form;
				appearance2.BackGradientStyle = GradientStyle.Horizontal;
				appearance2.Image = ResourceHelper.LoadBitmap( "btnApply" );
				appearance2.ImageHAlign = HAlign.Center;
				appearance2.ImageVAlign = VAlign.Middle;
				btnApply.Appearance = appearance2;
				btnApply.ButtonStyle = UIElementButtonStyle.WindowsXPCommandButton;
				// Apply starts disabled, unlike every other created button.
				btnApply.Enabled = false;
				btnApply.ImageSize = new Size(24, 16);
				btnApply.ImageTransparentColor = Color.Magenta;
				// Top-stack buttons keep the default top-left anchoring, so they stay put when the
				// group is resized.
				btnApply.Location = new Point(x, yO);
				btnApply.Name = "btnApply";
				btnApply.Size = new Size(32, 24);
				btnApply.UseOsThemes = DefaultableBoolean.False;
				btnApply.TabIndex = TabIndex++;

				toolTips.SetToolTip(btnApply, ResourceHelper.GetString("tipApply"));

				defaultGroup.Controls.Add(btnApply);
				yO += sX + y;
			}

			if ((defaultCreateFlags & DialogCreateFlags.DefaultButton) != 0)
			{
				btnDefault = new UltraButton();

				Appearance appearance3 = new Appearance();
				appearance3.BackColor = Color.FromArgb(228, 238, 248);
				appearance3.BackColor2 = Color.FromArgb(140, 170, 200);
				appearance3.BackGradientAlignment = GradientAlignment.Form;
				appearance3.BackGradientStyle = GradientStyle.Horizontal;
				appearance3.Image = ResourceHelper.LoadBitmap( "btnDefault" );
				appearance3.ImageHAlign = HAlign.Center;
				appearance3.ImageVAlign = VAlign.Middle;
				btnDefault.Appearance = appearance3;
				btnDefault.ButtonStyle = UIElementButtonStyle.WindowsXPCommandButton;
				btnDefault.ImageSize = new Size(24, 16);
				btnDefault.ImageTransparentColor = Color.Magenta;
				btnDefault.Location = new Point(x, yO);
				btnDefault.Name = "btnDefault";
				btnDefault.Size = new Size(32, 24);
				btnDefault.UseOsThemes = DefaultableBoolean.False;
				btnDefault.TabIndex = TabIndex++;

				toolTips.SetToolTip(btnDefault, ResourceHelper.GetString("tipDefault"));

				defaultGroup.Controls.Add(btnDefault);
				yO += sX + y;
			}

			if ((defaultCreateFlags & DialogCreateFlags.HelpButton) != 0)
			{
				btnHelp = new UltraButton();

				Appearance appearance4 = new Appearance();
				appearance4.BackColor = Color.FromArgb(228, 238, 248);
				appearance4.BackColor2 = Color.FromArgb(140, 170, 200);
				appearance4.BackGradientAlignment = GradientAlignment.Form;
				appearance4.BackGradientStyle = GradientStyle.Horizontal;
				appearance4.Image = ResourceHelper.LoadBitmap( "btnHelp" );
				appearance4.ImageHAlign = HAlign.Center;
				appearance4.ImageVAlign = VAlign.Middle;
				btnHelp.Appearance = appearance4;
				btnHelp.ButtonStyle = UIElementButtonStyle.WindowsXPCommandButton;
				btnHelp.ImageSize = new Size(24, 16);
				btnHelp.ImageTransparentColor = Color.Magenta;
				btnHelp.Location = new Point(x, yO);
				btnHelp.Name = "btnHelp";
				btnHelp.Size = new Size(32, 24);
				btnHelp.UseOsThemes = DefaultableBoolean.False;
				btnHelp.TabIndex = TabIndex++;
				// Help is the only created button whose Click is wired in this class.
				btnHelp.Click += btnHelp_Click;

				toolTips.SetToolTip(btnHelp, ResourceHelper.GetString("tipHelp"));

				defaultGroup.Controls.Add(btnHelp);
				yO += sX + y;
			}

			// The minimum height starts at the bottom of the top stack; each bottom item created
			// below adds one button plus one gap.
			minimumDialogHeight = yO;

			if ((defaultCreateFlags & DialogCreateFlags.SizableArrow) != 0)
			{
				picSizable = new UltraPictureBox();

				Appearance appearance5 = new Appearance();
				appearance5.BackColor = Color.FromArgb(228, 238, 248);
				appearance5.BackColor2 = Color.FromArgb(140, 170, 200);
				appearance5.BackGradientAlignment = GradientAlignment.Form;
				appearance5.BackGradientStyle = GradientStyle.Horizontal;
				// Bottom items are anchored Left and Bottom so they follow the group's lower edge
				// when the dialog is resized, while their initial Y comes from hp.
				picSizable.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
				picSizable.Appearance = appearance5;
				picSizable.Image = ResourceHelper.LoadBitmap( "imgSizable" );
				picSizable.ImageTransparentColor = Color.Magenta;
				picSizable.Location = new Point(x, hp);
				picSizable.Name = "picSizable";
				picSizable.ScaleImage = ScaleImage.Never;
				picSizable.Size = new Size(32, 24);
				picSizable.UseOsThemes = DefaultableBoolean.False;
				picSizable.TabIndex = TabIndex++;

				defaultGroup.Controls.Add(picSizable);
				// hp moves up one slot for the next bottom item, and the minimum height grows by
				// the same amount.
				hp -= sX + y;
				minimumDialogHeight += sX + y;
			}

			if ((defaultCreateFlags & DialogCreateFlags.PresetSaveButton) != 0)
			{
				btnPresetSave = new UltraButton();

				Appearance appearance6 = new Appearance();
				appearance6.BackColor = Color.FromArgb(228, 238, 248);
				appearance6.BackColor2 = Color.FromArgb(140, 170, 200);
				appearance6.BackGradientAlignment = GradientAlignment.Form;
				appearance6.BackGradientStyle = GradientStyle.Horizontal;
				appearance6.Image = ResourceHelper.LoadBitmap( "btnPresetSave" );
				appearance6.ImageHAlign = HAlign.Center;
				appearance6.ImageVAlign = VAlign.Middle;
				btnPresetSave.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
				btnPresetSave.Appearance = appearance6;
				btnPresetSave.ButtonStyle = UIElementButtonStyle.WindowsXPCommandButton;
				btnPresetSave.ImageSize = new Size(24, 16);
				btnPresetSave.ImageTransparentColor = Color.Magenta;
				btnPresetSave.Location = new Point(x, hp);
				btnPresetSave.Name = "btnPresetSave";
				btnPresetSave.Size = new Size(32, 24);
				btnPresetSave.UseOsThemes = DefaultableBoolean.False;
				btnPresetSave.TabIndex = TabIndex++;

				toolTips.SetToolTip(btnPresetSave, ResourceHelper.GetString("tipPresetSave"));

				defaultGroup.Controls.Add(btnPresetSave);
				hp -= sX + y;
				minimumDialogHeight += sX + y;
			}

			if ((defaultCreateFlags & DialogCreateFlags.PresetOpenButton) != 0)
			{
				btnPresetOpen = new UltraButton();

				Appearance appearance7 = new Appearance();
				appearance7.BackColor = Color.FromArgb(228, 238, 248);
				appearance7.BackColor2 = Color.FromArgb(140, 170, 200);
				appearance7.BackGradientAlignment = GradientAlignment.Form;
				appearance7.BackGradientStyle = GradientStyle.Horizontal;
				appearance7.Image = ResourceHelper.LoadBitmap( "btnPresetOpen" );
				appearance7.ImageHAlign = HAlign.Center;
				appearance7.ImageVAlign = VAlign.Middle;
				btnPresetOpen.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
				btnPresetOpen.Appearance = appearance7;
				btnPresetOpen.ButtonStyle = UIElementButtonStyle.WindowsXPCommandButton;
				btnPresetOpen.ImageSize = new Size(24, 16);
				btnPresetOpen.ImageTransparentColor = Color.Magenta;
				btnPresetOpen.Location = new Point(x, hp);
				btnPresetOpen.Name = "btnPresetOpen";
				btnPresetOpen.Size = new Size(32, 24);
				btnPresetOpen.UseOsThemes = DefaultableBoolean.False;
				btnPresetOpen.TabIndex = TabIndex++;

				toolTips.SetToolTip(btnPresetOpen, ResourceHelper.GetString("tipPresetOpen"));

				defaultGroup.Controls.Add(btnPresetOpen);
				hp -= sX + y;
				minimumDialogHeight += sX + y;
			}

			if ((defaultCreateFlags & DialogCreateFlags.PresetNewButton) != 0)
			{
				btnPresetNew = new UltraButton();

				Appearance appearance8 = new Appearance();
				appearance8.BackColor = Color.FromArgb(228, 238, 248);
				appearance8.BackColor2 = Color.FromArgb(140, 170, 200);
				appearance8.BackGradientAlignment = GradientAlignment.Form;
				appearance8.BackGradientStyle = GradientStyle.Horizontal;
				appearance8.Image = ResourceHelper.LoadBitmap( "btnPresetNew" );
				appearance8.ImageHAlign = HAlign.Center;
				appearance8.ImageVAlign = VAlign.Middle;
				btnPresetNew.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
				btnPresetNew.Appearance = appearance8;
				btnPresetNew.ButtonStyle = UIElementButtonStyle.WindowsXPCommandButton;
				btnPresetNew.ImageSize = new Size(24, 16);
				btnPresetNew.ImageTransparentColor = Color.Magenta;
				btnPresetNew.Location = new Point(x, hp);
				btnPresetNew.Name = "btnPresetNew";
				btnPresetNew.Size = new Size(32, 24);
				btnPresetNew.UseOsThemes = DefaultableBoolean.False;
				btnPresetNew.TabIndex = TabIndex++;

				toolTips.SetToolTip(btnPresetNew, ResourceHelper.GetString("tipPresetNew"));

				defaultGroup.Controls.Add(btnPresetNew);
				hp -= sX + y;
				minimumDialogHeight += sX + y;
			}

			if ((defaultCreateFlags & DialogCreateFlags.Preview3DButton) != 0)
			{
				btnPreview3D = new UltraButton();

				Appearance appearance9 = new Appearance();
				appearance9.BackColor = Color.FromArgb(228, 238, 248);
				appearance9.BackColor2 = Color.FromArgb(140, 170, 200);
				appearance9.BackGradientAlignment = GradientAlignment.Form;
				appearance9.BackGradientStyle = GradientStyle.Horizontal;
				appearance9.Image = ResourceHelper.LoadBitmap( "btnPreview3D" );
				appearance9.ImageHAlign = HAlign.Center;
				appearance9.ImageVAlign = VAlign.Middle;
				btnPreview3D.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
				btnPreview3D.Appearance = appearance9;
				btnPreview3D.ButtonStyle = UIElementButtonStyle.WindowsXPCommandButton;
				btnPreview3D.ImageSize = new Size(24, 16);
				btnPreview3D.ImageTransparentColor = Color.Magenta;
				btnPreview3D.Location = new Point(x, hp);
				btnPreview3D.Name = "btnPreview3D";
				btnPreview3D.Size = new Size(32, 24);
				btnPreview3D.UseOsThemes = DefaultableBoolean.False;
				btnPreview3D.TabIndex = TabIndex++;

				toolTips.SetToolTip(btnPreview3D, ResourceHelper.GetString("tipPreview3D"));

				defaultGroup.Controls.Add(btnPreview3D);
				hp -= sX + y;
				minimumDialogHeight += sX + y;
			}

			if ((defaultCreateFlags & DialogCreateFlags.OptionsButton) != 0)
			{
				btnOptions = new UltraButton();

				Appearance appearance10 = new Appearance();
				appearance10.BackColor = Color.FromArgb(228, 238, 248);
				appearance10.BackColor2 = Color.FromArgb(140, 170, 200);
				appearance10.BackGradientAlignment = GradientAlignment.Form;
				appearance10.BackGradientStyle = GradientStyle.Horizontal;
				appearance10.Image = ResourceHelper.LoadBitmap( "btnOptions" );
				appearance10.ImageHAlign = HAlign.Center;
				appearance10.ImageVAlign = VAlign.Middle;
				btnOptions.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
				btnOptions.Appearance = appearance10;
				btnOptions.ButtonStyle = UIElementButtonStyle.WindowsXPCommandButton;
				btnOptions.ImageSize = new Size(24, 16);
				btnOptions.ImageTransparentColor = Color.Magenta;
				btnOptions.Location = new Point(x, hp);
				btnOptions.Name = "btnOptions";
				btnOptions.Size = new Size(32, 24);
				btnOptions.UseOsThemes = DefaultableBoolean.False;
				btnOptions.TabIndex = TabIndex++;

				toolTips.SetToolTip(btnOptions, ResourceHelper.GetString("tipOptions"));
				
				defaultGroup.Controls.Add(btnOptions);
				hp -= sX + y;
				minimumDialogHeight += sX + y;
			}
		}

		#endregion

		#region ICyDialogHelpProvider members

		/// <summary>
		/// The help file used to display help for this dialog when using a CyDialogPage &lt;- CyPageNode &lt;- CyPageContainer structure.
		/// </summary>
		public string HelpFile
		{
			// For a CyPageDialog whose selected page implements ICyDialogHelpProvider, that page's
			// help file wins; otherwise, including when no page node is selected, the global help
			// path is used.
			get
			{
				if (this is CyPageDialog)
				{
					// PageContainer is taken as non-null for any CyPageDialog; only the selected
					// node is checked for null.
					CyDialogPageContainer PageContainer = ((CyPageDialog)this).PageContainer;
					CyPageNode PageNode = PageContainer.SelectedPageNode;

					if (PageNode != null)
					{
						CyDialogPage DialogPage = PageNode.DialogPage;

						if (DialogPage is ICyDialogHelpProvider)
							return ((ICyDialogHelpProvider)DialogPage).HelpFile;
					}
				}

				// Default
				return GlobalConfig.HelpFilePath;
			}
		}

		/// <summary>
		/// The help page used to display help for this dialog when using a CyDialogPage &lt;- CyPageNode &lt;- CyPageContainer structure.
		/// </summary>
		public virtual string HelpPage
		{
			// Always empty in the base, which makes HtmlPage help open the table of contents and
			// Search run with an empty keyword unless a derived dialog overrides it.
			get { return String.Empty; }
		}

		/// <summary>
		/// The help type used to display help for this dialog when using a CyDialogPage &lt;- CyPageNode &lt;- CyPageContainer structure.
		/// </summary>
		public virtual DialogHelpType HelpType
		{
			// Returns the protected helpType field, so a derived dialog can either set the field
			// or override the property.
			get { return helpType; }
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the group box, OK and Cancel, reads most of their properties from this class's
		/// resources by key, and wires the form's Activated, Closed, Closing, Load and
		/// VisibleChanged handlers. Because optional items are placed relative to OK and Cancel,
		/// their resource location and size values drive the whole bar layout.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(CyBaseDialog));
			Appearance appearance1 = new Appearance();
			Appearance appearance2 = new Appearance();
			Appearance appearance3 = new Appearance();
			this.defaultGroup = new UltraGroupBox();
			this.btnOk = new UltraButton();
			this.btnCancel = new UltraButton();
			((ISupportInitialize)(this.defaultGroup)).BeginInit();
			this.defaultGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// defaultGroup
			// 
			this.defaultGroup.AccessibleDescription = resources.GetString("defaultGroup.AccessibleDescription");
			this.defaultGroup.AccessibleName = resources.GetString("defaultGroup.AccessibleName");
			this.defaultGroup.Anchor = ((AnchorStyles)(resources.GetObject("defaultGroup.Anchor")));
			appearance1.BackColor = Color.FromArgb(228, 238, 248);
			appearance1.BackColor2 = Color.FromArgb(140, 170, 200);
			appearance1.BackGradientAlignment = GradientAlignment.Element;
			appearance1.BackGradientStyle = GradientStyle.Horizontal;
			this.defaultGroup.Appearance = appearance1;
			this.defaultGroup.BackgroundImage = ((Image)(resources.GetObject("defaultGroup.BackgroundImage")));
			this.defaultGroup.BorderStyle = GroupBoxBorderStyle.RectangularSolid;
			this.defaultGroup.Controls.Add(this.btnOk);
			this.defaultGroup.Controls.Add(this.btnCancel);
			this.defaultGroup.Dock = ((DockStyle)(resources.GetObject("defaultGroup.Dock")));
			this.defaultGroup.Enabled = ((bool)(resources.GetObject("defaultGroup.Enabled")));
			this.defaultGroup.Font = ((Font)(resources.GetObject("defaultGroup.Font")));
			this.defaultGroup.ImeMode = ((ImeMode)(resources.GetObject("defaultGroup.ImeMode")));
			this.defaultGroup.Location = ((Point)(resources.GetObject("defaultGroup.Location")));
			this.defaultGroup.Name = "defaultGroup";
			this.defaultGroup.RightToLeft = ((RightToLeft)(resources.GetObject("defaultGroup.RightToLeft")));
			this.defaultGroup.Size = ((Size)(resources.GetObject("defaultGroup.Size")));
			this.defaultGroup.UseOsThemes = DefaultableBoolean.False;
			this.defaultGroup.TabIndex = ((int)(resources.GetObject("defaultGroup.TabIndex")));
			this.defaultGroup.Text = resources.GetString("defaultGroup.Text");
			this.defaultGroup.Visible = ((bool)(resources.GetObject("defaultGroup.Visible")));
			// 
			// btnOk
			// 
			this.btnOk.AccessibleDescription = resources.GetString("btnOk.AccessibleDescription");
			this.btnOk.AccessibleName = resources.GetString("btnOk.AccessibleName");
			this.btnOk.Anchor = ((AnchorStyles)(resources.GetObject("btnOk.Anchor")));
			appearance2.BackColor = Color.FromArgb(228, 238, 248);
			appearance2.BackColor2 = Color.FromArgb(140, 170, 200);
			appearance2.BackGradientAlignment = GradientAlignment.Form;
			appearance2.BackGradientStyle = GradientStyle.Horizontal;
			appearance2.Image = resources.GetObject("appearance2.Image");
			appearance2.ImageHAlign = HAlign.Center;
			appearance2.ImageVAlign = VAlign.Middle;
			this.btnOk.Appearance = appearance2;
			this.btnOk.AutoSize = ((bool)(resources.GetObject("btnOk.AutoSize")));
			this.btnOk.BackgroundImage = ((Image)(resources.GetObject("btnOk.BackgroundImage")));
			this.btnOk.ButtonStyle = UIElementButtonStyle.WindowsXPCommandButton;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Dock = ((DockStyle)(resources.GetObject("btnOk.Dock")));
			this.btnOk.Enabled = ((bool)(resources.GetObject("btnOk.Enabled")));
			this.btnOk.Font = ((Font)(resources.GetObject("btnOk.Font")));
			this.btnOk.UseHotTracking = DefaultableBoolean.True;
			this.btnOk.ImageSize = new Size(24, 16);
			this.btnOk.ImageTransparentColor = Color.Magenta;
			this.btnOk.ImeMode = ((ImeMode)(resources.GetObject("btnOk.ImeMode")));
			this.btnOk.Location = ((Point)(resources.GetObject("btnOk.Location")));
			this.btnOk.Name = "btnOk";
			this.btnOk.RightToLeft = ((RightToLeft)(resources.GetObject("btnOk.RightToLeft")));
			this.btnOk.Size = ((Size)(resources.GetObject("btnOk.Size")));
			this.btnOk.UseOsThemes = DefaultableBoolean.False;
			this.btnOk.TabIndex = ((int)(resources.GetObject("btnOk.TabIndex")));
			this.btnOk.Text = resources.GetString("btnOk.Text");
			this.btnOk.Visible = ((bool)(resources.GetObject("btnOk.Visible")));
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
			this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
			this.btnCancel.Anchor = ((AnchorStyles)(resources.GetObject("btnCancel.Anchor")));
			appearance3.BackColor = Color.FromArgb(228, 238, 248);
			appearance3.BackColor2 = Color.FromArgb(140, 170, 200);
			appearance3.BackGradientAlignment = GradientAlignment.Form;
			appearance3.BackGradientStyle = GradientStyle.Horizontal;
			appearance3.Image = resources.GetObject("appearance3.Image");
			appearance3.ImageHAlign = HAlign.Center;
			appearance3.ImageVAlign = VAlign.Middle;
			this.btnCancel.Appearance = appearance3;
			this.btnCancel.AutoSize = ((bool)(resources.GetObject("btnCancel.AutoSize")));
			this.btnCancel.BackgroundImage = ((Image)(resources.GetObject("btnCancel.BackgroundImage")));
			this.btnCancel.ButtonStyle = UIElementButtonStyle.WindowsXPCommandButton;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Dock = ((DockStyle)(resources.GetObject("btnCancel.Dock")));
			this.btnCancel.Enabled = ((bool)(resources.GetObject("btnCancel.Enabled")));
			this.btnCancel.Font = ((Font)(resources.GetObject("btnCancel.Font")));
			this.btnCancel.UseHotTracking = DefaultableBoolean.True;
			this.btnCancel.ImageSize = new Size(24, 16);
			this.btnCancel.ImageTransparentColor = Color.Magenta;
			this.btnCancel.ImeMode = ((ImeMode)(resources.GetObject("btnCancel.ImeMode")));
			this.btnCancel.Location = ((Point)(resources.GetObject("btnCancel.Location")));
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = ((RightToLeft)(resources.GetObject("btnCancel.RightToLeft")));
			this.btnCancel.Size = ((Size)(resources.GetObject("btnCancel.Size")));
			this.btnCancel.UseOsThemes = DefaultableBoolean.False;
			this.btnCancel.TabIndex = ((int)(resources.GetObject("btnCancel.TabIndex")));
			this.btnCancel.Text = resources.GetString("btnCancel.Text");
			this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// CyBaseDialog
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.defaultGroup);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "CyBaseDialog";
			this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Activated += new EventHandler(this.CyBaseDialog_Activated);
			this.Closed += new EventHandler(this.CyBaseDialog_Closed);
			this.Closing += new CancelEventHandler(this.CyBaseDialog_Closing);
			this.Load += new EventHandler(this.CyBaseDialog_Load);
			this.VisibleChanged += new EventHandler(this.CyBaseDialog_VisibleChanged);
			((ISupportInitialize)(this.defaultGroup)).EndInit();
			this.defaultGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}

	#endregion
}
