/*
 * Defines integer type codes for NC nodes in three families that do not overlap: AxisTyp from
 * 10000 to 11000, CNCMachineTyp machining features from 0 to 9999, and MacroTyp from 20000 to
 * 29999. Because the families never share a value, a stored code alone shows which family it
 * belongs to. Each family, and each nested group inside AxisTyp, has begin and end constants that
 * bound its range for range tests. The nested groups are plain structs of constants, so the codes
 * are compile-time values with no state and no call order.
 */
using System;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.CyNcStruct.NcNodeTypes
{
	/// <summary>
	/// AxisTyp's nested groups each claim a sub-range: Timber 10001–10199, Steel 10200–10299,
	/// RoofDetails 10300–10399 and Panel 10401–10499. That leaves 10400 and 10500–10998 unassigned.
	/// </summary>
	public struct AxisTyp
	{
		public const int eBEGIN = 10000;

		//===========================================
		public const int eCOMMON = 10000;

		//===========================================
		public const int eSPLINE = 10999;

		/// <summary>
		/// eSPLINE at 10999 sits just below eEND and outside every nested sub-range.
		/// </summary>
		public const int eEND = 11000;

		// 10401 ~ 10499 預留給採光罩斜撐
		public struct Panel
		{
			/// <summary>
			/// Panel spells its bounds eBegin and eEnd, and Timber uses eBEGIN with eEnd, unlike
			/// the eBEGIN and eEND of the other groups.
			/// </summary>
			public const int eBegin = 10401;
			public const int eEnd = 10499;
		}


		//===========================================
		// BEGIN 10300 ~ eEND 10399 屋頂細部
		public struct RoofDetails
		{
			/// <summary>
			/// As in the outer AxisTyp, eCOMMON equals eBEGIN here, so the group's first code is
			/// also its common one.
			/// </summary>
			public const int eBEGIN = 10300; // 屋頂細部

			//===========================================
			public const int eCOMMON = 10300;

			public const int eRAIN_GUTTER = 10301; // 屋簷溝

			public const int eRIDGE_TILE = 10302; // 背中瓦墊料
			public const int eVERGE_TILE_LEFT = 10303; // 左山牆壓瓦
			public const int eVERGE_TILE_RIGHT = 10304; // 右山牆壓瓦

			public const int eVALLEY_METAL = 10305; // 谷金屬板


			//===========================================
			public const int eEND = 10399;
		}

		//===========================================

		public struct Steel
		{
			// steel
			//===========================================
			public const int eBEGIN = 10200; // 鋼構

			public const int eGIRDER = 10201; // 大梁
			public const int eSTRAP = 10202; // 柱加勁板(橫撐)

			public const int eTIEBACK = 10203; // 繫杆

			//===========================================
			public const int eEND = 10299;
		}

		//===========================================

		public struct Timber
		{
			// timber
			//===========================================
			public const int eBEGIN = 10001; // 木構

			//===========================================
			// 椽木
			public const int eRAFTER = 10006; // 椽

			public const int eCOLLARBEAM = 10010; // 穿
			public const int eANGLERAFTER = 10019;
			/// <summary>
			/// eANGLERAFTER and eHIPRAFTER share 10019, so a stored 10019 matches both names, and a
			/// switch cannot give each its own case.
			/// </summary>
			public const int eHIPRAFTER = 10019; // 斜脊木
			public const int eVALLEYRAFTER = 10020; // 角脊木
			public const int eVALLEYBOARD = 10021; // 車角
			public const int eCURVEDVALLEYBOARD = 10024;
			/// <summary>
			/// Timber codes are not declared in numeric order: ePURLIN 10008 falls between eRAFTER
			/// 10006 and eCOLLARBEAM 10010.
			/// </summary>
			public const int ePURLIN = 10008; // 檁木
			public const int eTRIMMERJOINT = 10023;
			public const int ePACKINGPIECE = 10022;

			//===========================================
			public const int eEnd = 10199;
		}
	}

	// MACHINE Type
	public struct CNCMachineTyp
	{
		/// <summary>
		/// CNCMachineTyp codes lie below every AxisTyp and MacroTyp code and are grouped roughly by
		/// hundreds, for example 200s for birdmouths, 400s for drilling and 500s for tenons and
		/// mortises.
		/// </summary>
		public const int eBEGIN = 0; // CNCMachine

		public const int eSAW_CUT = 100; // 鋸口(仔口)

		public const int eVALLEY_CUT = 101; // 斜溝口
		public const int eHIP_RIDGE_CUT = 102; // 正脊斜口
		public const int eVCUT = 103; // 溝子板

		public const int eDADO_WITH_SAW = 109; // 以鋸片作 Z 方向的切削

		public const int eBIRDMOUTH = 200; // 燕支口

		public const int eVALLEY_RAFTER_BDM = 201; // 斜燕支口
		public const int eSLOPING_BDM = 202; // 檐口及正脊(斜燕支口)

		public const int eHIP_RAFTER_BDM_HALF = 203; // 大料的斜脊燕支口
		/// <summary>
		/// eHIP_RAFTER_BDM is 2031, outside the 200–299 block of the other birdmouth codes, so a
		/// test for that block does not match it.
		/// </summary>
		public const int eHIP_RAFTER_BDM = 2031; // 小料的斜脊燕支口

		public const int eRISING_BDM = 205; // 正脊斜口燕支接合

		public const int eBLIND_BDM = 210; // 半燕支口

		public const int eHOUSE_SEAT_CUT = 300; // 屋峯斜口(合口)

		public const int ePARALLELO_HOUSING = 301; // 平行嵌

		public const int eLAP_JOINT = 302; // 搭接(搭插)

		public const int eSEATHING_CUT = 303;
		public const int eBEAM_END_LAP = 304; // 梁端搭接
		public const int ePLUMB_HOUSING = 305;
		public const int eCOMPOUND_HOUSING = 306;
		public const int e3D_POCKET = 308; // 3D 工作機 口袋加工

		public const int eDRILLING = 400; // 鉆孔加工

		public const int eBEAM_END_DRILLING = 401; // 梁端鉆孔加工
		public const int eBEVELED_DRILLING = 402; // 斜鉆孔加工

		//-----------------------------------------------
		public const int eTENON_HORIZ = 500; // 短卯凹槽

		public const int eTENON_VERT = 501; // 大料垂直接等長短卯接頭

		public const int eMORTISE_HORZ = 502; // 凹槽及短卯孔
		public const int eMORTISE_VERT = 503; // 橫向短卯孔 (oval-horizontal)
		public const int eMORTISE_END_HORZ = 504; // 縱向短卯孔 (oval-vertical)
		public const int eMORTISE_END_VERT = 505;

		public const int eMARKING = 600;

		//-----------------------------------------------
		public const int eBLOCKING_GROOVE = 700; // 攔頭溝

		//-----------------------------------------------
		public const int eSLOT = 800; // 切槽

		public const int ePROFILE_CONCAVE = 900; // 凹曲線
		public const int ePROFILE_CONVEX = 901; // 凸曲線
		public const int ePROFILE_COMPLEX = 902; // 和合曲線

		public const int eSHOULDER_GIRT = 1000; // 雙急脊
		public const int eSHOULDER_BRACE = 1001; // 單急脊

		public const int eRIDGE_LAP = 1100; // 正脊搭頭

		public const int eSCARF_SIMPLE = 1200; // 單斜肩
		public const int eSCARF_JOINT = 1300; // 雙斜肩

		public const int ePLANING = 1400; // 刨削

		public const int eCHAMFER = 1502; // 斜角

		public const int eLOG_HOME = 1600; // 井口殺

		//-----------------------------------------------
		public const int eDOVETAIL_HORZ = 1700;

		public const int eDOVETAIL_VERT = 1701; // 垂直啣口(橫向燕尾啣接)
		public const int eDOVETAIL_ANGLED_MORTIESE = 1702; // 斜搬插拱(橫向燕尾啣接) oval-bevel
		public const int eDOVETAIL_VERT_MORTIESE = 1703; // 垂直搬插拱(垂直啣口) oval-vertical (垂直燕尾啣接)
		public const int eDOVETAIL_HORZ_END_MORTIESE = 1704;

		//-----------------------------------------------

		public const int eOPENING_SOLID = 9501; // 洞口實體

		public const int eEND = 9999;
	}

	// MACRO Type
	public struct MacroTyp
	{
		/// <summary>
		/// MacroTyp codes start above AxisTyp's eEND, so group and CNC macro nodes never take an
		/// axis or machining code.
		/// </summary>
		public const int eBEGIN = 20000;

		//-----------------------------------------------
		// operator group
		public const int eGROUP = 20001;

		// CNC group
		public const int eCNC = 20002;

		//-----------------------------------------------
		public const int eEND = 29999;
	}
}
