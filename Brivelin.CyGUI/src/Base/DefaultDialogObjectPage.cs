using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// The shared page of a fellow object's node in a page dialog: it heads the fellow's own pages and shows
    /// the fellow's title.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class DefaultDialogObjectPage : CySharedDialogPage
    {
        private readonly Label titleLabel;

        public DefaultDialogObjectPage()
        {
            titleLabel = new Label();
            titleLabel.Dock = DockStyle.Top;
            titleLabel.AutoSize = false;
            titleLabel.Height = 24;
            Controls.Add(titleLabel);
        }

        public override void OnPageInstanceChanged(CyPageNode pageNode)
        {
            base.OnPageInstanceChanged(pageNode);
            titleLabel.Text = pageNode != null ? pageNode.Text : string.Empty;
        }
    }
}
