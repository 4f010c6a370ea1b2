/*
 * xUnit tests that drive the web_hamsu.Form1 cloud client against a server that cloud("start")
 * brings up for each test. The constructor starts it, and Dispose stops it before the base
 * Dispose, so no server state carries over between tests. The cases cover zipped upload and
 * password download, listings with file times, text files, copy and timed backup, deletion, and
 * the answers given while the server is down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The cloud client (web_hamsu.Form1) against the server stand-in (stubs/cloud), started on a store in the scratch
    /// folder at the address of inis.ini [server] url.
    /// </summary>
    public class CloudTests : InScratch
    {
        /// <summary>
        /// The tests read this folder directly to compare file times and contents with what the
        /// client reports.
        /// </summary>
        private readonly string store;
        private readonly dravalio.web_hamsu.Form1 web = new dravalio.web_hamsu.Form1(1);

        public CloudTests()
        {
            store = Path.Combine(dir, "cloud/store/");
            cloud("start");
        }

        /// <summary>
        /// The client is disposed and the server stopped before base.Dispose runs.
        /// </summary>
        public override void Dispose()
        {
            web.Dispose();
            cloud("stop");
            base.Dispose();
        }

        private void cloud(string what)
        {
            Ui.Cloud(dir, what);
        }

        [Fact]
        public void ZipUpListedWithItsTimeAndDownWithThePassword()
        {
            File.WriteAllText("a.mdb", "A");
            Assert.True(web.up_file_zip("ban/2026/", new List<string> { dir + "\\a.mdb" }, "pw", new List<string> { "b_3" }, true, "", ""));

            // A listing entry is the name, '^', then the stored file's last write time as
            // yyyy-MM-dd HH:mm:ss, so the expected time is read from the store rather than fixed.
            Assert.Equal(new[] { "b_3^" + File.GetLastWriteTime(store + "ban/2026/b_3").ToString("yyyy-MM-dd HH:mm:ss") }, web.load_filename_time_from_web("ban/2026/"));
            // A wrong password returns false. The right one unpacks a.mdb into got and leaves no
            // file named mybackupdb.
            Assert.False(web.down_one_file_fromweb("ban/2026/", ".\\got\\", "b_3", "mybackupdb", true, "wrong"));
            Assert.True(web.down_one_file_fromweb("ban/2026/", ".\\got\\", "b_3", "mybackupdb", true, "pw"));
            Assert.Equal("A", File.ReadAllText("got/a.mdb"));
            Assert.False(File.Exists("got/mybackupdb"));
        }

        [Fact]
        public void SeveralDownloadsGoPastAMissingFileAndAnswerFalse()
        {
            File.WriteAllText("y_3", "Y");
            Assert.True(web.up_file("ban/2026/", new List<string> { dir + "\\y_3" }, "", ""));

            // ban/2025/y_3 was never uploaded, so the call answers false overall. It still saves
            // the ban/2026 copy as allban/new.
            Assert.False(web.down_file_fromweb(new List<string> { "ban/2025/", "ban/2026/" }, ".\\allban\\", new List<string> { "y_3", "y_3" }, new List<string> { "old", "new" }, false, "0"));
            Assert.False(File.Exists("allban/old"));
            Assert.Equal("Y", File.ReadAllText("allban/new"));
        }

        [Fact]
        public void TextFileComesBackWithItsTimeAndAMissingOneAsRo()
        {
            // The test later expects gumjung_webnae to hold the gong/gumjung content written
            // below.
            Assert.True(web.edit_web_textfile_withoutform("ban/2026/mac_3", "20260301090000ヲPC1"));
            web.edit_web_textfile_withoutform("gong/gumjung", "AAAAAAA_BBBBBBB_CCCCCCCC_DDDDDDDD");

            Assert.Equal("20260301090000ヲPC1^" + File.GetLastWriteTime(store + "ban/2026/mac_3").ToString("yyyy-MM-dd HH:mm:ss"), web.get_web_textfile_time("ban/2026/mac_3"));
            // A text file that does not exist comes back as "ロ" rather than throwing.
            Assert.Equal("ロ", web.get_web_textfile_time("ban/2026/mac_9"));
            Assert.Equal("AAAAAAA_BBBBBBB_CCCCCCCC_DDDDDDDD", web.gumjung_webnae);
        }

        [Fact]
        public void CopyAndTheTimedBackupFollowTheServerTime()
        {
            web.edit_web_textfile_withoutform("ban/2026/b_3", "x");
            // Backing up a file that is not yet on the server throws.
            Assert.ThrowsAny<Exception>(() => web.bakcup_cloudfile_noloadingform("ban/2026/b_3_a", "ban/2026/", "ba_3_"));

            web.copy_file("ban/2026/b_3", "ban/2026/b_3_a");
            web.bakcup_cloudfile_noloadingform("ban/2026/b_3_a", "ban/2026/", "ba_3_");

            // names[0] is the server's time as yyyyMMddHHmmss, followed by the file names.
            // names[3] is the backup, named ba_3_ plus a stamp whose date part matches names[0].
            List<string> names = web.load_filename_nowtime_from_web_noform("ban/2026/");
            Assert.Matches("^" + DateTime.Now.ToString("yyyyMMdd") + "\\d{6}$", names[0]);
            Assert.Equal(new[] { "b_3", "b_3_a" }, names.Skip(1).Take(2));
            Assert.Matches("^ba_3_" + names[0].Substring(0, 8) + "\\d{6}$", names[3]);
            Assert.Equal("x", File.ReadAllText(store + "ban/2026/b_3_a"));
            // A folder with no files still returns the time entry alone.
            Assert.Matches("^\\d{14}$", Assert.Single(web.load_filename_nowtime_from_web_noform("ban/1999/")));
        }

        [Fact]
        public void DeletedAndMissingFilesAreNotThere()
        {
            web.edit_web_textfile_withoutform("gong/1학기-3-all", "z");
            web.edit_web_textfile_withoutform("gong/y", "z");

            // del_file answers true the first time and false once the file is gone.
            Assert.True(web.file_exist("gong/1학기-3-all"));
            Assert.True(web.del_file("gong/", "1학기-3-all"));
            Assert.False(web.file_exist("gong/1학기-3-all"));
            Assert.False(web.del_file("gong/", "1학기-3-all"));
            web.del_files_noform("gong/", new List<string> { "y" });
            Assert.Empty(web.load_filename_from_web("gong/"));
        }

        [Fact]
        public void AStoppedServerGivesTheFailureAnswers()
        {
            // With the server stopped, writes and downloads return false, file_exist returns true,
            // and the listing and gumjung_webnae give "ロ".
            cloud("stop");

            Assert.False(web.edit_web_textfile_withoutform("ban/2026/mac_3", "x"));
            Assert.False(web.down_one_file_fromweb("ban/2026/", ".\\", "b_3", "b_3", false, "0"));
            Assert.True(web.file_exist("ban/2026/b_3"));
            Assert.Equal(new[] { "ロ" }, web.load_filename_time_from_web("gong/"));
            Assert.Equal("ロ", web.gumjung_webnae);
        }
    }
}
