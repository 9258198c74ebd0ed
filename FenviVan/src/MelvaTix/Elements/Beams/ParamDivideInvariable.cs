/*
 * Computes axis positions for parallel beams spaced at a constant pitch, AxisMeasure. GetAxisDists
 * trims the fixed ends, finds the interval count, shifts the group inside the leftover span
 * according to mSetParts, lists the positions and writes their count back to mCntBeams.
 * Serialization and Clone carry the two fields this class adds.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class ParamDivideInvariable : ParamFieldDivider
	{
		public double		mAboutAxisMeasure					= 0.75;
		public eParts		mSetParts							= eParts.Middle;

		public ParamDivideInvariable() {}

		public ParamDivideInvariable(SerializationInfo info , StreamingContext context) : base(info, context) 
		{
			mAboutAxisMeasure = (double)info.GetValue("AboutAxisMeasure" , typeof(double));
			mSetParts = (eParts)info.GetValue("SetParts" , typeof(eParts));
		}

		public override void GetObjectData(SerializationInfo info , StreamingContext context) 
		{
			base.GetObjectData(info, context);
			info.AddValue("AboutAxisMeasure" , mAboutAxisMeasure);
			info.AddValue("SetParts" , mSetParts);
		}
		public override object Clone()
		{
			ParamDivideInvariable param = new ParamDivideInvariable();
			Copy(param , this);
			param.mAboutAxisMeasure = this.mAboutAxisMeasure;
			param.mSetParts = this.mSetParts;
			return param;
		}

		public override eDivideType DivideType 
		{
			get
			{
				return eDivideType.between_invariable;
			}
		}
		
		/// <summary>
		/// １次元配列の軸線距離［芯々距離］
		/// </summary>
		public override DoubleCollection GetAxisDists()
		{
			DoubleCollection	axis_dists = new DoubleCollection();

			double theta = mBeamRotX;
			double cos = Brivelin.CyMath.Util.Cos(theta);
			
			// 設定スタート位置
			double start_pos = mStartPos;
			if(mFixStart)
			{
				// Moves inward by half the beam width, measured along the layout line; an
				// unrotated beam of width 200 gives 100.
				start_pos += 0.5 * mBeamWidth / cos;
			}
			// 設定終了位置
			double end_pos = mEndPos;
			if(mFixEnd)
			{
				end_pos -= 0.5 * mBeamWidth / cos;
			}

			// 配置長さ
			double arrangement_length = end_pos - start_pos;
			// 配置長さが１より小さければ，終了
			if(arrangement_length < 1)
			{
				// A span this short returns an empty list and leaves mCntBeams untouched.
				return axis_dists;
			}
			

			// 芯の本数を指定数から算出
			int cnt = (int)this.mCntBeams;
			double allow_length = end_pos - start_pos;
			if(cnt < 1)
			{
				cnt = (int)(allow_length / AxisMeasure);
			}
			else
			{
				// A requested beam count becomes an interval count: 3 beams with both ends fixed
				// gives 3+1-2 = 2 intervals, later output as the start, one loop position and the
				// end.
				cnt ++;
				if(mFixStart == true)
				{
					cnt --;
				}
				if(mFixEnd == true)
				{
					cnt --;
				}
			}
			// 最終的な芯々距離
			double pitch = AxisMeasure * cnt;

			// 余りスパン
			double margin_length = allow_length - pitch;
			// 配置準位置補正
			double offset = 0;
			switch (mSetParts) 
			{
				case eParts.Start:
					offset = 0;
					break ;
				case eParts.Middle:
				default:
					// Centres the group: a span of 1000 with a pitch of 900 shifts every position
					// by 50.
					offset = 0.5 * margin_length;
					break ;
				case eParts.End:
					offset = margin_length;
					break;
			}
			start_pos += offset;

			// 固定スタート位置を追加
			if (mFixStart == true)
			{
				axis_dists.Add(start_pos);
			}

			// 梁芯々を計算
			if(cnt > 1)
			{
				for (int i = 1 ; i < cnt ; i++) 
				{
					double pos = start_pos + i * AxisMeasure;
					axis_dists.Add(pos);
				}
			}

			// 固定終了位置を追加
			if(mFixEnd == true)
			{
				axis_dists.Add(start_pos + cnt * AxisMeasure);
			}

			// 梁本数を記憶する
			mCntBeams = axis_dists.Count;

			return axis_dists;
		}
	}
}
