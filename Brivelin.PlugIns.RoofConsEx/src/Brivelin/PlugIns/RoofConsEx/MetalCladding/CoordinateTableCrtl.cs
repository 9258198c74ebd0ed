using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.RoofConsEx.MetalCladding
{    
    /// <summary>
    /// Steuerelement zur Anzeige/Eingabe einer Tabelle mit 2D-Koordinaten
    /// Beachten Sie: Die Anzeige und Eingabe kann nur im übergeordneten Koordinatensystem
    /// erfolgen. Die Angaben sind mit [m] zu interpretieren.
    /// </summary>
    public partial class CoordinateTableCrtl : UserControl
    {
        #region FIELDS
        /// <summary>
        /// Benutzter NumericValueType für die Bearbeitung der Koordinaten
        /// </summary>
        private const NumericValueType defaultNumericValueType = NumericValueType.Length;

		/// <summary>
		/// Liste der 2D-Koordinaten, die im Steuerelement angezeigt bzw. bearbeitet werden soll.
		/// </summary>
		private List<Vector2> coords;

		/// <summary>
		/// Geladene Einheit, die für Umrechnungen genutzt wird.
		/// </summary>
		private Unit localUnitCoordinate;
            
        /// <summary>
        /// Tabellen-Updat-Flag, verhindert Fehler bei der Tabellenbearbeitung
        /// </summary>
        private bool updatingTable = false;

        /// <summary>
        /// Aktuell bearbeitete Tabellenzeile
        /// </summary>
        private int currentTableRow = 0;

		/// <summary>
		/// Nachkommastellen im Tabelle.
		/// </summary>
		private int decimalDigits = -1;
		#endregion FIELDS
		#region KONSTRUKTOR/DESTRUKTOR
		/// <summary>
		/// Konstruktor.
		/// </summary>
		public CoordinateTableCrtl()
        {
            // This call is required by the Windows Form Designer.
            this.InitializeComponent();

			// Unit-Einstellungen ermitteln.
			configureUnit();

			// Erste Spalte Readonly.
			this.dataGridView1.Columns[0].ReadOnly = true;
        }
        #endregion KONSTRUKTOR/DESTRUKTOR

        #region FORM UPDATE
        /// <summary>
        /// Anzeigen der Koordinaten in der Tabelle.
        /// </summary>
        private void updateDisplayCoordinate()
        {
            // Flag setzen, um Eventgenerierung aus Tabelle zu verhindern.
            bool oldUpdateState = this.updatingTable;
            // While the flag is set, the RowsAdded, CellEnter and CellEndEdit handlers return
            // early, so filling the grid does not write back into coords. The old value is
            // restored rather than false, so a caller that already set it keeps it.
            this.updatingTable = true;

            try
            {
                // Tabelle leeren.
                this.dataGridView1.Rows.Clear();
                // Nur wenn Koordinaten vorhanden sind
                if (this.coords != null)
                {
                    // Tabellenzeilen anlegen
                    int i = 1;
                    // All rows are created before any cell is filled, so every Rows[i - 1] exists.
                    // The grid keeps its trailing new-row line, so afterwards Rows.Count is
                    // coords.Count + 1.
                    foreach (Vector2 currentCoords in this.coords)
                    {
                        dataGridView1.Rows.Add();
                    }
                    // Tabellenzeilen mit Punktkoordinaten füllen
                    foreach (Vector2 currentCoords in this.coords)
                    {
                        // The first column holds the 1-based row number as text and is read-only.
                        // For example, the third point shows "3".
                        dataGridView1.Rows[i - 1].Cells[0].Value = i.ToString();
                        // Values are shown through the loaded unit. decimalDigits is passed
                        // through unchanged.
                        dataGridView1.Rows[i - 1].Cells[1].Value = localUnitCoordinate.FormatValue(currentCoords.x, false, this.decimalDigits);
                        dataGridView1.Rows[i - 1].Cells[2].Value = localUnitCoordinate.FormatValue(currentCoords.y, false, this.decimalDigits);
                        i++;
                    }
                }

            }
            finally
            {
                // Bearbeitungsflag zurücksetzen
                this.updatingTable = oldUpdateState;
            }
        }
        #endregion FORM UPDATE
        #region EINHEITENHANDLING
        /// <summary>
        /// Ermitteln der Einheiteneinstellungen aus der GUI.
        /// </summary>
        private void configureUnit()
        {
			// Einheiten laden.
			try
			{
				// Index 1 is read, so at least two units are needed. A shorter or missing list
				// falls back to the dummy unit.
				if (GlobalConfig.Units != null && GlobalConfig.Units.Length > 0 &&  1 < GlobalConfig.Units.Length)
				{
					// Klonen, da nur gelesen, nicht verändert werden soll.
					localUnitCoordinate = (Unit)GlobalConfig.Units[1].Clone();
				}
				else
				{
					// Dummy-(Standard)Einheit erzeugen.
                    localUnitCoordinate = Unit.CreateDummyUnit();
				}
			}
			catch
			{
                // Any failure while reading the global units also ends with the dummy unit, so
                // later formatting still has a unit to use.
                localUnitCoordinate = Unit.CreateDummyUnit();
			}        
        }
        #endregion EINHEITENHANDLING
        #region TABELLEN-UPDATE
        /// <summary>
        /// Schreibt Tabellenänderungen zurück.
        /// </summary>
        /// <param name="updateDialogData">Flag, ob die Steuerelementdaten auf das übergeordnete Dialogfeld zurück geschrieben werden sollen.</param>
        public void UpdateDialogData(bool updateDialogData)
        {
            // Fehlerabfangung
            try
            {
                // Abbruch, wenn Tabellenbearbeitung (Events aus dem Tabellen-Sourcecode) läuft
                if (this.updatingTable)
                    return;

                // Flag setzen für Eventunterdrückung
                this.updatingTable = true;

                // Flag zurücksetzen für Eventunterdrückung
                this.updatingTable = false;
            }
                // Fehlerbehandlung
            catch (System.Exception exc)
            {
                // Fehler ausgeben
                Logging.Log(this, exc.StackTrace, LoggingType.Defect);

                // Flag zurücksetzen
                this.updatingTable = false;
            }
        }
        #endregion TABELLEN-UPDATE

        #region TABLE EVENT HANDLING

        void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Rows added by updateDisplayCoordinate already mirror coords, so only rows added by
            // the user are handled here.
            if (updatingTable)
                return;
            // Liste erweitern, wenn notwendig.
            System.Windows.Forms.DataGridView dataGridView = sender as System.Windows.Forms.DataGridView;
            if (dataGridView == null)
                return;
            if (this.coords == null)
                this.coords = new List<Vector2>();
            for (int i = 0; i < dataGridView.Rows.Count; i++)
            {
                if (i > this.coords.Count)
                    this.coords.Add(new Vector2());
            }

			// Deselektieren der Zelle
			dataGridView.Rows[e.RowIndex].Cells[0].Selected = false;
            // Zeile_... setzen
            if (dataGridView.Rows.Count > 0 && dataGridView.Rows.Count - 1 == e.RowIndex)
                dataGridView.Rows[e.RowIndex - 1].Cells[0].Value = e.RowIndex.ToString();
        }


        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {

        }

        /// <summary>
        /// currentTableRow is the row that btLineDelete_Click removes.
        /// </summary>
        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (updatingTable)
                return;
            currentTableRow = e.RowIndex;
			System.Windows.Forms.DataGridView dataGridView = sender as System.Windows.Forms.DataGridView;
			if (dataGridView == null)
				return;

			// When the first column of the last grid row (the new-row line) is entered, its number
			// is shown. For example, with 3 points the grid has 4 rows, and entering row index 3
			// writes "4".
			if (e.ColumnIndex == 0)
			{
				int value = e.RowIndex + 1;
				if (value == dataGridView.Rows.Count)
					dataGridView.Rows[e.RowIndex].Cells[0].Value = value.ToString();
			}
        }

        /// <summary>
        /// A header click gives RowIndex -1. The delete handler then returns at its "&lt; 0" check.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            currentTableRow = e.RowIndex;
        }
        /// <summary>
        /// Zellenbearbeitung - Eingabe in einer Zelle wurde beendet
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The state is saved before the early return, so the finally block always restores the
            // value it found.
            bool oldState = updatingTable;

            // Fehlerabfangung
            try
            {
                // Abbruch, falls die Anzeige aktualisiert wird
                if (updatingTable)
                    return;

                // Flag zur Blockierung von Aktualisierungen setzen
                updatingTable = true;

                // Tabellenpointer auf das Datagrid-Objekt
                System.Windows.Forms.DataGridView dataGridView = sender as System.Windows.Forms.DataGridView;
                if (dataGridView == null)
                    return;

                // Übergeordnete Zeile auswählen
                System.Windows.Forms.DataGridViewRow dataRow = dataGridView.Rows[e.RowIndex];

                // Nur die Koordinatenspalten auswerten
                if (e.ColumnIndex == 1 || e.ColumnIndex == 2)
                {
                    // Only a result of Ok accepts the value. Anything else stores 0 and clears the
                    // cell.
                    TextCalculatorResult calculatorResult = TextCalculatorResult.Undefined;
                    switch (e.ColumnIndex)
                    {
                        // The cell text is evaluated as a formula and converted to the default
                        // unit. It is then written back formatted, so the cell shows the value as
                        // stored.
                        case 1:
                            // Wert auswerten
                            double value = TextCalculator.Calculate(dataRow.Cells[e.ColumnIndex].Value as string, out calculatorResult);

							// Default-Maßeinheit einrechnen
							value = localUnitCoordinate.GetDefaultValue(value);


                            // Falls kein Fehler auftritt, den Inhalt als Wert akzeptieren
                            if (calculatorResult == TextCalculatorResult.Ok)
                            {
                                // This needs a coords entry for the row. An index error or a null
                                // list is swallowed by the empty catch, and the flag is still
                                // restored.
                                this.coords[e.RowIndex].x = value;
                                // Übernommenen Wert in Zelle ändern
                                dataRow.Cells[e.ColumnIndex].Value = localUnitCoordinate.FormatValue(value, false, this.decimalDigits);
                            }
                            else
                            {
                                // Anderenfalls Null übernehmen und Inhalt der Zelle löschen
                                this.coords[e.RowIndex].x = 0;
                                // The cell is cleared, so an invalid input is not left on screen
                                // next to a stored 0.
                                dataRow.Cells[e.ColumnIndex].Value = "";
                            }
                            break;
                        // Same rule as column 1, for the y value.
                        case 2:
                            // Wert auswerten
                            double valueB = TextCalculator.Calculate(dataRow.Cells[e.ColumnIndex].Value as string, out calculatorResult);

							// Default-Maßeinheit einrechnen
							valueB = localUnitCoordinate.GetDefaultValue(valueB);

							// Falls kein Fehler auftritt, den Inhalt als Wert akzeptieren
							if (calculatorResult == TextCalculatorResult.Ok)
							{
								this.coords[e.RowIndex].y = valueB;
                                // Übernommenen Wert in Zelle ändern
                                dataRow.Cells[e.ColumnIndex].Value = localUnitCoordinate.FormatValue(valueB, false, this.decimalDigits);
							}
							else
							{
								// Anderenfalls Null übernehmen und Inhalt der Zelle löschen
								this.coords[e.RowIndex].y = 0;
								dataRow.Cells[e.ColumnIndex].Value = "";
							}
                            break;
                        default:
                            break;
                    }
                }
            }
            // Fehlerbehandlung
            catch
            {
            }
            finally
            {
                // Flag zur Blockierung von Aktualisierungen zurücksetzen
                updatingTable = oldState;
            }
        }
        #endregion TABLE EVENT HANDLING
        #region MEMBER
        /// <summary>
        /// Liste der 2D-Koordinaten, die im Steuerelement angezeigt bzw. bearbeitet werden soll.
        /// </summary>
        public List<Vector2> Coords
        {
            get { return this.coords; }
            // The setter keeps the caller's list without copying it. A null list gives an empty
            // table.
            set
            {
                this.coords = value;
                updateDisplayCoordinate();
            }
        }
        #endregion MEMBER

        private void btLineDelete_Click(object sender, EventArgs e)
        {
            bool oldState = this.updatingTable;

            // The flag stays set throughout, so Rows.RemoveAt and the change of CurrentCell do not
            // run the table handlers.
            try
            {
                // Status setzen
                this.updatingTable = true;

                // Check ob Element vorhanden ist    
                if (currentTableRow < 0)
                    return;
                // Bei letztem Element: currentTableRow an Größe anpassen.
                if (currentTableRow >= (this.dataGridView1.Rows.Count - 1))
                    currentTableRow = this.dataGridView1.Rows.Count - 1;
                // The index is clamped to the last point. For example, with 3 points and
                // currentTableRow 5 it becomes 2.
                if (currentTableRow >= (this.coords.Count - 1))
                    currentTableRow = this.coords.Count - 1;

                // Check ob Element vorhanden ist 
                if (currentTableRow < 0)
                    return;

                // Element löschen
                this.coords.RemoveAt(currentTableRow);

                // Tabelle updaten
                this.dataGridView1.Rows.RemoveAt(currentTableRow);
                // The grid is rebuilt from coords so the row numbers close up. Deleting row 2 of 4
                // leaves rows 1 to 3.
                updateDisplayCoordinate();

                // Falls kein Eintrag, dann minus setzen.
                if (currentTableRow >= (this.dataGridView1.Rows.Count - 1))
                    currentTableRow = this.dataGridView1.Rows.Count - 1;
                // The same clamping is applied after removal, so the selection lands on a row that
                // still exists.
                if (currentTableRow >= (this.coords.Count - 1))
                    currentTableRow = this.coords.Count - 1;

                // Check ob Element vorhanden ist 
                if (currentTableRow < 0)
                    return;

                // Anfangsreihe markiert.
                DataGridViewCell dataGridCell = this.dataGridView1.Rows[currentTableRow].Cells[1];
                // Setting CurrentCell raises CellEnter. That handler returns early because
                // updatingTable is still true, so the clamped currentTableRow is kept.
                this.dataGridView1.CurrentCell = dataGridCell;
            }
            catch
            {
            }
            finally
            {
                // Status zurücksetzen
                this.updatingTable = oldState;
            }
        }
    }
}
