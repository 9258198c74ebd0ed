using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// A node of the building model (building, story, apartment): what the model tree lists and
	/// the quantity views check.
	/// </summary>
	public interface IAECModelNode
	{
	}

	/// <summary>
	/// The base of the building model's objects: a document object that is a node of the model.
	/// </summary>
	[Serializable]
	public abstract class AECModelNode : BaseObject, IAECModelNode
	{
		protected AECModelNode(Document doc)
			: base(doc)
		{
		}

		protected AECModelNode(AECModelNode source)
			: base(source)
		{
		}

		protected AECModelNode(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Height of the node above zero (a story's level); a node that stands at no height of its
		/// own, as a building or an apartment, is at zero.
		/// </summary>
		public virtual double Level
		{
			get { return 0.0; }
			set { }
		}
	}

	/// <summary>
	/// A list of model nodes.
	/// </summary>
	public class AECModelNodeList : List<IAECModelNode>
	{
		public AECModelNodeList()
		{
		}

		public AECModelNodeList(int capacity)
			: base(capacity)
		{
		}
	}
}
