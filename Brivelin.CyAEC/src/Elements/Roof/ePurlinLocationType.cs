namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// How a purlin is placed under the rafters of a crease.
	/// </summary>
	public enum ePurlinLocationType
	{
		/// <summary>The purlin's top face lies in the rafter's bottom face.</summary>
		eFace = 0,
		/// <summary>The purlin is notched into the rafter by its plumb distance.</summary>
		eAtPlumbDistance = 1,
		/// <summary>The purlin stands plumb under the rafter.</summary>
		ePlumb = 2,
		/// <summary>The purlin is moved off its support line.</summary>
		eShifted = 3,
		/// <summary>The purlin lies on top of the rafters.</summary>
		eTop = 4,
		/// <summary>The purlin is turned to lie square to the roof surface.</summary>
		eTPOrthogonal = 5,
		/// <summary>The purlin lies level.</summary>
		eTPHorizontal = 6,
		/// <summary>Name of the rafter page for the purlin standing plumb under the rafter.</summary>
		ePurlin_vertRight = ePlumb,
		/// <summary>Name of the projection edge for the lower purlin sitting directly on the rafter.</summary>
		DirectRafter = eFace,
		// Names of the RoofConsEx profile preview (007): the inferior purlin on the knee wall at its plumb distance, or shifted along the dormer pitch (its projection edge).
		Eaves = eAtPlumbDistance, DormerPitch = eShifted
	}
}
