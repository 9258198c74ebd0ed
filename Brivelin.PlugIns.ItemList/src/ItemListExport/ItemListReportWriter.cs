/*
 * Builds the item-list table from the collected objects and hands it to the base report writer.
 * The first column counts occurrences. The remaining columns are either five built-in ones or a
 * copy of the data file's columns, whose first column holds the file name to match against. Each
 * mesh object is looked up by its file name: a repeat raises the count of the existing row, while
 * a new name adds a row filled from the matching data-file line or from the file name. An empty
 * name column is then filled from the file's info chunk or, failing that, from the file name.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.PlugIns.ItemList;
using Brivelin.CyCore;
using Brivelin.CyVisu.Files;
using Brivelin.CyCore.Export;
using Application = System.Windows.Forms.Application;
using ResourceHelper = Brivelin.PlugIns.ItemList.ResourceHelper;

namespace ItemListExport
{
    class ItemListReportWriter : AECReportWriter
    {
        private BaseObjectCollList biblioBase;
        private ItemListReportData itemListReportData;

        public ItemListReportWriter(BaseObjectCollList objects, ItemListReportData itemListReportData)
            : base(itemListReportData)
        {
            this.biblioBase = objects;
            this.itemListReportData = itemListReportData;
        }

        public override ExportError Write(ExportMode exportMode)
        {

            // Only Overwrite asks for a target file; other modes go straight to building the
            // table.
            if (exportMode == ExportMode.Overwrite)
            {
                if (!this.GetExportFile())
                {
                    return ExportError.UserAbort;
                }
            }

            System.Data.DataTable dataDocument;
            DataRow[] dataDocRows = new DataRow[0];
            
            string fileName = Application.ExecutablePath;

            try
            {
                fileName = Path.GetDirectoryName(fileName);
                // A rooted DataFile, like the default one, comes back unchanged from Path.Combine;
                // a relative name resolves against the executable's folder.
                fileName = Path.Combine(fileName, this.itemListReportData.DataFile);
                dataDocument = new CsvTableReader(fileName).Read();
            }
            catch
            {
                return ExportError.FileOpenError;
            }

            this.exportTable = new System.Data.DataTable();            

            // Spalte Pos.-Nr.
            System.Data.DataColumn columnPosNr;
            columnPosNr = new System.Data.DataColumn(ResourceHelper.GetString("strNumber"), typeof(int));
            this.exportTable.Columns.Add(columnPosNr);

            // CsvTableReader returns a table with no columns when the file cannot be read, so this
            // branch also covers a missing data file.
            if (dataDocument.Columns.Count == 0)
            {                          
                // Spalte Dateiname
                System.Data.DataColumn columnFileName;
                columnFileName = new System.Data.DataColumn(ResourceHelper.GetString("strColunmFileName"), typeof(string));
                this.exportTable.Columns.Add(columnFileName);

                // Spalte Artikel-Name
                System.Data.DataColumn columnArticleName;
                columnArticleName = new System.Data.DataColumn(ResourceHelper.GetString("strColumnName"), typeof(string));
                this.exportTable.Columns.Add(columnArticleName);

                // Spalte Artikelnr
                System.Data.DataColumn columnArticleNumber;
                columnArticleNumber = new System.Data.DataColumn(ResourceHelper.GetString("strColunmArticleNumber"), typeof(string));
                this.exportTable.Columns.Add(columnArticleNumber);

                // Spalte Artikel-Beschreibung
                System.Data.DataColumn columnArticleDescr;
                columnArticleDescr = new System.Data.DataColumn(ResourceHelper.GetString("strColumnDescr"), typeof(string));
                this.exportTable.Columns.Add(columnArticleDescr);

                // Spalte Preis
                System.Data.DataColumn columnPrice;
                columnPrice = new System.Data.DataColumn(ResourceHelper.GetString("strColumnPrice"), typeof(double));
                this.exportTable.Columns.Add(columnPrice);
            }
            else
            {
                // Copied column by column so names and types match and data-file rows can be
                // copied by index, shifted one place to the right.
                foreach (DataColumn col in dataDocument.Columns)
                {
                    this.exportTable.Columns.Add(new DataColumn(col.ColumnName, col.DataType));
                }
            }

            //Kopfzeile
            System.Data.DataRow headerRow;
            foreach (BaseObject baseObj in biblioBase)
            {
                BMeshObject meshObj = baseObj as BMeshObject;

                if (meshObj != null)
                {
                    MeshObjectProperties prop = baseObj.Properties.GetTypedObject(typeof(MeshObjectProperties)) as MeshObjectProperties;
                    // Reset for each object so that a previous object's match is not reused.
                    dataDocRows = new DataRow[0];

                    if (dataDocument.Columns.Count > 0 && prop != null)
                    {
                        string selectFileName;
                        // Single quotes are doubled for the Select filter syntax: a file named
                        // shelf's.obj becomes 'shelf''s.obj'.
                        selectFileName = dataDocument.Columns[0].ColumnName + " = '" + System.IO.Path.GetFileName(prop.FileName).Replace("'", "''") + "'";
                        dataDocRows = dataDocument.Select(selectFileName);
                    }

                    // Duplikate prüfen
                    bool hit = false;

                    if (prop != null)  //prüfen ob vorhanden
                    {
                        string selectDuplicate;
                        // Column 1 holds the file name in both layouts, so a second object from
                        // the same file finds the row added for the first one.
                        selectDuplicate = this.exportTable.Columns[1].ColumnName + " = '" + System.IO.Path.GetFileName(prop.FileName).Replace("'", "''") + "'";

                        DataRow[] dataRows;
                        dataRows = this.exportTable.Select(selectDuplicate);

                        // A row is created only when no match exists, so each file name gets at
                        // most one row; three objects from one file give a single row with count
                        // 3.
                        if (dataRows.Length == 1)
                        {
                            dataRows[0][0] = Convert.ToInt32(dataRows[0][0]) + 1;
                            hit = true; //Treffer
                        }
                    }

                    if (!hit)
                    {
                        //neue Zeile einfügen
                        headerRow = this.exportTable.NewRow();

                        // The count starts at 1 and is raised by later duplicates.
                        headerRow[0] = 1;
                        if (dataDocRows.Length > 0)
                        {
                            for (int i = 0; i < dataDocument.Columns.Count; i++)
                            {
                                // Copies only the first matching data-file line; further lines
                                // with the same file name are ignored.
                                headerRow[i + 1] = dataDocRows[0][i];
                            }
                        }
                        else
                        {
                            if (prop != null)
                            {
                                headerRow[1] = System.IO.Path.GetFileName(prop.FileName); /*Dateiname*/
                            }
                        }


                        // DBNull and an empty string both give an empty ToString, so unset or
                        // blank name cells trigger the fallbacks below.
                        if (headerRow[2].ToString() == string.Empty)
                        {
                            // Versuche Artikelname zu ermitteln
                            if (prop != null && prop.ObjectInfo != null)
                            {
                                    // There is no break, so if several info chunks decode, the
                                    // last one's Product is kept.
                                    foreach (FileChunk chunk in prop.ObjectInfo)
                                    {
                                        if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
                                        {
                                            CygFileInfo cygFileInfo = CygFile.DecodeInfoChunk(chunk);
                                            if (cygFileInfo != null)
                                            {
                                                headerRow[2] = cygFileInfo.Product;

                                            }
                                        }
                                    }
                            }

                            // Dateiname als Artikelname benutzen
                            if (headerRow[2].ToString() == string.Empty && prop != null)
                            {
                                headerRow[2] = System.IO.Path.GetFileName(prop.FileName);
                            }
                        }                           
                        this.exportTable.Rows.Add(headerRow);
                    }

                }
            }

            // Checked after the loop: an empty object list shows a message and reports
            // FileOpenError, while a non-empty list without mesh objects goes on with a table that
            // has no rows.
            if (biblioBase.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("strNoObject"));
                return ExportError.FileOpenError;
            }

            // The base writer produces the output from the exportTable filled above.
            return base.Write(exportMode);
        }

        public override ReportData Props
        {
            get { return itemListReportData; }
        }

    }
}
