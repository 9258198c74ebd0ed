/*
 * Draws a bitmap-skinned button that can report a left click either once on release or repeatedly
 * while it is held. Paint picks one of four bitmaps from Enabled, the hover flag and the live
 * left-button state. A left press records a timeGetTime stamp, captures the mouse and, in
 * continuous mode, starts a one-shot timer. Each timer tick raises MouseClick with the
 * milliseconds since the last stamp, then re-arms itself while capture lasts. In normal mode
 * MouseClick fires on release inside the control. ActionDone fires on every left release of an
 * enabled control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.PrilaZo.Win32;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// A button that can act like a keyboard or joystick button (can be continuously pressed).
	/// </summary>
	public class WalkthroughButton : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Each image may be null; Paint then draws nothing for that state.
		/// </summary>
		private System.Drawing.Bitmap normalImage;
		private System.Drawing.Bitmap hoverImage;
		private System.Drawing.Bitmap downImage;
		private System.Drawing.Bitmap disabledImage;

		/// <summary>
		/// Set on MouseEnter and cleared on MouseLeave; Paint reads it to choose the hover or down
		/// image.
		/// </summary>
		private bool hover;
		private bool continousMode = false;
		private int eventInterval = 100;
		/// <summary>
		/// Stamp of the press, or of the last repeated click in continuous mode; reset to 0 on
		/// release.
		/// </summary>
		private uint downTimestamp = 0;
		/// <summary>
		/// Set while OnTimer raises MouseClick, so a tick arriving during a slow handler is
		/// skipped.
		/// </summary>
		private bool workingSemaphore = false;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// One-shot (AutoReset false) and synchronized to this control, so Elapsed runs on the UI
		/// thread and each repeat is re-armed by hand.
		/// </summary>
		private System.Timers.Timer timer;

		public WalkthroughButton()
		{
			InitializeComponent();

			// Double-buffered user painting avoids flicker when Invalidate repaints on each state
			// change.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();
		}

		/// <summary>
		/// This event is fired when the button is released over the control, or repeatedly while it is pressed in continuous mode.
		/// </summary>
		public event MouseClickEventHandler MouseClick;
		/// <summary>
		/// This event is fired when the button is released, no matter what the user does with the button later.
		/// </summary>
		public event EventHandler ActionDone;
		/// <summary>
		/// Raised for every dialog key the control sees.
		/// </summary>
		public event KeyEventHandler ProcessingDialogKey;

		#region Properties
		[Category("State Images")]
		[Description("This bitmap is displayed in normal, unpressed state.")]
		public System.Drawing.Bitmap NormalImage
		{
			get
			{
				return normalImage;
			}
			set
			{
				normalImage = value;
			}
		}

		[Category("State Images")]
		[Description("This bitmap is displayed in hovered state.")]
		public System.Drawing.Bitmap HoverImage
		{
			get
			{
				return hoverImage;
			}
			set
			{
				hoverImage = value;
			}
		}

		[Category("State Images")]
		[Description("This bitmap is displayed when the button is down.")]
		public System.Drawing.Bitmap DownImage
		{
			get
			{
				return downImage;
			}
			set
			{
				downImage = value;
			}
		}

		[Category("State Images")]
		[Description("This bitmap is displayed when the button is disabled.")]
		public System.Drawing.Bitmap DisabledImage
		{
			get
			{
				return disabledImage;
			}
			set
			{
				disabledImage = value;
			}
		}

		[Category("Misc")]
		[Description("This control keeps sending MouseClick events while the button is pressed.")]
		public bool ContinousEvents
		{
			get
			{
				return continousMode;
			}
			set
			{
				continousMode = value;
			}
		}

		[Category("Misc")]
		[Description("Interval of the continuos MouseClick events in milliseconds.")]
		public int EventInterval
		{
			get
			{
				return eventInterval;
			}
			set
			{
				eventInterval = value;
				// The timer is created in the constructor, so it exists here; System.Timers.Timer
				// rejects values of zero or less.
				timer.Interval = value;
			}
		}
		#endregion

		#region Disposing
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && timer != null)
			{
				timer.Dispose();
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Events Dispatching
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (ProcessingDialogKey != null)
				ProcessingDialogKey(this, new KeyEventArgs(keyData));
			// Returning false without calling the base reports the key as unhandled.
			return false;
		}
		#endregion

		#region Event Handling
		private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Bitmap image = null;
			// The disabled image takes precedence over hover and press.
			if (!Enabled)
			{
				image = disabledImage;
			}
			else
			{
				// Uses the static live button state, so the pressed look appears only while the
				// pointer is over the control and the left button is held.
				if (hover && MouseButtons == MouseButtons.Left)
				{
					image = downImage;
				}
				else
				{
					if (hover)
					{
						image = hoverImage;
					}
					else
					{
						image = normalImage;
					}
				}
			}

			//	Draw it
			if (image != null)
				e.Graphics.DrawImageUnscaled(image, 0, 0);
		}

		/// <summary>
		/// DeltaTime is milliseconds: the hold time on a single click, or the time since the
		/// previous repeat.
		/// </summary>
		public class MouseClickEventArgs : EventArgs
		{
			private int elapsedTime;

			public MouseClickEventArgs(int deltaTime)
			{
				this.elapsedTime = deltaTime;
			}

			public int DeltaTime
			{
				get
				{
					return elapsedTime;
				}
			}
		}
		public delegate void MouseClickEventHandler(object sender, MouseClickEventArgs e);

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			if (!this.Enabled)
				return;

			if (e.Button == MouseButtons.Left)
			{
				Invalidate();
				// Repeating only starts when a handler is attached and continuous mode is on.
				if (MouseClick != null && continousMode)
					timer.Enabled = true;
				downTimestamp = WinMMAPI.timeGetTime();
				// Capture keeps MouseUp coming even if the pointer leaves, and OnTimer reads it to
				// decide whether to repeat.
				this.Capture = true;
			}
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			if (!this.Enabled)
				return;

			if (e.Button == MouseButtons.Left)
			{
				uint upTimestamp = WinMMAPI.timeGetTime();

				if (MouseClick != null)
				{
					// Unsigned subtraction gives the right gap across a timeGetTime wraparound; a
					// press at 1000 and release at 1250 gives DeltaTime 250.
					if (ClientRectangle.Contains(e.X, e.Y) && !continousMode)
						MouseClick(this, new MouseClickEventArgs((int)(upTimestamp - downTimestamp)));
				}

				Invalidate();
				if (MouseClick != null && continousMode)
					timer.Enabled = false;
				downTimestamp = 0;
				// Raised even when the release is outside the control or in continuous mode.
				if (ActionDone != null)
					ActionDone(this, new System.EventArgs());
				this.Capture = false;
			}
		}

		private void OnMouseEnter(object sender, System.EventArgs e)
		{
			if (!this.Enabled)
				return;

			hover = true;
			Invalidate();
		}

		private void OnMouseLeave(object sender, System.EventArgs e)
		{
			// Not gated on Enabled, so a disabled control still loses its hover state.
			hover = false;
			Invalidate();
		}

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (!this.Enabled)
				return;
		}

		private void OnEnabledChanged(object sender, System.EventArgs e)
		{
			Invalidate();
		}

		private void OnTimer(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (MouseClick != null && continousMode && !workingSemaphore)
			{
				workingSemaphore = true;

				uint now = WinMMAPI.timeGetTime();
				// Moving the stamp forward makes each DeltaTime the gap since the previous repeat,
				// about EventInterval.
				MouseClick(this, new MouseClickEventArgs((int)(now - downTimestamp)));
				downTimestamp = now;

				// The one-shot timer is restarted only while the mouse is still captured, so
				// repeats stop after release.
				if (Capture)
					timer.Start();

				workingSemaphore = false;
			}
		}
		#endregion

		#region Windows Forms Designer Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.timer = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.timer)).BeginInit();
			this.SuspendLayout();
			// 
			// timer
			// 
			this.timer.AutoReset = false;
			this.timer.SynchronizingObject = this;
			this.timer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimer);
			// 
			// WalkthroughButton
			// 
			this.Name = "WalkthroughButton";
			this.Size = new System.Drawing.Size(32, 32);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.MouseEnter += new System.EventHandler(this.OnMouseEnter);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.EnabledChanged += new System.EventHandler(this.OnEnabledChanged);
			((System.ComponentModel.ISupportInitialize)(this.timer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
