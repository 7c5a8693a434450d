using System.IO;
using System.Text;
using System.Data;
using BradeVel.Drivers.ROC_ETIP;

namespace BradeVel.Drivers.ROC_ETIP {
    /// <summary>
    /// CSV class
    /// </summary>
    public class CSV
    {
        /// <summary>
		/// Reads CSV text from the stream into a table.
		/// </summary>
		/// <param name="stream">stream holding the CSV text</param>
		/// <param name="cSeparator">separate</param>
		/// <param name="usModel">model index; it selects the number of columns of the table.</param>
		/// <returns>CSV of table data form，type stored in class is System.Data.DataTable.</returns>
        public static DataTable SetDataTable(StreamReader stream, char cSeparator, ushort usModel) {
            // Model 5 gives 16 columns and every other model gives 8. The static count is set
            // again on each call before it is used.
            if (usModel == 5) {
                lMaxColumn = 16;
            } else {
                lMaxColumn = 8;
            }
            string text = stream.ReadToEnd();
            DataTable csvDataTable = new DataTable();
            DataColumn column;
            for (int col = 0; col < lMaxColumn; col++)
            {
                column = new DataColumn();
                csvDataTable.Columns.Add(column);
            }

            DataRow row = csvDataTable.NewRow();
            // isFindquote means the parser is inside a quoted value. isFindquote2 means a quote
            // was just seen there; that quote is either the closing one or the first half of a
            // doubled "".
            bool isFindquote = false;
            bool isFindquote2 = false;
            bool isFindCRLF = false;
            int line = 0;
            StringBuilder valueData = new StringBuilder();

            foreach (char theChar in text)
            {
                // Confirmation of before \r code.
                if (isFindCRLF && theChar != '\n')
                {
                    isFindCRLF = false;
                }
                // Confirmation of \" code.
                if (isFindquote) 
                {
                    // A quote followed by any other character closes the quoted value.
                    if (isFindquote2 && theChar != '"') 
                    {
                        isFindquote = false;
                        isFindquote2 = false;
                    }
                }
				
                // Confirmation of \" code.
                if (theChar == '\"') 
                {
                    if (!isFindquote) 
                    {
                        isFindquote = true;
                    } 
                    else if (!isFindquote2) 
                    {
                        isFindquote2 = true;
                    } 
                    else 
                    {
                        // A doubled quote inside a quoted value yields one literal quote, so
                        // "a""b" becomes a"b.
                        valueData.Append(theChar);
                        isFindquote2 = false;
                    }
                }
                // Inside a quoted value.
                else if(isFindquote)
                {
                    // When detect \n, replace to \r\n.
                    if(theChar == '\n')
                    {
                        // Inside quotes, both \n and \r\n are stored as \r\n and a lone \r is
                        // dropped. Separators in this state stay part of the value.
                        valueData.Append("\r\n");
                    }
                    else if(theChar != '\r')
                    {
                        valueData.Append(theChar);
                    }
                }				
                // Confirmation of \r\n code at the usual time.
                else if(theChar == '\r')
                {
                    // Outside quotes a row ends only on \r\n. A bare \r or a bare \n is dropped
                    // and never ends the row.
                    isFindCRLF = true;
                }
                else if(theChar == '\n')
                {
                    if(isFindCRLF)
                    {
                        // Values beyond the last column are discarded. The last value of a row is
                        // stored even when it is empty.
                        if(line != lMaxColumn)
                        {
                            row[line] = valueData.ToString();
                            line++;
                        }
                        // If does not store to the last Column, initialize other Columns.
                        for(int i = line; i < lMaxColumn; i++)
                        {
                            row[i] = null;
                        }
                        csvDataTable.Rows.Add(row);
                        row = csvDataTable.NewRow();
                        valueData = new StringBuilder();
                        line = 0;
                        isFindquote = false;
                        isFindquote2 = false;
                        isFindCRLF = false;
                    }
                }
                // Confirmation of the word separating code.
                else if (theChar == cSeparator) 
                {
                    if(line == lMaxColumn)
                    {
                        continue;
                    }
                    // An empty field followed by a separator becomes null rather than "".
                    if(valueData.ToString() == "")
                    {
                        row[line] = null;
                    }
                    else
                    {
                        row[line] = valueData.ToString();
                    }
                    valueData = new StringBuilder();
                    line++;
                } 
                // The usual character.
                else
                {
                    valueData.Append(theChar);
                }
            }
            // The last row without a line break.
            if(line != 0 || valueData.Length != 0)
            {
                if(line != lMaxColumn)
                {
                    row[line] = valueData.ToString();
                }
                csvDataTable.Rows.Add(row);
            }
            return csvDataTable;
        }

        private static int lMaxColumn = 8;
    }
}
