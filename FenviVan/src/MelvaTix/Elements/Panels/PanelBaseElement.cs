/*
 * Builds and maintains the solid and display geometry of a panel element from its properties.
 * GetCrossSection picks a 2D profile from the CrossSectionType string, or from the height when no
 * type is set. UpdateCrossSection puts that profile onto the swept solid of the beam node Bough,
 * and ConstructSolidGeometry turns the node's NC tree into the solids list. When a wall sends a
 * geometry change, UpdateNcTree cuts a subtractive pocket node into the panel for each overlapping
 * wall opening and rebuilds the solids. GetVisualizationObject caches a scene group, optionally
 * with red and blue marker squares on the two panel faces.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics;

using Brivelin.CyCore;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.GlobalSettings;

namespace FenviVan.MelvaTix.Elements.Panels
{
	/// <summary>
	/// Base class for a panel in an AEC object.
	/// </summary>
	[Serializable]
	public class PanelBaseElement : AECNcNodeElement
	{
		#region PanelQualitySymbols
		/// <summary>
		/// Marker scene nodes for the top (red) and bottom (blue) faces. They are kept on the
		/// instance, so a later build of the visualization clears and refills them instead of
		/// creating new nodes.
		/// </summary>
		IGeometryNode geometryNodeTop = null;
		IGeometryNode geometryNodeBottom = null;
		#endregion
		#region Constructors
		public PanelBaseElement(Document doc, PanelBaseElementProperties properties)
			: base(doc, properties, true)
		{
			// Type tag 10401 on the node; the other constructor sets the same tag after it
			// replaces Bough.
			Bough.Typ = 10401;
		}

		public PanelBaseElement(Document doc, Matrix34 globalMatrix, double axisLen, PanelBaseElementProperties properties)
			: base(doc, properties, true)
		{
			// An axis length below 0.0001 counts as not given and falls back to the length stored
			// in the properties.
			if (axisLen < 0.0001)
			{
				axisLen = properties.Length;
			}

			// Two points, the origin and axisLen along the local X axis of globalMatrix, form the
			// straight path the profile is swept along.
			Vector3List pts = new Vector3List();
			pts.Add(globalMatrix.MultPointX(0.0));
			pts.Add(globalMatrix.MultPointX(axisLen));
			NcTree tree = new NcTree();
			Poly2List xP = this.GetCrossSection();
			// Uses the first profile from GetCrossSection, or the plain rectangle when the list is
			// empty (for example "BBS-FLAT"). Bough is replaced by a node under a fresh tree root,
			// so the type tag must be set again afterwards.
			Bough = tree.Root.CreateBeamNode(true, properties.Name, globalMatrix, axisLen, pts, xP.Count > 0 ? xP[0] : GetPoly(), 1);
			Bough.Typ = 10401;
		}
		#endregion


		#region PanelBaseElement Copy Constructor
		public PanelBaseElement(PanelBaseElement src)
			: base(src)
		{
            
		}
		#endregion

		#region Clone
		public override object Clone()
		{
			// Clone gives the copy a new objectGuid so it becomes a separate object. CloneUndo
			// below keeps the guid, so an undo snapshot keeps the same identity.
			PanelBaseElement obj = new PanelBaseElement(this);
			#region Set new ObjectGuid for New Object
			obj.objectGuid = Guid.NewGuid();
			#endregion
			return obj;
		}

		public override object CloneUndo()
		{
			return new PanelBaseElement(this);
		}

		#endregion

		#region Serialization
		/// <summary>
		/// Constructor used during deserialization.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The serialization context.</param>
		public PanelBaseElement(SerializationInfo info,
								StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Method used during serialization.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The serialization context.</param>
		public override void GetObjectData(SerializationInfo info,
										   StreamingContext context)
		{
			// Adds no data of its own; the marker nodes are not written and are rebuilt by
			// GetVisualizationObject.
			base.GetObjectData(info, context);
		} 
		#endregion

		#region Document Notification
		protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
		{
			base.OnBaseObjectNotification(eventArgs);

			switch (eventArgs.Description)
			{
				case BaseObjectEventDescription.RemoveReference:
				case BaseObjectEventDescription.Detach:
					// Acts only when the sender is this panel's own parent, and only when the
					// panel is a tree element and the parent is not.
					if (ReferenceEquals(Parent, eventArgs.Sender)
						&& IsTreeElement && !Parent.IsTreeElement)
					{
						if (Parent is AECElement && ((AECElement)Parent).Children.Contains(this))
						{
							var parent = Parent as BaseObject;
							if (parent != null)
							{
								// The parent's reference to the panel is dropped first. Then, only
								// when Foil is set, the panel is removed from the document without
								// recording an undo step.
								parent.DetachReferenceTo(this);

								if (Foil != null)
								{
									Document.Remove(this, Document.UndoMode.None);
								}
							}
						}
					}
					break;
				case BaseObjectEventDescription.ChangeGeometry:

                    // Only a wall sender triggers a rebuild. The wall is passed on so that
                    // UpdateNcTree can cut its openings out of the panel.
                    if (eventArgs.Sender is BaseWall)
                    {
                        // Der Coord-Node im View-Manager muss für diese Wand entfernt und neu aufgebaut werden
                        Document.ViewManRemove(this, false);
                        // NC-Baum neu aufbauen
                        UpdateNcTree(eventArgs.Sender as AECElement);
                        // Wieder in den Viewmanager einpassen
                        Document.ViewManInsert(this, false);
                    }

                    break;

			}
		} 

		protected override void OnDocumentBaseObjectModified(Document sender, BaseObjectEventArgs eventArgs)
		{
			base.OnDocumentBaseObjectModified(sender, eventArgs);
		} 
		#endregion

		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			base.UpdateModified(eventArgs);
		}

		/// <summary>
		/// Returns a list with at most one profile. The list is empty for "BBS-FLAT" or when a
		/// builder fails and returns null, and callers then fall back to GetPoly.
		/// </summary>
		internal Poly2List GetCrossSection()
		{
			Poly2List result = new Poly2List();

			PanelBaseElementProperties beamProp = this.PanelProperties;
			double x = beamProp.Width / 2;
			double y = beamProp.Height;

			// Fixed profile dimensions, in the same units as Width and Height, passed below as
			// depth and width arguments.
			double footThickness = 0.056;
			double footWidth = 0.028;
			double tinyFootThickness = 0.02;


			if ((beamProp.CrossSectionType.Length < 1))
			{
				// With no type string, a height within 0.01 of 0.097 selects a groove 0.056 deep
				// and 0.028 wide. For example Height 0.1 gives |0.003| < 0.01, so a groove; Height
				// 0.12 gives a plain rectangle.
				if (Math.Abs(beamProp.Height - 0.097) < 0.01)
				{
					Poly2 pPanel = GetPolyPanelGroove(footThickness, footWidth);
					if (pPanel != null)
						result.Add(pPanel);
				}
				else
				{
					Poly2 poly = GetPoly();
					if (poly != null)
						result.Add(poly);
				}

				return result;
			}

			Poly2 pBeam = null;

			bool buildBeamDefault = false;

			string tmpCrossSectionType = beamProp.CrossSectionType;

			switch (tmpCrossSectionType)
			{
				// Adds nothing, so callers draw the plain rectangle through their GetPoly
				// fallback. An unknown type string reaches the same shape through the default
				// case.
				case "BBS-FLAT":// Dummy
					break;
				case "BBS-GROOVE_28":
					// Passes footWidth as both depth and width, giving a square 0.028 × 0.028
					// groove.
					pBeam = GetPolyPanelGroove(footWidth, footWidth);
					if (pBeam != null)
						result.Add(pBeam);
					break;
				case "BBS-GROOVE_56":
					pBeam = GetPolyPanelGroove(footThickness, footWidth);
					if (pBeam != null)
						result.Add(pBeam);
					break;
				case "BBS-DOUBLEGROOVE":
					pBeam = GetPolyPanelDoubleGroove(footWidth, footWidth);
					if (pBeam != null)
						result.Add(pBeam);
					break;
				case "BBS-TRIPLEGROOVE":
					pBeam = GetPolyPanelTripleGroove(footWidth, footWidth);
					if (pBeam != null)
						result.Add(pBeam);
					break;
				case "BBS-RABBET_20":
					// Rabbet 0.056 deep with a step height of 0.02.
					pBeam = GetPolyPanelRabbet(footThickness, tinyFootThickness);
					if (pBeam != null)
						result.Add(pBeam);
					break;
				case "BBS-RABBET_28":
					pBeam = GetPolyPanelRabbet(footThickness, footWidth);
					if (pBeam != null)
						result.Add(pBeam);
					break;
				case "BBS-RABBET_33":
					pBeam = GetPolyPanelRabbet(footThickness, 0.033);
					if (pBeam != null)
						result.Add(pBeam);
					break;
				case "BBS-RABBET_AND_GROOVE":
					pBeam = GetPolyPanelRabbetAndGroove(footThickness, footWidth);
					if (pBeam != null)
						result.Add(pBeam);
					break;
				default:
					// Any unrecognised type string falls back to the full rectangle.
					buildBeamDefault = true;
					break;
			}

			if (buildBeamDefault)
			{
				pBeam = GetPoly();
				if (pBeam != null)
					result.Add(pBeam);
			}

			return result;
		}

		/// <summary>
		/// Width × Height rectangle, drawn from y = 0 down to -Height and then shifted up by
		/// Height/2 so it is centred on the axis. Example: Width 0.2, Height 0.1 gives corners at x
		/// = ±0.1 and y from -0.05 to 0.05. Any exception yields null.
		/// </summary>
		private Poly2 GetPoly()
		{
			try
			{
				PanelBaseElementProperties pt = this.PanelProperties;
				double footWidthHalf = pt.Width / 2;
				double footHeight = pt.Height;

				Poly2 p = new Poly2();
				p.AddPoint(new Vector2(-footWidthHalf, 0));
				p.AddPoint(new Vector2(footWidthHalf, 0));
				p.AddPoint(new Vector2(footWidthHalf, -footHeight));
				p.AddPoint(new Vector2(-footWidthHalf, -footHeight));

				p.Translate(0, 0.5 * footHeight);

				return p;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Cuts a notch grooveDepth deep and grooveWidth tall into both side edges, centred at
		/// mid-height. Example: Width 0.2, Height 0.1, depth 0.056, width 0.028 puts the right
		/// notch at x 0.044 to 0.1 and y -0.036 to -0.064, which is ±0.014 after the shift. The
		/// outline stays simple only while Width &gt; 2 × grooveDepth.
		/// </summary>
		private Poly2 GetPolyPanelGroove(double grooveDepth, double grooveWidth)
		{
			try
			{
				PanelBaseElementProperties pt = this.PanelProperties;
				double footWidthHalf = pt.Width / 2;
				double footHeight = pt.Height;

				Poly2 p = new Poly2();
				p.AddPoint(new Vector2(-footWidthHalf, 0));
				p.AddPoint(new Vector2(footWidthHalf, 0));
				p.AddPoint(new Vector2(footWidthHalf, -footHeight / 2 + grooveWidth / 2));
				p.AddPoint(new Vector2(footWidthHalf - grooveDepth, -footHeight / 2 + grooveWidth / 2));
				p.AddPoint(new Vector2(footWidthHalf - grooveDepth, -footHeight / 2 - grooveWidth / 2));
				p.AddPoint(new Vector2(footWidthHalf, -footHeight / 2 - grooveWidth / 2));
				p.AddPoint(new Vector2(footWidthHalf, -footHeight));
				p.AddPoint(new Vector2(-footWidthHalf, -footHeight));
				p.AddPoint(new Vector2(-footWidthHalf, -footHeight / 2 - grooveWidth / 2));
				p.AddPoint(new Vector2(-footWidthHalf + grooveDepth, -footHeight / 2 - grooveWidth / 2));
				p.AddPoint(new Vector2(-footWidthHalf + grooveDepth, -footHeight / 2 + grooveWidth / 2));
				p.AddPoint(new Vector2(-footWidthHalf, -footHeight / 2 + grooveWidth / 2));

				p.Translate(0, 0.5 * footHeight);

				return p;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Splits the height left after two grooves into three equal lands. Example: Height 0.2,
		/// grooveWidth 0.028 gives (0.2 - 0.056) / 3 = 0.048, so grooves at y -0.048 to -0.076 and
		/// -0.124 to -0.152, with the bottom at -0.2. The right side is traced downward and the
		/// left side upward in mirrored order.
		/// </summary>
		private Poly2 GetPolyPanelDoubleGroove(double grooveDepth, double grooveWidth)
		{
			try
			{
				PanelBaseElementProperties pt = this.PanelProperties;
				double footWidthHalf = pt.Width / 2;
				double footHeight = pt.Height;

				Poly2 p = new Poly2();

				double tempHeight = (footHeight - (grooveWidth + grooveWidth)) / 3;

				double part1 = tempHeight;
				double part2 = tempHeight;
				double part3 = tempHeight;

				p.AddPoint(new Vector2(-footWidthHalf, 0));
				p.AddPoint(new Vector2(footWidthHalf, 0));
				p.AddPoint(new Vector2(footWidthHalf, -part1));
				p.AddPoint(new Vector2(footWidthHalf - grooveDepth, -part1));
				p.AddPoint(new Vector2(footWidthHalf - grooveDepth, -part1 - grooveWidth));
				p.AddPoint(new Vector2(footWidthHalf, -part1 - grooveWidth));

				p.AddPoint(new Vector2(footWidthHalf, -part1 - grooveWidth - part2));
				p.AddPoint(new Vector2(footWidthHalf - grooveDepth, -part1 - grooveWidth - part2));
				p.AddPoint(new Vector2(footWidthHalf - grooveDepth, -part1 - grooveWidth - part2 - grooveWidth));
				p.AddPoint(new Vector2(footWidthHalf, -part1 - grooveWidth - part2 - grooveWidth));

				p.AddPoint(new Vector2(footWidthHalf, -part1 - grooveWidth - part2 - grooveWidth - part3));
				p.AddPoint(new Vector2(-footWidthHalf, -part1 - grooveWidth - part2 - grooveWidth - part3));
				p.AddPoint(new Vector2(-footWidthHalf, -part1 - grooveWidth - part2 - grooveWidth));
				p.AddPoint(new Vector2(-footWidthHalf + grooveDepth, -part1 - grooveWidth - part2 - grooveWidth));
				p.AddPoint(new Vector2(-footWidthHalf + grooveDepth, -part1 - grooveWidth - part2));
				p.AddPoint(new Vector2(-footWidthHalf, -part1 - grooveWidth - part2));

				p.AddPoint(new Vector2(-footWidthHalf, -part1 - grooveWidth));
				p.AddPoint(new Vector2(-footWidthHalf + grooveDepth, -part1 - grooveWidth));
				p.AddPoint(new Vector2(-footWidthHalf + grooveDepth, -part1));
				p.AddPoint(new Vector2(-footWidthHalf, -part1));

				p.Translate(0, 0.5 * footHeight);

				return p;
			}
			catch
			{
				return null;
			}
		}

		private Poly2 GetPolyPanelTripleGroove(double grooveDepth, double grooveWidth)
		{
			try
			{
				PanelBaseElementProperties pt = this.PanelProperties;
				double footWidthHalf = pt.Width / 2;
				double footHeight = pt.Height;

				Poly2 p = new Poly2();

				// Four equal lands around three grooves. Example: Height 0.2, grooveWidth 0.028
				// gives (0.2 - 0.084) / 4 = 0.029. Lands only stay positive while Height > 3 ×
				// grooveWidth.
				double tempHeight = (footHeight - (grooveWidth + grooveWidth + grooveWidth)) / 4;

				double part1 = tempHeight;
				double part2 = tempHeight;
				double part3 = tempHeight;
				double part4 = tempHeight;

				p.AddPoint(new Vector2(-footWidthHalf, 0));
				p.AddPoint(new Vector2(footWidthHalf, 0));
				p.AddPoint(new Vector2(footWidthHalf, -part1));
				p.AddPoint(new Vector2(footWidthHalf - grooveDepth, -part1));
				p.AddPoint(new Vector2(footWidthHalf - grooveDepth, -part1 - grooveWidth));
				p.AddPoint(new Vector2(footWidthHalf, -part1 - grooveWidth));

				p.AddPoint(new Vector2(footWidthHalf, -part1 - grooveWidth - part2));
				p.AddPoint(new Vector2(footWidthHalf - grooveDepth, -part1 - grooveWidth - part2));
				p.AddPoint(new Vector2(footWidthHalf - grooveDepth, -part1 - grooveWidth - part2 - grooveWidth));
				p.AddPoint(new Vector2(footWidthHalf, -part1 - grooveWidth - part2 - grooveWidth));

				p.AddPoint(new Vector2(footWidthHalf, -part1 - grooveWidth - part2 - grooveWidth - part3));
				p.AddPoint(new Vector2(footWidthHalf - grooveDepth, -part1 - grooveWidth - part2 - grooveWidth - part3));
				p.AddPoint(new Vector2(footWidthHalf - grooveDepth, -part1 - grooveWidth - part2 - grooveWidth - part3 - grooveWidth));
				p.AddPoint(new Vector2(footWidthHalf, -part1 - grooveWidth - part2 - grooveWidth - part3 - grooveWidth));

				p.AddPoint(new Vector2(footWidthHalf, -part1 - grooveWidth - part2 - grooveWidth - part3 - grooveWidth - part4));
				p.AddPoint(new Vector2(-footWidthHalf, -part1 - grooveWidth - part2 - grooveWidth - part3 - grooveWidth - part4));
				p.AddPoint(new Vector2(-footWidthHalf, -part1 - grooveWidth - part2 - grooveWidth - part3 - grooveWidth));
				p.AddPoint(new Vector2(-footWidthHalf + grooveDepth, -part1 - grooveWidth - part2 - grooveWidth - part3 - grooveWidth));
				p.AddPoint(new Vector2(-footWidthHalf + grooveDepth, -part1 - grooveWidth - part2 - grooveWidth - part3));
				p.AddPoint(new Vector2(-footWidthHalf, -part1 - grooveWidth - part2 - grooveWidth - part3));

				p.AddPoint(new Vector2(-footWidthHalf, -part1 - grooveWidth - part2 - grooveWidth));
				p.AddPoint(new Vector2(-footWidthHalf + grooveDepth, -part1 - grooveWidth - part2 - grooveWidth));
				p.AddPoint(new Vector2(-footWidthHalf + grooveDepth, -part1 - grooveWidth - part2));
				p.AddPoint(new Vector2(-footWidthHalf, -part1 - grooveWidth - part2));

				p.AddPoint(new Vector2(-footWidthHalf, -part1 - grooveWidth));
				p.AddPoint(new Vector2(-footWidthHalf + grooveDepth, -part1 - grooveWidth));
				p.AddPoint(new Vector2(-footWidthHalf + grooveDepth, -part1));
				p.AddPoint(new Vector2(-footWidthHalf, -part1));

				p.Translate(0, 0.5 * footHeight);

				return p;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Steps the top edge in by rabbetDepth on both sides, rabbetWidth deep, with full width
		/// below. Example: Width 0.2, Height 0.1, depth 0.056, step 0.028 gives a top edge from x
		/// -0.044 to 0.044, a step at y -0.028 and the bottom at -0.1, which after the shift puts
		/// the top at 0.05 and the step at 0.022.
		/// </summary>
		private Poly2 GetPolyPanelRabbet(double rabbetDepth, double rabbetWidth)
		{
			try
			{
				PanelBaseElementProperties pt = this.PanelProperties;
				double footWidthHalf = pt.Width / 2;
				double footHeight = pt.Height;

				Poly2 p = new Poly2();

				p.AddPoint(new Vector2(-footWidthHalf + rabbetDepth, 0));
				p.AddPoint(new Vector2(footWidthHalf - rabbetDepth, 0));
				p.AddPoint(new Vector2(footWidthHalf - rabbetDepth, -rabbetWidth));
				p.AddPoint(new Vector2(footWidthHalf, -rabbetWidth));
				p.AddPoint(new Vector2(footWidthHalf, -footHeight));
				p.AddPoint(new Vector2(-footWidthHalf, -footHeight));
				p.AddPoint(new Vector2(-footWidthHalf, -rabbetWidth));
				p.AddPoint(new Vector2(-footWidthHalf + rabbetDepth, -rabbetWidth));

				p.Translate(0, 0.5 * footHeight);

				return p;
			}
			catch
			{
				return null;
			}
		}

		private Poly2 GetPolyPanelRabbetAndGroove(double rabbetDepth, double rabbetWidth)
		{
			try
			{
				PanelBaseElementProperties pt = this.PanelProperties;
				double footWidthHalf = pt.Width / 2;
				double footHeight = pt.Height;

				Poly2 p = new Poly2();

				// After the top rabbet, the remaining height minus one more notch is split into
				// two equal lands, with the side notch between them. Example: Height 0.1,
				// rabbetWidth 0.028 gives parts of 0.022, a notch at y -0.05 to -0.078 and the
				// bottom at -0.1.
				double tempHeight = (footHeight - (rabbetWidth + rabbetWidth)) / 2;
				double part1 = tempHeight;
				double part2 = tempHeight;

				p.AddPoint(new Vector2(-footWidthHalf + rabbetDepth, 0));
				p.AddPoint(new Vector2(footWidthHalf - rabbetDepth, 0));
				p.AddPoint(new Vector2(footWidthHalf - rabbetDepth, -rabbetWidth));
				p.AddPoint(new Vector2(footWidthHalf, -rabbetWidth));
				p.AddPoint(new Vector2(footWidthHalf, -rabbetWidth - part1));
				p.AddPoint(new Vector2(footWidthHalf - rabbetDepth, -rabbetWidth - part1));

				p.AddPoint(new Vector2(footWidthHalf - rabbetDepth, -rabbetWidth - part1 - rabbetWidth));
				p.AddPoint(new Vector2(footWidthHalf, -rabbetWidth - part1 - rabbetWidth));
				p.AddPoint(new Vector2(footWidthHalf, -rabbetWidth - part1 - rabbetWidth - part2));

				p.AddPoint(new Vector2(-footWidthHalf, -rabbetWidth - part1 - rabbetWidth - part2));
				p.AddPoint(new Vector2(-footWidthHalf, -rabbetWidth - part1 - rabbetWidth));
				p.AddPoint(new Vector2(-footWidthHalf + rabbetDepth, -rabbetWidth - part1 - rabbetWidth));

				p.AddPoint(new Vector2(-footWidthHalf + rabbetDepth, -rabbetWidth - part1));
				p.AddPoint(new Vector2(-footWidthHalf, -rabbetWidth - part1));
				p.AddPoint(new Vector2(-footWidthHalf, -rabbetWidth));
				p.AddPoint(new Vector2(-footWidthHalf + rabbetDepth, -rabbetWidth));

				p.Translate(0, 0.5 * footHeight);

				return p;
			}
			catch
			{
				return null;
			}
		}

		internal void UpdateCrossSection()
		{
			try
			{
				// Only a swept solid in the first slot of Bough is updated; other solid kinds are
				// left as they are. An empty Solids list throws, and the exception is logged with
				// its stack trace only.
				var solidPolyAlongSpline = Bough.Solids[0] as SolidPolyAlongSpline;

				if (solidPolyAlongSpline != null)
				{
					# region version2
					Poly2List result = this.GetCrossSection();
					solidPolyAlongSpline.SetCrossPolyKoords(result.Count > 0 ? result[0] : GetPoly());
					#endregion
				}
			}
			catch (Exception exc)
			{
				Logging.Log(this, exc.StackTrace, LoggingType.Error);
			}
		}

		public override void ConstructSolidGeometry()
		{
			try
			{
				// Delete any existing visualisation objects
				if (this.visualizationObject != null)
				{
					// Order matters: the old display object and solids are discarded before
					// anything is rebuilt, so an early return leaves the element without stale
					// geometry.
					this.DisposeVisualizationObject(false);
				}

				// Clear the CySolid geometry
				this.ClearSolidGeometry();

				// Get the (AEC) properties from the AEC element
				AECProperties properties = GetAECProperties;

				if (properties == null)
					return;

				// -1 stays as the material index when the properties list no materials.
				int materialIndex = -1;
				if (properties.Materials.Count > 0)
				{
					materialIndex = properties.Materials[0].VisuMaterialIndex;
				}

				// Externally supplied result solids take precedence: they are added as they are,
				// and the NC tree is neither updated nor evaluated.
				if (mExternResultObjs != null)
				{
					foreach (SolidObj obj in mExternResultObjs)
					{
						Solid solid = obj.mCySolid;
						solids.Add(solid);
					}
					return;
				}

				// Get the NC model
				var tree = Bough.GetParentTree() as NcTree;
				// A node that has no tree yet is attached to a new root. AddClient's return value
				// replaces Bough, so later steps work on the attached node.
				if (tree == null)
				{
					tree = new NcTree();
					Bough = tree.Root.AddClient(Bough);
				}

				// Update the width and height parameters (necessary for truss joints)
				this.UpdateCrossSection();

				// Get the NC solid collection
				NcNode node = Bough;
				// Material and the WY/HZ size parameters are set on the node before the tree
				// builds its solids, so the solids pick up the current cross-section size.
				node.MaterialID = materialIndex;

				node.Parameter.Set(new NcPara("WY", (double)CrossSectionWidth));
				node.Parameter.Set(new NcPara("HZ", (double)CrossSectionHeight));

				SolidObjCollection ncSolids = tree.CreateSolids(null);

				// A null collection ends the rebuild without adding solids.
				if (ncSolids == null)
					return;

				// Run through all NC solids
				foreach (SolidObj solidObj in ncSolids)
				{
					// Get its Solid object
					Solid solid = solidObj.mCySolid;

					// Create its texture inverted matrix
					solid.TextureMatrixInverted = Matrix34.Invert(solidObj.mMatrix);

					// Add this solid object to the overall Solid object
					solids.Add(solid);
				}
			}
			catch (Exception exc)
			{
				Logging.Log(this, exc.StackTrace, LoggingType.Error);
			}
		}

		internal bool UpdateNcTree(AECElement wall)
		{
			bool result;
			try
			{
				// A panel flagged with removed_CNC is left unchanged, and the method reports
				// false.
				if (PanelProperties.IsManuel(ComponentManuelFlags.removed_CNC))
					return false;

				NcNode plate = Bough;

				// delete existing CNC pockets created from openings
				NcBaseObjCollection poly = plate.FindNodes(9501);
				// Earlier pocket nodes (type 9501) are removed and the solids rebuilt first. This
				// way the overlap test below runs against the panel without old cut-outs.
				if (poly.Count > 0)
				{
					foreach (NcNode target in poly)
					{
						plate.Clients.Remove(target);
					}
					this.ConstructSolidGeometry();
				}
				bool constructGeometry = false;
				// calculate local CNC coordinate system of plate
				NcPage page = new NcPage(plate, eRefPageTyp.ePlatte);

				/// Plane in element coordinates
				Plane plane = new Plane(page.matrix.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0)), page.matrix.Origin);
				// Maps global coordinates into the plate's page system, where the panel plane is z
				// = 0.
				Matrix4 transformMatrixGlobalToPlane = new Matrix4(page.matrixInvers);

				// Opening solids are split at z = 0 in page coordinates. The faces carrying
				// typeToggle on the upper part give the opening contour in the panel plane.
				Plane blockingPlane = new Plane(new Vector3(0, 0, 1), new Vector3(0, 0, 0));

				// The pocket starts 2 units before the page and is page.sizeZ + 4 long, reaching 2
				// past both sides. For example sizeZ 0.1 gives x from -2 to 2.1.
				double extrustionStart = 2;

				double extrustionLength = page.sizeZ + 2 * extrustionStart;

				// CNC casing is in XY plane therefore we need to rotate the openings in way that direction aligns with CNC casing
				// Casing: X-Axis => Opening:X-Axis, Casing: Y-Axis => Opening:Z-Axis, Casing:Z-Axis => Opening:Y-Axis

				// compute transformation matrix
				Matrix34 transformationMatrix = Matrix34.RotationY(0, 1) * Matrix34.RotationZ(0, 1);
				Matrix34 opTransformMatrix = transformationMatrix * page.matrix;

				Solid solidResult;
				int typeToggle = 9999;
				Poly3ExList poly3Ex;
				Poly2 polyResult;
				Vector3List points;
				NcNode node;

				// For each opening, only the first panel solid with an overlap volume above
				// 0.000001 is used, then the inner loop breaks, so each opening adds at most one
				// pocket.
				foreach (BaseOpening opening in wall.Openings)
				{
					foreach (Solid solidNode in this.Solids)
					{
						// intersection
						solidResult = solidNode.Intersectioned(opening.OpeningSolid.Clone() as Solid);
						double Result_Volume = solidResult.Volume();

						if (Result_Volume > 0.000001)
						{
							var cloneSolid = opening.OpeningSolid.Clone() as Solid;

							cloneSolid.Transform(transformMatrixGlobalToPlane);
							Solid sunder = new Solid(), sabove = new Solid();
							cloneSolid.Split(blockingPlane, sunder, sabove, typeToggle);

							poly3Ex = sabove.GetFacesPolysMaterialSpecific(typeToggle, true);

							if (poly3Ex != null && poly3Ex.Count > 0)
							{
								// Only the first contour of the first tagged face becomes the
								// pocket profile; contours with fewer than three points or
								// near-zero area are skipped.
								polyResult = new Poly2(poly3Ex[0].Contours[0]);

								if (polyResult.Points.Count > 2 && Util.Abs(polyResult.Area) > 0.00001)
								{
									var xmin = polyResult.Points[0].x;
									var ymin = polyResult.Points[0].y;
									polyResult.GetBBox();

									points = new Vector3List();
									points.Add(opTransformMatrix.MultPoint(new Vector3(-extrustionStart, 0, 0)));
									points.Add(opTransformMatrix.MultPoint(new Vector3(-extrustionStart + extrustionLength, 0, 0)));

									// The pocket is swept along the rotated page axis and marked
									// subtractive. Type 9501 lets the next call find and remove
									// it.
									node = plate.CreateBeamNode(true, "CNC_POLY", opTransformMatrix, extrustionLength, points, polyResult, 1);

									node.BooleanOperation = eBooleanOperation.eSub;
									node.Typ = 9501;
								}
							}
							// Set even when no usable contour was found, so any overlapping
							// opening still causes a rebuild and a true result.
							constructGeometry = true;
							break;
						}
					}
				}
				if (constructGeometry)
				{
					this.ConstructSolidGeometry();
				}
				result = constructGeometry;
			}
			catch (Exception exc)
			{
				// On any exception the error is logged and false is returned.
				Logging.Log(this, exc.StackTrace, LoggingType.Error);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Collects the faces lying on a plane through the page origin with the page's Z axis
		/// reversed. A solid with no faces on that plane contributes all of its faces, and a solid
		/// with no faces at all makes the whole result null.
		/// </summary>
		public List<Poly3Ex> GetTopPoly()
		{
			try
			{
				var colResult = new List<Poly3Ex>();

				NcPage page = new NcPage(Bough, eRefPageTyp.ePlatte);

				Vector3 originTopPoly = page.matrix.Origin;
				Vector3 normalTopPoly = page.matrix.MultNormalNotNormalize(new Vector3(0, 0, 1)) * -1;

				Plane planeTopPoly = new Plane(normalTopPoly, originTopPoly);

				foreach (var solid in solids)
				{
					var polys = solid.GetFacesPolysPlaneSpecific(planeTopPoly);

					if (polys == null || polys.Count < 1)
						polys = solid.FacesPolys();

					if (polys == null || polys.Count < 1)
						return null;

					foreach (var poly in polys)
					{
						colResult.Add(poly);
					}
				}

				return colResult;
			}
			catch (Exception exc)
			{
				Logging.Log(this, exc.StackTrace, LoggingType.Error);

				return null;
			}
		}

		public override ISceneNode GetVisualizationObject()
		{			
			// Built once and cached; later calls return the same group until visualizationObject
			// is cleared elsewhere.
			if (this.visualizationObject == null)
			{
				IGroupNode result = SceneManager.CreateGroupNode();

				result.GUID = this.ObjectGuid;
				result.AddChild(base.GetVisualizationObject());

				// Settings are read on each build, so the beta flag decides whether this build
				// gets the marker squares.
				XmlSettings xmlSetting = new XmlSettings(true);
				#region VisualisationQualitySymols
				if (xmlSetting.beta_activatePanelQualitySymbols)
				{
					Poly3 geo = this.GetRectPoly(true);
					if (geo != null)
					{
						if (geometryNodeTop == null)
							geometryNodeTop = SceneManager.CreateGeometryNode();
						else
							geometryNodeTop.ClearGeometry();

						CreateGeometryPoly3(result, geometryNodeTop, geo, new Brivelin.CyVisu.Color4(1, 0, 0));
						result.AddChild(geometryNodeTop);
					}
					geo = this.GetRectPoly(false);
					if (geo != null)
					{
						// The bottom square's point order is reversed, so its winding runs
						// opposite to the top one.
						geo.Revert();
						if (geometryNodeBottom == null)
							geometryNodeBottom = SceneManager.CreateGeometryNode();
						else
							geometryNodeBottom.ClearGeometry();

						CreateGeometryPoly3(result, geometryNodeBottom, geo, new Brivelin.CyVisu.Color4(0, 0, 1));
						result.AddChild(geometryNodeBottom);
					}
				}
				#endregion
				this.visualizationObject = result;
				result.Selectable = true;
				result.LockDispose = true;
			}

			return this.visualizationObject;
		}

		public Poly3 GetRectPoly(bool top)
		{
			try
			{
				// Rays at +0.5 and -0.5 × sizeZ give the two face levels. The line is moved into
				// page coordinates so the square can be placed in local units.
				NcPage page = new NcPage(Bough, eRefPageTyp.eUnterEndeEnum);

				RayXYZ ray = page.GetRay(0, 0.5 * page.sizeZ);
				if (!top)
					ray = page.GetRay(0, -0.5 * page.sizeZ);

				Line3 line = new Line3(ray.Org, ray.End);
				line.Transform(new Matrix4(page.matrixInvers));

				Poly3 rectangle = new Poly3();
				// A 0.2 × 0.2 square centred at half the line length. For example length 2 gives x
				// from 0.9 to 1.1 and y from -0.1 to 0.1, at the line's local z.
				rectangle.Points.Add(new Vector3(line.Length * 0.5 + 0.10, 0.10, line.p1.z));
				rectangle.Points.Add(new Vector3(line.Length * 0.5 - 0.10, 0.10, line.p1.z));
				rectangle.Points.Add(new Vector3(line.Length * 0.5 - 0.10, -0.10, line.p1.z));
				rectangle.Points.Add(new Vector3(line.Length * 0.5 + 0.10, -0.10, line.p1.z));

				rectangle.Closed = true;

				// A 0.001 offset outward from the face keeps the marker off the panel surface
				// before it is mapped back to global coordinates.
				if (top)
					rectangle.Translate(0.0, 0.0, 0.001);
				else rectangle.Translate(0.0, 0.0, -0.001);

				rectangle.Transform(new Matrix4(page.matrix));

				return rectangle;
			}
			catch (Exception exc)
			{
				Logging.Log(this, exc.StackTrace, LoggingType.Error);

				return null;
			}
		}

		private IGeometryNode CreateGeometryPoly3(ISceneNode parent, IGeometryNode geometry, Poly3 p, Color4 color)
		{
			try
			{
				// Each call gives the node a new base material with the given color. A polygon
				// that does not tesselate adds no faces. Texture coordinates are simply each
				// vertex's x and y.
				geometry.Parent = parent;
				geometry.Material = SceneManager.CreateBaseMaterial();
				geometry.Material.BaseColor = color;

				Triangle3List triangles = new Triangle3List();
				Triangle3List tmpTriangles = Tesselator.Tesselate(p);
				if (tmpTriangles != null)
					triangles.AddRange(tmpTriangles);

				foreach (Triangle3 triangle in triangles)
				{
					geometry.AddVertex(triangle.p1, new Vector2(triangle.p1.x, triangle.p1.y));
					geometry.AddVertex(triangle.p2, new Vector2(triangle.p2.x, triangle.p2.y));
					geometry.AddVertex(triangle.p3, new Vector2(triangle.p3.x, triangle.p3.y));
					geometry.AddFace();
				}

				return geometry;
			}
			catch (Exception exc)
			{
				Logging.Log(this, exc.StackTrace, LoggingType.Error);

				return null;
			}
		}

		#region Properties
		/// <summary>
		/// Easy method for Accessing Polygon Properties.
		/// </summary>
		[AssignableProperty(typeof(FenviVan.MelvaTix.ResourceHelper), "strPanelProperties")]
		public PanelBaseElementProperties PanelProperties
		{
			get
			{
				// Null when the attached properties are not a PanelBaseElementProperties. The size
				// and texture properties below read it without a check, so they require such
				// properties to be present.
				return this.Properties.GetTypedObject(typeof(PanelBaseElementProperties)) as PanelBaseElementProperties;
			}
		}

		/// <summary>
		/// These values feed the WY/HZ parameters set in ConstructSolidGeometry.
		/// </summary>
		public override double CrossSectionHeight { get { return PanelProperties.Height; } }

		public override double CrossSectionWidth { get { return PanelProperties.Width; } }

		public override Transform3D TextureTransform { get { return PanelProperties.TextureTransform; } }
		#endregion
		#region Properties used for NcSolidizer
		public override eBeamDrawingType BeamDrawingType
		{
			get { return eBeamDrawingType.ePanelElement; }
		}
		#endregion
	}
}
