/*
 * Looks up games in the GAME_MASTER table over an OLE DB connection whose string comes from
 * DBConnection. It also turns option flags into integer codes. Game IDs pass through
 * getFinalGameID before matching, so "ABCD_123.45" is matched as "ABCD12345". setGameInfo fills
 * the shared title and region fields, while the search and load methods return DataTables. The
 * remaining helpers build a mode bitmask or device code and handle binary digit strings.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace OPL_CFG_Editor
{
    class cModule
    {
        /* Variables */
        public string title, region;

        /* Game Database Connection */
        DBConnection c_DBCon = new DBConnection();

        /* Methods */
        public void setGameInfo(String game_id)
        {
            // Both fields are cleared first, so a missing ID or a failed query leaves empty
            // strings rather than the previous game's values.
            this.title = "";
            this.region = "";

            string cmdText = "SELECT TITLE, REGION FROM GAME_MASTER "
                             + "WHERE ID = ?";
            string final_id = getFinalGameID(game_id);

            string cs = c_DBCon.getConnectionStr();
            OleDbDataReader reader = null;
            OleDbConnection conn = new OleDbConnection(cs);
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            // OLE DB binds "?" placeholders by position, not by the parameter name. If several
            // rows match, the last one read wins.
            cmd.Parameters.AddWithValue("@ID", final_id);
            try
            {
                conn.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    this.title = reader[0].ToString();
                    this.region = reader[1].ToString();
                }
                reader.Close();
                cmd.Dispose();
                conn.Close();
            }
            catch
            {
                // Any error is swallowed and the fields stay empty. reader is still null if Open
                // or ExecuteReader failed, which is why it is checked.
                if (reader != null)
                    reader.Close();
                cmd.Dispose();
                conn.Close();
                return;
            }
        }

        public int getGameTotalCount()
        {
            int total = 0;

            string cmdText = "SELECT COUNT(ID) FROM GAME_MASTER";

            string cs = c_DBCon.getConnectionStr();
            OleDbDataReader reader;
            OleDbConnection conn = new OleDbConnection(cs);
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            try
            {
                conn.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    total = Convert.ToInt32(reader[0]);
                }
                reader.Close();
                cmd.Dispose();
                conn.Close();
            }
            catch
            {
                // A failure returns the initial 0, so callers cannot tell a failed query from an
                // empty table.
                cmd.Dispose();
                conn.Close();
                return total;
            }

            return total;
        }

        public DataTable searchGame(string keyword)
        {
            DataTable table = new DataTable();

            string cmdText = "SELECT * FROM GAME_MASTER WHERE ID = ? OR TITLE LIKE ? ORDER BY TITLE";
            // The ID parameter gets the normalized keyword, but the title pattern keeps the raw
            // keyword. So "AB_12" matches ID "AB12" or a title containing the raw text. The
            // parameters must be added in the order of the "?" marks.
            string final_id = getFinalGameID(keyword);
            string pattern = "%" + keyword + "%";

            string cs = c_DBCon.getConnectionStr();
            OleDbConnection conn = new OleDbConnection(cs);
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            cmd.Parameters.AddWithValue("@ID", final_id);
            cmd.Parameters.AddWithValue("@TITLE", pattern);
            try
            {
                conn.Open();
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(cmd);
                dataAdapter.Fill(table);
                dataAdapter.Dispose();
                cmd.Dispose();
                conn.Close();
            }
            catch
            {
                cmd.Dispose();
                conn.Close();
                // On any failure, a message box is shown and the empty table is returned.
                MessageBox.Show("Game_List.inf not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return table;
        }

        public DataTable LoadAllGames()
        {
            DataTable table = new DataTable();

            string cmdText = "SELECT * FROM GAME_MASTER ORDER BY TITLE";

            string cs = c_DBCon.getConnectionStr();
            OleDbConnection conn = new OleDbConnection(cs);
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            // Open runs outside the try, so a connection failure reaches the caller directly. A
            // Fill failure closes the connection and rethrows.
            conn.Open();
            OleDbDataAdapter dataAdapter = new OleDbDataAdapter(cmd);
            try
            {
                dataAdapter.Fill(table);
            }
            catch
            {
                cmd.Dispose();
                conn.Close();
                throw;
            }
            dataAdapter.Dispose();
            cmd.Dispose();
            conn.Close();

            return table;
        }

        public int getCompatibilityMode(bool m1, bool m2, bool m3, bool m4, bool m5, bool m6, bool m7, bool m8)
        {
            /* 8 digit binary for compatibility mode computation */
            int mode = 0;
            // Each flag sets one bit. For example, m1, m3 and m6 give 1 + 4 + 32 = 37, and all
            // eight give 255.
            if (m1) mode += 1;   // shift 1
            if (m2) mode += 2;   // beta 2
            if (m3) mode += 4;   // update 4
            if (m4) mode += 8;   // 3k blk fix 8
            if (m5) mode += 16;  // num 16
            if (m6) mode += 32;  // 60hz 32
            if (m7) mode += 64;  // 192 mpeg 64
            if (m8) mode += 128; // RC3 128
            return mode;
        }

        public int getDeviceCompatibility(bool hdd, bool eth, bool usb)
        {
            // At most one case can match, and the codes do not follow bit order. No devices, or
            // HDD alone, fall through to 0.
            int choice = 0;
            //eth + hdd + usb
            if ((hdd == false) && (eth == false) && (usb == true))
                choice = 1; //USB
            if ((hdd == false) && (eth == true) && (usb == false))
                choice = 5; //SMB
            if ((hdd == false) && (eth == true) && (usb == true))
                choice = 2; //USB + SMB
            if ((hdd == true) && (eth == false) && (usb == true))
                choice = 3; //USB + HDD
            if ((hdd == true) && (eth == true) && (usb == false))
                choice = 4; //SMB + HDD
            if ((hdd == true) && (eth == true) && (usb == true))
                choice = 6; //ALL
            return choice;
        }

        public int int_to_binary(int value)
        {
            // Writes the value's base-2 digits and reads them back as a decimal number, so 37
            // becomes "100101" and then 100101. Values up to 1023 fit. From 1024 the digit string
            // is too large and Convert.ToInt32 throws OverflowException, as it does for any
            // negative value.
            return Convert.ToInt32(Convert.ToString(value, 2));
        }

        public string reverseString(string s) //Reverse a String
        {
            char[] charArray = s.ToCharArray();
            // Reversing a binary string puts the lowest bit first: "100101" becomes "101001", so
            // index 0 holds the bit worth 1.
            Array.Reverse(charArray);
            return new string(charArray);
        }

        public bool int_to_bool(char value)
        {
            // Only the character '1' gives true; '0' and every other character give false.
            if (value == '1')
                return true;
            return false;
        }

        public string getFinalGameID(string game_id)
        {
            // Removes every underscore and dot but keeps case, spaces and other characters. A null
            // ID throws here.
            game_id = game_id.Replace("_", "");
            game_id = game_id.Replace(".", "");
            return game_id;
        }
    }
}
