using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
	/// <summary>
	/// The view management of a document's plan (top view): a 2D view manager looking down the
	/// world Z axis. Every document has one; <see cref="Document.GetViewManTopView"/> finds it, and
	/// objects draw their plan representation in it.
	/// </summary>
	[Serializable]
	public class ViewManTopView : ViewMan2D
	{
		/// <summary>A top view without a transformation (view coordinates are world X/Y).</summary>
		public ViewManTopView(Document doc)
			: this(doc, Matrix4.identityMatrix)
		{
		}

		public ViewManTopView(Document doc, Matrix4 viewTrans)
			: base(doc, viewTrans)
		{
		}

		public ViewManTopView(ViewManTopView source)
			: base(source)
		{
		}

		protected ViewManTopView(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>A copy with its own identity, so two managers never share a Guid.</summary>
		public override object Clone()
		{
			ViewManTopView result = new ViewManTopView(this);
			result.viewManGuid = Guid.NewGuid();
			return result;
		}
	}
}
