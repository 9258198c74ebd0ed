using System;

using System.Drawing;

using System.Diagnostics.CodeAnalysis;


using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Quantities;
using Brivelin.CyCore.V2D;

using Brivelin.CyPlugIn;

using Brivelin.PrilaZo;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;

using Brivelin.CySolid;

using Brivelin.CyAEC;


namespace Brivelin.PlugIns.Quantities
{
	#region class BQuantitiesVisualizer

	/// <summary>
	/// Represents a quantities visualizer.
	/// </summary>
	[Serializable]
	public class BQuantitiesVisualizer : BaseObject
	{
		#region private fields

		private Font _areaFont;
		private bool _disposed;

		#endregion

		#region private constants

		private const int _areaTexturePriority = 19;
		private const int _areaFormulaPriority = 20;

		private static readonly Color _visColor = Color.LightBlue;

		private static readonly Color _claColor = Color.LightGreen;

		private static readonly Random _random = new Random();

		private static readonly LineProperties _lineProps = new LineProperties( 0.35f, _visColor );
		private static readonly LineProperties _solidProps = new LineProperties( 0, Color.Black );

		private static readonly FillProperties _selVisColor = new FillProperties( FillStyle.Solid, _visColor );

		#endregion

		#region constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="doc">The parent document.</param>
		/// <param name="properties">The visualizer properties.</param>
		public BQuantitiesVisualizer( Document doc, QuantitiesVisualizerProperties properties ) : base( doc )
		{
			// The properties are cloned so that later edits to the caller's object never reach
			// this visualizer, and the clone is what OnAppliedData later copies back to the
			// document defaults.
			QuantitiesVisualizerProperties objProps = (QuantitiesVisualizerProperties) properties.Clone();

			objectProps.Add( objProps );

			InitFonts();

			// Formula labels and outlines draw at priority 20, one above the dissected area fills
			// at 19, so text stays on top of the random fills.
			drawingPriority = _areaFormulaPriority;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="source">The source object to copy.</param>
		public BQuantitiesVisualizer( BQuantitiesVisualizer source ) : base( source )
		{
			InitFonts();
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		protected BQuantitiesVisualizer( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		#endregion

		#region overrides

		/// <summary>
		/// Disposes the data structures taken by this object.
		/// </summary>
		/// <param name="disposing">Determines if unmanaged resources of this object are disposed of.</param>
		protected override void Dispose( bool disposing )
		{
			if ( !_disposed )
			{
				// The try/finally ensures base.Dispose always runs, even when disposing the font
				// throws; _disposed makes a second call a no-op.
				try
				{
					if ( disposing )
					{
						if ( _areaFont != null )
						{
							_areaFont.Dispose();
							_areaFont = null;
						}
					}

					_disposed = true;
				}
				finally
				{
					base.Dispose( disposing );
				}
			}
		}

		/// <summary>
		/// Answers if the requested modification by <paramref name="modification"/> is allowed
		/// with this object type instance.
		/// </summary>
		/// <param name="modification">The modification to test for.</param>
		/// <returns><b>true</b>, if the modification may be performed, otherwise <b>false</b>.</returns>
		public override bool IsMutableBy( Modifications modification )
		{
			// we actually handle all modifications
			return false;
		}

		/// <summary>
		/// Answers if the object is printed in pale colors in the view defined by <paramref name="viewMap"/>.
		/// </summary>
		/// <param name="viewMap">A reference to the viewMan which is used for printing.</param>
		/// <returns>Always false.</returns>
		public override bool IsPale( IViewMap viewMap )
		{
			// is never pale
			return false;
		}

		/// <summary>
		/// Updates the modified area occupied by this object and adds it to the
		/// <paramref name="eventArgs"/>.
		/// </summary>
		/// <param name="eventArgs">
		/// The data for the <see cref="BaseObjectEventArgs.BaseObjectsModified"/> event to be sent.
		/// </param>
		public override void UpdateModified( BaseObjectEventArgs eventArgs )
		{
		}

		/// <summary>
		/// Called from the framework if any CyDialogData objects have been applied.
		/// </summary>
		/// <param name="eventArgs">
		/// A <see cref="AppliedDataEventArgs"/> which describes the applied <b>CyDialogData</b>
		/// objects.
		/// </param>
		protected override void OnAppliedData( AppliedDataEventArgs eventArgs )
		{
			base.OnAppliedData( eventArgs );

			QuantitiesVisualizerProperties visProps = VisualizerProps;

			if ( visProps != null )
			{
				// copy the visibilities to the default object
				visProps.CopyValuesTo( Quantities.DefaultVisualizerProperties );
				// The cached visibilities are reset after copying, so the next draw rebuilds them
				// from the applied values rather than stale ones.
				visProps.ResetCachedVisibilites();
			}

			// Fonts are rebuilt because the applied data may have changed AreaFormulaTextData, and
			// _areaFont is created from it.
			InitFonts();
		}

		#endregion

		#region I2DRepresentable overrides

		/// <summary>
		/// Draws the representation of this object using the specified drawing aid.
		/// </summary>
		/// <param name="viewMan">The drawing aid.</param>
		public override void Insert2DRep( ViewMan2D viewMan )
		{
			QuantitiesVisualizerProperties visProps = VisualizerProps;

			if ( visProps == null )
				return;

			BaseObjectCollList baseObjects = visProps.GetActiveBaseObjects();

			foreach ( QuantitiesVisibility vis in visProps.Visibilities )
			{
				// draw only if visible in this type of view
				if ( vis.Visible )
				{
					// Views that are neither top views nor sections are not filtered by flag here,
					// so any visible entry draws in them.
					if ( viewMan is ViewManTopView )
					{
						if ( !FlagSet.AnyFlagsSet( vis.DrawFlags, QuantitiesVisibility.DrawingFlags.DrawInTopViews ) )
							continue;
					}
					else if ( viewMan is ViewManSection )
					{
						// section
						if ( !FlagSet.AnyFlagsSet( vis.DrawFlags, QuantitiesVisibility.DrawingFlags.DrawInSections ) )
							continue;
					}

					foreach ( IBaseObject bObject in baseObjects )
					{
						// Only objects inside a BFoil are examined; other active objects are
						// skipped entirely.
						BFoil fantasyInstance = bObject as BFoil;

						if ( fantasyInstance != null )
						{
							foreach ( IBaseObject baseObject in fantasyInstance.BaseObjectList )
							{
								Type baseObjectType = baseObject.GetType();

								// exact match?
								bool isMatch = baseObjectType == vis.BaseObjectType;

								// .. or ..
								if ( !isMatch )
									// derived type?
									isMatch = baseObjectType.IsSubclassOf( vis.BaseObjectType );

								if ( isMatch )
								{
									// handle QuantitiesType here, so far we only draw the length and the areas
									switch ( vis.QuantitiesType )
									{
										// Volumes have no 2D representation; they are drawn only
										// in Insert3DRep.
										case QuantitiesType.Volume:
											{
												break;
											}
										case QuantitiesType.Length:
											{
												ILengthProvider lenProv = baseObject as ILengthProvider;

												if ( lenProv != null )
												{
													LengthResult lenResult = lenProv.GetLengthResult( vis.Params );

													if ( lenResult != null )
													{
														foreach ( Poly3 poly in lenResult.Polygons )
														{
															// A two-point polygon is a single segment and is
															// drawn as a line; anything longer goes through
															// InsertPoly3Ex as an open outline with no fill.
															if ( poly.PointCount == 2 )
															{
																// draw as line
																viewMan.InsertLineSegment( this,
																	poly.Points[0], poly.Points[1],
																	_lineProps, V2DObjectBehaviorFlags.Snappable, _areaFormulaPriority );
															}
															else
															{
																// draw as texture
																viewMan.InsertPoly3Ex( this,
																	new Poly3Ex( poly ),
																	_lineProps, FillProperties.Empty, V2DObjectBehaviorFlags.Snappable, _areaFormulaPriority );
															}

															double textWidth = 0, textHeight = 0;
															string textString;

															// Without a configured length unit the label falls
															// back to metres with two decimals, so 3.456 becomes
															// "3.46 m".
															Unit lenUnit = CyCore.Application.Settings.Unit.Units[UnitType.Length];

															if ( lenUnit != null )
																textString = lenUnit.FormatValue( poly.Length, true );
															else
																textString = String.Format( "{0:##0.00} m", poly.Length );

															FindTextWidthAndHeight( textString,
																viewMan.View, visProps.AreaFormulaTextData, ref textWidth, ref textHeight );

															viewMan.InsertText( this,
																poly.GetCenter(),
																textString,
																_areaFont, textWidth, textHeight, visProps.AreaFormulaTextData,
																V2DObjectBehaviorFlags.Snappable, _areaFormulaPriority
																);
														}
													}
												}

												break;
											}
										case QuantitiesType.Area:
											{
												IAreaProvider areaProv = baseObject as IAreaProvider;

												if ( areaProv != null )
												{
													AreaResult areaResult = areaProv.GetAreaResult( vis.Params );

													if ( areaResult != null )
													{
														if ( visProps.ShowDissectedAreas )
														{
															Poly3List polyList = areaResult.DissectionResult.CreatePolygons();

															foreach ( Poly3 poly in polyList )
															{
																// Each dissected piece gets its own random light
																// blue fill so adjacent pieces can be told apart;
																// the colour changes on every redraw.
																FillProperties areaTextureProps = new FillProperties( _selVisColor );
																areaTextureProps.FillColor = GetRandomLightVisualizerColor();

																viewMan.InsertPoly3( this,
																	poly,
																	_solidProps, areaTextureProps, V2DObjectBehaviorFlags.Snappable, _areaTexturePriority );
															}

															// do we want also to show an area formula?
															if ( visProps.ShowAreaFormula )
															{
																foreach ( Poly3 poly in polyList )
																{
																	// Only polygons tagged with an AreaResultEntityInfo
																	// carry a formula; untagged pieces are filled but
																	// get no label.
																	AreaResultEntityInfo entityInfo = poly.Tag as AreaResultEntityInfo;

																	if ( entityInfo != null )
																	{
																		// create formula text to be displayed
																		double textWidth = 0, textHeight = 0;
																		// This call measures against viewMan[0].View, while
																		// the other label paths use viewMan.View.
																		FindTextWidthAndHeight( entityInfo.Formula, viewMan[0].View, visProps.AreaFormulaTextData, ref textWidth,
																			ref textHeight );
																		viewMan.InsertText( this,
																			poly.GetCenter(),
																			entityInfo.Formula,
																			_areaFont, textWidth, textHeight, visProps.AreaFormulaTextData,
																			V2DObjectBehaviorFlags.Snappable, _areaFormulaPriority
																		);
																	}
																}
															}
														}
														else
														{
															foreach ( Poly3Ex poly in areaResult.Polygons )
															{
																viewMan.InsertPoly3Ex( this,
																	poly,
																	_solidProps, _selVisColor, V2DObjectBehaviorFlags.Snappable, _areaFormulaPriority );

																double textWidth = 0, textHeight = 0;
																string textString;

																Unit areaUnit = CyCore.Application.Settings.Unit.Units[UnitType.Area];

																// Without a configured area unit the label falls
																// back to square metres, so 12.5 becomes "12.50 m²".
																if ( areaUnit != null )
																	textString = areaUnit.FormatValue( poly.Area, true );
																else
																	textString = String.Format( "{0:##0.00} m²", poly.Area );

																FindTextWidthAndHeight( textString,
																	viewMan.View, visProps.AreaFormulaTextData, ref textWidth, ref textHeight );

																viewMan.InsertText( this,
																	poly.Contours[0].GetCenter(),
																	textString,
																	_areaFont, textWidth, textHeight, visProps.AreaFormulaTextData,
																	V2DObjectBehaviorFlags.Snappable, _areaFormulaPriority
																	);
															}
														}
													}
												}

												break;
											}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws the three dimensional representation of this object using the specified drawing aid.
		/// </summary>
		/// <param name="viewMan">The drawing aid.</param>
		public override void Insert3DRep( ViewMan3D viewMan )
		{
			QuantitiesVisualizerProperties visProps = VisualizerProps;

			if ( visProps == null )
				return;

			BaseObjectCollList baseObjects = visProps.GetActiveBaseObjects();

			// One group node collects everything drawn for this object, and its GUID ties it back
			// to the object in the scene.
			IGroupNode visGroup = SceneManager.CreateGroupNode();
			visGroup.GUID = objectGuid;

			foreach ( QuantitiesVisibility vis in visProps.Visibilities )
			{
				// draw only if visible and flag set
				if ( vis.Visible && FlagSet.AnyFlagsSet( vis.DrawFlags, QuantitiesVisibility.DrawingFlags.DrawIn3DViews ) )
				{
					foreach ( IBaseObject bObject in baseObjects )
					{
						BFoil fantasyInstance = bObject as BFoil;

						if ( fantasyInstance != null )
						{
							foreach ( IBaseObject baseObject in fantasyInstance.BaseObjectList )
							{
								Type baseObjectType = baseObject.GetType();

								// exact match?
								bool isMatch = baseObjectType == vis.BaseObjectType;

								// .. or ..
								if ( !isMatch )
									// derived type?
									isMatch = baseObjectType.IsSubclassOf( vis.BaseObjectType );

								if ( isMatch )
								{
									switch ( vis.QuantitiesType )
									{
										case QuantitiesType.Volume:
											{
												IVolumeProvider volProv = baseObject as IVolumeProvider;
												if ( volProv != null )
												{
													VolumeResult volResult = volProv.GetVolumeResult( vis.Params );

													ISceneNode visNode = null;

													if ( volResult != null )
													{
														if ( volResult.Solid != null )
														{
															// Dissected volumes are drawn piece by piece; pieces
															// smaller than VolumeOutputThreshold and null
															// entries are skipped.
															if ( visProps.ShowDissectedVolumes && volResult.Result != null )
															{
																visNode = SceneManager.CreateGroupNode();

																foreach ( Solid solid in volResult.Result )
																{
																	if ( solid == null || solid.Volume() < visProps.VolumeOutputThreshold )
																		continue;

																	ISceneNode solidNode = solid.VisualizationObject( null );
																	if ( solidNode != null )
																	{
																		solidNode.Material.BaseColor.CopyValuesFrom( GetAreaTextureColor() );
																		visNode.AddChild( solidNode );
																	}
																}
															}
															else
															{
																// The undissected volume is drawn as a single light
																// green solid.
																visNode = volResult.Solid.VisualizationObject( null );
																if ( visNode != null )
																	visNode.Material.BaseColor.CopyValuesFrom( _claColor );
															}
														}
													}

													if ( visNode != null )
													{
														visGroup.AddChild( visNode );
													}
												}

												break;
											}

										case QuantitiesType.Length:
											{
												ILengthProvider lenProv = baseObject as ILengthProvider;

												if ( lenProv != null )
												{
													LengthResult lenResult = lenProv.GetLengthResult( vis.Params );

													if ( lenResult != null )
													{
														foreach ( Poly3 poly in lenResult.Polygons )
														{
															// All edges of one polygon share a single random
															// colour, so each length reads as one stroke.
															Color4 visColor = new Color4( GetRandomLightVisualizerColor() );

															Line3List lineList = poly.GetEdges();

															foreach ( Line3 line in lineList )
															{
																// create a scene node
																ColoredLine3 lineNode = new ColoredLine3();
																lineNode.Color = visColor;
																lineNode.Line.p1.CopyValuesFrom( line.p1 );
																lineNode.Line.p2.CopyValuesFrom( line.p2 );
																lineNode.Endless = false;
																lineNode.ParentNode = visGroup;
																lineNode.StayOnTop = false;
																lineNode.Selected = false;

																visGroup.Lines3D.Add( lineNode );
															}
														}
													}
												}
												break;
											}

										case QuantitiesType.Area:
											{
												IAreaProvider areaProv = baseObject as IAreaProvider;

												if ( areaProv != null )
												{
													AreaResult areaResult = areaProv.GetAreaResult( vis.Params );

													if ( areaResult != null )
													{
														if ( visProps.ShowDissectedAreas )
														{
															Poly3List polys = areaResult.DissectionResult.CreatePolygons();

															foreach ( Poly3 poly in polys )
															{
																IGeometryNode areaNode = SceneManager.CreateGeometryNode();
																areaNode.AddPolygon( poly );
																// The dissected branch creates its own material
																// before setting the colour; the undissected branch
																// below relies on the geometry node already having
																// one.
																areaNode.Material = SceneManager.CreateBaseMaterial();
																areaNode.Material.BaseColor.CopyValuesFrom( GetRandomLightVisualizerColor() );
																areaNode.Material.TwoSided = true;

																visGroup.AddChild( areaNode );
															}
														}
														else
														{
															IGeometryNode areaNode = SceneManager.CreateGeometryNode();
															areaNode.AddPolygons( areaResult.Polygons );
															areaNode.Material.BaseColor.CopyValuesFrom( _visColor );
															areaNode.Material.TwoSided = true;

															visGroup.AddChild( areaNode );
														}
													}
												}

												break;
											}
									}
								}
							}
						}
					}
				}
			}

			// An empty group is disposed instead of inserted, so nothing is added to the view when
			// no entry produced geometry.
			if ( visGroup.ChildCount > 0 || visGroup.Lines3D.Count > 0 )
			{
				viewMan.InsertVisualizationObject( this, visGroup );
			}
			else
			{
				SceneManager.DisposeSceneNode( visGroup );
			}
		}
		#endregion

		#region I3DRepresentable overrides

		/// <summary>
		/// Returns a clone of this object.
		/// </summary>
		/// <returns>
		/// A clone of this object.
		/// </returns>
		/// <attention>
		/// This method has to be thread-safe.
		/// </attention>
		public override object Clone()
		{
			BQuantitiesVisualizer clone = new BQuantitiesVisualizer( this );
			// A clone gets a new GUID so it does not share its scene node identity with the
			// source; CloneUndo keeps the GUID so undo restores the same object.
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		/// <summary>
		/// Returns a clone of this object to be used by the UndoRecord.
		/// </summary>
		/// <returns>
		/// A clone of this object to be used by the UndoRecord.
		/// </returns>
		/// <attention>
		/// This method has to be thread-safe.
		/// </attention>
		public override object CloneUndo()
		{
			return new BQuantitiesVisualizer( this );
		}

		#endregion

		/// <summary>
		/// Handles the OnDeserialization event.
		/// Creates the cached dialog object and initializes the cached members.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		[SuppressMessage( "Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase" )]
		public override void OnDeserialization( object sender )
		{
			base.OnDeserialization( sender );

			InitFonts();
		}

		/// <summary>
		/// Gets the name of the type.
		/// </summary>
		/// <param name="nameCase">
		/// Determines if the returned name is singular or plural and
		/// of the case ( uppercase or lowercase ) of the first character.
		/// </param>
		/// <returns>
		/// The type name of this class in given <paramref name="nameCase"/>.
		/// </returns>
		public override string GetTypeName( TypeNameCase nameCase )
		{
			switch ( nameCase )
			{
				case TypeNameCase.SingularUpper:
					return ResourceHelper.GetString( "strVisualizerUndoText" );
				default:
					return base.GetTypeName( nameCase );
			}
		}

		#region public properties

		/// <summary>
		/// The cached visualizer properties object.
		/// </summary>
		/// <remarks>
		/// <b>Do not store</b> a reference to this property, since the underlying
		/// object might change.
		/// </remarks>
		public QuantitiesVisualizerProperties VisualizerProps
		{
			get { return objectProps.GetTypedObject( typeof( QuantitiesVisualizerProperties ) ) as QuantitiesVisualizerProperties; }
		}

		#endregion

		#region private methods

		private void InitFonts()
		{
			QuantitiesVisualizerProperties visProps = VisualizerProps;

			if ( visProps == null )
				return;

			if ( _areaFont != null )
			{
				// The previous font is disposed before it is replaced so each rebuild does not
				// leak a GDI font.
				_areaFont.Dispose();
			}

			_areaFont = visProps.AreaFormulaTextData.CreateFont();
		}

		private void FindTextWidthAndHeight( string textString, IView view, TextData areaFormulaTextData,
			ref double textWidth,
			ref double textHeight
			)
		{
			// this is a little trick to see print the text which means that fields for example
			// will be substituted, of course this is not a 100% solution since in a macro other
			// things might happen
			Form form = view as Form;

			// A hidden or non-form view cannot supply a usable Graphics, so measurement falls back
			// to the main MDI form; if that is also null, width and height are left unchanged.
			if ( form == null || !form.Visible )
				form = CyCore.Application.MDIForm;

			if ( form != null )
			{
				Graphics equalGraphics = form.CreateGraphics();

				// we have to handle two different cases, when the AreaFormulaTextData is set to
				// scaled on or default, if the area formula text is scaled, we adapt the size according
				// to the sizes which apply for the current screen configuration
				double scaleFactor = 1;
				// The text is first run through GetOutputText so that fields are substituted and
				// the measured size matches the printed string.
				V2DText.GetTextBoxDIN( equalGraphics, _areaFont, V2DText.GetOutputText( textString, view.Document, view ),
					ref textWidth,
					ref textHeight,
					ref scaleFactor
					);

				equalGraphics.Dispose();

				// For scaled text the width is set from the world height and the height follows
				// the measured aspect ratio: a 40 by 10 box with scale 2 and world height 0.25
				// gives width 0.5 and height 0.125.
				if ( areaFormulaTextData.Scaled )
				{
					// conserve the ratio
					double rat = textWidth / textHeight;

					textWidth = scaleFactor * areaFormulaTextData.WorldHeight;
					textHeight = textWidth / rat;

					// FontHeight is ignored in the call above, we have scaled to the WorldHeight off the TextData!
				}
			}
		}

		private static Color GetRandomLightVisualizerColor()
		{
			// Red and green are in 50 to 249 with blue fixed at 255, so colours are always light
			// bluish; Random.Next excludes the upper bound.
			return Color.FromArgb( _random.Next( 50, 250 ), _random.Next( 50, 250 ), 255 );
		}

		private static Color GetAreaTextureColor()
		{
			// Same range as above but with red fixed at 255, giving light reddish tints for
			// dissected solids.
			return Color.FromArgb( 255, _random.Next( 50, 250 ), _random.Next( 50, 250 ) );
		}

		#endregion

	}

	#endregion

}
