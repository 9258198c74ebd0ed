/*
 * Base page for user dialogs that wires the page's init, finishing and finished events to
 * overridable methods, so subclasses override rather than subscribe. When finishing with OK, it
 * lets the page report changes and cancels the finish if the page's data fails validation. It also
 * keeps a pre-initialization size and text, and can rescale that size from design-time DPI to the
 * screen's DPI.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using Brivelin.PrilaZo;
using Brivelin.CyMath;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// CyGUI 用户对话框子页 基类
    /// </summary>
    [ToolboxItem(false), Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
    public class CyUserDialogPage : CyDialogPage, ISupportPreInitialize
    {
        public CyUserDialogPage():base()
        {
            #region Delegate Assignments
            // The page subscribes to its own events; Dispose removes these handlers after base
            // disposal.
            InitDialogPage += OnInitDialogPage;
            FinishingDialogPage += OnFinishingDialogPage;
            FinishedDialogPage += OnFinishedDialogPage;
            #endregion
        }

        #region Overridable on-event methods

        protected virtual void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            this.UpdateDialogData(false);
        }
        protected virtual void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
        {
            // Any result other than OK finishes without checks, so cancelling is never blocked.
            if (e.Result != DialogResult.OK)
                return;
            

            OnDialogPageMayChanged(sender, e);

            // A page without Data never blocks finishing.
            if (this.Data != null
                && this.Data.Validated == false)
            {
                e.Cancel = true;
            }
        }
        protected virtual void OnFinishedDialogPage(object sender, CyFinishDialogEventArgs e)
        {

        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            #region Delegate Assignments
            InitDialogPage -= OnInitDialogPage;
            FinishingDialogPage -= OnFinishingDialogPage;
            FinishedDialogPage -= OnFinishedDialogPage;
            #endregion

        }

        #region ISupportPreInitialize
        protected bool preInitialized;
        protected Size preInitSize;
        protected string preInitText;
        public bool PreInitialized { get { return this.preInitialized; } }
        public Size PreInitSize { get { return this.preInitSize; } }
        public string PreInitText { get { return this.preInitText; } }

        /// <summary>
        /// Skips when the DPIs are nearly equal or no pre-init values are held. Each axis is scaled
        /// separately; example: design 96x96, screen 144x144, 400x300 becomes 600x450.
        /// </summary>
        public void AdjustPreInitSizeToScreenDpi()
        {
            if (Util.NearEqual(SystemConfig.ScreenDpi, this.DesignTimeDpi))
                return;
            if (!preInitialized)
                return;
            float resizeFactorX = SystemConfig.ScreenDpiX / this.DesignTimeDpi.Width;
            float resizeFactorY = SystemConfig.ScreenDpiY / this.DesignTimeDpi.Height;

            preInitSize = new Size(
                Util.RoundToInt(resizeFactorX * preInitSize.Width),
                Util.RoundToInt(resizeFactorY * preInitSize.Height));
        }

        public virtual void PostInitialize()
        {
            // Clearing the flag makes later AdjustPreInitSizeToScreenDpi calls return early.
            this.preInitialized = false;
        }
        #endregion
    }
}
