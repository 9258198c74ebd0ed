/*
 * Builds a swept solid for a shoulder-shaped cut from seven parameters. CreateSolid reads them by
 * index, rejects degenerate input, builds a closed profile in the plane x = -lenX and, for a
 * seven-point profile, adjusts two of its corners. It then sweeps the profile along x and places
 * it with the global matrix. mSolid is set only when every step succeeds, and any exception yields
 * false.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;

using FenviVan.MiviLio;
using FenviVan.MiviLio.NcStruct;

namespace FenviVan.MiviLio.NcStruct.Solids
{
    [Serializable]
    public class SolidShoulder : NcBaseSolid
    {
        public SolidShoulder(NcBaseNode parent)
            : base(parent)
        {
        }
        public SolidShoulder(NcBaseNode parent,
                             string name,
                             string lenX,
                             string widthY,
                             string heightZ,
                             string angle,
                             string depth1,
                             string depth2,
                             string joint)
                : base(parent)
        {
            Name = name;
            Parameter.SetCapacity(7);
            Parameter.Add(new NcPara("LX", 0, lenX));
            Parameter.Add(new NcPara("WY", 0, widthY));
            Parameter.Add(new NcPara("HZ", 0, heightZ));
            Parameter.Add(new NcPara("WI", 0, angle));
            Parameter.Add(new NcPara("T1", 0, depth1));
            Parameter.Add(new NcPara("T2", 0, depth2));
            Parameter.Add(new NcPara("FU", 0, joint));
        }
        protected SolidShoulder(SerializationInfo info,
                                StreamingContext context)
                : base(info, context)
        {
        }

        public override NcBaseObj Clone(object parentObj)
        {
            SolidShoulder instance = new SolidShoulder(parentObj as NcBaseNode);
            instance.Copy(this);
            return  instance;
        }
        public override bool CreateSolid(Matrix34 globMatrix)
        {
            try
            {
                // The local names do not follow the parameter names: index 3 (WI) drives
                // angleVert, index 4 (T1) angleHori, index 5 (T2) angle and index 6 (FU)
                // jointWidth. All angles are in degrees.
                double		lenX = Parameter[0].mVal.dVal;
				double		widthY = Parameter[1].mVal.dVal;
				double		heightZ = Parameter[2].mVal.dVal;
				double		angleVert = Parameter[3].mVal.dVal;
				double		angleHori = Parameter[4].mVal.dVal;
				double		angle = Parameter[5].mVal.dVal;
				double		jointWidth = Parameter[6].mVal.dVal;
				if (Util.Abs(lenX) < 1e-08)
				{
					return false;
				}
				if (Util.Abs(widthY) < 1e-08)
				{
					return false;
				}
				if (Util.Abs(heightZ) < 1e-08)
				{
					return false;
				}
				// A joint width and a nonzero index-4 value exclude each other, so the input is
				// rejected when both are above 1e-05.
				if (jointWidth > 1e-05 && angleHori > 1e-05)
				{
					return false;
				}

				double		x0, z0, lenX1, lenX2, lenZ, sa, x2, z2;

				x0 = jointWidth / Math.Cos(angleVert / 180.0 * Math.PI);
				z0 = jointWidth * Math.Sin(angleVert / 180.0 * Math.PI);

				// Example: with angleVert 45, heightZ 10 and the other values 0, x0 = z0 = 0, lenZ
				// = 0, lenX1 = 0 and lenX2 = 10 / tan 45° = 10.
				lenZ = angle / Math.Sin(angleVert / 180.0 * Math.PI);
				lenX1 = angle / Math.Sin((90 - angleVert) / 180.0 * Math.PI) + x0;
				lenX2 = heightZ / Math.Tan(angleVert / 180.0 * Math.PI) - z0;

				// 180 - angleVert - sa equals sa, so (x2, z2) is (lenX2, heightZ) offset along
				// angle sa by angleHori / sin sa. With angleHori 0 the two points coincide, giving
				// x2 = 10 and z2 = 10 in the example.
				sa = (180 - angleVert) / 2;
				angleHori = angleHori / Math.Sin(sa / 180.0 * Math.PI);
                x2 = lenX2 + angleHori * Math.Cos((180 - angleVert - sa) / 180.0 * Math.PI);
				z2 = heightZ - angleHori * Math.Sin((180 - angleVert - sa) / 180.0 * Math.PI);

				double		d = lenX;

				// d keeps the outer frame at least 0.05 past x2; in the example with lenX 5, d =
				// 10.05.
				d = Math.Max(x2+0.05, d);

				Poly3		poly3 = new Poly3();
				poly3.Points.Add(new Vector3(-lenX, 0,             0));
				poly3.Points.Add(new Vector3(-lenX, 0,             -d));
				poly3.Points.Add(new Vector3(-lenX, d,			  -d));
				poly3.Points.Add(new Vector3(-lenX, d,			  d*2));
				poly3.Points.Add(new Vector3(-lenX, lenX2,			   d*2));
				poly3.Points.Add(new Vector3(-lenX, lenX2,			   heightZ));
				if (Math.Abs(lenX2-x2) > 1e-05 || Math.Abs(heightZ-z2) > 1e-05)
				{
					poly3.Points.Add(new Vector3(-lenX, x2,		z2));
				}
				if (lenZ > 1e-05 || lenX1 > 1e-05)
				{
					poly3.Points.Add(new Vector3(-lenX, lenZ,	lenX1));
				}
				if (lenZ > 1e-05)
				{
					poly3.Points.Add(new Vector3(-lenX, lenZ,	0));
				}

				// Seven points means exactly one optional point was added, so index 6 is either
				// (x2, z2) or (lenZ, lenX1).
				if (poly3.Points.Count == 7)
				{
					RayXYZ		R1 = new RayXYZ(true,
												 poly3.Points[4],
												 poly3.Points[5]);
					RayXYZ		R2 = new RayXYZ(true,
												poly3.Points[6],
												 poly3.Points[5]);
					RayXYZ		R3 = new RayXYZ(true,
												 poly3.Points[6],
												 poly3.Points[0]);
					RayXYZ		R4 = new RayXYZ(true,
												 poly3.Points[1],
												 poly3.Points[0]);

					double		zz = 0.02;
					R1.Org.y -= zz;
					R4.Org.y -= zz;

					Vector3		inter;
					inter = RayXYZ.InterSectionTwoRays(R1, R2);
					// Points 4 and 5 are replaced only when the intersection lies more than 0.01
					// below point 4 in z. A null result leaves them unchanged.
					if (inter != null)
					if (inter.z < poly3.Points[4].z - 0.01)
					{
						poly3.Points[4].CopyValuesFrom(R1.Org);
						poly3.Points[5].CopyValuesFrom(inter);
					}
					inter = RayXYZ.InterSectionTwoRays(R4, R3);
					if (inter != null)
					if (inter.z > poly3.Points[1].z + 0.01)
					{
						poly3.Points[1].CopyValuesFrom(R4.Org);
						poly3.Points[0].CopyValuesFrom(inter);
					}
				}

				// The profile sits at x = -lenX, so a sweep of 2 * lenX spans -lenX to +lenX
				// before the transform.
				Vector3		vsw = new Vector3(2.0 * lenX, 0, 0);
				Solid		solid = new Solid();
				solid.Sweep(poly3, vsw, MaterialID, MaterialID, MaterialID);
				solid.Transform(new Matrix4(globMatrix));

				mSolid = new SolidObj(globMatrix, this, solid, null);

				return true;
			}
			catch
			{
				// Any exception in the computation or sweep ends here, and mSolid keeps its
				// previous value.
				return false;
			}
		}
    }
}
