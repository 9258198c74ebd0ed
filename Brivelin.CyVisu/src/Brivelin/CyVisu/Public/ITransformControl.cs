/*
 * Declares a COM-visible control that changes the transform of the scene node held in Target.
 * GetTransform and SetTransform read or replace the whole transform, given as a Transform3D or a
 * Matrix4, while the other members move, scale, rotate, mirror or reset it.
 */
using System;
using Brivelin.CyMath;
using System.Runtime.InteropServices;

namespace Brivelin.CyVisu.Public {
	/// <summary>
	/// ITransform is an interface for objects that support cummulative transformations.
	/// All transforms are defined in world space, using local objects.
	/// </summary>
	[ComVisible(true), Guid("50C62556-36CD-47D2-AC96-0BB79FFD00D8"), InterfaceType( ComInterfaceType.InterfaceIsDual )]
	public interface ITransformControl
	{
		ISceneNode Target { get; set; }
		
		Transform3D GetTransform ();
		
		void SetTransform ( Transform3D trans );
		void SetTransform ( Matrix4 trans );
		
		void MoveBy ( double dx, double dy, double dz );
		void MoveBy2 ( double dx, double dy, double dz );
		void MoveBy ( Vector3 delta );
		/// <summary>
		/// The two-value and Vector2 overloads of MoveBy, MoveTo, ScaleBy and PreScaleBy take only
		/// x and y, with no z.
		/// </summary>
		void MoveBy ( double dx, double dy );
		void MoveBy ( Vector2 delta );
		void MoveTo ( double x, double y );
		void MoveTo ( Vector2 pos );
		void MoveTo ( double x, double y, double z );
		void MoveTo2 ( double x, double y, double z );
		void MoveTo ( Vector3 pos );
		void ResetTranslate ();
		
		Vector3 ExtractTranslate();

		void ScaleBy ( double sx, double sy, double sz );
		void ScaleBy ( Vector3 sv );
		void ScaleBy ( double sx, double sy );
		void ScaleBy ( Vector2 sv );
		void PreScaleBy ( double sx, double sy, double sz );
		void PreScaleBy ( Vector3 sv );
		void PreScaleBy ( double sx, double sy );
		void PreScaleBy ( Vector2 sv );
		void ResetScale ();

		void RotateX ( double angle );
		void RotateY ( double angle );
		void RotateZ ( double angle );
		void Rotate ( double angle );  // Assumes Z
		void Rotate ( double rx, double ry, double rz );
		void Rotate ( Vector3 rot );
		/// <summary>
		/// This overload names a center point and an axis with one angle, unlike the per-axis
		/// overloads above.
		/// </summary>
		void Rotate ( Vector3 center, Vector3 axis, double angle);
		void ResetRotation ();
		
		void Mirror (Vector3 center, Vector3 axis);
		void Mirror (Plane plane);
		
		void Reset ();
	}
}
