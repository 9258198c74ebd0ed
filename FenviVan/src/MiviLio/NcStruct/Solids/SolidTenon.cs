/*
 * Builds a tenon body as a prism swept along Z from a length, a width, a height and a segment
 * count. The constructor stores these as parameters in a fixed order, and CreateSolid reads them
 * back by index. CreateSolid picks an outline at z = -HZ/2 from the counts and sizes: a rectangle,
 * a polygon approximating a circle, or a slot with round ends along the longer axis. It then
 * sweeps the outline, applies the global matrix and stores the result in mSolid. Clone makes a new
 * instance under the given parent and fills it through Copy.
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
    public class SolidTenon : NcBaseSolid
    {
        public SolidTenon(NcBaseNode parent): base(parent)
        {
        }
        public SolidTenon(NcBaseNode parent,
                          string name,
                          string lenX,
                          string widthY,
                          string heightZ,
                          string cntSegs): base(parent)
        {
            Name = name;
            // CreateSolid reads these entries by index 0 to 3, so their order must stay as it is.
            Parameter.SetCapacity(4);
            Parameter.Add(new NcPara("LX", 0, lenX));
            Parameter.Add(new NcPara("WY", 0, widthY));
            Parameter.Add(new NcPara("HZ", 0, heightZ));
            Parameter.Add(new NcPara("N", 0, cntSegs));
        }
        protected SolidTenon(SerializationInfo info,
                             StreamingContext context)
                : base(info, context)
        {
        }

        public override NcBaseObj Clone(object parentObj)
        {
            SolidTenon instance = new SolidTenon(parentObj as NcBaseNode);
            instance.Copy(this);
            return  instance;
        }
        /// <summary>
        /// LX, WY and HZ are halved here, so every point of the profile is measured from the body
        /// centre.
        /// </summary>
        public override bool CreateSolid(Matrix34 globMatrix)
        {
            try
            {
                double		x = Parameter[0].mVal.dVal / 2;
				double		y = Parameter[1].mVal.dVal / 2;
				double		z = Parameter[2].mVal.dVal / 2;
				// The cast truncates toward zero, so an N of 2.9 gives 2 segments per half circle.
				int			cntSegs = (int)Parameter[3].mVal.dVal;
				// A half-size near zero returns false before any outline is built, so mSolid keeps
				// its previous value.
				if (Util.Abs(x) < 1e-08)
				{
					return false;
				}
				if (Util.Abs(y) < 1e-08)
				{
					return false;
				}
				if (Util.Abs(z) < 1e-08)
				{
					return false;
				}

				Poly3		poly3 = new Poly3();
				// cntSegs of zero or less gives a plain rectangle; a positive value sets the
				// segments per half circle.
				if(cntSegs <= 0)			//四角
				{
					poly3.Points.Add(new Vector3(-x, -y, -z));
					poly3.Points.Add(new Vector3( x, -y, -z));
					poly3.Points.Add(new Vector3( x,  y, -z));
					poly3.Points.Add(new Vector3(-x,  y, -z));
				}
				else if(Util.Abs(x-y) < 1e-08)		//真円
				{
					// Equal half-sizes give a full circle of 2 * cntSegs points. For example,
					// cntSegs = 4 gives 8 points 45 degrees apart at radius x.
					long	cnt = 2 * cntSegs;
					double	rad = Math.PI/(double) cntSegs;
					double	r = x;
					double	ang = 0;
					int		i;
					for(i=0; i<cnt; ++i)
					{
						poly3.Points.Add(new Vector3(r*Math.Cos(ang), r*Math.Sin(ang), -z));
						ang += rad;
					}
				}
				else if(x>y)			//横長
				{
					double	rad = Math.PI/(double) cntSegs;
					double	r = y;
					// The arc starts one step past -90 degrees because the straight-edge end
					// points at -90 and +90 are added separately. With x = 5 and y = 2, offset is
					// 3, so the arc centres sit at x = 3 and x = -3.
					double	ang = - Math.PI*0.5 + rad;
					int		i;
					double	offset = x-r;
					poly3.Points.Add(new Vector3(offset, -y, -z));
					// Each half circle adds cntSegs - 1 inner points between its two straight-edge
					// end points, so the slot has 2 * cntSegs + 2 points.
					for(i=1; i<cntSegs; ++i)
					{
						poly3.Points.Add(new Vector3(offset+r*Math.Cos(ang), r*Math.Sin(ang), -z));
						ang += rad;
					}
					poly3.Points.Add(new Vector3( offset,  y, -z));
					poly3.Points.Add(new Vector3(-offset,  y, -z));
					// The second arc runs from +90 to 270 degrees around the centre at -offset.
					ang = Math.PI*0.5 + rad;
					for(i=1; i<cntSegs; ++i)
					{
						poly3.Points.Add(new Vector3(-offset+r*Math.Cos(ang), r*Math.Sin(ang), -z));
						ang += rad;
					}
					poly3.Points.Add(new Vector3(-offset, -y, -z));
				}
				else					//縦長
				{
					double	rad = Math.PI/(double) cntSegs;
					double	r = x;
					// When the outline is taller than it is wide, the arcs cap the Y ends with
					// radius x. One arc runs from 0 to 180 degrees around +offset and the other
					// from 180 to 360 degrees around -offset.
					double	ang = rad;
					double	offset = y-r;
					poly3.Points.Add(new Vector3(r*Math.Cos(0), offset+r*Math.Sin(0), -z));
					int		i;
					for(i=1; i<cntSegs; ++i)
					{
						poly3.Points.Add(new Vector3(r*Math.Cos(ang), offset + r*Math.Sin(ang), -z));
						ang += rad;
					}
					poly3.Points.Add(new Vector3(-x,  offset, -z));
					poly3.Points.Add(new Vector3(-x, -offset, -z));
					ang = Math.PI + rad;
					for(i=1; i<cntSegs; ++i)
					{
						poly3.Points.Add(new Vector3(r*Math.Cos(ang), -offset + r*Math.Sin(ang), -z));
						ang += rad;
					}
					poly3.Points.Add(new Vector3( x, -offset, -z));
				}
				// The outline sits at -z, and z is already half of HZ, so the sweep by 2 * z
				// centres the body on the origin.
				Vector3		v = new Vector3(0, 0, 2.0 * z);
				Solid		solid = new Solid();
				solid.Sweep(poly3, v, MaterialID, MaterialID, MaterialID);
				solid.Transform(new Matrix4(globMatrix));

				mSolid = new SolidObj(globMatrix, this, solid, null);

				return true;
			}
			catch
			{
				// Any exception from the geometry calls also returns false, and mSolid is left
				// unchanged.
				return false;
			}
		}
    }
}
