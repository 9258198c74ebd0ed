using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;

namespace TrapezoidalProfiles
{
    /// <summary>
    /// Basisklasse für Profildaten.
    /// </summary>
    class ProfileBase
    {
        #region KONSTRUKTOR/DESTRUKTOR
        public ProfileBase()
        {

        }
        #endregion KONSTRUKTOR/DESTRUKTOR
    }

    /// <summary>
    /// Klasse für das Speichern der Trapezprofildaten.
    /// </summary>
    class TrapezoidalProfileModel
    {
        #region FIELDS
        /// <summary>
        /// Der benutzer-defininierte Name des Profilschnittes.
        /// </summary>
        private string lettering = "";
        
        /// <summary>
        /// Linke Poly. Erste Koordinate ist (0,0).
        /// </summary>
        private Poly2 poly_left = new Poly2();

        /// <summary>
        /// Mittlere Poly. Erste Koordinate ist (0,0).
        /// </summary>
        private Poly2 poly_midd = new Poly2();

        /// <summary>
        /// Rechte Poly. Erste Koordinate ist (0,0).
        /// </summary>
        private Poly2 poly_righ = new Poly2();

        /// <summary>
        /// Wie viele mittlere Segmente sollen angezeigt werden?
        /// </summary>
        private int cntMiddSegs = 0;
        #endregion FIELDS
        #region PROPERTY
        /// <summary>
        /// Der Name des Profilstückes.
        /// </summary>
        public string Lettering
        {
            get { return this.lettering; }
            set { this.lettering = value; }
        }

        /// <summary>
        /// Linke Poly. Erste Koordinate ist (0,0).
        /// </summary>
        public Poly2 Poly_left
        {
            get { return this.poly_left; }
            // The setters store the reference. A null part makes GetCrossSectionPoly fail, and it
            // then returns an empty polyline.
            set { this.poly_left = value; }
        }

        /// <summary>
        /// Mittlere Poly. Erste Koordinate ist (0,0).
        /// </summary>
        public Poly2 Poly_midd
        {
            get { return this.poly_midd; }
            set { this.poly_midd = value; }
        }

        /// <summary>
        /// Rechte Poly. Erste Koordinate ist (0,0).
        /// </summary>
        public Poly2 Poly_righ
        {
            get { return this.poly_righ; }
            set { this.poly_righ = value; }
        }

        /// <summary>
        /// Anzahl mittlerer Segmente.
        /// </summary>
        public int CntMiddSegs
        {
            get { return this.cntMiddSegs; }
            set { this.cntMiddSegs = value; }
        }
        #endregion PROPERTY
        #region KONSTRUKTOR/DESTRUKTOR

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public TrapezoidalProfileModel()
        {
        }

        /// <summary>
        /// Erzeugt ein Beispielprofil.
        /// </summary>
        /// <returns></returns>
        public static TrapezoidalProfileModel CreateExample001()
        {
            TrapezoidalProfileModel p = new TrapezoidalProfileModel();
            p.Poly_left.Points.Add(new Vector2(0,0));
            p.Poly_left.Points.Add(new Vector2(-0.03,0.03));
            p.Poly_left.Points.Add(new Vector2(-0.03,0.12));
            p.Poly_left.Points.Add(new Vector2(0,0.12));
            p.Poly_left.Points.Add(new Vector2(0, 0.08));// Letzter Punkt zeigt in negative Y Richtung.

            // With this wave the period is 0.19. The ten copies are shifted by 0, 0.19, up to
            // 1.71, and the right part is shifted by 1.90 (10 × 0.19).
            p.CntMiddSegs = 10;

            p.Poly_midd.Points.Add(new Vector2(0,0));
            p.Poly_midd.Points.Add(new Vector2(0.03, 0));
            p.Poly_midd.Points.Add(new Vector2(0.06, 0.12));
            p.Poly_midd.Points.Add(new Vector2(0.1, 0.12));
            p.Poly_midd.Points.Add(new Vector2(0.16, 0));
            p.Poly_midd.Points.Add(new Vector2(0.19, 0));

            p.Poly_righ.Points.Add(new Vector2(0,0));
            p.Poly_righ.Points.Add(new Vector2(0.029, 0));
            p.Poly_righ.Points.Add(new Vector2(-0.001, 0.029));
            p.Poly_righ.Points.Add(new Vector2(-0.001, 0.122));
            p.Poly_righ.Points.Add(new Vector2(0.031, 0.122));
			p.Poly_righ.Points.Add(new Vector2(0.031, 0.08)); // Letzter Punkt zeigt in negative Y Richtung.
            return p;            
        }
        #endregion KONSTRUKTOR/DESTRUKTOR
        #region METHODS
        /// <summary>
        /// Extrahiert aus den Profilschnitt einen offenen Poly.
        /// </summary>
        /// <param name="sheetThickness">Dicke des überkrängen Bleches.</param>
        /// <returns></returns>
        public Poly2 GetCrossSectionPoly(double sheetThickness)
        {
            try
            {
                Poly2 p = new Poly2();

                // Polyeinstellungen.
                p.Closed = false;

                // Linke Poly in umgekehrter Reihenfolge.
                for (int i = this.poly_left.Points.Count - 1; i >= 0 ; i--)
                {
                    // The left part is reversed so that the polyline ends at its (0,0) start
                    // point. The points are cloned so the result does not share vectors with the
                    // model.
                    p.Points.Add(this.poly_left.Points[i].Clone() as Vector2);
                }

				// Offset aneinanderreihen
				Vector2 offset = new Vector2();
				// With fewer than two middle points no wave is added. The offset stays (0,0) and
				// the right part is placed at the origin.
				if (this.poly_midd.Points.Count > 1)
				{
					// The period is the x of the last middle point. Only x is shifted and y is
					// never changed.
					double offsetX = this.poly_midd.Points[this.poly_midd.Points.Count - 1].x;
					offset.x = 0.0;
					for (int i = 0; i < this.cntMiddSegs; i++)
					{
						// Mittlere Poly rein. Der Anfang ist immer (0,0), die übrigen sind einfach anzuhängen.        
						for (int j = 0; j < this.poly_midd.Points.Count; j++)
						{
							// Each copy repeats its start point, which coincides with the end
							// point of the previous copy. These joints appear twice before
							// RemoveUnnecessaryPoints runs.
							p.Points.Add(this.poly_midd.Points[j] + offset);
						}
						offset.x += offsetX;
					}
				}

                // Low Right.
                for (int i = 0; i < this.poly_righ.Points.Count; i++)
                {
                    // The right part uses the offset left after the last middle copy.
                    p.Points.Add(this.poly_righ.Points[i] + offset);
                }

                // Überflüssige Punkte entfernen.
                p.RemoveUnnecessaryPoints();

                // Result.
                return p;
            }
            catch
            {
                // Any exception, for example from a null part, returns an empty Poly2 instead of
                // throwing.
                return new Poly2(); // Nullpointer-Sicherung
            }
        }
        #endregion METHODS
    }
}
