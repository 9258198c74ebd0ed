namespace App.Rendering {
	using System;
	using System.Drawing;

	using Brivelin.PrilaZo.Win32;
	using Brivelin.CyMath;
	using Brivelin.CyVisu;
	using Brivelin.CyVisu.Collections;
	using Brivelin.CyVisu.Geometry;
	using Brivelin.CyVisu.Public;
	using Brivelin.CyMath.Collections;

	using Tao.OpenGl;

	/// <summary>
	/// Renderer implementation using Tao OpenGL API.
	/// </summary>
	internal partial class SceneRenderer : DefaultRenderer {
		/// <summary>
		/// Renders the vertex and face normals of a single scene object.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="vertexNormals"></param>
		/// <param name="faceNormals"></param>
		private void DrawNormals(ISceneNode node,bool vertexNormals,bool faceNormals) {
			// Returns before any GL state is touched, so an early exit leaves the matrix stack and
			// the Begin/End state unchanged.
			if (!vertexNormals && !faceNormals || node.DisplayList == null) {
				return;
			}

			// Compute the length of the normals
			IBounds bounds = node.WorldBounds;
			// The normal length is the bounding box diagonal divided by 60, so it scales with the
			// object. For example, a box from (0,0,0) to (30,40,0) has a diagonal of 50, which
			// gives normals about 0.83 long.
			double nLength = bounds.BoxMax.GetDistanceTo(bounds.BoxMin)/60.0;

			Gl.glMatrixMode( Gl.GL_MODELVIEW );
			Gl.glPushMatrix();

			// load the transform
			matrixBuffer = GetWc2Vrc().AsArray;
			Gl.glLoadMatrixd( matrixBuffer );

			Transform3D tr = node.WorldTransform;
			Matrix4 t = tr.Matrix;

			// Compute the inverse of the inverse transpose of the rotation matrix
			Matrix4 nt = new Matrix4( t );

			// Clearing row 3 removes the translation, because these matrices keep it in row 3 (see
			// TransformHomogeneous). Only the linear part may act on direction vectors.
			nt[ 3,0 ] = 0.0;
			nt[ 3,1 ] = 0.0;
			nt[ 3,2 ] = 0.0;

			// invert and transpose the matrix for normals transformation
			Matrix4 rt = nt.Inverse().Transposed();

			// lineless rendering with normals
			Gl.glBegin( Gl.GL_LINES );

			IDisplayList list = node.DisplayList;
			Vector3 vertex = new Vector3(0.0,0.0,0.0);
			Vector3 normal = new Vector3(0.0,0.0,0.0);
			Vector3 v2 = new Vector3(0.0,0.0,0.0);

			if (vertexNormals) {
				Gl.glColor3d(0.0,1.0,0.0);

				for (int i = 0; i < list.VertexCount; i++) {
					list.GetVertex( i,vertex );
					list.GetNormal( i,normal );
					
					vertex.Transform( t );
					// Normals go through the inverse transpose so that they stay perpendicular to
					// the surface under non-uniform scaling. They are renormalized afterwards
					// because that matrix does not keep unit length.
					normal.Transform( rt );
					normal.Normalize();
		
					Gl.glVertex3d( vertex.x,vertex.y,vertex.z );
					Gl.glVertex3d(vertex.x + normal.x*nLength,
						vertex.y + normal.y*nLength,
						vertex.z + normal.z*nLength);
				}
			}

			if (faceNormals) {
				Gl.glColor3d(1.0,0.0,0.0);

				for (int i = 0; i < list.FaceCount; i++) {
					int v1 = 0;
					int v2i = 0;
					int v3 = 0;

					list.GetFace( i,ref v1,ref v2i,ref v3 );
					list.GetVertex( v1,vertex );
					list.GetVertex( v2i,v2 );
					// The sum of the three corners is built up in 'vertex' and divided by 3 below
					// to get the face centroid. 'v2' is reused as scratch storage for the second
					// and third corners.
					vertex.Translate( v2 );
					list.GetVertex( v3,v2 );
					vertex.Translate( v2 );
		
					vertex.x /= 3.0;
					vertex.y /= 3.0;
					vertex.z /= 3.0;

					// The centroid is averaged in object space and then transformed. This matches
					// the vertex normals, which are drawn from transformed positions.
					vertex.Transform( t );

					list.GetFaceNormal( i,normal );
					normal.Transform( rt );
					normal.Normalize();
					
					Gl.glVertex3d( vertex.x,vertex.y,vertex.z );
					Gl.glVertex3d( vertex.x + normal.x*nLength,
						vertex.y + normal.y*nLength,
						vertex.z + normal.z*nLength );
				}
			}

			// The colour is reset to white before glEnd so that later geometry does not inherit
			// red or green.
			Gl.glColor3d( 1.0,1.0,1.0 );

			Gl.glEnd();

			Gl.glPopMatrix();
		}

		/// <summary>
		/// Renders the Lines3D collection.
		/// </summary>
		/// <param name="node"></param>
		private void DrawLines3D(ISceneNode node) {
			bool hiddenLines = false;
			float lineWidth = 1.0f;

			Gl.glLineWidth(lineWidth);
			Gl.glBegin( Gl.GL_LINES );

			foreach (ColoredLine3 dl in node.Lines3D) {
				// State such as depth test and line width cannot change inside glBegin/glEnd. A
				// run of lines is therefore closed and reopened whenever StayOnTop or Width
				// differs from the previous line. The 1e-5 tolerance stops float noise from
				// splitting runs.
				if (dl.StayOnTop != hiddenLines || Math.Abs(dl.Width - lineWidth) > 1e-5) {
					// State changed, finish Gl.BeginEnd block to set states
					Gl.glEnd();
					
					hiddenLines = dl.StayOnTop;
					lineWidth = dl.Width;

					if (hiddenLines)	{
						Gl.glDisable( Gl.GL_DEPTH_TEST );
					}
					else {
						Gl.glEnable( Gl.GL_DEPTH_TEST );
					}

					Gl.glLineWidth(dl.Width);
					Gl.glBegin( Gl.GL_LINES );
				}

				// render the line width the correct color
				if (dl.Selected) {
					Gl.glColor3d( dl.SelectedColor.r,dl.SelectedColor.g,dl.SelectedColor.b );
				} else {
					Gl.glColor3d( dl.Color.r,dl.Color.g,dl.Color.b );
				}

				if (dl.Endless) {
					// draw the infinite line, 
					Vector3 dir = (dl.Line.p2 - dl.Line.p1)*10000.0;
					Vector3 lp = dl.Line.p1 + dir;
					Vector3 llp = dl.Line.p1 - dir;

					Gl.glVertex3d( lp.x,lp.y,lp.z );
					Gl.glVertex3d( llp.x,llp.y,llp.z );
				} else {
					Gl.glVertex3d( dl.Line.p1.x,dl.Line.p1.y,dl.Line.p1.z );
					Gl.glVertex3d( dl.Line.p2.x,dl.Line.p2.y,dl.Line.p2.z );
				}
			}
			Gl.glEnd();
			
			// Depth testing is restored if the last run was drawn on top, so later nodes are depth
			// tested again.
			if (hiddenLines) {
				Gl.glEnable( Gl.GL_DEPTH_TEST );
			}
		}

		/// <summary>
		/// Computes a z-coordinate without wc transformation, but with 
		/// a given viewing transformation
		/// </summary>
		/// <param name="point"></param>
		/// <param name="viewTrans"></param>
		/// <returns></returns>
		private double TransformHomogeneous(Vector3 point,Matrix4 viewTrans) {
			// The point is treated as a row vector times the matrix, with translation in row 3. x,
			// y and z are written back into 'point' and w is returned separately, so the caller
			// can build a homogeneous coordinate without a divide.
			double x = point.x * viewTrans[0,0] + point.y * viewTrans[1,0] + point.z * viewTrans[2,0] + viewTrans[3,0];
			double y = point.x * viewTrans[0,1] + point.y * viewTrans[1,1] + point.z * viewTrans[2,1] + viewTrans[3,1];
			double z = point.x * viewTrans[0,2] + point.y * viewTrans[1,2] + point.z * viewTrans[2,2] + viewTrans[3,2];
			double w = point.x * viewTrans[0,3] + point.y * viewTrans[1,3] + point.z * viewTrans[2,3] + viewTrans[3,3];

			point.x = x;
			point.y = y;
			point.z = z;
 
			return w;
		}

		/// <summary>
		/// Collects all snap points of the given node
		/// </summary>
		/// <param name="node"></param>
		private void CollectSnapPoints(ISceneNode node) {
			// Nothing is collected while snap points are hidden or nearly fully transparent (above
			// 0.95). The same threshold is used by DrawMeasures.
			if (!node.HasSnapPoints || !SnapPointsVisible || SnapPointTransparency > 0.95)
				return;

			IVector3List points = node.SnapPoints;

			Matrix4 viewportTrans = GetVrc2Npc();

			foreach (Vector3 point in points) {
				// The highlight is recorded as an index into snapPointList, because DrawSnapPoints
				// later matches it by position rather than by the point.
				if (point == HilitedSnapPoint)
					hilitedSnapPointIndex = snapPointList.Count;

				Vector3 p = new Vector3(point);
				p.Transform( node.WorldTransform.Matrix );
				p.Transform( GetWc2Vrc() );

				// The points are stored in clip space with their w kept. DrawSnapPoints draws them
				// with identity matrices through glVertex4d, and GL does the perspective divide.
				double w = TransformHomogeneous(p,viewportTrans);
				Vector4 pointAround = new Vector4(p.x,p.y,p.z,w);

				snapPointList.Add(pointAround);
			}
		}

		/// <summary>
		/// Renders all snap points collected during tree scanning
		/// </summary>
		private void DrawSnapPoints() {
			Gl.glDisable( Gl.GL_LIGHTING );
			Gl.glDisable( Gl.GL_BLEND );
			Gl.glDisable( Gl.GL_TEXTURE_2D );

			Gl.glMatrixMode( Gl.GL_MODELVIEW );
			Gl.glPushMatrix();
			Gl.glLoadIdentity();

			Gl.glMatrixMode( Gl.GL_PROJECTION );
			Gl.glPushMatrix();
			Gl.glLoadIdentity();

			// Blending is only enabled when transparency exceeds 0.05. Below that the markers are
			// drawn as effectively opaque.
			if (SnapPointTransparency > 0.05) {
				Gl.glEnable( Gl.GL_BLEND );
				Gl.glBlendFunc( Gl.GL_SRC_ALPHA,Gl.GL_ONE_MINUS_SRC_ALPHA );
			}

			int index = 0;
			foreach (Vector4 point in snapPointList) {
				if (index == hilitedSnapPointIndex) {
					Gl.glColor4d( SnapPointHiliteColor.r,SnapPointHiliteColor.g,SnapPointHiliteColor.b,1.0 - SnapPointTransparency );
				} else {
					Gl.glColor4d( SnapPointColor.r,SnapPointColor.g,SnapPointColor.b,1.0 - SnapPointTransparency );
				}

				++index;

				// The radius is given in pixels and converted to normalized device units. It is
				// scaled by w so that the size stays constant on screen after the divide, and by
				// Height/Width so the circles stay round. For example, with Height=600, Width=800
				// and radius 6, width=0.01, yw=0.01*w and xw=0.0075*w.
				double width = (1.0/Height)*SnapPointRadius;
				double xw = point.w*((double)Height/(double)Width)*width;
				double yw = point.w*width;

				Gl.glBegin( Gl.GL_POLYGON );

				Gl.glVertex4d( point.x,point.y,point.z,point.w );

				// The number of fan segments is radius/2, so an 8 pixel radius gives 4 segments. A
				// radius below 2 makes parts zero and the angle divides by zero.
				int parts = SnapPointRadius/2;
				// The loop runs to parts inclusive, so the last rim vertex repeats the first and
				// closes the polygon.
				for (int i = 0; i <= parts; i++) {
					double angle = 2.0*Math.PI*i/(double)parts;
					double x = Math.Cos( angle );
					double y = Math.Sin( angle );

					Gl.glVertex4d( point.x + xw*x,point.y + yw*y,point.z,point.w );
				}

				Gl.glEnd();
			}

			if (SnapPointTransparency > 0.05) {
				Gl.glDisable( Gl.GL_BLEND );
			}

			Gl.glMatrixMode( Gl.GL_PROJECTION );
			Gl.glPopMatrix();
			Gl.glMatrixMode( Gl.GL_MODELVIEW );
			Gl.glPopMatrix();
			Gl.glColor3d( 1.0,1.0,1.0 );
			Gl.glEnable( Gl.GL_LIGHTING );
		}

		/// <summary>
		/// Renders a text string centered at the current position
		/// </summary>
		/// <param name="id"></param>
		private void DrawBitmapText(String id) {
			double width = 0.0;
			double height = -1.0;

			// Each character is narrowed to one byte. This is used both as the index into
			// glyphMetrics and as the list offset, so only characters below 256 map to their
			// glyph.
			byte [] glyphCodes = new byte[id.Length];
			for (int i = 0; i < id.Length; i++) {
				glyphCodes[i] = (byte)id[i];
				width += glyphMetrics[ glyphCodes[i] ].gmfCellIncX;

				if (glyphMetrics[ glyphCodes[i] ].gmfBlackBoxY > height)
					height = glyphMetrics[ glyphCodes[i] ].gmfBlackBoxY;
			}

			// Moves back by half the total advance and half the tallest glyph, so the string is
			// centred on the current position.
			Gl.glTranslated( -width/2.0,-height/2.0,0.0 );
			// The list base is saved and restored with the attribute stack, so fontDisplayListBase
			// does not leak into other glCallLists users.
			Gl.glPushAttrib( Gl.GL_LIST_BIT );
			Gl.glListBase( fontDisplayListBase );
			Gl.glCallLists(id.Length, Gl.GL_UNSIGNED_BYTE, glyphCodes );
			Gl.glPopAttrib();
		}

		/// <summary>
		/// Renders the measurement 3D
		/// </summary>
		/// <param name="sceneManager"></param>
		private void DrawMeasures(ISceneGraph sceneManager) {
			if (SnapPointTransparency > 0.95) {
				return;
			}
			
			IMeasurement3DList measurements = sceneManager.Measures;

			if (measurements.Count == 0) {
				return;
			}

			Gl.glDisable( Gl.GL_LIGHTING );
			Gl.glDisable( Gl.GL_TEXTURE_2D );
			Gl.glDisable( Gl.GL_BLEND );

			Gl.glMatrixMode( Gl.GL_MODELVIEW );
			Gl.glPushMatrix();
			Gl.glLoadIdentity();

			Gl.glMatrixMode( Gl.GL_PROJECTION );
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			
			if (SnapPointTransparency > 0.05) {
				Gl.glEnable( Gl.GL_BLEND );
				Gl.glBlendFunc( Gl.GL_SRC_ALPHA,Gl.GL_ONE_MINUS_SRC_ALPHA );
			}

			// get the wc<->vrc and the npc matrices
			Matrix4 wc2vrc = GetWc2Vrc();
			Matrix4 viewportTrans = GetVrc2Npc();

			double width = (1.0/Height)*SnapPointRadius;
			int parts = SnapPointRadius/2;

			foreach (Measurement3D measurement in measurements) {
				Vector3 point1 = null;
				Vector3 point2 = null;
				Vector3 pointWc1 = null;
				Vector3 pointWc2 = null;

				// znpc defaults to 1.0, but it is only used when both points were computed, which
				// means both nodes were present and visible.
				double znpc1 = 1.0;
				double znpc2 = 1.0;

				// use highlight color if measure is selected, red if not set by the user, measure node color otherwise
				if (measurement.Selected) {
					Gl.glColor4d( SnapPointHiliteColor.r,SnapPointHiliteColor.g,SnapPointHiliteColor.b,1.0 - SnapPointTransparency );
				} else if (measurement.Color == null) {
					Gl.glColor4d( SnapPointColor.r,SnapPointColor.g,SnapPointColor.b,1.0 - SnapPointTransparency );
				} else {
					// A user colour is drawn at full alpha, unlike the snap colours, which take on
					// SnapPointTransparency.
					Gl.glColor4d( measurement.Color.r,measurement.Color.g,measurement.Color.b,1.0 );
				}
				
				if (measurement.Node1 != null && measurement.Node1.Visible) {
					// create first circle around point1
					point1 = new Vector3(measurement.Position1);
					point1.Transform( measurement.Node1.WorldTransform.Matrix );

					pointWc1 = new Vector3(point1);
					point1.Transform( wc2vrc );

					znpc1 = TransformHomogeneous( point1,viewportTrans );

					double xw = znpc1*((double)Height/(double)Width)*width;
					double yw = znpc1*width;

					Gl.glBegin( Gl.GL_POLYGON );
					Gl.glVertex4d( point1.x,point1.y,point1.z,znpc1 );

					for (int i = 0; i <= parts; i++) {
						double angle = 2.0*Math.PI*i/(double)parts;
						double x = Math.Cos( angle );
						double y = Math.Sin( angle );

						Gl.glVertex4d( point1.x + xw*x,point1.y + yw*y,point1.z,znpc1 );
					}

					Gl.glEnd();
				}

				if (measurement.Node2 != null && measurement.Node2.Visible) {
					// create second circle around point2
					point2 = new Vector3(measurement.Position2);
					point2.Transform( measurement.Node2.WorldTransform.Matrix );

					pointWc2 = new Vector3(point2);
					point2.Transform( wc2vrc );

					znpc2 = TransformHomogeneous( point2,viewportTrans );

					double xw = znpc2*((double)Height/(double)Width)*width;
					double yw = znpc2*width;

					Gl.glBegin( Gl.GL_POLYGON );
					Gl.glVertex4d( point2.x,point2.y,point2.z,znpc2 );
					
					for (int i = 0; i <= parts; i++) {
						double angle = 2.0*Math.PI*i/(double)parts;
						double x = Math.Cos( angle );
						double y = Math.Sin( angle );
						
						Gl.glVertex4d( point2.x + xw*x,point2.y + yw*y,point2.z,znpc2 );
					}
					Gl.glEnd();
				}

				// if not the same points, then draw a connecting line and a text
				if (point1 != null && point2 != null && !point1.NearEqual( point2 )) {

					// the line is moved slightly towards the camera
					Gl.glBegin( Gl.GL_LINES );
					// Dividing z by w, subtracting 0.025 in normalized depth and multiplying back
					// pulls the line slightly towards the camera, so it is not hidden behind the
					// two end discs.
					Gl.glVertex4d( point1.x,point1.y,(point1.z/znpc1 - 0.025)*znpc1,znpc1 );
					Gl.glVertex4d( point2.x,point2.y,(point2.z/znpc2 - 0.025)*znpc2,znpc2 );
					Gl.glEnd();


					// draw text, first compute position (right in the middle between two points)
					// after being transformed to npc, the point will always be in the center,
					// by moving it a bit closer to the camera, any other visual element will move away
					// (might not make sense, but looks best here)
					double wcDistance = measurement.Position1.Transformed( measurement.Node1.WorldTransform.Matrix ).GetDistanceTo( measurement.Position2.Transformed( measurement.Node2.WorldTransform.Matrix ) );

					// The "F" format uses two decimals by default and the current culture's
					// separator.
					String s = (wcDistance*measurement.Factor).ToString( "F" ) + " " + measurement.Label;

					Gl.glMatrixMode( Gl.GL_MODELVIEW );
					Gl.glPushMatrix();

					// midpoint of the two points
					Vector3 midPoint = (pointWc1 + pointWc2)/2.0;
					midPoint.Transform( wc2vrc );
					double znpc = TransformHomogeneous( midPoint,viewportTrans );
					
					// projection prior to translation
					midPoint *= 1.0/znpc;

					// TextHeight is in pixels. The 1/Height factor turns it into normalized units
					// for the identity projection.
					double scale = 1.0/Height*(measurement.TextHeight);
					Gl.glTranslated( midPoint.x,midPoint.y,midPoint.z - 0.05 );
					Gl.glScaled( scale,scale,1.0 );

					DrawBitmapText( s );

					Gl.glPopMatrix();
				}
			}

			if (SnapPointTransparency > 0.05) {
				Gl.glDisable( Gl.GL_BLEND );
			}

			Gl.glMatrixMode( Gl.GL_PROJECTION );
			Gl.glPopMatrix();
			Gl.glMatrixMode( Gl.GL_MODELVIEW );
			Gl.glPopMatrix();
			Gl.glColor3d( 1.0,1.0,1.0 );
			Gl.glEnable( Gl.GL_LIGHTING );
			
			// GL lighting and colour state were changed behind the material cache, so it is
			// cleared to force the next ApplyMaterial to reapply its state.
			currentMaterial = null;
		}

		/// <summary>
		/// Renders all objects of the scene graph
		/// </summary>
		/// <param name="sceneManager"></param>
		private void RenderObjects(ISceneGraph sceneManager) {
			// Remember scene graph for use in materials
			activeSceneGraph = sceneManager;

			foreach (ISceneNode node in sceneManager.Objects) {
				if (node != null) {
					node.Render( this );
				}
			}

			// The scene graph reference is only valid during traversal and is cleared after it.
			activeSceneGraph = null;
		}

		/// <summary>
		/// Renders a single object in the current wireframe pass
		/// </summary>
		private void RenderWireframeNode(ISceneNode node) {
			if (node == null) {
				return;
			}

			IDisplayList list = node.DisplayList;

			// Render node 
			if (list != null && list.FaceCount > 0 && list.VertexCount > 0) {
				// Pass 1 fills only the depth buffer, with colour writes masked off. Pass 2 draws
				// the triangle edges, which the offset depth hides where they lie behind surfaces.
				if (renderPass == 1) {
					// depth pass: clearly transparent objects do not hide anything
					IMaterial mat = list.Material;
					// Objects more than 25% transparent are left out of the depth pass, so lines
					// behind them stay visible.
					if (mat != null && mat.HasTransparency && mat.Transparency > 0.25) {
						return;
					}
					if (mat == null) {
						mat = SceneManager.DefaultMaterial;
					}

					if (SelectionMethod == SelectionMode.Material && node.IsSelected) {
						// Make sure the select material adapts to single/double sided
						SceneManager.SelectionMaterial.TwoSided = mat.TwoSided;
						mat = SceneManager.SelectionMaterial;
					} else if ( node.IsTransparent ) {
						mat = SceneManager.TransparentMaterial;
					} else if ( node.IsHighlighted ) {
						mat = SceneManager.HighlightMaterial;
					} else if ( node.IsCustomized ) {
						mat = SceneManager.CustomMaterial;
					}

					DrawDisplayList(list);
				} else if (renderPass == 2) {
					// Select the proper material - depending on the mode!
					IMaterial mat = list.Material;
					if (mat == null) {
						mat = SceneManager.DefaultMaterial;
					}

					if (SelectionMethod == SelectionMode.Material && node.IsSelected) {
						// Make sure the select material adapts to single/double sided
						SceneManager.SelectionMaterial.TwoSided = mat.TwoSided;
						mat = SceneManager.SelectionMaterial;
					} else if ( node.IsTransparent ) {
						mat = SceneManager.TransparentMaterial;
					} else if ( node.IsHighlighted ) {
						mat = SceneManager.HighlightMaterial;
					} else if ( node.IsCustomized ) {
						mat = SceneManager.CustomMaterial;
					}

					// line color from the material, white if it has none
					Color4 color = mat.BaseColor;
					if (!mat.HasColor) {
						// Alpha 0 is set for materials without colour, and line blending is active
						// in pass 2.
						color.Set( 1.0,1.0,1.0,0.0 );
					}
					if (FixedLines) {
						color = FixedLineColor;
					}

					// draw the edges of every triangle
					VertexArray vertices = list.Vertices;
					Gl.glBegin( Gl.GL_LINES );
					Gl.glColor3d( color.r,color.g,color.b );
					for (int i = 0; i < list.FaceCount; i++) {
						Vertex v1 = vertices.GetItem( list.Faces[i*3] );
						Vertex v2 = vertices.GetItem( list.Faces[i*3 + 1] );
						Vertex v3 = vertices.GetItem( list.Faces[i*3 + 2] );

						Gl.glVertex3d( v1.x,v1.y,v1.z );
						Gl.glVertex3d( v2.x,v2.y,v2.z );
						Gl.glVertex3d( v2.x,v2.y,v2.z );
						Gl.glVertex3d( v3.x,v3.y,v3.z );
						Gl.glVertex3d( v3.x,v3.y,v3.z );
						Gl.glVertex3d( v1.x,v1.y,v1.z );
					}
					Gl.glEnd();
				}
			}

			if (renderPass == 2) {
				if (node.Selected && SelectionMethod == SelectionMode.Outline) {
					DrawBoundingBox( node );
					// Clean up
					Gl.glColor3d( 1.0,1.0,1.0 );					
				}

				if (node.HasLines3D) {
					// The node has a secondary display list containing Line3D
					DrawLines3D( node );
				
					// Clean up
					Gl.glColor3d( 1.0,1.0,1.0 );
				}

				if (ShowVertexNormals || ShowFaceNormals) {
					// show the normals
					DrawNormals(node,ShowVertexNormals,ShowFaceNormals);
					Gl.glColor3d(1.0,1.0,1.0);
				}

				// Snap points are collected only in pass 2, so each node adds them once per frame.
				CollectSnapPoints( node );
			}
		}

		/// <summary>
		/// Performs the two pass hidden line wireframe rendering
		/// </summary>
		/// <param name="sceneManager"></param>
		private void RenderWireframeGraph(ISceneGraph sceneManager) {
			Gl.glDisable( Gl.GL_TEXTURE_2D );

			// first pass: make depth buffer
			Gl.glEnable( Gl.GL_POLYGON_OFFSET_FILL );
			// In pass 1 the filled polygons are pushed back in depth, so that pass 2 lines lying
			// on the same surfaces pass the depth test.
			Gl.glPolygonOffset( 5,0.1f );
			Gl.glPolygonMode( Gl.GL_FRONT_AND_BACK,Gl.GL_FILL );
			Gl.glColorMask( Gl.GL_FALSE,Gl.GL_FALSE,Gl.GL_FALSE,Gl.GL_FALSE );
			Gl.glDepthMask( Gl.GL_TRUE );
			renderPass = 1;

			RenderObjects( sceneManager );

			// second pass: paint lines
			Gl.glColorMask( Gl.GL_TRUE,Gl.GL_TRUE,Gl.GL_TRUE,Gl.GL_TRUE );
			Gl.glPolygonMode( Gl.GL_FRONT_AND_BACK,Gl.GL_LINE );
			Gl.glDisable( Gl.GL_POLYGON_OFFSET_FILL );
			Gl.glEnable( Gl.GL_LINE_SMOOTH );
			Gl.glEnable( Gl.GL_BLEND );
			Gl.glBlendFunc( Gl.GL_SRC_ALPHA,Gl.GL_ONE_MINUS_SRC_ALPHA );
			renderPass = 2;

			RenderObjects( sceneManager );

			// Reset mode to Fill mode 
			Gl.glPolygonMode( Gl.GL_FRONT_AND_BACK,Gl.GL_FILL );
			Gl.glDisable( Gl.GL_BLEND );
			Gl.glDisable( Gl.GL_LINE_SMOOTH );
			renderPass = 0;
		}

		/// <summary>
		/// A single step in the solid rendering
		/// </summary>
		private void RenderSolidNode(ISceneNode node) {
			if (node == null) {
				return;
			}

			IDisplayList list = node.DisplayList;

			// Render node 
			if (list != null && list.FaceCount > 0 && list.VertexCount > 0) {
				// Select the proper material - depending on the mode!
				IMaterial mat = list.Material;
				if (mat == null) {
					mat = SceneManager.DefaultMaterial;
				}

				// use select material if Material Selection method is used and node.IsSelected
				if (SelectionMethod == SelectionMode.Material && node.IsSelected) {
					// Make sure the select material adapts to single/double sided
					SceneManager.SelectionMaterial.TwoSided = mat.TwoSided;
					mat = SceneManager.SelectionMaterial;
				} else if ( node.IsTransparent ) {
					mat = SceneManager.TransparentMaterial;
				} else if ( node.IsHighlighted ) {
					mat = SceneManager.HighlightMaterial;
				} else if ( node.IsCustomized ) {
					mat = SceneManager.CustomMaterial;
				}
				
				// transparent nodes are collected separately
				if (mat.HasTransparency && !transparentPass) {
					CollectSceneNode( node );
				} else {
					ApplyMaterial(mat,false,node.TextureTransform.Matrix);
					DrawDisplayList(list);

					// draw the node twice in the transparent material for ghost effect
					if (node.HasGhost) {
						Matrix4 rot = new Matrix4( node.WorldTransform.InverseMatrix );

						// Only the rotation and scale of the inverse world transform are kept. The
						// ghost offset is a direction, so the world-space offset is turned into a
						// local shift for the current modelview.
						rot[3,0] = rot[3,1] = rot[3,2] = 0.0;
						
						Vector3 offset = node.GhostOffset.Transformed(rot);

						Gl.glTranslated( -offset.x,-offset.y,-offset.z );
						ApplyMaterial(mat,true,node.TextureTransform.Matrix);
						DrawDisplayList(list);
						// Translating back undoes the ghost shift, so later drawing is not
						// displaced.
						Gl.glTranslated( offset.x,offset.y,offset.z );
					}
				}				
			}

			if (node.Selected && SelectionMethod == SelectionMode.Outline) {
				// Draw the selection bounding box
				Gl.glDisable( Gl.GL_LIGHTING );
				Gl.glDisable( Gl.GL_BLEND );

				DrawBoundingBox( node );
				
				// Clean up
				Gl.glColor3d( 1.0,1.0,1.0 );
				Gl.glEnable( Gl.GL_LIGHTING );
				// Lighting was changed directly, so the cached material is cleared to make it
				// reapply.
				currentMaterial = null;
			}

			if (node.HasLines3D) {
				Gl.glDisable( Gl.GL_LIGHTING );
				Gl.glDisable( Gl.GL_BLEND );

				DrawLines3D( node );
				
				// Clean up
				Gl.glColor3d( 1.0,1.0,1.0 );
				Gl.glEnable( Gl.GL_LIGHTING );
				currentMaterial = null;
			}

			if (ShowVertexNormals || ShowFaceNormals) {
				// show the normals
				Gl.glDisable( Gl.GL_LIGHTING );
				Gl.glDisable( Gl.GL_BLEND );

				DrawNormals(node,ShowVertexNormals,ShowFaceNormals);
				Gl.glColor3d(1.0,1.0,1.0);
				Gl.glEnable( Gl.GL_LIGHTING );
				currentMaterial = null;				
			}

			CollectSnapPoints(node);
		}

		/// <summary>
		/// Performs the flat shaded solid rendering
		/// </summary>
		/// <param name="sceneManager"></param>
		private void RenderSolidGraph(ISceneGraph sceneManager) {
			// The scene is simply traversed and rendered
			Gl.glShadeModel( Gl.GL_FLAT );				// no smoothing
			RenderObjects( sceneManager );
		}

		/// <summary>
		/// A single step of solid rendering with textures switched off for overlays
		/// </summary>
		private void RenderSolidNodeUntextured(ISceneNode node) {
			if (node == null) {
				return;
			}

			IDisplayList list = node.DisplayList;

			// Render node 
			if (list != null && list.FaceCount > 0 && list.VertexCount > 0) {
				// Select the proper material - depending on the mode!
				IMaterial mat = list.Material;
				if (mat == null) {
					mat = SceneManager.DefaultMaterial;
				}

				// if Material selection method is used and node.IsSelected, use select material
				if (SelectionMethod == SelectionMode.Material && node.IsSelected) {
					// Make sure the select material adapts to single/double sided
					SceneManager.SelectionMaterial.TwoSided = mat.TwoSided;
					mat = SceneManager.SelectionMaterial;
				} else if ( node.IsTransparent ) {
					mat = SceneManager.TransparentMaterial;
				} else if ( node.IsHighlighted ) {
					// Unlike the other node renderers, this one has no customized material branch.
					mat = SceneManager.HighlightMaterial;
				}

				// transparent nodes are collected separately
				if (mat.HasTransparency && !transparentPass) {
					CollectSceneNode( node );
				} else {
					ApplyMaterial(mat,false,node.TextureTransform.Matrix);
					DrawDisplayList(list);

					// draw the node twice in the transparent material for ghost effect
					if (node.HasGhost) {
						Matrix4 rot = new Matrix4( node.WorldTransform.InverseMatrix );

						rot[3,0] = rot[3,1] = rot[3,2] = 0.0;
						
						Vector3 offset = node.GhostOffset.Transformed(rot);

						Gl.glTranslated( -offset.x,-offset.y,-offset.z );
						ApplyMaterial(mat,true,node.TextureTransform.Matrix);
						DrawDisplayList(list);
						Gl.glTranslated( offset.x,offset.y,offset.z );
					}
				}
			}

			// if Outline selection method is used, draw the bounding box
			if (node.Selected && SelectionMethod == SelectionMode.Outline) {
				// Draw the selection bounding box
				Gl.glDisable( Gl.GL_LIGHTING );
				Gl.glDisable( Gl.GL_TEXTURE_2D );
				Gl.glDisable( Gl.GL_BLEND );

				DrawBoundingBox( node );
				
				// Clean up
				Gl.glColor3d( 1.0,1.0,1.0 );
				Gl.glEnable( Gl.GL_LIGHTING );
				currentMaterial = null;
			}

			if (node.HasLines3D) {
				Gl.glDisable( Gl.GL_LIGHTING );
				Gl.glDisable( Gl.GL_TEXTURE_2D );
				Gl.glDisable( Gl.GL_BLEND );

				DrawLines3D( node );
				
				// Clean up
				Gl.glColor3d( 1.0,1.0,1.0 );
				Gl.glEnable( Gl.GL_LIGHTING );
				currentMaterial = null;
			}

			if (ShowVertexNormals || ShowFaceNormals) {
				// show the normals
				Gl.glDisable( Gl.GL_LIGHTING );
				Gl.glDisable( Gl.GL_TEXTURE_2D );
				Gl.glDisable( Gl.GL_BLEND );

				DrawNormals(node,ShowVertexNormals,ShowFaceNormals);
				Gl.glColor3d(1.0,1.0,1.0);
				Gl.glEnable( Gl.GL_LIGHTING );
				currentMaterial = null;				
			}

			CollectSnapPoints(node);
		}

		/// <summary>
		/// Performs the flat shaded rendering for untextured overlays
		/// </summary>
		/// <param name="sceneManager"></param>
		private void RenderSolidGraphUntextured(ISceneGraph sceneManager) {
			Gl.glShadeModel( Gl.GL_FLAT );
			RenderObjects( sceneManager );
		}
			
		/// <summary>
		/// A single step of solid rendering, ghosts are drawn for all nodes
		/// </summary>
		private void RenderSolidNodeGhosted(ISceneNode node) {
			if (node == null) {
				return;
			}

			IDisplayList list = node.DisplayList;

			// Render node 
			if (list != null && list.FaceCount > 0 && list.VertexCount > 0) {
				// Select the proper material - depending on the mode!
				IMaterial mat = list.Material;
				if (mat == null) {
					mat = SceneManager.DefaultMaterial;
				}

				// if Material selection method is used and node is selected, use select material
				if (SelectionMethod == SelectionMode.Material && node.IsSelected) {
					// Make sure the select material adapts to single/double sided
					SceneManager.SelectionMaterial.TwoSided = mat.TwoSided;
					mat = SceneManager.SelectionMaterial;
				} else if ( node.IsTransparent ) {
					mat = SceneManager.TransparentMaterial;
				} else if ( node.IsHighlighted ) {
					mat = SceneManager.HighlightMaterial;
				} else if ( node.IsCustomized ) {
					mat = SceneManager.CustomMaterial;
				}

				// transparent nodes are collected separately
				if (mat.HasTransparency && !transparentPass) {
					CollectSceneNode( node );
				} else {
					ApplyMaterial(mat,false,node.TextureTransform.Matrix);
					DrawDisplayList(list);
				}

				// draw the object twice in the transparent material for ghost effect
				if (node.HasGhost) {
					Matrix4 rot = new Matrix4( node.WorldTransform.InverseMatrix );

					rot[3,0] = rot[3,1] = rot[3,2] = 0.0;
						
					Vector3 offset = node.GhostOffset.Transformed(rot);

					Gl.glTranslated( -offset.x,-offset.y,-offset.z );
					ApplyMaterial(mat,true,node.TextureTransform.Matrix);
					DrawDisplayList(list);
					Gl.glTranslated( offset.x,offset.y,offset.z );
				}
			}

			if (node.Selected && SelectionMethod == SelectionMode.Outline) {
				// Draw the selection bounding box
				Gl.glDisable( Gl.GL_LIGHTING );
				Gl.glDisable( Gl.GL_TEXTURE_2D );
				Gl.glDisable( Gl.GL_BLEND );

				DrawBoundingBox( node );
				
				// Clean up
				Gl.glColor3d( 1.0,1.0,1.0 );
				Gl.glEnable( Gl.GL_LIGHTING );
				currentMaterial = null;
			}

			if (node.HasLines3D) {
				Gl.glDisable( Gl.GL_LIGHTING );
				Gl.glDisable( Gl.GL_TEXTURE_2D );
				Gl.glDisable( Gl.GL_BLEND );

				DrawLines3D( node );
								 
				// Clean up
				Gl.glColor3d( 1.0,1.0,1.0 );
				Gl.glEnable( Gl.GL_LIGHTING );
				currentMaterial = null;
			}

			if (ShowVertexNormals || ShowFaceNormals) {
				// show the normals
				Gl.glDisable( Gl.GL_LIGHTING );
				Gl.glDisable( Gl.GL_TEXTURE_2D );
				Gl.glDisable( Gl.GL_BLEND );

				DrawNormals(node,ShowVertexNormals,ShowFaceNormals);
				Gl.glColor3d(1.0,1.0,1.0);
				Gl.glEnable( Gl.GL_LIGHTING );
				currentMaterial = null;				
			}

			CollectSnapPoints(node);
		}

		/// <summary>
		/// Performs the smooth shaded (Gouraud) rendering
		/// </summary>
		/// <param name="sceneManager"></param>
		private void RenderSmoothGraph(ISceneGraph sceneManager) {
			Gl.glShadeModel( Gl.GL_SMOOTH );
			RenderObjects( sceneManager );
		}
	}
}
