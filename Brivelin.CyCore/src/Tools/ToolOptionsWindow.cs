/*
 * A tool window that holds the option controls of running tools, remembers its location and
 * appears without taking focus. When it closes, it walks its child controls. A required control
 * ends its tool and pops it off the document's tool stack. An optional control is only detached
 * from its tool. UserClosed decides whether a close counts as the user's: Escape sets it, and code
 * that closes the window itself can clear it first so that required tools keep running.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Tools {
    public class ToolOptionsWindow : Form {
        /// <summary>
        /// Set only while the Closed handler runs, so a close that is triggered again from inside
        /// that handler returns at once.
        /// </summary>
        private bool beingClosed;
        private bool userClosed = true;
        private ICyPersistFormProps persistFormProps;

        public ToolOptionsWindow() {
            InitializeComponent();

            persistFormProps = new CyPersistFormProps(this, CyPersistFormProps.PersistType.Location, null, Application.MDIForm.ClientRectangle, true, "ToolOptionsWindow");
        }

        public bool UserClosed {
            get { return userClosed; }
            set { userClosed = value; }
        }

        public bool BeingClosed {
            get { return beingClosed; }
        }

        /// <summary>
        /// Fenster soll ohne vorher explizit aktiviert worden zu sein.
        /// </summary>
        protected override bool ShowWithoutActivation {
            get {
                return true;
            }
        }

        private void ToolOptionsWindow_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                userClosed = true;
                Close();
            }
        }

        private void ToolOptionsWindow_Closed(object sender, EventArgs e) {
            if (beingClosed) {return;}
            beingClosed = true;
            foreach (Control optionsWindowControl in Controls) {
                ToolOptionsControl control = optionsWindowControl as ToolOptionsControl;
                if (control != null && control.ParentTool != null) {
                    ToolStack toolStack = control.ParentTool.Document.ToolStack;
                    if (toolStack != null) {
                        if (!control.OptionalControl) {
                            if (userClosed) {
                                // Finish(true) ends the tool as aborted. A GoOn result means the
                                // tool stays active, so only other results pop it off the stack.
                                Tool.Result result = control.ParentTool.Finish(true);
                                if (result != Tool.Result.GoOn) {
                                    toolStack.Pop(result);
                                }
                            }
                        } else {
                            if (userClosed) {
                                // Only the user's close unchecks the tool type in the settings.
                                // Detaching below happens on every close.
                                Application.Settings.Tool.ToolsWithOptionsControl.SetCheckedState(control.ParentTool.GetType(), false);
                            }
                            control.ParentTool.optionsControl = null;
                        }
                    }
                }
            }

            beingClosed = false;
        }

        private void ToolOptionsWindow_MouseLeave(object sender, EventArgs e) {
            // Hands focus back to the main MDI form whenever the pointer leaves this window.
            Application.MDIForm.Focus();
        }

        #region Windows Form-Designer generated code
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolOptionsWindow));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "ToolOptionsWindow";
            this.ShowInTaskbar = false;
            this.Closed += new System.EventHandler(this.ToolOptionsWindow_Closed);
            this.MouseLeave += new System.EventHandler(this.ToolOptionsWindow_MouseLeave);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ToolOptionsWindow_KeyDown);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
