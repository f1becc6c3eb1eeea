/*
 * Builds a window for looking up games from the game list and editing each game's .cfg file in a
 * chosen folder. The grid is filled from cModule on load and by search. Clicking a row copies its
 * ID into the Game ID box and runs the same load as the Load button. Loading takes title and
 * region from cModule. Then, if ID.cfg exists in the CFG folder, it sets the eight mode boxes from
 * the Compatibility value and the device boxes from Device. Saving writes all four keys back
 * through CFGFile_IO, replacing any earlier line for each key.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace OPL_CFG_Editor
{
    class MainForm : Form
    {
        /// <summary>
        /// setGameInfo stores the game's title and region on this object, and btnLoad_Click reads
        /// them straight after the call.
        /// </summary>
        cModule c_Module = new cModule();
        CFGFile_IO c_CFG = new CFGFile_IO();

        /* Controls */
        internal DataGridView gridGames = new DataGridView();
        internal Label lblCount = new Label();
        internal TextBox txtSearch = new TextBox(), txtGameID = new TextBox(), txtTitle = new TextBox(),
                         txtRegion = new TextBox(), txtCFGFolder = new TextBox();
        internal Button btnSearch = new Button(), btnLoad = new Button(), btnSave = new Button();
        /// <summary>
        /// Index i stands for Mode i+1 and for bit i of the Compatibility value, lowest bit first.
        /// </summary>
        internal CheckBox[] chkMode = new CheckBox[8];
        internal CheckBox chkHDD = new CheckBox(), chkETH = new CheckBox(), chkUSB = new CheckBox();

        public MainForm()
        {
            this.Text = new ProgramInfo().getTitle();
            this.ClientSize = new Size(640, 400);
            addControl(txtSearch, "", 10, 10, 240);
            addControl(btnSearch, "Search", 260, 8, 80);
            addControl(gridGames, "", 10, 40, 330);
            gridGames.Height = 320;
            gridGames.ReadOnly = true;
            gridGames.AllowUserToAddRows = false;
            gridGames.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            addControl(lblCount, "", 10, 370, 330);
            addControl(new Label(), "Game ID", 360, 12, 70);
            addControl(txtGameID, "", 430, 10, 120);
            addControl(btnLoad, "Load", 560, 8, 70);
            addControl(new Label(), "Title", 360, 42, 70);
            addControl(txtTitle, "", 430, 40, 200);
            addControl(new Label(), "Region", 360, 72, 70);
            addControl(txtRegion, "", 430, 70, 200);
            for (int i = 0; i < chkMode.Length; i++)
            {
                chkMode[i] = new CheckBox();
                // Lays the boxes out in two columns of four: i / 4 picks the column and i % 4 the
                // row, so box 5 (Mode 6) sits at x 490, y 138.
                addControl(chkMode[i], "Mode " + (i + 1), 360 + i / 4 * 130, 110 + i % 4 * 28, 120);
            }
            addControl(chkHDD, "HDD", 360, 230, 80);
            addControl(chkETH, "ETH", 440, 230, 80);
            addControl(chkUSB, "USB", 520, 230, 80);
            addControl(new Label(), "CFG folder", 360, 272, 70);
            // Defaults to a CFG folder under the program's startup folder, which btnSave_Click
            // creates if it is missing.
            addControl(txtCFGFolder, Path.Combine(Application.StartupPath, "CFG"), 430, 270, 200);
            addControl(btnSave, "Save CFG", 530, 300, 100);

            this.Load += MainForm_Load;
            btnSearch.Click += btnSearch_Click;
            btnLoad.Click += btnLoad_Click;
            btnSave.Click += btnSave_Click;
            gridGames.CellClick += gridGames_CellClick;
        }//end MainForm

        private void addControl(Control control, string text, int x, int y, int width)
        {
            control.Text = text;
            control.Location = new Point(x, y);
            control.Width = width;
            this.Controls.Add(control);
        }//end addControl

        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                gridGames.DataSource = c_Module.LoadAllGames();
            }
            catch (Exception ex)
            {
                // LoadAllGames leaves its failures to the caller.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after the catch, so the count is shown even when filling the grid failed.
            lblCount.Text = "Games: " + c_Module.getGameTotalCount();
        }//end MainForm_Load

        private void btnSearch_Click(object sender, EventArgs e)
        {
            gridGames.DataSource = c_Module.searchGame(txtSearch.Text);
        }//end btnSearch_Click

        private void gridGames_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the column header report row index -1, which has no ID cell to read.
            if (e.RowIndex < 0)
                return;
            // Reads the ID column of the clicked row, then loads as if Load had been pressed.
            txtGameID.Text = gridGames.Rows[e.RowIndex].Cells["ID"].Value.ToString();
            btnLoad_Click(sender, e);
        }//end gridGames_CellClick

        private void btnLoad_Click(object sender, EventArgs e)
        {
            c_Module.setGameInfo(txtGameID.Text);
            txtTitle.Text = c_Module.title;
            txtRegion.Text = c_Module.region;

            string cfg_file = Path.Combine(txtCFGFolder.Text, txtGameID.Text + ".cfg");
            // With no file, the mode and device boxes keep whatever state they had before.
            if (!File.Exists(cfg_file))
                return;
            int mode, device;
            // An absent or non-numeric value leaves mode at 0, since TryParse sets 0 on failure.
            int.TryParse(c_CFG.readCFGValue(cfg_file, "Compatibility="), out mode);
            // Binary digits read lowest bit first: m1 is the first character
            string bits = c_Module.reverseString(c_Module.int_to_binary(mode).ToString());
            // Boxes past the last binary digit are cleared. For example, 34 gives "010001", which
            // checks Mode 2 and Mode 6 and clears Modes 1, 3 to 5, 7 and 8.
            for (int i = 0; i < chkMode.Length; i++)
                chkMode[i].Checked = i < bits.Length && c_Module.int_to_bool(bits[i]);

            int.TryParse(c_CFG.readCFGValue(cfg_file, "Device="), out device);
            // The first of the combinations, from no device up, that gives the saved code
            for (int d = 0; d < 8; d++)
            {
                // d takes HDD from bit 2, ETH from bit 1 and USB from bit 0. A saved 2 first
                // matches at d = 3 (ETH and USB), and 0 matches at d = 0 with every box cleared. A
                // code that no combination gives leaves the boxes unchanged.
                bool hdd = d / 4 == 1, eth = d / 2 % 2 == 1, usb = d % 2 == 1;
                if (c_Module.getDeviceCompatibility(hdd, eth, usb) == device)
                {
                    chkHDD.Checked = hdd;
                    chkETH.Checked = eth;
                    chkUSB.Checked = usb;
                    break;
                }
            }
        }//end btnLoad_Click

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Does nothing if the folder already exists.
            Directory.CreateDirectory(txtCFGFolder.Text);
            string cfg_file = Path.Combine(txtCFGFolder.Text, txtGameID.Text + ".cfg");
            // delete_cfg_line opens the file, so a new file is created first.
            File.AppendAllText(cfg_file, "");
            // Each key is deleted and appended in turn, so resaving a file that holds all four
            // keys moves Title to the end, then Region, Compatibility and Device after it, ending
            // in the original order.
            saveCFGValue(cfg_file, "Title=", txtTitle.Text);
            saveCFGValue(cfg_file, "Region=", txtRegion.Text);
            // Modes 2 and 6 checked give 2 + 32 = 34.
            saveCFGValue(cfg_file, "Compatibility=", c_Module.getCompatibilityMode(chkMode[0].Checked,
                         chkMode[1].Checked, chkMode[2].Checked, chkMode[3].Checked, chkMode[4].Checked,
                         chkMode[5].Checked, chkMode[6].Checked, chkMode[7].Checked).ToString());
            // ETH and USB checked, for example, save Device=2.
            saveCFGValue(cfg_file, "Device=", c_Module.getDeviceCompatibility(chkHDD.Checked,
                         chkETH.Checked, chkUSB.Checked).ToString());
        }//end btnSave_Click

        private void saveCFGValue(string cfg_file, string starts_with, string value)
        {
            // writeCFG appends, so the old line goes first.
            c_CFG.delete_cfg_line(cfg_file, starts_with);
            c_CFG.writeCFG(cfg_file, starts_with, value);
        }//end saveCFGValue
    }//end MainForm
}
