using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Cursors
{
	/// <summary>Cursor for a <see cref="BaseObject"/>.</summary>
	public class CursorBaseObject : CursorStandard
	{
		/// <summary>Scene nodes having snap points, ignored when snapping.</summary>
		protected SceneNodeList snapIgnores;
		
		/// <summary>Covers all objects to draw.</summary>
		protected BaseObjectCollList	baseObjects					=new BaseObjectCollList();
		/// <summary>Map <see cref="ViewMan"/> to <see cref="CyMath.Collections.Line2List"/>, this is saved each time the cursor is created.</summary>
		protected Hashtable				viewManLineMap				=new Hashtable();
		/// <summary>Point in world coordinates that corresponds to a specified point on or within the cursor symbol.</summary>
		protected Vector3				referencePoint				=new Vector3();
		/// <summary>Direction which has been applied to the symbol's position to apply the snap point, v3Invalid if not snapping.</summary>
		protected CyMath.Vector3		snapDir						=new Vector3();
		/// <summary>Stores the result of tranforming a <see cref="CyCore.Graphics3D.BMeshObject"/> to its 2D representation.</summary>
		protected StringObjectDictionary meshObjectCache			=new StringObjectDictionary();

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="tool">Tool this cursor is created for.</param>
		/// <param name="baseObject">Object to create cursor from.</param>
		/// <param name="refPoint">Reference point.</param>
		public CursorBaseObject(Tool tool, BaseObject baseObject, Vector3 refPoint) : base(tool, CursorType.None)
		{
			if (baseObject==null)
			{
				throw new BaseArgumentNullException("baseObject");
			}
			
			BaseObject baseObj=baseObject;

			// Mesh objects are cloned before rotating so the caller's object keeps its own
			// transformation; other object types are added as given.
			if (baseObj is BMeshObject)
			{
				ToolPlaceObject toolPO=tool as ToolPlaceObject;
				if (toolPO!=null)				//angle for mesh objects must be set here
				{
					double angle=toolPO.Angle;
					baseObj=(BaseObject)baseObject.Clone();
					// Rotation is about the object's own origin around world Z, so the preview
					// turns in place instead of orbiting the world origin.
					if (!angle.NearZero())
					{
						baseObj.Rotate(baseObj.Transformation.Matrix.Origin,Vector3.unitZ,angle);
					}
				}
			}

			baseObjects.Add(baseObj);
			// A null reference point leaves the field at its initial value, so placement is then
			// measured from that default.
			if (refPoint!=null)	//ref point could be v3Zero
			{
				referencePoint.CopyValuesFrom(refPoint);
			}
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="tool">Tool this cursor is created for.</param>
		/// <param name="baseObjects">Objects to create cursor from.</param>
		/// <param name="refPoint">Reference point.</param>
		public CursorBaseObject(Tool tool, BaseObjectCollList baseObjects, Vector3 refPoint) : base(tool, CursorType.None)
		{
			if (baseObjects==null)
			{
				throw new BaseArgumentNullException("baseObjects");
			}

			// Unlike the single-object constructor, the angle is read once here and applied to
			// every mesh object in the list.
			ToolPlaceObject toolPO=tool as ToolPlaceObject;		//used to pick up angle for mesh objects
			double angle=0.0;
			if (toolPO!=null)
			{
				angle=toolPO.Angle;
			}
			
			foreach (BaseObject baseObj in baseObjects)
			{
				BaseObject baseObject=baseObj;
				// Mesh objects are only cloned when the tool is a ToolPlaceObject; otherwise the
				// caller's instances are stored and later rotated in place by OnAngleChanged.
				if (toolPO!=null && baseObject is BMeshObject)
				{
					baseObject=(BaseObject)baseObj.Clone();
					if (!angle.NearZero())
					{
						baseObject.Rotate(baseObject.Transformation.Matrix.Origin,Vector3.unitZ,angle);
					}
				}

				this.baseObjects.Add(baseObject);
			}
			if (refPoint!=null)	//ref point could be v3Zero
			{
				referencePoint.CopyValuesFrom(refPoint);
			}
		}
				
		#region CursorStandard overrides
		/// <see cref="Cursor.Draw3D"/>
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			//Build up the whole visualization object once
			if (visuObject==null)
			{
				IGroupNode groupNode=SceneManager.CreateGroupNode();
				ViewMan3D viewMan3D=viewMap.ViewMan as ViewMan3D;

				foreach (BaseObject baseObj in baseObjects)
				{
					ISceneNode subObj=null;

					if (viewMan3D!=null)
					{
						//Get specialized object from viewman
						subObj=viewMan3D.GetCursoringObject(baseObj);
					}
					
					if (subObj!=null)
					{					
						// Added even without snap points so every cursor object stays part of the
						// preview group.
						groupNode.AddChild(subObj);				//always add, used e.g. for deleting of objects

						//if it is a snap maker add it to internal snap ignore nodes
						if (CheckForSnapPoints(subObj))
						{

							if (snapIgnores==null)
							{
								// Created lazily; a null list later means no snapping is tried at
								// all.
								snapIgnores=new SceneNodeList();
							}
							snapIgnores.Add(subObj);
						}
					}
				    else
					{	
						BConstructionalElement elem=baseObj as BConstructionalElement;
						if (elem!=null)
						{
							ISceneNode subObject=elem.GetVisualizationObject();
							if (subObject!=null)
							{
								if (CheckForSnapPoints(subObject))
								{
									if (snapIgnores==null)
									{
										snapIgnores=new SceneNodeList();
									}
									snapIgnores.Add(subObject);
								}
							
								// The element's own node is recorded for snap ignoring, but a
								// clone is drawn, so moving the cursor never moves the element's
								// scene node.
								subObj=(ISceneNode)subObject.Clone();
								groupNode.AddChild(subObj);
							}
						}
					}
				}

				// With no child nodes visuObject stays null, so the build is retried on every
				// Draw3D call.
				if (groupNode.ChildCount>0)
				{
					visuObject=groupNode;
				}
			}

			//Draw things
			if (visuObject!=null)
			{
				ViewMap3D viewMap3D=viewMap as ViewMap3D;
				if (viewMap3D!=null)
				{
					// The group is moved so the reference point lands on the cursor point; for
					// example, point (10,5,0) with reference (2,1,0) and no toggle offset moves it
					// to (8,4,0).
					visuObject.TransformControl.MoveTo(point-referencePoint+tool.ToggleOffset);
					viewMap3D.AddVisuObject(visuObject);

					//test for snap points if some object has one. They will be compared to all which could be snapped to
					if (snapIgnores!=null)
					{
						// On a snap, the tool's external offset is set to the negated snap
						// direction so the later placement matches the snapped ghost position.
						if (viewMap3D.SnapToSnapPoints(visuObject,snapIgnores,Application.Settings.Snap.SnapRadius,snapDir))
						{
							visuObject.HasGhost=true;
							visuObject.GhostOffset=snapDir;
							tool.ExternalOffset=-snapDir;
						}
						else
						{
							visuObject.HasGhost=false;
							// Reset in place rather than replaced, so other holders of these
							// vector instances see the zero values.
							visuObject.GhostOffset.SetValues(0.0,0.0,0.0);
							tool.ExternalOffset.SetValues(0.0,0.0,0.0);
						}
					}
				}
			}
		}

		/// <see cref="Cursor.Draw"/>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			DrawLines2D(graphics,viewMap,point);
			base.Draw(graphics,viewMap,point);
		}
		#endregion

		/// <summary>
		/// Draws the lines in 2D.
		/// </summary>
		/// <param name="graphics">GDI drawing object</param>
		/// <param name="viewMap">ViewMap being drawn on</param>
		/// <param name="point">World point, i.e. cursor position</param>
		public virtual void DrawLines2D(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			ViewMan2D viewMan=viewMap.ViewMan as ViewMan2D;
			if (viewMan==null)
			{
				return;
			}

			Line2List lines=null;

			ToolPlaceObject toolPO=Tool as ToolPlaceObject;			//used to pick up angle for mesh objects
			double angle=0.0;
			if (toolPO!=null)
			{
				angle=toolPO.Angle;
			}

			Vector3 drawPoint;
			//Build up the whole visualization object once
			if (!viewManLineMap.ContainsKey(viewMan))
			{
				string hashCode=viewMan.ViewManGuid.ToString();
				Line2List list=new Line2List();
				foreach (BaseObject baseObject in baseObjects)
				{
					Line2List lines2D=viewMan.GetCursorLines(baseObject);
					
					//In case we got no cursor lines build up own representation
					if (lines2D==null || lines2D.Count==0)
					{
						if (baseObject is BMeshObject)
						{
							BMeshObject meshObject=baseObject as BMeshObject;

							V2DMeshObject meshObject2D=null;

							V2DObjectList v2ds=meshObject.Get2DRep(viewMan);
							if (v2ds!=null && v2ds.Count>0)
							{
								lines2D=v2ds.GetLines();

								// Only a single mesh representation is cached; with several 2D
								// objects lines are drawn but nothing is cached.
								if (v2ds.Count==1 && v2ds[0] is V2DMeshObject)
								{
									meshObject2D=v2ds[0] as V2DMeshObject;
								}
							}
							else
							{
								try
								{
									Matrix4 invTrans=viewMan.Transform.Inverse();
									ISceneNode visuObj=meshObject.GetVisualizationObject();
									meshObject2D=new V2DMeshObject(visuObj,tool.CurrentPoint,invTrans,LineProperties.Default,
										V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable,
										viewMan.RepresentationFlags);
									
									//create lines, because may be needed for the above code
									lines2D=meshObject2D.GetLines();
								}
								catch
								{
									lines2D=null;
								}
							}


							//Save in case placing is done later directly without showing cursor first.
							if (meshObjectCache!=null && meshObject2D!=null)
							{
								StringObjectPair pair;
								// Cache layout: view manager GUID string maps to a dictionary of
								// mesh filename to its V2DMeshObject; a later mesh with the same
								// filename replaces the earlier one.
								if (!meshObjectCache.ContainsKey(hashCode))
								{
									pair=new StringObjectPair(viewMan.ViewManGuid.ToString(),new StringObjectDictionary());
									meshObjectCache.Add(pair);
								}
								else
								{
									int idx=meshObjectCache.IndexOfKey(hashCode);
									pair=meshObjectCache[idx];
								}

								StringObjectDictionary dict=pair.Value as StringObjectDictionary;
								if (dict!=null)
								{
									if (!dict.ContainsKey(meshObject.Filename))
									{
										StringObjectPair meshPair=new StringObjectPair(meshObject.Filename,meshObject2D);
										dict.Add(meshPair);
									}
									else
									{
										int idx=dict.IndexOfKey(meshObject.Filename);
										if (idx>=0)
										{
											StringObjectPair meshPair=dict[idx];
											meshPair.Value=meshObject2D;
										}
									}
								}
							}
						}
						else if (baseObject is BSymbol)
						{
							BSymbol symbol=baseObject as BSymbol;

							V2DObjectList symbol2DList=symbol.V2DObjects.Clone() as V2DObjectList;
							if (symbol2DList!=null)
							{
								// The tool's angle is applied to the cloned symbol objects,
								// leaving the symbol's own V2D objects unrotated.
								if (!angle.NearZero())
								{
									Matrix4 rotMat=new Matrix4();
									rotMat.InitAxisRotated(new Vector3(0,0,1),angle);
									symbol2DList.Transform(rotMat);
								}

								lines2D=symbol2DList.GetLines();
							
								//Setting the line pivot point to viewman c moves the highlight as well
								Vector2 offset=new Vector2(viewMan.WCtoViewManC(Vector3.zeroVector));
								// Lines are shifted by the view-manager position of the world
								// origin so they are expressed relative to that pivot, matching
								// how the highlight is moved.
								if (!offset.NearEqual(Vector2.zeroVector))
								{
									Matrix4 rotMat=Matrix4.Translation(offset.x,offset.y,0);
									lines2D.Transform(rotMat);
								}
							}
						}
						else if (baseObject is BasePoly)
						{
							BasePoly basePoly=baseObject as BasePoly;

							CyMath.Geo3D.Poly3 transpPoly=viewMan.WCtoViewManC(basePoly.Polygon);
							lines2D=transpPoly.GetEdges2();
							
							//Setting the line pivot point to viewman c moves the highlight as well
							Vector2 offset=new Vector2(viewMan.WCtoViewManC(Vector3.zeroVector));
							if (!offset.NearEqual(Vector2.zeroVector))
							{
								Matrix4 rotMat=Matrix4.Translation(offset.x,offset.y,0);
								lines2D.Transform(rotMat);
							}
						}
					}
					
					if (lines2D!=null && lines2D.Count>0)
					{
						//Skip too many lines, might stall application
						if (lines2D.Count>Application.Settings.Common.MaxCursorLineCount)
						{
							//Add points and create convex hull of this set of points
							Vector2List pointList=new Vector2List();
							foreach (Line2 line in lines2D)
							{
								pointList.Add(line.p1);
								pointList.Add(line.p2);
							}

							Poly2 convexHull=Poly2.ConvexHull(pointList);
							lines2D.Clear();
							for (int i=1; i<convexHull.PointCount; i++)
							{
								lines2D.Add(new Line2(convexHull.Points[i-1],convexHull.Points[i]));
							}
							
							// The closing edge from last to first point is added only when the
							// hull reports itself closed.
							if (convexHull.Closed)
							{
								lines2D.Add(new Line2(convexHull.Points[convexHull.PointCount-1],convexHull.Points[0]));
							}
							
							list.AddRange(lines2D);
						}
						else
						{
							list.AddRange(lines2D);
						}
					}
				}
				
				if (list.Count>0)
				{
					lines=list;
				}
				viewManLineMap.Add(viewMan,lines);
			}
			
			//Draw since already exists
			{
				drawPoint=point-referencePoint+tool.ToggleOffset;
				//If we do not create new lines everytime using transform is not working
				lines=viewManLineMap[viewMan] as Line2List;
				if (lines!=null)
				{
					DrawViewManLines2D(graphics,viewMap,drawPoint,lines);
				}
			}
		}
				
		/// <summary>
		/// Called by <see cref="Tool.OnPlaceObjectAngleChanged"/>. Rotates lines in 2d and 3d in case any are available.
		/// </summary>
		/// <param name="angle">New angle</param>
		/// <param name="deltaAngle">Change compared to last angle</param>
		public void OnAngleChanged(double angle, double deltaAngle) 
		{
			// Only the change in angle matters; every rotation below is incremental, so a zero
			// delta would be a no-op redraw.
			if (deltaAngle.NearZero())
			{
				return;
			}

			try
			{
				//clears 3d cursor and line cursor
				tool.Document.UpdateAllViews(ViewUpdateReason.ClearCursor,null);
					
				//Rotate 3D cursor
				if (visuObject!=null)
				{
					visuObject.TransformControl.RotateZ(deltaAngle);
				}

				//Rotate base objects and show new cursor.
				bool model3D=false;
				foreach (BaseObject baseObj in baseObjects)
				{
					if (baseObj is BMeshObject)
					{
						// Mesh objects are rotated in place by the delta; they were cloned in the
						// constructor only when the tool is a ToolPlaceObject.
						baseObj.Rotate(baseObj.Transformation.Matrix.Origin,Vector3.unitZ,deltaAngle);
						model3D=true;
					}
				}

				//Rotate lines in map, view mans to be removed are collected and removed afterwards
				List<ViewMan> toRemoveViewMans=new List<ViewMan>();
				// Entries cannot be removed from the hashtable while enumerating its keys, so they
				// are collected first.
				foreach (object manObj in viewManLineMap.Keys)
				{
					ViewMan viewMan=manObj as ViewMan;
					if (viewMan!=null)
					{
						//If model3D is true we have to clear 3D cursor lines
						if (model3D && viewMan is ViewManSection)
						{
							toRemoveViewMans.Add(viewMan);
							if (meshObjectCache!=null)
							{
								//Remove cached 2D representation of model
								if (meshObjectCache.ContainsKey(viewMan.ViewManGuid.ToString()))
								{
									int idx=meshObjectCache.IndexOfKey(viewMan.ViewManGuid.ToString());
									if (idx>=0)
									{
										StringObjectPair pair=meshObjectCache[idx];
										meshObjectCache.Remove(pair);
									}
								}
							}
						}
						else
						{
							//If model3D is true we have to rotate lines and circles in topview as well due to mesh and circle
							if (model3D && viewMan is ViewManTopView)
							{
								if (meshObjectCache!=null)
								{
									if (meshObjectCache.ContainsKey(viewMan.ViewManGuid.ToString()))
									{
										StringObjectDictionary dict=meshObjectCache.GetByKey(viewMan.ViewManGuid.ToString()) as StringObjectDictionary;
										if (dict!=null)
										{
											foreach (object dictObj in dict.Values)
											{
												V2DMeshObject meshObject=dictObj as V2DMeshObject;
												if (meshObject!=null)
												{
													Matrix4 rotMat=new Matrix4();
													rotMat.InitAxisRotated(new Vector3(0.0,0.0,1.0),deltaAngle);
													meshObject.Transform(rotMat);
												}
											}
										}
									}
								}
							}

							//In case of topview, meshreps and circles, transform in translated to 0 manner, in other views situate transform pivot at origin
							Line2List lines=viewManLineMap[viewMan] as Line2List;
							if (lines!=null)
							{
								ViewMan2D viewMan2D=viewMan as ViewMan2D;
								if (viewMan2D!=null)
								{
									Matrix4 transformMat;
									// Top-view lines are rotated about the view origin; other
									// views rotate about the projected world origin by translating
									// it to zero, rotating, and translating back.
									if (viewMan is ViewManTopView)
									{
										transformMat=new Matrix4();
										transformMat.InitAxisRotated(new Vector3(0.0,0.0,1.0),deltaAngle);
									}
									else
									{
										Matrix4 rotMat=new Matrix4();
										rotMat.InitAxisRotated(new Vector3(0.0,0.0,1.0),deltaAngle);

										Vector3 translateVec=viewMan2D.WCtoViewManC(Vector3.zeroVector);
										transformMat=new Matrix4();
										transformMat.PostTranslate(translateVec.Inverted());
										transformMat.PostConcat(rotMat);
										transformMat.PostTranslate(translateVec);
									}
									lines.Transform(transformMat);
								}
							}
						}
					}
				}
				if (toRemoveViewMans.Count>0)	//Remove in case of model3D somewhere earlier in the code
				{
					for (int i=toRemoveViewMans.Count-1; i>=0; i--)
					{
						viewManLineMap.Remove(toRemoveViewMans[i]);
					}
				}
				toRemoveViewMans.Clear();
					
				tool.Document.UpdateAllViews(ViewUpdateReason.DrawCursor,null);
			}
			catch (Exception ex)
			{
				// Any failure is logged and swallowed, so the final cursor redraw may be skipped
				// and the cursor left cleared.
				Logging.Log(this,"OnAngleChanged",ex);
			}
		}

		/// <summary>
		/// Returns the reference point of the cursor.
		/// </summary>
		public Vector3 ReferencePoint
		{
			get
			{
				return referencePoint;
			}
		}

		/// <summary>
		/// This dictionary saves V2D versions of 3D objects in the cursor so that the next transformation is applied to the preloaded and transformed V2D for
		/// performance reasons. Currently, no check if the cached mesh and its positions are equal to the actually cursor is done (e.g. placing without waiting).
		/// </summary>
		public StringObjectDictionary MeshObjectCache
		{
			get
			{
				return meshObjectCache;
			}
		}

		/// <summary>
		/// Checks if given node has one potential snap point at least.
		/// </summary>
		/// <param name="Node">Scene node to check for.</param>
		/// <returns>True if found one or more, false else.</returns>
		private static bool CheckForSnapPoints(ISceneNode Node)
		{
			// Recursive search: true as soon as this node or any descendant reports snap points.
			if (Node==null)
			{
				return false;
			}

			if (Node.HasSnapPoints)
			{
				return true;
			}

			for (int i=0; i<Node.ChildCount; i++)
			{
				if (CheckForSnapPoints(Node.GetChild(i)))
				{
					return true;
				}
			}

			return false;
		}
	}
}
