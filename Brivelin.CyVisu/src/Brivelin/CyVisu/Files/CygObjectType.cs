namespace Brivelin.CyVisu.Files;

/// <summary>
/// NotSpecified is the zero value and so the default for an unset field.
/// </summary>
public enum CygObjectType
{
	NotSpecified,
	Window,
	Door,
	RoofWindow,
	SolarPanel,
	FishGroup,
	Foil,
	Mesh,
	Line,
	// Object files of building parts: bulkheads, cut-outs for closure, fastening methods, helpers.
	Bulkhead,
	C4C,
	FasteningMethod,
	Helper,
	Unknown = NotSpecified
}
