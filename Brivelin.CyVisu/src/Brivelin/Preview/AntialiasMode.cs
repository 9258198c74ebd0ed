namespace Brivelin.Preview
{
	/// <summary>
	/// Antialiasing of the ray tracer. The value less one is the number of samples per pixel
	/// side (a value of 4 samples each pixel on a 3 x 3 grid); 0 and 1 take one sample. The
	/// names are the ones the settings pages and previews use, several naming the same level.
	/// </summary>
	public enum AntialiasMode
	{
		None = 0,
		_1x = 1,
		Light = 3,
		Low = Light,
		Twice = Light,
		Sampling_2x2 = Light,
		_3x = 4,
		Middle = _3x,
		Normal = _3x,
		Supersampling = 5,
		Multisample4x = Supersampling,
		FourPassesInterlaced = Supersampling,
		_5x = 6,
		Strong = _5x,
		_7x = 8,
	}
}
