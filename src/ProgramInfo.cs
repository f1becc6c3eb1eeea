using System;
using System.Text;

namespace OPL_CFG_Editor
{
    class ProgramInfo
    {
        /* Program Titles & Info */
        public string prog_name = "OPL Game CFG Editor";
        public string prog_desc = "CFG Editor/Maker";
        public string version = "2.2";
        public DateTime build_date = new DateTime(2013, 05, 23);
        public DateTime last_build_date = new DateTime(2014, 01, 20);
        public string author = "John Sample";
        public string aka = "SampleDev";
        public string company_name = "Sample Studio";
        public string email = "author@mail.example";
        public string web = "http://psx-scene.com/";
        public string orig_dl_page = "http://psx-scene.com/forums/f150/opl-cfg-maker-ui-106837/";
        /* Methods */
        public string getTitle()
        {
            return prog_name + " v" + version + " | " + aka + 
                   " © " + getCopyrightYear();
        }
        public string getCopyrightYear()
        {
            string year;
            int cur_year = DateTime.Now.Year,
                build_year = last_build_date.Year;
            
            // A single year is shown when the last build year is the current year or later, as
            // with a clock set back. Otherwise the result is the range "build year - current
            // year".
            if(build_year >= cur_year)
                year = build_year.ToString();
            else
                year = build_year.ToString() + " - " + cur_year.ToString();
            
            return year;
        }
    }
    class base64Cryptor
    {
        public string encoder(string sData)
        {
            try
            {
                Byte[] encData_byte = System.Text.Encoding.UTF8.GetBytes(sData);
                return Convert.ToBase64String(encData_byte);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception. Its message is the prefix directly
                // followed by the original message, and the original exception is not attached.
                throw new Exception("Error in base64Encode" + ex.Message);
            }
        }
        public string decoder(string sData)
        {
            System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
            System.Text.Decoder utf8Decode = encoder.GetDecoder();
            // Invalid Base64 throws here and is not caught in this method. The decoder then counts
            // the characters the UTF-8 bytes produce and fills an array of exactly that size.
            Byte[] todecode_byte = Convert.FromBase64String(sData);
            int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
            char[] decoded_char = new char[charCount];
            utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
            return new String(decoded_char);
        }
    }
}
