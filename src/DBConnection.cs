using System;
using System.IO;

namespace OPL_CFG_Editor
{
    class DBConnection
    {
        /// <summary>
        /// Game_List.inf lies beside the program: the base folder of its AppDomain, which is also
        /// the test assembly's folder under a test host.
        /// </summary>
        public string getConnectionStr()
        {
            return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                   + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Game_List.inf");
        }//end getConnectionStr
    }//end DBConnection
}
