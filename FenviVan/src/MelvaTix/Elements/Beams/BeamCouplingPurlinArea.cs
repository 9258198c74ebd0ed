/*
 * Models a roof area filled with coupling purlins: it turns a divider's axis layout, the roof
 * surfaces, windows and section polylines of the enclosing BaseRoofCrease into BeamCouplingPurlin
 * children, and keeps outline, front and symbol polygons for the top view. RebuildTree drives the
 * work: unless MANUEL_BEAM is set it replaces the children with the result of GetBeams, then calls
 * ConstructSolidGeometry. GetBeams first calls TransformPartToCoupOverLapPosition, which clips the
 * divider axes to the roof surfaces, builds rays around windows through CreateWindowPolyAndAxis
 * and stores each axis's clipped ranges in its Tag. It then post-processes the axes by
 * HallPurlins.TypVarValue and turns axes and window rays into beams. Axes and rays live in the
 * area's local frame and reach world coordinates through the element's transformation, while the
 * stored polygons are kept in world coordinates, so Move and Transform change them directly.
 */
namespace FenviVan.MelvaTix.Elements.Beams
{
	using Brivelin.PrilaZo;
	using Brivelin.CyVisu.Public;
	using Brivelin.CyMath.Geo3D;
	using Brivelin.CyMath;
	using System;
	using System.Drawing;
	using Brivelin.CyNcStruct.Lib3D;
	using Brivelin.CyCore.Collections;
	using Brivelin.CyCore;
	using Brivelin.CyCore.V2D;
	using Brivelin.CyGUI.Drawing;
	using Brivelin.CyAEC.Collections;
	using Brivelin.CyRoof;
	using Brivelin.CyAEC.Elements;
	using Brivelin.CyAEC.Elements.Roof;
	using Brivelin.CyMath.Collections;
	using FenviVan.MelvaTix.IxreTia;
	using FenviVan.MelvaTix.GeoTools;
	using System.Runtime.Serialization;
	using Brivelin.CyVisu;
	using Brivelin.CyNcStruct;
	using FenviVan.MelvaTix.Elements.BeamTools;
	using FenviVan.MelvaTix.Elements.Roof;
	using FenviVan.MelvaTix.Elements.Common;
	using FenviVan.MelvaTix.Tools;

	/// <summary>
	/// Serializable, but GetObjectData writes only base state, so none of the polygon fields below
	/// survive a round trip.
	/// </summary>
	[Serializable]
	public class BeamCouplingPurlinArea : AECElement, IAECTreeElement
	{
		public ToolMulti3D multiTool3D;
		/// <summary>
		/// Area outline in world coordinates, rebuilt by ConstructSolidGeometry either as the
		/// roof-surface pieces inside the divider's x range or as a single rectangle; drawn in the
		/// top view.
		/// </summary>
		public Brivelin.CyMath.Collections.Poly3List borderPolyList = new Brivelin.CyMath.Collections.Poly3List();
		/// <summary>
		/// Vertical rectangle in world coordinates over the area's x range, between the two heights
		/// worked out in ConstructSolidGeometry; the top view draws it in place of any border
		/// polygon whose plane is vertical.
		/// </summary>
		public Brivelin.CyMath.Geo3D.Poly3 frontPoly;
		/// <summary>
		/// Symbol outlines in world coordinates, drawn as open line segments with the first border
		/// polygon; emptied when the area or the field is 0.5 or narrower.
		/// </summary>
		public Brivelin.CyMath.Collections.Poly3List symbolPolyList = new Brivelin.CyMath.Collections.Poly3List();

		private CyRoofSurface mCladdingSurface = new Brivelin.CyRoof.CyRoofSurface();

		/// <summary>
		/// Scene node released in Dispose; Move shifts its 3D lines together with the polygons.
		/// </summary>
		private ISceneNode mSceneNode;
		/// <summary>
		/// Blue base material, created on the first ConstructSolidGeometry and registered in
		/// visualizationMaterials.
		/// </summary>
		private IMaterial mMaterial;
		/// <summary>
		/// The divide properties go into objectProps, where DivideProperties looks them up; trans
		/// gives the starting placement, which ConstructSolidGeometry replaces with the crease
		/// frame when the area sits under a BaseRoofCrease.
		/// </summary>
		public BeamCouplingPurlinArea( Document doc, BeamDivideProperties properties, Matrix34 trans )
			: base( doc )
		{
			objectProps.Add( properties );
			this.Transformation.Matrix = new Matrix4( trans );
		}
		//Kopierkonstruktor
		public BeamCouplingPurlinArea( BeamCouplingPurlinArea src )
			: base( src )
		{
			// Deep-copies the three polygon sets when present; the scene node, material and
			// cladding surface are not copied, so the copy starts from its field initializers and
			// makes its own material on its first construction.
			if( src.borderPolyList != null ) borderPolyList = src.borderPolyList.Clone() as Poly3List;
			if( src.frontPoly != null ) frontPoly = src.frontPoly.Clone() as Poly3;
			if( src.symbolPolyList != null ) symbolPolyList = src.symbolPolyList.Clone() as Poly3List;
		}
		/// <summary>
		/// Restores only base state, matching GetObjectData; the polygon lists start empty from
		/// their initializers and frontPoly stays null until ConstructSolidGeometry runs.
		/// </summary>
		public BeamCouplingPurlinArea( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
		}
		public override object Clone()
		{
			// The new objectGuid keeps the clone distinct from its source.
			BeamCouplingPurlinArea newBeamCouplingPurlinArea = new BeamCouplingPurlinArea( this );
			newBeamCouplingPurlinArea.objectGuid = Guid.NewGuid();
			return newBeamCouplingPurlinArea;
		}
		public override object CloneUndo()
		{
			return this.CloneWithChildren( null, true, null, true ) as BeamCouplingPurlinArea;
		}
		protected override void Dispose( bool disposing )
		{
			try
			{
				//disposing indicates, whether Disposed would be called by user or GarbageCollector
				if( disposing )
				{
					// LockDispose is cleared before the node goes to DisposeSceneNode, and the
					// field is nulled so a second Dispose skips it; the finally block runs base
					// disposal even when this throws.
					if( this.mSceneNode != null )
					{
						this.mSceneNode.LockDispose = false;
						SceneManager.DisposeSceneNode( this.mSceneNode );
						this.mSceneNode = null;
					}
				}
			}
			finally
			{
				base.Dispose( disposing );
			}
		}
		public void SetManuel( ComponentManuelFlags flag )
		{
			try
			{
				// Starting from zero means the new status holds only this flag, dropping any
				// earlier manual flags. Errors, such as DivideProperties being null, are
				// swallowed.
				int tempStatus = 0;
				FlagSet.SetFlag( ref tempStatus, (int)flag );
				this.DivideProperties.ManuelStatus = tempStatus;
			}
			catch
			{
			}
		}

		public virtual void RebuildTree( AECElement sender, Object data )
		{
			try
			{
				// Re-attaches the area to its parent's child list when it is missing there,
				// passing false for undoRedo.
				Brivelin.CyAEC.Elements.AECElement parent = this.Parent as Brivelin.CyAEC.Elements.AECElement;
				if( ( parent != null ) && ( !parent.Children.Contains( this ) ) )
					parent.AddChildElement( this, false );
				// With MANUEL_BEAM set the existing beams are kept and only the geometry is
				// rebuilt; otherwise every child is removed and replaced by the beams from
				// GetBeams. Since GetBeams runs before ConstructSolidGeometry, it uses the
				// transformation left by the previous construction or the constructor.
				if( !FlagSet.AnyFlagsSet( DivideProperties.ManuelStatus, (int)ComponentManuelFlags.MANUEL_BEAM ) )
				{
					//Zeichnungselemente l√∂schen:
					RemoveChildren();
					AECElementList list = GetBeams();
					foreach( Brivelin.CyAEC.Elements.IAECElement element in list )
					{
						Brivelin.CyAEC.Elements.AECElement child = (Brivelin.CyAEC.Elements.AECElement)element;
						this.AddChildElement( child, false );
					}
				}
				ConstructSolidGeometry();
			}
			catch( Exception ex )
			{
				// Errors are logged as fatal with the stack trace and not rethrown, so a rebuild
				// that fails midway can leave the children partly replaced.
				Logging.Log( this, ex.StackTrace, LoggingType.Fatal );
			}
		}
		public override void UpdateModified( BaseObjectEventArgs eventArgs )
		{
			try
			{
				// Only the base handling has an effect here; exceptions from it are logged instead
				// of propagated.
				base.UpdateModified( eventArgs );

				BaseObjectEventDescription desc = eventArgs.Description;
				switch( desc )
				{
					case BaseObjectEventDescription.Added:
						break;
				}
			}
			catch( Exception ex )
			{
				Logging.Log( this, ex.StackTrace, LoggingType.Fatal );
			}
		}
		public override Object GetUpdateData( TreeMutationReason reason )
		{
			TreeMutationReason flags = reason;
			// A move yields null as update data; every other reason hands back this element.
			switch( flags )
			{
				case TreeMutationReason.Move:
					return null;

				default:
					return this;
			}
		}
		public override void InitDelegates( TreeMutationReason reason )
		{
			// Delegate routing only changes inside a BaseRoofCrease; elsewhere the base setup
			// applies for every reason.
			BaseRoofCrease surface = FindParent( typeof( BaseRoofCrease ) ) as BaseRoofCrease;

			if( surface != null )
			{
				TreeMutationReason flags = reason;
				switch( flags )
				{
					case TreeMutationReason.Default:
						base.InitDelegates( reason );
						return;
					case TreeMutationReason.Resize:
						// On resize, update and rebuild go to the enclosing BaseRoofShape when
						// there is one, else to the crease.
						BaseRoofShape rs = surface.FindParent( typeof( BaseRoofShape ) ) as BaseRoofShape;
						this.Tree.SetUndoEntryDelegate = this;
						if( rs != null )
						{
							this.Tree.SetUpdateDelegates = rs;
							this.Tree.SetRebuildDelegates = rs;
						}
						else
						{
							this.Tree.SetUpdateDelegates = surface;
							this.Tree.SetRebuildDelegates = surface;
						}
						this.Tree.SetTransformedTreeDelegate = null;
						this.Tree.SetGetUpdateDataDelegate = this;
						return;
				}
				// Reasons other than Default and Resize route update and rebuild to the crease. In
				// both custom branches the undo entry and update data come from this element and
				// no transformed-tree delegate is set.
				this.Tree.SetUndoEntryDelegate = this;
				this.Tree.SetUpdateDelegates = surface;
				this.Tree.SetRebuildDelegates = surface;
				this.Tree.SetTransformedTreeDelegate = null;
				this.Tree.SetGetUpdateDataDelegate = this;
			}
			else
				base.InitDelegates( reason );
		}

		public override bool IsMutableBy( Modifications modification )
		{
			// Accepts a modification only when its flags include POINT.
			if( FlagSet.AnyFlagsSet( modification, Modifications.POINT ) )
				return true;
			return false;
		}
		public override void OnReconstructSolidGeometry()
		{
			base.OnReconstructSolidGeometry();
			// Under a BaseRoofCrease only the base handling runs here; RebuildTree ends with
			// ConstructSolidGeometry.
			if( FindParent( typeof( BaseRoofCrease ) ) is BaseRoofCrease surface )
				return;
			this.ConstructSolidGeometry();
		}

		public override int AddChildElement( Brivelin.CyAEC.Elements.IAECElement childElement, bool undoRedo )
		{
			int result = base.AddChildElement( childElement, undoRedo );
			// Structural node children get their solid geometry built as soon as they are
			// attached.
			if( childElement is AECNcNodeElement structNode )
			{
				structNode.ConstructSolidGeometry();
			}
			return result;
		}

		/// <summary>
		///  sortiert nach y-Werten (Shellsort)
		/// </summary>
		/// <param name="a"></param>
		internal void SortLine3ListByX2( Line3List a )
		{
			// Sorts in place by p1.y ascending, with gaps size/2, size/4 and so on down to 1; for
			// 5 lines the gaps are 2 then 1. Lists of fewer than two lines stay as they are
			// because the first gap is 0.
			int size = a.Count;
			int i = 0, j = 0, k = 0;
			Line3 temp = null;

			for( i = size / 2; i > 0; i /= 2 )
			{
				for( j = i; j < size; j++ )
				{
					for( k = j - i; k >= 0 && a[k].p1.y > a[k + i].p1.y; k -= i )
					{
						temp = a[k];
						a[k] = a[k + i];
						a[k + i] = temp;
					}
				}
			}
		}
		/// <summary>
		///  sortiert nach x-Werten (Shellsort)
		/// </summary>
		/// <param name="a"></param>
		internal void SortLine3ListByX3( Line3List a )
		{
			// Same gap sequence as SortLine3ListByX2 but keyed on p1.x; CreateWindowPolyAndAxis
			// relies on this left-to-right order when it looks up the axes on either side of a
			// window.
			int size = a.Count;
			int i = 0, j = 0, k = 0;
			Line3 temp = null;

			for( i = size / 2; i > 0; i /= 2 )
			{
				for( j = i; j < size; j++ )
				{
					for( k = j - i; k >= 0 && a[k].p1.x > a[k + i].p1.x; k -= i )
					{
						temp = a[k];
						a[k] = a[k + i];
						a[k + i] = temp;
					}
				}
			}
		}

		/// <summary>
		/// Builds a rectangle around a roof window: b takes the window origin into the crease
		/// frame, the rectangle is laid out there at z = 0, and a, when given, maps the corners
		/// back.
		/// </summary>
		private Poly3 CreatePolyWindow( BaseRoofCrease crease, Matrix34 a, Matrix34 b, BaseRoofWindow c )
		{
			try
			{
				FenviVan.MelvaTix.IxreTia.HallPurlins hallPurlin = crease.CreaseProperties.Data.HallPurlins;
				double width = hallPurlin.PurlinWidth;
				double height = hallPurlin.PurlinHeight;

				double size = 0.02;         //Der Leibungsabstand von Fenstern.

				// Each side gets the reveal distance twice, once here and once through extraSize,
				// so the rectangle exceeds the window by 0.04 on every side.
				double left = 0, right = 0, down = 0, up = 0;

				left += size;
				up += size;
				right += size;
				down += size;

				Vector3 pos = new Vector3( c.Transformation.Matrix.Origin );
				Vector3 localPos = b.MultPoint( pos );
				double extraSize = size;
				double extraHorizSize = c.Width / 2 + extraSize;
				double extraVertSize = c.Height / 2 + extraSize;
				Poly3 winRec = new Poly3();
				// Example: a 1.0 by 1.2 window centred at local (3, 2) gives x from 3 - 0.5 - 0.04
				// = 2.46 to 3.54 and y from 2 - 0.6 - 0.04 = 1.36 to 2.64.
				Vector3 LowerLeft = new Vector3( localPos.x - extraHorizSize - left, localPos.y - extraVertSize - up, 0 );
				Vector3 LowerRight = new Vector3( localPos.x + extraHorizSize + right, localPos.y - extraVertSize - up, 0 );
				Vector3 UpperRight = new Vector3( localPos.x + extraHorizSize + right, localPos.y + extraVertSize + down, 0 );
				Vector3 UpperLeft = new Vector3( localPos.x - extraHorizSize - left, localPos.y + extraVertSize + down, 0 );
				// With a the corners come back into world coordinates; with null they stay in b's
				// frame.
				if( a != null )
				{   // world coordinates
					winRec.Points.Add( a.MultPoint( LowerLeft ) );
					winRec.Points.Add( a.MultPoint( LowerRight ) );
					winRec.Points.Add( a.MultPoint( UpperRight ) );
					winRec.Points.Add( a.MultPoint( UpperLeft ) );
				}
				else
				{
					winRec.Points.Add( LowerLeft );
					winRec.Points.Add( LowerRight );
					winRec.Points.Add( UpperRight );
					winRec.Points.Add( UpperLeft );
				}
				return winRec;
			}
			catch( Exception ex )
			{
				// Errors are logged and give null; CreateWindowPolyAndAxis then skips that window
				// in its own catch.
				Logging.Log( null, ex.StackTrace, LoggingType.Fatal );
				return null;
			}

		}

		/// <summary>
		/// Produces two outputs in the area frame: rays gets horizontal rays along the top and
		/// bottom of each window opening, extended to the neighbouring axes, plus vertical rays
		/// along the sides; winPolyList gets the extended openings that
		/// TransformPartToCoupOverLapPosition later clips the axes against. Returns false only when
		/// an error occurs, and then with no rays.
		/// </summary>
		private bool CreateWindowPolyAndAxis( Matrix34 matrix, Matrix34 invMatrix, Line3List axis, RayXYZArray rays, Poly3List winPolyList )
		{
			try
			{
				// The rays are cleared first, while winPolyList is only appended to. With no axes
				// there is nothing to align to and the method succeeds without rays.
				rays.Rays.Clear();
				if( axis == null || axis.Count < 1 )
				{
					return true;
				}
				// Every ray is placed at the height of the first axis.
				double z = axis[0].p1.z;
				BaseRoofCrease crease = this.FindParent( typeof( BaseRoofCrease ) ) as BaseRoofCrease;
				FenviVan.MelvaTix.IxreTia.Crease creaseParam = crease.CreaseProperties.Data;
				// CreatePolyWindow uses matrix2, the inverse of the crease matrix, to bring the
				// window origin into the crease frame and matrix1 to return the corners.
				Matrix34 matrix1 = creaseParam.GetMatrix();
				Matrix34 matrix2 = Matrix34.Invert( matrix1 );

				if( ( creaseParam.RoofWindowList == null || creaseParam.RoofWindowList.Count < 1 ) && ( crease.ParentSectionElement.Polylines.Count < 1 ) )
					return true;

				// A separate list is sorted so the neighbour search below runs left to right.
				Line3List axisLine = new Line3List( axis );
				SortLine3ListByX3( axisLine );

				Poly3List windPolyList = new Poly3List();
				if( creaseParam.RoofWindowList != null )
				{
					foreach( BaseRoofWindow win in creaseParam.RoofWindowList )
					{
						try
						{
							// Each window rectangle is mapped into the area frame with invMatrix
							// and tagged with its window; a window that throws is skipped alone.
							Poly3 polyWin = CreatePolyWindow( crease, matrix1, matrix2, win );
							Poly3 polyWinGlobal = new Poly3();
							foreach( Vector3 v in polyWin.Points )
								polyWinGlobal.Points.Add( invMatrix.MultPoint( v ) );
							polyWinGlobal.Tag = win;
							windPolyList.Add( polyWinGlobal );
						}
						catch
						{
						}
					}
				}

				// Section polylines become openings too, moved into the area frame and shifted
				// along x by the horizontal run of the roof slope up to this height.
				if( crease.ParentSectionElement.Polylines.Count > 0 )
				{
					double level = crease.CreaseProperties.Data.GetLevelZ();
					// Example: z = 0.2, level = 3 and a pitch of 0.3 give offsetX = 3.2 *
					// sin(0.3), about 0.946.
					double offsetX = ( z + level ) * Math.Sin( creaseParam.Pitch );

					Matrix34 moveMatrix = invMatrix * Matrix34.Translation( offsetX, 0, 0 );

					foreach( Poly3 poly in crease.ParentSectionElement.Polylines )
					{
						Poly3 newPoly = new Poly3();
						foreach( Vector3 v in poly.Points )
							newPoly.Points.Add( moveMatrix.MultPoint( v ) );
						newPoly.Tag = poly.Tag;
						// The opening is replaced by its bounding box, widened 0.05 on each side
						// in y and stretched at max x by z * sin(pitch); only the first four
						// points are rewritten, so each polyline needs at least four.
						BBox3 newBBox =
							newPoly.GetBBox();
						newBBox.min.y -= 0.05;
						newBBox.max.y += 0.05;
						newBBox.max.x += z * Math.Sin( creaseParam.Pitch );

						newPoly.Points[0].x = newBBox.min.x;
						newPoly.Points[0].y = newBBox.min.y;

						newPoly.Points[1].x = newBBox.max.x;
						newPoly.Points[1].y = newBBox.min.y;

						newPoly.Points[2].x = newBBox.max.x;
						newPoly.Points[2].y = newBBox.max.y;

						newPoly.Points[3].x = newBBox.min.x;
						newPoly.Points[3].y = newBBox.max.y;

						windPolyList.Add( newPoly );
					}
				}

				FenviVan.MelvaTix.IxreTia.HallPurlins hallPurlin = crease.CreaseProperties.Data.HallPurlins;
				double width = hallPurlin.PurlinWidth;
				double halfWidth = 0.5 * width;

				//überlappende polygone vereinigen.
				//Zwischen den einzelnen Fenstern soll ein "Abstand" gelassen werden,
				//jedoch immer den Achsbreiten berücksichtiget werden, um verbotene Achsen zu vermeiden.
				foreach( Poly3 win in windPolyList )
				{
					// The box is widened by half a purlin width in y and the first four points are
					// rewritten in place, so the entry in windPolyList changes too; only the clone
					// winCopy receives the x extension below.
					BBox3 bb = win.GetBBox();
					bb.min.y -= halfWidth;
					bb.max.y += halfWidth;
					win.Points[0].x = bb.min.x;     //Ausdelenen des Polys in Y-Richtung um die halbe Achsbreite.
					win.Points[0].y = bb.min.y;
					win.Points[1].x = bb.max.x;
					win.Points[1].y = bb.min.y;
					win.Points[2].x = bb.max.x;
					win.Points[2].y = bb.max.y;
					win.Points[3].x = bb.min.x;
					win.Points[3].y = bb.max.y;
					Poly3 winCopy = win.Clone() as Poly3;

					// prev3 is the axis just before the first axis whose right face passes
					// bb.min.x, and next3 is the first axis whose left face passes bb.max.x.
					// Example: width 0.1, axes at x = 0, 2, 4 and a box from 2.5 to 3.2: the axis
					// at 4 is the first with 4.05 > 2.5, so prev3 is the axis at 2; 3.95 > 3.2
					// makes next3 the axis at 4.
					Line3 prev3 = null, next3 = null;
					for( int i = 0; i < axisLine.Count; i++ )
					{
						Line3 line = axisLine[i];
						double testMinX = line.p1.x + 0.5 * width - 1e-8;
						if( prev3 == null && testMinX > bb.min.x && i > 0 )
							prev3 = axisLine[i - 1];
						testMinX = line.p1.x - 0.5 * width - 1e-8;
						if( next3 == null && testMinX > bb.max.x )
							next3 = axisLine[i];
					}

					// The gaps run from the prev3 right face to the box and from the box to the
					// next3 left face, never below zero. In the example prevDif = 2.5 - 2.05 =
					// 0.45 and nextDif = 3.95 - 3.2 = 0.75, so winCopy spans 2.05 to 3.95.
					double prevDif = 0, nextDif = 0;
					int coupOverLap = hallPurlin.TypVarValue;
					switch( coupOverLap )
					{
						case 0:
							if( prev3 != null )
								prevDif = Math.Max( 0, bb.min.x - ( prev3.p1.x + 0.5 * width ) );
							if( next3 != null )
								nextDif = Math.Max( 0, ( next3.p1.x - 0.5 * width ) - bb.max.x );
							break;
						case 1:
						default:
							if( prev3 != null )
								prevDif = Math.Max( 0, bb.min.x - ( prev3.p1.x + 0.5 * width ) );
							if( next3 != null )
								nextDif = Math.Max( 0, ( next3.p1.x - 0.5 * width ) - bb.max.x );
							break;
					}
					// Gaps of 0.0001 or less leave the side unchanged; a missing neighbour also
					// leaves it unextended.
					if( prevDif > 0.0001 )
					{
						winCopy.Points[0].x = bb.min.x - prevDif;       //links unten
						winCopy.Points[3].x = winCopy.Points[0].x;
					}
					if( nextDif > 0.0001 )
					{
						winCopy.Points[1].x = bb.max.x + nextDif;       //rechts unten
						winCopy.Points[2].x = winCopy.Points[1].x;
					}

					winPolyList.Add( winCopy );
				}

				// Overlapping extended openings are merged; when the union changes the count,
				// every result is replaced by its bounding rectangle at z = 0.
				Poly3List winPolyListUnion = Poly3W.Union( winPolyList );

				if( winPolyListUnion != null && winPolyListUnion.Count != winPolyList.Count )
				{
					winPolyList.Clear();
					foreach( Poly3 poly in winPolyListUnion )
					{
						BBox3 newBBox = poly.GetBBox();
						Poly3 newPoly = new Poly3();

						newPoly.Points.Add( new Vector3( newBBox.min.x, newBBox.min.y, 0 ) );
						newPoly.Points.Add( new Vector3( newBBox.max.x, newBBox.min.y, 0 ) );
						newPoly.Points.Add( new Vector3( newBBox.max.x, newBBox.max.y, 0 ) );
						newPoly.Points.Add( new Vector3( newBBox.min.x, newBBox.max.y, 0 ) );

						winPolyList.Add( newPoly );
					}
				}

				// Same merge for the unextended openings, which feed the vertical rays.
				Poly3List polyList = Poly3W.Union( windPolyList );

				if( polyList != null && polyList.Count != windPolyList.Count )
				{
					windPolyList.Clear();
					foreach( Poly3 poly in polyList )
					{
						BBox3 newBBox = poly.GetBBox();
						Poly3 newPoly = new Poly3();

						newPoly.Points.Add( new Vector3( newBBox.min.x, newBBox.min.y, 0 ) );
						newPoly.Points.Add( new Vector3( newBBox.max.x, newBBox.min.y, 0 ) );
						newPoly.Points.Add( new Vector3( newBBox.max.x, newBBox.max.y, 0 ) );
						newPoly.Points.Add( new Vector3( newBBox.min.x, newBBox.max.y, 0 ) );

						windPolyList.Add( newPoly );
					}
				}

				// Each extended opening gets two horizontal rays half a purlin width inside its
				// top and bottom edges.
				foreach( Poly3 win in winPolyList )
				{
					BBox3 bb = win.GetBBox();

					RayXYZ ray = null, ray2 = null;
					if( win.Points.Count > 3 )
					{
						double d0 = bb.min.x, d1 = bb.Width;
						int coupOverLap = hallPurlin.TypVarValue;
						switch( coupOverLap )
						{
							case 0:
								// For TypVarValue 0 the rays start half a width before the
								// extended left edge, which is the centre of prev3 when the
								// opening was extended, and are a full width longer, reaching the
								// centre of next3 in the same way.
								double shift = 0.5 * width;
								ray = new RayXYZ( false, new Vector3( d0 - shift, bb.max.y - shift, z ), new Vector3( d1 + 2 * shift, 0, 0 ) );
								ray2 = new RayXYZ( false, new Vector3( d0 - shift, bb.min.y + shift, z ), new Vector3( d1 + 2 * shift, 0, 0 ) );
								break;
							case 1:
							default:
								ray = new RayXYZ( false, new Vector3( d0, bb.max.y - 0.5 * width, z ), new Vector3( d1, 0, 0 ) );
								ray2 = new RayXYZ( false, new Vector3( d0, bb.min.y + 0.5 * width, z ), new Vector3( d1, 0, 0 ) );
								break;
						}

						rays.Rays.Add( ray );
						rays.Rays.Add( ray2 );
					}
				}

				// Each unextended opening gets vertical rays on its left and right x edges,
				// starting one purlin width above min.y and two widths shorter than bb.Depth;
				// openings too short for that get none.
				foreach( Poly3 win in windPolyList )
				{
					BBox3 bb = win.GetBBox();

					RayXYZ ray = null, rayLeft = null;
					if( win.Points.Count > 3 )
					{
						double shift = 1 * width;
						double X = bb.min.y + shift;
						double Y = bb.Depth - 2 * shift;
						if( Y > 0.0001 )
						{
							rayLeft = new RayXYZ( false, new Vector3( bb.min.x, X, z ), new Vector3( 0, Y, 0 ) );
							ray = new RayXYZ( false, new Vector3( bb.max.x, X, z ), new Vector3( 0, Y, 0 ) );
							rays.Rays.Add( rayLeft );
							rays.Rays.Add( ray );
						}
					}
				}
				return true;
			}
			catch
			{
				// On any error the rays are dropped so the caller gets none at all.
				rays.Rays.Clear();
				return false;
			}
		}
		/// <summary>
		/// Erzeugt die Koppelpfetten aus den Pfettenachsen und den Fensterachsen
		/// </summary>
		/// <returns>Koppelpfetten</returns>
		public AECElementList GetBeams()
		{
			try
			{
				// Returns one BeamCouplingPurlin per processed axis and per remaining window ray,
				// or null after logging an error.
				AECElementList pBeamList = new AECElementList();
				ParamFieldDivider divider = DivideProperties.Divider;
				// Falls back to fresh free-timber properties when the application has none
				// registered for BeamCouplingPurlin; every beam below works on its own clone.
				BaseNcBeamProperties baseProps = (BaseNcBeamProperties)Application.BaseProps.FindBaseProperties( typeof( BeamCouplingPurlin ), 0 );
				if( baseProps == null )
					baseProps = new BaseNcBeamProperties( typeof( BeamCouplingPurlin ), eNcBeamTypes.FreeTimber, true );

				BaseRoofCrease crease = this.FindParent( typeof( BaseRoofCrease ) ) as BaseRoofCrease;

				Matrix34 globalMatrix, invGlobalMatrix;
				Line3List axisList;
				RayXYZArray winRayList;
				// Sets the area-to-world matrix, its inverse, the axes clipped to the roof
				// surfaces with their clipped ranges in each Tag, and the window rays.
				TransformPartToCoupOverLapPosition( divider, crease, out globalMatrix, out invGlobalMatrix, out axisList, out winRayList );

				try
				{
					if( crease != null )
					{
						HallPurlins hallPurlin = crease.CreaseProperties.Data.HallPurlins;
						if( hallPurlin != null )
						{
							RayXYZArray purlinRays = new RayXYZArray();
							// The crease's purlin rays are brought into the area frame, keeping
							// their tags, which PostProcessing2 reads as RafterCutInfo.
							foreach( RayXYZ ray in crease.purlinRays.Rays )
							{
								Vector3 org = invGlobalMatrix.MultPoint( ray.Org );
								Vector3 end = invGlobalMatrix.MultPoint( ray.End );
								purlinRays.Add( new RayXYZ( true, org, end, ray.Tag ) );
							}
							RoofStaticalStructure.DecreaseAxisToMaxSize( purlinRays );
							// TypVarValue picks the layout: 0 splits each axis at the purlin rays
							// into staggered, overlapping pieces; 2 cuts each axis into pieces
							// between purlin rays, shortened by half the rafter width at each end;
							// any other value only splits axes into their clipped ranges.
							switch( hallPurlin.TypVarValue )
							{
								case 0:
									axisList = PostProcessing3( hallPurlin, purlinRays, axisList );
									break;
								case 2:
									axisList = PostProcessing1( purlinRays, axisList );
									break;
								default:
									// An axis with more than one clipped range becomes one line
									// per range, keeping the profile tag at p1; the others pass
									// unchanged.
									Line3List splitAxisList = new Line3List();
									foreach( Line3 axLine in axisList )
									{
										RayXYZArray axisInfo = axLine.Tag as RayXYZArray;
										if( axisInfo == null || axisInfo.Rays.Count <= 1 )
										{
											splitAxisList.Add( axLine );
										}
										else
										{
											foreach( RayXYZ ray in axisInfo.Rays )
											{
												Line3 line = new Line3( ray.Org.Clone() as Vector3, ray.End );
												line.p1.Tag = axLine.p1.Tag;
												splitAxisList.Add( line );
											}
										}
									}
									axisList = splitAxisList;
									break;
							}
						}
					}
				}
				catch( Exception ex )
				{
					Logging.Log( this, ex.StackTrace, LoggingType.Fatal );
				}

				//Fensterachsen entfernen, die auf einer Pfettenachse liegen
				if( winRayList.Rays.Count > 0 )
				{
					double purlinWidth = crease.CreaseProperties.Data.HallPurlins.PurlinWidth;
					RayXYZArray removeList = new RayXYZArray();
					foreach( RayXYZ ray in winRayList.Rays )
					{
						// Only vertical window rays are tested. A ray is dropped when an axis lies
						// within one purlin width in x and both ray ends project strictly inside
						// that axis, since a beam there would duplicate the axis beam.
						if( Math.Abs( ray.Dir.x ) > 1e-6 )
							continue;
						foreach( Line3 axLine in axisList )
						{
							double dist = Math.Abs( ray.Org.x - axLine.p1.x );
							if( dist > purlinWidth )
								continue;
							Vector3 p1 = axLine.PerpendicularPoint( ray.Org );
							Vector3 p2 = axLine.PerpendicularPoint( ray.End );
							double lamda1 = axLine.GetLambdaPerpendicular( p1 );
							double lamda2 = axLine.GetLambdaPerpendicular( p2 );
							if( lamda1 > 1e-5 && lamda1 < axLine.Length - 1e-5 && lamda2 > 1e-5 && lamda2 < axLine.Length - 1e-5 && !removeList.Rays.Contains( ray ) )
								removeList.Add( ray );
						}
					}
					foreach( RayXYZ ray in removeList.Rays )
						winRayList.Rays.Remove( ray );
				}

				//Querachsen an den Pfettenachsen kürzen
				if( winRayList.Rays.Count > 1 )
				{
					foreach( RayXYZ ray in winRayList.Rays )
					{
						if( Math.Abs( ray.Dir.y ) > 1e-6 )
							continue;
						foreach( Line3 axLine in axisList )
						{
							Vector3 profile = axLine.p1.Tag as Vector3;
							if( profile == null )
								continue;
							// Horizontal rays ending inside an axis profile are trimmed to its
							// faces. Example: axis at x = 2 with profile width 0.1 has its right
							// face at 2.05; a ray starting at 2.0 gives startDif = -0.05, so its
							// start moves to 2.05 and Dir.x shrinks by 0.05. The y tests assume
							// p1.y < p2.y.
							double startDif = ray.Org.x - ( axLine.p1.x + 0.5 * profile.y );
							if( Math.Abs( startDif ) < profile.y + 1e-5 && ray.Org.y > axLine.p1.y && ray.Org.y < axLine.p2.y && startDif < 0 )
							{
								ray.Org.x = axLine.p1.x + 0.5 * profile.y;
								ray.Dir.x += startDif;
							}
							// At the far end the overshoot past the left face, for example 4.0
							// against 3.95, shortens Dir.x by 0.05.
							double endDif = axLine.p1.x - 0.5 * profile.y - ray.End.x;
							if( Math.Abs( endDif ) < profile.y + 1e-5 && ray.End.y > axLine.p1.y && ray.End.y < axLine.p2.y && endDif < 0 )
							{
								ray.Dir.x += endDif;
							}
						}
					}
				}

				foreach( Line3 axLine in axisList )
				{
					BaseNcBeamProperties beamProps = baseProps.Clone() as BaseNcBeamProperties;
					// The axis profile tag carries width in y and height in z; without it the base
					// sizes stay.
					Vector3 profile = axLine.p1.Tag as Vector3;
					if( profile != null )
					{
						beamProps.Width = profile.y;
						beamProps.Height = profile.z;
					}
					beamProps.AxisPosture = eAxisPosture.Bottom;
					// The beam frame is built in the area frame from the two axis ends and then
					// carried into world coordinates.
					Matrix34 beamMatrix = Matrix34.FromTwoPoints( axLine.p1, axLine.p2 ) * globalMatrix;
					BaseNcBeam beam = new BeamCouplingPurlin( this.Document, beamMatrix, axLine.Length, beamProps );
					pBeamList.Add( beam );
				}

				foreach( RayXYZ ray in winRayList.Rays )
				{
					BaseNcBeamProperties beamProps = baseProps.Clone() as BaseNcBeamProperties;
					// Window-ray beams always take the crease purlin size, since rays carry no
					// profile.
					beamProps.Width = crease.CreaseProperties.Data.HallPurlins.PurlinWidth;
					beamProps.Height = crease.CreaseProperties.Data.HallPurlins.PurlinHeight;
					beamProps.AxisPosture = eAxisPosture.Bottom;
					Matrix34 beamMatrix = Matrix34.FromTwoPoints( ray.Org, ray.End ) * globalMatrix;
					BaseNcBeam beam = new BeamCouplingPurlin( this.Document, beamMatrix, ray.Dir.Length, beamProps );
					pBeamList.Add( beam );
				}
				return pBeamList;
			}
			catch( Exception ex )
			{
				Logging.Log( this, ex.StackTrace, LoggingType.Fatal );
				return null;
			}
		}

		#region BeamGenerations
		/// <summary>
		/// Collects the roof surfaces under the crease in the area frame, gets the divider's axes
		/// clipped to them and the window rays, then fills each axis Tag with the parts of that
		/// axis that survive clipping against the surfaces and the extended window openings.
		/// </summary>
		internal void TransformPartToCoupOverLapPosition( ParamFieldDivider divider, BaseRoofCrease crease, out Matrix34 localAxMatrix, out Matrix34 invGlobalAxMatrix, out Line3List unCorrAxis, out RayXYZArray windPolyList )
		{
			windPolyList = new RayXYZArray();
			// The element transformation maps the area frame to world; its inverse is only set
			// when there is a crease.
			localAxMatrix = base.Transformation.Matrix.GetMatrix34();
			Matrix34 identity = new Matrix34();
			Poly3List polyList = new Poly3List();

			invGlobalAxMatrix = null;
			if( crease != null )
			{//falls bei einem Schnee bzw. Windgitter das erste mal das Berechnungsmodel
				//bis zu den Pfetten aufgebaut wird, sind die Pfetten noch nicht bodenleistenfrei
				//und Dachfl√§chen werden ausgeschnitten

				invGlobalAxMatrix = Matrix34.Invert( localAxMatrix );
				BaseObjectCollList lst = crease.FindChildren( typeof( BaseRoofSurface ), false );
				foreach( BaseRoofSurface surface in lst )
				{
					CyRoofSurface localSurface = surface.GetRoofSurface( invGlobalAxMatrix );
					if( localSurface != null )
						polyList.Add( localSurface );
				}
				// The crease cladding surfaces are built on demand when still missing.
				if( crease.CladdingSurfaces == null )
					crease.GetCladdingSurface();
			}
			// The surfaces are already in the area frame, so the divider works with an identity
			// matrix.
			unCorrAxis = divider.GetBeamAxisList( identity, polyList );
			Poly3List winPolyList = new Poly3List();
			CreateWindowPolyAndAxis( localAxMatrix, invGlobalAxMatrix, unCorrAxis, windPolyList, winPolyList );       //Postprocessing wegen Wellblechdeck und Fenstern

			// Every axis Tag is reset to an empty ray array after the window rays are built,
			// replacing whatever tag the divider set.
			foreach( Line3 axLine in unCorrAxis )
			{
				axLine.Tag = new RayXYZArray();
			}
			//Postprocessing wegen Wellblechdeck und Fenstern
			if( winPolyList.Count > 0 && unCorrAxis.Count > 0 )
			{
				// Each axis is wrapped as a ray tagged with its line, so the clipped pieces can be
				// traced back to their source axis below.
				double z0 = unCorrAxis[0].p1.z;
				RayXYZArray axisRays = new RayXYZArray();        //elementzuordnung aus Stapelliste des IxreTia-Schnitts
				foreach( Line3 axLine in unCorrAxis )
					axisRays.Add( new RayXYZ( true, axLine.p1, axLine.p2, axLine ) );

				RayXYZArray axisRays2 = new RayXYZArray();        //elementzuordnung aus Stapelliste des IxreTia-Schnitts
				foreach( Poly3 poly in polyList )
				{
					CyRoofSurface zuschnitSurface = (CyRoofSurface)poly;
					RayXYZArray axisRays3 = AxisClipping.ClippAxisList( axisRays, zuschnitSurface, winPolyList );
					if( axisRays3 != null )
						axisRays2.AddRange( axisRays3 );
				}

				foreach( RayXYZ ray in axisRays2.Rays )
				{
					// Clipped rays are put back at the first axis's height before being stored on
					// their axis.
					ray.Org.z = z0;
					Line3 axLine = ray.Tag as Line3;
					( (RayXYZArray)axLine.Tag ).Add( ray );
				}
			}
		}
		/// <summary>
		/// Applies PostProcessing2 to each axis and collects all resulting pieces in order.
		/// </summary>
		private Line3List PostProcessing1( RayXYZArray rays, Line3List tempList )
		{
			Line3List axisList = new Line3List();
			foreach( Line3 axLine in tempList )
			{
				PostProcessing2( rays, axisList, axLine );
			}
			return axisList;
		}
		/// <summary>
		/// Cuts the axis at every purlin ray it crosses and shortens each piece at each end by half
		/// the width of the rafter behind that crossing, if the ray carries RafterCutInfo. Example:
		/// a 3.0 piece between two rafters of width 0.12 becomes 2.88. Pieces left shorter than
		/// 1e-4 are dropped.
		/// </summary>
		private void PostProcessing2( RayXYZArray rays, Line3List axisList, Line3 axLine )
		{
			Line3List tmpList = new Line3List();
			Line3List clippedAxisList = mClippAxisList( axLine, rays );
			foreach( Line3 clippAxLine in clippedAxisList )
			{
				double hallLength1 = 0, hallLength2 = 0;

				RayXYZ ray1 = clippAxLine.p1.Tag as RayXYZ;
				RayXYZ ray2 = clippAxLine.p2.Tag as RayXYZ;
				if( ray1 != null )
				{
					RoofStatics.RafterCutInfo info = ray1.Tag as RoofStatics.RafterCutInfo;
					if( info != null )
						hallLength1 = info.parentBeam.BeamProperties.Width * 0.5;
				}
				if( ray2 != null )
				{
					RoofStatics.RafterCutInfo info = ray2.Tag as RoofStatics.RafterCutInfo;
					if( info != null )
						hallLength2 = info.parentBeam.BeamProperties.Width * 0.5;
				}
				if( CutRect( clippAxLine, hallLength1, hallLength2 ) )//jede halbe Achsl√§nge wieder abziehen am Anfang und Ende
				{
					clippAxLine.p1.Tag = axLine.p1.Tag;
					tmpList.Add( clippAxLine );
				}
			}
			//filtern nach defekten Achslinien
			RayXYZArray axisInfo = axLine.Tag as RayXYZArray;
			// With at most one clipped range the pieces are kept as they are; otherwise
			// PostProcessing4 limits them to the ranges.
			if( axisInfo == null || axisInfo.Rays.Count <= 1 )
			{
				axisList.AddRange( tmpList );
				return;
			}
			PostProcessing4( axLine, axisList, tmpList, axisInfo );
		}

		/// <summary>
		/// With fewer than three purlin rays, or fewer than two crossings, the axis is returned
		/// unchanged. Otherwise one piece is built per pair of crossed rays, shifted alternately to
		/// either side of the axis and overlapping its neighbours, then limited to the clipped
		/// ranges when there is more than one.
		/// </summary>
		private Line3List PostProcessing3( HallPurlins hallPurlin, Line3 axis2, RayXYZArray rays )
		{
			// Schnittfeststellung
			Line3List axisList = new Line3List();
			if( rays.Count < 3 )
			{
				axisList.Add( axis2 );
				return axisList;
			}

			Vector3List clippedVerticalAxis;
			double z;

			mClippAxisList( axis2, rays, out clippedVerticalAxis, out z );

			int firstNonNullPoint = -1;
			for( int i = 0; i < clippedVerticalAxis.Count && firstNonNullPoint < 0; i++ )
			{
				if( clippedVerticalAxis[i].Tag is RayXYZ )
					firstNonNullPoint = i;
			}
			int lastNonNullPoint = -1;
			// The loop stops before index 0, which is the axis start and never carries a ray tag.
			for( int i = clippedVerticalAxis.Count - 1; i > 0 && lastNonNullPoint < 0; i-- )
			{
				if( clippedVerticalAxis[i].Tag is RayXYZ )
					lastNonNullPoint = i;
			}
			// Equal indices mean one crossing, or none when both are -1.
			if( firstNonNullPoint == lastNonNullPoint )
			{
				axisList.Add( axis2 );
				return axisList;
			}

			int indOfFirstRay = rays.Rays.IndexOf( clippedVerticalAxis[firstNonNullPoint].Tag );
			int indOfLastRay = rays.Rays.IndexOf( clippedVerticalAxis[lastNonNullPoint].Tag );
			if( indOfFirstRay < 0 || indOfLastRay < 0 || indOfLastRay - indOfFirstRay < 1 )
			{
				axisList.Add( axis2 );
				return axisList;
			}
			Line3List axis8 = new Line3List();
			for( int i = indOfFirstRay; i < indOfLastRay; i++ )
			{
				// Even pieces shift by +half the beam width, odd ones by -half. Example:
				// mBeamWidth 0.1 gives +0.05, -0.05, +0.05 and so on, staggering the pieces.
				double translation = DivideProperties.Divider.mBeamWidth * 0.5 * ( 1.0 - 2.0 * ( i % 2 ) );
				// index1 adds the offset from the first crossed ray to the first crossing point
				// index, so this relies on the sorted crossing points lining up with the ray order
				// in rays.
				int index1 = firstNonNullPoint + i - indOfFirstRay;
				int index2 = index1 + 1;
				Vector3 p1 = new Vector3( clippedVerticalAxis[index1].x + translation, clippedVerticalAxis[index1].y, z );
				Vector3 p2 = new Vector3( clippedVerticalAxis[index2].x + translation, clippedVerticalAxis[index2].y, z );

				// The first piece starts at the axis start and the last ends at the axis end
				// instead of at the outer crossings.
				if( i == indOfFirstRay )
					p1.y = clippedVerticalAxis[0].y;
				if( i == indOfLastRay - 1 )
					p2.y = clippedVerticalAxis[clippedVerticalAxis.Count - 1].y;

				// Interior ends reach CouplingOverlapping past each crossing in y, so neighbouring
				// pieces share twice that length. Example: an overlap of 0.5 gives 1.0 of shared
				// length around each inner rafter.
				if( i < indOfLastRay - 1 ) p2.y += hallPurlin.CouplingOverlapping;
				if( i > indOfFirstRay ) p1.y -= hallPurlin.CouplingOverlapping;
				p1.Tag = axis2.p1.Tag;
				axis8.Add( new Line3( p1, p2 ) );
			}

			RayXYZArray axisInfo = axis2.Tag as RayXYZArray;
			if( axisInfo == null || axisInfo.Rays.Count <= 1 )
			{
				return axis8;
			}

			//Korrektur des Achsschnittes auf das Einh√ºllungsrechteck
			PostProcessing4( axis2, axisList, axis8, axisInfo );
			return axisList;
		}

		/// <summary>
		/// Limits candidate pieces to the clipped ranges in axisInfo. A piece lying inside one
		/// range is kept whole; otherwise the range's projection onto the piece is added, or the
		/// part from the piece's start to the range end, or from the range start to the piece's
		/// end. Pieces shorter than nk are dropped, and the y tests assume ranges run from Org.y up
		/// to End.y.
		/// </summary>
		private static void PostProcessing4( Line3 axis2, Line3List axisList, Line3List axis8, RayXYZArray axisInfo )
		{
			//Achsen mit einer maximalen Achse vergewissern
			RoofStaticalStructure.DecreaseAxisToMaxSize( axisInfo );
			double nk = 0.00001;

			foreach( Line3 tmpAxis in axis8 )
			{
				foreach( RayXYZ ray in axisInfo.Rays )
				{
					if( tmpAxis.p1.y > ray.Org.y - nk && tmpAxis.p2.y < ray.End.y + nk )
					{
						axisList.Add( tmpAxis );
						break;
					}
					Vector3 p1 = tmpAxis.PerpendicularPoint( ray.Org );
					Vector3 p2 = tmpAxis.PerpendicularPoint( ray.End );
					double lamda1 = tmpAxis.GetLambdaPerpendicular( p1 );
					double lamda2 = tmpAxis.GetLambdaPerpendicular( p2 );

					// Holds when the range starts at or after the piece start and ends at or
					// before its end, so the projected range is used as is.
					if( lamda1 > -nk && lamda2 < tmpAxis.Length + nk )
					{
						p1.Tag = axis2.p1.Tag;
						axisList.Add( new Line3( p1, p2 ) );
					}
					else
					{
						if( lamda2 > -nk && lamda2 < tmpAxis.Length + nk )
						{
							if( ( tmpAxis.p1.y > ray.Org.y ) && ( tmpAxis.p1.y < ray.End.y ) )
							{
								tmpAxis.p1.Tag = axis2.p1.Tag;
								Line3 line = new Line3( tmpAxis.p1, p2 );
								if( line.Length > nk )
									axisList.Add( line );
							}
						}
						if( lamda1 > -nk && lamda1 < tmpAxis.Length + nk )
						{
							if( ( tmpAxis.p2.y > ray.Org.y ) && ( tmpAxis.p2.y < ray.End.y ) )
							{
								p1.Tag = axis2.p1.Tag;
								Line3 line = new Line3( p1, tmpAxis.p2 );
								if( line.Length > nk )
								{
									axisList.Add( line );
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns the sorted crossing points into consecutive lines at the axis height; each point
		/// keeps its crossing ray as Tag, while the axis ends carry none.
		/// </summary>
		private Line3List mClippAxisList( Line3 axis, RayXYZArray rays )
		{
			Line3List axis2 = new Line3List();
			Vector3List clippedVerticalAxis;
			double z;
			mClippAxisList( axis, rays, out clippedVerticalAxis, out z );

			for( int i = 1; i < clippedVerticalAxis.Count; i++ )
			{
				int count = i - 1;
				Vector3 p1 = new Vector3( clippedVerticalAxis[count].x, clippedVerticalAxis[count].y, z );
				Vector3 p2 = new Vector3( clippedVerticalAxis[i].x, clippedVerticalAxis[i].y, z );
				p1.Tag = clippedVerticalAxis[count].Tag;
				p2.Tag = clippedVerticalAxis[i].Tag;
				Line3 line = new Line3( p1, p2 );
				axis2.Add( line );
			}
			return axis2;
		}
		/// <summary>
		/// Collects the axis start, each crossing with a purlin ray and the axis end. z of each
		/// point holds its distance along the axis, 0 at the start and the axis length at the end,
		/// and the real height comes out through z.
		/// </summary>
		private static void mClippAxisList( Line3 axis, RayXYZArray rays, out Vector3List clippedVerticalAxis, out double z )
		{
			clippedVerticalAxis = new Vector3List();
			double eps = 0.0001;

			Vector3 intersection = new Vector3();
			double lambda1 = 0;
			double lambda2 = 0;
			z = axis.p1.z;

			RayXYZ axisComp = new RayXYZ( axis.p1.x, axis.p1.y, axis.p2.x - axis.p1.x, axis.p2.y - axis.p1.y );
			clippedVerticalAxis.Add( new Vector3( axis.p1.x, axis.p1.y, 0 ) );

			foreach( RayXYZ ray in rays.Rays )
			{
				intersection = RayXYZ.InterSectionTwoRays( ray, axisComp, ref lambda1 );
				if( intersection != null )
				{
					// A crossing counts only when it lies on both the ray and the axis within eps
					// of their ends.
					if( lambda1 > -eps && lambda1 < ray.Dir.Length + eps )
					{
						lambda2 = RayXYZ.GetLambdaPlumb( axisComp, intersection );
						if( lambda2 > -eps && lambda2 < axisComp.Dir.Length + eps )
						{
							intersection.z = lambda2;
							intersection.Tag = ray;
							clippedVerticalAxis.Add( intersection );
						}
					}
				}
			}
			clippedVerticalAxis.Add( new Vector3( axis.p2.x, axis.p2.y, axis.Length ) );
			AxisClipping.sortVector3DList( ref clippedVerticalAxis );
		}

		/// <summary>
		/// Moves p1 forward by left and p2 back by right along the line. Example: length 2 with
		/// left 0.1 and right 0.2 gives length 1.7. Returns false and leaves the line untouched
		/// when less than 1e-4 would remain.
		/// </summary>
		private bool CutRect( Line3 line, double left, double right )
		{
			double length = line.Length;
			if( length - left - right < 1e-4 )
				return false;
			Vector3 rightCut = ( line.p2 - line.p1 ) * left / length;
			Vector3 leftCut = ( line.p2 - line.p1 ) * right / length;

			line.p1 += rightCut;
			line.p2 -= leftCut;
			return true;
		}

		private Line3List PostProcessing3( HallPurlins hallPurlin, RayXYZArray rays, Line3List axisList )
		{
			// Applies the single-axis PostProcessing3 to every axis and joins the results in
			// order.
			Line3List resultList = new Line3List();
			foreach( Line3 line in axisList )
			{
				Line3List lineList = PostProcessing3( hallPurlin, line, rays );
				resultList.AddRange( lineList );
			}
			return resultList;
		}

		#endregion

		public override void Insert2DRep( ViewMan2D viewMan )
		{
			if( viewMan == null )
				return;
			// Only the top view draws this area.
			if( !( viewMan is ViewManTopView ) )
				return;
			if( borderPolyList == null ) return;

			for( int i = 0; i < borderPolyList.Count; i++ )
			{
				Poly3 borderPoly = borderPolyList[i];
				Plane borderPlane = borderPoly.GetPolygonPlane();
				// A border polygon whose plane is vertical would show as a line from above, so the
				// front rectangle is drawn instead.
				if( Util.Abs( borderPlane.Normal.z ) < 1e-5 )
				{
					viewMan.InsertPoly3Ex( this, new Poly3Ex( frontPoly ), new LineProperties(), new FillProperties(), V2DObjectBehaviorFlags.DEFAULT );
				}
				else
				{
					viewMan.InsertPoly3Ex( this, new Poly3Ex( borderPoly ), new LineProperties(), new FillProperties(), V2DObjectBehaviorFlags.DEFAULT );
					// The symbol lines are drawn once, with the first border polygon, as open
					// segments without a closing edge.
					if( i == 0 )
					{
						LineProperties lProp = new LineProperties();
						lProp.LineColor = System.Drawing.Color.DarkBlue;
						lProp.Width = 0.35f;
						foreach( Poly3 poly in symbolPolyList )
						{
							for( int j = 0; j < poly.Points.Count - 1; j++ )
							{
								viewMan.InsertLineSegment( this, poly.Points[j], poly.Points[j + 1], lProp, V2DObjectBehaviorFlags.DEFAULT );
							}
						}
					}
				}
			}
		}

		public override void Insert3DRep( ViewMan3D viewMan )
		{
			// Adds nothing to the 3D view manager.
			return;
		}

		public override ISceneNode GetVisualizationObject()
		{
			ISceneNode newVisualObj = base.GetVisualizationObject();
			// The base visualization object is made transparent.
			if( newVisualObj != null )
				newVisualObj.Transparent = true;
			return newVisualObj;
		}

		public override void Move( Vector3 translation, bool createUndoEntry )
		{
			// The cached polygons and the scene node's lines are shifted in place so they stay
			// aligned without rebuilding geometry.
			foreach( Poly3 border in borderPolyList )
			{
				border.Translate( translation );
			}
			this.frontPoly.Translate( translation );
			symbolPolyList.Translate( translation );
			if( this.mSceneNode != null )
			{
				foreach( ColoredLine3 line in this.mSceneNode.Lines3D )
				{
					line.Line.p1.Translate( translation );
					line.Line.p2.Translate( translation );
				}

			}

			base.Move( translation, createUndoEntry );
		}

		public override void Transform( Matrix4 matrix, bool createUndoEntry )
		{
			// Applies the matrix to the cached polygons; the scene node's lines are left as they
			// are.
			foreach( Poly3 border in borderPolyList )
			{
				border.Transform( matrix );
			}
			this.frontPoly.Transform( matrix );
			symbolPolyList.Transform( matrix );
			base.Transform( matrix, createUndoEntry );
		}

		/// <summary>
		/// Returns the crease's global matrix, or for a trapezoidal dormer crease that matrix
		/// preceded by a frame along edge 4 of the first roof surface, turned 90 degrees in xy.
		/// Returns null after logging an error.
		/// </summary>
		internal static Matrix34 GetGlobalMatrixOfBeam( BaseRoofCrease crease )
		{
			try
			{
				Matrix34 globalMatrix = crease.GetGlobalMatrix();
				if( crease.CreaseProperties.Data.CreaseReference is CyDormerCreaseTrapezoidal )
				{
					BaseObjectCollList surfaces = crease.FindChildren( typeof( BaseRoofSurface ), false );
					if( surfaces != null )
					{
						Matrix34 invCreaseMatrix = Matrix34.Invert( globalMatrix );
						BaseRoofSurface surface = surfaces[0] as BaseRoofSurface;
						CyRoofEdge edge = surface.RoofSurface.FindEdge( 4 );
						if( edge != null )
						{
							BaseRoofShape shape = crease.FindParent( typeof( BaseRoofShape ) ) as BaseRoofShape;
							double height = shape.GetLevelZ();
							Line3 line = new Line3( edge, edge.P2 );
							// The edge is oriented from its lower to its higher end before being
							// lifted to the shape level.
							if( edge.P2.z < edge.z )
							{
								line = new Line3( edge.P2, edge );
							}
							line.Translate( 0, 0, height );
							RayXYZ axis = new RayXYZ( true, line.p1, line.p2 );
							axis = RayXYZ.TransCoordinates( axis, invCreaseMatrix );
							RayXYZ newAxis = new RayXYZ( false, axis.Org, new Vector3( -axis.Dir.y, axis.Dir.x, 0 ) );
							Matrix34 trans = Matrix34.FromTwoPoints( newAxis.Org, newAxis.End );
							globalMatrix = trans * globalMatrix;
						}
					}
				}
				return globalMatrix;
			}
			catch( Exception ex )
			{
				Logging.Log( null, ex.StackTrace, LoggingType.Fatal );
				return null;
			}
		}

		public override void ConstructSolidGeometry()
		{
			try
			{
				// The old visualization object and solid geometry are cleared before the polygons
				// are rebuilt.
				if( visualizationObject != null )
					DisposeVisualizationObject( false );

				base.ClearSolidGeometry();

				if( mMaterial == null )
				{
					mMaterial = SceneManager.CreateBaseMaterial();
					mMaterial.BaseColor.CopyValuesFrom( System.Drawing.Color.Blue );
					visualizationMaterials.Add( mMaterial );
				}

				ParamFieldDivider divider = DivideProperties.Divider;
				// In the area frame x runs from mStartPos to mEndPos and y from -mOverhang1 to
				// mAreaLen plus mOverhang2.
				double topLeft = divider.mStartPos;
				double botRight = divider.mEndPos;      //entspricht der breite im berechnen und nimmt Einh√ºllungsrechteck als Mittelpunkt f√ľr
				double topRight = -divider.mOverhang1;
				double botLeft = divider.mAreaLen + divider.mOverhang2;     //Basis und der L√§nge  und der H√∂he f√ľr 2D.
				double height = divider.mSuppHeight;        //Position der Dachfl√§che
				// Example: mSuppHeight 3.0 and mBeamHeight 0.2 give height 3.1 for center and 3.2
				// for bottom; any other orientation keeps 3.0.
				switch( divider.mBeamHeightOrientation )
				{
					case ePlacePosHeightTyp.center:
						height += divider.mBeamHeight * 0.5;
						break;
					case ePlacePosHeightTyp.bottom:
						height += divider.mBeamHeight;
						break;
				}
				//Oberste Achse befestigen Achsh√∂he die oben verschoben wird
				double heightOriginal = height - divider.mBeamHeight;
				Poly3List lstCreaseSurfaces = new Poly3List();
				BaseRoofCrease crease = this.FindParent( typeof( BaseRoofCrease ) ) as BaseRoofCrease;
				if( crease != null )
				{
					height = 0;
					// Under a crease the area is placed in the crease frame and the divider
					// heights are dropped.
					Matrix34 globalMatrix = Matrix34.RotationZ( 0.0, -1.0 ) * crease.GetGlobalMatrix();
					BaseObjectCollList lstChildren = crease.FindChildren( typeof( BaseRoofSurface ), false );
					if( lstChildren != null )
					{
						Matrix34 invCreaseMatrix = Matrix34.Invert( globalMatrix );
						if( crease.CreaseProperties.Data.CreaseReference is CyDormerCreaseTrapezoidal )
						{
							BaseRoofSurface surface = lstChildren[0] as BaseRoofSurface;
							CyRoofEdge edge = surface.RoofSurface.FindEdge( 4 );
							if( edge != null )
							{
								BaseRoofShape shape = crease.FindParent( typeof( BaseRoofShape ) ) as BaseRoofShape;
								double heightTrans = shape.GetLevelZ();
								Line3 line = new Line3( edge, edge.P2 );
								if( edge.P2.z < edge.z )
								{
									line = new Line3( edge.P2, edge );
								}
								line.Translate( 0, 0, heightTrans );
								RayXYZ axis = new RayXYZ( true, line.p1, line.p2 );
								axis = RayXYZ.TransCoordinates( axis, invCreaseMatrix );
								RayXYZ newAxis = new RayXYZ( false, axis.Org, new Vector3( -axis.Dir.y, axis.Dir.x, 0 ) );
								Matrix34 trans = Matrix34.FromTwoPoints( newAxis.Org, newAxis.End );
								globalMatrix = trans * globalMatrix;
								// The inverse is recomputed so the roof surfaces come into the
								// adjusted frame.
								invCreaseMatrix = Matrix34.Invert( globalMatrix );
							}
						}
						foreach( BaseRoofSurface roofSurface in lstChildren )
						{
							CyRoofSurface surf = roofSurface.GetRoofSurface( invCreaseMatrix );
							if( surf != null )
								lstCreaseSurfaces.Add( surf );
						}
					}
					// The element transformation is overwritten by the crease frame, which later
					// uses of the transformation then see.
					base.Transformation.Matrix = new Matrix4( globalMatrix );
				}

				Poly3 beamPoly = null;
				if( lstCreaseSurfaces.Count > 0 )
				{
					double minY = 1e+99, maxY = -1e+99;
					foreach( Poly3 poly in lstCreaseSurfaces )
						foreach( Vector3 pt in poly.Points )
						{
							minY = Math.Min( minY, pt.y );
							maxY = Math.Max( maxY, pt.y );
						}
					// The y range now comes from the roof surfaces instead of the divider.
					topRight = minY;
					botLeft = maxY;

					beamPoly = new Poly3();
					// The clip rectangle is padded by 1 in y so only the x range limits the
					// surfaces.
					beamPoly.Points.Add( new Vector3( topLeft, minY - 1, 0 ) );
					beamPoly.Points.Add( new Vector3( botRight, minY - 1, 0 ) );
					beamPoly.Points.Add( new Vector3( botRight, maxY + 1, 0 ) );
					beamPoly.Points.Add( new Vector3( topLeft, maxY + 1, 0 ) );

					Poly3List allCreaseSurfaces = new Poly3List();
					allCreaseSurfaces.Add( beamPoly );
					borderPolyList.Clear();
					// Only intersection results with at least three points are kept, lifted by
					// height and stored in world coordinates.
					Poly3List lstRoofSurfaces = Poly3W.Intersection( lstCreaseSurfaces, allCreaseSurfaces );
					if( lstRoofSurfaces != null )
					{
						foreach( Poly3 poly in lstRoofSurfaces )
						{
							if( poly.Points.Count > 2 )
							{
								poly.Translate( 0, 0, height );
								poly.Transform( base.Transformation.Matrix );
								borderPolyList.Add( poly );
							}
						}
					}
				}
				else
				{
					//berechnet eine BeamShape Fl√§che Achsen und Visualisierung.
					beamPoly = new Poly3();
					beamPoly.Points.Add( new Vector3( topLeft, topRight, height ) );
					beamPoly.Points.Add( new Vector3( botRight, topRight, height ) );
					beamPoly.Points.Add( new Vector3( botRight, botLeft, height ) );
					beamPoly.Points.Add( new Vector3( topLeft, botLeft, height ) );

					// An inverted y range is swapped and the point order reversed, so later code
					// can rely on topRight below botLeft.
					if( botLeft < topRight )
					{
						double tmp = topRight;
						topRight = botLeft;
						botLeft = tmp;
						beamPoly.Revert();
					}
					borderPolyList.Clear();
					Poly3 polyCopy = beamPoly.Clone() as Poly3;
					polyCopy.Transform( base.Transformation.Matrix );
					borderPolyList.Add( polyCopy );

				}

				// berechnet Wellblechelement Fl√§che und visualisierung frontal
				beamPoly = new Poly3();
				// Vertical rectangle in the local plane y = 0 between height and heightOriginal.
				beamPoly.Points.Add( new Vector3( topLeft, 0, height ) );
				beamPoly.Points.Add( new Vector3( botRight, 0, height ) );
				beamPoly.Points.Add( new Vector3( botRight, 0, heightOriginal ) );
				beamPoly.Points.Add( new Vector3( topLeft, 0, heightOriginal ) );
				beamPoly.Transform( base.Transformation.Matrix );
				frontPoly = beamPoly;

				double size = 0.25;
				double recSize = 0.5;
				// The symbol is only drawn when the area and the field are both wider than 0.5;
				// otherwise the list is emptied.
				if( Util.Abs( botLeft - topRight ) > recSize && divider.Fieldbroad > recSize )
				{
					symbolPolyList = BaseBeamArea.CreateSymbolPolys( size, recSize, topLeft, botRight, topRight, botLeft, height, lstCreaseSurfaces );

					symbolPolyList.Transform( base.Transformation.Matrix );
				}
				else
					symbolPolyList.Clear();
			}
			catch( Exception ex )
			{
				// Errors are logged; the polygons already rebuilt before the failure stay as they
				// are.
				Logging.Log( this, ex.StackTrace, LoggingType.Fatal );
			}
		}

		public BeamDivideProperties DivideProperties
		{
			get
			{
				// Returns the first BeamDivideProperties in objectProps, or null when there is
				// none.
				foreach( Object anyObject in objectProps )
				{
					if( anyObject is BeamDivideProperties )
						return anyObject as BeamDivideProperties;
				}
				return null;
			}
		}
		public CyRoofSurface CladdingSurface
		{
			get { return mCladdingSurface; }
			set { mCladdingSurface = value; }
		}
	}
}
