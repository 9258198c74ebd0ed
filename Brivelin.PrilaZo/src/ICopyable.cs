namespace Brivelin.PrilaZo
{
	/// <summary>
	/// An object whose values can be copied to and from another instance of the same type.
	/// </summary>
	public interface ICopyable<T>
	{
		/// <summary>
		/// Copies the values of this instance to another instance.
		/// </summary>
		void CopyValuesTo(T destination);

		/// <summary>
		/// Copies the values of another instance to this instance.
		/// </summary>
		void CopyValuesFrom(T source);
	}
}
