using System;
using System.Collections;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A building element as the elements holding others see it.
	/// </summary>
	public interface IAECElement : ICloneable
	{
		/// <summary>
		/// The elements the element holds (the openings of a wall, ...).
		/// </summary>
		IList Children { get; }
	}
}
