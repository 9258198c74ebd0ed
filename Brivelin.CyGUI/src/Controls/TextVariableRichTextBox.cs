using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// A rich text box that shows the keys of the global text variables (<see cref="DrawUtil.GlobalTextVariables"/>)
    /// in the keyword color.
    /// </summary>
    public class TextVariableRichTextBox : RichTextBox
    {
        private readonly HighlightSettings settings = new HighlightSettings();
        private bool highlighting;

        public HighlightSettings Settings
        {
            get { return settings; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            UpdateSyntaxHighlighting();
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Colors the whole text again: text variable keys in <see cref="HighlightSettings.KeywordColor"/>, the rest
        /// in the fore color. The selection is kept.
        /// </summary>
        public void UpdateSyntaxHighlighting()
        {
            if (highlighting)
                return;
            highlighting = true;
            int selectionStart = SelectionStart;
            int selectionLength = SelectionLength;
            try
            {
                string text = Text;
                Select(0, text.Length);
                SelectionColor = ForeColor;
                foreach (TextVariable variable in DrawUtil.GlobalTextVariables)
                {
                    if (string.IsNullOrEmpty(variable.Key))
                        continue;
                    for (int i = text.IndexOf(variable.Key, StringComparison.Ordinal); i >= 0;
                         i = text.IndexOf(variable.Key, i + variable.Key.Length, StringComparison.Ordinal))
                    {
                        Select(i, variable.Key.Length);
                        SelectionColor = settings.KeywordColor;
                    }
                }
            }
            finally
            {
                Select(selectionStart, selectionLength);
                highlighting = false;
            }
        }

        /// <summary>
        /// The colors of the highlighting.
        /// </summary>
        public class HighlightSettings
        {
            private Color keywordColor = Color.Blue;

            public Color KeywordColor
            {
                get { return keywordColor; }
                set { keywordColor = value; }
            }
        }
    }
}
