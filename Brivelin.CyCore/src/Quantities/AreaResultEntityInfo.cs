/*
 * Holds the formula string of an area result and supports cloning, copy construction, value
 * copying and ISerializable persistence under the key "formula". CopyValuesTo forwards to the
 * destination's CopyValuesFrom, so an override of CopyValuesFrom in the destination's type is the
 * one that runs.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Quantities
{
	#region From PlugIns
	[Serializable()]
	public class AreaResultEntityInfo : ICloneable, ISerializable
	{
		/// <summary>
		/// The formula is stored as given; null is accepted here, unlike the null source in the
		/// copy constructor.
		/// </summary>
		public AreaResultEntityInfo(string formula)
		{
			this.mFormula = formula;
		}
		
		/// <summary>Copy constructor</summary>
		public AreaResultEntityInfo(AreaResultEntityInfo srcInfo)
		{
			if (srcInfo == null)
			{
				throw new BaseArgumentNullException("srcInfo");
			}

			mFormula = srcInfo.mFormula;
		}

		///<summary>Deserialization constructor for loading persistent data.</summary>
	    protected AreaResultEntityInfo(SerializationInfo info, StreamingContext context)
		{
			mFormula = info.GetString("formula");
		}

		/// <summary>
		/// Always builds a base AreaResultEntityInfo through the copy constructor, so a subclass
		/// must override this to keep its own type.
		/// </summary>
		public virtual object Clone()
		{
			return new AreaResultEntityInfo(this);
		}

		/// <summary>
		/// Serialization
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("formula", mFormula);		
		}

		public string Formula
		{
			get
			{
				return (mFormula);
			}
		}

		/// <summary>Copies the values of this instance to destination.</summary>
		public virtual void CopyValuesTo(AreaResultEntityInfo destination)
		{
			if (object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}

			// Copying onto itself returns early, leaving the instance unchanged.
			if (object.ReferenceEquals(destination, this))
			{
				return;
			}

			destination.CopyValuesFrom(this);
		}

		/// <summary>Copies the values of source to this instance.</summary>
		public virtual void CopyValuesFrom(AreaResultEntityInfo source)
		{
			if (object.ReferenceEquals(source, null))
			{
				throw new BaseArgumentNullException("source");
			}

			if (object.ReferenceEquals(source, this))
			{
				return;
			}

			mFormula = source.mFormula;
		}

		private string mFormula;
	}
	#endregion
}
