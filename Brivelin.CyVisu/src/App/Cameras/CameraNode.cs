/*
 * Holds a camera's field of view, eye position, look-at target and up vector. It exposes them as
 * whole vectors, single components, a unit viewing direction and two angles in degrees. The
 * position and target setters ignore any value that would bring the two within 0.001 of each
 * other, and the up setters ignore a zero vector. Phi and Psi are read from the direction and up
 * vectors. SetPhiPsi goes the other way: it keeps the target and distance fixed and moves the
 * position onto a sphere around the target.
 */
using System;
using Brivelin.CyVisu.Public;
using Brivelin.CyMath;

namespace App.Cameras {
  internal class CameraNode: SceneNode, ICameraNode {
    /// <summary>
    /// Values outside 0.045 to 3.125 are dropped without an error, so the previous value stays.
    /// </summary>
    public virtual double FieldOfView { get { return this.fieldOfView; } set { if (value < 0.045D || value > 3.125D) { return;  }this.fieldOfView = value; }  }
    /// <summary>
    /// Values are copied into the existing field instance, so later changes to the caller's vector
    /// do not move the camera.
    /// </summary>
    public virtual Vector3 Position { get { return this.position; } set { if (this.target.GetDistanceTo(value) < 0.001D) { return; }this.position.CopyValuesFrom(value); }  }
    /// <summary>
    /// Rejected when the new position would come within 0.001 of the target.
    /// </summary>
    public virtual double PositionX { get { return this.position.x; } set { Vector3 oldPos = new Vector3(value, this.position.y, this.position.z); if (oldPos.GetDistanceTo(this.target) < 0.001D) {  return;}this.position.x = value; }  }
    public virtual double PositionY { get { return this.position.y; } set { Vector3 oldPos = new Vector3(this.position.x, value, this.position.z); if (oldPos.GetDistanceTo(this.target) < 0.001D) { return;}this.position.y = value; }  }
    public virtual double PositionZ { get { return this.position.z; } set { Vector3 oldPos = new Vector3(this.position.x, this.position.y, value); if (oldPos.GetDistanceTo(this.target) < 0.001D) { return;}this.position.z = value; }  }
    /// <summary>
    /// Uses the same 0.001 guard as Position, measured from the current position.
    /// </summary>
    public virtual Vector3 Target { get { return this.target; } set { if (this.position.GetDistanceTo(value) < 0.001D) { return; }this.target.CopyValuesFrom(value); }  }
    public virtual double TargetX { get { return this.target.x; } set { Vector3 newTarget = new Vector3(value, this.target.y, this.target.z); if (this.position.GetDistanceTo(newTarget) < 0.001D) {  return;}this.target.x = value; }  }
    public virtual double TargetY { get { return this.target.y; } set { Vector3 newTarget = new Vector3(this.target.x, value, this.target.z); if (this.position.GetDistanceTo(newTarget) < 0.001D) { return;}this.target.y = value; }  }
    public virtual double TargetZ { get { return this.target.z; } set { Vector3 newTarget = new Vector3(this.target.x, this.target.y, value); if (this.position.GetDistanceTo(newTarget) < 0.001D) { return;}this.target.z = value; }  }
    /// <summary>
    /// The getter returns the unit vector from position to target. The setter keeps the position
    /// and the distance and moves the target along the new direction. For example, with position
    /// (0,6,0), target at the origin and Direction set to (1,0,0), the distance is 6, so the target
    /// becomes (6,6,0). A zero-length input is ignored.
    /// </summary>
    public virtual Vector3 Direction { get { Vector3 direction = (this.target - this.position); direction.Normalize(); return direction; } set { Vector3 direction = new Vector3(value); if (direction.Normalize() < Double.Epsilon) { return; } double distance = this.position.GetDistanceTo(this.target); Vector3 newTarget = (this.position + (direction * distance)); this.target = newTarget; }  }
    public virtual Vector3 Up { get { return this.up; } set { Vector3 newUp = new Vector3(value); if (newUp.Normalize() < Double.Epsilon) { return; } this.up.CopyValuesFrom(newUp); }  }
    /// <summary>
    /// The whole renormalised vector is stored, so the other two components may change as well.
    /// </summary>
    public virtual double UpX { get { return this.up.x; } set { Vector3 newUp = new Vector3(value, this.up.y, this.up.z); if (newUp.Normalize() < Double.Epsilon) { return;}this.up.CopyValuesFrom(newUp); }  }
    public virtual double UpY { get { return this.up.y; } set { Vector3 newUp = new Vector3(this.up.x, value, this.up.z); if (newUp.Normalize() < Double.Epsilon) { return;}this.up.CopyValuesFrom(newUp); }  }
    public virtual double UpZ { get { return this.up.z; } set { Vector3 newUp = new Vector3(this.up.x, this.up.y, value); if (newUp.Normalize() < Double.Epsilon) { return;}this.up.CopyValuesFrom(newUp); }  }
    public virtual bool Ortho { get {return this.ortho;} set {this.ortho = value; } }
    public virtual double Phi {
      get {
        // The sign of the cross product's y component picks the half-turn, so the result covers 0
        // to 360 degrees.
        Vector3 res = Vector3.CrossProduct(this.Direction, this.up);
        res.Normalize();
        double val;
        if (res.y < 0) {
          val = Math.Acos(res.x);
        } else {
          val = (2 * Math.PI) - Math.Acos(res.x);
        }
        while (val < 0) {
          val += (2 * Math.PI);
        }
        while (val > (2 * Math.PI)) {
          val -= (2 * Math.PI);
        }
        // After wrapping into 0 to 2π, the angle is converted to degrees.
        return val * Util.DegreesPerRadian;
      }
      set {
        this.SetPhiPsi(value, this.Psi);
      }
    }
    public virtual double Psi {
      get {
        double val;
        Vector3 istdir = this.Direction;
        // When up points downward, the angle is mirrored about π/2 so it continues past 90
        // degrees.
        if (this.up.z > 0) {
          // With the default camera, the direction is (0,-1,0) and up.z is 1, so this gives
          // asin(0), which is 0 degrees.
          val = Math.Asin(istdir.z);
        } else {
          val = Math.PI - Math.Asin(istdir.z);
        }
        while (val < 0) {
          val += (2 * Math.PI);
        }
        while (val > (2 * Math.PI)) {
          val -= (2 * Math.PI);
        }
        return val * Util.DegreesPerRadian;
      }
      set {
        // The setter reads the current Phi, so changing Phi and then Psi uses the Phi that has
        // just been stored.
        this.SetPhiPsi(this.Phi, value);
      }
    }
    public virtual void SetPhiPsi(double newPhi, double newPsi) {
      double phi = newPhi * Util.RadiansPerDegree;
      double psi = newPsi * Util.RadiansPerDegree;
      while (phi < 0) {
        phi += 2 * Math.PI;
      }
      while (phi > (2 * Math.PI)) {
        phi -= 2 * Math.PI;
      }
      while (psi < 0) {
        psi += 2 * Math.PI;
      }
      while (psi > (2 * Math.PI)) {
        psi -= 2 * Math.PI;
      }
      // Keeps psi from sitting within 0.01 rad of 90 or 270 degrees, where cos(psi) is near zero
      // and the x and y terms below collapse.
      if (Math.Abs(psi - (Math.PI / 2)) < .01 || (Math.Abs(psi - ((3.0 / 2) * Math.PI)) < .01)) {
        psi += .01f;
      }
      Vector3 upDir = new Vector3();
      // Up keeps the magnitudes of its old components. Their signs are all positive or all
      // negative, depending on whether psi faces forward or has wrapped past vertical.
      if (psi >= ((3.0 / 2) * Math.PI) || psi <= (Math.PI / 2)) {
        upDir.x = Math.Abs(this.up.x);
        upDir.y = Math.Abs(this.up.y);
        upDir.z = Math.Abs(this.up.z);
      } else {
        upDir.x = -Math.Abs(this.up.x);
        upDir.y = -Math.Abs(this.up.y);
        upDir.z = -Math.Abs(this.up.z);
      }
      double sp = Math.Sin(phi);
      double cp = Math.Cos(phi);
      double sd = Math.Sin(psi);
      double cd = Math.Cos(psi);
      double radius = this.position.GetDistanceTo(this.target);
      Vector3 newPosVec = new Vector3();
      newPosVec.x = sp * cd * radius;
      newPosVec.y = cp * cd * radius;
      newPosVec.z = sd * radius;
      // The position is placed opposite the offset. For example, SetPhiPsi(0,0) with target at the
      // origin and radius 6 gives an offset of (0,6,0), so the position becomes (0,-6,0).
      Vector3 posVec = this.target - newPosVec;
      this.up = upDir;
      this.position = posVec;
    }
    /// <summary>
    /// Shifts the target by the same offset as the position, so the direction and distance stay
    /// unchanged.
    /// </summary>
    public virtual void MoveTo(double posX, double posY, double posZ) {
      Vector3 difference = new Vector3();
      difference.x = posX - this.position.x;
      difference.y = posY - this.position.y;
      difference.z = posZ - this.position.z;
      this.position.x = posX;
      this.position.y = posY;
      this.position.z = posZ;
      this.target += difference;
    }
    public override void CopyFrom(ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures) {
      if (!(sourceNode is ICameraNode)) {
        // The type is checked before base.CopyFrom runs, so a wrong source leaves this node
        // untouched.
        throw new Brivelin.PrilaZo.BaseInvalidOperationException("sourceNode");
      }
      base.CopyFrom(sourceNode, cloneMaterials, cloneTextures);
      this.fieldOfView = ((ICameraNode)sourceNode).FieldOfView;
      // deep copy
      this.position = (Vector3)((ICameraNode)sourceNode).Position.Clone();
      this.target = (Vector3)((ICameraNode)sourceNode).Target.Clone();
      this.up = (Vector3)((ICameraNode)sourceNode).Up.Clone();
      this.ortho = ((ICameraNode)sourceNode).Ortho;
    }
    private double fieldOfView = .785D;
    private Vector3 position = new Vector3();
    private Vector3 target = new Vector3();
    private Vector3 up = new Vector3();
    private bool ortho;
    public CameraNode(ISceneNodeFactory creator): base(creator) {
      // By default the camera sits 6 units along y from the origin, looking at it, with +z up.
      this.position.SetValues(0, 6, 0);
      this.target.SetValues(0, 0, 0);
      this.up.SetValues(0, 0, 1);
    }
  }
}
