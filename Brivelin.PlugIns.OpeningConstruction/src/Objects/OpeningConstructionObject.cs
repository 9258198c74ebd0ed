using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	/// <summary>
	/// The construction as a whole: the object type its properties
	/// (<see cref="ConstructionProperties"/>) are kept under. Its parts are the other
	/// <see cref="ConstructionObject"/>s of a construction view.
	/// </summary>
	public abstract class OpeningConstructionObject : ConstructionObject
	{
		protected OpeningConstructionObject(Document doc) : base(doc)
		{
		}

		protected OpeningConstructionObject(SerializationInfo e, StreamingContext x) : base(e, x)
		{
		}
	}
}
