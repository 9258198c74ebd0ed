/*
 * Reads a semicolon-separated text file into a DataTable: the first line names the columns and
 * sets their types, and every later line becomes a row. Any exception is shown in a message box
 * and the table built so far is returned. A missing or empty file therefore yields a table with no
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace ItemListExport
{
    class CsvTableReader
    {
        private string dataFile = string.Empty;
        public CsvTableReader(string fileName)
        {
            this.dataFile = fileName;
    	}

        public DataTable Read()
        {
            DataTable exportTable = new DataTable();
	        try
	        {
		        FileInfo fileInfo = new FileInfo(this.dataFile);
		        Stream streamSource = fileInfo.OpenRead();
		        // Encoding.Default follows the platform's default code page, so the file is read
		        // in that encoding.
		        Encoding encoding = Encoding.Default;
        		
		        using (StreamReader sr = new StreamReader(streamSource, encoding))
		        {
			        string line = sr.ReadLine();

			        //Header
			        string[] headerItems = line.Split(';');
        			
			        for (int i = 0; i < headerItems.Length; i++)
			        {
				        string column = headerItems[i];
				        Type colType = typeof(string);
				        // Header prefixes pick the type: "#Count" gives an Int32 column named
				        // Count, "#.#Price" a double column named Price, and anything else a
				        // string column.
				        if (column.StartsWith("#"))
				        {
					        column = column.Remove(0, 1);
					        // Names shorter than two characters after "#" give an Int32 column.
					        if (column.StartsWith(".#", StringComparison.Ordinal))
					        {
						        colType = typeof(double);
						        column = column.Remove(0, 2);
					        }
					        else
					        {
						        colType = typeof(Int32);
					        }
				        }
        				
				        DataColumn dataColumn = new DataColumn(column, colType);
				        exportTable.Columns.Add(dataColumn);
			        }

			        //ReadLine returns null if the current character is -1
                    while ((line = sr.ReadLine()) != null)
			        {
				        string[] items = line.Split(';');

				        DataRow datarow = exportTable.NewRow();
				
				        // Fields past the last header column are ignored; a short line leaves its
				        // trailing columns null.
				        for (int i = 0; i < items.Length; i++)
				        {
					        if (i <= exportTable.Columns.Count - 1)
					        {
						        try
						        {
							        if (exportTable.Columns[i].DataType == typeof(Int32) )
							        {
								        if (items[i] != string.Empty)
									        datarow[i] = Convert.ToInt64(items[i]);
								        else
									        datarow[i] = 0;
							        }
							        if (exportTable.Columns[i].DataType == typeof(double))
							        {
								        if (items[i] != string.Empty)
									        datarow[i] = Convert.ToDouble(items[i]);
								        else
									        datarow[i] = 0;
							        }
						        }
						        catch 
						        {
							        datarow[i] = -1;
						        }
						        if (exportTable.Columns[i].DataType == typeof(string))
						        {
							        datarow[i] = items[i];
						        }
					        }
				        }
				        exportTable.Rows.Add(datarow);
			        }
		        }
	        }
	        catch (Exception ex)
	        {
		        MessageBox.Show(ex.Message);
	        }
	        return exportTable;
        }

    }
}
