using Brivelin.PrilaZo.Windows.Forms;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// The options a writer uses when it writes objects to a file.
	/// </summary>
	public class WriterOptions : IOOptions
	{
		public WriterOptions()
		{
		}

		/// <summary>
		/// Offers the preview options: WithPreview, PreviewWidth and PreviewHeight (pixels).
		/// </summary>
		public void AddDefaultPreviewProperties(bool withPreview, int maximumWidth, int maximumHeight)
		{
			AddProperty("WithPreview", typeof(bool), withPreview);
			AddProperty("PreviewWidth", typeof(int), maximumWidth);
			AddProperty("PreviewHeight", typeof(int), maximumHeight);
		}

		/// <summary>
		/// Offers the IncludeObjects option: how referenced object files are put into the file.
		/// </summary>
		public void AddDefaultIncludeObjectsProperty(FileEmbeddingType embedding)
		{
			AddProperty("IncludeObjects", typeof(FileEmbeddingType), embedding);
		}

		/// <summary>
		/// Offers the IncludeTextures option: how texture files are put into the file.
		/// </summary>
		public void AddDefaultIncludeTexturesProperty(FileEmbeddingType embedding)
		{
			AddProperty("IncludeTextures", typeof(FileEmbeddingType), embedding);
		}

		private void AddProperty(string key, System.Type type, object value)
		{
			Properties.Remove(key);
			Properties.Add(new PropertyDefinition(key, key, type, null, null, value));
			this[key] = value;
		}
	}
}
