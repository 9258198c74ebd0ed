/*
 * Describes a bounding volume as an axis-aligned box, given by BoxMin and BoxMax, together with a
 * sphere. Add calls grow it from points, boxes, spheres or other bounds, and it answers
 * containment and intersection tests against the same shapes and against rays. It is a dual,
 * COM-visible interface, so early-bound and IDispatch callers share these members. Its scalar
 * overloads let COM callers pass plain doubles instead of vector types.
 */
using System;
using System.Runtime.InteropServices;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.CyVisu.Public;

[Guid("8A2C9B87-5CD1-4fcc-A1AE-CF30BE170EEB")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComVisible(true)]
public interface IBounds : ICloneable
{
	bool Empty { get; }

	Vector3 BoxMin { get; }

	Vector3 BoxMax { get; }

	double BoxWidth { get; }

	double BoxDepth { get; }

	double BoxHeight { get; }

	Vector3 SphereCenter { get; }

	double SphereRadius { get; }

	void CopyValuesFrom(IBounds bounds);

	void CopyValuesTo(IBounds bounds);

	void Reset();

	void AddPoint(double x, double y, double z);

	void AddBox(double minX, double minY, double minZ, double maxX, double maxY, double maxZ);

	void AddSphere(double centerX, double centerY, double centerZ, double radius);

	void AddBounds(IBounds bounds);

	bool EnclosesBox(double minX, double minY, double minZ, double maxX, double maxY, double maxZ);

	bool EnclosesBounds(IBounds bounds);

	bool IntersectsPoint(double x, double y, double z);

	bool IntersectsBox(double minX, double minY, double minZ, double maxX, double maxY, double maxZ);

	bool IntersectsSphere(double centerX, double centerY, double centerZ, double radius);

	bool IntersectsBounds(IBounds bounds);

	bool IntersectsRay(Ray r);

	/// <summary>
	/// Transform and InverseTransform each come in two overloads, one taking a Transform3D and one
	/// taking a Matrix4, so a caller can use either form of transform.
	/// </summary>
	void Transform(Transform3D trans);

	void InverseTransform(Transform3D trans);

	void Transform(Matrix4 trans);

	void InverseTransform(Matrix4 trans);
}
