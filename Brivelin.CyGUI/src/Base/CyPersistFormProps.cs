/*
 * Tracks a form's normal position and size, its minimized position and its window state in a
 * CyFormProps object by hooking the form's move, resize, load and closing events. On load the
 * values come either from a user config category or from the supplied initial props; they are then
 * validated against the given client rectangle and applied to the form. On closing they are
 * written back to config. PersistType decides whether only the location, or also the size and
 * window state, is applied and saved. The config key is "FormProps" plus the configured path, or
 * plus the form's type name when no path is given.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;


namespace Brivelin.CyGUI.Base
{

	public class CyPersistFormProps : ICyPersistFormProps
	{
		/// <summary>
		/// The aliases share values: Location equals PositionOnly, while LocationAndSize and File
		/// equal AllProps, so every check against AllProps also matches them.
		/// </summary>
		public enum PersistType { AllProps, PositionOnly, Location = PositionOnly, LocationAndSize = AllProps, File = AllProps };


		private Form parentForm;
		private readonly CyFormProps formProps;
		/// <summary>
		/// Used on load when config storage is off, and by OnInvisibleRecreation.
		/// </summary>
		private readonly CyFormProps initialFormProps;
		/// <summary>
		/// Rectangle.Empty unless a constructor supplies one; every Validate call uses it.
		/// </summary>
		private readonly Rectangle initialClientRect;
		private bool allowSaveMinimized;
		private readonly bool storeInConfig;
		private readonly string storeConfigPath;
		private readonly PersistType persistence;



		//----------------------------------------------------------------------
		// Constructors
		//----------------------------------------------------------------------

		public CyPersistFormProps(Form parentForm, PersistType persistence)
			: this(parentForm, persistence, null, Rectangle.Empty, false, string.Empty) { }


		public CyPersistFormProps(Form parentForm, PersistType persistence,
			CyFormProps initialFormProps, Rectangle clientRect)
			: this(parentForm, persistence, initialFormProps, clientRect, false, string.Empty) { }


		public CyPersistFormProps(Form parentForm, PersistType persistence,
			CyFormProps initialFormProps, Rectangle clientRect, bool storeInConfig, string configPath)
		{
			if (parentForm == null) {
				throw new BaseArgumentNullException("parentForm");
			}
			this.allowSaveMinimized = false;
			this.storeInConfig = storeInConfig;
			this.storeConfigPath = configPath;
			this.persistence = persistence;

			formProps = new CyFormProps();
			this.initialFormProps = initialFormProps;
			initialClientRect = clientRect;

			// The ParentForm setter hooks the events and records the form's current bounds.
			ParentForm = parentForm;
		}



		//----------------------------------------------------------------------
		// Public Properties
		//----------------------------------------------------------------------

		public CyFormProps FormProps
		{
			get { return formProps; }
			set
			{
				// formProps is readonly, so the values are copied into the same object. Moving the
				// form then fires Move, which records the location again.
				formProps.CopyValuesFrom(value);
				parentForm.Location = new Point(value.NormalLeft, value.NormalTop);
				// With PositionOnly, only the location is applied, and the form keeps its own size
				// and state.
				if (persistence == PersistType.AllProps) {
					parentForm.Size = new Size(value.NormalWidth, value.NormalHeight);
					parentForm.WindowState = (FormWindowState)value.WindowState;
				}
			}
		}


		public Form ParentForm
		{
			get { return parentForm; }
			set
			{
				if (value == null) {
					throw new BaseArgumentNullException("value");
				}

				parentForm = value;
				parentForm.Resize += new EventHandler(parentForm_Resized);
				parentForm.Move += new EventHandler(parentForm_Moved);
				parentForm.Closing += new CancelEventHandler(parentForm_Closing);
				parentForm.Load += new EventHandler(parentForm_Load);

				// A maximized form records nothing here.
				if (parentForm.WindowState == FormWindowState.Normal) {
					formProps.NormalLeft = parentForm.Left;
					formProps.NormalTop = parentForm.Top;
					formProps.NormalWidth = parentForm.Width;
					formProps.NormalHeight = parentForm.Height;
				} else if (parentForm.WindowState == FormWindowState.Minimized) {
					formProps.IconizedLeft = parentForm.Left;
					formProps.IconizedTop = parentForm.Top;
				}
			}
		}


		public bool AllowSaveMinimized
		{
			set { allowSaveMinimized = value; }
		}



		//----------------------------------------------------------------------
		// Public Methods
		//----------------------------------------------------------------------

		public void OnInvisibleRecreation()
		{
			// Resets the stored values from the initial props without applying them to the form.
			if (initialFormProps != null) {
				formProps.CopyValuesFrom(initialFormProps);
				formProps.Validate(initialClientRect);
			}
		}



		/// Tracking Window Position
		private void parentForm_Moved(object sender, EventArgs e)
		{
			// The location goes to the normal or the minimized fields depending on the state. The
			// window state is recorded on every move, including while maximized.
			if (parentForm.WindowState == FormWindowState.Normal) {
				formProps.NormalLeft = parentForm.Left;
				formProps.NormalTop = parentForm.Top;
			} else if (parentForm.WindowState == FormWindowState.Minimized) {
				formProps.IconizedLeft = parentForm.Left;
				formProps.IconizedTop = parentForm.Top;
			}
			formProps.WindowState = (int)parentForm.WindowState;
		}


		/// Tracking Window Size
		private void parentForm_Resized(object sender, EventArgs e)
		{
			// Only a normal-state size is kept, so maximizing does not overwrite the restored
			// size.
			if (parentForm.WindowState == FormWindowState.Normal) {
				formProps.NormalWidth = parentForm.Width;
				formProps.NormalHeight = parentForm.Height;
			}
		}


		/// Save To Config Just Before Closing
		private void parentForm_Closing(object sender, CancelEventArgs e)
		{
			// Save to config if flag is set
			if (storeInConfig) {
				// With no configured path, a form of type X.MainForm uses "FormProps", the
				// separator and then X.MainForm.
				string configKey = "FormProps" + CyConfig.DefaultPathSeparator +
					(string.IsNullOrEmpty(this.storeConfigPath) ? sender.GetType().FullName : this.storeConfigPath);
				CyConfigCategory config = GlobalConfig.Categories[configKey, true];
				// If no category is returned, closing saves nothing.
				if (config == null) {
					return;
				}

				config.SetValue("NormalLeft", formProps.NormalLeft);
				config.SetValue("NormalTop", formProps.NormalTop);
				if (persistence == PersistType.AllProps) {
					config.SetValue("NormalWidth", formProps.NormalWidth);
					config.SetValue("NormalHeight", formProps.NormalHeight);
					config.SetValue("IconizedLeft", formProps.IconizedLeft);
					config.SetValue("IconizedTop", formProps.IconizedTop);
					// Unless AllowSaveMinimized is set, a minimized form is saved as normal, and
					// the tracked state is changed to normal as well.
					if (allowSaveMinimized == false && formProps.WindowState == (int)(FormWindowState.Minimized)) {
						formProps.WindowState = (int)(FormWindowState.Normal);
					}
					config.SetValue("WindowState", formProps.WindowState);
				}
				GlobalConfig.UserConfig.PersistChanges();
			}
		}


		private void parentForm_Load(object sender, EventArgs e)
		{
			if (storeInConfig) {
				// This local object shadows the field; the FormProps setter below copies its
				// values into the field and applies them.
				CyFormProps formProps = new CyFormProps();
				string configKey = "FormProps" + CyConfig.DefaultPathSeparator +
					(String.IsNullOrEmpty(this.storeConfigPath) ? sender.GetType().FullName : this.storeConfigPath);
				CyConfigCategory config = GlobalConfig.Categories[configKey];
				if (config == null) {
					// If the category is missing, the defaults are position 0,0 and 800 by 600,
					// maximized. A category that lacks only the WindowState key falls back to
					// normal instead.
					formProps.NormalLeft = 0;
					formProps.NormalTop = 0;
					formProps.NormalWidth = 800;
					formProps.NormalHeight = 600;
					formProps.IconizedLeft = 0;
					formProps.IconizedTop = 0;
					formProps.WindowState = (int)(FormWindowState.Maximized);
				} else {
					formProps.NormalLeft = config.GetValue<int>("NormalLeft", 0);
					formProps.NormalTop = config.GetValue<int>("NormalTop", 0);
					formProps.NormalWidth = config.GetValue<int>("NormalWidth", 800);
					formProps.NormalHeight = config.GetValue<int>("NormalHeight", 600);
					formProps.IconizedLeft = config.GetValue<int>("IconizedLeft", 0);
					formProps.IconizedTop = config.GetValue<int>("IconizedTop", 0);
					formProps.WindowState = config.GetValue<int>("WindowState", (int)FormWindowState.Normal);
				}

				formProps.Validate(initialClientRect);
				FormProps = formProps;
			} else if (initialFormProps != null) {
				formProps.CopyValuesFrom(initialFormProps);
				formProps.Validate(initialClientRect);
				FormProps = formProps;
			}
		}
	}
}
