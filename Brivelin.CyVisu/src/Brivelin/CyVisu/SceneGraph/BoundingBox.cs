/*
 * Keeps an axis-aligned 3D box as a pair of corner vectors, minimum and maximum, and answers
 * growth, containment, overlap and ray queries on it. A box is empty when its minimum exceeds its
 * maximum on any axis, and Reset produces that state with extreme double values so that the first
 * added point sets both corners. AddPoint, AddBox, AddSphere and AddBounds all widen the box
 * through AddPoint, which handles each axis on its own. Queries that take IBounds check for null,
 * self and emptiness, then pass the other box's corners to the overloads that take coordinates.
 * The transform methods rebuild the box from the eight transformed corners of a snapshot copy.
 */
using System;
using System.Runtime.InteropServices;


using Brivelin.CyVisu.Public;
using Brivelin.CyMath;
using Brivelin.PrilaZo;


namespace Brivelin.CyVisu.SceneGraph
{
    /// <summary>
    /// With ClassInterfaceType.None no COM class interface is generated, so COM clients reach this
    /// type only through the interfaces it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class BoundingBox : IBounds, ICloneable
    {
        // INTERNAL Fields


        private readonly Vector3 boxMin = new Vector3();
        private readonly Vector3 boxMax = new Vector3();


		public BoundingBox() 
		{
            // Starts in the empty state, so the first AddPoint call defines the box.
            Reset();
        }
		
        public BoundingBox(BoundingBox other)
        {
          // A null source gives an empty box instead of an exception.
          if (other!=null)
          {
            boxMin.CopyValuesFrom(other.boxMin);
            boxMax.CopyValuesFrom(other.boxMax);
          }
          else
            Reset();
        }

        public BoundingBox(Vector3 vmin, Vector3 vmax)
        {
          // The corners are not checked for order; if vmin is above vmax on any axis, the new box
          // is Empty.
          boxMin.CopyValuesFrom(vmin);
		  boxMax.CopyValuesFrom(vmax);
        }
  		  
        public BoundingBox(Vector3 p) 
        {
          // Gives a box of zero size at p, which is not Empty: min equals max, and Empty needs min
          // greater than max.
          boxMin.CopyValuesFrom(p);
          boxMax.CopyValuesFrom(p);
        }


        /// <summary>
        /// Is the BoundingBox empty?
        /// </summary>
        public bool Empty
        {
			get{
                // After Reset every axis has MaxValue above MinValue, so this returns true; after
                // AddPoint(1,2,3) both corners are (1,2,3), so it returns false.
                return (boxMin.x>boxMax.x || boxMin.y>boxMax.y || boxMin.z>boxMax.z);
            }
        }

		#region IBounds Members

		public Vector3 BoxMin{
            get{
               // Returns a new Vector3 instance rather than the field, so callers can't change
               // this box through the result.
               return new Vector3(boxMin);
            }
        }

        public Vector3 BoxMax{
            get{
                return new Vector3(boxMax);
            }
        }

        public double BoxWidth{
            get{
                return boxMax.x - boxMin.x;
            }
        }

        public double BoxDepth{
            get{
                return boxMax.y - boxMin.y;
            }
        }
 
        public double BoxHeight{
            get{
                return boxMax.z - boxMin.z;
            }
        }   
       
        public Vector3 SphereCenter{
            get{
                // Empty boxes report the origin as their center, which carries no meaning.
                if (Empty) return new Vector3(0.0,0.0,0.0);
                Vector3 sc = new Vector3();
                
                // Midpoint on each axis; min (0,0,0) and max (2,4,4) give the center (1,2,2).
                sc.x = (boxMin.x + boxMax.x)/2.0;
                sc.y = (boxMin.y + boxMax.y)/2.0;
                sc.z = (boxMin.z + boxMax.z)/2.0;
                return sc;
            }
        }

        public double SphereRadius {
            get{
                // -1 marks an empty box, because no real radius is negative.
                if (Empty) return -1.0;
                Vector3 sc = this.SphereCenter;
                // The distance from the center to a corner is half the diagonal, giving a sphere
                // through all eight corners: for the box above, sqrt(1+4+4) = 3.
                return sc.GetDistanceTo(boxMin);
            }
        }

        #endregion

  
        /// <summary>
        /// Copies the values from another BoundingBox
        /// </summary>
        /// <param name="bounds">Another BoundingBox</param>
        public void CopyValuesFrom(IBounds bounds)
        {
            if(bounds==null) throw new BaseArgumentNullException("bounds");
            // An empty source is turned into this box's own Reset values instead of copying
            // whatever inverted corners it holds.
            if (bounds.Empty) 
            {
                this.Reset();
                return;
            }
            
            boxMin.CopyValuesFrom(bounds.BoxMin);
            boxMax.CopyValuesFrom(bounds.BoxMax);
        }

        /// <summary>
        /// Copies its values into another BoundingBox
        /// </summary>
        /// <param name="bounds">Another BoundingBox</param>
        public void CopyValuesTo(IBounds bounds)
        {
            if(bounds==null) throw new BaseArgumentNullException("bounds");
            // Delegates to the target, so the target's own null and emptiness rules apply.
            bounds.CopyValuesFrom(this);
        }

        /// <summary>
        /// Resets BoundingBox into empty state
        /// </summary>
        /// <remarks>
        /// The new values are max for the boxMin and min for the boxMax.
        /// This makes the BoundingBox empty.
        /// </remarks>
        public void Reset ()
        {
          // With min at MaxValue and max at MinValue, any finite coordinate given to AddPoint
          // lowers the min and raises the max, so one point sets both corners.
          boxMin.SetValues(Double.MaxValue,Double.MaxValue,Double.MaxValue);
          boxMax.SetValues(Double.MinValue,Double.MinValue,Double.MinValue);
        }

        /// <summary>
        /// Implements the ICloneable interface
        /// </summary>
        public object Clone() 
		{
		  // Relies on the copy constructor, so the clone's corners are separate Vector3 objects.
		  return new BoundingBox(this);
		}	
        		
        public void AddPoint(double x, double y, double z)
        {
          // Each axis is widened on its own, and a coordinate that is already inside changes
          // nothing.
          if ( x<this.boxMin.x ) this.boxMin.x = x;
          if ( x>this.boxMax.x ) this.boxMax.x = x;
          
          if ( y<this.boxMin.y ) this.boxMin.y = y;
          if ( y>this.boxMax.y ) this.boxMax.y = y;
          
          if ( z<this.boxMin.z ) this.boxMin.z = z;
          if ( z>this.boxMax.z ) this.boxMax.z = z;
        }

        public void AddBox(double minX, double minY, double minZ, 
                           double maxX, double maxY, double maxZ)
        {
            // Adding two opposite corners covers the whole box, since every other point lies
            // between them on each axis.
            AddPoint(minX,minY,minZ);
            AddPoint(maxX,maxY,maxZ);
        }

        public void AddSphere(double centerX, double centerY, double centerZ, 
                              double radius)
        {
            // A negative radius is ignored and leaves the box unchanged.
            if(radius<0.0) return;
            // Adds the cube that encloses the sphere; center (0,0,0) with radius 2 adds (-2,-2,-2)
            // to (2,2,2).
            double minX = centerX - radius;
            double minY = centerY - radius;
            double minZ = centerZ - radius;
            double maxX = centerX + radius;
            double maxY = centerY + radius;
            double maxZ = centerZ + radius;
            
            AddPoint(minX,minY,minZ);
            AddPoint(maxX,maxY,maxZ);

        }

        public void AddBounds(IBounds bounds)
        {
            if(bounds==null) throw new BaseArgumentNullException("bounds");
            // This skip matters: the sentinel corners of an empty box would push this box's max to
            // MaxValue and its min to MinValue.
            if(bounds.Empty)
                return;

            // The exact type must match, so subclasses take the IBounds path; the exact match
            // reads the private fields directly instead of through the copying properties.
            if(bounds.GetType()==this.GetType())
            {
                BoundingBox argBounds = (BoundingBox) bounds;
                AddPoint(argBounds.boxMin.x,argBounds.boxMin.y,argBounds.boxMin.z);
                AddPoint(argBounds.boxMax.x,argBounds.boxMax.y,argBounds.boxMax.z);
            }
            else
            {
                Vector3 vMin = bounds.BoxMin;
                Vector3 vMax = bounds.BoxMax;
                AddPoint(vMin.x,vMin.y,vMin.z);
                AddPoint(vMax.x,vMax.y,vMax.z);                  
            }
        }

        public bool EnclosesBox (double minX, double minY, double minZ, 
                                 double maxX, double maxY, double maxZ)
        {
          
            // The comparisons are strict, so a box sharing a face, or equal to this one, is not
            // enclosed: this x 0..10 against 0..5 fails on 0 < 0.
            if( (boxMin.x < minX) && (boxMax.x > maxX) && 
                (boxMin.y < minY) && (boxMax.y > maxY) &&
                (boxMin.z < minZ) && (boxMax.z > maxZ))
                return true;
            else
                return false;
        }

        public bool EnclosesBounds (IBounds bounds)
        {
          if(object.ReferenceEquals(bounds,null))
             throw new BaseArgumentNullException("bounds");
          // A box never encloses itself, in line with the strict test in EnclosesBox.
          if(object.ReferenceEquals(bounds,this))
             return false;
          // An empty box is reported as not enclosed, even though it holds no points.
          if(bounds.Empty)
             return false;

          if(bounds.GetType()==this.GetType())
          {
              BoundingBox argBounds = (BoundingBox) bounds;
              return EnclosesBox(argBounds.BoxMin.x,argBounds.BoxMin.y,argBounds.BoxMin.z,
                                 argBounds.BoxMax.x,argBounds.BoxMax.y,argBounds.BoxMax.z);
          }
          else
          {
              Vector3 vMin = bounds.BoxMin;
              Vector3 vMax = bounds.BoxMax;
              return EnclosesBox(vMin.x,vMin.y,vMin.z,
                                 vMax.x,vMax.y,vMax.z);
          }
        }

        public bool IntersectsPoint (double x, double y, double z)
        {
          // The bounds are inclusive, so points on a face count. An empty box fails every point,
          // because an inverted interval such as min 5, max 3 puts any value below the min or
          // above the max.
          if(x < boxMin.x || x > boxMax.x) return false;
          if(y < boxMin.y || y > boxMax.y) return false;
          if(z < boxMin.z || z > boxMax.z) return false;
          
          return true;
        }

        public bool IntersectsBox (double minX, double minY, double minZ, 
                                   double maxX, double maxY, double maxZ)
        {
          // Boxes miss only if some axis separates them; touching counts, since x 0..10 against
          // 10..20 fails neither test.
          if(this.boxMin.x > maxX || this.boxMax.x < minX) return false;
          if(this.boxMin.y > maxY || this.boxMax.y < minY) return false;
          if(this.boxMin.z > maxZ || this.boxMax.z < minZ) return false;
  
          return true;
        }

        public bool IntersectsSphere (double centerX, double centerY, 
                                      double centerZ, double radius) 
        {
            Vector3 sphereCenter = new Vector3(centerX,centerY,centerZ);

            // Find the point of the box closest to the sphere's center
            Vector3 closestBoxPoint = new Vector3();
            // Clamping the center into the box on each axis gives the box point nearest the
            // center; a center inside the box gives distance 0.
            if (sphereCenter.x < boxMin.x)
                closestBoxPoint.x = boxMin.x;
            else if (sphereCenter.x > boxMax.x)
                closestBoxPoint.x = boxMax.x;
            else
                closestBoxPoint.x = sphereCenter.x;

            if (sphereCenter.y < boxMin.y)
                closestBoxPoint.y = boxMin.y;
            else if (sphereCenter.y > boxMax.y)
                closestBoxPoint.y = boxMax.y;
            else
                closestBoxPoint.y = sphereCenter.y;

            if (sphereCenter.z < boxMin.z)
                closestBoxPoint.z = boxMin.z;
            else if (sphereCenter.z > boxMax.z)
                closestBoxPoint.z = boxMax.z;
            else
                closestBoxPoint.z = sphereCenter.z;

            // Check if the distance between the sphere's center and the closest point is gretter than the radius
            return closestBoxPoint.GetDistanceTo(new Vector3(centerX,centerY,centerZ)) <= radius;
        }


        public bool IntersectsBounds (IBounds bounds)
        {
          if(bounds==null)
             throw new BaseArgumentNullException("bounds");
          // Comparing a box with itself returns false rather than true.
          if(object.ReferenceEquals(bounds, this))
             return false;
          if(bounds.Empty)
             return false;

          if(bounds.GetType()==this.GetType())
          {
              BoundingBox argBounds = (BoundingBox) bounds;
              return IntersectsBox(argBounds.BoxMin.x,argBounds.BoxMin.y,argBounds.BoxMin.z,
                                   argBounds.BoxMax.x,argBounds.BoxMax.y,argBounds.BoxMax.z);
          }
          else
          {
              Vector3 vMin = bounds.BoxMin;
              Vector3 vMax = bounds.BoxMax;
              return IntersectsBox(vMin.x,vMin.y,vMin.z,
                                   vMax.x,vMax.y,vMax.z);
          }
        }

        
        public bool IntersectsRay(Ray r)
        {            
            if (this.Empty)  
                return false;
      
            double tnear, tfar;
            // The hit interval in ray parameters starts unbounded, and each axis slab narrows it.
            double t_near = System.Double.MinValue;
            double t_far = System.Double.MaxValue;

            
            // Parallel x-axis
            if (Math.Abs(r.direction.x) < 0.00001)
                if ((r.origin.x < this.boxMin.x) || (r.origin.x > this.boxMax.x))                    
                  return false;
            // Intersection Points
            tnear = (this.boxMin.x - r.origin.x) / r.direction.x;
            // Entry and exit parameters for the x slab: box 0..10, origin x -5 and direction x 1
            // give 5 and 15.
            tfar = (this.boxMax.x - r.origin.x) / r.direction.x;            
            // A negative direction reverses entry and exit, so the swap keeps tnear at or below
            // tfar.
            if (tnear > tfar) 
            {   double temp = tnear; tnear = tfar; tfar = temp; }            
            // intersection
            t_near = tnear; t_far = tfar;
            // An exit parameter below zero means the whole slab lies behind the origin.
            if (t_far < 0) 
                return false; // box is on the left


            // y-intervalls
            if (Math.Abs(r.direction.y) < 0.00001)
                if ((r.origin.y < this.boxMin.y) || (r.origin.y > this.boxMax.y))                    
                  return false;
            // intersection points
            tnear = (this.boxMin.y - r.origin.y) / r.direction.y;
            tfar = (this.boxMax.y - r.origin.y) / r.direction.y;            
            if (tnear > tfar) 
            {   double temp = tnear; tnear = tfar; tfar = temp; }            
            // intersection
            t_near = Math.Max(tnear, t_near);
            t_far = Math.Min(tfar, t_far);
            // An empty interval means the slabs are crossed at different times, so the ray misses.
            if (t_near > t_far || t_far < 0) 
                return false; // box is on the left


            // z-intervalls            
            if (Math.Abs(r.direction.z) < 0.00001)
                if ((r.origin.z < this.boxMin.z) || (r.origin.z > this.boxMax.z))                    
                   return false;
            // intersection points
            tnear = (this.boxMin.z - r.origin.z) / r.direction.z;
            tfar = (this.boxMax.z - r.origin.z) / r.direction.z;            
            if (tnear > tfar) 
            { double temp = tnear; tnear = tfar; tfar = temp; }            
            // intersection
            t_near = Math.Max(tnear, t_near);
            t_far = Math.Min(tfar, t_far);
            if (t_near > t_far || t_far < 0) 
                return false; // box is on the left

            // A ray starting inside the box passes, because t_near may be negative while t_far is
            // not.
            return true;
        }
        
        public void Transform(Transform3D trans)
        {
            if(trans==null) throw new BaseArgumentNullException("trans");
            if (Empty) 
                return;

            // The snapshot is needed because Reset clears the corners before the eight corners are
            // read.
            BoundingBox box = new BoundingBox(this);
            Reset();
            Vector3 tmp = new Vector3();
            Matrix4 trans4 = trans.Matrix;
            // Bits 0, 1 and 2 of i choose min or max for x, y and z: i=0 gives (max,max,max) and
            // i=7 gives (min,min,min). Under rotation the result is the enclosing axis-aligned
            // box, which may be larger than the rotated one.
            for (int i=0; i < 8; i++) 
            {
                tmp.x = ((i&1)!=0) ? box.boxMin.x : box.boxMax.x;
                tmp.y = ((i&2)!=0) ? box.boxMin.y : box.boxMax.y;
                tmp.z = ((i&4)!=0) ? box.boxMin.z : box.boxMax.z;
                tmp.Transform(trans4);
                AddPoint (tmp.x,tmp.y,tmp.z);
            }       
        }

        public void Transform(Matrix4 trans)
        {
            if(trans==null) throw new BaseArgumentNullException("trans");
            if (Empty) 
                return;

            BoundingBox box = new BoundingBox(this);
            Reset();
            Vector3 tmp = new Vector3();
            for (int i=0; i < 8; i++) 
            {
                tmp.x = ((i&1)!=0) ? box.boxMin.x : box.boxMax.x;
                tmp.y = ((i&2)!=0) ? box.boxMin.y : box.boxMax.y;
                tmp.z = ((i&4)!=0) ? box.boxMin.z : box.boxMax.z;
                tmp.Transform(trans);
                AddPoint (tmp.x,tmp.y,tmp.z);
            }       
        }

        public void InverseTransform(Transform3D trans)
        {
            if(trans==null) throw new BaseArgumentNullException("trans");
            if (Empty) 
                return;
            
            BoundingBox box = new BoundingBox(this);
            Reset();
            Vector3 tmp = new Vector3();
            // Same corner rebuild as Transform, but with the inverse matrix taken from the
            // Transform3D.
            Matrix4 trans4 = trans.InverseMatrix;
            for (int i=0; i < 8; i++) 
            {
                tmp.x = ((i&1)!=0) ? box.boxMin.x : box.boxMax.x;
                tmp.y = ((i&2)!=0) ? box.boxMin.y : box.boxMax.y;
                tmp.z = ((i&4)!=0) ? box.boxMin.z : box.boxMax.z;
                tmp.Transform(trans4);
                AddPoint (tmp.x,tmp.y,tmp.z);
            }       
        }

		public void InverseTransform(Matrix4 trans)
		{
			if(trans==null) throw new BaseArgumentNullException("trans");
			if (Empty) 
				return;

			BoundingBox box = new BoundingBox(this);
			Reset();
			Vector3 tmp = new Vector3();
			// The inverse is computed from the matrix on each call, then used as in the other
			// overloads.
			Matrix4 trans4 = trans.Inverse();
			for (int i=0; i < 8; i++) 
			{
				tmp.x = ((i&1)!=0) ? box.boxMin.x : box.boxMax.x;
				tmp.y = ((i&2)!=0) ? box.boxMin.y : box.boxMax.y;
				tmp.z = ((i&4)!=0) ? box.boxMin.z : box.boxMax.z;
				tmp.Transform(trans4);
				AddPoint (tmp.x,tmp.y,tmp.z);
			}       
		}

		// grows box by Amount in all directions
		public void Grow(double Amount) 
		{
			// A negative Amount shrinks the box and can leave it Empty: 0..1 with Grow(-0.6) gives
			// min 0.6 and max 0.4.
			boxMin.x -= Amount;
			boxMin.y -= Amount;
			boxMin.z -= Amount;

			boxMax.x += Amount;
			boxMax.y += Amount;
			boxMax.z += Amount;
		}


        
     }//class
}
