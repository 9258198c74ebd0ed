/*
 * Animates a tool window sliding out from behind one edge of an owner form and back again. OnLoad
 * places the window at a nominal position lying over the owner's chosen edge and hooks the owner's
 * move, resize and close events. Slide toggles the expanded state and starts a 10 ms timer. Each
 * tick steps a progress value between 0 and 1 and shifts the window by a fixed per-tick offset.
 * When the owner moves or resizes, the nominal position is recomputed and the accumulated offset
 * is re-applied, so the window stays attached to the owner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// 类CySlideDialog.
    /// </summary>
    public class CySlideDialog : System.Windows.Forms.Form
    {
        public const float defaultSlideStep = 0.1f;
        public enum SlideDirectionType {
            Top,
            Left,
            Bottom,
            Right
        }
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer SlideTimer;

        /// <summary>
        /// The form the dialog slides out of; the dialog's own Owner is set to this form's owner
        /// instead, so the two are siblings.
        /// </summary>
        private Form slideOwner;
        private SlideDirectionType slideDirection;
        /// <summary>
        /// Slide progress, from 0 (resting at the nominal position) to 1 (fully out); each tick
        /// moves it by slideStep.
        /// </summary>
        private float slideLinearRate;
        private float slideStep;
        /// <summary>
        /// Set to the target state as soon as Slide is called, not when the animation finishes.
        /// </summary>
        private bool expanded;
        /// <summary>
        /// Position that lines the dialog up with the owner's chosen edge, inside the owner's
        /// bounds; the visible location is this plus traslationSize.
        /// </summary>
        private System.Drawing.Point nominalLocation;
        /// <summary>
        /// Offset accumulated tick by tick from nominalLocation; it is kept when the nominal
        /// position is recomputed.
        /// </summary>
        private SizeF traslationSize;
        /// <summary>
        /// Per-tick offset, a slideStep fraction of the dialog's height or width, pointing away
        /// from the owner.
        /// </summary>
        private SizeF slideDirectionMask;

        public CySlideDialog():this(null, 0) {
        }

        /// <summary>
        /// With a null owner no nominal position is computed and no owner events are hooked, so the
        /// window is placed at the screen origin and the ticks add a zero offset.
        /// </summary>
        public CySlideDialog(Form owner, float slideStep)
        {
            InitializeComponent();
            slideLinearRate = 0;
            SlideStep = slideStep;
            if (owner != null)
            {
                slideOwner = owner;
                this.Owner = owner.Owner;
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Removes the handlers OnLoad attached; removing a handler that was never added
                // does nothing, so this also holds if the form never loaded.
                if (slideOwner != null)
                {
                    slideOwner.LocationChanged -= new System.EventHandler(this.OnOwnerChanged);
                    slideOwner.Resize -= new System.EventHandler(this.OnOwnerResize);
                    slideOwner.Closed -= new System.EventHandler(this.OnOwnerClosed);
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager global = new System.Resources.ResourceManager(typeof(CySlideDialog));
            this.SlideTimer = new System.Windows.Forms.Timer(this.components);
            //
            // SlideTimer
            //
            this.SlideTimer.Interval = 10;
            this.SlideTimer.Tick += new System.EventHandler(this.SlideTimer_Tick);
            //
            // CySlideDialog
            //
            this.AccessibleDescription = ((string)(global.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(global.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(global.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(global.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(global.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(global.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(global.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(global.GetObject("$this.ClientSize")));
            this.Enabled = ((bool)(global.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(global.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(global.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(global.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(global.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(global.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(global.GetObject("$this.MinimumSize")));
            this.Name = "CySlideDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(global.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(global.GetObject("$this.StartPosition")));
            this.Text = ((string)(global.GetObject("$this.Text")));
        }
        #endregion

        /// <summary>
        /// 是否已伸展
        /// </summary>
        public bool IsExpanded { get { return expanded; } }

        /// <summary>
        /// 设置滑动方向
        /// </summary>
        public SlideDirectionType SlideDirection { set { slideDirection = value; } }

        /// <summary>
        /// 设置滑动步长
        /// </summary>
        public float SlideStep { set { slideStep = value; } }

        /// <summary>
        /// 滑动操作
        /// </summary>
        public void Slide() {
            // Shown only when about to expand; a collapse leaves the form shown, resting under the
            // owner at its nominal position.
            if (!expanded) base.Show();
            if (slideOwner != null) {
                // Raising the owner keeps it above the dialog, so the part still at the nominal
                // position stays covered.
                slideOwner.BringToFront();
            }
            // Toggling before the timer starts means a call mid-animation reverses it from the
            // current progress.
            expanded = !expanded;
            SlideTimer.Start();
        }

        private void NominalTransform() {
            // SizeF.ToSize truncates the fractional offset toward zero.
            this.Location = nominalLocation + traslationSize.ToSize();
        }

        private void CalcNominal() {
            // Each case sizes the dialog to the owner's edge length and stores a mask whose total
            // over 1/slideStep ticks equals the dialog's full height or width. Example: Bottom,
            // owner at Y 100 with height 400, dialog height 120, step 0.1: nominal Y is 380, flush
            // with the owner's bottom edge, and the mask is (0, 12), moving the dialog about 120
            // pixels down to Y 500 over roughly ten ticks.
            if (slideOwner != null) {
                nominalLocation = new Point();
                switch (slideDirection) {
                    case SlideDirectionType.Top:
                        nominalLocation = slideOwner.Location;
                        this.Width = slideOwner.Width;
                        slideDirectionMask = new SizeF(0, -this.Height * slideStep);
                        break;
                    case SlideDirectionType.Left:
                        nominalLocation = slideOwner.Location;
                        slideDirectionMask = new SizeF(-this.Width * slideStep, 0);
                        this.Height = slideOwner.Height;
                        break;
                    case SlideDirectionType.Bottom:
                        nominalLocation.X = slideOwner.Location.X;
                        nominalLocation.Y = slideOwner.Location.Y + slideOwner.Height - this.Height;
                        this.Width = slideOwner.Width;
                        slideDirectionMask = new SizeF(0, this.Height * slideStep);
                        break;
                    case SlideDirectionType.Right:
                        nominalLocation.X = slideOwner.Location.X + slideOwner.Width - this.Width;
                        nominalLocation.Y = slideOwner.Location.Y;
                        slideDirectionMask = new SizeF(this.Width * slideStep, 0);
                        this.Height = slideOwner.Height;
                        break;
                }
            }
        }

        private void SlideTimer_Tick(object sender, System.EventArgs e)
        {
            // Expanding adds the mask and stops once progress reaches 1; collapsing subtracts it
            // and stops at 0. Progress is compared, not clamped, so the last step may carry it
            // slightly past the bound.
            if (expanded)
            {
                slideLinearRate += slideStep;
                traslationSize += slideDirectionMask;
                if (slideLinearRate >= 1)
                {
                    SlideTimer.Stop();
                }
            }
            else
            {
                slideLinearRate -= slideStep;
                traslationSize -= slideDirectionMask;
                if (slideLinearRate <= 0)
                {
                    SlideTimer.Stop();
                }
            }
            // Applied every tick, including the one that stops the timer.
            NominalTransform();
        }

        private void OnOwnerChanged(object sender, System.EventArgs e)
        {
            // The nominal position and mask are recomputed from the owner's new bounds, then the
            // accumulated offset is re-applied so a slid-out dialog follows the owner.
            CalcNominal();
            NominalTransform();
        }

        private void OnOwnerResize(object sender, System.EventArgs e)
        {
            CalcNominal();
            NominalTransform();
        }

        private void OnOwnerClosed(object sender, System.EventArgs e)
        {
            // For a form shown with Show, closing also disposes it, which unhooks these owner
            // handlers.
            Close();
        }

        #region Overrides

        /// <summary>
        /// Positioning runs before the owner's events are hooked and before base.OnLoad raises
        /// Load, so the window appears at its nominal position.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            CalcNominal();
            NominalTransform();

            if (slideOwner != null) {
                slideOwner.LocationChanged += new System.EventHandler(this.OnOwnerChanged);
                slideOwner.Resize += new System.EventHandler(this.OnOwnerResize);
                slideOwner.Closed += new System.EventHandler(this.OnOwnerClosed);
            }
            base.OnLoad(e);
        }
        #endregion
    }
}
