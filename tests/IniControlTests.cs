/*
 * Checks the INI helper: reading a missing file, section or key yields an empty string, and
 * section and key names match regardless of case. Writing creates the file, adds each new section
 * and key in first-write order, and replaces an existing key's value in place.
 */
using System.IO;
using dravalio.schoolmaster.inicls;
using Xunit;

namespace Tests
{
    public class IniControlTests : InScratch
    {
        [Fact]
        public void MissingFileSectionOrKeyReadsAsEmpty()
        {
            Assert.Equal("", IniControl.getIni(@".\nofile.ini", "login", "ayear"));
            File.WriteAllText("usd.ini", "[login]\nayear=3\n");
            Assert.Equal("", IniControl.getIni(@".\usd.ini", "setting", "ayear"));
            Assert.Equal("", IniControl.getIni(@".\usd.ini", "login", "aban"));
            // The names here are upper case, yet they still find the lower-case section and key
            // written above.
            Assert.Equal("3", IniControl.getIni(@".\usd.ini", "LOGIN", "AYEAR"));
        }

        [Fact]
        public void WriteThenReadCreatesFileAndSectionAndReplacesKey()
        {
            Directory.CreateDirectory("sub");
            IniControl.setIni(@"sub\smm.ini", "gumjung", "subj", "A_B");
            IniControl.setIni(@"sub\smm.ini", "setm", "chang_ex", "교육과정담당자");
            IniControl.setIni(@"sub\smm.ini", "gumjung", "subj", "C_D");
            IniControl.setIni(@"sub\smm.ini", "gumjung", "tong", "1");

            Assert.Equal("C_D", IniControl.getIni(@".\sub\smm.ini", "gumjung", "subj"));
            Assert.Equal("1", IniControl.getIni(@".\sub\smm.ini", "gumjung", "tong"));
            Assert.Equal("교육과정담당자", IniControl.getIni(@".\sub\smm.ini", "setm", "chang_ex"));
            // Both writes to subj leave one line in place, and no blank line separates the two
            // sections.
            Assert.Equal(new[] { "[gumjung]", "subj=C_D", "tong=1", "[setm]", "chang_ex=교육과정담당자" }, File.ReadAllLines("sub/smm.ini"));
        }
    }
}
