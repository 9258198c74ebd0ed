using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// the construction element of a single roof section (the part of a roof over one edge of
	/// its outline): child of the roof shape, parent of the section's creases
	/// </summary>
	[Serializable]
	public class BaseRoofSection : AECRoofPartialElement
	{
		/// <summary>
		/// the cut-outs of the section, not stored
		/// </summary>
		[NonSerialized]
		private Poly3List polylines;
		/// <summary>
		/// the holes cut for chimneys into the section's surfaces, not stored (made again with the
		/// roof's solids)
		/// </summary>
		[NonSerialized]
		private Poly3List chimneyHoles;

		/// <summary>
		/// create new section element with the given section properties
		/// </summary>
		/// <param name="doc">the document, where the element lives</param>
		/// <param name="props">the section properties</param>
		public BaseRoofSection( Document doc, RoofSectionProperties props ) : base( doc )
		{
			objectProps.Add( props );
			props.Data.BaseObjectReference = ObjectGuid;
		}

		/// <summary>
		/// create new section element over the section data of a roof (shared, not copied)
		/// </summary>
		public BaseRoofSection( Document doc, RoofSection section )
			: this( doc, new RoofSectionProperties( typeof( BaseRoofSection ),
				section as IxreTia.Section ?? new IxreTia.Section( section, Guid.Empty ), 0 ) )
		{
		}

		/// <summary>
		/// create new section element with a copy of the section of another roof, for the roof
		/// with the given properties
		/// </summary>
		public BaseRoofSection( Document doc, RoofSection section, RoofShapeProperties roofProps )
			: this( doc, new RoofSectionProperties( typeof( BaseRoofSection ), new IxreTia.Section( section, Guid.Empty ), 0 ) )
		{
			SectionProperties.Data.ParentObject = roofProps;
		}

		/// <summary>
		/// clone the object
		/// </summary>
		public BaseRoofSection( BaseRoofSection src ) : base( src )
		{
		}

		/// <summary>
		/// deserialisation constructor
		/// </summary>
		public BaseRoofSection( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		/// <summary>
		/// the section data points back to this element after loading
		/// </summary>
		public override void OnReconstructReferences()
		{
			try {
				base.OnReconstructReferences();
				SectionProperties.Data.BaseObjectReference = ObjectGuid;
			} catch( Exception ex ) {
				Logging.Log( this, ex );
			}
		}

		/// <summary>
		/// create a deep copy of the section element with a new guid
		/// </summary>
		public override object Clone()
		{
			var res = new BaseRoofSection( this );
			res.objectGuid = Guid.NewGuid();
			return res;
		}

		/// <summary>
		/// clones the section with its creases for undo/redo
		/// </summary>
		public override object CloneUndo()
		{
			return CloneWithChildren( null, true, null, true ) as BaseRoofSection;
		}

		/// <summary>
		/// section properties
		/// </summary>
		public RoofSectionProperties SectionProperties
		{
			get {
				return objectProps.GetTypedObject( typeof( RoofSectionProperties ) ) as RoofSectionProperties;
			}
		}

		/// <summary>
		/// the outline edge the section stands on
		/// </summary>
		public Line3 ReferenceEdge
		{
			get {
				return SectionProperties.Data.ReferenceEdge;
			}
		}

		/// <summary>
		/// the roof shape, where the section lives in it
		/// </summary>
		public BaseRoofShape ParentRoofShape
		{
			get {
				return FindParent( typeof( BaseRoofShape ) ) as BaseRoofShape;
			}
		}

		/// <summary>
		/// the crease elements of the section, from the eaves up
		/// </summary>
		public BaseObjectCollList RoofCreases
		{
			get {
				return FindChildren( typeof( BaseRoofCrease ), false );
			}
		}

		/// <summary>
		/// Builds the section's creases: each crease's surface elements from the computed roof,
		/// then its own geometry (tiles, verges, openings).
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			foreach( BaseRoofCrease crease in RoofCreases ) {
				crease.BuildRoofSurfaces();
				crease.ConstructSolidGeometry();
			}
		}

		public int GetCreaseCount()
		{
			return RoofCreases.Count;
		}

		public BaseRoofCrease GetCrease( int index )
		{
			BaseObjectCollList creases = RoofCreases;
			if( index < 0 || index >= creases.Count )
				return null;
			return creases[ index ] as BaseRoofCrease;
		}

		/// <summary>
		/// adds the element of a new crease of the section; the crease takes the place of the
		/// section data's crease at the same index, or is appended to the data
		/// </summary>
		/// <param name="crease">the crease data</param>
		/// <returns>the crease element</returns>
		public BaseRoofCrease AddNewCrease( IxreTia.Crease crease )
		{
			IxreTia.Section data = SectionProperties.Data;
			int index = GetCreaseCount();
			if( !data.RoofCreases.Contains( crease ) ) {
				if( index < data.RoofCreases.Count )
					data.RoofCreases[ index ] = crease;
				else
					data.RoofCreases.Add( crease );
			}
			crease.ParentSection = data;
			var creaseElement = new BaseRoofCrease( Document, new RoofCreaseProperties( typeof( BaseRoofCrease ), crease, 0 ) );
			AddChildElement( creaseElement, false );
			crease.BaseObjectReference = creaseElement.ObjectGuid;
			return creaseElement;
		}

		/// <summary>
		/// takes the values of the given section data (its place in the outline stays) and brings
		/// the crease elements in line with its creases: one element per crease, extra elements
		/// removed
		/// </summary>
		/// <param name="sectionData">the new section data</param>
		/// <returns>true if suceed</returns>
		public bool ChangeSectionShapeStructure( IxreTia.Section sectionData )
		{
			try {
				IxreTia.Section data = SectionProperties.Data;
				if( !ReferenceEquals( data, sectionData ) ) {
					// the section keeps its own edge of the outline
					var edge = data.ReferenceEdge;
					data.CopyValuesFrom( sectionData );
					data.ReferenceEdge = edge;
				}

				BaseObjectCollList creases = RoofCreases;
				for( int i = 0; i < data.RoofCreases.Count; i++ ) {
					var creaseData = data.RoofCreases[ i ] as IxreTia.Crease;
					if( creaseData == null )
						continue;
					if( i < creases.Count ) {
						var creaseElement = ( BaseRoofCrease )creases[ i ];
						if( !ReferenceEquals( creaseElement.CreaseProperties.Data, creaseData ) )
							creaseElement.ChangeCreaseStructure( creaseData );
					} else {
						AddNewCrease( creaseData );
					}
				}
				for( int i = creases.Count - 1; i >= data.RoofCreases.Count; i-- )
					RemoveChildElement( ( AECElement )creases[ i ], false );
				return true;
			} catch( Exception ex ) {
				Logging.Log( this, ex );
				return false;
			}
		}

		/// <summary>
		/// the section element on the opposite side of the roof (the one whose data is the
		/// opposite section of this one's), or null
		/// </summary>
		public BaseRoofSection OpposideSection
		{
			get {
				RoofSection opposite = SectionProperties.Data.OppositeSection;
				AECElement roof = Parent;
				if( opposite == null || roof == null )
					return null;
				foreach( BaseRoofSection section in roof.FindChildren( typeof( BaseRoofSection ), false ) ) {
					if( ReferenceEquals( section.SectionProperties.Data, opposite ) )
						return section;
				}
				return null;
			}
		}

		/// <summary>
		/// writes the section's values and the data of its crease elements into the given
		/// section data
		/// </summary>
		public void FillSectionData( IxreTia.Section sectionData )
		{
			IxreTia.Section data = SectionProperties.Data;
			if( !ReferenceEquals( data, sectionData ) )
				sectionData.CopyValuesFrom( data );
			BaseObjectCollList creases = RoofCreases;
			for( int i = 0; i < creases.Count; i++ ) {
				IxreTia.Crease creaseData = ( ( BaseRoofCrease )creases[ i ] ).CreaseProperties.Data;
				if( i < sectionData.RoofCreases.Count ) {
					if( !ReferenceEquals( sectionData.RoofCreases[ i ], creaseData ) )
						( ( IxreTia.Crease )sectionData.RoofCreases[ i ] ).CopyValuesFrom( creaseData );
				} else {
					IxreTia.Crease added = new IxreTia.Crease( creaseData );
					added.ParentSection = sectionData;
					sectionData.RoofCreases.Add( added );
				}
			}
		}

		/// <summary>
		/// gives section data filled from this element: the given one, or a new one when null
		/// </summary>
		public void CreateAndFillSectionData( ref IxreTia.Section sectionData )
		{
			if( sectionData == null ) {
				sectionData = new IxreTia.Section( SectionProperties.Data );
				return;
			}
			FillSectionData( sectionData );
		}

		/// <summary>
		/// the polylines cut out of the section (the purlins are cut around them)
		/// </summary>
		public Poly3List Polylines
		{
			get {
				if( polylines == null )
					polylines = new Poly3List();
				return polylines;
			}
		}

		/// <summary>
		/// the holes the chimneys cut into the section's roof surfaces
		/// </summary>
		public Poly3List ChimneyHoles
		{
			get {
				if( chimneyHoles == null )
					chimneyHoles = new Poly3List();
				return chimneyHoles;
			}
		}

		/// <summary>
		/// the chimneys the roof shape has collected from its building (empty before they are
		/// collected)
		/// </summary>
		public BaseObjectCollList Chimneys
		{
			get {
				BaseRoofShape shape = ParentRoofShape;
				if( shape == null || shape.chimneys == null )
					return new BaseObjectCollList();
				return shape.chimneys;
			}
		}

		/// <summary>
		/// the surfaces of the computed roof that belong to the creases of this section
		/// </summary>
		public Poly3List Faces
		{
			get {
				Poly3List faces = new Poly3List();
				BaseRoofShape shape = ParentRoofShape;
				if( shape == null )
					return faces;
				IxreTia.Section data = SectionProperties.Data;
				foreach( Poly3 polygon in shape.GetRoofPolygons() ) {
					CyRoofSurface surface = polygon as CyRoofSurface;
					if( surface == null || surface.Crease == null )
						continue;
					RoofCrease crease = surface.Crease.CreaseDataReference as RoofCrease;
					if( crease != null && data.RoofCreases.Contains( crease ) )
						faces.Add( surface );
				}
				return faces;
			}
		}

		/// <summary>
		/// gives the creases of the section's crease elements to the kernel's section, each
		/// starting where the run of the one below ends, with its element's geometry (verges,
		/// openings)
		/// </summary>
		public void CopyValuesTo( CyRoofSection section )
		{
			double distance = 0.0;
			foreach( BaseRoofCrease creaseElement in RoofCreases ) {
				RoofCrease crease = creaseElement.CreaseProperties.Data;
				CyRoofCrease cr = crease.CreateCyRoofCrease( distance );
				creaseElement.UpdateCreaseGeometry( cr );
				section.AddCrease( cr );
				distance += crease.Projection;
			}
		}
	}
}
