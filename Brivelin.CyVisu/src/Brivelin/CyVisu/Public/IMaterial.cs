/*
 * Describes a surface for rendering through several groups of members. These cover its name and
 * identifiers, base, specular and emissive colors with intensities, transparency and refraction,
 * and a base texture and normal map. It also offers copying, equality tests, chunked stream
 * reading and writing, and a reference count. It is a dual COM interface whose DispId attributes
 * fix the dispatch number of each member.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.CyVisu.Public;

[Guid("FD98EDA8-21D8-42F0-BC2D-D82DF6B20785")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComVisible(true)]
public interface IMaterial : ICloneable
{
	/// <summary>
	/// Late-bound IDispatch callers bind to these DispId numbers, so changing or reusing one breaks
	/// them even when the member name stays the same.
	/// </summary>
	[DispId(1)]
	string Name { get; set; }

	[DispId(2)]
	Guid NameGUID { get; set; }

	[DispId(3)]
	Guid GUID { get; set; }

	[DispId(4)]
	IMaterialFactory Factory { get; }

	[DispId(5)]
	bool TwoSided { get; set; }

	[DispId(6)]
	bool HasColor { get; }

	[DispId(7)]
	Color4 BaseColor { get; set; }

	[DispId(9)]
	double DiffuseIntensity { get; set; }

	[DispId(10)]
	bool HasSpecular { get; }

	[DispId(11)]
	Color4 SpecularColor { get; set; }

	[DispId(12)]
	double SpecularIntensity { get; set; }

	[DispId(13)]
	double Shininess { get; set; }

	[DispId(14)]
	bool IsReflective { get; set; }

	[DispId(15)]
	bool HasEmissive { get; }

	[DispId(16)]
	Color4 EmissiveColor { get; set; }

	[DispId(17)]
	double EmissiveIntensity { get; set; }

	[DispId(18)]
	bool HasTransparency { get; }

	[DispId(19)]
	double Transparency { get; set; }

	[DispId(20)]
	double Refraction { get; set; }

	[DispId(21)]
	bool HasTexture { get; }

	[DispId(22)]
	ITexture BaseTexture { get; set; }

	[DispId(23)]
	bool HasNormalMap { get; }

	[DispId(24)]
	ITexture NormalMap { get; set; }

	[DispId(25)]
	double NormalMapGain { get; set; }

	[DispId(26)]
	bool ReflectionMap { get; set; }

	[DispId(27)]
	bool TextureModulation { get; set; }

	[DispId(28)]
	double TextureMix { get; set; }

	[DispId(29)]
	object Tag { get; set; }

	[DispId(30)]
	bool LockDispose { get; set; }

	/// <summary>
	/// Adds a texture flag to the parameterless ICloneable.Clone; CopyFrom and CopyTo take the same
	/// flag.
	/// </summary>
	[DispId(31)]
	IMaterial Clone(bool cloneTextures);

	[DispId(32)]
	void CopyFrom(IMaterial sourceMaterial, bool cloneTextures);

	[DispId(33)]
	void CopyTo(IMaterial targetMaterial, bool cloneTextures);

	/// <summary>
	/// WriteChunk returns an int, and ReadChunk needs the data length in dataLen, so a reader must
	/// know the chunk's size before it reads.
	/// </summary>
	[DispId(34)]
	int WriteChunk(Stream inStream);

	[DispId(35)]
	bool ReadChunk(Stream inStream, int dataLen);

	[DispId(36)]
	bool IsEqualTo(IMaterial mat);

	[DispId(37)]
	bool IsEqualTo(IMaterial mat, bool ignoreName);

	/// <summary>
	/// These System.Drawing.Color accessors sit beside the Color4 BaseColor and SpecularColor
	/// properties.
	/// </summary>
	[DispId(38)]
	Color GetBaseColor();

	[DispId(39)]
	void SetBaseColor(Color col);

	[DispId(40)]
	Color GetSpecularColor();

	[DispId(41)]
	void SetSpecularColor(Color col);

	[DispId(42)]
	int ReferenceCount { get; set; }
}
