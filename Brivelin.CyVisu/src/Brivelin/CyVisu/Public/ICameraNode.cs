/*
 * Describes a scene camera set by position, target, up vector, direction or the Phi/Psi angle
 * pair, with a field of view and an orthographic switch. Each vector property has per-axis double
 * twins for callers that work in scalars.
 */
using System;
using System.Runtime.InteropServices;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.CyVisu.Public;

[Guid("E3F94A1E-B32E-4739-B6F0-C06E1125D940")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComVisible(true)]
public interface ICameraNode : ISceneNode, ICloneable
{
	double FieldOfView { get; set; }

	Vector3 Position { get; set; }

	double PositionX { get; set; }

	double PositionY { get; set; }

	double PositionZ { get; set; }

	Vector3 Target { get; set; }

	double TargetX { get; set; }

	double TargetY { get; set; }

	double TargetZ { get; set; }

	Vector3 Direction { get; set; }

	Vector3 Up { get; set; }

	double UpX { get; set; }

	double UpY { get; set; }

	double UpZ { get; set; }

	bool Ortho { get; set; }

	double Phi { get; set; }

	double Psi { get; set; }

	/// <summary>
	/// Sets both angles in one call instead of assigning Phi and Psi one after the other.
	/// </summary>
	void SetPhiPsi(double newPhi, double newPsi);

	void MoveTo(double posX, double posY, double posZ);
}
