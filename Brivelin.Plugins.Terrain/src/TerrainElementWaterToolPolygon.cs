using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyCore.Cursors;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;

namespace Brivelin.Plugins.Terrain {
  /// <summary>
  /// Drawing tool that turns a clicked polyline into a filled water area on the terrain layer.
  /// </summary>
  public class TerrainElementWaterToolPolygon : ToolPolygon {
    private TerrainElementWaterProperties props;
    /// <summary>
    /// Erstellt einen Tool zur Erzeugung von Wasserpolygonen.
    /// </summary>
    /// <param name="doc">Das Dokument in dem die Polygone eingefügt werden sollen.</param>
    /// <param name="foil">Der Layer unter der das aktuelle Polygon hängen soll.</param>
    /// <param name="undoText">Der Beschreibungstext für die Undo- und Redozeile.</param>
    /// <param name="cursor">Der Cursor für den Tool, der den Benutzer durch die Interaktion leitet.</param>
    /// <param name="exclusiveMode">Exclusive mode für den Tool</param>
    public TerrainElementWaterToolPolygon(CyCore.Document doc, CyCore.BFoil foil, string undoText, CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode) :
      base(doc, foil, undoText, cursor, exclusiveMode, ToolPolygon.PolyType.Polyline) {
      // With no cursor given, the tool creates its own default cursor.
      if (cursor == null) CreateDefaultCursor(true);
      // find default properties
      props = (TerrainElementWaterProperties)CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainElementWater), 0);
      // If no registered base properties exist for water elements, fresh properties are built from
      // the dialog defaults.
      if (props == null) {
        props = new TerrainElementWaterProperties(false);
        props.ReadDefaults(new CyDialogDefaultsEventArgs(props, false));
      }
      // set props
      props.Style = TerrainElementWater.Style.Fill;
    }

    #region Private Methods
    /// <summary>
    /// The same props object is handed to every water element this tool creates, with Poly and
    /// Style set again each time.
    /// </summary>
    private void CreateFloor() {
      // get poly and remove doublicates
      Poly.RemoveDuplicates();
      props.Poly = Poly;
      props.Style = TerrainElementWater.Style.Fill;
      // make the terrain element
      TerrainElementWater floor = new TerrainElementWater(document, props);
      // add floor
      BEnvironment environ = AECManager.GetEnvironment(document);
      // The element goes onto the terrain object's foil, not onto the foil passed to the
      // constructor.
      document.Insert(floor, environ.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertWater"));
      // prepare to insert second polygon
      Poly.Points.Clear();
    }
    #endregion

    /// <summary>
    /// A finish that is not aborted creates the element from a valid outline and ends the tool,
    /// whatever the base returned.
    /// </summary>
    public override Tool.Result Finish(bool aborted) {
      Result res = base.Finish(aborted);
      if (!aborted && Poly.IsValid) {
        // finish
        CreateFloor();
        return Tool.Result.End;
      }
      return res;
    }

    protected override Tool.Result TransferPoint(Vector3 point) {
      Result res = base.TransferPoint(point);
      // When the base reports End after taking a point, the outline is complete and is turned into
      // an element.
      if (res == Tool.Result.End) {
        CreateFloor();
      }
      return res;
    }

    public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap) {
      Result res = base.OnKeyDown(sender, e, viewMap);
      if (res == Tool.Result.End) {
        // finish
        CreateFloor();
        // After a key finishes an outline, Success is returned rather than End, so the tool stays
        // active for the next polygon.
        return Tool.Result.Success;
      }
      return res;
    }

    /// <summary>
    /// Returns a new single-entry list on each call, holding the shared props.
    /// </summary>
    public override BasePropertiesCollList Properties {
      get {
        BasePropertiesCollList res = new BasePropertiesCollList();
        res.Add(props);
        return res;
      }
    }
  }
}
