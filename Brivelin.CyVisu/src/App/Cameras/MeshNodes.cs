/*
 * Builds two parametric meshes as tessellated scene nodes: an ellipsoid that can be opened into a
 * wedge, and a torus. Each property setter stores its value and calls SetDirty(true).
 * UpdateGeometry calls the base version first, then emits vertices through AddVertex and closes
 * each polygon with AddFace. CopyFrom takes parameters only from a node of the same class. Each
 * factory returns a fixed Name and creates its node, passing itself as the creator.
 */
using System;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Geometry;

namespace App.Cameras
{
    class SphereNode : TessellatedNode
    {
        /// <summary>
        /// The half-extents map to axes in UpdateGeometry this way: Width scales x, Depth scales y
        /// and Height scales z.
        /// </summary>
        public double Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
                SetDirty(true);
            }
        }
        public double Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
                SetDirty(true);
            }
        }
        public double Depth
        {
            get
            {
                return _depth;
            }
            set
            {
                _depth = value;
                SetDirty(true);
            }
        }
        /// <summary>
        /// Angle in rad (0 .. 2Pi)
        /// </summary>
        public double ThetaMax
        {
            get
            {
                return _thetaMax;
            }
            // The loops wrap the angle into 0..2Pi, so -1 becomes about 5.283 and 7 becomes about
            // 0.717; exactly 2Pi is kept. UpdateGeometry also raises anything below 0.1 to 0.1
            // when it builds the mesh.
            set
            {
                _thetaMax = value;
                while(_thetaMax < 0.0)
                    _thetaMax += 2.0*Math.PI;
                while(_thetaMax > 2.0*Math.PI)
                    _thetaMax -= 2.0*Math.PI;
                SetDirty(true);
            }
        }
        /// <summary>
        /// resolution in one direction. the number of half slices is RotationSteps/2+1
        /// </summary>
        public int RotationSteps
        {
            get
            {
                return _rotationSteps;
            }
            // There is no validation here. In UpdateGeometry, any value below 2 gives zero
            // latitude bands, so no vertices or faces are built.
            set
            {
                _rotationSteps = value;
                SetDirty(true);
            }
        }

        private double _width = 1.0;
        private double _height = 1.0;
        private double _depth = 1.0;
        private double _thetaMax = 2.0*Math.PI;
        private int _rotationSteps = 32;

        /// <summary>
        /// The type check runs before base.CopyFrom, so a mismatched source changes nothing. Fields
        /// are written directly and the node is marked dirty once at the end, instead of once per
        /// setter. ThetaMax comes through its getter already wrapped.
        /// </summary>
        public override void CopyFrom(ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures)
        {
            if(!(sourceNode is SphereNode))
                throw new BaseInvalidOperationException("sourceNode");
            base.CopyFrom (sourceNode, cloneMaterials, cloneTextures);
            _width = ((SphereNode)sourceNode).Width;
            _height = ((SphereNode)sourceNode).Height;
            _depth = ((SphereNode)sourceNode).Depth;
            _thetaMax = ((SphereNode)sourceNode).ThetaMax;
            _rotationSteps = ((SphereNode)sourceNode).RotationSteps;
            SetDirty(true);
        }

        public SphereNode (ISceneNodeFactory creator) : base(creator)
        {
        }

        protected override void UpdateGeometry()
        {
            base.UpdateGeometry ();
            // nn latitude bands and _rotationSteps longitude slices; dus and dvs are the matching
            // texture steps. With 32 steps this gives nn=16, dus=1/32 and dvs=1/16.
            int nn = _rotationSteps / 2;
            double dus = 1.0 / _rotationSteps;
            double dvs = 1.0 / nn;
            double wx = _width / 2.0;
            double wy = _height / 2.0;
            double wz = _depth / 2.0;

            // The clamp is local, so the stored property keeps the value the caller set.
            double thetaMax = _thetaMax;
            if(thetaMax < 0.1) thetaMax = 0.1;
            if(thetaMax > 2.0*Math.PI) thetaMax = 2.0*Math.PI;

            Brivelin.CyMath.Vector3 vPos = new Brivelin.CyMath.Vector3();
            Brivelin.CyMath.Vector3 vNormal = new Brivelin.CyMath.Vector3();
            Vector2 vTex = new Vector2();
            
            // build vertices
            for(int i = 0; i < nn; i++)
            {
                // phi runs from -Pi/2 (one pole) upward in steps of Pi/nn, so nn bands
                // cover Pi. With 32 steps, band 0 spans -Pi/2 .. -Pi/2+Pi/16.
                double phi = i*Math.PI/nn-Math.PI/2.0;
                double phiCos = Math.Cos(phi);
                double phiSin = Math.Sin(phi);
                double phi2 = (i+1)*Math.PI/nn-Math.PI/2.0;
                double phi2Cos = Math.Cos(phi2);
                double phi2Sin = Math.Sin(phi2);

                for(int j = 0; j < _rotationSteps; j++)
                {
                    // theta covers 0..thetaMax in _rotationSteps equal slices. u always runs 0..1
                    // across the sweep, whatever the angle.
                    double theta = j*thetaMax/_rotationSteps;
                    double thetaCos = Math.Cos(theta);
                    double thetaSin = Math.Sin(theta);
                    double theta2 = (j+1)*thetaMax/_rotationSteps;
                    double theta2Cos = Math.Cos(theta2);
                    double theta2Sin = Math.Sin(theta2);
                    
                    // v22
                    if(i > 0)
                    {
                        vNormal.x = phiCos * theta2Cos;
                        vNormal.y = phiCos * theta2Sin;
                        vNormal.z = phiSin;

                        // Position is the unit direction scaled by the half-extents, and that same
                        // unit direction is stored as the normal.
                        vPos.x = vNormal.x * wx;
                        vPos.y = vNormal.y * wz;
                        vPos.z = vNormal.z * wy;

                        vTex.x = (j+1)*dus;
                        // v is flipped: the lower pole band (i=0) starts at v=1 and the top
                        // reaches v=0.
                        vTex.y = 1.0-i*dvs;

                        AddVertex(vPos, vNormal, vTex);
                    }
                    
                    // v21
                    if(i < nn - 1)
                    {
                        vNormal.x = phi2Cos * theta2Cos;
                        vNormal.y = phi2Cos * theta2Sin;
                        vNormal.z = phi2Sin;

                        vPos.x = vNormal.x * wx;
                        vPos.y = vNormal.y * wz;
                        vPos.z = vNormal.z * wy;

                        vTex.x = (j+1)*dus;
                        vTex.y = 1.0-(i+1)*dvs;

                        AddVertex(vPos, vNormal, vTex);
                    }

                    // v11
                    vNormal.x = phi2Cos * thetaCos;
                    vNormal.y = phi2Cos * thetaSin;
                    vNormal.z = phi2Sin;

                    vPos.x = vNormal.x * wx;
                    vPos.y = vNormal.y * wz;
                    vPos.z = vNormal.z * wy;

                    vTex.x = j*dus;
                    vTex.y = 1.0-(i+1)*dvs;
                    
                    AddVertex(vPos, vNormal, vTex);

                    // v12

                    vNormal.x = phiCos * thetaCos;
                    vNormal.y = phiCos * thetaSin;
                    vNormal.z = phiSin;

                    vPos.x = vNormal.x * wx;
                    vPos.y = vNormal.y * wz;
                    vPos.z = vNormal.z * wy;

                    vTex.x = j*dus;
                    vTex.y = 1.0-i*dvs;
                    
                    AddVertex(vPos, vNormal, vTex);

                    AddFace();
                }
                
                // build caps
                if(thetaMax < 2.0*Math.PI-1e-5)
                {
                    double thetaCos = Math.Cos(0.0);
                    double thetaSin = Math.Sin(0.0);
                    
                    // The cut at theta=0 lies in the plane y=0, so every cap vertex on this side
                    // shares the normal (0,-1,0).
                    vNormal.x = 0.0;
                    vNormal.y = -1.0;
                    vNormal.z = 0.0;
                    
                    // v11
                    vPos.x = 0.0;
                    vPos.y = 0.0;
                    vPos.z = 0.0;

                    vTex.x = 0.5;
                    vTex.y = 0.5;
                    
                    AddVertex(vPos, vNormal, vTex);

                    // v21
                    vPos.x = phiCos*wx;
                    vPos.y = 0.0;
                    vPos.z = phiSin*wy;

                    // The cap maps its cross-section onto a disc of radius 0.5 centred at
                    // (0.5,0.5) in texture space.
                    vTex.x = 0.5 + phiCos/2.0;
                    vTex.y = 1.0 - (0.5 + phiSin/2.0);

                    AddVertex(vPos, vNormal, vTex);

                    // v12
                    vPos.x = phi2Cos*wx;
                    vPos.y = 0.0;
                    vPos.z = phi2Sin*wy;

                    vTex.x = 0.5 + phi2Cos/2.0;
                    vTex.y = 1.0 - (0.5 + phi2Sin/2.0);

                    AddVertex(vPos, vNormal, vTex);

                    // build face
                    AddFace();
                    
                    // now for the other side
                    thetaCos = Math.Cos(thetaMax);
                    thetaSin = Math.Sin(thetaMax);

                    vNormal.x = -thetaSin;
                    vNormal.y = thetaCos;
                    vNormal.z = 0.0;
                    
                    // v11
                    vPos.x = 0.0;
                    vPos.y = 0.0;
                    vPos.z = 0.0;

                    vTex.x = 0.5;
                    vTex.y = 0.5;
                    
                    AddVertex(vPos, vNormal, vTex);

                    // v21
                    vPos.x = phi2Cos*thetaCos*wx;
                    vPos.y = phi2Cos*thetaSin*wz;
                    vPos.z = phi2Sin*wy;

                    vTex.x = 0.5 - phi2Cos/2.0;
                    vTex.y = 1.0 - (0.5 + phi2Sin/2.0);

                    AddVertex(vPos, vNormal, vTex);

                    // v12
                    vPos.x = phiCos*thetaCos*wx;
                    vPos.y = phiCos*thetaSin*wz;
                    vPos.z = phiSin*wy;

                    vTex.x = 0.5 - phiCos/2.0;
                    vTex.y = 1.0 - (0.5 + phiSin/2.0);

                    AddVertex(vPos, vNormal, vTex);
                    
                    // build face
                    AddFace();
                }
            }
        }
    }

    class SphereNodeFactory : SceneNodeFactory
    {
        public override string Name
        {
            get
            {
                return "SphereNode";
            }
        }

        public override ISceneNode CreateNode()
        {
            return new SphereNode(this);
        }
    }
    class TorusNode : TessellatedNode
    {
        public double RingRadius
        {
            get
            {
                return _ringRadius;
            }
            set
            {
                _ringRadius = value;
                SetDirty(true);
            }
        }
        public double OuterRadius
        {
            get
            {
                return _outerRadius;
            }
            set
            {
                _outerRadius = value;
                SetDirty(true);
            }
        }
        public int Sides
        {
            get
            {
                return _sides;
            }
            set
            {
                _sides = value;
                SetDirty(true);
            }
        }
        public int Rings
        {
            get
            {
                return _rings;
            }
            set
            {
                _rings = value;
                SetDirty(true);
            }
        }

        private double _ringRadius = 0.175;
        private double _outerRadius = 0.5;
        private int _sides = 16;
        private int _rings = 32;
        
        /// <summary>
        /// Same pattern as SphereNode.CopyFrom: check the type first, then the base copy, then the
        /// fields, then one SetDirty.
        /// </summary>
        public override void CopyFrom(ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures)
        {
            if(!(sourceNode is TorusNode))
                throw new BaseInvalidOperationException("sourceNode");
            base.CopyFrom (sourceNode, cloneMaterials, cloneTextures);
            _ringRadius = ((TorusNode)sourceNode).RingRadius;
            _outerRadius = ((TorusNode)sourceNode).OuterRadius;
            _sides = ((TorusNode)sourceNode).Sides;
            _rings = ((TorusNode)sourceNode).Rings;
            SetDirty(true);
        }

        public TorusNode (ISceneNodeFactory creator) : base(creator)
        {
        }

        protected override void UpdateGeometry()
        {
            base.UpdateGeometry ();
            // phi goes around the main axis in _rings steps, and theta goes around the tube in
            // _sides steps. A zero count makes the step infinite without throwing, and its loop
            // then never runs.
            double sideStep = 2.0*Math.PI/_sides;
            double ringStep = 2.0*Math.PI/_rings;
            double du = 1.0/_rings;
            double dv = 1.0/_sides;
            // phi starts at 0 with its cosine and sine preset, so the first ring needs no trig
            // call for its leading edge.
            double phi = 0.0;
            double cosPhi = 1.0;
            double sinPhi = 0.0;
            double u0 = 0.0;
            for(int i = 0; i < _rings; i++)
            {
                double phi1 = phi + ringStep;
                double cosPhi1 = Math.Cos(phi1);
                double sinPhi1 = Math.Sin(phi1);
                double u1 = u0 + du;
                double theta = 0.0;
                double cosTheta = Math.Cos(theta);
                double sinTheta = Math.Sin(theta);
                // dist is the distance from the axis to the tube surface. With the defaults,
                // theta=0 gives 0.5+0.175=0.675 on the outer equator, and theta=Pi gives 0.325 on
                // the inner one.
                double dist = _outerRadius + _ringRadius * cosTheta;
                double v0 = 0.0;
                for(int j = 0; j < _sides; j++)
                {
                    double theta1 = theta + sideStep;
                    double cosTheta1 = Math.Cos(theta1);
                    double sinTheta1 = Math.Sin(theta1);
                    double dist1 = _outerRadius + _ringRadius * cosTheta1;
                    double v1 = v0 + dv;
                    // Each quad emits (phi1,theta), (phi,theta), (phi,theta1), (phi1,theta1). The
                    // y coordinate uses -sin(phi), and the normal (cosPhi·cosTheta,
                    // -sinPhi·cosTheta, sinTheta) has unit length.
                    AddVertex(cosPhi1 * dist, -sinPhi1 * dist, _ringRadius * sinTheta, cosPhi1 * cosTheta, -sinPhi1 * cosTheta, sinTheta,
                        u1, v0);
                    AddVertex(cosPhi * dist, -sinPhi * dist, _ringRadius * sinTheta, cosPhi * cosTheta, -sinPhi * cosTheta, sinTheta,
                        u0, v0);
                    AddVertex(cosPhi * dist1, -sinPhi * dist1, _ringRadius * sinTheta1, cosPhi * cosTheta1, -sinPhi * cosTheta1, sinTheta1,
                        u0, v1);
                    AddVertex(cosPhi1 * dist1, -sinPhi1 * dist1, _ringRadius * sinTheta1, cosPhi1 * cosTheta1, -sinPhi1 * cosTheta1, sinTheta1,
                        u1, v1);
                    AddFace();
                    // Values at the end of one step become the start of the next, so each angle's
                    // cosine and sine are computed once. theta and v restart at 0 for every ring.
                    theta = theta1; cosTheta = cosTheta1; sinTheta = sinTheta1; dist = dist1; v0 = v1;
                }
                // u0 grows by adding du each ring, so the final u reaches 1 only up to rounding.
                phi = phi1;
                cosPhi = cosPhi1; sinPhi = sinPhi1; u0 = u1;
            }
        }
    }

    /// <summary>
    /// Returns "TorusNode" as its Name and builds TorusNode instances that record this factory as
    /// their creator.
    /// </summary>
    class TorusNodeFactory : SceneNodeFactory
    {
        public override string Name
        {
            get
            {
                return "TorusNode";
            }
        }

        public override ISceneNode CreateNode()
        {
            return new TorusNode(this);
        }
    }
}
