/*
 * Extends List<T> with versioned serialization and two kinds of copying. Clone and the copy
 * constructor make a new list that shares the source's items. Copy clones every item through
 * ICloneable, and CopyValuesFrom updates this list in place to match a source. Every path carries
 * the dataVersion along. GetObjectData writes the items under indexed keys, which the
 * deserialization constructor reads back in the same order.
 */
namespace Brivelin.PrilaZo.Collections
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Runtime.Serialization;

	//! Class for base list object.
	/**
	 * This class defines a <code>List</code> of child objects implementing
	 * the <code>ICopyable</code> interface.
	 *
	 * \class	BaseList
	 *
	 * \warning The object implementing the <code>ICopyable</code> interface has
	 * to implement also the <code>ICloneable</code> interface.
	 *
	 * \warning The implementation of used <code>ICloneable</code> interface
	 * has to make a "deep" copy of the object - it means that the cloning should
	 * make an independent copy of the internal structure of the original object.
	 */
	[SuppressMessage("Microsoft.Naming",
					  "CA1710:IdentifiersShouldHaveCorrectSuffix",
					  MessageId="List",
					  Justification="This ensures backward compatibility.")]
	[Serializable]
	public class BaseList<T> :
		List<T>,
		ICloneable,
		ICopyable<BaseList<T>>,
		ISerializable
	{
		public BaseList()
		{
			this.dataVersion = CollectionBaseDataVersion;
		}

		/// <summary>
		/// Zero is allowed; a negative capacity throws before any state is set.
		/// </summary>
		public BaseList(int capacity)
		{
			if(capacity < 0)
			{
				throw new BaseArgumentOutOfRangeException("capacity",
														  capacity,
														  "Argument cannot be negative.");
			}

			this.dataVersion = CollectionBaseDataVersion;
			this.Capacity = capacity;
		}

		/// <summary>
		/// The capacity expression runs before the body, so a null source gets capacity 1 and then
		/// throws in the body. Items are added by reference, not cloned.
		/// </summary>
		public BaseList(BaseList<T> source) : this(source != null ? source.Count : 1)
		{
			if(source == null)
			{
				throw new BaseArgumentNullException("source");
			}

			this.dataVersion = source.dataVersion;
			base.AddRange(source);
		}

		/// <summary>
		/// Reads count items from the keys bli0, bli1 and so on. Any exception is logged together
		/// with the serialization data and then swallowed, leaving whatever items were read before
		/// the failure.
		/// </summary>
		protected BaseList(SerializationInfo info,
						   StreamingContext context)
		{
			try
			{
				this.dataVersion = info.GetInt32("dataVersion");

				int count = info.GetInt32("count");
				Type t = typeof(T);
				for(int i = 0; i < count; i++)
				{
					base.Add((T)info.GetValue(string.Format(
											  CultureInfo.InvariantCulture,
											  BaseListItemFormat,
											  i),
											  t));
				}
			}
			catch(Exception exc)
			{
				Logging.Log(this,
							"Deserialization constructor.",
							exc,
							LoggingType.ExceptionCaught);

				Logging.LogSerilizationData(this, info, context);
			}
		}

		/// <summary>
		/// Shallow: the new list holds the same item references.
		/// </summary>
		public virtual object Clone()
		{
			return new BaseList<T>(this);
		}

		/// <summary>
		/// Delegates to the destination, so the destination's override of CopyValuesFrom decides
		/// how the values are applied.
		/// </summary>
		public virtual void CopyValuesTo(BaseList<T> destination)
		{
			if(object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}

			if(object.ReferenceEquals(destination, this))
			{
				return;
			}

			destination.CopyValuesFrom(this);
		}

		/// <summary>
		/// Trims this list first, then matches items by index. An existing item of the same runtime
		/// type copies the source values in place; an item of another type is replaced with a
		/// clone; indices past this list's count are appended as clones. For example, if this list
		/// has 5 items and the source has 3, indices 3 and 4 are removed first.
		/// </summary>
		public virtual void CopyValuesFrom(BaseList<T> source)
		{
			if(object.ReferenceEquals(source, null))
			{
				throw new BaseArgumentNullException("source");
			}

			if(object.ReferenceEquals(source, this))
			{
				return;
			}

			if(this.Count > source.Count)
			{
				base.RemoveRange(source.Count,
								  this.Count - source.Count);
			}

			this.dataVersion = source.dataVersion;

			for(int i = 0; i < source.Count; i++)
			{
				if(i < this.Count)
				{
					// Every existing item in range must implement ICopyable<T>. This is checked
					// before the types are compared, so even an item that would be replaced throws
					// if it doesn't.
					ICopyable<T> target = this[i] as ICopyable<T>;
					if(target == null)
					{
						throw new BaseNotSupportedException(
							"The used destination type doesn't implement the ICopyable interface.");
					}

					if(this[i].GetType() == source[i].GetType())
					{
						target.CopyValuesFrom(source[i]);
					}
					else
					{
						ICloneable cloneable = source[i] as ICloneable;
						if(cloneable == null)
						{
							throw new BaseNotSupportedException(
								"The used source type doesn't implement the ICloneable interface.");
						}

						this[i] = (T)cloneable.Clone();
					}
				}
				else
				{
					ICloneable cloneable = source[i] as ICloneable;
					if(cloneable == null)
					{
						throw new BaseNotSupportedException(
							"The used source type doesn't implement the ICloneable interface.");
					}

					base.Add((T)cloneable.Clone());
				}
			}
		}

		public virtual void GetObjectData(SerializationInfo info,
										  StreamingContext context)
		{
			info.AddValue("dataVersion", this.dataVersion);

			int count = this.Count;
			info.AddValue("count", count);

			for(int i = 0; i < count; i++)
			{
				info.AddValue(string.Format(
							  CultureInfo.InvariantCulture,
							  BaseListItemFormat,
							  i),
							  this[i]);
			}
		}

		/// <summary>
		/// Builds a plain BaseList&lt;T&gt;; subclasses override this to return their own type.
		/// </summary>
		public virtual object Copy()
		{
			BaseList<T> deepCopy = new BaseList<T>(this.Count);
			this.DeepCopyFieldsTo(deepCopy);

			return deepCopy;
		}

		public bool ContainsReference(T item)
		{
			return this.IndexOfReference(item) >= 0;
		}

		/// <summary>
		/// Unlike IndexOf, this uses reference identity rather than Equals. It returns the first
		/// index that holds the same instance, or -1.
		/// </summary>
		public int IndexOfReference(T item)
		{
			for(int i = 0; i < this.Count; i++)
			{
				if(object.ReferenceEquals(this[i], item))
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Throws on the first item that isn't ICloneable, leaving deepCopy partly filled.
		/// </summary>
		protected virtual void DeepCopyFieldsTo(BaseList<T> deepCopy)
		{
			deepCopy.dataVersion = this.dataVersion;

			foreach(T item in this)
			{
				ICloneable cloneable = item as ICloneable;
				if(cloneable == null)
				{
					throw new BaseNotSupportedException(
						"The used type doesn't implement the ICloneable interface.");
				}

				deepCopy.Add((T) cloneable.Clone());
			}
		}

		protected int DataVersion
		{
			get{return this.dataVersion;}
			// The version only moves upward: with the version at 2, setting 1 keeps 2 and setting
			// 5 gives 5.
			set{this.dataVersion = value > this.dataVersion ? value : this.dataVersion;}
		}

		private int dataVersion;

		private const int CollectionBaseDataVersion = 0;
		private const string BaseListItemFormat = "bli{0}";
	}
}
