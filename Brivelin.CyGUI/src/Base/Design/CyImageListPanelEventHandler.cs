/*
 * Declares the image list panel event delegate, taking CyImageListPanelEventArgs.
 */
namespace Brivelin.CyGUI.Base.Design
{
    #region Event Handler

    public delegate void CyImageListPanelEventHandler(object sender, CyImageListPanelEventArgs ilpea);

    #endregion
}
