/*
 * Builds a prism that approximates a cylinder from three parameters: length, radius and segment
 * count. CreateSolid places a regular polygon of radius R in the plane z = -LX/2 and sweeps it by
 * LX along local z. It then applies the global matrix and stores the result in mSolid, returning
 * false on degenerate input or any exception.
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
    public class SolidZylinder : NcBaseSolid
    {
        public SolidZylinder(NcBaseNode parent): base(parent)
        {
        }
        public SolidZylinder(NcBaseNode parent,
                             string name,
                             string lenX,
                             string radius,
                             string cntSegs): base(parent)
        {
            Name = name;
            Parameter.SetCapacity(3);
            Parameter.Add(new NcPara("LX", 0, lenX));
            Parameter.Add(new NcPara("R", 0, radius));
            Parameter.Add(new NcPara("N", 0, cntSegs));
        }
        protected SolidZylinder(SerializationInfo info,
                                StreamingContext context)
                : base(info, context)
        {
        }

        public override NcBaseObj Clone(object parentObj)
        {
            SolidZylinder instance = new SolidZylinder(parentObj as NcBaseNode);
            instance.Copy(this);
            return  instance;
        }
        public override bool CreateSolid(Matrix34 globMatrix)
        {
            try
            {
                // x is half the length, so the polygon at -x swept by 2x centres the prism on the
                // origin along z.
                double		x = Parameter[0].mVal.dVal / 2;
				double		r = Parameter[1].mVal.dVal;
				// The cast truncates toward zero, so a value of 7.9 gives 7 segments.
				int			cntSegs = (int)Parameter[2].mVal.dVal;
				if (Util.Abs(x) < 1e-08)
				{
					return false;
				}
				if (Util.Abs(r) < 1e-08)
				{
					return false;
				}

				Poly3		poly3 = new Poly3();
				// A count below three is raised to three. N = 2 gives rad = 2π/3, so the vertices
				// sit at 0°, 120° and 240°.
				int			cnt = Util.Max(3, cntSegs);
				double		rad = 2.0 * Math.PI/(double) cnt;
				double		ang = 0;
				int			i;
				for(i=0; i<cnt; ++i)
				{
					poly3.Points.Add(new Vector3(r*Math.Cos(ang), r*Math.Sin(ang), -x));
					ang += rad;
				}
				Vector3		v = new Vector3(0, 0, 2.0 * x);
				Solid		solid = new Solid();
				solid.Sweep(poly3, v, MaterialID, MaterialID, MaterialID);
				solid.Transform(new Matrix4(globMatrix));

				mSolid = new SolidObj(globMatrix, this, solid, null);

				return true;
			}
			catch
			{
				return false;
			}
		}
    }
}
