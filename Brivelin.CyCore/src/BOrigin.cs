using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Summary description for BOrigin.
	/// </summary>
	[Serializable]
	public class BOrigin : BVisuObject
	{
		#region Attributes

		private const string VISU_FILENAME						= "Origin.cyg";
		/// <summary>
		/// Only the copy constructor assigns this. A new origin has it null.
		/// </summary>
		private readonly ISceneNode brivelinLogo;
		private readonly FillProperties fillProps = new FillProperties(FillStyle.Solid, System.Drawing.Color.Black);

		#endregion

		#region Constructors

		public BOrigin(Document doc)
			: base(doc, false)
		{
			this.fileName = System.IO.Path.Combine(GlobalConfig.AppDataPath, VISU_FILENAME);
			// There is no Init call here, so the origin's node is not lifted. It stays at the
			// model's own position.
			this.LoadVisuObject();
			if (this.visualizationObject != null)
			{
				this.visualizationObject.IsInternal = true;
			}
		}

		public BOrigin(BOrigin source)
			: base(source)
		{
			this.brivelinLogo = source.brivelinLogo;
		}

		protected BOrigin(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		#region IMutable Members (Verändern eines Objekts)

		/// <summary>
		/// The origin can never be moved, rotated or changed.
		/// </summary>
		public override bool IsMutableBy(Modifications modifications)
		{
			return false;
		}
		#endregion

		#region IChangeManager Members

		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}
		#endregion

		#region IObject2D Members (2D-Darstellung/-visualisierung)
		/// <summary>
		///  Fügt die 2D-Repräsentation(en) des Objekts in den Viewmanager ein.
		/// </summary>
		/// <param name="viewMan">Darzustellender Viewmanager.</param>
		/// <remarks>
		/// Häufig kann jeder Viewmanager die 2D-Repräsentation erzeugen.
		/// In Ausnahmefällen kann man hier die Befehle in Varianten für die einzelnen
		/// Viewmanager verzweigen,oder ganz neue Befehle implementieren.
		/// </remarks>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			// Kreis
			Vector2 position = new Vector2(viewMan.WCtoViewManC(Vector3.zeroVector));
			// The circle has a radius of 0.075. The cross runs from -0.2 to +0.3 on each axis, and
			// the filled arrowheads sit between 0.3 and 0.35.
			Circle2 arc = new Circle2(position, 0.075);
			Poly2 poly2 = arc.Discretize();
			viewMan.InsertPoly2(this, poly2, LineProperties.Default, FillProperties.Empty, V2DObjectBehaviorFlags.Visible, 0);

			// Kreuz
			viewMan.InsertLineSegment(this, new Vector2(position.x, position.y - 0.2), new Vector2(position.x, position.y + 0.3), LineProperties.Default, V2DObjectBehaviorFlags.Visible, 0);
			viewMan.InsertLineSegment(this, new Vector2(position.x - 0.2, position.y), new Vector2(position.x + 0.3, position.y), LineProperties.Default, V2DObjectBehaviorFlags.Visible, 0);

			// zwei Pfeile
			Poly2 arrowVertical = new Poly2();
			arrowVertical.Points.Add(new Vector2(0.05, 0.3));
			arrowVertical.Points.Add(new Vector2(-0.05, 0.3));
			arrowVertical.Points.Add(new Vector2(0.0, 0.35));
			arrowVertical.Closed = true;
			// The arrow points are given relative to the origin and then moved to where the world
			// origin lies in this view.
			arrowVertical.Translate(position);
			viewMan.InsertPoly2(this, arrowVertical, LineProperties.Default, fillProps, V2DObjectBehaviorFlags.Visible, 0);

			Poly2 arrowHorizontal = new Poly2();
			arrowHorizontal.Points.Add(new Vector2(0.3, 0.05));
			arrowHorizontal.Points.Add(new Vector2(0.3, -0.05));
			arrowHorizontal.Points.Add(new Vector2(0.35, 0.0));
			arrowHorizontal.Closed = true;
			arrowHorizontal.Translate(position);
			viewMan.InsertPoly2(this, arrowHorizontal, LineProperties.Default, fillProps, V2DObjectBehaviorFlags.Visible, 0);
		}
		#endregion

		#region IObject3D Members (3D-Darstellung/-visualisierung)

		/// <summary>
		/// Fügt ein das Objekt ins 3D-Ansichtsfenster ein.
		/// </summary>
		public override void Insert3DRep(ViewMan3D viewMan)
		{
			if (this.visualizationObject != null)
			{
				viewMan.InsertVisualizationObject(this, this.visualizationObject);
			}
		}
		#endregion

		#region ICloneable Members

		public override object Clone()
		{
			BOrigin boClone = new BOrigin(this);
			// Neue GUID für das geklonte Objekt erzeugen (CAD-Objekt)
			boClone.objectGuid = Guid.NewGuid ();
			return boClone;
		}
		#endregion

		#region IUndo Members

		public override object CloneUndo()
		{
			return new BOrigin(this);
		}
		#endregion

		#region IReferences Members (Verwalten von Quellen und referentiellen Ableitungen)

		/// <summary>
		/// Stellt die abgeleiteten Referenzen des Objekts wieder her.
		/// </summary>
		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences ();

			this.fileName = System.IO.Path.Combine(GlobalConfig.AppDataPath, VISU_FILENAME);
			// The node is reloaded here, but IsInternal is not set again, unlike in the
			// constructor.
			this.LoadVisuObject();
		}
		#endregion
	}
}
