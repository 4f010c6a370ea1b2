/*
 * xUnit tests for shared helpers. They cover continued-lesson text, subject names read from ini
 * files, textbook letter lookup, copying a progress table from the master file, adding editor
 * columns and removing event subjects that have no event. They also check password zip, the
 * progress form, and the refusing paths of registration and sign-in. Each test writes its own ini
 * or mdb data in the scratch folder first.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using dravalio.kju_zip_class;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.sm_main;
using dravalio.schoolmaster.smhamsu;
using Xunit;

namespace Tests
{
    public class CoreHelperTests : InScratch
    {
        [Fact]
        public void ContinuedLessonTopics()
        {
            // A trailing " -n-" mark is stripped, and chasi gives the topic, "ロ" and n. "-익히기-"
            // stays because it has no digits. "덧셈-3-", with no space before the mark, gives "0".
            Assert.Equal("덧셈 익히기", Class1.get_continue_nae("덧셈 익히기 -3-"));
            Assert.Equal("덧셈 익히기ロ3", Class1.get_continue_nae_chasi("덧셈 익히기 -3-"));
            Assert.Equal("덧셈 -익히기-", Class1.get_continue_nae("덧셈 -익히기-"));
            Assert.Equal("0", Class1.get_continue_nae_chasi("덧셈 익히기"));
            Assert.Equal("0", Class1.get_continue_nae_chasi("덧셈-3-"));
        }

        [Fact]
        public void SubjectNames()
        {
            // With no ini set, 자 has no long name but does have a full name, and an unknown letter
            // gives null.
            Assert.Equal("슬기로운생활", Class1.convert_tolongname("슬"));
            Assert.Equal("", Class1.convert_tolongname("자"));
            Assert.Equal("창의적체험활동", Class1.convert_to_fullname("자"));
            Assert.Null(Class1.convert_to_fullname("없"));

            // orid.ini [subj] and [subjlong] key "1" act as parallel comma lists, so 바 maps to 바생.
            // 음 is not listed and still resolves to 음악.
            IniControl.setIni(@".\orid.ini", "subj", "1", "국,수,바,창");
            IniControl.setIni(@".\orid.ini", "subjlong", "1", "국어,수학,바생,창체");
            Assert.Equal("바생", "바".convert_to_fullname("1"));
            Assert.Equal("음악", "음".convert_to_fullname("1"));
        }

        [Fact]
        public void TextbookLetterFollowsGradeSegmentAndSubjectOrder()
        {
            // The value has four '_'-separated segments. Grade 3 수 gives F and grade 5 영 gives L,
            // so the grade picks a segment and the subject picks a letter within it.
            IniControl.setIni(@".\smm.ini", "gumjung", "subj", "ABCDEFG_AAAAAAA_HIJKLMNO_AAAAAAAA");
            Assert.Equal("F", Class1.get_gumjungsubj("3", "수"));
            Assert.Equal("L", Class1.get_gumjungsubj("5", "영"));
            // The _asubj1 form prefixes the subject to a found letter. Grade 2 수 returns the
            // subject alone.
            Assert.Equal("영L", Class1.get_gumjungsubj_asubj1("5", "영"));
            Assert.Equal("수", Class1.get_gumjungsubj_asubj1("2", "수"));
            Assert.Equal("", Class1.get_gumjungsubj("4", "국"));
            Assert.Equal("", Class1.get_gumsubj_a("6", "과", new[] { "" }));
        }

        [Fact]
        public void CopyDirectlyReplacesTheProgressTableFromTheMaster()
        {
            Program.make_db();
            Ui.Sql("sjall1.mdb", "create table [5수B] (sno int, sdan varchar(50))", "insert into [5수B] values (1, '1. 분수')", "insert into [5수B] values (2, '2. 소수')");
            Ui.Sql("sj1.mdb", "create table 수 (sno int, sdan varchar(50))", "insert into 수 values (9, '옛 진도')", "create table 수mm (sno int, sdan varchar(50))", "insert into 수mm values (1, 'memo')");

            // With Ee_dell_jindo_mmcc set, copying master 5수B into 수 of sj1.mdb replaces its rows
            // and also empties 수mm.
            Class1 c = new Class1 { Ee_dell_jindo_mmcc = true };
            Assert.True(c.copy_directly_jindo_table("sj", "5수B", "수", "1"));
            Assert.Equal(new[] { "1/1. 분수", "2/2. 소수" }, Ui.Rows("sj1.mdb", "select sno, sdan from 수 order by sno"));
            Assert.Empty(Ui.Rows("sj1.mdb", "select sno, sdan from 수mm"));

            // A missing master returns false and leaves the earlier copy untouched.
            Assert.False(c.copy_directly_jindo_table("sj", "5수C", "수", "1"));
            Assert.Equal(2, Ui.Rows("sj1.mdb", "select sno, sdan from 수").Count);
        }

        [Fact]
        public void FixSjPageAddsTheEditorColumnsAndNumbersTheRows()
        {
            Program.make_db();
            Ui.Sql("sj2.mdb", "create table 국 (sno int, sdan varchar(50), ssub varchar(240))", "insert into 국 values (1, 'a', 'b')", "insert into 국 values (2, 'c', 'd')");
            // fix_SjPage(false) adds the sp1, h and sno2 columns the update below relies on. Row
            // 3, inserted afterwards without sno2, still gets 3.
            new dravalio.schoolmaster.sm_gong_hamsu.sm_hamsu().fix_SjPage(false);
            Ui.Sql("sj2.mdb", "update 국 set sp1 = 'g', h = '1' where sno2 = 2", "insert into 국 (sno, sdan) values (3, 'e')");
            Assert.Equal(new[] { "1/a", "2/c", "3/e" }, Ui.Rows("sj2.mdb", "select sno2, sdan from 국 order by sno2"));
            Assert.Equal(new[] { "g/1" }, Ui.Rows("sj2.mdb", "select sp1, h from 국 where sp1 <> ''"));
        }

        [Fact]
        public void EventSubjectsWithoutTheirEventAreRemoved()
        {
            Program.make_db();
            Ui.Sql("sm_md.mdb", "insert into huhangsa (huno, shmd, huchasi, huyear) values (1, '03.02', '1', '3')",
                "insert into hangsasubj (ano, ahmd, huchasi, huyear, ahsubj) values (1, '03.02', '1', '3', '국')",
                "insert into hangsasubj (ano, ahmd, huchasi, huyear, ahsubj) values (2, '03.02', '2', '3', '수')");
            // Row 2's key (03.02, chasi 2, year 3) has no huhangsa row, so it is removed and row 1
            // stays.
            new Form_smhamsu(1).check_hangsasunj_huhangsa();
            Assert.Equal(new[] { "1/국" }, Ui.Rows("sm_md.mdb", "select ano, ahsubj from hangsasubj"));
        }

        [Fact]
        public void PasswordZipRoundTripAndWrongPassword()
        {
            File.WriteAllText("a.txt", "가나다");
            Directory.CreateDirectory("out");
            kju_zip z = new kju_zip();
            Assert.True(z.zip_files(new[] { @".\a.txt" }, @".\a.zip", "pw1"));
            // A wrong password fails and extracts nothing, while the right one restores the Korean
            // text intact.
            Assert.False(z.unzip_files(@".\a.zip", @".\out", "pw2"));
            Assert.False(File.Exists("out/a.txt"));
            Assert.True(z.unzip_files(@".\a.zip", @".\out", "pw1"));
            Assert.Equal("가나다", File.ReadAllText("out/a.txt"));
        }

        [Fact]
        public void ProgressFormRunsItsJobAndCloses()
        {
            File.WriteAllText("a.txt", "x");
            Form_progressbar zip = new Form_progressbar(new[] { "a.txt" }, "a.zip", "0", "압축하고 있습니다.");
            // ShowDialog returns because the form closes itself after its job, and Zipok reports
            // the result.
            zip.ShowDialog();
            Assert.True(zip.Zipok);

            Form_progressbar bad = new Form_progressbar("none.zip", ".", "0", "풀고 있습니다.");
            bad.ShowDialog();
            // A missing archive leaves Zipok false.
            Assert.False(bad.Zipok);
        }

        [Fact]
        public void RegistrationAndSignInRefuse()
        {
            // With reg set to 1, reg_user_not answers true. loginuserok shows a single dialog and
            // still returns false, and gaedb_amho_search gives "0".
            IniControl.setIni(@".\usd.ini", "setting", "reg", "1");
            IniControl.setIni(@".\usd.ini", "login", "jiyuk", "서울");
            Assert.True(Class1.reg_user_not());
            bool ok = true;
            List<string> shown = Ui.Answering(DialogResult.Yes, () => ok = new Class1().loginuserok());
            Assert.False(ok);
            Assert.Single(shown);
            Assert.Equal("0", new Form_smhamsu(1).gaedb_amho_search());
        }
    }
}
