using System.Windows.Forms;
using System.Resources;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// Summary description for MaterialComboBoxPreviewParams.
	/// </summary>
	public struct MaterialComboBoxPreviewParams
	{
    /// <summary>
    /// Immutable value; a default instance has no 3D preview and zero width and height.
    /// </summary>
    readonly bool preview3D;
    readonly int previewWidth;
    readonly int previewHeight;

    /// <summary>
    /// Initializes a new <see cref="MaterialComboBoxPreviewParams"/> structure.
    /// </summary>
    public MaterialComboBoxPreviewParams(bool preview3D, int previewWidth, int previewHeight)
    {
      this.preview3D = preview3D;
      this.previewWidth = previewWidth;
      this.previewHeight = previewHeight;
    }

    /// <summary>
    /// Gets the flag indicating whether to generate a 3D or a 2D preview.
    /// </summary>
    public bool Preview3D
    {
      get
      { return this.preview3D; }
    }

    /// <summary>
    /// Gets the preview with.
    /// </summary>
    public int PreviewWidth
    {
      get
      { return this.previewWidth; }
    }

    /// <summary>
    /// Gets the preview height.
    /// </summary>
    public int PreviewHeight
    {
      get
      { return this.previewHeight; }
    }
	}
}
