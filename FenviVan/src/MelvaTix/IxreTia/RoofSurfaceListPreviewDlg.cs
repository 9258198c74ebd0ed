/*
 * Shows a preview of roof surfaces in two list views, with one row per cladding surface and one
 * row per opening in it, grouped by story and roof. The constructor only stores the list of
 * RoofInfo entries. All the work happens in the Load handler, which turns each surface's 3D
 * polygons into 2D ones, recolors copies through CloneReColorPoly2List and renders 64×64
 * thumbnails with RoofSurfaceListData.DrawIt. Whole-surface areas come from GetArea, opening areas
 * from GetHoleArea, and both are shown rounded to two decimals. Every thumbnail is kept in the
 * thumbnails list so that Dispose can release it together with the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Infragistics.Win.UltraWinListView;

using Brivelin.CyCore;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using CyMath = Brivelin.CyMath;



namespace FenviVan.MelvaTix.IxreTia
{
	public class RoofSurfaceListPreviewDlg : System.Windows.Forms.Form
	{
        #region Methods

        #region Constructor
        /// <summary>
        /// Every entry of roofSurValColl must be a RoofInfo, or the cast in the Load loop
        /// throws. The list is only stored here and is read when the form loads.
        /// </summary>
        public RoofSurfaceListPreviewDlg(ArrayList roofSurValColl)
		{		
			InitializeComponent();

            this.roofSurValColl = roofSurValColl;
		}
        #endregion //Constructor

        #region Overrides
        /// <summary>
        /// The bitmaps in thumbnails are also the images shown in list cells, so they are released
        /// only here, when the form itself goes away.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Null entries are skipped; the list is then emptied so a second dispose call does
                // not dispose the same bitmaps again.
                foreach (Bitmap thumbnail in thumbnails)
                    if (thumbnail != null)
                        thumbnail.Dispose();
                thumbnails.Clear();
                if (components != null)
                    components.Dispose();
            }

            base.Dispose (disposing);
        }
        #endregion //Overrides

		#region Component Designer generated code
		/// <summary>
		/// The seven sub-item columns, in order, match the seven sub-items built per row in the
		/// Load handler: cladding image and area, outer image and area, living image and area, and
		/// remark.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RoofSurfaceListPreviewDlg));
			this.listView1 = new System.Windows.Forms.ListView();
			this.title = new System.Windows.Forms.ColumnHeader();
			this.roofCladding = new System.Windows.Forms.ColumnHeader();
			this.externalSurface = new System.Windows.Forms.ColumnHeader();
			this.livingArea = new System.Windows.Forms.ColumnHeader();
			this.comment = new System.Windows.Forms.ColumnHeader();
            this.ultraListView = new UltraListView();
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView)).BeginInit();
			this.SuspendLayout();
			// 
			// listView1
			// 
            this.listView1.BackColor = System.Drawing.SystemColors.Window;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.title,
																						 this.roofCladding,
																						 this.externalSurface,
																						 this.livingArea,
																						 this.comment});
            resources.ApplyResources(this.listView1, "listView1");
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// title
			// 
            resources.ApplyResources(this.title, "title");
			// 
			// roofCladding
			// 
            resources.ApplyResources(this.roofCladding, "roofCladding");
			// 
			// externalSurface
			// 
            resources.ApplyResources(this.externalSurface, "externalSurface");
			// 
			// livingArea
			// 
            resources.ApplyResources(this.livingArea, "livingArea");
			// 
			// comment
			// 
            resources.ApplyResources(this.comment, "comment");
            // 
            // ultraListView
            // 
            resources.ApplyResources(this.ultraListView, "ultraListView");
            this.ultraListView.MainColumn.Text = "Bezeichnung";
            this.ultraListView.MainColumn.Width = 150;
            this.ultraListView.Items.AddRange(new UltraListViewItem[] { new UltraListViewItem("asd", new UltraListViewSubItem[] { new UltraListViewSubItem(null, null), new UltraListViewSubItem("asd", null), new UltraListViewSubItem(null, null), new UltraListViewSubItem("asd", null), new UltraListViewSubItem(null, null), new UltraListViewSubItem("asd", null), new UltraListViewSubItem("asd", null) }, null) });
            this.ultraListView.Name = "ultraListView";
            this.ultraListView.SubItemColumns.AddRange(new UltraListViewSubItemColumn[] {new UltraListViewSubItemColumn("SubItemColumn 0"), new UltraListViewSubItemColumn("SubItemColumn 1"), new UltraListViewSubItemColumn("SubItemColumn 2"), new UltraListViewSubItemColumn("SubItemColumn 3"), new UltraListViewSubItemColumn("SubItemColumn 4"), new UltraListViewSubItemColumn("SubItemColumn 5"), new UltraListViewSubItemColumn("SubItemColumn 6")});
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[0]).Key = "SubItemColumn 0";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[0]).Text = "Eindeck.";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[0]).Width = 65;
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[1]).Key = "SubItemColumn 1";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[1]).Text = "Eindeckung[m²]";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[1]).Width = 105;
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[2]).Key = "SubItemColumn 2";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[2]).Text = "Außenfl.";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[2]).Width = 65;
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[3]).Key = "SubItemColumn 3";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[3]).Text = "Außenflächen[m²]";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[3]).Width = 105;
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[4]).Key = "SubItemColumn 4";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[4]).Text = "Wohnber.";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[4]).Width = 65;
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[5]).Key = "SubItemColumn 5";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[5]).Text = "Wohnbereiche[m²]";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[5]).Width = 105;
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[6]).Key = "SubItemColumn 6";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[6]).Text = "Bemerkung";
            ((UltraListViewSubItemColumn)this.ultraListView.SubItemColumns[6]).Width = 200;
            this.ultraListView.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            ((UltraListViewSettingsBase)(this.ultraListView.ViewSettingsDetails)).ImageSize = new System.Drawing.Size(64, 64);
            // 
            // RoofSurfaceListPreviewDlg
            // 
            resources.ApplyResources(this, "$this");
			this.Controls.Add(this.ultraListView);
			this.Controls.Add(this.listView1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RoofSurfaceListPreviewDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.RoofSurfaceListPreviewDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
        #endregion //Methods

        #region Data
        /// <summary>
        /// Read only in the Load handler, one group per entry.
        /// </summary>
        private ArrayList roofSurValColl;
        /// <summary>
        /// Owns every bitmap created in the Load handler, at most six per surface plus four per
        /// opening.
        /// </summary>
        private ArrayList thumbnails = new ArrayList();
        private ListView listView1;
        internal ColumnHeader title;
        internal ColumnHeader roofCladding;
        internal ColumnHeader externalSurface;
        internal ColumnHeader livingArea;
        private ColumnHeader comment;
        private UltraListView ultraListView;
        private System.ComponentModel.IContainer components;
        #endregion //Data

        /// <summary>
        /// Runs once when the form loads. Any exception is logged, and the rows added up to that
        /// point stay visible.
        /// </summary>
        private void RoofSurfaceListPreviewDlg_Load(object sender, System.EventArgs e)
        {
            try
            {
                this.Text = Brivelin.PrilaZo.ResourceHelper.GetString("strRoofSurfaceList");
                // Removes any items the designer put into the list so that only rows built here
                // are shown.
                this.ultraListView.Items.Clear();

                foreach (RoofInfo roofSurfaceValue in roofSurValColl)
                {
                    UltraListViewGroup listViewGroup = new UltraListViewGroup();
                    // The group key has the form "story - roof". For a dormer, the text " (
                    // <strFrom> parent )" is appended so that dormers of different parents get
                    // distinct groups.
                    listViewGroup.Key = roofSurfaceValue.storyName + " - " + roofSurfaceValue.roofName;

                    // The plain ListView group is filled here but added to listView1.Groups only
                    // after all of its rows are built.
                    ListViewGroup group = new ListViewGroup(roofSurfaceValue.storyName + " - " + roofSurfaceValue.roofName);
                    if (roofSurfaceValue.isDormer)
                    {
                        group.Header += " ( " + ResourceHelper.GetString("strFrom") + " " + roofSurfaceValue.parentName + " )";
                        listViewGroup.Key += " ( " + ResourceHelper.GetString("strFrom") + " " + roofSurfaceValue.parentName + " )";
                    }
                    this.ultraListView.Groups.Add(listViewGroup);

                    ListViewItem listItem = null;
                    UltraListViewItem ultraListViewItem = null;
                    
                    // listView1 hides its column headers, so each group starts with this localized
                    // title row instead.
                    listItem = new ListViewItem(new string[]{ResourceHelper.GetString("strRoofSurfaceListTitle"),
																ResourceHelper.GetString("strRoofSurfaceListCladding"),
                                                                ResourceHelper.GetString("strRoofSurfaceListExternal"),
                                                                ResourceHelper.GetString("strRoofSurfaceListInternal"),
                                                                ResourceHelper.GetString("strRoofSurfaceListComment")}, -1);
                    listItem.Group = group;
                    listItem.BackColor = Color.WhiteSmoke;
                    listItem.ForeColor = Color.Black;
                    this.listView1.Items.Add(listItem);

                    int indexCladding = 0;

                    // Only the first entry of claddings is read. livingAreas and outerAreas are
                    // indexed per cladding surface, so they need at least as many entries as that
                    // list has surfaces.
                    foreach (CyRoofSurface cladding in (Poly3List)roofSurfaceValue.claddings[0])
                    {
                        CyMath.Collections.Poly2List cladHMas = new CyMath.Collections.Poly2List();
                        cladHMas.Add(new CyMath.Geo2D.Poly2(cladding));
                        // The thumbnail shows every cladding of the roof in gray, with the current
                        // one added last in red so it stands out.
                        CyMath.Collections.Poly2List temp_cladHMas = this.CloneReColorPoly2List(
                            this.CloadPoly3List((Poly3List)roofSurfaceValue.claddings[0]), Color.LightGray, Color.Gray);

                        CyMath.Geo2D.Poly2 clad2D = new CyMath.Geo2D.Poly2(cladding);
                        clad2D.Points[0].Tag = Color.Red;
                        temp_cladHMas.Add(clad2D);

                        Bitmap areaImage = RoofSurfaceListData.DrawIt(temp_cladHMas, Color.Transparent, 64, 64);
                        thumbnails.Add(areaImage);
                        Bitmap cladImage = RoofSurfaceListData.DrawIt(cladHMas, Color.Red, 64, 64);
                        thumbnails.Add(cladImage);

                        // CloadPoly3List returns null for a null input; the later Count checks and
                        // CloneReColorPoly2List both accept null.
                        CyMath.Collections.Poly2List roofLivingAreasMas = this.CloadPoly3List(
                            (Poly3List)roofSurfaceValue.livingAreas[indexCladding]);
                        CyMath.Collections.Poly2List roofOuterAreasMas = this.CloadPoly3List(
                            (Poly3List)roofSurfaceValue.outerAreas[indexCladding]);
                        
                        // Despite the variable name, this image shows the living areas as a
                        // neutral background with the outer areas highlighted, and it becomes the
                        // outer-area cell image.
                        CyMath.Collections.Poly2List tempLiving = this.CloneReColorPoly2List(roofLivingAreasMas,
                            Color.White, Color.DarkGray);
                        tempLiving.AddRange(this.CloneReColorPoly2List(roofOuterAreasMas,Color.LightSkyBlue));

                        Bitmap outerImage = RoofSurfaceListData.DrawIt(tempLiving, Color.Transparent, 64, 64);
                        thumbnails.Add(outerImage);

                        // This is the reverse pairing: outer areas form the background and living
                        // areas are highlighted, and the result fills the living-area cell.
                        CyMath.Collections.Poly2List tempOuter = this.CloneReColorPoly2List(roofOuterAreasMas,
                            Color.White, Color.DarkGray);
                        tempOuter.AddRange(this.CloneReColorPoly2List(roofLivingAreasMas,Color.Chartreuse));
                        
                        Bitmap livingImage = RoofSurfaceListData.DrawIt(tempOuter, Color.Transparent, 64, 64);
                        thumbnails.Add(livingImage);
                        
                        double livingArea = this.GetArea((Poly3List)roofSurfaceValue.livingAreas[indexCladding]);
                        double outerArea = this.GetArea((Poly3List)roofSurfaceValue.outerAreas[indexCladding]);
                        
                        // The sub-item order must match the designer's SubItemColumns, so image
                        // cells sit at even indexes and rounded areas at odd ones.
                        UltraListViewSubItem sub0 = new UltraListViewSubItem("" ,null);  
                        sub0.Appearance.Image = cladImage;
                        UltraListViewSubItem sub1 = new UltraListViewSubItem(
                            CyMath.Util.Round(cladding.Area, 2).ToString() ,null);
                        UltraListViewSubItem sub2 = new UltraListViewSubItem("" ,null);
                        sub2.Appearance.Image = outerImage;
                        UltraListViewSubItem sub3 = new UltraListViewSubItem(
                            CyMath.Util.Round(outerArea, 2).ToString() ,null);
                        UltraListViewSubItem sub4 = new UltraListViewSubItem("" ,null);
                        sub4.Appearance.Image = livingImage;
                        UltraListViewSubItem sub5 = new UltraListViewSubItem(
                            CyMath.Util.Round(livingArea, 2).ToString() ,null);
                        UltraListViewSubItem sub6 = new UltraListViewSubItem("" ,null);

                        ultraListViewItem = new UltraListViewItem(null ,new UltraListViewSubItem[]{sub0, sub1, sub2, sub3, sub4, sub5, sub6} ,null);
                        // The first surface is labeled "Dachfläche 1". The label is a literal
                        // here, while the listView1 row below uses the strRoofSurface resource.
                        ultraListViewItem.Value = "Dachfläche " + (indexCladding + 1).ToString();
                        ultraListViewItem.Appearance.Image = areaImage;
                        this.ultraListView.Items.Add(ultraListViewItem);
                        // The group is set after the item is added to the control.
                        ultraListViewItem.Group = listViewGroup;
                        
                        listItem = new ListViewItem(new string[]{ResourceHelper.GetString("strRoofSurface") + " " + (indexCladding + 1).ToString(),
                                                        CyMath.Util.Round(cladding.Area, 2).ToString(),
                                                        CyMath.Util.Round(outerArea, 2).ToString(),
                                                        CyMath.Util.Round(livingArea, 2).ToString(),
                                                        ""}, -1, group);
                        listView1.Items.Add(listItem);

                        #region Adding opening
                        // Openings are listed right after their surface. indexHole counts from 0
                        // and is what GetHoleArea matches against tags.
                        if (cladding.Holes != null)
                        {
                            int indexHole = 0;
                            foreach (CyRoofSurface hole in cladding.Holes)
                            {
                                // Only holes whose first point is tagged with the current opening
                                // index are summed, so an opening with no tagged hole shows 0.
                                double roofLivingAreaVal = this.GetHoleArea((Poly3List)roofSurfaceValue.livingAreas[indexCladding] ,indexHole);
                                double roofOuterAreaVal = this.GetHoleArea((Poly3List)roofSurfaceValue.outerAreas[indexCladding] ,indexHole);

                                CyMath.Collections.Poly2List cladHHole = new CyMath.Collections.Poly2List();
                                cladHHole.Add(new CyMath.Geo2D.Poly2(hole));
                                // The overview image shows all claddings in gray, the owning
                                // surface in light coral and the opening in red.
                                CyMath.Collections.Poly2List temp_cladH1 = this.CloneReColorPoly2List(
                                    this.CloadPoly3List((Poly3List)roofSurfaceValue.claddings[0]), Color.LightGray, Color.Gray);
                                CyMath.Geo2D.Poly2 clad2D1 = new CyMath.Geo2D.Poly2(cladding);
                                clad2D1.Points[0].Tag = Color.LightCoral;
                                temp_cladH1.Add(clad2D1);

                                CyMath.Collections.Poly2List temp_cladHMas0 = new CyMath.Collections.Poly2List(temp_cladH1);
                                temp_cladHMas0.AddRange(this.CloneReColorPoly2List(cladHHole, Color.Red));

                                Bitmap cladImage0 = RoofSurfaceListData.DrawIt(temp_cladHMas0, Color.Transparent, 64, 64);
                                thumbnails.Add(cladImage0);

                                // The close-up image shows only the owning surface in light gray
                                // with the opening in red.
                                CyMath.Collections.Poly2List temp_cladHMas1= new CyMath.Collections.Poly2List() ;
                                temp_cladHMas1.AddRange(this.CloneReColorPoly2List(cladHMas, Color.LightGray));
                                temp_cladHMas1.AddRange(this.CloneReColorPoly2List(cladHHole, Color.Red));
                                Bitmap cladImage1 = RoofSurfaceListData.DrawIt(temp_cladHMas1, Color.Transparent, 64, 64);
                                thumbnails.Add(cladImage1);
                                // With no outer areas, outerImage is not redrawn, so the opening
                                // row reuses the image of the row before it. livingImage behaves
                                // the same way below.
                                if (roofOuterAreasMas != null && roofOuterAreasMas.Count > 0)
                                {
                                    // Only the part of the opening that overlaps the outer areas
                                    // is drawn in red.
                                    CyMath.Collections.Poly2List intersectPoly = Poly2Clipper.Clip(
                                        Poly2Clipper.OperationType.ctIntersection, new Poly2Ex(cladHHole), roofOuterAreasMas);

                                    CyMath.Collections.Poly2List tempOuter0 = new CyMath.Collections.Poly2List(
                                        this.CloneReColorPoly2List(roofOuterAreasMas, Color.White, Color.DarkGray));
                                    tempOuter0.AddRange(this.CloneReColorPoly2List(intersectPoly, Color.Red));

                                    outerImage = RoofSurfaceListData.DrawIt(tempOuter0, Color.Transparent, 64, 64);
                                    thumbnails.Add(outerImage);
                                }
                                if (roofLivingAreasMas != null && roofLivingAreasMas.Count > 0)
                                {
                                    CyMath.Collections.Poly2List intersectPoly1 = Poly2Clipper.Clip(
                                        Poly2Clipper.OperationType.ctIntersection, new Poly2Ex(cladHHole), roofLivingAreasMas);

                                    CyMath.Collections.Poly2List tempLiving1 = new CyMath.Collections.Poly2List(
                                        this.CloneReColorPoly2List(roofLivingAreasMas, Color.White, Color.DarkGray));
                                    tempLiving1.AddRange(this.CloneReColorPoly2List(intersectPoly1, Color.Red));

                                    livingImage = RoofSurfaceListData.DrawIt(tempLiving1, Color.Transparent, 64, 64);
                                    thumbnails.Add(livingImage);
                                }

                                sub0 = new UltraListViewSubItem("" ,null);
                                sub0.Appearance.Image = cladImage1;
                                sub1 = new UltraListViewSubItem(
                                    CyMath.Util.Round(-hole.Area, 2).ToString() ,null);
                                sub2 = new UltraListViewSubItem("" ,null);
                                sub2.Appearance.Image = outerImage;
                                sub3 = new UltraListViewSubItem(
                                    CyMath.Util.Round(-roofOuterAreaVal, 2).ToString() ,null);
                               
                                sub4 = new UltraListViewSubItem("" ,null);
                                sub4.Appearance.Image = livingImage;
                                sub5 = new UltraListViewSubItem(
                                    CyMath.Util.Round(-roofLivingAreaVal, 2).ToString() ,null);

                                sub6 = new UltraListViewSubItem("" ,null);

                                ultraListViewItem = new UltraListViewItem(null ,new UltraListViewSubItem[]{sub0, sub1, sub2, sub3, sub4, sub5, sub6} ,null);
                                ultraListViewItem.Value = ResourceHelper.GetString("strRoofOpening") + " " + (indexHole + 1).ToString();
                                // The row icon is the overview image, while the cladding cell
                                // shows the close-up.
                                ultraListViewItem.Appearance.Image = cladImage0;
                                this.ultraListView.Items.Add(ultraListViewItem);
                                ultraListViewItem.Group = listViewGroup;

                                listItem = new ListViewItem(new string[]{ResourceHelper.GetString("strRoofOpening") + " " + (indexHole + 1).ToString(),
                                                                            CyMath.Util.Round(-hole.Area, 2).ToString(),
                                                                            CyMath.Util.Round(-roofOuterAreaVal, 2).ToString(),
                                                                            CyMath.Util.Round(-roofLivingAreaVal, 2).ToString(),
                                                                            ""}, -1, group);
                                listView1.Items.Add(listItem);
                                ++indexHole;
                            }
                        }
                        #endregion
                        
                        ++indexCladding;
                    }
                    // The group is attached only now, after all of its header, surface and opening
                    // rows have been created.
                    listView1.Groups.Add(group);
                }
            }
            catch(Exception exc)
            {
                // Only the stack trace is logged.
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
            }
        }

        private Poly2List CloneReColorPoly2List(Poly2List poly, Color color)
        {
            // Passing Black as the second color means only the first point gets a color tag.
            return CloneReColorPoly2List(poly, color, System.Drawing.Color.Black);
        }

        /// <summary>
        /// Colors are carried in the Tag of each polygon's first point and, unless the second color
        /// is Black, its second point.
        /// </summary>
        private Poly2List CloneReColorPoly2List(Poly2List poly, Color color, Color color1)
        {
            try
            {
                // Null input yields an empty list, so callers can AddRange the result without a
                // null check.
                if (poly == null)
                    return new Poly2List();

                Poly2List temp = new Poly2List(poly);
                foreach (Poly2 cladHobj in temp)
                {
                    cladHobj.Points[0].Tag = color;
                    if (color1 != System.Drawing.Color.Black)
                    {
                        cladHobj.Points[1].Tag = color1;
                    }
                }
                return temp;
            }
            catch(Exception exc)
            {
                // On failure, for example a polygon with fewer than two points while a second
                // color is given, the error is logged and null is returned.
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
                return null;
            }

        }

        /// <summary>
        /// Sums Area over the polygons. Null input or any failure yields 0.0, so a missing area
        /// list shows as 0.
        /// </summary>
        private double GetArea(Poly3List poly3)
        {
            try
            {
                if (poly3 == null)
                    return 0.0;

                double val = 0.0;

                foreach (Poly3 p in poly3)
                    val += p.Area;

                return val;
            }
            catch(Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
                return 0.0;
            }
        }

        /// <summary>
        /// Sums the areas of every hole, in any polygon of the list, whose first point's Tag has
        /// the same string form as the given index. For example, tag 1 matches a point tagged 1 or
        /// "1".
        /// </summary>
        private double GetHoleArea(Poly3List poly3, int tag)
        {
            try
            {
                if (poly3 == null)
                    return 0.0;

                double val = 0.0;

                foreach (CyRoofSurface p in poly3)
                {
                    if (p.Holes != null)
                    {
                        foreach (CyRoofSurface h in p.Holes)
                        {
                            // A hole whose first point has a null Tag throws here; the catch below
                            // then logs the error and returns 0.0 for the whole list.
                            if (h[0].Tag.ToString() == tag.ToString())
                            {
                                val += h.Area;
                            }
                        }
                    }
                }

                return val;
            }
            catch(Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
                return 0.0;
            }
        }

        /// <summary>
        /// Projects each Poly3 to a Poly2 with that type's constructor. Unlike
        /// CloneReColorPoly2List, null input returns null.
        /// </summary>
        private Poly2List CloadPoly3List(Poly3List poly3List)
        {
            if (poly3List == null)
                return null;

            Poly2List poly2List = new Poly2List();

            foreach (Poly3 poly3 in poly3List)
                poly2List.Add(new Poly2(poly3));

            return poly2List;
        }
    }
}
