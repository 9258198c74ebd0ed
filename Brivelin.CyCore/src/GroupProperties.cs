/*
 * Holds the editable properties of a group, namely its name and a level, and supplies the dialog
 * page that edits them. The level is the height of the lowest point of the grouped objects above
 * the working plane. InitializeLevel derives it from the objects' current bounds, the page copies
 * it to and from the UI, and MoveObjectsToLevel shifts every grouped object vertically so the
 * group reaches the stored level. The level is copied in the copy constructor and Clone and saved
 * under the key "Level" during serialization.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.ComponentModel;

using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
	#region GroupProperties
	[Serializable]
	public class GroupProperties : BaseProperties, Brivelin.CyGUI.Base.ICyDialogPageProvider
	{
		/// <summary>
		/// Relative height above the working plane, not an absolute z coordinate.
		/// </summary>
		private double	level;

		public GroupProperties() : base( typeof( BGroup ), 0 )
		{
		}

		public GroupProperties( GroupProperties source ) : base( source )
		{
			if( source == null )
				throw new BaseArgumentNullException( "source", "Trying to initialize a 'GroupProperties' object using a null reference." );

			source.CopyValuesTo( this );
		}

		protected GroupProperties( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			// Reads the key written by GetObjectData; both names must stay identical or
			// deserialization fails.
			this.level = ( double ) info.GetValue( "Level", typeof( double ) );
		}

		public double Level
		{
			set { this.level = value; }
			get { return this.level; }
		}

		public override void CopyValuesTo( CyDialogData destination )
		{
			if( object.ReferenceEquals( destination, null ) )
				throw new BaseArgumentNullException( "destination" );

			if( object.ReferenceEquals( destination, this ) )
				return;

			GroupProperties psi = destination as GroupProperties;

			if ( psi == null )
				throw new BaseArgumentException( "Parameter 'destination' is not of type 'GroupProperties'." );

			// The name is copied here, and the level is copied by the private overload below.
			psi.objectName	= this.objectName;
			// Resolves to the private GroupProperties overload, because psi has that static type,
			// so it does not recurse into this method.
			this.CopyValuesTo( psi );
		}

		#region ICyDialogPageProvider Member

		/// <summary>
		/// Returns false only for null args. Otherwise the page is nested under the given parent
		/// node, or placed at the top level of the container when there is no parent.
		/// </summary>
		public bool AddDialogPages( CyDialogPageArgs args )
		{
			if ( args == null )
				return false;

			GroupPropertiesPage page = new GroupPropertiesPage();

			page.ListImage	= ResourceHelper.LoadBitmap( "imgGroup32" );
			page.TreeImage	= ResourceHelper.LoadBitmap( "imgGroup16" );
			page.SetDataReference( this );

			if( args.ParentPageNode != null )
				args.ParentPageNode.PageNodes.Add( page );
			else
				args.PageContainer.PageNodes.Add( page );

			return true;
		}

		#endregion

		public override object Clone()
		{
			return new GroupProperties( this );
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue( "Level", this.level );
		}

		public void InitializeLevel( double workingPlaneLevel )
		{
			BGroup parentGroup = this.Parent as BGroup;

			if ( parentGroup == null )
				return;

			// Aktuellen Level des Grouppeninhalts holen.
			this.level = GetObjectLevel( parentGroup.BaseObjectList ) - workingPlaneLevel;
		}

		/// <summary>
		/// Example: with a lowest z of 5 and a working plane at z 2, oldLevel is 3. A stored level
		/// of 4 gives levelDelta 1, so every object moves by (0,0,1).
		/// </summary>
		public void MoveObjectsToLevel()
		{
			BGroup parentGroup = this.Parent as BGroup;

			if ( parentGroup == null )
				return;

			// Aktuellen Level des Grouppeninhalts holen.
			double	oldGroupLevel	= GetObjectLevel( parentGroup.BaseObjectList );
			// Level der Grouppe veraendert der Level des Arbeitsblattes. Diese Level-Differenz mit bercksichtigen.
			double	oldLevel		= oldGroupLevel - parentGroup.Foil.WorkingPlane.PlanePoint.z;
			// Differenz zwischen gewnschten und aktuellen Level der Grouppe holen.
			double	levelDelta		= this.level - oldLevel;

			// A delta near zero skips the move, so tiny floating-point differences do not cause a
			// shift.
			if ( Util.NearZero( levelDelta ) )
				return;

			// Die einzelnen Objekte der Grouppe auf den neuen Level anheben.
			Vector3	translate	= new Vector3( 0, 0, levelDelta );

			foreach( BaseObject baseObject in parentGroup.BaseObjectList )
				baseObject.Move( translate, false );
		}

		private void CopyValuesTo( GroupProperties destination )
		{
			destination.level		= this.level;
		}

		/// <summary>
		/// Returns the minimum z of the combined world bounds of the objects, or 0 for a null or
		/// empty list or when the first object has no document.
		/// </summary>
		private static double GetObjectLevel( BaseObjectCollList baseObjectList )
		{
			if ( baseObjectList == null || baseObjectList.Count == 0 )
				return 0;

			// Erstes ViewManager-Objekt (das erste 2D-View-Objekt ist vorzuziehen)
			// aus den Dokument der groupierten Objekte holen.
			ViewMan2D	viewMan	= null;

			if ( baseObjectList[ 0 ].Document == null )
				return 0;

			// A top view manager ends the search. Without one, the last 2D view manager found is
			// used, and without any, non-construction objects add no bounds.
			foreach( ViewMan viewManager in baseObjectList[ 0 ].Document.ViewManContainer )
			{
				if ( viewManager is ViewMan2D )
				{
					viewMan = viewManager as ViewMan2D;

					if ( viewManager is ViewManTopView )
						break;
				}
			}

			// Grenzen der Objekte berechnen (z-Koordinate fuer untere Grenze ws).
			BoundingBox	bounds	= new BoundingBox();

			foreach( BaseObject baseObject in baseObjectList )
			{
				BConstructionalElement bconst = baseObject as BConstructionalElement;

				// Construction elements use the world bounds of their scene node. Other objects
				// have their 2D outline converted point by point back to world coordinates.
				if ( bconst != null )
				{
					// Aufbau wenn das Objekt ein Bauelement ist.

					ISceneNode vo = bconst.GetVisualizationObject();

					if( vo != null )	// Sicherheitsabfrage.
					{
						IBounds childBounds = vo.WorldBounds;
						bounds.AddBounds( childBounds );
					}
				}
				else
				{
					if ( viewMan != null )
					{
						Poly2	poly2	= baseObject.GetPoly2D( viewMan );
						BoundingBox	polyBounds	= new BoundingBox();

						foreach( Vector2 pt2d in poly2.Points )
						{
							Vector3 pt3d	= viewMan.ViewManCtoWC( pt2d );

							polyBounds.AddPoint( pt3d.x, pt3d.y, pt3d.z );
						}

						bounds.AddBounds( polyBounds );
					}
				}
			}

			return bounds.BoxMin.z;
		}
	}
	#endregion

	#region GroupPropertiesPage
	public class GroupPropertiesPage : CyUserDialogPage
	{
		private System.Windows.Forms.Label lblLevel;
		private NumericEditor numLevel;
		private System.Windows.Forms.Label lblDescription;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor edtName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;		

		protected override void Dispose( bool disposing )
		{
			if( disposing && this.components != null )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// With true, copies the UI into the data and returns OK. With false, copies the data into
		/// the UI and returns Clean. A missing or wrong-typed Data gives NoData.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
		{
			// Returns None when called while a copy is already running, so a nested call triggered
			// by setting the controls does nothing.
			if ( this.updatingDialogData )
				return UpdateDialogDataResult.None;

			GroupProperties	pData = this.Data as GroupProperties;

			if ( pData == null )
				return UpdateDialogDataResult.NoData;

			this.updatingDialogData = true;
			UpdateDialogDataResult result;

			if( updateDialogData )
			{
				// UI --> Datenelement kopieren.
				pData.ObjectName	= this.edtName.Text;
				// The editor limits the value to between -10000 and 10000, so levels outside that
				// range cannot be entered here.
				pData.Level			= this.numLevel.Value;

				result				= UpdateDialogDataResult.OK;
			}
			else
			{
				// Datenelement --> UI kopieren.
				result				= UpdateDialogDataResult.Clean;
				this.edtName.Text	= pData.ObjectName;
				this.numLevel.Value	= pData.Level;
			}

			this.updatingDialogData = false;
			return result;
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupPropertiesPage));
            this.lblDescription = new System.Windows.Forms.Label();
            this.numLevel = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblLevel = new System.Windows.Forms.Label();
            this.edtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.numLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.lblDescription, "label1");
            this.lblDescription.Name = "label1";
            this.numLevel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numLevel, "numLevel");
            this.numLevel.MaxValue = 10000D;
            this.numLevel.MinValue = -10000D;
            this.numLevel.Name = "numLevel";
            this.numLevel.Value = 1D;
            this.numLevel.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            resources.ApplyResources(this.lblLevel, "lblLevel");
            this.lblLevel.Name = "lblLevel";
            resources.ApplyResources(this.edtName, "edtName");
            this.edtName.Name = "edtName";
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.numLevel);
            this.Controls.Add(this.lblLevel);
            this.Controls.Add(this.edtName);
            this.Name = "GroupPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.numLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
	#endregion
}
