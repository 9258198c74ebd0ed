using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// The parameters of a construction.
	/// </summary>
	[Serializable]
	public class ParameterList : List<Parameter>
	{
	}
}
