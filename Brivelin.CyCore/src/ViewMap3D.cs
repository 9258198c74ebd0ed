/*
 * Drives a perspective 3D view of the document's map: the constructor builds a scene graph, a
 * "RendererGL" renderer, one camera and five lights (one ambient and four directional).
 * InitViewMap binds the renderer to the form's window handle, and later visibility changes attach
 * or release it. Mouse, key and timer callbacks move the camera by orbiting, panning, zooming or
 * walk steps and re-render, but hand the mouse to the top tool of the tool stack when it takes
 * mouse events and Alt is not held. Picking, snapping and object-under-cursor queries cast rays
 * through the renderer and map the hit scene nodes back to document objects by GUID. The
 * raytracing and walkthrough flags make painting and the mouse handlers return early, and
 * appearance setters write to the renderer and copy the value into the view foil when it is a
 * BView3D. OnClosed disposes the renderer and scene graph and nulls the camera and lights, so the
 * view must not be used after it is closed.
 */
namespace Brivelin.CyCore
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    using Microsoft.DirectX.DirectInput;

    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo2D;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyGUI;
    using Brivelin.CyVisu;
    using Brivelin.CyVisu.Public;
    using Brivelin.CyCore.Graphics3D;
    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.IO;
    using Brivelin.PrilaZo.Win32;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyVisu.Collections;
    using Brivelin.CyCore.Settings;
    using Brivelin.CyCore.Tools;

    /// <summary>
    /// The ViewMap3D is the 3D (perspective) view in the viewtype ViewMap.
    /// </summary>
    public class ViewMap3D : ViewMapGeo
    {
        private const int dbu = 100;
        /// <summary>
        /// Scene graph holding the camera, the five lights and the nodes added through
        /// AddVisuObject; it is disposed and set to null in OnClosed.
        /// </summary>
        protected ISceneGraph world = null;
        /// <summary>
        /// Renderer that draws the world through the camera and also supplies rays, projection,
        /// picking, snapping, zoom and pan; it is bound to a window handle separately from its
        /// creation, in AttachWorldViewToWindow.
        /// </summary>
        protected IRenderer worldView = null;
        /// <summary>
        /// Ambient light; it is enabled and disabled together with the four directional lights by
        /// InternalLightsOn and configured by ResetLights.
        /// </summary>
        protected ILightNode lightA = null;
        /// <summary>
        /// First of the four directional lights; ResetLights makes it the strongest one and the
        /// only one that casts shadows, and InternalLightsOn reads its Enabled state for all five.
        /// </summary>
        protected ILightNode light0 = null;
        protected ILightNode light1 = null;
        protected ILightNode light2 = null;
        protected ILightNode light3 = null;
        /// <summary>
        /// Camera used for every render, pick and ray in this view; the keyboard, mouse and walk
        /// methods change its angles, position and target directly.
        /// </summary>
        protected ICameraNode camera = null;
        /// <summary>
        /// Becomes true in InitViewMap; until then OnVisibleChanged neither attaches nor detaches
        /// the renderer and leaves the walkthrough and raytracing flags alone.
        /// </summary>
        private bool initialized = false;
        /// <summary>
        /// Path of the current background picture; the BackgroundImageFileName setter compares new
        /// values against it ignoring case to avoid reloading the same file.
        /// </summary>
        protected string backpicURL = String.Empty;

        /// <summary>
        /// True while Raytrace or SavePicture is rendering; painting, mouse handling and GetImage
        /// return early, and UpdateRaytracePreview aborts the raytrace as soon as it turns false.
        /// </summary>
        protected bool raytracing;
        /// <summary>
        /// Set when the right button goes down while no tool takes the mouse; a right drag then
        /// zooms, or pans if both buttons are down.
        /// </summary>
        protected bool mouseRightTrack = false;
        /// <summary>
        /// Set when the left button goes down while no tool takes the mouse; a left drag then
        /// orbits, pans with Shift or both buttons, or pushes a move tool when it starts on a
        /// selected object.
        /// </summary>
        protected bool mouseLeftTrack = false;
        /// <summary>
        /// Set when the second button is pressed during a one-button drag and cleared when either
        /// button is released; while set, mouse motion pans the view.
        /// </summary>
        protected bool mouseBothTrack = false;
        /// <summary>
        /// Root-lookup source for clicks and drag starts: the scene node found by the last hover
        /// snap in OnMouseMove, or null when that snap missed.
        /// </summary>
        protected ISceneNode lastPickedObject = null;
        protected Vector3 lastPickedPosition = null;
        /// <summary>
        /// Root node of the picked object once a left drag tries to start moving it; it is reset to
        /// null when no move tool could be pushed and on left release.
        /// </summary>
        protected ISceneNode draggedObject;
        /// <summary>
        /// True while the blocking loop in Walkthrough runs; the loop ends once Escape, OnKeyUp, a
        /// visibility change or OnClosed clears it.
        /// </summary>
        protected bool walkthrough = false;

        /// <summary>
        /// 
        /// </summary>
        public ViewMap3D(IView view, ViewManGeo viewMan)
            : base(view, viewMan)
        {
            // create and put a world into it
            world = SceneManager.CreateSceneGraph();
            // the worldview attaches whenever a new window handle is known
            worldView = SceneManager.CreateRenderer("RendererGL");

            // get a camera and put it into the world
            camera = SceneManager.CreateCameraNode();
            // The camera is flagged internal while the view owns it; OnClosed clears the flag
            // again before the scene graph is disposed.
            camera.IsInternal = true;
            world.AddObject(camera);
            // get four light sources and put them into the world, 
            // the first light source (ambient) is not included in the light source list
            lightA = SceneManager.CreateAmbientLight();
            world.AddObject(lightA);
            light0 = SceneManager.CreateDirectionalLight();
            world.AddObject(light0);
            light1 = SceneManager.CreateDirectionalLight();
            world.AddObject(light1);
            light2 = SceneManager.CreateDirectionalLight();
            world.AddObject(light2);
            light3 = SceneManager.CreateDirectionalLight();
            world.AddObject(light3);

            // ResetLights sets properties on all five lights, so it has to run after every light
            // has been created and added.
            ResetLights();

            // The application-wide view, 3D snap and sun-and-moon settings are applied to this
            // view once the camera, lights and renderer exist, since applying them can touch those
            // members.
            Application.VisuSettings.View.ApplyToViewMap(this);
            Application.VisuSettings.Snap3d.ApplyToViewMap(this);
            Application.VisuSettings.SunAndMoon.ApplyToViewMap(this);

            // Subscribing to the north arrow lets an azimuth change reapply the sun-and-moon
            // settings; OnClosed unsubscribes the same handler method.
            BNorthArrow north = BNorthArrow.FindNorthArrow(view.Document);
            if (north != null)
            {
                north.DelegateAddToEvent(new BaseObject.BaseObjectEventHandler(OnAzimuthChanged));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override void InitViewMap(Vector3 wcMin, Vector3 wcMax)
        {
            // Binding the renderer to the window handle also resizes it and fits the camera to the
            // scene; only afterwards does initialized allow OnVisibleChanged to re-bind and
            // release it.
            AttachWorldViewToWindow();
            this.initialized = true;
        }

        /// <summary>
        /// Device-Coordinates to World-Coordinates
        /// </summary>
        public override Vector3 DCtoWC(Point pixPoint)
        {
            // The view ray through the pixel centre is turned into a line through two points,
            // origin and origin plus direction, and that line is intersected with the working
            // plane to get a world point.
            Ray ray = GetViewRay(pixPoint);
            Line3 lineOfSight = new Line3(ray.origin, ray.origin + ray.direction);
            Vector3 worldPoint;

            if (WorkingPlane.Intersect(lineOfSight, out worldPoint))
            {
                return worldPoint;
            }
            else
            {
                // When the line misses the plane, for example when it runs parallel to it, a
                // default-constructed Vector3 is returned, which callers cannot tell apart from a
                // real hit at that position.
                return new Vector3();
            }
        }

        /// <summary>
        /// World-Coordinates to Device-Coordinates.
        /// </summary>
        public override Point WCtoDC(Vector3 worldPoint)
        {
            // The renderer projects the point; adding 0.5 and truncating rounds non-negative
            // values to the nearest pixel, so 12.6 becomes 13, while negative values truncate
            // toward zero, so -3.7 becomes -3, and both axes are then clamped to minDC..maxDC.
            Vector2 v = worldView.WCtoDC(worldPoint);
            return new Point(Util.Clamp((int)(v.x + 0.5), minDC, maxDC),
                Util.Clamp((int)(v.y + 0.5), minDC, maxDC));
        }

        /// <summary>
        /// 
        /// </summary>
        public override void UpdateView(ViewUpdateReason reason, IViewMap viewMap)
        {
            // Non-form views and hidden forms are skipped, so no Graphics is created for a window
            // that is not shown.
            Form form = View as Form;
            if ((form == null) || (!form.Visible))
                return;
            if (reason == ViewUpdateReason.InvalidateView)
            {
                // Invalidate marks the whole client area and Update then paints it at once, so
                // OnPaint renders the scene before this call returns.
                form.Invalidate();
                form.Update();
            }
            else
            {
                // The other reasons need a Graphics for cursor drawing; it is created from the
                // form and disposed by the using block once the overload has finished.
                using (Graphics g = form.CreateGraphics())
                {
                    UpdateView(reason, viewMap, g);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override void UpdateView(ViewUpdateReason reason, IViewMap viewMap,
            Graphics graphics)
        {
            switch (reason)
            {
                case ViewUpdateReason.ClearCursor:
                    // The cursor is cleared through the tool stack only once; cursorCleared stops
                    // a second ClearCursor from erasing what is no longer drawn.
                    if (!this.IsCursorCleared)
                    {
                        this.ToolStack.ClearCursor(graphics, this);
                        cursorCleared = true;
                    }
                    break;
                case ViewUpdateReason.ReplaceCursor:
                    this.ToolStack.ReplaceCursor(graphics, this);
                    break;
                case ViewUpdateReason.DrawCursor:
                    this.ToolStack.DrawCursor(graphics, this);
                    break;
                case ViewUpdateReason.DrawOldCursor:
                    this.ToolStack.DrawOldCursor(graphics, this);
                    break;
                case ViewUpdateReason.RedrawAllObjects:
                    // After the view manager re-inserts every object, the form-based overload is
                    // called with InvalidateView so the rebuilt scene is painted right away.
                    this.viewMan.ReInsertAllObjects();
                    UpdateView(ViewUpdateReason.InvalidateView, viewMap);
                    break;
                // Nothing happens here because invalidation needs the form, which the overload
                // without a Graphics handles before it would ever get here.
                case ViewUpdateReason.InvalidateView:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override void Print()
        {
            Brivelin.CyCore.Printing.PrintDocument doc = Application.PrintDocument;

            // Printing stops when no print document exists or when the page-setup dialog is not
            // confirmed; otherwise this view is handed to the document's PrintView.
            if (doc == null)
                return;

            if (!doc.ShowPageSetup(false))
            {
                return;
            }

            doc.PrintView(this);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void OnPaint(object sender, PaintEventArgs e)
        {
            // While raytracing or walking through, the renderers in those loops draw into the
            // window, so a normal render here would overwrite their output.
            if (this.raytracing || this.walkthrough)
                return;
            worldView.Render(world, camera);
            if (sender is Form)
                (sender as Form).Validate();
        }

        /// <summary>
        /// 
        /// </summary>
        public override void OnSizeChanged(object sender, EventArgs e)
        {
            // A zero client width or height is skipped so the renderer is never resized to an
            // empty area.
            if ((viewForm.ClientSize.Width == 0) || (viewForm.ClientSize.Height == 0))
                return;

            // The null check covers calls after OnClosed; AttachWorldViewToWindow also calls this
            // with null arguments, which is harmless since neither argument is read.
            if (worldView != null)
                worldView.Resize(viewForm.ClientSize.Width, viewForm.ClientSize.Height);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void OnClosed(object sender, EventArgs e)
        {
            // Order matters: the renderer is released from the window handle before it is
            // disposed, and the internal flags on lights and camera are cleared before the scene
            // graph that holds them is disposed.
            base.OnClosed(sender, e);
            DetachWorldViewFromHandle();

            lightA.IsInternal = false;
            light0.IsInternal = false;
            light1.IsInternal = false;
            light2.IsInternal = false;
            light3.IsInternal = false;

            lightA = null;
            light0 = null;
            light1 = null;
            light2 = null;
            light3 = null;

            camera.IsInternal = false;
            camera = null;
            SceneManager.DisposeRenderer(worldView);
            worldView = null;
            SceneManager.DisposeSceneGraph(world);
            world = null;

            // The north-arrow handler subscribed in the constructor is removed so azimuth changes
            // no longer reach this closed view.
            BNorthArrow north = BNorthArrow.FindNorthArrow(view.Document);
            if (north != null)
            {
                north.DelegateRemoveFromEvent(new BaseObject.BaseObjectEventHandler(OnAzimuthChanged));
            }

            // Clearing both flags tells a running walkthrough loop or raytrace progress callback
            // to stop.
            this.walkthrough = false;
            this.raytracing = false;
        }

        /// <summary>
        /// 
        /// </summary>
        public override void OnVisibleChanged(object sender, EventArgs e)
        {
            // Once initialized, showing the form re-binds the renderer, which also resets the
            // camera to its start pose and fits the scene, while hiding it releases the handle;
            // either way walkthrough and raytracing are ended.
            if (this.initialized)
            {
                Form form = sender as Form;
                if ((form != null) && (form.Visible))
                {
                    AttachWorldViewToWindow();
                }
                else
                {
                    DetachWorldViewFromHandle();
                }
                this.walkthrough = false;
                this.raytracing = false;
            }

            base.OnVisibleChanged(sender, e);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Mouse motion is ignored during raytracing and walkthrough, whose own loops own the
            // view.
            if (this.raytracing || this.walkthrough)
            {
                return;
            }

            ToolStack toolStack = this.ToolStack;

            // An active tool gets the mouse unless the top tool allows view navigation (ProcessesNoMouseEvents) or
            // Alt is held. Alt forces orbit, pan and zoom even while a tool is running.
            if ((!toolStack.IsEmpty) && (!toolStack.Peek().ProcessesNoMouseEvents) && (
                (Control.ModifierKeys & Keys.Alt) != Keys.Alt))
            {
                base.OnMouseMove(sender, e);
            }
            else
            {
                // Until the pointer has moved at least dragThreshold pixels from the press point
                // the motion is ignored; with a threshold of 3, a move from (100,100) to (102,101)
                // gives a distance of about 2.24 and is dropped, and once the threshold is reached
                // dragStarting is cleared so the release is no longer treated as a click.
                if (dragStarting)
                {
                    int deltaX = e.X - mousePos.X;
                    int deltaY = e.Y - mousePos.Y;
                    double deltadist = Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
                    if (deltadist < dragThreshold)
                    {
                        return;
                    }
                    dragStarting = false;
                }

                // After OnClosed the renderer is gone, so camera navigation and snapping stop
                // here.
                if (worldView == null)
                    return;

                if (mouseLeftTrack)
                {
                    // A left drag that begins on a picked object first tries to turn into moving
                    // the selection; draggedObject keeps that attempt from repeating on later
                    // moves while it is set.
                    if ((lastPickedObject != null) || (draggedObject != null))
                    {
                        if (draggedObject == null)
                        {
                            // Scene nodes can be nested, so the root node is used, and its GUID
                            // finds the matching document object.
                            draggedObject = lastPickedObject.Root;
                            BaseObject bo = view.Document.FindBaseObjectByGuid(draggedObject.GUID) as BaseObject;
                            // The move is only started when the dragged object is already part of
                            // the selection; otherwise the drag falls through to orbiting.
                            if ((bo != null) && view.Document.SelectedObjects.Contains(bo))
                            {
                                // The selection is scanned for objects movable along X, Y or Z;
                                // count holds how many are movable and bo2 the first of them.
                                int count = 0;
                                BaseObject bo2 = null;
                                foreach (IBaseObject baseObj in view.Document.SelectedObjects)
                                {
                                    if (baseObj.IsMutableBy(Modifications.MoveX) ||
                                        baseObj.IsMutableBy(Modifications.MoveY) ||
                                        baseObj.IsMutableBy(Modifications.MoveZ))
                                    {
                                        count++;
                                        if (bo2 == null)
                                            bo2 = baseObj as BaseObject;
                                    }
                                }
                                if (count > 0)
                                {
                                    Tool toolMove = null;
                                    // With exactly one movable object, that object may supply its
                                    // own mutation tool for moving in all three axes; with
                                    // several, or when it supplies none, a generic ToolMove that
                                    // ends on mouse up is used.
                                    if (count == 1)
                                    {
                                        toolMove = bo2.GetMutationTool(Modifications.MoveX |
                                            Modifications.MoveY | Modifications.MoveZ);
                                    }

                                    if (toolMove == null)
                                    {
                                        toolMove = new ToolMove(toolStack.Document, activeFoil,
                                            ToolMove.ToolMoveFlags.FinishOnMouseUp);
                                    }
                                    // Pushing the move tool ends camera handling for this event;
                                    // later events take the tool-stack branch above when the
                                    // pushed tool takes mouse events.
                                    toolStack.Push(toolMove, true);
                                    return;
                                }
                                else
                                {
                                    // No selected object can move, so draggedObject is reset and
                                    // this drag orbits or pans the camera instead.
                                    draggedObject = null;
                                }
                            }
                            else
                            {
                                draggedObject = null;
                            }
                        }
                    }

                    // Shift or a two-button drag pans by the pixel delta from the last position to
                    // the current one; otherwise the camera orbits, with phi growing by 0.75 per
                    // pixel moved right and psi shrinking by 0.75 per pixel moved down, so a drag
                    // of 20 px right and 8 px down changes phi by +15 and psi by -6.
                    if (((Control.ModifierKeys & Keys.Shift) == Keys.Shift) || mouseBothTrack)
                    {
                        int dx = mousePos.X - e.X, dy = mousePos.Y - e.Y;
                        worldView.PanBy(dx, dy, world, camera);
                    }
                    else
                    {
                        double phi = camera.Phi;
                        double psi = camera.Psi;
                        phi += (e.X - mousePos.X) * 0.75;
                        psi -= (e.Y - mousePos.Y) * 0.75;
                        camera.SetPhiPsi(phi, psi);
                    }
                    // Storing the current position makes each following delta incremental rather
                    // than relative to the press point.
                    mousePos.X = e.X;
                    mousePos.Y = e.Y;
                }


                // A right-only drag with vertical motion zooms by 1 + 0.005 × dy, where dy is the
                // previous y minus the current y, so moving up 10 px gives 1.05 and down 10 px
                // gives 0.95; purely horizontal motion is skipped without updating mousePos, and
                // an empty world bounds stops the zoom.
                if ((!mouseLeftTrack) && (mouseRightTrack) && ((mousePos.Y - e.Y) != 0) &&
                    (!world.WorldBounds.Empty))
                {
                    if (mouseBothTrack)
                    {
                        int dx = mousePos.X - e.X, dy = mousePos.Y - e.Y;
                        worldView.PanBy(dx, dy, world, camera);
                    }
                    else
                    {
                        double deltaY = (mousePos.Y - e.Y);
                        deltaY = 1.0 + 0.005 * deltaY;
                        worldView.ZoomFactor(deltaY, world, camera);
                    }
                    mousePos.X = e.X;
                    mousePos.Y = e.Y;
                    return;
                }

                // Hover snapping at the pixel centre with every snap flag and the application's
                // snap radius records the node and point under the cursor for the next click or
                // drag; a miss clears the node, and an empty world hands the event to the base
                // class.
                if (!world.Empty)
                {
                    SnapResult sr;

                    if (worldView.SnapCursor(e.X + 0.5, e.Y + 0.5, world, camera, (ISceneNode)null,
                        SnapFlags.All, Application.Settings.Snap.SnapRadius, out sr))
                    {
                        lastPickedObject = sr.NodeHit;
                        lastPickedPosition = sr.PointHit;
                    }
                    else
                    {
                        if (lastPickedObject != null)
                        {
                            lastPickedObject = null;
                        }
                    }
                }
                else
                {
                    base.OnMouseMove(sender, e);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (this.raytracing || this.walkthrough)
            {
                return;
            }

            ToolStack toolStack = this.ToolStack;

            // The same routing as in OnMouseMove: an active tool that takes mouse events receives
            // the press unless Alt is held, which forces camera navigation.
            if ((!toolStack.IsEmpty) && (!toolStack.Peek().ProcessesNoMouseEvents) &&
                ((Control.ModifierKeys & Keys.Alt) != Keys.Alt))
            {
                toolStack.OnMouseDown(sender, e, this);
            }
            else
            {
                // Pressing the other button during a one-button drag switches to two-button
                // panning; the following return keeps the first drag's start point and flags.
                if (mouseLeftTrack && e.Button == MouseButtons.Right)
                    mouseBothTrack = true;
                if (mouseRightTrack && e.Button == MouseButtons.Left)
                    mouseBothTrack = true;
                if (mouseLeftTrack || mouseRightTrack)
                    return;

                // A left press starts tracking: the press point is stored for deltas and the drag
                // threshold, the mouse is captured so moves and the release arrive even outside
                // the form, and focus lets the arrow keys reach ProcessDialogKey.
                if (e.Button == MouseButtons.Left)
                {
                    mouseLeftTrack = true;
                    mousePos.X = e.X;
                    mousePos.Y = e.Y;
                    viewForm.Capture = true;
                    dragStarting = true;
                    viewForm.Focus();
                }

                // A right press sets up tracking the same way, with dragStarting used later to
                // decide whether the release opens the context menu.
                if (e.Button == MouseButtons.Right)
                {
                    // dragging has begun
                    mouseRightTrack = true;
                    mousePos.X = e.X;
                    mousePos.Y = e.Y;
                    viewForm.Capture = true;
                    dragStarting = true;
                    viewForm.Focus();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override void OnMouseUp(object sender, MouseEventArgs e, ContextMenu contextMenu)
        {
            if (this.raytracing || this.walkthrough)
            {
                return;
            }

            ToolStack toolStack = this.ToolStack;

            // Both the base class and the tool stack see the release when a tool takes the mouse;
            // the tracking flags are then normally unset, so the check below returns.
            if ((!toolStack.IsEmpty) && (!toolStack.Peek().ProcessesNoMouseEvents) &&
                ((Control.ModifierKeys & Keys.Alt) != Keys.Alt))
            {
                base.OnMouseUp(sender, e, contextMenu);
                toolStack.OnMouseUp(sender, e, this, contextMenu);
            }

            if (!mouseLeftTrack && !mouseRightTrack)
            {
                return;
            }

            // Releasing the second button of a two-button drag only ends panning; the first
            // button's drag keeps going.
            if (mouseLeftTrack && mouseBothTrack && e.Button == MouseButtons.Right)
            {
                mouseBothTrack = false;
                return;
            }

            if (mouseRightTrack && mouseBothTrack && e.Button == MouseButtons.Left)
            {
                mouseBothTrack = false;
                return;
            }

            // Releasing the left button ends left tracking and mouse capture.
            if (mouseLeftTrack && e.Button == MouseButtons.Left)
            {
                mouseLeftTrack = false;
                mouseBothTrack = false;
                viewForm.Capture = false;

                // If the pointer never passed the drag threshold, the press counts as a click and
                // changes the selection.
                if (dragStarting)
                {
                    dragStarting = false;

                    if (lastPickedObject != null)
                    {
                        // Shift-Taste gedrueckt?
                        bool startNewObjectSelection = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);

                        // Only group or geometry roots are mapped to document objects; a click on
                        // any other picked node leaves the selection unchanged.
                        ISceneNode root = lastPickedObject.Root;
                        if ((root != null) && ((root is IGroupNode) || (root is IGeometryNode)))
                        {
                            Document doc = View.Document;
                            BaseObject bo = doc.FindBaseObjectByGuid(root.GUID) as BaseObject;
                            if (bo != null)
                            {
                                AppSettings settings = Application.Settings;
                                // The detection arguments filter by the selectable-object list
                                // from the settings and by the active foil.
                                ObjectDetectionArgs args = new ObjectDetectionArgs(settings.Selection.SelectableObjectsList);
                                args.ActiveFoil = this.ActiveFoil;
                                // With Ctrl held, an object that fails the filter makes its own
                                // foil active and is tested again against the new active foil, so
                                // Ctrl-clicking selects across foils.
                                if (((Control.ModifierKeys & Keys.Control) != 0) && !args.Matches(bo))
                                {
                                    bo.Foil.SetActive();
                                    args.ActiveFoil = this.ActiveFoil;
                                }
                                // A match selects just this object with distance 0, anchored at
                                // the working-plane point under the press position; Shift passes
                                // false as the second argument and a plain click true, while a
                                // non-matching object clears the selection.
                                if (args.Matches(bo))
                                {
                                    SelectionList selectedObjects = new SelectionList(DCtoWC(mousePos), this);
                                    selectedObjects.Add(new Selection(bo, 0.0));
                                    doc.SelectObjects(selectedObjects, !startNewObjectSelection);
                                }
                                else
                                {
                                    doc.SelectObjects(null, true);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A click where the last hover snap found nothing clears the selection.
                        Document doc = View.Document;
                        doc.SelectObjects(null, true);
                    }
                }

                if (draggedObject != null)
                {
                    draggedObject = null;
                }
            }
            else if (mouseRightTrack && e.Button == MouseButtons.Right)
            {
                // Releasing the right button ends right tracking and mouse capture; the context
                // menu is only completed when the press was a click rather than a zoom drag.
                mouseRightTrack = false;
                mouseBothTrack = false;
                viewForm.Capture = false;

                if (dragStarting && contextMenu != null)
                {
                    // The base class fills the context menu before the 3D entries are added.
                    base.OnMouseUp(sender, e, contextMenu);

                    Menu.MenuItemCollection mic = contextMenu.MenuItems;
                    // ggf. weitere Untermenues verwenden
                    if ((mic.Count > 0) && (mic[0].MenuItems.Count > 0))
                    {
                        mic = contextMenu.MenuItems[0].MenuItems;
                    }

                    // Both inserts go to index 0, so Show all ends up first with the separator
                    // right below it; Show all is disabled while the world is empty.
                    mic.Add(0, new MenuItem("-"));

                    // Alle anzeigen (Show all)
                    MenuItem miShowAll = new MenuItem(ResourceHelper.GetString("mnuShowAll"),
                        new EventHandler(OnCmdShowAll), Shortcut.None);
                    miShowAll.Enabled = !world.Empty;
                    mic.Add(0, miShowAll);

                    CompleteContextMenu(contextMenu);
                }

                dragStarting = false;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override void OnDoubleClick(object sender, EventArgs e)
        {
            // Resetting all tracking flags keeps a double-click from leaving a drag running for
            // the next mouse move.
            mouseLeftTrack = false;
            mouseRightTrack = false;
            mouseBothTrack = false;

            base.OnDoubleClick(sender, e);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            if ((e == null) || (e.Graphics == null))
            {
                return;
            }

            // No page content is drawn here; setting Cancel ends the print job whenever a Graphics
            // is present, while Print goes through the document's PrintView.
            e.Cancel = true;
        }

        /// <summary>
        /// 
        /// </summary>
        public override void OnKeyUp(object sender, KeyEventArgs e)
        {
            // During raytracing or walkthrough, Escape clears both flags, which aborts the
            // raytrace at its next progress callback; every key is kept from the base handler in
            // these modes.
            if (this.raytracing || this.walkthrough)
            {
                if ((e.KeyCode == Keys.Escape))
                {
                    this.raytracing = false;
                    this.walkthrough = false;
                }
                return;
            }

            base.OnKeyUp(sender, e);
        }


        /// <summary>
        /// Keyboard processing for cursor keys.
        /// </summary>
        public override bool ProcessDialogKey(Keys keyData)
        {
            // During walkthrough the keys are read directly by the walk loop, so dialog keys are
            // passed on unhandled.
            if (walkthrough)
            {
                return false;
            }

            double phi, psi;

            // Each arrow key orbits the camera by 3.75 angle units and returns true to mark the
            // key handled; Up lowers psi and Down raises it, and other keys return false.
            switch (keyData)
            {
                case Keys.Left:
                    phi = camera.Phi - 3.75;
                    psi = camera.Psi;
                    camera.SetPhiPsi(phi, psi);
                    viewForm.Invalidate();
                    return true;

                case Keys.Right:
                    phi = camera.Phi + 3.75;
                    psi = camera.Psi;
                    camera.SetPhiPsi(phi, psi);
                    viewForm.Invalidate();
                    return true;

                case Keys.Up:
                    phi = camera.Phi;
                    psi = camera.Psi - 3.75;
                    camera.SetPhiPsi(phi, psi);
                    viewForm.Invalidate();
                    return true;

                case Keys.Down:
                    phi = camera.Phi;
                    psi = camera.Psi + 3.75;
                    camera.SetPhiPsi(phi, psi);
                    viewForm.Invalidate();
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        public override void RotateViewLeft(object sender, int elapsedTime)
        {
            // The step is time-based: elapsedTime milliseconds over 1000 times RotationSpeed,
            // tripled with Shift, so 50 ms at speed 1.2 gives 0.06 and 0.18 with Shift; nothing
            // happens when the foil is not a BView3D.
            if (elapsedTime <= 0)
                return;

            BView3D fv = viewFoil as BView3D;
            if (fv == null)
                return;
            WalkthroughSettings wp = fv.WalkthroughProps;

            double valueFactor = elapsedTime / 1000.0 * wp.RotationSpeed;

            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                valueFactor *= 3.0;

            Matrix4 trans = new Matrix4();
            // Only the offset from position to target is rotated about the camera's up vector, so
            // the camera turns in place without moving.
            trans.InitAxisRotated(camera.Up, -valueFactor);
            Vector3 target = camera.Target - camera.Position;
            target.Transform(trans);
            camera.Target = camera.Position + target;

            worldView.Render(world, camera);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void RotateViewRight(object sender, int elapsedTime)
        {
            if (elapsedTime <= 0)
                return;

            BView3D fv = viewFoil as BView3D;
            if (fv == null)
                return;
            WalkthroughSettings wp = fv.WalkthroughProps;

            double valueFactor = elapsedTime / 1000.0 * wp.RotationSpeed;

            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                valueFactor *= 3.0;

            Matrix4 trans = new Matrix4();
            // Mirror of RotateViewLeft with a positive angle, turning the view the other way about
            // the up vector.
            trans.InitAxisRotated(camera.Up, valueFactor);
            Vector3 target = camera.Target - camera.Position;
            target.Transform(trans);
            camera.Target = camera.Position + target;

            worldView.Render(world, camera);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void RotateViewUp(object sender, int elapsedTime)
        {
            if (elapsedTime <= 0)
                return;

            BView3D fv = viewFoil as BView3D;
            if (fv == null)
                return;
            WalkthroughSettings wp = fv.WalkthroughProps;

            double valueFactor = elapsedTime / 1000.0 * wp.RotationSpeed;

            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                valueFactor *= 3.0;

            // get rotation axis
            Vector3 direction = camera.Direction.CrossProduct(camera.Up);
            // Zeroing z before normalising keeps the pitch axis horizontal even when the camera
            // looks up or down.
            direction.z = 0.0;
            direction.Normalize();

            // first rotation: around rotation axis
            Matrix4 trans = new Matrix4();
            // The target offset is rotated about that horizontal axis, tilting the view while the
            // position stays fixed.
            trans.InitAxisRotated(direction, valueFactor);
            Vector3 target = camera.Target - camera.Position;
            target.Transform(trans);
            // check for flipping
            Vector3 newnormal1 = target.Normalized();
            // If the rotated view direction crossed with up points against the pitch axis, the
            // tilt has gone past vertical; the step is then dropped and the camera stays
            // unchanged.
            Vector3 newnormal2 = newnormal1.CrossProduct(camera.Up);
            if (newnormal2.DotProduct(direction) < 0.0)
                return;
            camera.Target = camera.Position + target;

            worldView.Render(world, camera);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void RotateViewDown(object sender, int elapsedTime)
        {
            if (elapsedTime <= 0)
                return;

            BView3D fv = viewFoil as BView3D;
            if (fv == null)
                return;
            WalkthroughSettings wp = fv.WalkthroughProps;

            double valueFactor = elapsedTime / 1000.0 * wp.RotationSpeed;

            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                valueFactor *= 3.0;

            // get rotation axis
            Vector3 direction = camera.Direction.CrossProduct(camera.Up);
            direction.z = 0.0;
            direction.Normalize();

            // first rotation: around rotation axis
            Matrix4 trans = new Matrix4();
            // Mirror of RotateViewUp with a negative angle; the same flip check below stops the
            // tilt at the vertical.
            trans.InitAxisRotated(direction, -valueFactor);
            Vector3 target = camera.Target - camera.Position;
            target.Transform(trans);
            // check for flipping
            Vector3 newnormal1 = target.Normalized();
            Vector3 newnormal2 = newnormal1.CrossProduct(camera.Up);
            if (newnormal2.DotProduct(direction) < 0.0)
                return;
            camera.Target = camera.Position + target;

            worldView.Render(world, camera);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void MoveViewLeft(object sender, int elapsedTime)
        {
            if (elapsedTime <= 0)
                return;

            BView3D fv = viewFoil as BView3D;
            if (fv == null)
                return;
            WalkthroughSettings wp = fv.WalkthroughProps;

            // The sideways direction is view direction crossed with up, flattened to the ground
            // plane and normalised, so the step is horizontal whatever the pitch.
            Vector3 move = camera.Direction.CrossProduct(camera.Up);
            move.z = 0.0;
            move.Normalize();
            // Step length is elapsedTime milliseconds over 1000 times MovementSpeed, scaled by
            // ShiftSpeedupFactor with Shift, so 40 ms at speed 5 moves 0.2 units.
            double valueFactor = elapsedTime / 1000.0 * wp.MovementSpeed;

            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                valueFactor *= wp.ShiftSpeedupFactor;

            move.Scale(valueFactor, valueFactor, valueFactor);
            // Position and target move by the same vector, so the viewing direction is kept.
            camera.Position -= move;
            camera.Target -= move;

            worldView.Render(world, camera);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void MoveViewRight(object sender, int elapsedTime)
        {
            if (elapsedTime <= 0)
                return;

            BView3D fv = viewFoil as BView3D;
            if (fv == null)
                return;
            WalkthroughSettings wp = fv.WalkthroughProps;

            Vector3 move = camera.Direction.CrossProduct(camera.Up);
            move.z = 0.0;
            move.Normalize();
            double valueFactor = elapsedTime / 1000.0 * wp.MovementSpeed;

            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                valueFactor *= wp.ShiftSpeedupFactor;

            move.Scale(valueFactor, valueFactor, valueFactor);
            // Mirror of MoveViewLeft, adding the sideways vector instead of subtracting it.
            camera.Position += move;
            camera.Target += move;

            worldView.Render(world, camera);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void MoveViewUp(object sender, int elapsedTime)
        {
            if (elapsedTime <= 0)
                return;

            BView3D fv = viewFoil as BView3D;
            if (fv == null)
                return;
            WalkthroughSettings wp = fv.WalkthroughProps;

            // Only the z part of the up vector is kept, so the camera rises or falls along the
            // world z axis rather than tilting with the view.
            Vector3 move = new Vector3(camera.Up);
            move.x = move.y = 0.0;
            move.Normalize();
            double valueFactor = elapsedTime / 1000.0 * wp.MovementSpeed;

            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                valueFactor *= wp.ShiftSpeedupFactor;

            move.Scale(valueFactor, valueFactor, valueFactor);
            camera.Position += move;
            camera.Target += move;

            worldView.Render(world, camera);
        }

        public override void MoveViewDown(object sender, int elapsedTime)
        {
            if (elapsedTime <= 0)
                return;

            BView3D fv = viewFoil as BView3D;
            if (fv == null)
                return;
            WalkthroughSettings wp = fv.WalkthroughProps;

            Vector3 move = new Vector3(camera.Up);
            move.x = move.y = 0.0;
            move.Normalize();
            double valueFactor = elapsedTime / 1000.0 * wp.MovementSpeed;

            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                valueFactor *= wp.ShiftSpeedupFactor;

            move.Scale(valueFactor, valueFactor, valueFactor);
            // Mirror of MoveViewUp, moving position and target down by the same vector.
            camera.Position -= move;
            camera.Target -= move;

            worldView.Render(world, camera);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void MoveViewForward(object sender, int elapsedTime)
        {
            if (elapsedTime <= 0)
                return;

            BView3D fv = viewFoil as BView3D;
            if (fv == null)
                return;
            WalkthroughSettings wp = fv.WalkthroughProps;

            // The view direction is flattened to the ground plane before normalising, so moving
            // forward keeps the camera's height even when it looks down.
            Vector3 move = new Vector3(camera.Direction);
            move.z = 0.0;
            move.Normalize();
            double valueFactor = elapsedTime / 1000.0 * wp.MovementSpeed;

            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                valueFactor *= wp.ShiftSpeedupFactor;

            move.Scale(valueFactor, valueFactor, valueFactor);
            camera.Position += move;
            camera.Target += move;

            worldView.Render(world, camera);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void MoveViewBack(object sender, int elapsedTime)
        {
            if (elapsedTime <= 0)
                return;

            BView3D fv = viewFoil as BView3D;
            if (fv == null)
                return;
            WalkthroughSettings wp = fv.WalkthroughProps;

            Vector3 move = new Vector3(camera.Direction);
            move.z = 0.0;
            move.Normalize();
            double valueFactor = elapsedTime / 1000.0 * wp.MovementSpeed;

            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                valueFactor *= wp.ShiftSpeedupFactor;

            move.Scale(valueFactor, valueFactor, valueFactor);
            // Mirror of MoveViewForward, stepping back along the flattened view direction.
            camera.Position -= move;
            camera.Target -= move;

            worldView.Render(world, camera);
        }

        /// <summary>
        /// 
        /// </summary>
        public void MoveViewByVectors(Vector3 deltaPosition, Vector3 deltaTarget)
        {
            // Null deltas are ignored; both deltas are subtracted, so a positive delta moves the
            // camera or target toward negative coordinates.
            if (deltaPosition == null || deltaTarget == null)
                return;
            camera.Position = camera.Position - deltaPosition;
            camera.Target = camera.Target - deltaTarget;
            worldView.Render(world, camera);
        }
        #region zoomNPan stuff

        /// <summary>
        /// 
        /// </summary>
        public override bool Snap(Vector3 point, SnapInfo snapInfo)
        {
            // Null arguments throw BaseException rather than returning false.
            if (point == null)
            {
                throw new BaseException("Parameter 'point' is null!");
            }
            if (snapInfo == null)
            {
                throw new BaseException("Parameter 'snapInfo' is null!");
            }

            snapInfo.ViewMap = this;

            // The world point is projected to a pixel and the snap is done in screen space at that
            // pixel, skipping the nodes in snapInfo.IgnoreObjects.
            Vector2 mPos = worldView.WCtoDC(point);
            SnapResult sr;

            if (worldView.SnapCursor(mPos.x, mPos.y, world, camera, snapInfo.IgnoreObjects,
                SnapFlags.All, Application.Settings.Snap.SnapRadius, out sr))
            {
                // The snap distance is the world distance from the hit to the requested point; the
                // result starts as a point snap and becomes a line snap, carrying both world and
                // projected 2D segments, when the renderer snapped onto a segment or a normal to
                // one.
                SnapData sd = new SnapData(sr.PointHit.GetDistanceTo(point), mPos,
                    SnapData.SnapType.Point);
                sd.SnapPointWC = sr.PointHit;
                sd.SnapPoint = worldView.WCtoDC(sr.PointHit);
                if (sr.SnappedOn == SnapFlags.SegmentSnap ||
                    sr.SnappedOn == SnapFlags.NormalToSegmentSnap)
                {
                    sd.SnapLineWC = sr.LineHit;
                    sd.SnapLine = new Line2(worldView.WCtoDC(sr.LineHit.p1), worldView.WCtoDC(sr.LineHit.p2));
                    sd.Type = SnapData.SnapType.Line;
                }
                sd.SnapPlane = sr.PlaneHit;
                sd.SnapObject3D = sr.NodeHit;
                sd.SnapObject3DTriangleID = sr.FaceHit;

                // A single snap entry is added per call, holding the hit plane, node and face
                // index along with the point.
                snapInfo.Add(sd);

                return true;
            }

            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        public override bool SelectByPoint(Vector3 point, SelectionList selectedObjects)
        {
            if (point == null)
            {
                throw new BaseException("Parameter 'point' is null!");
            }
            if (selectedObjects == null)
            {
                throw new BaseException("Parameter 'selectedObjects' is null!");
            }

            // After the null checks it reports no selection and leaves the list untouched.
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        public override BaseObjectCollList ObjectsUnderCursor(Point point, ObjectDetectionArgs args)
        {
            // Collects every matching object along the pick ray under the pixel.
            return InternalObjectsUnderCursor(point, args, false);
        }

        /// <summary>
        /// 
        /// </summary>
        public override IBaseObject ObjectUnderCursor(Point point, ObjectDetectionArgs args)
        {
            // Asks the collector to stop at the first matching object, and returns null when none
            // matched.
            BaseObjectCollList ol = InternalObjectsUnderCursor(point, args, true);

            if (ol.Count <= 0)
                return null;

            return ol[0];
        }

        /// <summary>
        /// 
        /// </summary>
        public override IBaseObject ObjectUnderCursor(Vector3 point, ObjectDetectionArgs args)
        {
            // The world point goes through the clamped WCtoDC projection, so a point far outside
            // the view is tested at the border pixel.
            Point pixPoint = WCtoDC(point);
            return ObjectUnderCursor(pixPoint, args);
        }

        /// <summary>
        /// 
        /// </summary>
        public override Brivelin.CyVisu.Public.IMaterial MaterialUnderCursor(Point point, ref Transform3D texTrans)
        {
            // texTrans is reset first so callers see null whenever nothing is picked.
            texTrans = null;

            if (!world.Empty)
            {
                ISceneNode node = null;
                Vector3 pickPoint = new Vector3();

                // Picking uses a tolerance of 10.0 here, twice the 5.0 used in
                // InternalObjectsUnderCursor; a hit returns the node's material and texture
                // transform.
                if (worldView.PickObject(point.X + 0.5, point.Y + 0.5, world, camera, ref node,
                    pickPoint, SnapFlags.All, 10.0))
                {
                    if (node != null)
                    {
                        texTrans = node.TextureTransform;
                        return node.Material;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        public override Ray GetViewRay(Point pixPoint)
        {
            // Adding 0.5 aims the ray at the pixel centre rather than its top-left corner.
            return worldView.GetRay(pixPoint.X + 0.5, pixPoint.Y + 0.5, camera);
        }

        /// <summary>
        /// 
        /// </summary>
        public override Ray GetViewRay(Vector3 worldPoint)
        {
            Point pixPoint = WCtoDC(worldPoint);
            return GetViewRay(pixPoint);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void ZoomInAtCursorPos(Vector3 p)
        {
            Point pixPoint = WCtoDC(p);
            Ray ray = worldView.GetRay(pixPoint.X + 0.5, pixPoint.Y + 0.5, camera);
            // Position and target both move along the cursor ray by 5/7 of its direction vector,
            // about 0.714 times its length, so the view slides toward the point without turning.
            camera.Position = camera.Position + ray.direction * (1.0 * 5.0 / 7.0);
            camera.Target = camera.Target + ray.direction * (1.0 * 5.0 / 7.0);
            viewForm.Invalidate();
        }

        /// <summary>
        /// 
        /// </summary>
        public override void ZoomOutAtCursorPos(Vector3 p)
        {
            Point pixPoint = WCtoDC(p);
            Ray ray = worldView.GetRay(pixPoint.X + 0.5, pixPoint.Y + 0.5, camera);
            // Mirror of ZoomInAtCursorPos, moving both position and target back along the cursor
            // ray.
            camera.Position = camera.Position - ray.direction * (1.0 * 5.0 / 7.0);
            camera.Target = camera.Target - ray.direction * (1.0 * 5.0 / 7.0);
            viewForm.Invalidate();
        }

        /// <summary>
        /// 
        /// </summary>
        public override void ZoomFactor(double factor, bool immediateUpdate)
        {
            // The renderer gets the reciprocal, so a factor of 2 is passed on as 0.5, while the
            // mouse zoom in OnMouseMove passes its factor unchanged.
            worldView.ZoomFactor(1.0 / factor, world, camera);
            viewForm.Invalidate();
        }

        /// <summary>
        /// 
        /// </summary>
        public override void ZoomRect(BBox2 zoomBox)
        {
            // ZoomRect returns without effect when the view or its form is missing; otherwise the
            // renderer fits the camera to the 2D box.
            if ((view == null) || (viewForm == null))
                return;

            worldView.ZoomRect(zoomBox, world, camera);
            viewForm.Invalidate();
        }

        /// <summary>
        /// 
        /// </summary>
        public override void ShowAll()
        {
            // Reuses the context-menu Show all handler, which fits the camera to the whole scene.
            OnCmdShowAll(null, null);
        }

        /// <summary>
        /// 
        /// </summary>
        public override void PanStepX(int panStepX, bool immediateUpdate)
        {
            // The renderer pans by pixel counts; horizontal and vertical steps use separate
            // methods.
            worldView.PanBy(panStepX, 0, world, camera);
            viewForm.Invalidate();
        }

        /// <summary>
        /// 
        /// </summary>
        public override void PanStepY(int panStepY, bool immediateUpdate)
        {
            worldView.PanBy(0, panStepY, world, camera);
            viewForm.Invalidate();
        }

        /// <summary>
        /// 
        /// </summary>
        public override Image GetImage(int width, int height)
        {
            // No image is returned during raytracing, walkthrough or after closing; otherwise the
            // scene is rendered off-screen at the requested size.
            if (this.raytracing || this.walkthrough)
                return null;

            if (worldView == null)
                return null;

            return worldView.RenderToImage(world, camera, width, height);
        }

        #endregion

        /// <summary>
        /// 
        /// </summary>
        public virtual BackgroundMode BackgroundMode
        {
            get
            {
                return worldView.BackgroundMode;
            }
            set
            {
                // The mode goes to the renderer and is copied into the view foil's visual settings
                // when the foil is a BView3D, so the foil keeps what the view shows.
                worldView.BackgroundMode = value;
                BView3D fv = viewFoil as BView3D;
                if (fv != null)
                {
                    fv.VisuProps.BackgroundMode = value;
                }
                viewForm.Invalidate();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual DisplayMode DisplayMode
        {
            get
            {
                return worldView.DisplayMode;
            }
            set
            {
                // Setting the mode already in use does nothing, so no repaint or foil update
                // happens.
                if (worldView.DisplayMode != value)
                {
                    worldView.DisplayMode = value;
                    BView3D fv = viewFoil as BView3D;
                    if (fv != null)
                    {
                        fv.VisuProps.DisplayMode = value;
                    }
                    viewForm.Invalidate();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual Color4 BackgroundColor
        {
            get
            {
                return worldView.BackgroundColor;
            }
            set
            {
                // Colours within Color4.epsilon of the current one are treated as equal; a real
                // change goes to the renderer and, converted to a System.Drawing.Color, into the
                // foil settings.
                if (worldView.BackgroundColor.CompareTo(value, Color4.epsilon) != 0)
                {
                    worldView.BackgroundColor = value;
                    BView3D fv = viewFoil as BView3D;
                    if (fv != null)
                    {
                        System.Drawing.Color c = new System.Drawing.Color();
                        value.CopyValuesTo(out c);
                        fv.VisuProps.BackgroundColor = c;
                    }
                    viewForm.Invalidate();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual string BackgroundImageFileName
        {
            get
            {
                return backpicURL;
            }
            set
            {
                // A null or empty path clears the background image and stored path but leaves the
                // foil's recorded image as it was.
                if (value == null || value == String.Empty)
                {
                    backpicURL = "";
                    worldView.BackgroundImage = null;
                    return;
                }
                // String.Compare with ignoreCase true skips reloading when only the letter case
                // differs from the current path.
                if (backpicURL != null && String.Compare(backpicURL, value, true) == 0)
                {
                    return;
                }
                backpicURL = value;
                // If the texture cannot be loaded the previous image stays on the renderer, yet
                // the new path is still stored and copied to the foil.
                ITexture ts = SceneManager.LoadTexture(backpicURL, FileTypeCategoryType.Picture);
                if (ts != null)
                {
                    worldView.BackgroundImage = ts;
                }
                BView3D fv = viewFoil as BView3D;
                if (fv != null)
                {
                    fv.VisuProps.BackgroundImage = value;
                }
                viewForm.Invalidate();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual Color4 BackgroundTopColor
        {
            // Each gradient colour below follows the same pattern: a change beyond Color4.epsilon
            // updates the renderer, the foil settings and repaints.
            get
            {
                return worldView.TopColor;
            }
            set
            {
                if (worldView.TopColor.CompareTo(value, Color4.epsilon) != 0)
                {
                    worldView.TopColor = value;
                    BView3D fv = viewFoil as BView3D;
                    if (fv != null)
                    {
                        System.Drawing.Color c = new System.Drawing.Color();
                        value.CopyValuesTo(out c);
                        fv.VisuProps.TopColor = c;
                    }
                    viewForm.Invalidate();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual Color4 BackgroundHighColor
        {
            get
            {
                return worldView.HighColor;
            }
            set
            {
                if (worldView.HighColor.CompareTo(value, Color4.epsilon) != 0)
                {
                    worldView.HighColor = value;
                    BView3D fv = viewFoil as BView3D;
                    if (fv != null)
                    {
                        System.Drawing.Color c = new System.Drawing.Color();
                        value.CopyValuesTo(out c);
                        fv.VisuProps.HighColor = c;
                    }
                    viewForm.Invalidate();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual Color4 BackgroundLowColor
        {
            get
            {
                return worldView.LowColor;
            }
            set
            {
                if (worldView.LowColor.CompareTo(value, Color4.epsilon) != 0)
                {
                    worldView.LowColor = value;
                    // Invalidate only queues a repaint, so updating the foil after it does not
                    // change what is drawn.
                    viewForm.Invalidate();
                    BView3D fv = viewFoil as BView3D;
                    if (fv != null)
                    {
                        System.Drawing.Color c = new System.Drawing.Color();
                        value.CopyValuesTo(out c);
                        fv.VisuProps.LowColor = c;
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual Color4 BackgroundBottomColor
        {
            get
            {
                return worldView.BottomColor;
            }
            set
            {
                if (worldView.BottomColor.CompareTo(value, Color4.epsilon) != 0)
                {
                    worldView.BottomColor = value;
                    viewForm.Invalidate();
                    BView3D fv = viewFoil as BView3D;
                    if (fv != null)
                    {
                        System.Drawing.Color c = new System.Drawing.Color();
                        value.CopyValuesTo(out c);
                        fv.VisuProps.BottomColor = c;
                    }
                }
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public virtual bool SnapPointsVisible
        {
            get
            {
                return worldView.SnapPointsVisible;
            }
            set
            {
                // Each snap-point display setter below repaints only when the value actually
                // changes.
                if (worldView.SnapPointsVisible != value)
                {
                    worldView.SnapPointsVisible = value;
                    viewForm.Invalidate();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual int SnapPointDrawingRadius
        {
            get
            {
                return worldView.SnapPointRadius;
            }
            set
            {
                if (worldView.SnapPointRadius!=value)
                {
                    worldView.SnapPointRadius = value;
                    viewForm.Invalidate();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual Color4 SnapPointColor
        {
            get
            {
                return worldView.SnapPointColor;
            }
            set
            {
                // Snap-point colours use the fixed tolerance 0.00390625 instead of Color4.epsilon.
                if (worldView.SnapPointColor.CompareTo(value, 0.00390625) != 0)
                {
                    worldView.SnapPointColor = value;
                    viewForm.Invalidate();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual Color4 SnapPointHighlightColor
        {
            get
            {
                return worldView.SnapPointHiliteColor;
            }
            set
            {
                if (worldView.SnapPointHiliteColor.CompareTo(value, 0.00390625) != 0)
                {
                    worldView.SnapPointHiliteColor = value;
                    viewForm.Invalidate();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual double SnapPointTransparency
        {
            get
            {
                return worldView.SnapPointTransparency;
            }
            set
            {
                // Double.Epsilon is the smallest positive double, so practically any change in
                // transparency triggers an update.
                if (Math.Abs(worldView.SnapPointTransparency - value) > Double.Epsilon)
                {
                    worldView.SnapPointTransparency = value;
                    viewForm.Invalidate();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool MeasurementsVisible
        {
            get
            {
                return worldView.ShowMeasurements;
            }
            set
            {
                if (worldView.ShowMeasurements != value)
                {
                    worldView.ShowMeasurements = value;
                    viewForm.Invalidate();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool IsOrtho
        {
            get
            {
                return camera.Ortho;
            }
            set
            {
                // Switching between perspective and orthographic refits the scene with ShowAll,
                // because the framing of one projection does not carry over to the other.
                if (camera.Ortho != value)
                {
                    camera.Ortho = value;
                    worldView.ShowAll(world, camera);
                    viewForm.Invalidate();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool IsRaytracing
        {
            get { return raytracing; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual ISceneGraph SceneGraph
        {
            get
            {
                return world;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual IRenderer Renderer
        {
            get
            {
                return worldView;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual ICameraNode Camera
        {
            get
            {
                return camera;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool InternalLightsOn
        {
            get
            {
                // Lights are switched as a group, so the first directional light's state stands
                // for all five.
                return light0.Enabled;
            }
            set
            {
                light0.Enabled = value;
                light1.Enabled = value;
                light2.Enabled = value;
                light3.Enabled = value;
                lightA.Enabled = value;

                viewForm.Invalidate();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual ILightNode AmbientLightSource
        {
            get { return lightA; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual ILightNode LightSource0
        {
            get { return light0; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual ILightNode LightSource1
        {
            get { return light1; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual ILightNode LightSource2
        {
            get { return light2; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual ILightNode LightSource3
        {
            get { return light3; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void ResetLights()
        {
            // Restores the default lighting: a white ambient light and four directional lights
            // with fixed directions and colours, where only light0 casts shadows and every light
            // gets radius 0 and hard shadows; the constructor calls it, and it can be called later
            // to undo user changes.
            lightA.Enabled = true;
            lightA.LightColor = new Color4(1.0, 1.0, 1.0, 0.0);
            lightA.Intensity = 0.15;
            lightA.IsInternal = true;
            light0.Enabled = true;
            light0.Direction = new Vector3(0.7714483, 0.5744828, -0.2735632);
            light0.LightColor = new Color4(1.0, 1.0, 0.9, 0.0);
            light0.IsInternal = true;
            light0.CastsShadows = true;
            light0.Radius = 0.0;
            light0.CastsSmoothShadows = false;

            light1.Enabled = true;
            light1.Direction = new Vector3(0.0, -0.7249994, -0.6887494);
            light1.LightColor = new Color4(0.8, 0.8, 1.0, 0.0);
            light1.IsInternal = true;
            light1.CastsShadows = false;
            light1.Radius = 0.0;
            light1.CastsSmoothShadows = false;

            light2.Enabled = true;
            light2.Direction = new Vector3(-0.836125, 0.434785, -0.33445);
            light2.LightColor = new Color4(1.0, 1.0, 1.0, 0.0);
            light2.IsInternal = true;
            light2.CastsShadows = false;
            light2.Radius = 0.0;
            light2.CastsSmoothShadows = false;

            light3.Enabled = true;
            light3.Direction = new Vector3(0.0, 0.0, 1.0);
            light3.LightColor = new Color4(1.0, 1.0, 1.0, 0.0);
            light3.IsInternal = true;
            light3.CastsShadows = false;
            light3.Radius = 0.0;
            light3.CastsSmoothShadows = false;

            // Intensities are set last and fall off from light0 at 1.0 to light3 at 0.1, with the
            // ambient intensity at 0.15.
            lightA.AmbientIntensity = 0.15;
            light0.Intensity = 1.0;
            light1.Intensity = 0.5;
            light2.Intensity = 0.3;
            light3.Intensity = 0.1;
        }

        /// <summary>
        /// Indicates whether the specified file is dropable on
        /// the target component or not.
        /// </summary>
        public override bool IsDropableFile(string fileName)
        {
            bool isDropable = base.IsDropableFile(fileName);

            // VRML files are refused even when the base class would accept them.
            if (isDropable && IOManager.IORegistry[CyFileType.VRML].IsSupportedFileType(fileName))
                return false;

            return isDropable;
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void AttachWorldViewToWindow()
        {
            // The renderer is bound to the form's current window handle; OnSizeChanged is then
            // called with null arguments, which it never reads, to size the renderer to the client
            // area.
            worldView.GotWindow(viewForm.Handle);
            OnSizeChanged(null, null);
            // This fixed camera pose is the start that ShowAll then fits to the scene; an empty
            // scene keeps it.
            camera.Position = new Vector3(3.5, -7.0, 6.0);
            camera.Target = new Vector3(3.0, 3.5, 1.0);
            worldView.ShowAll(world, camera);
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void DetachWorldViewFromHandle()
        {
            worldView.LostWindow();
        }



        /// <summary>
        /// 
        /// </summary>
        public virtual bool SnapToSnapPoints(ISceneNode sourceNode, ISceneNodeList ignoreNodes,
            int snapRadius, Vector3 snapDir)
        {
            // Pass-through to the renderer with this view's world and camera.
            return worldView.SnapToSnapPoints(sourceNode, ignoreNodes, snapRadius, snapDir, world, camera);
        }

        /// <summary>
        /// 
        /// </summary>
        private BaseObjectCollList InternalObjectsUnderCursor(Point point, ObjectDetectionArgs args,
            bool onlyFirstObject)
        {
            // An empty world returns an empty list before any ray is cast.
            BaseObjectCollList bol = new BaseObjectCollList();

            if (world.Empty)
            {
                return bol;
            }

            bool firstRun = true;

            // ueber der Cursorposition wird ein ganz dickes, unendlich langes 
            // Rohr konstruiert. Die Schnitte diese Rohres werden im Visualisierungsmodul
            // berechnet und wir geben nun alle ISceneNodes heraus, die von
            // diesem Rohr bei Bildschirmhoehe geschnitten werden. Das ganze
            // wird solange wiederholt, bis alle Objekte unter dem Cursor
            // herausgesucht sind.

            ISceneNode node = null;
            Vector3 pickPoint = new Vector3();
            // The pick starts at the pixel centre; GetRay gives the ray through it from the
            // camera.
            Vector2 pixPoint = new Vector2(point.X + 0.5, point.Y + 0.5);
            Ray origPickRay = worldView.GetRay(pixPoint.x, pixPoint.y, camera);
            Ray pickRay = origPickRay;

            int counter = 0;

            // collect and skip all detected objects
            ISceneNode ignoreNode = null;
            // A node named in the arguments is skipped by every pick in the loop.
            if (args != null)
            {
                ignoreNode = args.IgnoreNode;
            }
            // Each pick returns the next node hit along the ray with tolerance 5.0; the loop runs
            // until no more hits are found.
            while (worldView.PickObject(pixPoint, pickRay, ignoreNode, world, camera, ref node, pickPoint, SnapFlags.All, 5.0))
            {
                counter++;
                // More than 100 hits ends the loop even if objects remain.
                if (counter > 100)
                {
                    // Failsave, Endlosschleife vermeiden
                    break;
                }

                // to guarantee that we don't get trapped in this object again
                pickRay.origin = pickPoint + pickRay.direction * 0.001;

                if (node != null)
                {
                    // Only hits whose root is a group node are mapped back to document objects
                    // here, unlike the click selection, which also accepts geometry roots.
                    IGroupNode group = node.Root as IGroupNode;
                    if (group != null)
                    {
                        BaseObject bo = View.Document.FindBaseObjectByGuid(group.GUID) as BaseObject;
                        // An object hit through several of its nodes is listed once, and objects
                        // that fail the detection arguments are skipped.
                        if ((bo != null) && (!bol.Contains(bo)))
                        {
                            if (args == null || args.Matches(bo))
                            {
								bol.Add(bo);
								// The first accepted hit's world point is copied into
								// args.HitPosition; with onlyFirstObject the search stops there,
								// otherwise firstRun is cleared so later hits leave it unchanged.
								if (firstRun)
								{
									if (args != null)
									{
										args.HitPosition.CopyValuesFrom(pickPoint);
									}
									if (onlyFirstObject)
									{
										break;
									}
									firstRun = false;
								}

                            }
                        }
                    }
                }
            }

            return bol;
        }

        /// <summary>
        /// 
        /// </summary>
        protected virtual void OnCmdShowAll(object sender, EventArgs e)
        {
            // After closing there is no renderer; otherwise the camera is fitted to the whole
            // scene and the form repainted.
            if (worldView == null)
                return;

            worldView.ShowAll(world, camera);
            viewForm.Invalidate();
        }

        protected virtual void OnCmdLoadObject(object sender, EventArgs e)
        {
            if (worldView == null)
                return;

            // Nothing is loaded unless the user confirms the file dialog.
            CyOpenFileDialog ofd = new CyOpenFileDialog(CyFileType.Object3D);
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            string fileName = ofd.ChosenFile;

            // insert 3D object into current scenegraph
            Cursor oldCur = viewForm.Cursor;
            viewForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            BMeshObject bmo = null;
            try
            {
                // The mesh object is built from the file and inserted into the active foil with
                // undo support; an exception is logged and leaves bmo null when the constructor
                // threw, which then shows an error box.
                bmo = new BMeshObject(View.Document, fileName);
                View.Document.Insert(bmo, View.ActiveFoil, Document.UndoMode.CreateItem);
            }
            catch (Exception ex)
            {
                Logging.Log(this, "OnCmdLoadObject", ex.Message, LoggingType.Error);
            }
            if (bmo == null)
            {
                MessageBox.Show(
                    "Beim Laden des Objektes ist ein Fehler aufgetreten.",
                    "Preview");
            }

            // Fitting the view to the whole scene brings the new object into sight; the old cursor
            // is restored last.
            OnCmdShowAll(null, null);
            viewForm.Invalidate();
            viewForm.Cursor = oldCur;
        }

        /// <summary>
        /// 
        /// </summary>
        protected virtual void OnCmdDisplayMode(object sender, EventArgs e)
        {
            DisplayMode dispMode = worldView.DisplayMode;
            // Menu indices 0 to 4 pick a display mode; index 6 toggles orthographic projection
            // without refitting, and other indices keep the current mode; the foil settings are
            // not updated here, unlike the DisplayMode setter.
            switch (((MenuItem)sender).Index)
            {
                case 0:
                    dispMode = DisplayMode.Solid;
                    break;
                case 1:
                    dispMode = DisplayMode.SolidMesh;
                    break;
                case 2:
                    dispMode = DisplayMode.SolidLine;
                    break;
                case 3:
                    dispMode = DisplayMode.WireFrame;
                    break;
                case 4:
                    dispMode = DisplayMode.Point;
                    break;
                case 6:
                    camera.Ortho = !camera.Ortho;
                    viewForm.Invalidate();
                    return;
            }

            worldView.DisplayMode = dispMode;
            viewForm.Invalidate();
        }

        /// <summary>
        /// 
        /// </summary>
        protected virtual void OnCmdBackMode(object sender, EventArgs e)
        {
            // Index 0 edits the background colour in a colour dialog; indices 1 to 4 load a
            // picture and set the Gradient, TwoColor, FourColor or Picture mode in that order.
            if (((MenuItem)sender).Index == 0)
            {
                // load color dialog
                ColorDialog colDlg = new ColorDialog();
                System.Drawing.Color col = new System.Drawing.Color();
                worldView.BackgroundColor.CopyValuesTo(out col);
                colDlg.Color = col;
                if (colDlg.ShowDialog() == DialogResult.OK)
                {
                    worldView.BackgroundColor.CopyValuesFrom(colDlg.Color);
                    viewForm.Invalidate();
                }
            }
            else if (((MenuItem)sender).Index == 1)
            {
                // load sky texture
                string filePath = "";
                // BrowseForTexture already copied the chosen path into the foil settings before
                // the texture is loaded here.
                if (BrowseForTexture(ref filePath))
                {
                    // load bitmap from file
                    Cursor cursor = viewForm.Cursor;
                    viewForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    backpicURL = filePath;
                    // A texture that fails to load keeps the previous background image, but the
                    // mode below is switched anyway.
                    ITexture ts = SceneManager.LoadTexture(backpicURL, FileTypeCategoryType.Picture);
                    if (ts != null)
                    {
                        worldView.BackgroundImage = ts;
                    }
                    worldView.BackgroundMode = BackgroundMode.Gradient;

                    viewForm.Cursor = cursor;
                    viewForm.Invalidate();
                }
            }
            else if (((MenuItem)sender).Index == 2)
            {
                // load picture
                string filePath = "";
                if (BrowseForTexture(ref filePath))
                {
                    // load bitmap from file
                    Cursor cursor = viewForm.Cursor;
                    viewForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    backpicURL = filePath;
                    ITexture ts = SceneManager.LoadTexture(backpicURL, FileTypeCategoryType.Picture);
                    if (ts != null)
                    {
                        worldView.BackgroundImage = ts;
                    }
                    worldView.BackgroundMode = BackgroundMode.TwoColor;

                    viewForm.Cursor = cursor;
                    viewForm.Invalidate();
                }
            }
            else if (((MenuItem)sender).Index == 3)
            {
                // load picture
                string filePath = "";
                if (BrowseForTexture(ref filePath))
                {
                    // load bitmap from file
                    Cursor cursor = viewForm.Cursor;
                    viewForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    backpicURL = filePath;
                    ITexture ts = SceneManager.LoadTexture(backpicURL, FileTypeCategoryType.Picture);
                    if (ts != null)
                    {
                        worldView.BackgroundImage = ts;
                    }
                    worldView.BackgroundMode = BackgroundMode.FourColor;

                    viewForm.Cursor = cursor;
                    viewForm.Invalidate();
                }
            }
            else if (((MenuItem)sender).Index == 4)
            {
                // load picture
                string filePath = "";
                if (BrowseForTexture(ref filePath))
                {
                    // load bitmap from file
                    Cursor cursor = viewForm.Cursor;
                    viewForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    backpicURL = filePath;
                    ITexture ts = SceneManager.LoadTexture(backpicURL, FileTypeCategoryType.Picture);
                    if (ts != null)
                    {
                        worldView.BackgroundImage = ts;
                    }
                    worldView.BackgroundMode = BackgroundMode.Picture;

                    viewForm.Cursor = cursor;
                    viewForm.Invalidate();
                }
            }
            // The view is invalidated again here whether or not a dialog was confirmed.
            viewForm.Invalidate();
        }

        /// <summary>
        /// 
        /// </summary>
        protected bool BrowseForTexture(ref string fileName)
        {
            // The dialog lists files the registered picture loaders can open; cancelling returns
            // false and leaves fileName unchanged.
            CyOpenFileDialog dialog = new CyOpenFileDialog(CyFileType.Picture, IOManager.IORegistry[CyFileType.Picture].Loaders);
            if (dialog.ShowDialog() != DialogResult.OK)
                return false;
            fileName = dialog.ChosenFile;

            BView3D fv = viewFoil as BView3D;
            if (fv != null)
            {
                // The chosen path is stored on the foil as soon as it is picked, before any
                // texture has been loaded.
                fv.VisuProps.BackgroundImage = fileName;
            }
            return true;
        }

        /// <summary>
        /// Update the realtime preview picture during raytracing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateRaytracePreview(object sender, RenderProgressEventArgs e)
        {
            // Clearing raytracing, through Escape in OnKeyUp or a visibility change, sets Abort so
            // the renderer stops; the status bar shows cancelled, done at 100 percent or the
            // current percentage.
            e.Abort = !this.raytracing;
            if (e.Abort)
            {
                Application.StatusbarText = ResourceHelper.GetString("strRayCanceled");
            }
            else if (e.Progress >= 100)
            {
                Application.StatusbarText = ResourceHelper.GetString("strRayDone");
            }
            else
            {
                Application.StatusbarText = String.Format(ResourceHelper.GetString("strRayProgress"), (int)e.Progress);
            }
            // DoEvents pumps the message queue during the render so key presses and repaints are
            // handled and an Escape can stop the raytrace.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual Bitmap SavePicture(ICameraNode camera, int width, int height)
        {
            // Guards against starting while another raytrace or picture render is running.
            if (this.raytracing)
                return null;

            this.raytracing = true;
            Cursor oldCursor = viewForm.Cursor;
            viewForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // A separate image renderer shares the view's window handle but is sized to the
            // requested picture and copies the on-screen background settings.
            IRendererImage saveRenderer = (IRendererImage)SceneManager.CreateRenderer("RendererImage");
            saveRenderer.GotWindow(viewForm.Handle);
            saveRenderer.Resize(width, height);

            saveRenderer.CopyBackgroundSettingsFrom(worldView); 

            BView3D fv = viewFoil as BView3D;
            // Without a BView3D foil there are no raytrace settings, so the flag, renderer and
            // cursor are restored and null is returned.
            if (fv == null)
            {
                this.raytracing = false;
                saveRenderer.LostWindow();
                SceneManager.DisposeRenderer(saveRenderer);
                viewForm.Cursor = oldCursor;
                return null;
            }

            RaytraceSettings rs = fv.RaytraceProps;
            rs.ApplyToRenderer(saveRenderer);

            this.raytracing = true;

            // The camera parameter, not the view's own camera, is rendered, and no progress
            // handler is attached, so this render cannot be aborted.
            saveRenderer.Render(world, camera);

            this.raytracing = false;
            // The Bitmap copy is made from the renderer's target before the renderer is released
            // and disposed.
            Bitmap saveImage = new Bitmap(saveRenderer.Target);
            saveRenderer.LostWindow();
            SceneManager.DisposeRenderer(saveRenderer);

            viewForm.Cursor = oldCursor;

            return saveImage;
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void Raytrace()
        {
            // Raytraces the whole client area from (0,0) to (width,height) without a preview
            // backdrop.
            Raytrace(0, 0, viewForm.ClientSize.Width, viewForm.ClientSize.Height, false);
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void Raytrace(int x1, int y1, int x2, int y2, bool copyBackground)
        {
            if (this.raytracing)
                return;

            this.raytracing = true;
            Cursor oldCursor = viewForm.Cursor;
            viewForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            IRendererImage saveRenderer = (IRendererImage)SceneManager.CreateRenderer("RendererImage");
            saveRenderer.GotWindow(viewForm.Handle);
            saveRenderer.Resize(viewForm.ClientSize.Width, viewForm.ClientSize.Height);
            saveRenderer.CopyBackgroundSettingsFrom(worldView);

            BView3D fv = viewFoil as BView3D;
            if (fv == null)
            {
                this.raytracing = false;
                saveRenderer.LostWindow();
                SceneManager.DisposeRenderer(saveRenderer);
                viewForm.Cursor = oldCursor;
                return;
            }
            RaytraceSettings rs = fv.RaytraceProps;
            rs.ApplyToRenderer(saveRenderer);

            // The progress callback updates the status bar and aborts when raytracing is cleared.
            saveRenderer.ProgressAbort += new ProgressEventFunc(UpdateRaytracePreview);

            this.raytracing = true;
            System.Drawing.Bitmap oldPreviewBitmap = null;
            // With copyBackground the current on-screen view is rendered to a bitmap and handed to
            // the raytracer as its starting picture.
            if (copyBackground)
            {
                // copy the current display to the raytracer window
                oldPreviewBitmap = Renderer.RenderToImage(world, camera, viewForm.ClientSize.Width, viewForm.ClientSize.Height);
            }
            saveRenderer.Render(world, camera,
                x1, y1, x2, y2,
                oldPreviewBitmap);

            // The flag is cleared once the render has returned, whether it finished or was
            // aborted.
            this.raytracing = false;
            saveRenderer.LostWindow();
            SceneManager.DisposeRenderer(saveRenderer);

            viewForm.Cursor = oldCursor;
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void Walkthrough()
        {
            BView3D fv = viewFoil as BView3D;
            if (fv == null)
                return;
            WalkthroughSettings wp = fv.WalkthroughProps;

            // Starts only with walkthrough settings and when no walkthrough is running; the loop
            // below blocks until the flag is cleared.
            if (wp == null || this.walkthrough)
                return;

            this.walkthrough = true;
            Application.StatusbarText = ResourceHelper.GetString("strWalkthrough");

            // keyboard
            bool readKeyboard = true;

            // DirectInput reads keyboard and mouse in background non-exclusive mode, so input is
            // read while other windows are active and other programs still receive it.
            Device keyboard = new Device(SystemGuid.Keyboard);
            keyboard.SetDataFormat(DeviceDataFormat.Keyboard);
            keyboard.SetCooperativeLevel(Application.MDIForm,
                CooperativeLevelFlags.Background | CooperativeLevelFlags.NonExclusive);

            // mouse
            bool readMouse = true;

            Device mouse = new Device(SystemGuid.Mouse);
            mouse.SetDataFormat(DeviceDataFormat.Mouse);
            mouse.SetCooperativeLevel(Application.MDIForm,
                CooperativeLevelFlags.Background | CooperativeLevelFlags.NonExclusive);

            double eyeHeight = wp.InitialEyeHeight;
            // timeGetTime returns milliseconds; the unsigned subtraction below gives the elapsed
            // time of each frame, and in the default unchecked context it stays correct when the
            // counter wraps.
            uint lastTime = WinMMAPI.timeGetTime();

            // rotation speed in radian per pixel movement
            double rotationValueFactor = Math.PI / 1000 * wp.RotationSensitivity;

            while (walkthrough) // no user interrupt
            {
                // get time delta
                uint now = WinMMAPI.timeGetTime();
                // Each frame's movement is scaled by this delta, so speed does not depend on frame
                // rate.
                uint timeDelta = now - lastTime;
                lastTime = now;

                // shift pressed?
                bool shiftPressed = false;

                // get camera position, adjust to ground
                Vector3 curPosition = new Vector3(camera.Position);
                // The camera height is reset every frame to the ground level at its x,y position
                // plus the eye height, so the camera follows the terrain.
                curPosition.z = activeFoil.GetDropLevel(curPosition.x, curPosition.y) + eyeHeight;

                // get camera orientation
                Vector3 axisZ = new Vector3(camera.Up);

                // get mouse input
                MouseState mouseState;
                try
                {
                    if (readMouse)
                    {
                        // Acquire is called again only after a read failed; an InputException
                        // marks the device for re-acquiring on the next frame.
                        mouse.Acquire();
                    }
                    readMouse = false;

                    // get move data
                    mouseState = mouse.CurrentMouseState;

                    // mouse left/right
                    // rotate around axisZ
                    if (mouseState.X != 0)
                    {
                        Matrix4 rotZ = new Matrix4();
                        // Horizontal mouse counts turn the view about the up vector by π/1000 ×
                        // RotationSensitivity per count, so 10 counts at sensitivity 1 turn by
                        // about 0.0314.
                        rotZ.InitAxisRotated(axisZ, rotationValueFactor * mouseState.X);
                        // rotate around z
                        camera.Direction = camera.Direction.Transformed(rotZ);
                    }

                    // mouse up/down
                    if (mouseState.Y != 0)
                    {
                        // get angle between current direction and xy-plane
                        Vector3 axisX = camera.Direction.CrossProduct(axisZ);
                        // The pitch axis is flattened and normalised so vertical mouse motion
                        // tilts about a horizontal axis.
                        axisX.z = 0.0;
                        axisX.Normalize();
                        Matrix4 rotX = new Matrix4();
                        rotX.InitAxisRotated(axisX, rotationValueFactor * -mouseState.Y);
                        // rotate vertically
                        Vector3 newDir = camera.Direction.Transformed(rotX);
                        Vector3 checkNormal = newDir.CrossProduct(axisZ);
                        // The tilt is kept only while the new direction crossed with up still
                        // points along the pitch axis, which stops the view from flipping over the
                        // vertical.
                        if (checkNormal.DotProduct(axisX) > 0.0)
                        {
                            camera.Direction = newDir;
                        }
                    }

                    // The wheel changes eye height by ElevationPerPixel per 120 wheel units, so
                    // one notch of 120 changes it by exactly ElevationPerPixel, and the change
                    // carries over to later frames.
                    if (mouseState.Z != 0)
                    {
                        // mouse wheel
                        double dy = ((double)mouseState.Z) / 120.0 *
                            wp.ElevationPerPixel;
                        eyeHeight += dy;
                        curPosition.z += dy;
                    }
                }
                catch (InputException)
                {
                    // reader has been lost (switched away) 
                    readMouse = true;
                }

                // movement vector in plane with direction per keyboard
                // calculate it from direction, as velocity vector is later added to c.p.
                Vector3 directionInPlane = new Vector3(camera.Direction.x, camera.Direction.y, 0.0);
                // Keyboard movement uses the view direction projected onto the ground, and the up
                // vector crossed with it gives the sideways direction.
                directionInPlane.Normalize();
                Vector3 perpendicularDirection = Vector3.CrossProduct(axisZ, directionInPlane);

                Vector3 velocity = new Vector3();

                // get keyboard input
                try
                {
                    if (readKeyboard)
                    {
                        keyboard.Acquire();
                    }
                    readKeyboard = false;
                    Key[] keys = keyboard.GetPressedKeys();
                    // Pressed movement keys are summed, so forward plus left gives a diagonal of
                    // length about 1.41 before scaling; Escape clears walkthrough and stops
                    // reading keys, but this frame still moves and renders before the loop exits.
                    foreach (Key key in keys)
                    {
                        if (key == Key.Escape)
                        {
                            // end walkthrough on Escape
                            walkthrough = false;
                            break;
                        }
                        if (key == (Key)wp.MoveLeftKey)
                        {
                            velocity.Translate(perpendicularDirection);
                        }
                        if (key == (Key)wp.MoveRightKey)
                        {
                            velocity.Translate(perpendicularDirection.Inverted());
                        }
                        if (key == (Key)wp.MoveForwardKey)
                        {
                            velocity.Translate(directionInPlane);
                        }
                        if (key == (Key)wp.MoveBackKey)
                        {
                            velocity.Translate(directionInPlane.Inverted());
                        }
                        if (key == Key.LeftShift || key == Key.RightShift)
                        {
                            shiftPressed = true;
                        }
                    }
                }
                catch (InputException)
                {
                    // reader has been lost (switched away) 
                    readKeyboard = true;
                }

                {
                    // use velocity (unit: time/second) and time delta to calculate displacement vector
                    double valueFactor = timeDelta / 1000.0 * wp.MovementSpeed;
                    // shift pressed --> speedup
                    if (shiftPressed)
                    {
                        // Shift multiplies the step by ShiftSpeedupFactor, the same factor used by
                        // the timed move methods.
                        valueFactor *= wp.ShiftSpeedupFactor;
                    }
                    // calculate absolute displacement using factor based on time delta
                    velocity.Scale(valueFactor, valueFactor, 0);
                    // set z component of velocity to zero
                    curPosition.Translate(velocity);
                    // calculate new target position: add current direction (unit vector)
                    camera.Target = curPosition + camera.Direction;
                    // set new camera position
                    camera.Position = curPosition;
                }

                // Each frame renders synchronously, then DoEvents lets window messages such as
                // OnKeyUp or a close run inside the loop.
                worldView.Render(world, camera);
                System.Windows.Forms.Application.DoEvents();
            }

            // The input devices are released and disposed once the loop ends, and the status text
            // is cleared.
            keyboard.Unacquire();
            keyboard.Dispose();
            mouse.Unacquire();
            mouse.Dispose();
            Application.StatusbarText = "";
        }

        /// <summary>
        /// 
        /// </summary>
        public void AddVisuObject(ISceneNode visuObject)
        {
            if (visuObject == null)
            {
                throw new BaseArgumentNullException("visuObject", "can't add to 3D-world");
            }
            // A node already in the world is not added twice; the repaint is skipped while the
            // view manager is disabled, so bulk inserts do not redraw the view each time.
            if (!world.Objects.Contains(visuObject))
            {
                world.AddObject(visuObject);
                if (viewMan.ViewManagerEnabled)
                {
                    viewForm.Invalidate();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public void RemoveVisuObject(ISceneNode visuObject, bool updateView)
        {
            if (visuObject == null)
            {
                throw new BaseArgumentNullException("visuObject", "can't add to 3D-world");
            }
            // Removing a node that is not in the world does nothing; the caller decides whether to
            // repaint.
            if (world.Objects.Contains(visuObject))
            {
                world.RemoveObject(visuObject);
                if (updateView)
                {
                    viewForm.Invalidate();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public void SetViewpoint(BViewPoint viewPoint)
        {
            if (viewPoint == null)
            {
                throw new BaseArgumentNullException("viewPoint");
            }
            // Copies projection, field of view and pose from the viewpoint without refitting, so
            // the saved framing is shown as it is.
            camera.FieldOfView = viewPoint.FieldOfView;
            camera.Ortho = viewPoint.Ortho;
            camera.Position = viewPoint.Position;
            camera.Target = viewPoint.Target;
            camera.Up = viewPoint.Up;

            viewForm.Invalidate();
        }

        /// <summary>
        /// 
        /// </summary>
        public Poly2List GetContentAsGraphics2D(bool removeHiddenLines)
        {
            double az, alt;
            // The ray through the centre of the client area gives the viewing direction used to
            // orient the 2D projection.
            Point pixPoint = new Point(ViewForm.ClientSize.Width / 2,
                ViewForm.ClientSize.Height / 2);
            Ray ray = GetViewRay(pixPoint);

            Vector2 ray2d = new Vector2(ray.direction.x, ray.direction.y);
            // For an almost vertical view the horizontal part is shorter than 1e-5, so azimuth is
            // set to 0 and altitude comes from the z component alone.
            if (ray2d.Length < 1e-5)
            {
                az = 0; // dummy
                alt = Util.Atan2(ray.direction.z, 0);
            }
            else
            {
                az = Util.Atan2(ray.direction.x, ray.direction.y);
                alt = Util.Atan2(ray.direction.z, ray2d.Length);
            }

            // The matrix is built from a coordinate system with a flipped z axis and rotations by
            // altitude and azimuth, then inverted so it maps world coordinates into the image
            // plane.
            Matrix4 World2ImageMatrix = new Matrix4();
            World2ImageMatrix.SetCoordinateSystem(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, -1));
            World2ImageMatrix *= Matrix4.RotationX(0, -1);
            World2ImageMatrix *= Matrix4.RotationX(-alt);
            World2ImageMatrix *= Matrix4.RotationZ(az);
            World2ImageMatrix = World2ImageMatrix.Inverse();

            Poly2List polys = new Poly2List();
            ViewManSection.TriangledObjectList triangledObjects =
                new ViewManSection.TriangledObjectList();

            // Every drawable display list with a scene node becomes a triangulated mesh in image
            // coordinates, using the mesh-contour 2D representation.
            foreach (IDisplayList displayList in world.DrawableObjects)
            {                
                if (displayList != null)
                {
                    ISceneNode curSceneNode = displayList.SceneNode;
                    if (curSceneNode != null)
                    {
                        triangledObjects.Add(new ViewManSection.MeshInfo(curSceneNode, World2ImageMatrix,
                            ViewMan2D.Representation2D.MeshObjectsContour));
                    }
                }
            }
            {
                // With hidden-line removal, the triangles go to the hidden-line solver, each edge
                // marked visible when its neighbour flag is not set; the solver's polylines become
                // the result.
                if (removeHiddenLines)
                {
                    Brivelin.CyMath.HiddenLine.HiddenLine hl = new Brivelin.CyMath.HiddenLine.HiddenLine(
                        Brivelin.CyMath.HiddenLine.eUnitOfMeasurement.Foot);
                    foreach (ViewManSection.TriangledObject tri in triangledObjects)
                    {
                        if (tri.faceTris != null)
                        {
                            foreach (Triangle3 triangle in tri.faceTris)
                            {
                                bool e1 = !Brivelin.CyMath.HiddenLine.TriangleNeighbours.TriangleGetFlag(triangle,
                                    Brivelin.CyMath.HiddenLine.TriangleNeighbours.NeighbourEdge.Ab);
                                bool e2 = !Brivelin.CyMath.HiddenLine.TriangleNeighbours.TriangleGetFlag(triangle,
                                    Brivelin.CyMath.HiddenLine.TriangleNeighbours.NeighbourEdge.Bc);
                                bool e3 = !Brivelin.CyMath.HiddenLine.TriangleNeighbours.TriangleGetFlag(triangle,
                                    Brivelin.CyMath.HiddenLine.TriangleNeighbours.NeighbourEdge.Ca);
                                hl.AddTriangle(triangle.p1, triangle.p2, triangle.p3, e1, e2, e3, false, null);
                            }
                        }
                    }
                    Poly2List hlPs = hl.Compute();
                    if (hlPs != null)
                    {
                        polys.AddRange(hlPs);
                    }
                }
                else
                {
                    // Without hidden-line removal, every triangle is output as its own polygon
                    // outline, overlaps included.
                    foreach (ViewManSection.TriangledObject tri in triangledObjects)
                    {
                        if (tri.faceTris != null)
                        {
                            foreach (Triangle3 triangle in tri.faceTris)
                            {
                                if (triangle != null)
                                {
                                    polys.Add(new Poly2(triangle));
                                }
                            }
                        }
                    }
                }
                return polys;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public BViewPoint ExtractViewPoint()
        {
            // Returns null unless the view foil is a BView3D, whose raytrace settings the
            // viewpoint copies.
            BView3D fv = viewFoil as BView3D;
            if (fv == null)
                return null;
            BViewPoint vp = new BViewPoint(activeFoil.Document);
            // The viewpoint stores the camera pose and projection together with the renderer's
            // background colours and mode, so SetViewpoint can restore the pose later.
            vp.Position = camera.Position;
            vp.Target = camera.Target;
            vp.Up = camera.Up;
            vp.Ortho = camera.Ortho;
            vp.FieldOfView = camera.FieldOfView;
            vp.RenderProps.BackColor = worldView.BackgroundColor;
            vp.RenderProps.HighColor = worldView.HighColor;
            vp.RenderProps.LowColor = worldView.LowColor;
            vp.RenderProps.TopColor = worldView.TopColor;
            vp.RenderProps.BottomColor = worldView.BottomColor;
            vp.RenderProps.BackMode = worldView.BackgroundMode;
            vp.RaytraceProps.CopyValuesFrom(fv.RaytraceProps);
            return vp;
        }

        /// <summary>
        /// 
        /// </summary>
        private void OnAzimuthChanged(BaseObjectEventArgs args)
        {
            // Only events sent by a north arrow count; the foil's own sun-and-moon data is applied
            // when there is some, else the application defaults, and the view is then repainted.
            if (args.Sender is BNorthArrow)
            {
                BView3D fv = viewFoil as BView3D;
                SunAndMoonData sunmoondata = null;
                if (fv != null)
                {
                    sunmoondata = fv.SunAndMoonProps;
                }
                if (sunmoondata != null)
                {
                    sunmoondata.ApplyToViewMap(this);
                }
                else
                {
                    Application.VisuSettings.SunAndMoon.ApplyToViewMap(this);
                }

                viewForm.Invalidate();
            }
        }
    }
}
