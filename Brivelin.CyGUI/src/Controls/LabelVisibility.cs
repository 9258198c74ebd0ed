using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Brivelin.CyGUI.Controls
{
    #region Enumeration
    /// <summary>
    /// Default leaves the label display to the control; Never and Always override it.
    /// </summary>
    public enum LabelVisibility { Default, Never, Always,
 // Names of the constructional parts (walls, openings, ceilings, building tools).
 Hidden = Never
};

    #endregion
}
