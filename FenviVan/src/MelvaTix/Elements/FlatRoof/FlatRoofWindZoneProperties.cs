/*
 * Holds the settings for flat roof wind zones: a calculation method, a solar plant height, an
 * automatic flag, a global maximum height and a list of WindZoneItem records that callers index by
 * roof side. Each WindZoneItem stores two effect widths, two widths and a 2D polygon used as local
 * coordinates. Both types copy through static CopyFrom helpers, which their copy constructors,
 * Clone and the CopyValuesTo/CopyValuesFrom overrides all use. Both serialise through
 * GetObjectData with keys that their serialization constructors read back. GetHewoSection derives
 * a section length from the calculation method and an edge count.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;

using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;



namespace FenviVan.MelvaTix.Elements.FlatRoof
{
	[ Serializable()]
	public class FlatRoofWindZoneProperties : RoofSurfaceProperties, ICyDialogPageProvider
	{
		//Berechnungsmethoden
		private eWindZoneCalcMethod m_eCalcMethod = eWindZoneCalcMethod.eDIN1055;

		//Höhe der Solranlage
		private double m_dSolarPlantHight = 1.0d;

		//auto
		private bool m_bAutomatic = true;

		//Itemlist
		private BaseList<WindZoneItem> m_list = new BaseList<WindZoneItem>();

		//globaleMaxH für Windzone
		private double m_dMaxH = 0.0d;


		public eWindZoneCalcMethod CalcMethod
		{ 
			get
			{
				return m_eCalcMethod;
			}
			set
			{
				m_eCalcMethod = value;
			}
		}

		public double SolarPlantHight
		{ 
			get
			{
				return m_dSolarPlantHight;
			}
			set
			{
				m_dSolarPlantHight = value;
			}
		}


		/// <summary>
		/// The preview reads this flag to decide whether the configured zone widths are dimensioned
		/// as well.
		/// </summary>
		public bool Automatic 
		{ 
			get
			{
				return m_bAutomatic;
			}
			set
			{
				m_bAutomatic = value;
			}
		}

		public BaseList<WindZoneItem> Items
		{ 
			get
			{
				return  m_list;
			}
			set
			{
				m_list = value;
			}
		}

		public double MaxH
		{
			get
			{
				return  m_dMaxH;
			}
			set
			{
				m_dMaxH = value;
			}
		}


		#region create and dispose

		/// <summary>
		/// Passes straight to RoofSurfaceProperties, which asks its own base not to create default
		/// materials. The fields keep their initial values, and the item list starts empty.
		/// </summary>
		public FlatRoofWindZoneProperties(Type baseObjectType, int subType ) : base(baseObjectType, subType)
		{
		}

		public FlatRoofWindZoneProperties( FlatRoofWindZoneProperties source) : base(source)
		{
			CopyFrom(this, source);
		}

		/// <summary>
		/// The two groups are read in separate try blocks, so a stream without calcMethod or
		/// solarPlantHight still restores the first group and keeps DIN1055 and a height of 1.0. A
		/// missing key stops its block at that point: fields read before it keep their values, and
		/// later ones keep their defaults.
		/// </summary>
		protected FlatRoofWindZoneProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			try
			{
				m_bAutomatic = ( bool ) info.GetValue("automatic", typeof(bool)) ;
				m_dMaxH = (double) info.GetValue("maxH", typeof(double));
				m_list = (BaseList<WindZoneItem>) info.GetValue("items", typeof(BaseList<WindZoneItem>));
			}
			catch 
			{
			}
			
			//nicht im alten Konzept vorhanden
			try
			{
				m_eCalcMethod = (eWindZoneCalcMethod) info.GetValue("calcMethod", typeof(eWindZoneCalcMethod));
				m_dSolarPlantHight = (double) info.GetValue("solarPlantHight", typeof(double));
			}
			catch 
			{
			}

		}
		#endregion == create and dispose ==

		#region public interface

		static private void CopyFrom(FlatRoofWindZoneProperties destination, FlatRoofWindZoneProperties source)
		{
			destination.m_bAutomatic = source.m_bAutomatic;
			destination.m_dMaxH = source.m_dMaxH;
			// The list is taken through Clone rather than by assigning the source's reference.
			destination.m_list = source.m_list.Clone() as BaseList<WindZoneItem>; 
			destination.CalcMethod 	= source.CalcMethod;
			destination.SolarPlantHight 	= source.SolarPlantHight;
		}

		/// <summary>
		/// Throws on null or on a destination of another type, and does nothing when the
		/// destination is this object. Base values are copied before this level's fields.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");

			if (ReferenceEquals(destination, this))
				return;

			FlatRoofWindZoneProperties dest = destination as FlatRoofWindZoneProperties;

			if (dest == null)
				throw new BaseArgumentException("Parameter has not type 'FlatRoofWindZoneProperties'.", "destination");

			base.CopyValuesTo(destination);
			CopyFrom(dest, this);
		}

		/// <summary>
		/// Applies the same null, self and type rules in the opposite direction.
		/// </summary>
		public override void CopyValuesFrom(CyDialogData source)
		{
			if (ReferenceEquals(source, null))
				throw new BaseArgumentNullException("source");

			if (ReferenceEquals(source, this))
				return;

			FlatRoofWindZoneProperties src = source as FlatRoofWindZoneProperties;

			if (src == null)
				throw new BaseArgumentException("Parameter has not type 'FlatRoofWindZoneProperties'.", "source");

			base.CopyValuesFrom(source);
			CopyFrom(this, src);
		}




		public override object Clone()
		{
			return new FlatRoofWindZoneProperties(this);
		}

		/// <summary>
		/// These keys must match the names that the serialization constructor reads.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("automatic", m_bAutomatic);
			info.AddValue("maxH", m_dMaxH);
			info.AddValue("items", m_list); 
			info.AddValue("calcMethod", m_eCalcMethod); 
			info.AddValue("solarPlantHight", m_dSolarPlantHight); 
		}

		#endregion == public interface ==

		/// <summary>
		/// Existing materials are disposed and removed first, so repeated calls replace them rather
		/// than adding more. One material is then created for each value of
		/// RoofWindZoneElement.eAreaType, named by the format string followed by the enum value's
		/// name.
		/// </summary>
		public override void CreateDefaultMaterials()
		{
			if (this.materials.Count > 0)
			{
				materials.DisposeVisuMaterials();
				materials.Clear();
			}		
			Array array = Enum.GetValues( typeof(RoofWindZoneElement.eAreaType) );

			foreach (Object obj in array)
			{
				string materialName = null;
				
				if (materialName == null)
				{
					materialName = string.Format("aecMatRoofWind{0}",obj);
				}
				AECMaterial aecMaterial = AECManager.MaterialDatabase.CreateMaterial(materialName, false, true);
				this.materials.Add(aecMaterial);
			}
		}

		/// <summary>
		/// A negative count leaves the list untouched, and zero empties it. Otherwise every
		/// existing item is discarded and replaced by count new items, each with widths of 10 and
		/// an empty LocalCoordSys.
		/// </summary>
		internal void SetWindZoneCount(int count)
		{
			if(count < 0)
				return;			
			m_list.Clear();
			
			for(int i = 0; i < count; i++)
			{
				m_list.Add( new WindZoneItem() );
			}
		}

		/// <summary>
		/// Under DIN1055, edge counts 1 and 3 give EffectWidth_0 / 10 and a count of 4 gives
		/// EffectWidth_90 / 10, so the default width of 10 yields 1.0. Under eRuscheweyhSolar,
		/// those same counts give 1.5 times the solar plant height, so a height of 1.0 gives 1.5.
		/// Any other count or method returns 0.
		/// </summary>
		internal double GetHewoSection(int nNumEdges, int ItemIndex)
		{			
			if(m_eCalcMethod == eWindZoneCalcMethod.eDIN1055)
			{				
				switch(nNumEdges)
				{
					case 1: case 3:
						return (this[ItemIndex].EffectWidth_0) / 10.0;
					
					case 4:
						return (this[ItemIndex].EffectWidth_90) / 10.0;
				}
				return 0.0d;
			}			
			if(m_eCalcMethod == eWindZoneCalcMethod.eRuscheweyhSolar)
			{
				switch(nNumEdges)
				{
				case 1:
				case 3:
					return m_dSolarPlantHight * 1.5;
				case 4:
					return m_dSolarPlantHight * 1.5 ;
				}
				return 0.0d;
			}
			return 0.0d;
		}

		/// <summary>
		/// The getter returns null instead of throwing for an invalid index; the setter does not
		/// catch.
		/// </summary>
		public WindZoneItem this[int index]
		{ 
			set
			{
				m_list[ index ] = value;
			}
			get
			{
				try
				{
					return m_list[ index ];
				}
				catch
				{
					return null;
				}
			}

		}
	}

	[ Serializable()]
	public class WindZoneItem : ISerializable, ICloneable
	{	
		// hewo
		private double  m_dEffectWidth_0	= 10.0;
		private double  m_dEffectWidth_90	= 10.0;

		//Breite
		private double  m_dWidth_0			= 10.0;
		private double  m_dWidth_90			= 10.0;
		
		//Kordinaten zur Berechnung
		private Poly2 m_local;

		public double EffectWidth_0
		{ 
			get
			{
				return m_dEffectWidth_0;
			}
			set
			{
				m_dEffectWidth_0 = value;
			}
		}

		public double EffectWidth_90
		{ 
			get
			{
				return m_dEffectWidth_90;
			}
			set
			{
				m_dEffectWidth_90 = value;
			}
		}

		public double Width_0
		{ 
			get
			{
				return m_dWidth_0;
			}
			set
			{
				m_dWidth_0 = value;
			}
		}

		public double Width_90
		{ 
			get
			{
				return m_dWidth_90;
			}
			set
			{
				m_dWidth_90 = value;
			}
		}

		public Poly2 LocalCoordSys
		{ 
			get
			{
				return m_local;
			}
			set
			{
				m_local = value;
			}
		}


		/// <summary>
		/// A new item has all widths at 10 and an empty polygon.
		/// </summary>
		public WindZoneItem()
		{
			m_local	= new Poly2();
		}
		
		public WindZoneItem(WindZoneItem source)
		{
			CopyFrom(this, source);
		}		


		/// <summary>
		/// Uses a single try block. If a key is missing, fields after it keep their initial widths,
		/// and m_local stays null because this constructor creates no empty polygon.
		/// </summary>
		protected WindZoneItem(SerializationInfo info, StreamingContext context)
		{
			try
			{
				m_dEffectWidth_0	= (double) info.GetValue("effectWidth_0", typeof(double));
				m_dEffectWidth_90	= (double) info.GetValue("effectWidth_90", typeof(double));
				m_dWidth_0			= (double) info.GetValue("width_0", typeof(double));
				m_dWidth_90			= (double) info.GetValue("width_90", typeof(double));
				m_local				= (Poly2) info.GetValue("localCoordSys", typeof(Poly2));
			}
			catch
			{
			}
		}

		/// <summary>
		/// The polygon is rebuilt with new Poly2 from the source's polygon; a null source polygon
		/// leaves the destination's polygon null.
		/// </summary>
		internal static void CopyFrom(WindZoneItem destination, WindZoneItem source)
		{			
			destination.m_dEffectWidth_0	= source.m_dEffectWidth_0;
			destination.m_dEffectWidth_90	= source.m_dEffectWidth_90;
			destination.m_dWidth_0			= source.m_dWidth_0;
			destination.m_dWidth_90			= source.m_dWidth_90;
			destination.m_local			= null;

			if (source.m_local!= null)
			{
				destination.m_local = new Poly2(source.m_local);
			}			
		}

		#region ICloneable Members

		public object Clone()
		{
			return new WindZoneItem(this);
		}

		#endregion

		#region ISerializable Members
		/// <summary>
		/// These keys must match the names that the serialization constructor reads.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("effectWidth_0", m_dEffectWidth_0 );
			info.AddValue("effectWidth_90", m_dEffectWidth_90 );
			info.AddValue("width_0", m_dWidth_0 );
			info.AddValue("width_90", m_dWidth_90 );
			info.AddValue("localCoordSys", m_local); 
		}

		#endregion
	}
}
