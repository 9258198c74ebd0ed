using System;
using System.Drawing;

namespace Brivelin.CyGUI
{
    /// <summary>
    /// Describes a button that a plug-in puts on a toolbar of the application: the button's key
    /// (its GUID), its kind, image and tool tip, and the handler that a click calls.
    /// </summary>
    public class ButtonDescriptor
    {
        private readonly Guid buttonGuid;
        private readonly ButtonType buttonType;
        private readonly Image buttonImage;
        private readonly string toolTip;
        private readonly ButtonClickHandler clickHandler;

        public ButtonDescriptor(Guid buttonGuid, ButtonType buttonType, Image buttonImage, string toolTip, ButtonClickHandler clickHandler)
        {
            this.buttonGuid = buttonGuid;
            this.buttonType = buttonType;
            this.buttonImage = buttonImage;
            this.toolTip = toolTip;
            this.clickHandler = clickHandler;
        }

        public Guid ButtonGuid { get { return buttonGuid; } }

        public ButtonType ButtonType { get { return buttonType; } }

        public Image ButtonImage { get { return buttonImage; } }

        public string ToolTip { get { return toolTip; } }

        public ButtonClickHandler ClickHandler { get { return clickHandler; } }
    }
}
