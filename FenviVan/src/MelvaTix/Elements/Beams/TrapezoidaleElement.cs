/*
 * Models a sheet element whose solid geometry, 2D and 3D representations and serialization are all
 * passed through to the sheet base class. It adds cloning, localized type names, lookup of its
 * trapezoid properties and hidden-line generation. For the hidden lines, DimClippingPolys takes
 * the first solid in the properties' Bough and scans its cross-section for edges lying at half the
 * section height. It then stretches each such edge's midpoint along the box x-dimension into a
 * line.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

namespace FenviVan.MelvaTix.Elements.Beams
{
    [Serializable]
    public class TrapezoidaleElement : Roof.Cladding.SheetBaseElement, ICloneable
    {
        /// <summary>
        /// Only this constructor calls ConstructSolidGeometry here; the matrix-based, copy and
        /// deserialization constructors do not.
        /// </summary>
        public TrapezoidaleElement(Document doc, BaseNcBeamProperties properties)
            : base(doc, properties)
        {
            ConstructSolidGeometry();
        }

        public TrapezoidaleElement(Document doc, Matrix34 globalMatrix, double axisLen, TrapezoidaleProperties properties,
            Brivelin.CyMath.Geo2D.Poly2 polyCrossSection)
            : base(doc, globalMatrix, axisLen, properties, polyCrossSection)
        {
        }

        public TrapezoidaleElement(TrapezoidaleElement src)
            : base(src)
        {
        }

        #region IMaterialElement

        public override void ConstructSolidGeometry()
        {
            base.ConstructSolidGeometry();
        }

        #endregion IMaterialElement

        #region IDrawableElement

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            base.Insert2DRep(viewMan);
        }

        public override void Insert3DRep(ViewMan3D viewMan)
        {
            base.Insert3DRep(viewMan);
        }

        #endregion IDrawableElement

        #region ISerializable

        public TrapezoidaleElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion ISerializable

        #region ICloneable

        /// <summary>
        /// Gives the copy a new object guid so its identity differs from the source, while
        /// CloneUndo does not reassign the guid after copying.
        /// </summary>
        public override object Clone()
        {
            TrapezoidaleElement trapezoidaleElement = new TrapezoidaleElement(this);
            trapezoidaleElement.objectGuid = System.Guid.NewGuid();
            return trapezoidaleElement;
        }

        public override object CloneUndo()
        {
            return new TrapezoidaleElement(this);
        }

        #endregion ICloneable

        #region IDBElement

        /// <summary>
        /// Both singular cases read the same resource key, and any unlisted case falls through to
        /// the singular capitalized name.
        /// </summary>
        public override string GetTypeName(TypeNameCase nameCase)
        {
            switch (nameCase)
            {
                case TypeNameCase.SingularNotCaptialized:
                    return ResourceHelper.GetString("strTrapezoidaleElement");

                case TypeNameCase.PluralIntiallyCapitalized:
                    return ResourceHelper.GetString("strTrapezoidaleElements");

                default:
                case TypeNameCase.SingularIntiallyCapitalized:
                    return ResourceHelper.GetString("strTrapezoidaleElement");
            }
        }

        #endregion IDBElement

        #region Abstract

        /// <summary>
        /// Searches the base property list on every access and returns the first
        /// TrapezoidaleProperties found, or null if there is none.
        /// </summary>
        public TrapezoidaleProperties TrapezProps
        {
            get
            {
                foreach(var p in base.Properties)
                    if (p is TrapezoidaleProperties)
                        return p as TrapezoidaleProperties;
                return null;
            }
        }

        #endregion Abstract

        /// <summary>
        /// Adds one hidden line per cross-section edge lying flat at half the section height,
        /// running through that edge's midpoint for the box length.
        /// </summary>
        internal override void DimClippingPolys(Line3List hiddenLineList)
        {
            #region TrapezoidaleProperties

            TrapezoidaleProperties prop = this.TrapezProps;

            // Get PolyCrossSection
            SolidPolyAlongSpline spc = prop.Bough.Solids[0] as SolidPolyAlongSpline;
            if (null == spc)
                return;

            // Half the height is the z level an edge must sit at; with a height of 40, only edges
            // with both ends at z = 20 qualify.
            double dDepth = this.CrossSectionHeight / 2;

            Vector3List vertexList = new Vector3List();

            Poly3 crossSection = (spc).CreatePolyYZ(0);
            for (int i = 0; i < crossSection.Points.Count; i++)
            {
                // Wrapping to index 0 pairs the last point with the first, so the closing edge of
                // the polygon is tested too.
                int j = (i + 1) % crossSection.Points.Count; // >NextIndex

                // The tolerance 10e-6 equals 1e-5; with dDepth 20, an edge from (y 0, z 20) to (y
                // 30, z 20) passes and adds midpoint (y 15, z 20).
                if (Math.Abs(crossSection.Points[i].z - dDepth) < 10e-6 &&
                    Math.Abs(crossSection.Points[j].z - dDepth) < 10e-6)
                {
                    // Yes, both points have a z-coordinate = halfestHeigth
                    Vector3 midPoint = (crossSection.Points[i] + crossSection.Points[j]) * 0.5;
                    vertexList.Add(midPoint);
                }
            }

            Matrix34 localMatrix = null;
            Vector3 boxDimension = null;
            // If the box parameters cannot be obtained, no lines are added, even though midpoints
            // were already collected.
            if (this.GetBoxParameter(out localMatrix, out boxDimension))
            {
                // Each midpoint offset by the box x-dimension gives the far end in local
                // coordinates; both ends are then mapped by the local matrix before forming the
                // line.
                Vector3 o = new Vector3(boxDimension.x, 0, 0);
                foreach (Vector3 p in vertexList)
                {
                    Vector3 v1 = localMatrix.MultPoint(p);
                    Vector3 v2 = localMatrix.MultPoint(p + o);

                    Line3 l3 = new Line3(v1, v2);
                    hiddenLineList.Add(l3);
                }
            }

            #endregion TrapezoidaleProperties
        }
    }
}
