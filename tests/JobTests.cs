/*
 * Checks cModule against a game list of five entries: lookup by ID, count, search and
 * title-ordered listing. It also checks the bit encoding of compatibility modes, the device codes,
 * writing, reading and deleting CFG lines, the title text and a base64 round trip.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace OPL_CFG_Editor.Tests
{
    public class JobTests
    {
        cModule c_Module = new cModule();

        [Fact]
        public void setGameInfo_finds_a_typed_ID_and_clears_for_an_unknown_one()
        {
            c_Module.setGameInfo("SLUS_123.45");
            Assert.Equal("Star Racer", c_Module.title);
            Assert.Equal("NTSC-U", c_Module.region);

            // An unknown ID clears both fields rather than keeping the previous game's values.
            c_Module.setGameInfo("SLUS_999.99");
            Assert.Equal("", c_Module.title);
            Assert.Equal("", c_Module.region);
        }

        [Fact]
        public void getGameTotalCount_counts_the_games()
        {
            Assert.Equal(5, c_Module.getGameTotalCount());
        }

        [Fact]
        public void searchGame_matches_an_ID_or_a_title_fragment()
        {
            // An exact ID yields a single row.
            DataTable by_id = c_Module.searchGame("SCPS_100.02");
            Assert.Equal("Moon Garden", ((DataRow)Assert.Single(by_id.Rows))["TITLE"]);

            // Lowercase "star" finds titles starting with "Star", so the match ignores case here,
            // and the rows come back in title order.
            DataTable by_title = c_Module.searchGame("star");
            Assert.Equal(new[] { "Star Harbor Tycoon", "Star Racer" },
                         new[] { by_title.Rows[0]["TITLE"], by_title.Rows[1]["TITLE"] });
        }

        [Fact]
        public void LoadAllGames_lists_every_game_in_title_order()
        {
            DataTable table = c_Module.LoadAllGames();
            Assert.Equal(5, table.Rows.Count);
            // A strictly smaller ordinal comparison for each neighbouring pair means the titles
            // ascend with no duplicates.
            for (int i = 1; i < table.Rows.Count; i++)
                Assert.True(string.CompareOrdinal((string)table.Rows[i - 1]["TITLE"], (string)table.Rows[i]["TITLE"]) < 0);
        }

        [Fact]
        public void compatibility_mode_is_made_and_read_back_bit_by_bit()
        {
            // Mode 1 is worth 1 and Mode 6 is worth 32, so 1 + 32 = 33.
            Assert.Equal(33, c_Module.getCompatibilityMode(true, false, false, false, false, true, false, false));
            // Mode 2 is worth 2, so 2 + 32 = 34.
            int mode = c_Module.getCompatibilityMode(false, true, false, false, false, true, false, false);
            Assert.Equal(34, mode);

            // Reversing the binary digits of 34 puts the lowest bit first, so index 1 holds the
            // '1' for Mode 2.
            string bits = c_Module.reverseString(c_Module.int_to_binary(mode).ToString());
            Assert.Equal("010001", bits);
            Assert.False(c_Module.int_to_bool(bits[0]));
            Assert.True(c_Module.int_to_bool(bits[1]));
        }

        [Fact]
        public void getDeviceCompatibility_gives_codes_only_to_supported_combinations()
        {
            Assert.Equal(1, c_Module.getDeviceCompatibility(false, false, true));
            Assert.Equal(2, c_Module.getDeviceCompatibility(false, true, true));
            Assert.Equal(3, c_Module.getDeviceCompatibility(true, false, true));
            Assert.Equal(4, c_Module.getDeviceCompatibility(true, true, false));
            Assert.Equal(5, c_Module.getDeviceCompatibility(false, true, false));
            Assert.Equal(6, c_Module.getDeviceCompatibility(true, true, true));
            // HDD alone and no device at all both give 0, the same code.
            Assert.Equal(0, c_Module.getDeviceCompatibility(true, false, false));
            Assert.Equal(0, c_Module.getDeviceCompatibility(false, false, false));
        }

        [Fact]
        public void CFG_lines_are_written_read_and_deleted()
        {
            CFGFile_IO c_CFG = new CFGFile_IO();
            // GetTempFileName creates an empty file, so writeCFG appends to an existing file.
            string file = Path.GetTempFileName();
            Assert.True(c_CFG.writeCFG(file, "Title=", "Star Racer"));
            Assert.True(c_CFG.writeCFG(file, "Device=", "2"));
            Assert.Equal("Star Racer", c_CFG.readCFGValue(file, "Title="));

            // Deleting one key leaves the other key's line in place.
            c_CFG.delete_cfg_line(file, "Title=");
            Assert.Equal("", c_CFG.readCFGValue(file, "Title="));
            Assert.Equal(new[] { "Device=2" }, File.ReadAllLines(file));
            File.Delete(file);
        }

        [Fact]
        public void getTitle_names_the_program_and_its_copyright_years()
        {
            string title = new ProgramInfo().getTitle();
            // The closing year is the current one, so the expected text is built from
            // DateTime.Now.
            Assert.Equal("OPL Game CFG Editor v2.2 | SampleDev © 2014 - " + DateTime.Now.Year, title);
        }

        [Fact]
        public void base64Cryptor_round_trips_non_ASCII_text()
        {
            base64Cryptor cryptor = new base64Cryptor();
            string encoded = cryptor.encoder("Überspiel ©");
            // The encoding is standard base64 of the UTF-8 bytes, so non-ASCII characters survive.
            Assert.Equal(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("Überspiel ©")), encoded);
            Assert.Equal("Überspiel ©", cryptor.decoder(encoded));
        }
    }
}
