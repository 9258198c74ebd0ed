/*
 * Splits the span between a start and an end position into equal fields and returns the axis
 * positions of the beams that bound them. When no preset count is given, each field stays below
 * the target measure mAboutAxisMeasure. Fixed ends and optional border measures add positions of
 * their own and shrink the span that gets split. GetAxisDists reads and writes shared base state:
 * it overwrites mAxisMeasure with the spacing it used, clears mCntSep, and stores the number of
 * positions in mCntBeams. The target survives cloning and serialization under the key
 * AboutAxisMeasure.
 */
namespace FenviVan.MelvaTix.Elements.Beams
{
    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class ParamDivideVariable : ParamFieldDivider, ISerializable
    {
        /// <summary>
        /// Target spacing between axes. When no count is preset, the spacing GetAxisDists uses
        /// comes out below this value, because the field count is rounded up.
        /// </summary>
        public double mAboutAxisMeasure = 0.75;

        public ParamDivideVariable()
        {
        }

        /// <summary>
        /// Sets only the border values; the target keeps its default of 0.75.
        /// </summary>
        public ParamDivideVariable(double borderAxisMeasureBegin, double borderAxisMeasureEnd, bool useBorderMeasures)
        {
            this.borderAxisMeasureBegin = borderAxisMeasureBegin;
            this.borderAxisMeasureEnd = borderAxisMeasureEnd;
            this.useBorderMeasures = useBorderMeasures;
        }

        /// <summary>
        /// The stream must hold AboutAxisMeasure, because SerializationInfo.GetValue throws when a
        /// name is missing.
        /// </summary>
        public ParamDivideVariable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.mAboutAxisMeasure = (double) info.GetValue("AboutAxisMeasure", typeof(double));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("AboutAxisMeasure", this.mAboutAxisMeasure);
        }

        public override object Clone()
        {
            ParamDivideVariable pDes = new ParamDivideVariable();
            // The base copy cannot carry the target, since it is a field of this subclass, so the
            // target is copied separately.
            base.Copy(pDes, this);
            pDes.mAboutAxisMeasure = this.mAboutAxisMeasure;
            return pDes;
        }

        public override eDivideType DivideType
        {
            get
            {
                return eDivideType.between_variable;
            }
        }

        public override double AxisMeasure
        {
            get
            {
                return base.AxisMeasure;
            }
            // Writes the target as well as the base value, because GetAxisDists replaces the base
            // value with the target before it computes anything.
            set
            {
                this.mAboutAxisMeasure = value;
                base.AxisMeasure = value;
            }
        }

        public override DoubleCollection GetAxisDists()
        {
            DoubleCollection axisDists = new DoubleCollection();
            // Resets the base spacing to the target first, so a spacing left by an earlier call
            // does not remain when this call returns early.
            base.mAxisMeasure = this.mAboutAxisMeasure;
            double cosRotX = Util.Cos(base.mBeamRotX);
            double mBeamWidth = base.mBeamWidth;
            double mAboutAxisMeasure = this.mAboutAxisMeasure;
            double mStartPos = base.mStartPos;
            // A fixed start is a position itself: it moves inward by half the left beam width
            // divided by the cosine of mBeamRotX. An unfixed start instead moves outward by half
            // the beam width.
            if (base.mFixStart)
            {
                mStartPos += (0.5 * base.mBeamWidthLeft) / cosRotX;
                axisDists.Add(mStartPos);
            }
            else
            {
                mStartPos -= 0.5 * base.mBeamWidth;
            }
            double mEndPos = base.mEndPos;
            // Mirrors the start: a fixed end moves inward by half the right width over the cosine,
            // and an unfixed end moves outward by half the beam width.
            if (base.mFixEnd)
            {
                mEndPos -= (0.5 * base.mBeamWidthRight) / cosRotX;
            }
            else
            {
                mEndPos += 0.5 * mBeamWidth;
            }
            double remaining = mEndPos - mStartPos;
            // The span is too short to hold a beam, so this returns with at most the fixed start.
            if (remaining < mBeamWidth)
            {
                return axisDists;
            }
            if (base.useBorderMeasures)
            {
                // A border counts only when it is above 0.001. The begin border moves the start
                // and becomes a position, unless that would pass the end border's position.
                if (base.borderAxisMeasureBegin > 0.001)
                {
                    mStartPos += base.borderAxisMeasureBegin;
                    if (mStartPos > (mEndPos - base.borderAxisMeasureEnd))
                    {
                        return axisDists;
                    }
                    axisDists.Add(mStartPos);
                    remaining -= base.borderAxisMeasureBegin;
                    if (remaining < mBeamWidth)
                    {
                        return axisDists;
                    }
                }
                if (base.borderAxisMeasureEnd > 0.001)
                {
                    remaining -= base.borderAxisMeasureEnd;
                    if (remaining < mBeamWidth)
                    {
                        return axisDists;
                    }
                }
            }
            // A preset count in mCntSep is read once and cleared. With a count, the number of
            // fields is count + 1, less one for each fixed end and each active border; for
            // example, 3 with both ends fixed gives 2 fields.
            int fieldCount = (int) base.mCntSep;
            base.mCntSep = 0.0;
            double mAxisMeasure = mAboutAxisMeasure;
            if (fieldCount > 0)
            {
                fieldCount++;
                if (base.mFixStart)
                {
                    fieldCount--;
                }
                if (base.mFixEnd)
                {
                    fieldCount--;
                }
                if (base.useBorderMeasures)
                {
                    if (base.borderAxisMeasureBegin > 0.001)
                    {
                        fieldCount--;
                    }
                    if (base.borderAxisMeasureEnd > 0.001)
                    {
                        fieldCount--;
                    }
                }
            }
            else
            {
                // Worked example with start 0, end 3, width 0.06 and nothing fixed: the span runs
                // from -0.03 to 3.03, remaining is 3.06, and 3.06 / 0.75 = 4.08, which gives 5
                // fields.
                fieldCount = ((int) (remaining / this.mAboutAxisMeasure)) + 1;
            }
            // A count of zero or below can occur when fixed ends and borders outnumber the preset
            // count; it adds no inner positions. Otherwise the spacing is remaining / fields and
            // only the fields - 1 inner boundaries are added. In the example that is 0.612 apart,
            // at 0.582, 1.194, 1.806 and 2.418.
            if (fieldCount >= 1)
            {
                mAxisMeasure = remaining / ((double) fieldCount);
                base.mAxisMeasure = mAxisMeasure;
                for (int i = 1; i < fieldCount; i++)
                {
                    double pos = mStartPos + (i * mAxisMeasure);
                    axisDists.Add(pos);
                }
            }
            // The end border and the fixed end come after the inner positions, all of which lie
            // before the end border position.
            if (base.useBorderMeasures && (base.borderAxisMeasureEnd > 0.001))
            {
                double endBorderPos = mEndPos - base.borderAxisMeasureEnd;
                axisDists.Add(endBorderPos);
            }
            if (base.mFixEnd)
            {
                axisDists.Add(mEndPos);
            }
            // Counts every returned position; the early returns above leave mCntBeams unchanged.
            base.mCntBeams = axisDists.Count;
            return axisDists;
        }
    }
}
