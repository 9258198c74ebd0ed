/*
 * Extends LinkLabel so that one link spans the label and carries a target string, which is also
 * shown as the label's tooltip. Clicking marks the link visited and opens the target with
 * Process.Start when it begins with "www" or "http"; any other target, or none, produces a message
 * box instead.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath;

namespace Brivelin.CyGUI.Controls
{
    [ToolboxBitmap(typeof(CyLinkLabel), "Brivelin.CyGUI.Controls.CyLinkLabel.bmp")]
    [ToolboxItem(true)]
    public class CyLinkLabel : LinkLabel
    {
        private readonly ToolTip _infoTip = new ToolTip();

        public CyLinkLabel()
        {
            LinkClicked += CyLinkLabelLinkClicked;
        }

        public void SetLink(string link)
        {
            Links.Clear();
            if (link == null) return;

            // The link starts at 0, and its length is Util.Max of the target and text lengths.
            Links.Add(0, Util.Max(link.Length, Text.Length), link);
            _infoTip.SetToolTip(this, link);
        }

        /// <summary>
        /// A null linkText falls back to link; a null link clears the links and leaves Text
        /// unchanged.
        /// </summary>
        public void SetValues(string link, string linkText)
        {
            Links.Clear();
            if (linkText == null)
                linkText = link;
            if (link == null) return;

            Text = linkText;

            Links.Add(0, Util.Max(link.Length, Text.Length), link);
            _infoTip.SetToolTip(this, link);
        }

        private void CyLinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Links[Links.IndexOf(e.Link)].Visited = true;
            var targetUrl = e.Link.LinkData as string;
            if (targetUrl != null)
            {
                if (targetUrl.StartsWith("www") || targetUrl.StartsWith("http"))
                {
                    Process.Start(targetUrl);
                    return;
                }
            }
            // The message is the resource text, a newline, and the target in parentheses, which
            // stay empty when LinkData is not a string.
            MessageBox.Show(string.Format("{0}{1}({2}){1}", ResourceHelper.GetString("msgInvalidLink"), Environment.NewLine, targetUrl));
        }
    }
}
