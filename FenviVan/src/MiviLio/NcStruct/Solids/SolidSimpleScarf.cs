/*
 * Builds a swept solid for a simple scarf cut from five parameters read by index: LX, WY, HZ, T1
 * and T2. CreateSolid rejects any value that is near zero and builds a six-point profile in the
 * plane x = -LX/2. It sweeps that profile over LX along x, places it with the global matrix and
 * stores the result in mSolid. Any exception yields false.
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
    public class SolidSimpleScarf : NcBaseSolid
    {
        public SolidSimpleScarf(NcBaseNode parent)
            : base(parent)
        {
        }
        public SolidSimpleScarf(NcBaseNode parent,
                                string name,
                                string lenX,
                                string widthY,
                                string heightZ,
                                string depth1,
                                string depth2)
                : base(parent)
        {
            Name = name;
            Parameter.SetCapacity(5);
            Parameter.Add(new NcPara("LX", 0, lenX));
            Parameter.Add(new NcPara("WY", 0, widthY));
            Parameter.Add(new NcPara("HZ", 0, heightZ));
            Parameter.Add(new NcPara("T1", 0, depth1));
            Parameter.Add(new NcPara("T2", 0, depth2));
        }
        protected SolidSimpleScarf(SerializationInfo info,
                                   StreamingContext context)
                : base(info, context)
        {
        }

        public override NcBaseObj Clone(object parentObj)
        {
            SolidSimpleScarf instance = new SolidSimpleScarf(parentObj as NcBaseNode);
            instance.Copy(this);
            return  instance;
        }
        public override bool CreateSolid(Matrix34 globMatrix)
        {
            try
            {
                double		val;
				double		lenX = Parameter[0].mVal.dVal;
				double		widthY = Parameter[1].mVal.dVal;
				double		heightZ = Parameter[2].mVal.dVal;
				double		depth1 = Parameter[3].mVal.dVal;
				double		depth2 = Parameter[4].mVal.dVal;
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
				if (Util.Abs(depth1) < 1e-08)
				{
					return false;
				}
				if (Util.Abs(depth2) < 1e-08)
				{
					return false;
				}

				double		a, s;
				// s is fixed at 1, so the scaling of a, widthY and heightZ leaves them unchanged.
				s = 1;
				a = (lenX/2) * s;
				widthY = widthY * s;
				heightZ = heightZ * s;
				// val reuses a, half of LX, as the distance the profile reaches toward -y, below z
				// = 0 and above HZ - T1 - T2.
				val = a;

				Poly3		poly3 = new Poly3();

				// Example with LX 100, WY 40, HZ 60, T1 10 and T2 15: a = val = 50 and HZ - T1 -
				// T2 = 35. The points (y, z) are (-50, -50), (40, -50), (40, 0), (0, 35), (0, 85)
				// and (-50, 85), and the edge from (40, 0) to (0, 35) is the sloped face.
				poly3.Points.Add(new Vector3(-a, -val, -val));
                poly3.Points.Add(new Vector3(-a, widthY, -val));
                poly3.Points.Add(new Vector3(-a, widthY, 0));
                poly3.Points.Add(new Vector3(-a, 0, heightZ-depth1-depth2));
                poly3.Points.Add(new Vector3(-a, 0, heightZ-depth1-depth2+val));
				poly3.Points.Add(new Vector3(-a, -val, heightZ-depth1-depth2+val));

				Vector3		v = new Vector3(2.0 * a, 0, 0);
				Solid		solid = new Solid();
				solid.Sweep(poly3, v, MaterialID, MaterialID, MaterialID);
				solid.Transform(new Matrix4(globMatrix));

				mSolid = new SolidObj(globMatrix, this, solid, null);

				return true;
			}
			catch
			{
				// Any exception ends here without touching mSolid.
				return false;
			}
		}
    }
}
