/*
 * Roof tool that places a rectangular grid of solar panels on a roof crease in one click. The
 * constructor loads grid counts and gaps from user or preset config, and Initialize must then
 * build the panel properties, the template panel, the cursor and the options panel. UpdateCursor
 * draws the grid outlines turned to the panel's reference normal and, while clipping is on, stores
 * each cell's bounds in a PanelMatrixState. TransferPoint clones the template for each kept cell
 * and inserts them together. OnDeactivate writes the settings back to user config.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	public class PanelMatrixTool : RoofElementTool, IFileBasedTool
	{
		/// <summary>
		/// User config wins over preset config, and each key missing from the category keeps the
		/// field default (5 by 3, zero gaps). Config errors are logged and the defaults stay in
		/// place.
		/// </summary>
		public PanelMatrixTool(Document doc, BFoil foil)
			: base(doc, foil, ResourceHelper.GetString("strSolarPanelPlural"), null)
		{
			// Lese Systemstandards für jeweiligen Typ.
			CyConfigCategory configCategory = null;
			try
			{
				configCategory = GlobalConfig.UserConfig.Categories[CategoryName, false];
				if (configCategory == null && GlobalConfig.PresetConfig != null)
					configCategory = GlobalConfig.PresetConfig.Categories[CategoryName, false];
				if (configCategory == null)
					return;
				m_nCountX = configCategory.GetValue("countX", m_nCountX);
				m_nCountY = configCategory.GetValue("countY", m_nCountY);
				m_fDistanceX = configCategory.GetValue("distanceX", m_fDistanceX);
				m_fDistanceY = configCategory.GetValue("distanceY", m_fDistanceY);
			}
			catch (Exception x)
			{
				Logging.Log( this, string.Format( "PanelMatrixTool: categoryName = {0}", CategoryName ) );
				if( configCategory != null )
					Logging.Log( this, string.Format( "PanelMatrixTool: configCategory = {0}", configCategory.ItemName ) );
				Logging.Log( this, x );
			}
		}

		public void Initialize(string fileName)
		{
			// BaseSolarPanel suchen.
			m_PropertiesList = CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarPanel), Brivelin.CyCore.FindSearchType.InfoFoilOnlyFirst);
			// An empty search result gets a default property set, so the list is never empty
			// before the typed lookup.
			if (m_PropertiesList.Count == 0)
				m_PropertiesList.Add(new BaseSolarPanelProperties());
			
			BaseSolarPanelProperties props = m_PropertiesList.GetTypedObject( typeof( BaseSolarPanelProperties ) ) as BaseSolarPanelProperties;
			if (props == null)
				return;
			// With no file given, the stored object file is reused and its size is only reset
			// while it is still the 1 x 1 default; a new file always allows the reset. For
			// example, stored Width 1.65 keeps its size, while Width 1.0 and Height 1.0 take the
			// mesh size.
			bool bResetSize = true;
			// Cursor-Shape definieren.
			if (String.IsNullOrEmpty(fileName))
			{
				fileName = props.ObjectFile;
				bResetSize = Util.NearEqual( props.Width, 1.0 ) && Util.NearEqual( props.Height, 1.0 );
			}
			else
				props.ObjectFile = fileName;
			if (!String.IsNullOrEmpty(fileName) && File.Exists(fileName))
			{
				// Lade 3D-Shape.
				ISceneNode sceneNode = SceneManager.LoadSceneNode(fileName);
				if (sceneNode != null)
				{
					// Bounding-Box messen für spätere Matrix-Berechnung.
					Vector3 sizeVector = sceneNode.GetWorldExtends();
					// Size is taken only from a mesh with nonzero x and z extents and is rounded
					// to 4 decimals.
					if (bResetSize && sizeVector != null && !Util.NearZero(sizeVector.x) && !Util.NearZero(sizeVector.z))
					{
						props.Width = Util.Round(sizeVector.x, 4);
						props.Height = Util.Round(sizeVector.y, 4);
						props.Depth = Util.Round(sizeVector.z, 4);
					}
					// Solar-Chunk suchen und daraus Parameter von Benutzerdaten übernehmen.
					// Die bestehenden Einstellungen im Properties dialog gehen dabei nicht verloren,
					// da dieser nur zur Auswahl von noch nicht eingelesenen Solarmodulen dient.
					BaseRoofPanelContour fileProperties = BaseRoofPanel.ReadRoofPanelChunkFromSceneNode(sceneNode);
					if (fileProperties != null)
					{
						props.PanelType = fileProperties.PanelType;
						props.PeakPower = fileProperties.PeakPower;
						props.PositionType = fileProperties.PositionType;
					}
					// Bei Extended-Komponenten könnten auch diese Eigenschaften vorhanden sein.
					props.UpdateObjectFileInfoFromSceneNode(sceneNode);
					// The loaded node only supplies size and metadata, so it is disposed here.
					SceneManager.DisposeSceneNode(sceneNode);
				}
			}
			// Template panel used for the cursor and for cloning; crease validation is off for the
			// template but switched on for each placed clone.
			cursoringObject = new BaseSolarPanel(this.document, null, null, Vector3.zeroVector, m_PropertiesList, true);
			( cursoringObject as BaseRoofPanel ).AutoValidateRoofCrease = false;
			// Must follow creation of the template, because the corner offsets are computed from
			// its size.
			this.UpdateToggleOffsets();
			PanelMatrixCursor cursor = new PanelMatrixCursor(this);
			cursor.RebuildCursor3D();
			this.cursor = cursor;
			UpdateCursor(null);
			// Optionen.
			optionsControl = new PanelMatrixOptionsControl(this);
		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				return m_PropertiesList;
			}
		}

		protected override void UpdateCursor(Brivelin.CyCore.IViewMapGeo viewMap)
		{
			PanelMatrixCursor cursor = this.cursor as PanelMatrixCursor;
			if (cursor == null)
				return;
			// Without a crease the normal pointer shows; with a crease but an invalid position the
			// No pointer shows, and in both cases the outlines are cleared.
			if (this.InsertionRoofCrease == null || this.ValidPosition == false)
			{
				cursor.Lines3DClear();
				cursor.TypeOfCursor = CursorStandard.CursorType.Colored;
				// etwas zeichnen war aber keine Position gültig.
				if (this.InsertionRoofCrease != null)
					this.FormCursor = System.Windows.Forms.Cursors.No;
				else
					this.FormCursor = System.Windows.Forms.Cursors.Default;
				return;
			}
			// Polys zeichnen.
			BaseSolarPanel bsp = this.cursoringObject as BaseSolarPanel;
			if (bsp == null)
				return;
			this.FormCursor = System.Windows.Forms.Cursors.Default;
			if (ClipAtCrease)
				m_State = new PanelMatrixState(CountX, CountY);
			// Overall grid size, for example 5 panels of width 1.0 with gaps of 0.02 gives 5 * 1.0
			// + 0.02 * 4 = 5.08.
			double width = bsp.Width * CountX + DistanceX * (CountX - 1);
			double height = bsp.Height * CountY + DistanceY * (CountY - 1);
			Poly3ExList allPolys = new Poly3ExList();
			Vector3 translatePos = new Vector3();
			double dNormAlphaXY = bsp.RefNormalRotationXY;
			double dNormRotZ = bsp.RefNormalRotationZ;
			for (int l = 0; l < CountX; ++l)
			{
				for (int i = 0; i < CountY; ++i)
				{
					// Cell centre relative to the grid centre; in the example above, column l = 2
					// gives 1.0 * 2.5 + 0.02 * 2 - 2.54 = 0.0, the middle column.
					translatePos.x = bsp.Width * (l + 0.5); // Platzierung auf der Mitte der Rechteckflächen
					if (l >= 1) translatePos.x += DistanceX * l;
					translatePos.x -= 0.5 * width; // und entlang der Mitte zur Start-Position.
					translatePos.y = bsp.Height * (i + 0.5);
					if (i >= 1) translatePos.y += DistanceY * i;
					translatePos.y -= 0.5 * height;
					Poly3ExList polyList = bsp.GetOpeningPolys();
					polyList.Translate(translatePos);
					allPolys.AddRange(polyList);
					// Clip-Contour.
					if (ClipAtCrease && m_State != null)
					{ 
						// Cell bounds get the same two rotations as the outlines so they match the
						// drawn cells, still without the insertion point.
						BBox3 bbox = polyList.GetBBox();
						bbox.Rotate(Vector3.zeroVector, Vector3.unitX, dNormAlphaXY);
						bbox.Rotate(Vector3.zeroVector, Vector3.unitZ, dNormRotZ);
						m_State.SetBounds(l, i, bbox);
					}
				}
			}
			// Outlines are built flat in x/y, then tilted about X and turned about Z around the
			// origin.
			allPolys.Rotate(Vector3.zeroVector, Vector3.unitX, dNormAlphaXY);
			allPolys.Rotate(Vector3.zeroVector, Vector3.unitZ, dNormRotZ);
			cursor.TypeOfCursor = CursorStandard.CursorType.Std;
			cursor.Lines3DClear();
			cursor.Lines3DAddPolys(allPolys);
		}

		protected override void UpdateCursor3D()
		{
			PanelMatrixCursor cursor = this.cursor as PanelMatrixCursor;
			if (cursor == null)
				return;
			cursor.RebuildCursor3D();
		}

		protected override void UpdateToggleOffsets()
		{
			// Offsets to the four corners of the whole grid, half its size each way in x and z; a
			// zero-sized grid leaves the list empty after the reset.
			ResetToggleOffsets();
			BaseSolarPanel bsp = cursoringObject as BaseSolarPanel;
			if (bsp == null)
				return;
			double width = bsp.Width * CountX + DistanceX * (CountX - 1);
			double height = bsp.Height * CountY + DistanceY * (CountY - 1);
			if ( Util.NearZero(width) || Util.NearZero(height))
				return;

			toggleOffsets.Add(new Vector3(-0.5 * width, 0.0, -0.5 * height)); // SW
			toggleOffsets.Add(new Vector3( 0.5 * width, 0.0, -0.5 * height)); // SO
			toggleOffsets.Add(new Vector3( 0.5 * width, 0.0,  0.5 * height)); // NO
			toggleOffsets.Add(new Vector3(-0.5 * width, 0.0,  0.5 * height)); // NW
		}

		internal int CountX
		{
			get { return m_nCountX; }
			set { m_nCountX = value; }
		}

		internal int CountY
		{
			get { return m_nCountY; }
			set { m_nCountY = value; }
		}

		internal double DistanceX
		{
			get { return m_fDistanceX; }
			set { m_fDistanceX = value; }
		}

		internal double DistanceY
		{
			get { return m_fDistanceY; }
			set { m_fDistanceY = value; }
		}

		internal bool ClipAtCrease
		{
			get { return m_bClip; }
			set { m_bClip = value; }
		}

		internal void UpdateAllCursors()
		{
			// Views are refreshed around the cursor rebuild, first at low and then at normal
			// priority.
			this.UpdateAllViews(CyCore.ViewUpdateReason.LowPriority);
			UpdateCursor(null);
			UpdateCursor3D();
			this.UpdateAllViews(CyCore.ViewUpdateReason.normalPriority);
		}

		public override Tool.Result Finish( bool aborted )
		{
			// A normal finish keeps the base result; an aborted finish always stops the tool.
			Tool.Result res = base.Finish( aborted );
			if ( !aborted )
				return res;
			return Tool.Result.Stop;
		}

		protected override Tool.Result TransferPoint( Vector3 point )
		{
			base.TransferPoint( point );
			// Clicks without a crease or valid position place nothing and keep the tool running.
			if ( this.InsertionRoofCrease == null || this.ValidPosition == false )
				return Tool.Result.Continue;
			BaseSolarPanel bsp = cursoringObject as BaseSolarPanel;
			if (bsp == null)
				return Tool.Result.Stop;
			// Roof view managers are disabled and the roof element is taken out of the views
			// during insertion; finally puts both back, even after a failure.
			bool bDisabled = this.document.DisableAllViewMans( Brivelin.CyCore.ViewManEnableToggleFlags.Roof );
			try
			{
				this.document.ViewManRemove( this.InsertionRoofCrease.ParentRoofElement, false);
				double width = bsp.Width * CountX + DistanceX * (CountX - 1);
				double height = bsp.Height * CountY + DistanceY * (CountY - 1);
				Matrix4 matNormRot = bsp.RefNormalRotationMatrix;
				// Capacity is the full cell count; clipped cells leave it partly unused.
				BaseObjectCollList objList = new BaseObjectCollList( CountX * CountY );
				if (ClipAtCrease && m_State != null)
					m_State.Translate( point, this.InsertionRoofCrease.GetSurfaces() );
				Vector3 translatePos = new Vector3();
				for (int l = 0; l < CountX; ++l)
				{
					for (int i = 0; i < CountY; ++i)
					{
						try
						{
							// Skip not clipped positions.
							if (ClipAtCrease && m_State != null && !m_State[l, i])
								continue;
							// Bestimme Verschiebung.
							translatePos.x = bsp.Width * (l + 0.5); // Platzierung auf der Mitte der Rechteckflächen
							if (l >= 1) translatePos.x += DistanceX * l;
							translatePos.x -= 0.5 * width; // und entlang der Mitte zur Start-Position.
							// Here the grid lies in the x/z plane with y zero and is turned by the
							// reference normal matrix, while the cursor outlines are built in x/y
							// and rotated by angles.
							translatePos.y = 0.0;
							translatePos.z = bsp.Height * (i + 0.5);
							if (i >= 1) translatePos.z += DistanceY * i;
							translatePos.z -= 0.5 * height;
							translatePos.Transform( matNormRot );
							// Erzeuge Solarmodul.
							BaseSolarPanel newBsp = cursoringObject.Clone() as BaseSolarPanel;
							// Returning here still runs the outer finally that restores the views.
							if (newBsp == null)
								return Tool.Result.Stop;
							newBsp.SetInsertionParent(null);
							newBsp.AutoValidateRoofCrease = true;
							// Each clone's transform is rebuilt from scratch: turned by the
							// normal's z angle, then moved to the click point plus the cell offset
							// plus the corner toggle offset.
							newBsp.Transformation.Reset();
							newBsp.Transformation.RotateZ( newBsp.RefNormalRotationZ );
							newBsp.Transformation.Move( currentPoint + translatePos + ToggleOffset );
							this.InsertionRoofCrease.ParentRoofElement.AddChildElement( newBsp, false);
							objList.Add( newBsp );
						}
						catch ( Exception x)
						{
							// A failure on one cell is logged and the remaining cells are still
							// placed.
							Logging.Log( this, x );
						}
					}
				}
				// All created panels are inserted between one open and close of the undo manager,
				// so they form a single undo step.
				this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.Undo, this.undoText);
				this.document.Insert(objList, this.InsertionRoofCrease.ParentRoofElement.Foil, CyCore.Document.UndoMode.UndoIgnoreAdd, true);
				this.document.DocUndoManager.CloseEntry();
			}
			catch (Brivelin.PrilaZo.BaseUserException bux)
			{
				// User exceptions are shown with the undo text as caption; others are only logged.
				MessageBox.Show(bux.LocalizedUserMessage, this.undoText, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception x)
			{
				Logging.Log( this, x );
			}
			finally
			{
				this.document.ViewManInsert( this.InsertionRoofCrease.ParentRoofElement, false );
				if (bDisabled)
					this.document.EnableAllViewMans( true );
			}
			// Returns Continue so further grids can be placed with the same settings.
			return Tool.Result.Continue;
		}

		public override void OnDeactivate( Brivelin.CyCore.Tools.Tool.Result result )
		{
			base.OnDeactivate( result );
			// Match Work-Configuration.
			CyConfigCategory configCategory = GlobalConfig.UserConfig.Categories[CategoryName, true];
			if ( configCategory == null )
				return;
			configCategory.SetValue("countX", m_nCountX);
			configCategory.SetValue("countY", m_nCountY);
			configCategory.SetValue("distanceX", m_fDistanceX);
			configCategory.SetValue("distanceY", m_fDistanceY);
			configCategory.SetValue("clipAtCrease", m_bClip);
			configCategory.Configuration.PersistChanges();
		}

		private const bool ENABLE_CLIPATCREASE = false;

		/// <summary>
		/// Shared by the constructor and OnDeactivate, so saved settings are read back on the next
		/// construction.
		/// </summary>
		private static readonly string CategoryName = GlobalConfig.GetCategoryName( CyConfigCategoryType.SessionConfig, typeof( PanelMatrixTool ) );

		private int m_nCountX = 5;
		private int m_nCountY = 3;
		private double m_fDistanceX = 0.0;
		private double m_fDistanceY = 0.0;
		private bool m_bClip = false;
		private BasePropertiesCollList m_PropertiesList;
		/// <summary>
		/// Stays null until a cursor update runs with clipping on.
		/// </summary>
		private PanelMatrixState m_State = null;
	}
}
