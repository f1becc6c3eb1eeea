/*
 * Drives the real form end to end: load, tick boxes, save twice, change the boxes, then load
 * again. It checks that the boxes come back from the file and that the file holds one line per
 * key.
 */
using System.IO;
using Xunit;

namespace OPL_CFG_Editor.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void a_saved_CFG_comes_back_on_load()
        {
            // A random folder that does not yet exist, so saving must create it.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            using (MainForm form = new MainForm())
            {
                // Showing the form raises Load, which fills the grid and the count label.
                form.Show();
                Assert.Equal("Games: 5", form.lblCount.Text);
                form.txtCFGFolder.Text = folder;
                form.txtGameID.Text = "SLUS_123.45";
                // No CFG file exists yet, so only the title and region are filled.
                form.btnLoad.PerformClick();
                form.chkMode[1].Checked = true;
                form.chkMode[5].Checked = true;
                form.chkETH.Checked = true;
                form.chkUSB.Checked = true;
                form.btnSave.PerformClick();
                // A second save must still leave exactly one line per key, in the same order.
                form.btnSave.PerformClick();

                form.chkMode[1].Checked = false;
                // HDD must be cleared on reload, because the saved Device=2 matches ETH with USB.
                form.chkHDD.Checked = true;
                form.txtTitle.Text = "";
                form.btnLoad.PerformClick();
                Assert.Equal("Star Racer", form.txtTitle.Text);
                for (int i = 0; i < form.chkMode.Length; i++)
                    Assert.Equal(i == 1 || i == 5, form.chkMode[i].Checked);
                Assert.False(form.chkHDD.Checked);
                Assert.True(form.chkETH.Checked && form.chkUSB.Checked);
            }
            Assert.Equal(new[] { "Title=Star Racer", "Region=NTSC-U", "Compatibility=34", "Device=2" },
                         File.ReadAllLines(Path.Combine(folder, "SLUS_123.45.cfg")));
            Directory.Delete(folder, true);
        }
    }
}
