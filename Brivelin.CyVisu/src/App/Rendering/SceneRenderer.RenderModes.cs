/*
 * Draws one frame through the GLSL path. RenderWithGlsl first fills the shared displayLists with
 * the drawable lists that pass the visibility checks, then draws the background under identity
 * matrices and loads the projection and view matrices. It then hands off to one display-mode
 * method. Every mode method iterates displayLists and pushes each list's world transform on top of
 * the loaded view matrix, so RenderWithGlsl must have run first in the frame. Wire, hidden-line
 * and inklined modes draw edges with the fixed-color program; the other modes go through
 * DrawLitScene. ApplyLighting separately maps the scene's lights onto the numbered fixed-function
 * light slots.
 */
using System;
using System.Linq;
using Tao.OpenGl;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using System.Drawing.Imaging;
using Color4 = Brivelin.CyVisu.Color4;
using Brivelin.CyVisu.SceneGraph;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;

namespace App.Rendering
{
    internal partial class SceneRenderer : DefaultRenderer
    {
        #region Private Member Functions

        /// <summary>
        /// Draws in two passes over displayLists. The first pass writes only depth, pushed back by
        /// the polygon offset. The second pass rasterizes the same geometry as lines, colored per
        /// list. Because of the depth written by the first pass, lines behind nearer surfaces fail
        /// the depth test, while a surface's own edges stay in front of its offset fill.
        /// </summary>
        private void RenderWireframe()
        {
            // Passing the id and cache fields by ref lets GetOrBuildProgram write back what it
            // builds. Hidden-line and inklined modes request the same program.
            int program = GetOrBuildProgram(ref defaultProgramId, BasicVertexShader, FixedColorFragmentShader, ref fixedColorCacheA, ref fixedColorCacheB);

            Gl.glUseProgram(program);
            Gl.glDisable(Gl.GL_TEXTURE_2D);
            Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);
            // Factor 5 and units 0.1 move filled fragments farther in depth, so lines drawn later
            // at the same place still pass the depth test.
            Gl.glPolygonOffset(5.0f, 0.1f);

            // Fill polygon with background color
            Gl.glPolygonMode(Gl.GL_FRONT_AND_BACK, Gl.GL_FILL);
            // With color writes off, the first pass changes only the depth buffer.
            Gl.glColorMask(0, 0, 0, 0);
            Gl.glDepthMask(1);
            foreach (IDisplayList displayList in displayLists)
            {
                // Draw object
                Gl.glMatrixMode(Gl.GL_MODELVIEW);
                Gl.glPushMatrix();
                double[] wt = displayList.SceneNode.WorldTransform.Matrix.AsArray;
                Gl.glMultMatrixd(wt);
                DrawVertexBuffers(displayList, true);
                Gl.glPopMatrix();
            }
            // Color writes come back on and rasterization switches to lines for the visible pass.
            Gl.glColorMask(1, 1, 1, 1);
            Gl.glPolygonMode(Gl.GL_FRONT_AND_BACK, Gl.GL_LINE);
            Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
            Gl.glEnable(Gl.GL_LINE_SMOOTH);
            // Source-alpha blending lets the smoothed line edges mix with what is already drawn.
            Gl.glEnable(Gl.GL_BLEND);
            Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
            foreach (IDisplayList displayList in displayLists)
            {
                // Draw object
                Gl.glMatrixMode(Gl.GL_MODELVIEW);
                Gl.glPushMatrix();
                double[] wt = displayList.SceneNode.WorldTransform.Matrix.AsArray;
                Gl.glMultMatrixd(wt);
                // Material precedence: selection (only when SelectionMethod is Material) beats
                // transparent, then highlighted, then customized, then the list's own material,
                // then DefaultMaterial.
                IMaterial material = displayList.Material;
                if (material == null) 
                {
                    material = SceneManager.DefaultMaterial;
                }
                if ((SelectionMethod == SelectionMode.Material) && (displayList.SceneNode.IsSelected)) 
                {
                    // SelectionMaterial is one shared object. Each selected list overwrites its
                    // TwoSided flag, so it carries the value of the last selected list until it is
                    // set again.
                    SceneManager.SelectionMaterial.TwoSided = material.TwoSided;
                    material = SceneManager.SelectionMaterial;
                } else {
                    if (displayList.SceneNode.IsTransparent){
                        material = SceneManager.TransparentMaterial;
                    } else {
                        if (displayList.SceneNode.IsHighlighted) {
                            material = SceneManager.HighlightMaterial;
                        } else {
                            if (displayList.SceneNode.IsCustomized){
                                material = SceneManager.CustomMaterial;
                            }
                        }
                    }
                }
                Color4 color = material.BaseColor;
                // A material without color gives white with zero alpha.
                if (!material.HasColor)
                {
                    color.Set(1.0, 1.0, 1.0, 0.0);
                }
                // FixedLines overrides every material color, so all lines share FixedLineColor.
                if (FixedLines)
                {
                    color = FixedLineColor;
                }
                this.SetUniform(program, "fixedColor", color);
                DrawVertexBuffers(displayList, true);
                Gl.glPopMatrix();
            }
            // Restores fill mode and turns off blending and smoothing. The program stays bound
            // until RenderWithGlsl unbinds it.
            Gl.glPolygonMode(Gl.GL_FRONT_AND_BACK, Gl.GL_FILL);
            Gl.glDisable(Gl.GL_BLEND);
            Gl.glDisable(Gl.GL_LINE_SMOOTH);
        }

        /// <summary>
        /// Flat, FlatTextured, GouraudTextured, Inklined and FullFeatured all shade through
        /// DrawLitScene and differ only in its four flags. The first flag is true only for the two
        /// flat modes, and the second is false only for Flat. The last two are true only for
        /// FullFeatured; Inklined passes the same flags as GouraudTextured.
        /// </summary>
        private void RenderFlat(ISceneGraph graph, ICameraNode camera)
        {
            this.DrawLitScene(graph, camera, true, false, false, false);
        }

        private void RenderFlatTextured(ISceneGraph graph, ICameraNode camera)
        {
            this.DrawLitScene(graph, camera, true, true, false, false);
        }

        private void RenderGouraudTextured(ISceneGraph graph, ICameraNode camera)
        {
            this.DrawLitScene(graph, camera, false, true, false, false);
        }

        /// <summary>
        /// Draws in two passes. First it fills opaque lists in white with polygon offset, so they
        /// hide what lies behind them. Then it draws black edges, chosen per edge from the facing
        /// of its two adjacent faces. Neither pass sets the matrix mode, so both rely on modelview
        /// being left current by RenderWithGlsl.
        /// </summary>
        private void RenderHiddenLine(ISceneGraph graph)
        {
            int program = GetOrBuildProgram(ref defaultProgramId, BasicVertexShader, FixedColorFragmentShader, ref fixedColorCacheA, ref fixedColorCacheB);
            Gl.glUseProgram(program);
            this.SetUniform(program, "fixedColor", new Color4(1.0, 1.0, 1.0));

            Gl.glPolygonOffset(1.0f, 1.0f);    // Add offset safety zone.
            Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);

            foreach (IDisplayList displayList in displayLists)
            {
                // Same material precedence as in RenderWireframe; here the result only decides
                // whether the list is skipped.
                IMaterial material = displayList.Material;
                if (material == null)
                {
                    material = SceneManager.DefaultMaterial;
                }
                if ((SelectionMethod == SelectionMode.Material) && (displayList.SceneNode.IsSelected))
                {
                    SceneManager.SelectionMaterial.TwoSided = material.TwoSided;
                    material = SceneManager.SelectionMaterial;
                }
                else
                {
                    if (displayList.SceneNode.IsTransparent)
                    {
                        material = SceneManager.TransparentMaterial;
                    }
                    else
                    {
                        if (displayList.SceneNode.IsHighlighted)
                        {
                            material = SceneManager.HighlightMaterial;
                        }
                        else
                        {
                            if (displayList.SceneNode.IsCustomized)
                            {
                                material = SceneManager.CustomMaterial;
                            }
                        }
                    }
                }
                // Lists whose resolved material has transparency get neither fill nor edges.
                if (!material.HasTransparency) 
                {
                    Gl.glPushMatrix();
                    double[] wt = displayList.SceneNode.WorldTransform.Matrix.AsArray;
                    Gl.glMultMatrixd(wt);
                    DrawVertexBuffers(displayList, true);
                    Gl.glPopMatrix();
                }
            }
            Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
            // Edges are drawn in black over the white fill.
            this.SetUniform(program, "fixedColor", new Color4(0.0, 0.0, 0.0));
            Matrix4 modelView = new Matrix4();
            // Because each list's matrix was pushed and popped, this read-back is the view matrix
            // alone. Its negated [0,2], [1,2] and [2,2] elements are used below as the viewing
            // direction in world coordinates.
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, modelView.AsArray);

            Vector3 look = new Vector3();
            look.x = -modelView[0, 2];
            look.y = -modelView[1, 2];
            look.z = -modelView[2, 2];

            // Scratch vectors are allocated once and refilled by GetVertex and GetFaceNormal for
            // every edge.
            Vector3 v1 = new Vector3();
            Vector3 v2 = new Vector3();
            Vector3 f1 = new Vector3();
            Vector3 f2 = new Vector3();
            foreach (IDisplayList displayList in displayLists)
            {
                IMaterial material = displayList.Material;
                if (material == null)
                {
                    material = SceneManager.DefaultMaterial;
                }
                if ((SelectionMethod == SelectionMode.Material) && (displayList.SceneNode.IsSelected))
                {
                    SceneManager.SelectionMaterial.TwoSided = material.TwoSided;
                    material = SceneManager.SelectionMaterial;
                }
                else
                {
                    if (displayList.SceneNode.IsTransparent)
                    {
                        material = SceneManager.TransparentMaterial;
                    }
                    else
                    {
                        if (displayList.SceneNode.IsHighlighted)
                        {
                            material = SceneManager.HighlightMaterial;
                        }
                        else
                        {
                            if (displayList.SceneNode.IsCustomized)
                            {
                                material = SceneManager.CustomMaterial;
                            }
                        }
                    }
                }
                if (!material.HasTransparency)
                {
                    // The viewing direction is brought into the list's object space with the
                    // inverse world transform and normalized, so it can be dotted directly with
                    // the object-space face normals.
                    Matrix4 tm = displayList.SceneNode.WorldTransform.Matrix;
                    Vector3 look2 = new Vector3(look);
                    look2.TransformDirection(tm.Inverse());
                    look2.Normalize();

                    Gl.glPushMatrix();
                    double[] wt = displayList.SceneNode.WorldTransform.Matrix.AsArray;
                    Gl.glMultMatrixd(wt);
                    Gl.glBegin(Gl.GL_LINES);
                    for (int e = 0; e < displayList.EdgeCount; e++) 
                    {
                        VertexEdge ve = displayList.Edges[e];
                        // An edge with a negative face index is drawn unconditionally, with no
                        // normal lookup.
                        if (ve.f1 < 0 || ve.f2 < 0) 
                        {
                            displayList.GetVertex(ve.v1, v1);
                            displayList.GetVertex(ve.v2, v2);
                            Gl.glVertex3d(v1.x, v1.y, v1.z);
                            Gl.glVertex3d(v2.x, v2.y, v2.z);
                        } 
                        else 
                        {
                            displayList.GetFaceNormal(ve.f1, f1);
                            displayList.GetFaceNormal(ve.f2, f2);                      
                            bool front1 = Vector3.DotProduct(look2, f1) > 0.0;
                            bool front2 = Vector3.DotProduct(look2, f2) > 0.0;
                            // An edge is drawn when its two face dot products differ in sign. When
                            // both are non-positive, it is drawn only if ve.dot is not above 0.4;
                            // when both are positive, it is never drawn. Example: front1 false,
                            // front2 false, ve.dot 0.9 is skipped; with ve.dot 0.2 it is drawn.
                            if ((!front1 || !front2) && (front1 || front2 || !(ve.dot > 0.4f)))
                            {
                                displayList.GetVertex(ve.v1, v1);
                                displayList.GetVertex(ve.v2, v2);
                                Gl.glVertex3d(v1.x, v1.y, v1.z);
                                Gl.glVertex3d(v2.x, v2.y, v2.z);
                            }
                        }
                    }
                    // One glBegin/glEnd pair holds all edge vertex pairs of this list, and it
                    // closes before the matrix is popped.
                    Gl.glEnd();
                    Gl.glPopMatrix();
                }
            }
            Gl.glUseProgram(0);

        }

        /// <summary>
        /// Draws the scene lit and textured with polygon offset, then draws black edges over it
        /// using the same edge test as RenderHiddenLine.
        /// </summary>
        private void RenderInklined(ISceneGraph graph, ICameraNode camera)
        {
            // Add offset safety zone
            Gl.glPolygonOffset(1.0f, 1.0f);
            // The offset stays active through DrawLitScene, so the shaded faces sit slightly
            // behind the edges drawn afterwards.
            Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);

            DrawLitScene(graph, camera, false, true, false, false);

            Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
            // The edge pass switches from whatever DrawLitScene used to the fixed-color program.
            int program = GetOrBuildProgram(ref defaultProgramId, BasicVertexShader, FixedColorFragmentShader, ref fixedColorCacheA, ref fixedColorCacheB);
            Gl.glUseProgram(program);
            this.SetUniform(program, "fixedColor", new Color4(0.0, 0.0, 0.0));

            Matrix4 modelView = new Matrix4();
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, modelView.AsArray);

            Vector3 look = new Vector3();
            look.x = -modelView[0, 2];
            look.y = -modelView[1, 2];
            look.z = -modelView[2, 2];

            Vector3 v1 = new Vector3();
            Vector3 v2 = new Vector3();
            Vector3 f1 = new Vector3();
            Vector3 f2 = new Vector3();
            foreach (IDisplayList displayList in displayLists)
            {
                // Unlike RenderHiddenLine, only the list's own material or DefaultMaterial decides
                // the skip. Selection, transparency, highlight and custom overrides are not
                // applied here.
                IMaterial material = displayList.Material;
                if (material == null) 
                {
                    material = SceneManager.DefaultMaterial;
                }
                if (!material.HasTransparency) 
                {
                    Matrix4 tm = displayList.SceneNode.WorldTransform.Matrix;
                    Vector3 look2 = new Vector3(look);
                    look2.TransformDirection(tm.Inverse());
                    look2.Normalize();

                    Gl.glPushMatrix();
                    double[] wt = displayList.SceneNode.WorldTransform.Matrix.AsArray;
                    Gl.glMultMatrixd(wt);
                    Gl.glBegin(Gl.GL_LINES);
                    for (int e = 0; e < displayList.EdgeCount; e++) 
                    {
                        VertexEdge ve = displayList.Edges[e];
                        if (ve.f1 < 0 || ve.f2 < 0) 
                        {
                            displayList.GetVertex(ve.v1, v1);
                            displayList.GetVertex(ve.v2, v2);
                            Gl.glVertex3d(v1.x, v1.y, v1.z);
                            Gl.glVertex3d(v2.x, v2.y, v2.z);
                        } 
                        else 
                        {
                            displayList.GetFaceNormal(ve.f1, f1);
                            displayList.GetFaceNormal(ve.f2, f2);
                            bool front1 = Vector3.DotProduct(look2, f1) > 0.0;
                            bool front2 = Vector3.DotProduct(look2, f2) > 0.0;
                            // Same rule as in RenderHiddenLine: differing signs always draw, both
                            // non-positive draws only when ve.dot is at most 0.4, and both
                            // positive never draws.
                            if ((!front1 || !front2) && (front1 || front2 || !(ve.dot > 0.4f)))
                            {
                                displayList.GetVertex(ve.v1, v1);
                                displayList.GetVertex(ve.v2, v2);
                                Gl.glVertex3d(v1.x, v1.y, v1.z);
                                Gl.glVertex3d(v2.x, v2.y, v2.z);
                            }
                        }
                    }
                    Gl.glEnd();
                    Gl.glPopMatrix();
                }
            }
            Gl.glUseProgram(0);
        }

        /// <summary>
        /// The only mode that sets the last two DrawLitScene flags.
        /// </summary>
        private void RenderFullFeatured(ISceneGraph graph, ICameraNode camera)
        {
            DrawLitScene(graph, camera, false, true, true, true);
        }

        /// <summary>
        /// Returns false without drawing when GLSL is unavailable, and also after a failure, which
        /// clears CanDoGLSL so later frames return false at once. Returns true after the mode and
        /// overlays are drawn.
        /// </summary>
        private bool RenderWithGlsl(ISceneGraph sceneGraph, ICameraNode camera) 
        {
            if (!openGlProperties.CanDoGLSL) return false;
           
            try
            {
                // These fields are reset before any drawing, so no pass or material from the
                // previous frame carries over.
                transparentPass = false;
                currentMaterial = null;

                displayLists.Clear();
                // displayLists2 is emptied here but not filled by this method.
                displayLists2.Clear();
                 
                foreach (IDisplayList displayList in sceneGraph.DrawableObjects)
                {
                    // A list is kept only if it has at least one face, at least three vertices, a
                    // visible node, and is not culled. Every mode method iterates this filtered
                    // list.
                    if (displayList.FaceCount != 0 && displayList.VertexCount >= 3 
                        && displayList.SceneNode.Visible && !CullMe(displayList.SceneNode))
                    {
                        displayLists.Add(displayList);
                    }
                }
                Gl.glViewport(0, 0, this.Width, this.Height);
                // Texture, projection and modelview all start as identity, so the background is
                // drawn from a known state.
                Gl.glMatrixMode(Gl.GL_TEXTURE);
                Gl.glLoadIdentity();
                Gl.glMatrixMode(Gl.GL_PROJECTION);
                Gl.glLoadIdentity();
                Gl.glMatrixMode(Gl.GL_MODELVIEW);
                Gl.glLoadIdentity();
                // The clear alpha is always 0, whatever the background color's alpha is.
                Gl.glClearColor((float)BackgroundColor.r, (float)BackgroundColor.g,
                    (float)BackgroundColor.b, (float)0);
                Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
                // The client arrays stay enabled across the whole mode pass. They are disabled
                // afterwards, and in the catch block.
                Gl.glEnableClientState(Gl.GL_NORMAL_ARRAY);
                Gl.glEnableClientState(Gl.GL_VERTEX_ARRAY);
                Gl.glEnableClientState(Gl.GL_TEXTURE_COORD_ARRAY);
                // The background is drawn before the camera matrices are loaded. SingleColor calls
                // ReleaseResources2 and relies on the clear alone, and a value with no case draws
                // nothing extra.
                switch (BackgroundMode)
                {
                    case BackgroundMode.SingleColor:
                        ReleaseResources2();
                        break;
                    case BackgroundMode.ImageStretch:
                        DrawBackgroundStretched();
                        break;
                    case BackgroundMode.ImageCenter:
                        DrawBackgroundCentered();
                        break;
                    case BackgroundMode.ImageTile:
                        DrawBackgroundOffset();
                        break;
                    case BackgroundMode.ImageEnvMap:
                        DrawSkyTexture(camera);
                        break;
                    case BackgroundMode.GradientColors:
                        DrawGradientSky(camera);
                        break;

                }
                // Projection comes from GetVrc2Npc and modelview from GetWc2Vrc. The mode methods
                // multiply list transforms onto this modelview, and the edge passes read it back.
                Gl.glMatrixMode(Gl.GL_PROJECTION);
                matrixBuffer = GetVrc2Npc().AsArray;
                Gl.glLoadMatrixd(matrixBuffer);
                Gl.glMatrixMode(Gl.GL_MODELVIEW);
                matrixBuffer = GetWc2Vrc().AsArray;
                Gl.glLoadMatrixd(matrixBuffer);
                // With no default case, an unmatched DisplayMode leaves just the background.
                switch (DisplayMode)
                {
                    case DisplayMode.Wire:
                        RenderWireframe();
                        break;
                    case DisplayMode.Flat:
                        RenderFlat(sceneGraph, camera);
                        break;
                    case DisplayMode.FlatTextured:
                        RenderFlatTextured(sceneGraph, camera);
                        break;
                    case DisplayMode.GouraudTextured:
                        RenderGouraudTextured(sceneGraph, camera);
                        break;
                    case DisplayMode.HiddenLine:
                        RenderHiddenLine(sceneGraph);
                        break;
                    case DisplayMode.Inklined:
                        RenderInklined(sceneGraph, camera);
                        break;
                    case DisplayMode.FullFeatured:
                        RenderFullFeatured(sceneGraph, camera);
                        break;
                }
                Gl.glDisableClientState(Gl.GL_NORMAL_ARRAY);
                Gl.glDisableClientState(Gl.GL_VERTEX_ARRAY);
                Gl.glDisableClientState(Gl.GL_TEXTURE_COORD_ARRAY);

                // Buffer objects are unbound so the overlays below do not source vertex data from
                // them.
                Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, 0);
                Gl.glBindBufferARB(Gl.GL_ELEMENT_ARRAY_BUFFER_ARB, 0);

                // The flag is threaded by ref through each overlay call in turn.
                bool areEnvelopesSensitive = false;
                // Draw normals
                if (ShowVertexNormals || ShowFaceNormals)
                {
                    DrawDisplayListNormals(ShowVertexNormals, ShowFaceNormals, ref areEnvelopesSensitive);
                }
                // Draw point
                if (SnapPointsVisible)
                {
                    DrawSnapPoints2(sceneGraph, ref areEnvelopesSensitive);
                }
                // Display lines
                if (sceneGraph.Lines3D.Count > 0)
                {
                    DrawLines3D(sceneGraph, ref areEnvelopesSensitive);
                }
                // Display measurements
                if (ShowMeasurements)
                {
                    DrawSnapPoints(sceneGraph, ref areEnvelopesSensitive);
                }
                Gl.glUseProgram(0);
            }
            catch
            {
                // to catch GLSL shader anomalies and revert.
                Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, 0);
                Gl.glBindBufferARB(Gl.GL_ELEMENT_ARRAY_BUFFER_ARB, 0);
                Gl.glDisableClientState(Gl.GL_NORMAL_ARRAY);
                Gl.glDisableClientState(Gl.GL_VERTEX_ARRAY);
                Gl.glDisableClientState(Gl.GL_TEXTURE_COORD_ARRAY);
                Gl.glUseProgram(0);
                // Restores a fixed set of state: less-or-equal depth test, depth writes on,
                // back-face culling, and blending off. Any exception type reaches this block.
                Gl.glDepthFunc(Gl.GL_LEQUAL);
                Gl.glDepthMask(1);
                Gl.glEnable(Gl.GL_CULL_FACE);
                Gl.glCullFace(Gl.GL_BACK);
                Gl.glDisable(Gl.GL_BLEND);
                LogMessage("RenderGLSL()", "Error while rendering. Disabling GLSL");
                openGlProperties.CanDoGLSL = false;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lighting is enabled for the five shaded modes; for Wire and HiddenLine it is disabled
        /// and the method returns at once.
        /// </summary>
        private void ApplyLighting(ISceneGraph sceneGraph) 
        {
            if (DisplayMode == DisplayMode.GouraudTextured || DisplayMode == DisplayMode.Flat
                || DisplayMode == DisplayMode.FlatTextured || DisplayMode == DisplayMode.Inklined 
                || DisplayMode == DisplayMode.FullFeatured) 
            {
                Gl.glEnable(Gl.GL_LIGHTING);
            } 
            else 
            {
                Gl.glDisable(Gl.GL_LIGHTING);
                return;
            }
            // With no lights in the graph, GL_LIGHTING stays enabled and every light slot is
            // turned off.
            if (sceneGraph.Lights.Count <= 0) 
            {
                for (int j = 0; j < openGlProperties.MaxLights; j++)
                {
                    Gl.glDisable(Gl.GL_LIGHT0 + j);
                }
                return;
            }
            // Local-viewer mode makes GL compute specular highlights from the actual eye position.
            Gl.glLightModeli(Gl.GL_LIGHT_MODEL_LOCAL_VIEWER, 1);
            int maxLights = openGlProperties.MaxLights;
            int i;
            // All slots are cleared first and only filled ones are re-enabled. index counts filled
            // slots, so skipped lights leave no gaps, and lights past MaxLights are ignored.
            for (i = 0; i < maxLights; i++) 
            {
                Gl.glDisable(Gl.GL_LIGHT0 + i);
            }
            Color4 ambient = new Color4();
            ambient.Set(0.0, 0.0, 0.0, 0.0);
            int totalLights = sceneGraph.Lights != null ? sceneGraph.Lights.Count : 0;
            int index = 0;
            for (int l = 0; l < totalLights; l++) 
            {
                ILightNode light = (ILightNode)sceneGraph.Lights[l];
                // A light skipped here, including one past MaxLights, adds no ambient. A light
                // that later takes the continue in the final else still adds its ambient but gets
                // no slot.
                if (light == null || !light.Enabled || !light.Visible || index >= maxLights) continue;
                // This is a valid enabled light
                if (light.HasAmbient) 
                {
                    // Increase the ambient level
                    ambient.r += light.LightColor.r * light.AmbientIntensity;
                    ambient.g += light.LightColor.g * light.AmbientIntensity;
                    ambient.b += light.LightColor.b * light.AmbientIntensity;
                }                
                // Spot-style light: position uses the full world matrix with w = 1. Direction uses
                // a copy with [3,0], [3,1] and [3,2] zeroed, so it is not shifted like a point. GL
                // transforms both by the modelview current at the call.
                if (light.HasPosition && light.HasDirection) 
                {
                    Matrix4 mg = new Matrix4(light.WorldTransform.Matrix);
                    Matrix4 mat = new Matrix4(mg);
                    mat[3, 0] = 0.0;
                    mat[3, 1] = 0.0;
                    mat[3, 2] = 0.0;
                    Vector3 pos = light.Position.Transformed(mg);
                    lightPositionBuffer[0] = (float)pos.x;
                    lightPositionBuffer[1] = (float)pos.y;
                    lightPositionBuffer[2] = (float)pos.z;
                    lightPositionBuffer[3] = 1.0f;
                    Gl.glLightfv(Gl.GL_LIGHT0 + index, Gl.GL_POSITION, lightPositionBuffer);
                    Vector3 dir = light.Direction.Transformed(mat);
                    dir.Normalize();
                    lightDirectionBuffer[0] = (float)dir.x;
                    lightDirectionBuffer[1] = (float)dir.y;
                    lightDirectionBuffer[2] = (float)dir.z;
                    lightDirectionBuffer[3] = 0.0f;
                    Gl.glLightfv(Gl.GL_LIGHT0 + index, Gl.GL_SPOT_DIRECTION, lightDirectionBuffer);
                } 
                else if (light.HasDirection) 
                {
                    Matrix4 mf = new Matrix4(light.WorldTransform.Matrix);
                    mf[3, 0] = 0.0;
                    mf[3, 1] = 0.0;
                    mf[3, 2] = 0.0;
                    Vector3 dir2 = light.Direction.Transformed(mf);
                    dir2.Normalize();
                    lightDirectionBuffer[0] = -(float)dir2.x;
                    lightDirectionBuffer[1] = -(float)dir2.y;
                    lightDirectionBuffer[2] = -(float)dir2.z;
                    lightDirectionBuffer[3] = 0.0f;
                    Gl.glLightfv(Gl.GL_LIGHT0 + index, Gl.GL_POSITION, lightDirectionBuffer);
                } 
                else if (light.HasPosition) 
                {
                    Matrix4 me = new Matrix4(light.WorldTransform.Matrix);
                    Vector3 pos2 = light.Position.Transformed(me);
                    lightPositionBuffer[0] = (float)pos2.x;
                    lightPositionBuffer[1] = (float)pos2.y;
                    lightPositionBuffer[2] = (float)pos2.z;
                    lightPositionBuffer[3] = 1.0f;
                    Gl.glLightfv(Gl.GL_LIGHT0 + index, Gl.GL_POSITION, lightPositionBuffer);
                } 
                else 
                {
                    continue;
                }
                if (light.HasCone) 
                {
                    // Cutoff is half the angle in degrees: CutoffAngle π/2 gives 90° / 2 = 45°.
                    // Exponent is scaled by 128: CutoffExponent 0.5 gives 64.
                    Gl.glLightf(Gl.GL_LIGHT0 + index, Gl.GL_SPOT_CUTOFF, (float)Util.RadiansToDegrees(light.CutoffAngle) / 2.0f);
                    Gl.glLightf(Gl.GL_LIGHT0 + index, Gl.GL_SPOT_EXPONENT, (float)light.CutoffExponent * 128.0f);
                } 
                else 
                {
                    // A 180° cutoff means no cone: the light shines equally in all directions.
                    Gl.glLightf(Gl.GL_LIGHT0 + index, Gl.GL_SPOT_CUTOFF, 180.0f);
                    Gl.glLightf(Gl.GL_LIGHT0 + index, Gl.GL_SPOT_EXPONENT, 0.0f);
                }
                if (light.HasDistanceAttenuation) 
                {
                    Gl.glLightf(Gl.GL_LIGHT0 + index, Gl.GL_CONSTANT_ATTENUATION, (float)light.ConstantAttenuation);
                    Gl.glLightf(Gl.GL_LIGHT0 + index, Gl.GL_LINEAR_ATTENUATION, (float)light.LinearAttenuation);
                    Gl.glLightf(Gl.GL_LIGHT0 + index, Gl.GL_QUADRATIC_ATTENUATION, (float)light.QuadraticAttenuation);
                } 
                else 
                {
                    // Constant 1 with zero linear and quadratic terms means no falloff with
                    // distance.
                    Gl.glLightf(Gl.GL_LIGHT0 + index, Gl.GL_CONSTANT_ATTENUATION, 1.0f);
                    Gl.glLightf(Gl.GL_LIGHT0 + index, Gl.GL_LINEAR_ATTENUATION, 0.0f);
                    Gl.glLightf(Gl.GL_LIGHT0 + index, Gl.GL_QUADRATIC_ATTENUATION, 0.0f);
                }
                // Per-light ambient is zero; ambient reaches the scene only through the global
                // light model below.
                ambientLightBuffer[0] = 0.0f;
                ambientLightBuffer[1] = 0.0f;
                ambientLightBuffer[2] = 0.0f;
                ambientLightBuffer[3] = 1.0f;
                Gl.glLightfv(Gl.GL_LIGHT0 + index, Gl.GL_AMBIENT, ambientLightBuffer);

                // Diffuse and specular both use color × intensity. Example: color (1, 0.5, 0) at
                // intensity 0.8 gives (0.8, 0.4, 0).
                ambientLightBuffer[0] = (float)(light.LightColor.r * light.Intensity);
                ambientLightBuffer[1] = (float)(light.LightColor.g * light.Intensity);
                ambientLightBuffer[2] = (float)(light.LightColor.b * light.Intensity);

                Gl.glLightfv(Gl.GL_LIGHT0 + index, Gl.GL_DIFFUSE, ambientLightBuffer);
                Gl.glLightfv(Gl.GL_LIGHT0 + index, Gl.GL_SPECULAR, ambientLightBuffer);
                // The slot is enabled only after all its parameters are set, and index moves to
                // the next free slot.
                Gl.glEnable(Gl.GL_LIGHT0 + index);
                index++;
            }
            // Apply ambient light on top of everything
            ambient.Normalize();
            // Before Normalize, ambient is the sum of color × AmbientIntensity over the lights
            // counted. Example: two white lights at 0.3 give (0.6, 0.6, 0.6). The result is set as
            // the global ambient with alpha 1.
            ambientLightBuffer[0] = (float)ambient.r;
            ambientLightBuffer[1] = (float)ambient.g;
            ambientLightBuffer[2] = (float)ambient.b;
            ambientLightBuffer[3] = 1.0f;
            Gl.glLightModelfv(Gl.GL_LIGHT_MODEL_AMBIENT, ambientLightBuffer);

        }

        #endregion 
    }
}
