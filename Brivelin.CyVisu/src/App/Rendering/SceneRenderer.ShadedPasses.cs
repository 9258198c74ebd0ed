/*
 * Draws scene graphs in three OpenGL fixed-function styles: white (or selection-coloured) faces
 * with black edge lines, material-shaded faces with the same lines, and multi-pass lighting with
 * stencil shadow volumes. It also draws screen-space background quads. Each traversal method sets
 * GL state, stores a pass number in renderPass and calls RenderObjects once per pass. The node
 * methods here read renderPass to choose what to emit, and draw no geometry when it is 0.
 * RenderWithLights reuses GL_LIGHT0 for every light and caches that light's world position or
 * direction in cachedBoundsCenter and cachedLightIsPoint, which ExtrusionDirection reads during
 * the shadow-volume passes.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Tao.OpenGl;

namespace App.Rendering {
        internal partial class SceneRenderer : DefaultRenderer {
                /// <summary>
                /// True when the light being processed has a position (point or spot), false for a
                /// direction-only light; it is set per light in RenderWithLights before that
                /// light's shadow passes and read only by ExtrusionDirection.
                /// </summary>
                private bool cachedLightIsPoint;

                /// <summary>
                /// Returns the unit vector along which a world-space vertex is pushed to build a
                /// shadow-volume side. For a positioned light it is the normalized direction from
                /// the cached light position to the vertex, e.g. a light at (0,10,0) and a vertex
                /// at (0,0,0) give (0,-1,0). For a directional light the cached vector is already
                /// the normalized travel direction, so every vertex gets that same vector.
                /// </summary>
                private Vector3 ExtrusionDirection(Vector3 vert) {
                        if(!cachedLightIsPoint) return cachedBoundsCenter;
                        Vector3 dir = vert - cachedBoundsCenter;
                        dir.Normalize();
                        return dir;
                }

                #region Drawing Methods
                /// <summary>
                /// Draws the scene node as white faces with black outlines.
                /// </summary>
                /// <param name="node">scene node to render</param>
                private void RenderNodeOutline(ISceneNode node) {
                        // Per-node step of the outline style. Pass 1 fills opaque faces with a
                        // flat colour and then draws the node's annotations and collects its snap
                        // points; pass 2 emits border and silhouette edges as GL lines. A node
                        // without a display list, faces or vertices still gets its pass-1
                        // annotations.
                        if (node == null) return;
                        IDisplayList dispList = node.DisplayList;
                        // If there are NO faces or lines or NO vertices, we can leave right away
                        if(dispList != null && (dispList.FaceCount > 0) && (dispList.VertexCount > 0)) {
                                if(renderPass == 1) {
                                        // Render the faces for first pass
                                        IMaterial matf = dispList.Material;
                                        if(matf == null) matf = SceneManager.DefaultMaterial;
                                        // The transparency check uses the display list's own
                                        // material, before any state override, and returning here
                                        // also skips the pass-1 annotation block below for this
                                        // node.
                                        if(matf.HasTransparency) return;
                                        Gl.glColor3d(1, 1, 1);
                                        if((SelectionMethod == SelectionMode.Material) && (node.IsSelected)) {
                                                matf = SceneManager.SelectionMaterial;
                                                // Only the selection case picks another colour here;
                                                // transparent, highlighted and customized nodes swap
                                                // the material but keep the white colour set just
                                                // above.
                                                Gl.glColor3d(matf.BaseColor.r, matf.BaseColor.g, matf.BaseColor.b);
                                        }
                                        else if(node.IsTransparent) matf = SceneManager.TransparentMaterial;
                                        else if(node.IsHighlighted) matf = SceneManager.HighlightMaterial;
                                        else if(node.IsCustomized) matf = SceneManager.CustomMaterial;
                                        // Solid 3D Model
                                        DrawDisplayList(dispList);
                                }
                                else if(renderPass == 2) {
                                        // Render the face silhouettes for second passes, only adds to the color buffer
                                        // Calculate the camera direction from the model view matrix
                                        Vector3 vert1 = new Vector3();
                                        // Scratch vectors are allocated once per node and filled
                                        // by GetVertex and GetFaceNormal for every edge, so the
                                        // loop creates no vectors per edge.
                                        Vector3 vert2 = new Vector3();
                                        Vector3 faceNormal1 = new Vector3();
                                        Vector3 faceNormal2 = new Vector3();
                                        Matrix4 modelViewMatrix = new Matrix4();
                                        // Copies the model-view matrix that is current while this
                                        // node is drawn into the matrix's backing array.
                                        Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, modelViewMatrix.AsArray);
                                        Vector3 cameraDir = new Vector3();
                                        // The view vector is the negated entries [0,2], [1,2] and
                                        // [2,2]; a face counts as facing the camera when its
                                        // normal has a positive dot product with it.
                                        cameraDir.x = -modelViewMatrix[0, 2];
                                        cameraDir.y = -modelViewMatrix[1, 2];
                                        cameraDir.z = -modelViewMatrix[2, 2];
                                        // Every edge of the node goes into one GL_LINES batch, two
                                        // vertices per drawn edge, so all glVertex calls of the
                                        // loop must stay between this glBegin and the glEnd after
                                        // it.
                                        Gl.glBegin(Gl.GL_LINES);
                                        for(int i = 0; i < dispList.EdgeCount; ++i) {
                                                VertexEdge edge = dispList.Edges[i];
                                                // A negative f1 or f2 marks a missing neighbour
                                                // face, so the edge lies on the mesh border.
                                                if(edge.f1 < 0 || edge.f2 < 0) {
                                                        // Border edges are always drawn
                                                        dispList.GetVertex(edge.v1, vert1);
                                                        dispList.GetVertex(edge.v2, vert2);
                                                        Gl.glVertex3d(vert1.x, vert1.y, vert1.z);
                                                        Gl.glVertex3d(vert2.x, vert2.y, vert2.z);
                                                        continue;
                                                }
                                                // Interior edges whose stored dot value is below
                                                // 0.01 are never drawn, whatever the orientation of
                                                // their faces.
                                                if(edge.dot < 0.01f)  continue;
                                                dispList.GetFaceNormal(edge.f1, faceNormal1);
                                                dispList.GetFaceNormal(edge.f2, faceNormal2);
                                                bool vis1 = Vector3.DotProduct(cameraDir, faceNormal1) > 0.0;
                                                bool vis2 = Vector3.DotProduct(cameraDir, faceNormal2) > 0.0;
                                                // Both faces toward the camera means an inner edge
                                                // and is skipped; exactly one toward it is a
                                                // silhouette and is drawn. For example, vis1 true,
                                                // vis2 false and dot 0.2 pass every test and produce
                                                // a line.
                                                if(vis1 && vis2) continue;
                                                // When both faces point away, the edge is still
                                                // drawn if its dot value is at most 0.4; e.g. dot
                                                // 0.3 is drawn and 0.5 is skipped.
                                                if(!vis1 && !vis2 && edge.dot > 0.4f) continue;
                                                dispList.GetVertex(edge.v1, vert1);
                                                dispList.GetVertex(edge.v2, vert2);
                                                Gl.glVertex3d(vert1.x, vert1.y, vert1.z);
                                                Gl.glVertex3d(vert2.x, vert2.y, vert2.z);
                                        }
                                        Gl.glEnd();
                                }
                        }
                        // Annotations for every object that has one
                        if(renderPass == 1) {
                                // Selection is shown as a bounding box only in
                                // SelectionMode.Annotation; in Material mode the face colour marks
                                // it instead. The colour is reset to black after each helper.
                                if(node.Selected && (SelectionMethod == SelectionMode.Annotation)) {
                                        DrawBoundingBox(node);
                                        Gl.glColor3d(0, 0, 0);
                                }
                                if(node.HasLines3D) {
                                        DrawLines3D(node);
                                        Gl.glColor3d(0, 0, 0);
                                }
                                // Normals are drawn for every node whenever either display flag is
                                // on; DrawNormals receives both flags to decide which kinds to
                                // show.
                                if(ShowVertexNormals || ShowFaceNormals) {
                                        DrawNormals(node, ShowVertexNormals, ShowFaceNormals);
                                        Gl.glColor3d(0, 0, 0);
                                }
                                // Snap points are gathered on every pass-1 visit, after drawing,
                                // whether or not the node had geometry.
                                CollectSnapPoints(node);
                        }
                }

                /// <summary>
                /// Draws the scene node with its material, ghost and outlines.
                /// </summary>
                /// <param name="node">scene node to render</param>
                private void RenderNodeWithGhost(ISceneNode node) {
                        // Per-node step of the shaded style. Pass 1 applies the node's material
                        // and draws its faces and an optional offset ghost copy, or defers
                        // transparent materials through CollectSceneNode. Pass 2 emits the same
                        // edge lines as RenderNodeOutline. Pass 1 also draws annotations.
                        if(node == null) return;
                        IDisplayList dispList = node.DisplayList;
                        // If there are NO faces or lines or NO vertices, we can leave right away
                        if(dispList != null && (dispList.FaceCount > 0) && (dispList.VertexCount > 0)) {
                                if(renderPass == 1) {
                                        // Render the faces for first pass
                                        IMaterial matf = dispList.Material;
                                        if(matf == null) matf = SceneManager.DefaultMaterial;
                                        if((SelectionMethod == SelectionMode.Material) && (node.IsSelected)) {
                                                // The shared selection material takes the node's
                                                // two-sidedness before it replaces the node's
                                                // material, and it keeps that setting until the next
                                                // selected node writes it again.
                                                SceneManager.SelectionMaterial.TwoSided = matf.TwoSided;
                                                matf = SceneManager.SelectionMaterial;
                                        }
                                        else if(node.IsTransparent) matf = SceneManager.TransparentMaterial;
                                        else if(node.IsHighlighted) matf = SceneManager.HighlightMaterial;
                                        else if(node.IsCustomized) matf = SceneManager.CustomMaterial;

                                        // With transparentPass set, transparent materials are drawn in this
                                        // pass like opaque ones instead of being deferred.
                                        if(matf.HasTransparency && !transparentPass) {
                                                // This is covered in a later pass
                                                CollectSceneNode(node);
                                        }
                                        else {
                                                // The second argument is false for the normal look
                                                // and true for the ghost copy below; the node's
                                                // texture transform is passed in both cases.
                                                ApplyMaterial(matf, false, node.TextureTransform.Matrix);

                                                // Solid 3D Model
                                                DrawDisplayList(dispList);

                                                // Ghost effect
                                                if(node.HasGhost) {
                                                        // Copies the inverse world matrix and zeroes its
                                                        // [3,0], [3,1] and [3,2] entries, the same entries
                                                        // the light code clears to keep only orientation, so
                                                        // GhostOffset is turned into the node's local axes
                                                        // without picking up a translation.
                                                        Matrix4 mat = new Matrix4(node.WorldTransform.InverseMatrix);
                                                        mat[3, 0] = mat[3, 1] = mat[3, 2] = 0.0;
                                                        Vector3 ghostDir = node.GhostOffset.Transformed(mat);
                                                        // The ghost copy is drawn shifted by minus the
                                                        // transformed offset; e.g. a transformed offset of
                                                        // (0,0,2) moves the copy 2 units along local -z.
                                                        Gl.glTranslated(-ghostDir.x, -ghostDir.y, -ghostDir.z);

                                                        ApplyMaterial(matf, true, node.TextureTransform.Matrix);
                                                        DrawDisplayList(dispList);

                                                        // Translating back by the same vector restores the
                                                        // model-view; without it, later draws that rely on
                                                        // the current model-view would stay shifted.
                                                        Gl.glTranslated(ghostDir.x, ghostDir.y, ghostDir.z);
                                                }
                                        }
                                }
                                else if(renderPass == 2) {
                                        // Render the face silhouettes for second passes, only adds to the color buffer
                                        // Calculate the camera direction from the model view matrix
                                        Vector3 vert1 = new Vector3();
                                        Vector3 vert2 = new Vector3();
                                        Vector3 faceNormal1 = new Vector3();
                                        Vector3 faceNormal2 = new Vector3();
                                        Matrix4 modelViewMatrix = new Matrix4();
                                        Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, modelViewMatrix.AsArray);
                                        Vector3 cameraDir = new Vector3();
                                        cameraDir.x = -modelViewMatrix[0, 2];
                                        cameraDir.y = -modelViewMatrix[1, 2];
                                        cameraDir.z = -modelViewMatrix[2, 2];
                                        Gl.glBegin(Gl.GL_LINES);
                                        // Same edge selection as in RenderNodeOutline: border
                                        // edges always, interior edges by the orientation of their
                                        // two faces toward the camera and the 0.01 and 0.4
                                        // thresholds on edge.dot.
                                        for(int i = 0; i < dispList.EdgeCount; ++i) {
                                                VertexEdge edge = dispList.Edges[i];
                                                if(edge.f1 < 0 || edge.f2 < 0) {
                                                        dispList.GetVertex(edge.v1, vert1);
                                                        dispList.GetVertex(edge.v2, vert2);
                                                        Gl.glVertex3d(vert1.x, vert1.y, vert1.z);
                                                        Gl.glVertex3d(vert2.x, vert2.y, vert2.z);
                                                        continue;
                                                }
                                                if(edge.dot < 0.01f) continue;
                                                dispList.GetFaceNormal(edge.f1, faceNormal1);
                                                dispList.GetFaceNormal(edge.f2, faceNormal2);
                                                bool vis1 = Vector3.DotProduct(cameraDir, faceNormal1) > 0.0;
                                                bool vis2 = Vector3.DotProduct(cameraDir, faceNormal2) > 0.0;
                                                if(vis1 && vis2) continue;
                                                if(!vis1 && !vis2 && edge.dot > 0.4f) continue;
                                                dispList.GetVertex(edge.v1, vert1);
                                                dispList.GetVertex(edge.v2, vert2);
                                                Gl.glVertex3d(vert1.x, vert1.y, vert1.z);
                                                Gl.glVertex3d(vert2.x, vert2.y, vert2.z);
                                        }
                                        Gl.glEnd();
                                }
                        }

                        // Annotations for every object that has one
                        if(renderPass == 1) {
                                // Same annotation sequence as RenderNodeOutline, also in pass 1. A
                                // deferred transparent node still reaches this block, because
                                // deferral does not return.
                                if(node.Selected && (SelectionMethod == SelectionMode.Annotation)) {
                                        DrawBoundingBox(node);
                                        Gl.glColor3d(0, 0, 0);
                                }

                                if(node.HasLines3D) {
                                        DrawLines3D(node);
                                        Gl.glColor3d(0, 0, 0);
                                }

                                if(ShowVertexNormals || ShowFaceNormals) {
                                        DrawNormals(node, ShowVertexNormals, ShowFaceNormals);
                                        Gl.glColor3d(0, 0, 0);
                                }

                                CollectSnapPoints(node);
                        }
                }
                #endregion

                #region Traversal Methods
                /// <summary>
                /// Draws the scene graph as white faces with black outlines.
                /// </summary>
                /// <param name="graph">scene graph to render</param>
                private void RenderOutlines(ISceneGraph graph) {
                        // Texturing and lighting are off for both passes, so faces come out in the
                        // flat colours set per node and lines in plain black.
                        Gl.glDisable(Gl.GL_TEXTURE_2D);
                        Gl.glDisable(Gl.GL_LIGHTING);
                        Gl.glColor3d(1, 1, 1);
                        // Push the faces back so that the outlines stay visible
                        Gl.glPolygonOffset(1.0f, 1.0f);
                        // Polygon offset affects only filled polygons, so the pass-1 faces are
                        // pushed back in depth while the pass-2 lines keep their true depth.
                        Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);
                        // Strict LESS for the face pass; pass 2 switches to LEQUAL so a line lying
                        // exactly at a surface's depth still passes.
                        Gl.glDepthFunc(Gl.GL_LESS);
                        // First Pass - White faces
                        renderPass = 1;
                        // RenderObjects walks the graph once per pass; the node methods read
                        // renderPass to choose faces (1) or edges (2).
                        RenderObjects(graph);
                        // Second Pass - Outlines
                        Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
                        // Black is the outline colour; RenderNodeOutline sets no colour in pass 2,
                        // so every edge line uses it.
                        Gl.glColor3d(0, 0, 0);
                        Gl.glDepthFunc(Gl.GL_LEQUAL);
                        Gl.glEnable(Gl.GL_LINE_SMOOTH);
                        // Blending by source alpha lets the smoothed line fringes fade into the
                        // faces behind them.
                        Gl.glEnable(Gl.GL_BLEND); // Alpha antialias
                        Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
                        renderPass = 2;
                        RenderObjects(graph);
                        Gl.glDisable(Gl.GL_LINE_SMOOTH);
                        Gl.glDisable(Gl.GL_BLEND); // Alpha antialias
                        // Resetting to 0 leaves the node methods with no matching branch, so a
                        // call outside a traversal draws no geometry.
                        renderPass = 0;
                }

                /// <summary>
                /// Draws the scene graph as shaded faces with black outlines.
                /// </summary>
                /// <param name="graph">scene graph to render</param>
                private void RenderShadedScene(ISceneGraph graph) {
                        // Set up the lights
                        ApplyLighting(graph);

                        // Set these parameters up for all passes
                        // Set the shading model to smooth shaded and color to white
                        Gl.glShadeModel(Gl.GL_SMOOTH);
                        // Push the faces back so that the outlines stay visible
                        Gl.glPolygonOffset(1.0f, 1.0f);
                        // Same depth setup as RenderOutlines: faces are offset back and drawn with
                        // LESS, and lines come later with LEQUAL.
                        Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);
                        Gl.glDepthFunc(Gl.GL_LESS);
                        // Enable lighting so we have a nice dimming effect
                        Gl.glColor3d(1, 1, 1);
                        // Lighting is on only while the face pass applies each node's material.
                        Gl.glEnable(Gl.GL_LIGHTING);
                        // First Pass - Shaded faces
                        renderPass = 1;
                        RenderObjects(graph);
                        // Disable lighting
                        Gl.glDisable(Gl.GL_LIGHTING);
                        // Texturing is switched off before the outline pass so edge lines are not
                        // drawn with the last bound texture.
                        Gl.glDisable(Gl.GL_TEXTURE_2D);
                        // Second Pass - Outlines
                        Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
                        Gl.glColor3d(0, 0, 0); // Color for the outlines
                        Gl.glDepthFunc(Gl.GL_LEQUAL);
                        // Final touches
                        Gl.glEnable(Gl.GL_LINE_SMOOTH);
                        Gl.glEnable(Gl.GL_BLEND); // Alpha antialias
                        Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
                        renderPass = 2;
                        RenderObjects(graph);
                        // Lighting is switched back on after the outline pass, while texturing and
                        // polygon offset stay off.
                        Gl.glEnable(Gl.GL_LIGHTING);
                        Gl.glDisable(Gl.GL_LINE_SMOOTH);
                        Gl.glDisable(Gl.GL_BLEND); // Alpha antialias
                        renderPass = 0;
                }

                /// <summary>
                /// Draws the scene node for the current pass of the lighting and shadow volume rendering.
                /// </summary>
                /// <param name="node">scene node to render</param>
                private void RenderNodePasses(ISceneNode node) {
                        // Per-node step of the lit style, chosen by renderPass. Pass 1 lays down
                        // depth with ambient and emissive colour, passes 2 and 3 emit
                        // shadow-volume side quads for the stencil counts, pass 4 adds one light's
                        // contribution to the colour buffer, and pass 5 draws annotations.
                        // Transparent materials are left out of passes 1 to 4, so they get neither
                        // light nor shadow here.
                        if(node == null) return;
                        IDisplayList dispList = node.DisplayList;
                        // If there are NO faces or lines or vertices, we can leave right away
                        if(dispList != null && (dispList.FaceCount > 0) && (dispList.VertexCount > 0)) {
                                if(renderPass == 1) {
                                        // Render the faces with the ambient light only
                                        IMaterial matf = dispList.Material;
                                        if(matf == null) matf = SceneManager.DefaultMaterial;
                                        if(SelectionMethod == SelectionMode.Material && node.IsSelected) {
                                                SceneManager.SelectionMaterial.TwoSided = matf.TwoSided;
                                                matf = SceneManager.SelectionMaterial;
                                        }
                                        else if(node.IsTransparent) matf = SceneManager.TransparentMaterial;
                                        else if(node.IsHighlighted) matf = SceneManager.HighlightMaterial;
                                        else if(node.IsCustomized) matf = SceneManager.CustomMaterial;

                                        if(matf.HasTransparency) return;

                                        // Ambient reflectance is the base colour scaled by the
                                        // diffuse intensity, with alpha 1; e.g. base (1, 0.5, 0)
                                        // with intensity 0.8 gives (0.8, 0.4, 0, 1).
                                        Color4 col = matf.BaseColor;
                                        float[] colorf = new float[4];
                                        colorf[0] = (float)(col.r * matf.DiffuseIntensity);
                                        colorf[1] = (float)(col.g * matf.DiffuseIntensity);
                                        colorf[2] = (float)(col.b * matf.DiffuseIntensity);
                                        colorf[3] = 1.0f;
                                        Gl.glMaterialfv(Gl.GL_FRONT_AND_BACK, Gl.GL_AMBIENT, colorf);
                                        // Emission is black unless the material is emissive, so in
                                        // this pass, with every light unit off, a non-emissive
                                        // face shows only the global ambient times its ambient
                                        // reflectance.
                                        if(!matf.HasEmissive) {
                                                colorf[0] = colorf[1] = colorf[2] = 0.0f;
                                        }
                                        else {
                                                col = matf.EmissiveColor;
                                                colorf[0] = (float)(col.r * matf.EmissiveIntensity);
                                                colorf[1] = (float)(col.g * matf.EmissiveIntensity);
                                                colorf[2] = (float)(col.b * matf.EmissiveIntensity);
                                        }
                                        colorf[3] = 1.0f;
                                        Gl.glMaterialfv(Gl.GL_FRONT_AND_BACK, Gl.GL_EMISSION, colorf);

                                        // Render the faces for the depth buffer
                                        DrawDisplayList(dispList);
                                }
                                else if(renderPass == 2 || renderPass == 3) {
                                        // Render the shadow volume sides for the stencil buffer
                                        IMaterial matf = dispList.Material;
                                        // The material is resolved as in pass 1, so the same nodes
                                        // are skipped as transparent in every pass.
                                        if(matf == null) matf = SceneManager.DefaultMaterial;
                                        if(SelectionMethod == SelectionMode.Material && node.IsSelected) {
                                                SceneManager.SelectionMaterial.TwoSided = matf.TwoSided;
                                                matf = SceneManager.SelectionMaterial;
                                        }
                                        else if(node.IsTransparent) matf = SceneManager.TransparentMaterial;
                                        else if(node.IsHighlighted) matf = SceneManager.HighlightMaterial;
                                        else if(node.IsCustomized) matf = SceneManager.CustomMaterial;

                                        if(matf.HasTransparency) return;

                                        Vector3 vert1 = new Vector3();
                                        Vector3 vert2 = new Vector3();
                                        Vector3 extruded2 = new Vector3();
                                        Vector3 extruded1 = new Vector3();
                                        Vector3 faceNormal1 = new Vector3();
                                        Vector3 faceNormal2 = new Vector3();

                                        // The inverse-transpose of the world matrix turns
                                        // object-space face normals into world space, matching the
                                        // world-space vertices below even under non-uniform scale.
                                        Matrix4 invTransMat = node.WorldTransform.InverseMatrix.Transposed();

                                        // Each silhouette edge becomes one quad made of its two
                                        // vertices and their copies pushed extrusionDistance along
                                        // the extrusion direction.
                                        Gl.glBegin(Gl.GL_QUADS);
                                        for(int i = 0; i < dispList.EdgeCount; ++i) {
                                                VertexEdge edge = dispList.Edges[i];
                                                // An edge with no adjacent face on either side is
                                                // ignored.
                                                if(edge.f1 < 0 && edge.f2 < 0) continue;
                                                dispList.GetVertex(edge.v1, vert1);
                                                // Vertices are moved to world space because the
                                                // cached light position or direction is in world
                                                // space.
                                                vert1.Transform(node.WorldTransform.Matrix);
                                                // cachedBoundsCenter holds either a light position or
                                                // a direction, depending on the light type set in the
                                                // caller; the extrusion vector is derived from it for
                                                // each vertex.
                                                Vector3 lightDir = ExtrusionDirection(vert1);
                                                // Border edges get the opposite normal on the missing side
                                                if(edge.f1 < 0) {
                                                        // With only f2 present, the real face normal goes
                                                        // into faceNormal1 and its inverse into faceNormal2.
                                                        // Exactly one of the two dot tests below is then
                                                        // positive unless the normal is perpendicular to the
                                                        // extrusion direction, so such a border edge counts
                                                        // as a silhouette.
                                                        dispList.GetFaceNormal(edge.f2, faceNormal1);
                                                        faceNormal1.TransformDirection(invTransMat);
                                                        bool vist = Vector3.DotProduct(lightDir, faceNormal1) > 0.0;
                                                        // In pass 3 a border edge whose single face points
                                                        // along the extrusion direction is dropped; pass 2
                                                        // keeps it.
                                                        if(vist && renderPass == 3) continue;
                                                        faceNormal2 = faceNormal1.Inverted();
                                                }
                                                else if(edge.f2 < 0) {
                                                        dispList.GetFaceNormal(edge.f1, faceNormal2);
                                                        faceNormal2.TransformDirection(invTransMat);
                                                        bool vist = Vector3.DotProduct(lightDir, faceNormal2) > 0.0;
                                                        if(vist && renderPass == 3) continue;
                                                        faceNormal1 = faceNormal2.Inverted();
                                                }
                                                else {
                                                        dispList.GetFaceNormal(edge.f1, faceNormal1);
                                                        dispList.GetFaceNormal(edge.f2, faceNormal2);
                                                        faceNormal1.TransformDirection(invTransMat);
                                                        faceNormal2.TransformDirection(invTransMat);
                                                }
                                                // A face points along the extrusion direction when
                                                // this dot product is positive, that is, it faces
                                                // away from a positioned light or along a
                                                // directional light's travel.
                                                bool vis1 = Vector3.DotProduct(lightDir, faceNormal1) > 0.0;
                                                bool vis2 = Vector3.DotProduct(lightDir, faceNormal2) > 0.0;
                                                // Only edges whose two faces disagree are silhouette
                                                // edges; e.g. dots of 0.3 and -0.2 pass, while 0.3
                                                // and 0.1 do not.
                                                if(vis1 && vis2) continue;
                                                if(!vis1 && !vis2) continue;

                                                // vert1 and its extrusion vector lightDir are
                                                // already in world space from above.
                                                dispList.GetVertex(edge.v2, vert2);
                                                vert2.Transform(node.WorldTransform.Matrix);
                                                extruded2.CopyValuesFrom(vert2);
                                                // Each endpoint gets its own extrusion direction,
                                                // which differs from vert1's only for positioned
                                                // lights.
                                                Vector3 dir2 = ExtrusionDirection(vert2);
                                                // extrusionDistance is twice the scene's
                                                // bounding-sphere radius, set in RenderWithLights,
                                                // so a vertex inside the sphere ends at or beyond
                                                // its surface; e.g. radius 5 pushes each vertex 10
                                                // units.
                                                extruded2.Translate(dir2.x * extrusionDistance, dir2.y * extrusionDistance, dir2.z * extrusionDistance);
                                                extruded1.CopyValuesFrom(vert1);
                                                extruded1.Translate(lightDir.x * extrusionDistance, lightDir.y * extrusionDistance, lightDir.z * extrusionDistance);
                                                // The quad order is vert1, vert2, extruded2,
                                                // extruded1, so the quad's facing, and with it which
                                                // of passes 2 and 3 culls it, follows the direction
                                                // in which the edge is stored.
                                                Gl.glVertex3d(vert1.x, vert1.y, vert1.z);
                                                Gl.glVertex3d(vert2.x, vert2.y, vert2.z);
                                                Gl.glVertex3d(extruded2.x, extruded2.y, extruded2.z);
                                                Gl.glVertex3d(extruded1.x, extruded1.y, extruded1.z);
                                        }
                                        Gl.glEnd();
                                }
                                else if(renderPass == 4) {
                                        // Render the lit faces, added to the color buffer
                                        IMaterial matf = dispList.Material;
                                        if(matf == null) matf = SceneManager.DefaultMaterial;
                                        if(SelectionMethod == SelectionMode.Material && node.IsSelected) {
                                                SceneManager.SelectionMaterial.TwoSided = matf.TwoSided;
                                                matf = SceneManager.SelectionMaterial;
                                        }
                                        else if(node.IsTransparent) matf = SceneManager.TransparentMaterial;
                                        else if(node.IsHighlighted) matf = SceneManager.HighlightMaterial;
                                        else if(node.IsCustomized) matf = SceneManager.CustomMaterial;

                                        if(matf.HasTransparency) return;

                                        // Unlike pass 1, the full material is applied so GL_LIGHT0
                                        // shades the faces.
                                        ApplyMaterial(matf, false, node.TextureTransform.Matrix);

                                        // ONE/ONE blending adds this light onto the image built so
                                        // far. Depth writes are off, so the pass-1 depth stays the
                                        // reference for the GL_EQUAL test that RenderWithLights
                                        // sets when shadows are on.
                                        Gl.glEnable(Gl.GL_BLEND);
                                        Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);
                                        Gl.glDepthMask(Gl.GL_FALSE);

                                        // Back faces are culled, so only front faces receive this
                                        // light's contribution.
                                        Gl.glEnable(Gl.GL_CULL_FACE);
                                        Gl.glCullFace(Gl.GL_BACK);

                                        DrawDisplayList(dispList);
                                }
                        }
                        // Annotations for every object that has one
                        if(renderPass == 5) {
                                // Pass 5 runs once after all lights, with blending, culling and
                                // stencil already off, so annotations are drawn over the lit
                                // image.
                                if(node.Selected && (SelectionMethod == SelectionMode.Annotation)) {
                                        DrawBoundingBox(node);
                                        Gl.glColor3d(0, 0, 0);
                                }
                                if(node.HasLines3D) {
                                        DrawLines3D(node);
                                        Gl.glColor3d(0, 0, 0);
                                }
                                if(ShowVertexNormals || ShowFaceNormals) {
                                        DrawNormals(node, ShowVertexNormals, ShowFaceNormals);
                                        Gl.glColor3d(0, 0, 0);
                                }
                                CollectSnapPoints(node);
                        }
                }

                /// <summary>
                /// Draws the scene graph, including lights, illumination and shadows.
                /// </summary>
                /// <param name="graph">scene graph to render</param>
                private void RenderWithLights(ISceneGraph graph) {
                        // Get light definitions
                        if(graph.Lights == null) return;
                        // With a null or empty light list the method returns before any pass, so
                        // not even the annotation pass runs.
                        if(graph.Lights.Count <= 0) return;
                        // Get maximum number of lights for the OpenGL driver
                        int numLights = openGlProperties.MaxLights;
                        // Enable lighting
                        Gl.glEnable(Gl.GL_LIGHTING);
                        // Disable all lights
                        for(int i = 0; i < numLights; ++i) {
                                // Every light unit the driver reports is switched off; only
                                // GL_LIGHT0 is enabled again later, and it is reconfigured for
                                // each scene light in turn.
                                Gl.glDisable(Gl.GL_LIGHT0 + i);
                        }
                        // Combine all ambient lights to get the light ambient component
                        Color4 lightAmbient = new Color4(0.0, 0.0, 0.0, 0.0);
                        // The ambient parts of enabled, visible lights that have ambient are
                        // summed; e.g. two white lights with AmbientIntensity 0.5 give (1, 1, 1)
                        // before Normalize.
                        for(int i = 0; i < graph.Lights.Count; ++i) {
                                ILightNode node = (ILightNode)graph.Lights[i];
                                if(node == null) continue;
                                if(!node.Enabled) continue;
                                if(!node.Visible) continue;
                                if(!node.HasAmbient) continue;
                                lightAmbient.r += node.LightColor.r * node.AmbientIntensity;
                                lightAmbient.g += node.LightColor.g * node.AmbientIntensity;
                                lightAmbient.b += node.LightColor.b * node.AmbientIntensity;
                        }
                        // Normalize the ambient lighting
                        lightAmbient.Normalize();
                        // Set the global light model with ambient light
                        ambientLightBuffer[0] = (float)lightAmbient.r;
                        // The summed ambient goes into the global light model, the only lighting
                        // active in the ambient pass because all light units are off.
                        ambientLightBuffer[1] = (float)lightAmbient.g;
                        ambientLightBuffer[2] = (float)lightAmbient.b;
                        ambientLightBuffer[3] = 1;
                        Gl.glLightModelfv(Gl.GL_LIGHT_MODEL_AMBIENT, ambientLightBuffer);

                        // Render the ambient pass
                        renderPass = 1;
                        // Pass 1 fills depth and the ambient plus emissive colour for every opaque
                        // node.
                        RenderObjects(graph);

                        // Disable lighting
                        ambientLightBuffer[0] = 0.0f;
                        // Global ambient is zeroed so the additive light passes do not add it
                        // again for each light; element 3 stays 1 and later serves as the alpha of
                        // the diffuse and specular colour.
                        ambientLightBuffer[1] = 0.0f;
                        ambientLightBuffer[2] = 0.0f;
                        ambientLightBuffer[3] = 1;
                        Gl.glLightModelfv(Gl.GL_LIGHT_MODEL_AMBIENT, ambientLightBuffer);
                        Gl.glDisable(Gl.GL_LIGHTING);
                        Gl.glShadeModel(Gl.GL_SMOOTH);

                        // Calculate shadow lines length from bounding box
                        extrusionDistance = graph.WorldBounds.SphereRadius * 2.0;

                        // Render each light additively
                        for(int i = 0; i < graph.Lights.Count; ++i) {
                                // Each enabled, visible light reconfigures GL_LIGHT0 and runs its
                                // own shadow and lighting passes. A light with neither position
                                // nor direction is skipped before any GL_LIGHT0 setting changes.
                                ILightNode node = (ILightNode)graph.Lights[i];
                                if(node == null) continue;
                                if(!node.Enabled) continue;
                                if(!node.Visible) continue;
                                // A light with both position and direction becomes a positioned
                                // light with a spot direction, and it counts as a point light for
                                // shadow extrusion.
                                if(node.HasPosition && node.HasDirection) {
                                        Matrix4 lightMatrix = new Matrix4(node.WorldTransform.Matrix);
                                        Matrix4 lightMatrixOrient = new Matrix4(lightMatrix);
                                        // Zeroing these entries keeps only the orientation part,
                                        // so the direction is rotated but not moved.
                                        lightMatrixOrient[3, 0] = 0.0;
                                        lightMatrixOrient[3, 1] = 0.0;
                                        lightMatrixOrient[3, 2] = 0.0;
                                        Vector3 nodeLightPos = node.Position.Transformed(lightMatrix);
                                        lightPositionBuffer[0] = (float)nodeLightPos.x;
                                        lightPositionBuffer[1] = (float)nodeLightPos.y;
                                        lightPositionBuffer[2] = (float)nodeLightPos.z;
                                        // A w of 1 marks a positional light in OpenGL.
                                        lightPositionBuffer[3] = 1;
                                        Gl.glLightfv(Gl.GL_LIGHT0, Gl.GL_POSITION, lightPositionBuffer);
                                        Vector3 nodeLightDir = node.Direction.Transformed(lightMatrixOrient);
                                        nodeLightDir.Normalize();
                                        lightDirectionBuffer[0] = (float)nodeLightDir.x;
                                        lightDirectionBuffer[1] = (float)nodeLightDir.y;
                                        lightDirectionBuffer[2] = (float)nodeLightDir.z;
                                        lightDirectionBuffer[3] = 0;
                                        Gl.glLightfv(Gl.GL_LIGHT0, Gl.GL_SPOT_DIRECTION, lightDirectionBuffer);
                                        // ExtrusionDirection subtracts this world-space position
                                        // from each vertex.
                                        cachedBoundsCenter = nodeLightPos;
                                        cachedLightIsPoint = true;
                                }
                                else if(node.HasDirection) {
                                        Matrix4 lightMatrixOrient = new Matrix4(node.WorldTransform.Matrix);
                                        lightMatrixOrient[3, 0] = 0.0;
                                        lightMatrixOrient[3, 1] = 0.0;
                                        lightMatrixOrient[3, 2] = 0.0;
                                        Vector3 nodeLightDir = node.Direction.Transformed(lightMatrixOrient);
                                        nodeLightDir.Normalize();
                                        // In OpenGL a position with w = 0 is a direction pointing
                                        // toward the light, so the travel direction is negated
                                        // here, while cachedBoundsCenter keeps the un-negated
                                        // travel direction for extrusion.
                                        lightDirectionBuffer[0] = (float)-nodeLightDir.x;
                                        lightDirectionBuffer[1] = (float)-nodeLightDir.y;
                                        lightDirectionBuffer[2] = (float)-nodeLightDir.z;
                                        lightDirectionBuffer[3] = 0;
                                        Gl.glLightfv(Gl.GL_LIGHT0, Gl.GL_POSITION, lightDirectionBuffer);
                                        cachedBoundsCenter = nodeLightDir;
                                        cachedLightIsPoint = false;
                                }
                                else if(node.HasPosition) {
                                        // Position-only lights use the full world matrix,
                                        // translation included, and keep the spot direction last
                                        // written to GL_LIGHT0.
                                        Matrix4 lightMatrix = new Matrix4(node.WorldTransform.Matrix);
                                        Vector3 nodeLightPos = node.Position.Transformed(lightMatrix);
                                        lightPositionBuffer[0] = (float)nodeLightPos.x;
                                        lightPositionBuffer[1] = (float)nodeLightPos.y;
                                        lightPositionBuffer[2] = (float)nodeLightPos.z;
                                        lightPositionBuffer[3] = 1;
                                        Gl.glLightfv(Gl.GL_LIGHT0, Gl.GL_POSITION, lightPositionBuffer);
                                        cachedBoundsCenter = nodeLightPos;
                                        cachedLightIsPoint = true;
                                }
                                else {
                                        continue;
                                }

                                if(node.HasCone) {
                                        // CutoffAngle is in radians and is halved after
                                        // conversion, because GL_SPOT_CUTOFF is measured from the
                                        // axis; e.g. 1.5708 rad (90 degrees) gives 45.
                                        // CutoffExponent is scaled by 128, the top of the exponent
                                        // range OpenGL accepts, so 0.5 gives 64.
                                        Gl.glLightf(Gl.GL_LIGHT0, Gl.GL_SPOT_CUTOFF, (float)Util.RadiansToDegrees(node.CutoffAngle)/2.0f);
                                        Gl.glLightf(Gl.GL_LIGHT0, Gl.GL_SPOT_EXPONENT, (float)node.CutoffExponent*128.0f);
                                }
                                else {
                                        // A cutoff of 180 degrees turns off the spot cone, so the
                                        // light shines in every direction.
                                        Gl.glLightf(Gl.GL_LIGHT0, Gl.GL_SPOT_CUTOFF, 180.0f);
                                        Gl.glLightf(Gl.GL_LIGHT0, Gl.GL_SPOT_EXPONENT, 0.0f);
                                }

                                if(node.HasDistanceAttenuation) {
                                        Gl.glLightf(Gl.GL_LIGHT0, Gl.GL_CONSTANT_ATTENUATION, (float)node.ConstantAttenuation);
                                        Gl.glLightf(Gl.GL_LIGHT0, Gl.GL_LINEAR_ATTENUATION, (float)node.LinearAttenuation);
                                        Gl.glLightf(Gl.GL_LIGHT0, Gl.GL_QUADRATIC_ATTENUATION, (float)node.QuadraticAttenuation);
                                }
                                else {
                                        // Attenuation factors of 1, 0 and 0 give no falloff with
                                        // distance.
                                        Gl.glLightf(Gl.GL_LIGHT0, Gl.GL_CONSTANT_ATTENUATION, 1.0f);
                                        Gl.glLightf(Gl.GL_LIGHT0, Gl.GL_LINEAR_ATTENUATION, 0.0f);
                                        Gl.glLightf(Gl.GL_LIGHT0, Gl.GL_QUADRATIC_ATTENUATION, 0.0f);
                                }
                                // Light colour times intensity is used for both diffuse and
                                // specular; the buffer's fourth element still holds 1 from the
                                // ambient reset.
                                ambientLightBuffer[0] = (float)(node.LightColor.r * node.Intensity);
                                ambientLightBuffer[1] = (float)(node.LightColor.g * node.Intensity);
                                ambientLightBuffer[2] = (float)(node.LightColor.b * node.Intensity);
                                Gl.glLightfv(Gl.GL_LIGHT0, Gl.GL_DIFFUSE, ambientLightBuffer);
                                Gl.glLightfv(Gl.GL_LIGHT0, Gl.GL_SPECULAR, ambientLightBuffer);

                                // Shadows use depth-fail stencil counting. Volume back faces
                                // increment where they fail the depth test and front faces
                                // decrement, so pixels left non-zero lie inside a shadow volume of
                                // this light.
                                if(node.CastsShadows) {
                                        // Clear the stencil buffer for the shadow volumes
                                        Gl.glClearStencil(0);
                                        Gl.glClear(Gl.GL_STENCIL_BUFFER_BIT);
                                        // Enable stenciling
                                        Gl.glEnable(Gl.GL_STENCIL_TEST);
                                        // A value of -1 has all bits set, so the test and the
                                        // writes use every stencil bit.
                                        Gl.glStencilFunc(Gl.GL_ALWAYS, 0, -1);
                                        Gl.glStencilMask(-1);
                                        // The depth test stays on with LESS, so volume faces are
                                        // compared against the depth laid down in pass 1.
                                        Gl.glEnable(Gl.GL_DEPTH_TEST);
                                        Gl.glDepthFunc(Gl.GL_LESS);
                                        Gl.glEnable(Gl.GL_CULL_FACE);
                                        // Disable lighting, color and depth writes
                                        Gl.glDisable(Gl.GL_LIGHTING);
                                        // Only the stencil buffer changes during the volume
                                        // passes; colour and depth from pass 1 stay as they are.
                                        Gl.glColorMask(Gl.GL_FALSE, Gl.GL_FALSE, Gl.GL_FALSE, Gl.GL_FALSE);
                                        Gl.glDepthMask(Gl.GL_FALSE);
                                        // With front faces culled, the next pass rasterizes volume
                                        // back faces, and glStencilOp's second argument, the
                                        // depth-fail action, increments with wrap.
                                        Gl.glCullFace(Gl.GL_FRONT);
                                        Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_INCR_WRAP_EXT, Gl.GL_KEEP);

                                        // Pass 2 - Increment stencil
                                        renderPass = 2;
                                        RenderObjects(graph);
                                        // Pass 3 - Decrement stencil
                                        Gl.glCullFace(Gl.GL_BACK);
                                        // Wrapping increment and decrement keep the final counts
                                        // right even when a value passes zero or the maximum
                                        // partway through the two passes.
                                        Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_DECR_WRAP_EXT, Gl.GL_KEEP);
                                        renderPass = 3;
                                        RenderObjects(graph);

                                        // Restore the color mask and only draw where the stencil is zero
                                        Gl.glColorMask(Gl.GL_TRUE, Gl.GL_TRUE, Gl.GL_TRUE, Gl.GL_TRUE);
                                        // GL_EQUAL against the pass-1 depth limits lighting to the
                                        // visible surface, and a stencil value of 0 limits it to
                                        // pixels outside every shadow volume of this light.
                                        Gl.glDepthFunc(Gl.GL_EQUAL);
                                        Gl.glStencilFunc(Gl.GL_EQUAL, 0, -1);
                                        // Stencil values stay unchanged during the lighting pass.
                                        Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_KEEP, Gl.GL_KEEP);
                                }
                                else {
                                        // Without shadows the stencil test is off, so this light
                                        // reaches every pixel.
                                        Gl.glDisable(Gl.GL_STENCIL_TEST);
                                }

                                // Pass 4 - Lighting
                                Gl.glEnable(Gl.GL_LIGHT0);
                                // Lighting and additive blending are set before pass 4;
                                // RenderNodePasses sets the same blend again, turns off depth
                                // writes and culls back faces for each node.
                                Gl.glEnable(Gl.GL_LIGHTING);
                                Gl.glEnable(Gl.GL_BLEND);
                                Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);
                                renderPass = 4;
                                RenderObjects(graph);
                        }

                        // Pass 5 - Annotations - Turn off stenciling
                        // Restore the depth tests
                        Gl.glDepthMask(Gl.GL_TRUE);
                        // Restores state for annotations: depth writes on, the LEQUAL depth test,
                        // and stencil off.
                        Gl.glDepthFunc(Gl.GL_LEQUAL);
                        Gl.glStencilFunc(Gl.GL_ALWAYS, 0, -1);
                        Gl.glDisable(Gl.GL_STENCIL_TEST);

                        Gl.glCullFace(Gl.GL_BACK);
                        Gl.glDisable(Gl.GL_CULL_FACE);
                        Gl.glDisable(Gl.GL_BLEND);
                        renderPass = 5;
                        RenderObjects(graph);

                        // Resetting to 0 leaves the node methods with no matching branch after the
                        // traversal.
                        renderPass = 0;
                }
                #endregion

                #region Texture Methods
                /// <summary>
                /// Draws one full-window textured quad in pixel coordinates, using whatever texture
                /// and texture state the caller has bound. Both matrices are pushed and popped, and
                /// model-view is left as the current matrix mode.
                /// </summary>
                private void DrawScreenQuad() {
                        Gl.glMatrixMode(Gl.GL_PROJECTION);
                        Gl.glPushMatrix();
                        Gl.glLoadIdentity();
                        // Setting top to 0 and bottom to Height makes y grow downward, so (0,0) is
                        // the window's top-left corner and texture coordinate (0,0) lands there.
                        Gl.glOrtho(0, Width, Height, 0, -1, 1);

                        Gl.glMatrixMode(Gl.GL_MODELVIEW);
                        Gl.glPushMatrix();
                        Gl.glLoadIdentity();

                        Gl.glBegin(Gl.GL_QUADS);
                        // White leaves the texture colour unchanged when the texture environment
                        // modulates by the vertex colour.
                        Gl.glColor3d(1, 1, 1);
                        Gl.glTexCoord2d(0, 0);
                        Gl.glVertex3d(0, 0, 0);
                        Gl.glTexCoord2d(1, 0);
                        Gl.glVertex3d(Width, 0, 0);
                        Gl.glTexCoord2d(1, 1);
                        Gl.glVertex3d(Width, Height, 0);
                        Gl.glTexCoord2d(0, 1);
                        Gl.glVertex3d(0, Height, 0);
                        Gl.glEnd();

                        // Pops in reverse mode order and ends in model-view mode, as on entry to
                        // the drawing code.
                        Gl.glMatrixMode(Gl.GL_PROJECTION);
                        Gl.glPopMatrix();
                        Gl.glMatrixMode(Gl.GL_MODELVIEW);
                        Gl.glPopMatrix();
                }

                /// <summary>
                /// Repeats tex across the window at the texture's own pixel size, starting from the
                /// image offset, with the same screen-space projection as DrawScreenQuad; the
                /// caller binds the texture.
                /// </summary>
                private void DrawTiledBackground(ITexture tex) {
                        Gl.glMatrixMode(Gl.GL_PROJECTION);
                        Gl.glPushMatrix();
                        Gl.glLoadIdentity();
                        Gl.glOrtho(0, Width, Height, 0, -1, 1);

                        Gl.glMatrixMode(Gl.GL_MODELVIEW);
                        Gl.glPushMatrix();
                        Gl.glLoadIdentity();
                        // Positive offsets are stepped back by whole tiles until they are at or
                        // before the window edge, so the first tile covers the left and top edges;
                        // e.g. ImageOffsetX 70 with a 64-pixel tile becomes 6, then -58. A
                        // negative offset is used as it is.
                        double xOffset = ImageOffsetX;
                        double yOffset = ImageOffsetY;
                        while(xOffset > 0) xOffset -= tex.Width;
                        while(yOffset > 0) yOffset -= tex.Height;
                        // Each tile is drawn at the texture's width and height, so its texels are
                        // not stretched to the window.
                        double jx = tex.Width;
                        double jy = tex.Height;

                        Gl.glBegin(Gl.GL_QUADS);
                        Gl.glColor3d(1, 1, 1);
                        double y = yOffset;
                        // Rows and columns go on while a tile's start is inside the window, so the
                        // last ones may reach past the edge; e.g. Width 200, tile 64 and start -58
                        // give columns at -58, 6, 70, 134 and 198.
                        while(y < Height) {
                                for(double x = xOffset; x < Width; x += jx) {
                                        Gl.glTexCoord2d(0, 0);
                                        Gl.glVertex3d(x, y, 0);
                                        Gl.glTexCoord2d(1, 0);
                                        Gl.glVertex3d(x + jx, y, 0);
                                        Gl.glTexCoord2d(1, 1);
                                        Gl.glVertex3d(x + jx, y + jy, 0);
                                        Gl.glTexCoord2d(0, 1);
                                        Gl.glVertex3d(x, y + jy, 0);
                                }
                                y += jy;
                        }
                        Gl.glEnd();

                        Gl.glMatrixMode(Gl.GL_PROJECTION);
                        Gl.glPopMatrix();
                        Gl.glMatrixMode(Gl.GL_MODELVIEW);
                        Gl.glPopMatrix();
                }
                #endregion
        }
}
