/*
 * Edits a double that is always stored in the default unit but typed, shown and parsed in a
 * selectable presentation unit, using a text box, a unit label inside a panel and a trackbar
 * drop-down. Each keystroke runs FireValueChanging, which parses the text through retrieve_text,
 * converts it to the default unit, clamps and rounds it; leaving the text box or closing the popup
 * then raises ValueChanged and rewrites the text in normalized form. Unit settings come from
 * GlobalConfig.Units indexed by ValueType, and the context menu switches the presentation
 * description. _isSettingValue keeps programmatic text writes from counting as user edits, and
 * _isInitializing defers layout, menu and label work until EndInit.
 */
namespace Brivelin.CyGUI.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Brivelin.CyMath;
	using Brivelin.PrilaZo;

	//-------------------------------------------------------------------------
	[ToolboxItem(true), DefaultEvent("ValueChanged")]
	[System.ComponentModel.Designer(typeof(Brivelin.CyGUI.Controls.Design.NumericEditorDesigner))]
	public class NumericEditor : System.Windows.Forms.UserControl, System.ComponentModel.ISupportInitialize
	{
		//-----------------------------------------------------------------
		public NumericEditor()
		{
			InitializeComponent();
			this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true );
			// Overrides the field's Length initializer so load_unit_settings picks the Common
			// entry of GlobalConfig.Units.
			_valueType = NumericValueType.Common;
			load_unit_settings();
		}

		///-----------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		///-----------------------------------------------------------------
		/// <summary>delegates for ValueChanging and ValueChanged events</summary>
		EventHandler _valueChanging=null, _valueChanged=null;
		[Description( "Occurs when the property Value is changing." )]
		public event EventHandler ValueChanging
		{
			add
			{
				// Lock-free subscribe: combine onto a snapshot and publish it with
				// CompareExchange; if another thread replaced the field in between, the comparison
				// fails and the loop retries with the fresh delegate.
				for( ; ; )
				{
					EventHandler oldValue = _valueChanging;
					EventHandler newValue = (EventHandler)System.Delegate.Combine( oldValue, value );
					if( (object)oldValue == (object)System.Threading.Interlocked.CompareExchange(ref _valueChanging, newValue, oldValue) )
					{
						break;
					}
				}
			}
			remove
			{
				for( ; ; )
				{
					EventHandler oldValue = _valueChanging;
					EventHandler newValue = (EventHandler)System.Delegate.Remove( oldValue, value );
					if( (object)oldValue == (object)System.Threading.Interlocked.CompareExchange(ref _valueChanging, newValue, oldValue ) )
					{
						break;
					}
				}
			}
		}

		[Description( "Occurs when the focus leaves the editor control and the property Value has changed." )]
		public event EventHandler ValueChanged
		{
			add
			{
				// Same compare-and-swap retry loop as ValueChanging, applied to _valueChanged.
				for( ; ; )
				{
					EventHandler oldValue = _valueChanged;
					EventHandler newValue = (EventHandler)System.Delegate.Combine( oldValue, value );
					if( (object)oldValue == (object)System.Threading.Interlocked.CompareExchange(ref _valueChanged, newValue, oldValue) )
					{
						break;
					}
				}
			}
			remove
			{
				for( ; ; )
				{
					EventHandler oldValue = _valueChanged;
					EventHandler newValue = (EventHandler)System.Delegate.Remove( oldValue, value );
					if( (object)oldValue == (object)System.Threading.Interlocked.CompareExchange(ref _valueChanged, newValue, oldValue ) )
					{
						break;
					}
				}
			}
		}

		//-----------------------------------------------------------------
		#region public properties

		const int c_paddingL = 2;
		/// <summary>
		/// c_paddingL is the gap left of the drop-down button and c_paddingR the gap before the
		/// unit panel; adjust_appearance subtracts both from the text box width.
		/// </summary>
		const int c_paddingR = 3;

		/// <summary>flag to indicate that the control is currently being initialized</summary>
		private bool _isInitializing;

		/// <summary>flag to indicate whether OnValueChanged should be called when lost focus</summary>
		private bool _okToPerformValueChanged;

		/// <summary>flag to indicate that we are currently setting the Value property of this control internally</summary>
		private bool _isSettingValue;

		/// <summary>we need to calculate intermediate values, which can be of higher precision than this editor's own representation</summary>
		private double _value=1.0;

		/// <summary>maximum value allowed (in default unit)</summary>
		private double _maximum=100.0;

		/// <summary>minimum value allowed (in default unit)</summary>
		private double _minimum=0.0;

		/// <summary>number of decimal places to display, -1 for default determined by unit -</summary>
		private int _decimalPlaces=-1;

		/// <summary>value type of the numeric value edited by this control</summary>
		private NumericValueType _valueType=NumericValueType.Length;

		/// <summary>flag to indicate whether to round the numeric value to five significant digits</summary>
		private bool _roundValue=true;

		/// <summary>unit settings used to convert and format to and from default unit values</summary>
		private Unit _unitSettings=null;

		/// <summary>flag to indicate whether to show numeric drop down control</summary>
		private bool _showNumericDropDown=true;

		/// <summary>backing field to determine whether the label should be shown all the time or just when the valuetype supports a unit</summary>
		private LabelVisibility _labelVisibility = LabelVisibility.Default;

		/// <summary>flag to indicate that the control is currently being scaled</summary>
		private bool _isScaling=false;

		[DefaultValue(1.0)]
		[Category("Numeric Value"), Browsable(true), Description("The numeric value represented by this control. Unit of value is always the default unit.")]
		public double Value 
		{
			get { return _value; }
			set
			{
				_value=value;
				// Clamps to the current bounds: with the defaults 0..100, assigning 150 stores
				// 100. No event is raised, because set_text raises the _isSettingValue guard and
				// the resulting TextChanged returns early.
				if( value > _maximum )
					_value = _maximum;
				else if( value < _minimum )
					_value = _minimum;

				set_text();
			}
		}

		[DefaultValue(NumericValueType.Common), Category("Numeric Value"), Browsable(true), Description("Specifies the type of the numeric value edited by this control.")]
		public NumericValueType ValueType 
		{
			get { return _valueType; }
			set
			{
				if( _valueType != value )
				{
					_valueType=value;
					// Reloads the unit for the new type; outside initialization the layout,
					// context menu, unit label and text are rebuilt to match it.
					load_unit_settings();
					if( !_isInitializing )
					{
                        adjust_appearance();
                        // The previous menu is disposed before it is replaced.
                        if( this.ContextMenu != null ) this.ContextMenu.Dispose();
                        this.ContextMenu = create_menu();
                        on_descriptor_switched();
					}
				}
			}
		}

		[DefaultValue(0.0), Category("Numeric Value"), Browsable(true), Description("The minimum value allowed for this control. The unit is the default unit.")]
		public double MinValue 
		{
			get { return System.Convert.ToDouble(_minimum); }
			set
			{
				_minimum=value;
				// During initialization the bound is stored without clamping _value.
				if( !_isInitializing )
				{
					if( _value < _minimum )
					{
						_value=_minimum;
						set_text();
					}
				}
			}
		}

		[DefaultValue(100.0), Category("Numeric Value"), Browsable(true), Description("The maximum value allowed for this control. The unit is the default unit.")]
		public double MaxValue
		{
			get { return System.Convert.ToDouble(_maximum); }
			set
			{
				_maximum=value;
				if( !_isInitializing )
				{
					if( _value > _maximum )
					{
						_value=_maximum;
						set_text();
					}
				}
			}
		}

		[DefaultValue(true), Category("Numeric Value"), Browsable(true), Description("Indicating whether the numeric value is editable or not.")]
		public bool Editable 
		{
			get { return _txtNum.Enabled; }
			set
			{
				_txtNum.Enabled=value;
				_numDropDown.Enabled = value;
				// Keeps the drop-down hidden when ShowNumericDropDown is off, whatever the enabled
				// state.
				if( !_showNumericDropDown )
					_numDropDown.Visible = false;
			}
		}

		[DefaultValue(-1), Category("Numeric Value"), Browsable(true), Description("Number of decimal places that may override the unit's setting when being >= 0.")]
		public int DecimalPlaces 
		{
			get { return _decimalPlaces; }
			set
			{
				if( _decimalPlaces != value )
				{
					_decimalPlaces=value;
					if( !_isInitializing )
					{
						// Reformats the text; -1 uses the unit's own decimal places, while 0 or
						// more overrides them.
						on_descriptor_switched();
					}
				}
			}
		}

		[DefaultValue(true), Category("Numeric Value"), Browsable(true), Description("Indicating whether to round the numeric value to five digits.")]
		public bool RoundValue
		{
			get { return _roundValue; }
			set { _roundValue=value; }
		}

		[DefaultValue(32), Category("Appearance"), Browsable(true), Description("The width of the label displaying the unit.")]
		public int LabelWidth
		{
			get { return _unitPanel.Width; }
			set 
			{
				if( _unitPanel.Width != value )
				{
					// The label width is the width of the panel holding the label, and it shrinks
					// the text box in adjust_appearance.
					_unitPanel.Width=value;
					if( !_isInitializing )
					{
						adjust_appearance();
					}
				}
			}
		}

		[DefaultValue(LabelVisibility.Default), Category("Appearance"), Browsable(true), Description("Defines the label's visibility. Default behaviour will hide the label for 'NumericValueType.Common'.")]
		public LabelVisibility LabelVisibility
		{
			get { return _labelVisibility; }
			set 
			{
				if( _labelVisibility != value )
				{
					_labelVisibility=value;
					if( !_isInitializing )
					{
						adjust_appearance();
					}
				}
			}
		}

		[DefaultValue(true), Category("Appearance"), Browsable(true), Description("Indicating whether to show a numeric-dropdown-control to adjust the value using a trackbar.")]
		public bool ShowNumericDropDown
		{
			get { return _showNumericDropDown; }
			set 
			{
				_showNumericDropDown = value;
				// This only toggles visibility; the text box width is recomputed at the next
				// adjust_appearance call, such as a resize, a label change or EndInit.
				_numDropDown.Visible = _showNumericDropDown;
			}
		}

        [Browsable(false)]
        internal int CellHeight
        {
            get
            {
                // Returns 16 when there is no text box or font yet. Otherwise it returns the
                // font's cell ascent in pixels plus 3.
                if (_txtNum == null || _txtNum.Font == null) return 16;

                Font font = _txtNum.Font;
                // Example: Height 15, ascent 1854, line spacing 2355 gives 15*1854/2355 = 11.8,
                // truncated to 11, plus 1 plus 2 = 14.
                int fheight = (int)(font.Height * font.FontFamily.GetCellAscent(font.Style) / (float)font.FontFamily.GetLineSpacing(font.Style)) + 1;
                fheight += 2;
                return fheight;
            }
        }

		#endregion

		//-----------------------------------------------------------------
		#region public functions
		public void SelectText()
		{
			this._txtNum.SelectAll();
		}

        public void OnUnitSettingsChanged()
        {
			// Reloads from GlobalConfig, so a presentation unit chosen earlier through this
			// editor's menu is replaced by the one in the reloaded settings.
			load_unit_settings();
            set_text();
            if (!_isInitializing)
            {
                adjust_appearance();
                if (this.ContextMenu != null) this.ContextMenu.Dispose();
                this.ContextMenu = create_menu();
                on_descriptor_switched();
            }
        }

        public void SetPreferredUnitDescription(byte descriptionId)
        {
            // If the lookup yields null, nothing changes; otherwise the stored default-unit value
            // stays the same and only its presentation is switched.
            UnitDescription selectedDescription = _unitSettings.Descriptions[descriptionId];
            if (selectedDescription != null)
            {
                _unitSettings.SetPresentationDescription(selectedDescription.ID);
                if (!_isInitializing)
                {
                    on_descriptor_switched();
                }
            }
        }
        #endregion

		#region overridden properties

		[Category("Appearance"), Browsable(true), Description("The BackColor of this control.")]
		public override System.Drawing.Color BackColor 
		{
			get{ return base.BackColor; }
			set
			{
				// The label gets the same color so the unit text matches the control background.
				_lblUnit.BackColor=value;
				base.BackColor =value;
			}
		}


		#endregion

		#region ISupportInitialize methods
		public void BeginInit()
		{
			_isInitializing = true;
		}

		public void EndInit()
		{
			// Performs the layout, menu, label and text work that property setters skipped while
			// _isInitializing was set.
			_isInitializing = false;
            adjust_appearance();
            if (this.ContextMenu != null) this.ContextMenu.Dispose();
            this.ContextMenu = create_menu();
            on_descriptor_switched();
		}
		#endregion

		//-----------------------------------------------------------------------------
		#region member functions including event handlers (grouped into #regions)

		#region private classification functions

		private void adjust_appearance()
		{
			this.SuspendLayout();

			bool visible;
			// Default hides the label only for NumericValueType.Common, Never always hides it, and
			// any other setting shows it.
			switch( _labelVisibility )
			{
				case LabelVisibility.Default:
					visible = (_valueType!=NumericValueType.Common);
					break;
				case LabelVisibility.Never:
					visible = false;
					break;
				default:
					visible=true;
					break;
			}

			_lblUnit.Visible = visible;
			if( visible )
			{
				if( _showNumericDropDown )
				{
					// Example: Width 120, drop-down 16, panel 32 gives 120-2-16-3-32 = 67 pixels
					// for the text box.
					_txtNum.Width = this.Width - c_paddingL - _numDropDown.Width - c_paddingR - _unitPanel.Width;
				}
				else
				{
					_txtNum.Width = this.Width - c_paddingR - _unitPanel.Width;
				}
			}
			else
			{
				if( _showNumericDropDown )
				{
					_txtNum.Width = this.Width - c_paddingL - _numDropDown.Width;
				}
				else
				{
					_txtNum.Width = this.Width;
				}
			}

			if( _showNumericDropDown )
				_numDropDown.Left=_txtNum.Right+c_paddingL;

			_unitPanel.Visible=visible;

			this.ResumeLayout( false );
			// Layout stays suspended while widths change, then runs once here.
			this.PerformLayout();
		}

	
		private void on_descriptor_switched()
		{
			// "??" marks a unit without a presentation description.
			if( _unitSettings != null && _unitSettings.PresentationDescription != null )
				_lblUnit.Text = _unitSettings.PresentationDescription.Token;
			else
				_lblUnit.Text = "??";
			// Menu checks and text both depend on the presentation description, so both are
			// refreshed after it changes.
			refreshUnitMenu();
			set_text();
		}
		#endregion

        #region text sync
		private void set_text()
		{
			// Re-entry guard; it also tells edtNum_TextChanged that the text change is
			// programmatic and not a user edit.
			if( _isSettingValue ) 
				return;
			_isSettingValue=true;
			try
			{
				this._txtNum.Text = format_current_value();
			}
			finally
			{
				_isSettingValue=false;
			}
		}
		
		private void retrieve_text()
		{
            double value;
            bool isFallback = false;
            TextCalculatorResult result = TextCalculatorResult.Ok;
            try
            {
                // Imperial presentations are parsed by the unit itself; otherwise TextCalculator
                // evaluates the text, and any result other than Ok keeps the previous value.
                if (_unitSettings.ShouldBeFormattedImperial)
                {
                    value = _unitSettings.ParseImperialString(_txtNum.Text);
                }
                else
                {
                    value = TextCalculator.Calculate(_txtNum.Text, out result);
                    if (result != TextCalculatorResult.Ok) { value = this._value; isFallback = true; } // just ignore the value set when there's an error
                }
            }
            catch (System.Exception exc)
            {
                // Any parse exception is logged and the previous value is kept.
                Logging.Log(this, "SetCurrentValue", exc.ToString(), LoggingType.Error);
                value = this._value;
                isFallback = true;
            }

            // Parsed input is in the presentation unit and is converted to the default unit; a
            // fallback value is already in the default unit and must not be converted again.
            if (_unitSettings != null && !isFallback)
            {
                _value = _unitSettings.GetDefaultValue(value);
            }
            else
            {
                _value = value;
            }

            // Out-of-range input is clamped to the bounds rather than rejected.
            if (_value > _maximum)
            {
                _value = _maximum;
            }
            else if (_value < _minimum)
            {
                _value = _minimum;
            }

            if (this._roundValue)
            {
                // Rounding with Util.Round(_value, 5) happens only when the default description is
                // presented or its factor is safely divisible.
                if (can_round())
                {
                    _value = Util.Round(_value, 5);
                }
            }
		}

		private string format_current_value()
		{
			try
			{
				// Formatting failures yield empty text instead of an exception.
				return _unitSettings.FormatValue(_value, false, _decimalPlaces);
			}
			catch
			{
				return String.Empty;
			}
		}
		#endregion

		#region value helpers

        private bool can_round()
        {
            return (_unitSettings.PresentingDefaultDescription || _unitSettings.PresentingFactorIsSafelyDivisible);
        }
		#endregion

		#region unit menu 

        private void load_unit_settings()
        {
            try
            {
                // The enum's integer value indexes the global unit table; a null or empty table,
                // an out-of-range index or an exception falls back to Unit.CreateDummyUnit.
                if (GlobalConfig.Units != null && GlobalConfig.Units.Length > 0 && (int)_valueType < GlobalConfig.Units.Length)
                {
                    // The editor works on the Clone() result, not on the shared GlobalConfig
                    // entry.
                    _unitSettings = (Unit)GlobalConfig.Units[(int)_valueType].Clone();
                }
                else
                {
                    _unitSettings = Unit.CreateDummyUnit();
                }
            }
            catch
            {
                _unitSettings = Unit.CreateDummyUnit();
            }
        }


		private System.Windows.Forms.ContextMenu create_menu()
		{
			// With no descriptions, ContextMenu becomes null and refreshUnitMenu returns early.
			if( _unitSettings == null || _unitSettings.Descriptions.Count == 0 ) return null;

			ContextMenu result = new ContextMenu();
			foreach( UnitDescription desc in _unitSettings.Descriptions )
			{
				// Menu items are keyed by LocalizedName; refreshUnitMenu and mnuUnit_Click look
				// descriptions back up by this text.
				MenuItem mi = result.MenuItems.Add( desc.LocalizedName, new EventHandler(mnuUnit_Click) );
				if( object.ReferenceEquals( desc, _unitSettings.PresentationDescription ) )
				{
					mi.Checked = true;
				}
			}
			return result;
		}


		private void refreshUnitMenu()
		{
			if( this.ContextMenu == null ||
				_unitSettings == null ||
				_unitSettings.Descriptions.Count == 0 )
				return; 

			UnitDescription desc;
			foreach( MenuItem mi in this.ContextMenu.MenuItems )
			{
				if( mi != null && mi.Text != null )
				{
					// Items whose text matches no description keep their current check state.
					desc = _unitSettings.Descriptions[mi.Text];
				
					if( desc != null )
					{
						if( object.ReferenceEquals( desc, 
                            _unitSettings.PresentationDescription ) )
						{
							mi.Checked=true;
						}
						else
						{
							mi.Checked=false;
						}
					}
				}
			}
		}

		#endregion

		#region event firing

		protected virtual void FireValueChanging( System.EventArgs e  )
		{
			// The text is parsed into _value before handlers run, so subscribers see the value
			// being typed.
			retrieve_text();
			if( _valueChanging != null ) _valueChanging( this, e );
		}

		protected virtual void FireValueChanged( System.EventArgs e  )
		{
			// The text is rewritten first, so the normalized, clamped and rounded value is visible
			// when ValueChanged handlers run.
			set_text();
			if( _valueChanged != null )	_valueChanged(this, e );
		}
		# endregion

		#region scaling 
		protected override void ScaleControl( System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified )
		{
			// _isScaling stops NumericEditor_Resize from recomputing the layout while scaling
			// changes the size.
			_isScaling=true;
			try
			{
				base.ScaleControl (factor, specified);
			}
			finally
			{
				_isScaling = false;
			}
		}

		protected override void ScaleCore( float dx, float dy )
		{
			_isScaling = true;
			try
			{
				base.ScaleCore (dx, dy);
			}
			finally
			{
				_isScaling = false;
			}
		}

        #endregion
		#endregion

		#region event handling

		private void edtNum_Enter( object sender, System.EventArgs e )
		{
            _okToPerformValueChanged = false;	// OnValueChanged must not be fired when assigning text
			_txtNum.SelectAll();
		}

		private void edtNum_Leave( object sender, System.EventArgs e )
		{
			// ValueChanged fires only if the text changed since focus entered.
			if( _okToPerformValueChanged ) 
			{
                FireValueChanged(e);					// call OnValueChanged, because the value might have been changed
                _okToPerformValueChanged = false;
			}
		}

		private void edtNum_TextChanged(object sender, System.EventArgs e)
		{
			// Programmatic writes through set_text and designer initialization do not count as
			// edits.
			if( _isInitializing || _isSettingValue ) return;
            _okToPerformValueChanged = true;	// triggers call to OnValueChanged

			// Runs on every keystroke, so _value follows partial input as it is typed.
			FireValueChanging( e ); // we may want to use existing values when we are still in "dirty" state, e.g. the NumericThresholdEditor
		}

		private void numDropDown_PopupOpening(object sender, System.EventArgs e)
		{
			if( !_showNumericDropDown ) return;

			// The Scroll handler is hooked once per popup session and unhooked in
			// numDropDown_PopupClosed.
			if( !_trackBarHooked )
			{
				_numDropDown.TrackBar.Scroll += new EventHandler( OnTrackBarChanged );
				_trackBarHooked=true;
			}
			// Maps the value onto a 0..100 trackbar: with bounds 10..20 and value 15, the position
			// is 50.
			_numDropDown.TrackBar.Value = Util.RoundToInt((_value - _minimum) / (_maximum - _minimum) * 100.0);
		}

		private void numDropDown_PopupClosed(object sender, System.EventArgs e)
		{
			if( _okToPerformValueChanged )
			{
				FireValueChanged( e );
                _okToPerformValueChanged = false;
			}
			if( _trackBarHooked )
			{
				// After unhooking, scrolling only changes the value while the popup is open.
				_numDropDown.TrackBar.Scroll -= new EventHandler( OnTrackBarChanged );
				_trackBarHooked=false;
			}
		}

		private void OnTrackBarChanged(object sender, System.EventArgs e)
		{
			// Inverse mapping: position 50 with bounds 10..20 gives 15.
			_value = (_numDropDown.TrackBar.Value/100.0) * (_maximum - _minimum) + _minimum;
            // Writes the text directly rather than through set_text, so TextChanged runs
            // FireValueChanging, which re-parses the text and sets _okToPerformValueChanged;
            // closing the popup then raises ValueChanged.
            _txtNum.Text = format_current_value();
		}

        private void NumericEditor_Resize(object sender, System.EventArgs e)
        {
            // Widths are recomputed only after initialization and outside scaling.
            if (!_isInitializing && !_isScaling)
            {
                adjust_appearance();
            }
        }

		private void mnuUnit_Click(object sender, System.EventArgs e)
		{
			MenuItem item = sender as MenuItem;
			if( item != null && item.Text != null )
			{
				UnitDescription desc = _unitSettings.Descriptions[item.Text];
				if( desc != null )
				{
					// The stored default-unit value is unchanged; on_descriptor_switched updates
					// the label, the menu checks and the text in the new unit.
					_unitSettings.SetPresentationDescription( desc.ID );
					this.on_descriptor_switched();
				}
			}
		}

		#endregion


		#region Component Designer generated code
		/// <summary>Designer specific variable used to remember whether a Scroll event ought to be unhooked</summary>
		private bool _trackBarHooked;
		/// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TextBox _txtNum;
        private NumericDropDown _numDropDown;
        private System.Windows.Forms.Panel _unitPanel;
        private System.Windows.Forms.Label _lblUnit;

        /// <summary>
        /// Wires the text box Enter, Leave and TextChanged handlers and the popup handlers that
        /// drive the edit cycle; positions and sizes come from resources and adjust_appearance
        /// recomputes widths later.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumericEditor));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._lblUnit = new System.Windows.Forms.Label();
            this._txtNum = new System.Windows.Forms.TextBox();
            this._unitPanel = new System.Windows.Forms.Panel();
            this._numDropDown = new Brivelin.CyGUI.Controls.NumericDropDown();
            this._unitPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblUnit
            // 
            resources.ApplyResources(this._lblUnit, "lblUnit");
            this._lblUnit.Name = "lblUnit";
            this.toolTip.SetToolTip(this._lblUnit, resources.GetString("lblUnit.ToolTip"));
            // 
            // _txtNum
            // 
            resources.ApplyResources(this._txtNum, "edtNum");
            this._txtNum.Name = "edtNum";
            this._txtNum.TextChanged += new System.EventHandler(this.edtNum_TextChanged);
            this._txtNum.Enter += new System.EventHandler(this.edtNum_Enter);
            this._txtNum.Leave += new System.EventHandler(this.edtNum_Leave);
            // 
            // _unitPanel
            // 
            this._unitPanel.Controls.Add(this._lblUnit);
            resources.ApplyResources(this._unitPanel, "panel");
            this._unitPanel.Name = "panel";
            // 
            // _numDropDown
            // 
            this._numDropDown.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._numDropDown.FlatAppearance.BorderSize = 0;
            this._numDropDown.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this._numDropDown.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this._numDropDown, "numDropDown");
            this._numDropDown.Name = "numDropDown";
            this._numDropDown.ShowArrow = false;
            this._numDropDown.SplitButton = false;
            this._numDropDown.SplitSectionWidth = 12;
            this._numDropDown.TabStop = false;
            this._numDropDown.UseVisualStyleBackColor = true;
            this._numDropDown.PopupOpening += new System.EventHandler(this.numDropDown_PopupOpening);
            this._numDropDown.PopupClosed += new System.EventHandler(this.numDropDown_PopupClosed);
            // 
            // NumericEditor
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._numDropDown);
            this.Controls.Add(this._unitPanel);
            this.Controls.Add(this._txtNum);
            this.Name = "NumericEditor";
            resources.ApplyResources(this, "$this");
            this.Resize += new System.EventHandler(this.NumericEditor_Resize);
            this._unitPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	
	}
}
