/*
 * Keeps settings as text lines made of a prefix followed by its value: it reads the first matching
 * line, appends new lines, and removes lines by copying the file. Writing only appends, so
 * changing a key needs delete_cfg_line before writeCFG.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace OPL_CFG_Editor
{
    class CFGFile_IO
    {
        public string readCFGValue(string file_path, string starts_with)
        {
            string input_value = "";
            string line = "";
            StreamReader varRdr = new StreamReader(file_path);
            while ((line = varRdr.ReadLine()) != null)
            {
                if (line.StartsWith(starts_with))
                {
                    // For example, prefix "Port=" on the line "Port=80" gives "80"; if no line
                    // matches, the result stays "".
                    input_value = line.Remove(0, starts_with.Length);
                    break;
                }
            }
            varRdr.Close();
            return input_value;
        }//end readCFGValue

        public bool writeCFG(string file_path, string starts_with, string value)
        {
            try
            {
                // The true argument appends to the file, creating it if it is absent.
                StreamWriter varWrtr = new StreamWriter(file_path, true);
                varWrtr.WriteLine(starts_with + value);
                varWrtr.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }//end writeCFG

        public void delete_cfg_line(string file_path, string starts_with)
        {
            string line = "";
            StreamReader varRdr = new StreamReader(file_path);
            StreamWriter varWrtr = new StreamWriter(file_path + ".tmp");
            while ((line = varRdr.ReadLine()) != null)
            {
                // Drops every matching line, not just the first; an empty prefix drops all lines.
                if (line.StartsWith(starts_with))
                { }

                else
                    varWrtr.WriteLine(line);
            }
            varRdr.Close();
            varWrtr.Close();
            // Both streams are closed first so the file can be replaced by the temporary copy.
            File.Delete(file_path);
            File.Move(file_path + ".tmp", file_path);
        }//end delete_cfg_line
    }//end CFGFile_IO
}
