/*
 * Paints a sunken 3D border inside the control's client area, either along one edge or all the way
 * round, as chosen by BorderType. OnPaint reads BorderType on every repaint and builds the
 * rectangle to draw from the current ClientRectangle. The border therefore follows resizes. The
 * components container is created in InitializeComponent and released in Dispose.
 */
namespace Borders {
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// Control that draws sunken 3D borders on a chosen side.
    /// </summary>
    internal class BorderedPanel : Control {
        public enum BorderTypes {
            Left,
            Right,
            Top,
            Bottom,
            Square
        }

        /// <summary>
        /// Never set in the constructor, so it starts as Left, the enum's first member (value 0).
        /// </summary>
        private BorderTypes _BorderType;
        private System.ComponentModel.Container components = null;


        public BorderedPanel() {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// The setter only stores the value and does not invalidate, so a change shows on the next
        /// repaint.
        /// </summary>
        public BorderTypes BorderType {
            get { return _BorderType; }
            set { _BorderType = value; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The container is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            // 
            // BorderedPanel
            // 
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        protected override void OnPaint(PaintEventArgs pe) {
            // There is no default branch, so a value outside the five members draws nothing.
            switch (BorderType) {
                case BorderTypes.Square:
                    ControlPaint.DrawBorder3D(
                        pe.Graphics, this.ClientRectangle,
                        Border3DStyle.SunkenInner);
                    break;
                case BorderTypes.Left:
                    // An 8-pixel-wide strip at x = 0 over the full height; both of its vertical
                    // edges fall inside the control.
                    Rectangle leftBorderRectangle =
                        new Rectangle(
                            0, 0, 8, this.ClientRectangle.Height);
                    ControlPaint.DrawBorder3D(
                        pe.Graphics, leftBorderRectangle,
                        Border3DStyle.Sunken);
                    break;
                case BorderTypes.Right:
                    // The strip spans x = -6 through 1, so clipping leaves only its right-hand
                    // edge, in the control's first two columns.
                    Rectangle rightBorderRectangle =
                        new Rectangle(
                            -6, 0, 8, this.ClientRectangle.Height);
                    ControlPaint.DrawBorder3D(
                        pe.Graphics, rightBorderRectangle,
                        Border3DStyle.Sunken);
                    break;
                case BorderTypes.Bottom:
                    // The strip spans y = -6 through 1, so only its bottom edge shows, in the
                    // control's first two rows.
                    Rectangle bottomBorderRectangle =
                        new Rectangle(
                            0, -6, this.ClientRectangle.Width, 8);
                    ControlPaint.DrawBorder3D(
                        pe.Graphics, bottomBorderRectangle,
                        Border3DStyle.Sunken);
                    break;
                case BorderTypes.Top:
                    Rectangle topBorderRectangle =
                        new Rectangle(
                            0, 0, this.ClientRectangle.Width, 8);
                    ControlPaint.DrawBorder3D(
                        pe.Graphics, topBorderRectangle,
                        Border3DStyle.Sunken);
                    break;
            }

            // Runs after the border is drawn, so Paint event handlers draw on top of it.
            base.OnPaint(pe);
        }
    }
}
