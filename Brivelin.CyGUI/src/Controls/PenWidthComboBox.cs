using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Controls
{
	///<summary>
	///A control designed for specifying a pen size.
	///</summary>
	[DefaultEvent("PenWidthChanged"), ToolboxItem(true)]
	public class PenWidthComboBox : ComboBox
	{
        #region Members
        float penSize;
        bool internalModification;
        PenWidthChangedEventHandler penWidthChanged;
        /// <summary>
        /// Only its first character is compared against the text when trimming a trailing or
        /// leading separator, so a multi-character culture separator is matched by its first
        /// character alone there.
        /// </summary>
        readonly string decimalSeparator = ".";         // [e100816 r1.0, fix]
        #endregion

        #region Methods and Functions //////////////////////////////////////////////////////////////
        
        ///<summary>
        ///Constructs a new instance of the class.
        ///</summary>
		public PenWidthComboBox() : base()
		{
            DropDownStyle = ComboBoxStyle.DropDown;

            // The first entry stands for the smallest width the control accepts; values below 0.01
            // are raised to it on both the setter and typed input paths.
            Items.Add(new AutoComboItem(ResourceHelper.GetString("strHairLine"), 0.01f));
            Items.Add(new AutoComboItem("0.13 mm", 0.13f));
            Items.Add(new AutoComboItem("0.18 mm", 0.18f));
            Items.Add(new AutoComboItem("0.25 mm", 0.25f));
            Items.Add(new AutoComboItem("0.35 mm", 0.35f));
            Items.Add(new AutoComboItem("0.50 mm", 0.5f));
            Items.Add(new AutoComboItem("0.70 mm", 0.7f));
            Items.Add(new AutoComboItem("1.00 mm", 1.0f));
            Items.Add(new AutoComboItem("1.40 mm", 1.4f));
            Items.Add(new AutoComboItem("2.00 mm", 2.0f));

            // Typed text is parsed by Convert.ToSingle with the current thread culture, so the
            // separator is taken from the application culture to make "." and "," both end up as
            // the one the parser expects.
            decimalSeparator = System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator; // [e100706 r1.0, support for locales using e.g. "," instead of "."]
		}

        [Description("Occurs when the user changed the pen width.")]
        public event PenWidthChangedEventHandler PenWidthChanged
        {
            // Lock-free subscribe: retry until no other thread swapped the delegate between
            // reading and writing it.
            add
            {
                PenWidthChangedEventHandler old;
                PenWidthChangedEventHandler target = penWidthChanged;
                do
                {
                    old = target;
                    PenWidthChangedEventHandler combination = (PenWidthChangedEventHandler)System.Delegate.Combine(old, value); // [e100709 r1.0, use cast to remove compiler warning with C# 4.0 compiler]
                    target = System.Threading.Interlocked.CompareExchange(ref penWidthChanged, combination, old);
                }
                while ((object)target != (object)old);
            }
            remove
            {
                PenWidthChangedEventHandler old;
                PenWidthChangedEventHandler target = penWidthChanged;
                do
                {
                    old = target;
                    PenWidthChangedEventHandler combination = (PenWidthChangedEventHandler)System.Delegate.Remove(old, value); // [e100709 r1.0, use cast to remove compiler warning with C# 4.0 compiler]
                    target = System.Threading.Interlocked.CompareExchange(ref penWidthChanged, combination, old);
                }
                while ((object)target != (object)old);
            }
        }

        ///<summary>
        ///Gets or sets the current pen size.
        ///</summary>
        ///<remarks>
        ///The property value is given in millimeters.
        ///</remarks>
        public float PenWidth
        {
            get
            {
                return penSize;
            }
            set
            {
                penSize = value;

                // Clamping happens before the item search, so 0 or a negative value selects the
                // first entry.
                if (penSize < 0.01f) { penSize = 0.01f; }   // [e100707 r1.0, round up]

                for (int i = 0; i < Items.Count; i++)
                {
                    AutoComboItem ci = Items[i] as AutoComboItem;
                    if (ci != null)
                    {
                        // Exact float equality: only values that match an item constant bit for
                        // bit select it, e.g. 0.35f selects "0.35 mm", while a computed 0.3500001
                        // falls through to free text.
                        if (ci.Size == penSize)
                        {
                            // Guards OnSelectedIndexChanged so setting the value from code does
                            // not raise PenWidthChanged.
                            internalModification = true;
                            this.SelectedIndex = i;
                            internalModification = false;
                            return;
                        }
                    }
                }

                internalModification = true;
                this.SelectedIndex = -1;
                // Free values are shown with two decimals, e.g. 0.333 shows as "0.33" while
                // penSize keeps 0.333.
                this.Text = String.Format("{0:f2}", penSize);
                internalModification = false;
            }
        }

        ///<summary>
        ///Raises the <see cref="PenWidthChanged"/> event.
        ///</summary>
        ///<param name="e">A <see cref="PenWidthChangedEventArgs"/> instance specifying further information about the event.</param>
        protected virtual void FirePenWidthChanged(PenWidthChangedEventArgs e)
        {
            if (penWidthChanged != null) { penWidthChanged(this, e); }
        }

        ///<summary>
        ///Raises the SelectedIndexChanged event.
        ///</summary>
        ///<param name="e">A EventArgs that contains the event data.</param>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);

            // Programmatic changes made by the PenWidth setter must not report back as user
            // changes.
            if (internalModification) { return; }

            if (this.SelectedIndex >= 0)
            {
                AutoComboItem ci = Items[this.SelectedIndex] as AutoComboItem;
                
                if (ci != null)
                {
                    float oldSize = penSize;
                    penSize = ci.Size;

                    FirePenWidthChanged(new PenWidthChangedEventArgs(oldSize, penSize));
                }
            }
        }

        ///<summary>
        ///Raises the TextUpdate event.
        ///</summary>
        ///<param name="e">An System.EventArgs that contains the event data.</param>
        protected override void OnTextUpdate(System.EventArgs e)
        {
            base.OnTextUpdate (e);

            // EvaluateUserInput overwrites penSize on success, so the old value must be captured
            // first.
            float oldSize = penSize;

            if (EvaluateUserInput())
            {
                FirePenWidthChanged(new PenWidthChangedEventArgs(oldSize, penSize));
            }
        }

        ///<summary>
        ///Raises the System.Window.Forms.Control.KeyDown event.
        ///</summary>
        ///<param name="e">A KeyEventArgs that contains the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown (e);

            // Only digits, separators and editing keys reach the text box; other keys are
            // swallowed, yet pasted text can still contain anything and is handled by the parse
            // failure path.
            if (!IsKeyValidForInput(e.KeyCode) &&
                !(e.Control && (e.KeyCode == Keys.V || e.KeyCode == Keys.C || e.KeyCode == Keys.X)))
            {
                e.SuppressKeyPress = true;
            }
        }

        ///<summary>
        ///Checks whether a specific key is valid for input in this control.
        ///</summary>
        ///<param name="keyCode">The key to check.</param>
        ///<returns>True, if the key is a digit or otherwise valid in any way.</returns>
        private static bool IsKeyValidForInput(Keys keyCode)
        {                     
            if 
                (
                    keyCode == Keys.D0 ||                   // [e100811 r1.0, fix]
                    keyCode == Keys.D1 ||                   // [e100811 r1.0, fix]
                    keyCode == Keys.D2 ||                   // [e100811 r1.0, fix]
                    keyCode == Keys.D3 ||                   // [e100811 r1.0, fix]
                    keyCode == Keys.D4 ||                   // [e100811 r1.0, fix]
                    keyCode == Keys.D5 ||                   // [e100811 r1.0, fix]
                    keyCode == Keys.D6 ||                   // [e100811 r1.0, fix]
                    keyCode == Keys.D7 ||                   // [e100811 r1.0, fix]
                    keyCode == Keys.D8 ||                   // [e100811 r1.0, fix]
                    keyCode == Keys.D9 ||                   // [e100811 r1.0, fix]
                    keyCode == Keys.NumPad0 ||
                    keyCode == Keys.NumPad1 ||
                    keyCode == Keys.NumPad2 ||
                    keyCode == Keys.NumPad3 ||
                    keyCode == Keys.NumPad4 ||
                    keyCode == Keys.NumPad5 ||
                    keyCode == Keys.NumPad6 ||
                    keyCode == Keys.NumPad7 ||
                    keyCode == Keys.NumPad8 ||
                    keyCode == Keys.NumPad9 ||
                    keyCode == Keys.Oemcomma ||
                    keyCode == Keys.OemPeriod ||
                    keyCode == Keys.Decimal ||              // [e100706 r1.0, for loocales using "," instead of "."]
                    keyCode == Keys.Delete ||
                    keyCode == Keys.Back ||                 // [e100706 r1.0, for using CTRL-V to paste text into the control]
                    keyCode == Keys.Home ||                 // [e100706 r1.0, for using CTRL-V to paste text into the control]
                    keyCode == Keys.End ||                  // [e100706 r1.0, for using CTRL-V to paste text into the control]
                    keyCode == Keys.Left ||                 // [e100706 r1.0, for using CTRL-V to paste text into the control]
                    keyCode == Keys.Right                   // [e100706 r1.0, for using CTRL-V to paste text into the control]
                )
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Normalises typed text and parses it into penSize. Returns false and leaves penSize
        /// unchanged on empty or unparsable text. Example with "," as separator: ".5.7" becomes
        /// ",5,7", is cut to ",5", then gets a leading zero to "0,5", which gives 0.5.
        /// </summary>
        private bool EvaluateUserInput()
        {
            int pos;
            string temp = this.Text;

            if (temp.Length == 0)
            {
                return false;
            }

            if (String.Compare(".", decimalSeparator) != 0)
            {
                temp = temp.Replace(".", decimalSeparator);
            }

            if (String.Compare(",", decimalSeparator) != 0)
            {
                temp = temp.Replace(",", decimalSeparator);
            }

            if ((pos = temp.IndexOf(decimalSeparator)) >= 0)
            {
                // there must be just one decimal point
                int last;
                // Remove(last) drops everything from the second separator onward, not just the
                // separator, so "1.2.3" becomes "1.2".
                while ((last = temp.LastIndexOf(decimalSeparator)) > pos) // [e100811 r1.0, fix to work correctly]
                {
                    temp = temp.Remove(last);
                }
            }

            // Text that was only a separator may be empty after trimming.
            if (temp.Length == 0) { return false; }

            if (temp[temp.Length - 1] == decimalSeparator[0])
            {
                // remove a trailing decimal point 
                temp = temp.Remove(temp.Length - 1);
            }

            if (temp.Length == 0) { return false; }

            if (temp[0] == decimalSeparator[0])     // [e100706 r1.0, locale dependent decimal separators]
            {
                // add a leading zero
                temp = temp.Insert(0, "0");
            }

            // Parse errors are logged as warnings and reported as no change rather than thrown
            // into the UI.
            try
            {
                penSize = Convert.ToSingle(temp);

                if (penSize < 0.01f) { penSize = 0.01f; }   // [e100707 r1.0, round up]
            }
            catch (Exception ex)
            {
                Logging.Log(this, "EvaluateUserInput", ex.Message, LoggingType.Warning);
                return false;
            }

            return true;
        }
        #endregion
    
        #region Nested Types ///////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Drop-down entry pairing the displayed label with the width in millimetres it selects.
        /// </summary>
        private class AutoComboItem
        {
            readonly string text;
            readonly float size;

            public AutoComboItem(string text, float size)
            {
                this.text = text;
                this.size = size;
            }

            ///<summary>
            ///Returns a string that represents the current object.
            ///</summary>
            ///<returns>A string that represents the current object.</returns>
            public override string ToString()
            {
                return text;
            }

            public float Size
            {
                get
                {
                    return size;
                }
            }
        }
        #endregion
    }
}
