/*
 * Holds the settings of a light source: color and intensity, optional ambient, position,
 * direction, cone and distance-attenuation groups, and shadow options. Each read-only Has flag
 * sits beside the settable values of one of these groups.
 */
using System;
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Public;

public interface ILightNode : ISceneNode, ICloneable
{
	bool Enabled { get; set; }

	Color4 LightColor { get; set; }

	double Intensity { get; set; }

	bool HasAmbient { get; }

	double AmbientIntensity { get; set; }

	bool HasPosition { get; }

	Vector3 Position { get; set; }

	bool HasDirection { get; }

	Vector3 Direction { get; set; }

	bool HasCone { get; }

	double CutoffAngle { get; set; }

	double CutoffExponent { get; set; }

	/// <summary>
	/// Distance falloff is split into constant, linear and quadratic coefficients.
	/// </summary>
	bool HasDistanceAttenuation { get; }

	double ConstantAttenuation { get; set; }

	double LinearAttenuation { get; set; }

	double QuadraticAttenuation { get; set; }

	double Power { get; set; }

	bool CastsShadows { get; set; }

	double Radius { get; set; }

	int ShadowSamples { get; set; }

	bool CastsSmoothShadows { get; set; }
}
