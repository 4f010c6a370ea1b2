/*
 * Builds a yearly teaching plan for each grade-class-subject entry it is given, either as a
 * document filled from template fragments or as rows inserted into an Excel sheet. Each public
 * save method reads the semester boundaries from time_table, then for each entry loads the class's
 * timetable rows from year_table, its textbook units from sj1.mdb or sj2.mdb, and its school
 * events from sm_md.mdb. These are merged into parallel lists ordered by keys from set_ano and
 * each event's ano. The merged lists are then either laid out with row spans into a file under
 * ./hwp or written as one parameterized insert per row. set_ano, conv_hangsubj,
 * get_hangsa_week_yuil and get_exx supply the ordering keys, event subject patterns, week and
 * weekday, and event columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using dravalio.schoolmaster.inicls;
using dravalio.kju_zip_class;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.hf_save_jundam
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Jet connection strings with a relative Data Source, so each .mdb is resolved from the
        /// working directory when it is opened. ConStr serves time_table and year_table, ConStr2
        /// serves the event tables, sm_md, ypone and yptwo, and ConStrsj1 and ConStrsj2 serve the
        /// semester-1 and semester-2 unit tables respectively.
        /// </summary>
        string ConStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb";
        string ConStr2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";
        string ConStrsj1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
        string ConStrsj2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";


        /// <summary>
        /// Constructor used when the form is shown. InitializeComponent creates textBox2 and the
        /// other designer controls that button1_Click reads.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Creates the form without controls, for callers that only use the methods. textBox2 stays
        /// null, so button1_Click must not run on such an instance.
        /// </summary>
        public Form1(int anyok)
        {

        }

        /// <summary>
        /// Runs the date-based plan for a fixed list of entries, with hakgi taken from textBox2. A
        /// non-number in textBox2 throws in Parse. The wait cursor lasts until the handler returns
        /// and the message loop resets it.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // The whole export runs synchronously inside this handler on the UI thread. The form
            // cannot repaint until save_jindo_nal_hml_jundam returns, and the cursor is the only
            // sign of progress.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // Each entry must keep the grade-class-subject shape, because the save method splits
            // it on '-' and indexes the third part.
            List<string> hak_ban_subj = new List<string>();

            // Only the first character of the subject is used for the unit table and the
            // year_table slot pattern. So every "영어" entry here reads a table named 3영_<class>
            // from sj1 and sj2.
            hak_ban_subj.Add("3-1-영어");
            hak_ban_subj.Add("3-2-영어");
            hak_ban_subj.Add("3-3-영어");
            hak_ban_subj.Add("3-4-영어");
            hak_ban_subj.Add("3-5-영어");
            hak_ban_subj.Add("3-6-영어");

            // By the same rule, these entries read unit tables 1바_1 and 2즐_1. Those tables have to
            // exist in both unit databases whenever the class has timetable rows in that semester,
            // because that is the only time the unit query runs.
            hak_ban_subj.Add("1-1-바생");
            hak_ban_subj.Add("2-1-즐생");
            // The parsed number is passed through unchanged. A value such as 3 is neither 1 nor 2,
            // so it writes both semesters and names the output file "3학기".
            save_jindo_nal_hml_jundam(hak_ban_subj, Int32.Parse(this.textBox2.Text));

        }

        /// <summary>
        /// Reports whether the ACE 12 provider can open an .xlsx by actually opening one. Any
        /// exception counts as false, including a missing or locked file at that path.
        /// </summary>
        public bool ace12ok()
        {
            // The probe workbook sits under hdb22, relative to the working directory. It is a
            // separate file from the export template that save_jindo_excel_jundam copies.
            string dc = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=hdb22\\excel.xlsx";
            // HDR=yes makes the provider treat the first sheet row as column names. Excel 12.0 Xml
            // is the extended property for the .xlsx format.
            string option = @";Extended Properties=""Excel 12.0 Xml;HDR=yes""";
            try
            {
                // Opening the connection is the actual test. A provider that is not registered, or
                // a workbook that cannot be read, shows up as an exception from Open, and the
                // catch turns it into false.
                OleDbConnection Conn2 = new OleDbConnection(dc + option);
                Conn2.Open();
                Conn2.Close();
            }
            catch
            {
                // Every kind of failure lands here and is reported the same way. Callers cannot
                // tell a missing provider from an unreadable probe file.
                return false;
            }
            // Reached only when Open and Close both completed without an exception.
            return true;
        }

        /// <summary>
        /// Writes the date-based plan document for each grade-class-subject entry. For each
        /// semester, timetable rows, textbook units and school events are merged into one row list,
        /// cells are spanned over equal weeks and units, and the rows are filled into template
        /// fragments. hakgi 1 writes only semester 1, hakgi 2 only semester 2, and 0 both. Semester
        /// 1 reads units from sj1 and semester 2 from sj2. All paths are relative to the working
        /// directory.
        /// </summary>
        public void save_jindo_nal_hml_jundam(List<string> hak_ban_subj, int hakgi)
        {
            // f1 provides the template reads (get_fromfile), text conversion for cell contents
            // (get_text), subject full names for headers (conv_subjfullname) and the bang lists.
            // It is only called here, never shown.
            g_siilsu_get.Form1 f1 = new g_siilsu_get.Form1(1);

            // bang_sisu is only set when bangno is "1", and it must not be read otherwise.
            List<string>[] bang_sisu = null;
            // bang_ok decides, row by row, whether the printed week comes straight from aweekt or
            // from a bang_sisu list.
            bool bang_ok = false;
            if (IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
            {
                bang_ok = true;
                // bang_sisu[0] is read in the semester-1 row loop and bang_sisu[1] in the
                // semester-2 row loop. Both are indexed by the printed week minus one.
                bang_sisu = f1.conv_bangsisu();
            }
            // Collects the jundam rows as "jyear-jban-jsubj" strings, ordered by all three
            // columns. This is the same shape as the hak_ban_subj entries passed in.
            List<string> jundam_subj = new List<string>();
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + "jundam.mdb");
            Conn.Open();
            string stt = "Select jyear, jban, jsubj From jundam order by jyear, jban, jsubj";
            OleDbCommand Comm = new OleDbCommand(stt, Conn);
            OleDbDataReader Reader = Comm.ExecuteReader();
            while (Reader.Read())
            {
                string sss = Reader[0].ToString() + "-" + Reader[1].ToString() + "-" + Reader[2].ToString();
                jundam_subj.Add(sss);
            }
            Reader.Close();
            // The jundam connection is closed right after this single read. Every later query uses
            // the connections opened further down.
            Conn.Close();

            // Each list holds one column. Once merged, index kk in each list describes table row
            // kk. Timetable rows fill _0s (aweekt), _oj (adate), _jo (aday) and _gk. Units fill
            // _ss, _hs, _bn and _10. Events are staged in _1s to _5s and _is before insertion. _aa
            // and _ia hold sort keys and insert positions, and _pa and _ra receive the row spans.
            List<string> _0s = new List<string>(150);
            List<string> _oj = new List<string>(150);
            List<string> _jo = new List<string>(150);
            List<string> _ss = new List<string>(150);
            List<string> _hs = new List<string>(150);
            List<string> _gk = new List<string>(150);
            List<string> _bn = new List<string>(150);
            List<string> _10 = new List<string>(150);
            List<int> _aa = new List<int>(150);
            List<string> _pa = new List<string>(150);
            List<string> _ra = new List<string>(150);
            List<int> _ia = new List<int>(20);
            List<string> _1s = new List<string>(150);
            List<string> _2s = new List<string>(150);
            List<int> _is = new List<int>(150);
            List<string> _3s = new List<string>(150);
            List<string> _4s = new List<string>(150);
            List<string> _5s = new List<string>(150);


            // Conn0 stays open for the whole class loop. Every class reuses it for both semester
            // queries on year_table.
            OleDbConnection Conn0 = new OleDbConnection(ConStr);
            Conn0.Open();
            // time_table must return at least two rows ordered by u1, or Read/Parse throws. The
            // first row's st2 gives time1, which splits events by mdno. The second row's st2 gives
            // time2, which splits timetable rows by ano. The second row's stw gives time3, the
            // week offset for semester 2.
            stt = "Select st2, stw From time_table order by u1";
            OleDbCommand Comm0 = new OleDbCommand(stt, Conn0);
            OleDbDataReader Reader0 = Comm0.ExecuteReader();
            // The reader is advanced exactly twice. Any rows after the second one in time_table
            // are never read.
            Reader0.Read();
            int time1 = Int32.Parse(Reader0[0].ToString());
            Reader0.Read();
            int time2 = Int32.Parse(Reader0[0].ToString());
            // time3 comes from the stw column of the second row, so both time2 and time3 describe
            // the second time_table row.
            int time3 = Int32.Parse(Reader0[1].ToString());
            Reader0.Close();

            // When st2week is "1", semester-2 weeks are shown relative to time3-1. For example, if
            // stw is 20, week 21 is shown as 2. Otherwise the raw aweekt is printed.
            bool adding_hangsa_week = true;
            if (IniControl.getIni(".\\sett.ini", "set", "st2week") != "1")
                adding_hangsa_week = false;
            else
                time3--;

            // Both unit databases are opened before the loop, even when hakgi limits the run to
            // one semester. So both sj1.mdb and sj2.mdb must be present for any run.
            OleDbConnection Conn7 = new OleDbConnection(ConStrsj1);
            Conn7.Open();
            OleDbConnection Conn9 = new OleDbConnection(ConStrsj2);
            Conn9.Open();

            // ConnSM serves the event query and also each sm_md lookup made by
            // get_hangsa_week_yuil while the event reader is still open.
            OleDbConnection ConnSM = new OleDbConnection(ConStr2);
            ConnSM.Open();
            // The fragments are read once and reused for every class and both semesters. Each name
            // is this prefix plus a suffix, for example the prefix plus "3row1" for the first data
            // row. The returned strings are appended and searched with Replace, so they act as raw
            // template text.
            string filename = "./prt_db/jindo_nal_jundam/sisucheck_pfdb_";
            string part2 = f1.get_fromfile(filename + "2tablehead");
            string part3row1 = f1.get_fromfile(filename + "3row1");
            string part3row2 = f1.get_fromfile(filename + "3row2");
            // cellweek and celldan are never appended on their own. They are search strings used
            // to cut a whole cell out of a freshly appended row fragment when the cell above spans
            // that row.
            string cellweek = f1.get_fromfile(filename + "cellweek2");
            string celldan = f1.get_fromfile(filename + "celldan2");
            // part3row3 is the summary row appended once after the last data row of each table.
            string part3row3 = f1.get_fromfile(filename + "3row3");


            // The capacity is only a starting size. The document is built in sb, and each row or
            // header is first built in sb2 so that row-level Replace calls do not touch the rest
            // of the document.
            StringBuilder sb = new StringBuilder(1000000);
            // sb2 is emptied after every use, so it never holds more than one header or row at a
            // time.
            StringBuilder sb2 = new StringBuilder(10000);
            // Closes the current table and starts a new paragraph with a page break. It is
            // appended before every table except the first one written, and paper1_start records
            // whether a table has been written yet.
            string paperr = @"</TABLE><CHAR /></TEXT></P><P ColumnBreak=""false"" PageBreak=""true"" ParaShape=""1"" Style=""0""><TEXT CharShape=""1"">";
            // years is read once and only labels each header, for example "<ayear>학년도 1학기" for
            // semester 1.
            string years = IniControl.getIni(".\\inis.ini", "ayear", "ayear");
            // gong carries the semester-1 row count from the first half of each iteration into the
            // yearly total written in the semester-2 summary.
            int gong = 0;

            // 1pre opens the document. The font tokens below are replaced while sb holds only this
            // prefix, so those Replace calls cannot touch any table.
            sb.Append(f1.get_fromfile(filename + "1pre"));
            // The font setting is split on 'ロ' and must have at least six parts, or the indexing
            // throws. The template tokens are filled from the parts in the order 4, 0, 3, 2, 1,
            // with the background colour from part 5.
            string[] font_set = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
            sb.Replace("レ폰트1", font_set[4]);
            sb.Replace("レ폰트2", font_set[0]);
            sb.Replace("レ폰트3", font_set[3]);
            sb.Replace("レ폰트4", font_set[2]);
            sb.Replace("レ폰트5", font_set[1]);
            sb.Replace("レ배경색1", font_set[5]);

            bool paper1_start = false;
            // Each entry gives at most two tables, in entry order. An entry's semester-1 table
            // always comes before its semester-2 table.
            for (int jj = 0; jj < hak_ban_subj.Count; jj++)
            {
                // Each entry has the form grade-class-subject. For "3-1-영어", aa is {"3","1","영어"},
                // grade is "3", subj_char is "영", and the unit table read from sj1 or sj2 is "3영_1".
                // Only the first character is taken as the grade.
                string[] aa = hak_ban_subj[jj].Split('-');
                string hak_ban = hak_ban_subj[jj];
                string grade = hak_ban.Substring(0, 1);
                // aa[2] must exist, so an entry with fewer than two dashes throws here. An empty
                // subject part throws in Substring.
                string subj_char = aa[2].Substring(0, 1);
                // The table name is built from the entry text alone. A grade or class written with
                // different digits in the entry than in the unit database leads to a table that
                // cannot be found.
                string unit_table = grade + subj_char + "_" + aa[1];
                // The class's slots in year_table hold "영-31" in asubj, as apply_alldata lays them out.
                string slot_subj = subj_char + "-" + aa[0] + aa[1];
                // For "3-1-영어", title is "3학년 1반". It fills the header's school placeholder.
                string title = aa[0] + "학년 " + aa[1] + "반";
                string subj = aa[2];
                // subj2 is the full subject text, widened by conv_hangsubj where it applies. It is
                // only used to build the event query patterns.
                string subj2 = conv_hangsubj(grade, subj);
                // All lists are shared across classes and semesters, so each one is cleared before
                // reuse. Leftover entries would shift every index.
                _0s.Clear();
                _oj.Clear();
                _jo.Clear();
                _ss.Clear();
                _hs.Clear();
                _gk.Clear();
                _bn.Clear();
                _10.Clear();
                _aa.Clear();
                _pa.Clear();
                _ra.Clear();
                _ia.Clear();
                _1s.Clear();
                _2s.Clear();
                _is.Clear();
                _3s.Clear();
                _4s.Clear();
                _5s.Clear();

                // Reset per class, so a class whose semester-1 part writes nothing starts its
                // yearly total from zero.
                gong = 0;
                stt = "Select aweekt, adate, aday, ailsu, achasi, ano From year_table " +
                    "where ano < " + time2 + " and asubj like ?" +
                    " and ailsu in ( '1', '5') order by ano";
                // ailsu '1' and '5' are the slot kinds kept, and ano below time2 keeps the
                // semester-1 part of the year. Rows come back in ano order, so the unmerged lists
                // follow the year_table order.
                OleDbCommand Comm1 = new OleDbCommand(stt, Conn0);
                // OLE DB ignores the parameter name and binds this value to the single "?" by
                // position. With "3-1-영어", the pattern is "%영-31%".
                Comm1.Parameters.AddWithValue("@asubj", "%" + slot_subj + "%");
                OleDbDataReader Reader1 = Comm1.ExecuteReader();
                while (Reader1.Read())
                {
                    // Each timetable row adds its aweekt, adate and aday. These are the week, date
                    // and weekday columns printed for that row.
                    _0s.Add(Reader1[0].ToString());
                    _oj.Add(Reader1[1].ToString());
                    _jo.Add(Reader1[2].ToString());
                    // _gk gets one empty note per timetable row, and event rows later get their
                    // marked name.
                    _gk.Add("");
                    // The ordering key is built from adate and achasi (column 4), not from ano.
                    // The ailsu and ano columns are selected but not stored.
                    _aa.Add(set_ano(Reader1[1].ToString(), Reader1[4].ToString()));
                }
                // The reader is closed before any other command runs on Conn0.
                Reader1.Close();

                // A class with no timetable rows in this semester gets no table and no page break.
                // gong stays 0 for it.
                if (_oj.Count != 0)
                {
                    // Units are read in sno order, and each unit row adds one entry to each of the
                    // four unit lists. Their position in those lists is the timetable row the unit
                    // is printed against.
                    stt = "Select sdan, ssub, scs, sct, sgs From " + unit_table + " order by sno";
                    OleDbCommand Command7 = new OleDbCommand(stt, Conn7);
                    OleDbDataReader Reader7 = Command7.ExecuteReader();
                    while (Reader7.Read())
                    {
                        // _bn gets "scs/sct", so values 2 and 5 give "2/5". _10 gets sgs exactly
                        // as read.
                        _hs.Add(Reader7[1].ToString());
                        _bn.Add(Reader7[2].ToString() + "/" + Reader7[3].ToString());
                        _ss.Add(Reader7[0].ToString());
                        // After this loop, the unit lists and the timetable lists are matched by
                        // index, whatever their lengths. The steps below either pad the unit lists
                        // or trim them.
                        _10.Add(Reader7[4].ToString());
                    }
                    Reader7.Close();

                    // With fewer than three characters, subj2 is used as one LIKE pattern. Longer
                    // values are expected in the "a.b" form that conv_hangsubj builds and are
                    // split into two patterns. OLE DB fills "?" markers by position, so the
                    // parameters must be added in the same order the markers appear.
                    if (subj2.Length < 3)
                    {
                        stt = "Select ahname, ahsubjcon, ano, ahmd From hangsasubj where " +
                            "(ahsubj like ?) and (huyear like ?) and (mdno < " + time1 + ") order by ano";
                    }
                    else
                    {
                        stt = "Select ahname, ahsubjcon, ano, ahmd From hangsasubj where (" +
                            "ahsubj like ? or ahsubj like ?) and (huyear like ?) and (mdno < " + time1 + ") order by ano";
                    }
                    // The event query runs on ConnSM. huyear is matched with LIKE on the grade
                    // digit, so any event whose huyear text contains "3" anywhere is included for
                    // grade 3.
                    OleDbCommand Command92 = new OleDbCommand(stt, ConnSM);
                    if (subj2.Length < 3)
                        Command92.Parameters.AddWithValue("@subj", "%" + subj2 + "%");
                    else
                    {
                        // Needs a dot in subj2, or ss[1] throws. Among the subjects conv_hangsubj
                        // changes, only 과학 gains a dot, and only for grades 3 and 4.
                        string[] ss = subj2.Split('.');
                        Command92.Parameters.AddWithValue("@subj1", "%" + ss[0] + "%");
                        Command92.Parameters.AddWithValue("@subj2", "%" + ss[1] + "%");
                    }
                    Command92.Parameters.AddWithValue("@huyear", "%" + grade + "%");
                    // The ano values come back ascending. The insert step relies on that order to
                    // place each event correctly.
                    OleDbDataReader Reader92 = Command92.ExecuteReader();
                    while (Reader92.Read())
                    {
                        _1s.Add(Reader92[0].ToString());
                        _2s.Add(Reader92[1].ToString());
                        // GetInt32 needs ano to be stored as a 32-bit integer. Any other column
                        // type throws here instead of converting.
                        _is.Add(Reader92.GetInt32(2));
                        _aa.Add(Reader92.GetInt32(2));
                        // sm_md gives the event's week and weekday, and its ahmd text is used as
                        // the row's date.
                        string[] weekday = get_hangsa_week_yuil(Reader92[3].ToString(), ConnSM);
                        // The raw ahmd text goes into _3s and later fills the date column of the
                        // event row.
                        _3s.Add(Reader92[3].ToString());
                        _4s.Add(weekday[0]);
                        _5s.Add(weekday[1]);
                    }
                    Reader92.Close();

                    // When the timetable has more rows than the textbook has units, the missing
                    // units are filled with a fixed review unit. This lets every timetable row
                    // read _ss, _hs, _bn and _10 by the same index.
                    int cha = _ss.Count - _oj.Count;
                    if (cha < 0)
                    {
                        // For example, 30 units and 34 timetable rows give cha = -4. Four review
                        // units are appended, bringing _ss to 34 entries.
                        cha = -1 * cha;
                        for (int ff = 0; ff < cha; ff++)
                        {
                            // These "1" entries go into _ra before the span walk, which only
                            // appends after them. So after the reversal they sit at the front, not
                            // the back, of _ra.
                            _ra.Add("1");
                            _ss.Add("학기말 총정리");
                            _hs.Add("한 학기 동안 배운 내용 총정리하기");
                            _bn.Add("1/1");
                            _10.Add("");
                            _gk.Add("");
                        }
                    }
                    // _aa now holds the timetable keys from set_ano and the ano of each event, so
                    // hangsasubj.ano must use the same scale as set_ano. After sorting, the
                    // position of an event's ano is the row index where that event goes. For
                    // example, keys 3052, 3061, 3071 plus event 3065 sort to index 2, so the event
                    // is inserted before 3071.
                    _aa.Sort();
                    // Positions are taken from the fully merged list and events arrive in
                    // ascending ano order. Inserting them one by one in that order therefore puts
                    // each one at its final place. IndexOf returns the first match, so an event
                    // whose ano equals an earlier key is given that key's index.
                    for (int kk = 0; kk < _is.Count; kk++)
                        _ia.Add(_aa.IndexOf(_is[kk]));
                    // jj2 walks the staged event lists in the same order as _ia, so event k reads
                    // _1s[k] through _5s[k].
                    int jj2 = 0;
                    // The same index is used for every parallel list, which keeps column kk of
                    // each list describing the same table row. An event row gets the "1/1" count,
                    // a dot for pages, its name with the ◈ mark in the note column, and its week,
                    // date and weekday from sm_md.
                    foreach (int dd in _ia)
                    {
                        // If an insert throws, the rest of that event's inserts are skipped. jj2
                        // still advances, so the next event keeps reading its own entries in _1s
                        // to _5s.
                        try
                        {
                            // Insert throws if dd is beyond a list's end. Since _ss is inserted
                            // first, an early throw leaves all eight lists untouched for that
                            // event. A throw on a later list leaves the earlier lists one entry
                            // longer than the rest.
                            _ss.Insert(dd, _1s[jj2]);
                            _hs.Insert(dd, _2s[jj2]);
                            _bn.Insert(dd, "1/1");
                            _10.Insert(dd, "∙");
                            _gk.Insert(dd, "◈" + _1s[jj2]);
                            // The event row takes its week from sm_md, its date from the raw ahmd
                            // text, and its weekday from sm_md. This way it prints in the date
                            // columns like a timetable row.
                            _0s.Insert(dd, _4s[jj2]);
                            _oj.Insert(dd, _3s[jj2]);
                            _jo.Insert(dd, _5s[jj2]);
                        }
                        catch
                        {
                        }
                        // Advanced outside the try, so the staging index stays matched to the
                        // position index even after a failed insert.
                        jj2++;
                    }
                    // If the unit lists are longer than the timetable, _ss is cut to exactly
                    // _oj.Count entries. The other unit lists keep their extra entries, and the
                    // row loop reads only the first _oj.Count of each.
                    cha = _ss.Count - _oj.Count;
                    if (cha > 0)
                        _ss.RemoveRange(_oj.Count, cha);
                    // numnum is the length of the run being walked. It restarts at 1 each time the
                    // value changes.
                    int numnum = 1;
                    // The sentinel marks "no row seen yet". It must not be a value that aweekt can
                    // hold, or the first row would be counted as part of a run.
                    string prev = "レ";
                    // Builds the week-column row spans by walking the rows backwards. The first
                    // row of each run of equal week numbers gets the run length, and the other
                    // rows get "0". Each push records the row just below kk, and the last push
                    // records row 0. For example, weeks [1,1,2] push "1","0","2", which reverses
                    // to [2,0,1]. With no rows, nothing is pushed.
                    for (int kk = (_0s.Count - 1); kk >= 0; kk--)
                    {
                        if (prev != "レ")
                        {
                            if (_0s[kk] == prev)
                            {
                                _pa.Add("0");
                                numnum++;
                            }
                            else
                            {
                                _pa.Add(numnum.ToString());
                                numnum = 1;
                                prev = _0s[kk];
                            }
                        }
                        else
                        {
                            prev = _0s[kk];
                        }
                    }
                    if (prev != "レ")
                        _pa.Add(numnum.ToString());
                    // The walk pushes bottom-up. Reversing it makes _pa[kk] the span for row kk in
                    // top-down order.
                    _pa.Reverse();

                    // Both counters are reset so the unit walk does not continue the week run.
                    numnum = 1;
                    prev = "レ";
                    // Same run-length walk over the unit names, giving the unit-column spans. Any
                    // "1"s that padding added to _ra earlier move past the first _ss.Count entries
                    // when the list is reversed. The row loop reads only the first _oj.Count
                    // entries.
                    for (int kk = (_ss.Count - 1); kk >= 0; kk--)
                    {
                        if (prev != "レ")
                        {
                            if (_ss[kk] == prev)
                            {
                                _ra.Add("0");
                                numnum++;
                            }
                            else
                            {
                                _ra.Add(numnum.ToString());
                                numnum = 1;
                                prev = _ss[kk];
                            }
                        }
                        else
                        {
                            prev = _ss[kk];
                        }
                    }
                    if (prev != "レ")
                        _ra.Add(numnum.ToString());
                    _ra.Reverse();

                    // Pads again if, after the events are inserted, fewer unit rows than timetable
                    // rows remain. By this point cha comes from the second count.
                    if (cha < 0)
                    {
                        cha = -1 * cha;
                        for (int tt = 0; tt < cha; tt++)
                        {
                            _ra.Add("1");
                            _ss.Add("학기말 총정리");
                            _hs.Add("한 학기 동안 배운 내용 총정리하기");
                            _bn.Add("1/1");
                            _10.Add("");
                            _gk.Add("");
                        }
                    }

                    // The height is computed before the hakgi check so that both branches use it
                    // for the header and every row.
                    int p_row = 1;
                    // The search stops at the first tt that fits. p_row stays 1 only if no tt from
                    // 1 to 49 fits, which happens at 1862 rows or more.
                    for (int tt = 1; tt < 50; tt++)
                    {
                        if ((tt * 38) > _oj.Count)
                        {
                            p_row = tt;
                            break;
                        }
                    }
                    // Row height comes from dividing a fixed total by the rows per part. p_row is
                    // the smallest tt from 1 to 49 with 38*tt greater than the row count. With 30
                    // rows, p_row is 1 and the height is 68742/(31+1) = 2148. With 40 rows, p_row
                    // is 2, avg_row is 41/2 = 20 and ress is 1, giving 68742/22 = 3124.
                    int total_height = 68742;
                    int avg_row = _oj.Count + 1;
                    avg_row = avg_row / p_row;
                    int ress = 0;
                    if ((p_row > 1) && ((_oj.Count + 1) % p_row > 0))
                        ress = 1;
                    // The divisor is the per-part row count plus one for the header, plus one more
                    // when the rows do not split evenly across parts.
                    int height = total_height / (avg_row + 1 + ress);
                    string height_s = height.ToString();

                    if (hakgi != 2)
                    {
                        // No break is added before the first table of the document. After that,
                        // every semester-1 table starts on a new page.
                        if ((jj != 0) && paper1_start)
                            sb.Append(paperr);
                        paper1_start = true;
                        sb.Append(part2);
                        // These Replace calls run over the whole document, not just the new table.
                        // They only hit the new header because every earlier header's placeholders
                        // were already filled. Each header must be filled before the next one is
                        // appended, or one Replace would write into both.
                        sb.Replace("レ교과지도계획", f1.conv_subjfullname(subj_char) + "과 교육과정 연간지도계획");
                        sb.Replace("レ학년", years + "학년도 1학기");
                        sb.Replace("レ학교", title);
                        // The header's height token takes the same height as the data rows of this
                        // table.
                        sb.Replace("レ높", height_s);

                        // Row numbers start at 2 and are incremented before use, so the first data
                        // row is 3. With 30 rows, the last data row is 32, the summary row is 33,
                        // and the row-count and end-row placeholders get 34 and 33.
                        int l_row = 2;

                        // The loop reads index kk from every list, so each list must hold at least
                        // _oj.Count entries. _pa and _ra come from the walks, and the unit lists
                        // come from the padding.
                        for (int kk = 0; kk < _oj.Count; kk++)
                        {
                            l_row++;
                            // The first data row is built from part3row1 and every later row from
                            // part3row2.
                            if (kk != 0)
                                sb2.Append(part3row2);
                            else
                                sb2.Append(part3row1);

                            // Removing cellweek and celldan matches the template text literally.
                            // It must run on the freshly appended row before any placeholder is
                            // filled, or the fragment no longer matches. A "0" span means the cell
                            // above spans this row, so this row's cell is dropped.
                            if (_pa[kk] == "0")
                            {
                                sb2.Replace(cellweek, "");
                            }
                            else
                            {
                                // A nonzero span goes into the week cell's row-span token, so a
                                // run of three equal weeks gives "3" on its first row.
                                sb2.Replace("レ로스팬주", _pa[kk]);
                            }
                            if (_ra[kk] == "0")
                            {
                                sb2.Replace(celldan, "");
                            }
                            else
                            {
                                sb2.Replace("レ로스팬단", _ra[kk]);
                            }
                            // Any span placeholder still left in the row is set to 1.
                            sb2.Replace("レ로스팬단", "1");
                            sb2.Replace("レ로스팬주", "1");

                            // The single-character date and weekday placeholders are filled before
                            // the unit and content text. This way, text coming from the databases
                            // is never scanned for those characters. bang_sisu[0] is a zero-based
                            // list, so week n reads index n-1.
                            if (!bang_ok) sb2.Replace("주1", _0s[kk]);
                            else sb2.Replace("주1", bang_sisu[0][Int32.Parse(_0s[kk]) - 1]);
                            // The date comes from adate for timetable rows and from ahmd for event
                            // rows. The weekday comes from aday or from sm_md.
                            sb2.Replace("날", _oj[kk]);
                            sb2.Replace("요", _jo[kk]);
                            // get_text is applied to the free-text columns. _bn goes in as is
                            // because it only ever holds "scs/sct" or "1/1".
                            sb2.Replace("レ단", f1.get_text(_ss[kk]));
                            sb2.Replace("レ학", f1.get_text(_hs[kk]));
                            sb2.Replace("レ과", _bn[kk]);
                            sb2.Replace("レ쪽", f1.get_text(_10[kk]));
                            // For timetable and padded rows, _gk is empty. For event rows, it is
                            // the marked event name.
                            sb2.Replace("レ템", f1.get_text(_gk[kk]));
                            sb2.Replace("レ높", height_s);
                            // l_row is the running table row number. The header takes the rows
                            // before the first data row.
                            sb2.Replace("レ로에", l_row.ToString());
                            // sb2 is cleared after each append so that the next row starts from a
                            // clean template.
                            sb.Append(sb2);
                            sb2.Remove(0, sb2.Length);

                        }
                        // After the loop, l_row moves one past the last data row, which is the row
                        // the summary occupies.
                        l_row++;
                        sb2.Append(part3row3);
                        // The semester-1 total counts every written row, including event rows. The
                        // semester-2 summary adds it to the yearly total.
                        gong = _oj.Count;
                        // The summary text replaces the note token of part3row3. The height and
                        // row-number tokens follow the same way as in data rows.
                        sb2.Replace("レ템",
                        "▶ 1학기 총 시수: " +
                        gong.ToString() + "시간");
                        sb2.Replace("レ높", height_s);
                        sb2.Replace("レ로에", l_row.ToString());
                        sb.Append(sb2);
                        sb2.Remove(0, sb2.Length);
                        // ec is one more than the summary row and is written as the table's row
                        // count.
                        int ec = l_row + 1;
                        // Like the header, the row-count and end-row placeholders are replaced
                        // document-wide. This only works because each table's placeholders are
                        // filled before the next table is added.
                        sb.Replace("レ로카운트", ec.ToString());
                        sb.Replace("レ엔드로", l_row.ToString());
                    }
                }
                // Semester-1 rows are loaded and merged for every hakgi, and only the writing is
                // skipped when hakgi is 2. So here _oj still holds the merged semester-1 rows, and
                // gong gets the semester-1 count for the yearly total. If there were no semester-1
                // rows, gong stays at 0.
                if (hakgi == 2)
                {
                    gong = _oj.Count;
                }
                else if (hakgi == 1)
                {
                    // With hakgi 1, only semester 1 is produced for each class. Any other value
                    // except 2 goes on to write semester 2 as well.
                    continue;
                }


                // Semester 2 starts from cleared lists. Only gong, set above, carries over from
                // semester 1.
                _0s.Clear();
                _oj.Clear();
                _jo.Clear();
                _ss.Clear();
                _hs.Clear();
                _gk.Clear();
                _bn.Clear();
                _10.Clear();
                _aa.Clear();
                _pa.Clear();
                _ra.Clear();
                _ia.Clear();
                _1s.Clear();
                _2s.Clear();
                _is.Clear();
                _3s.Clear();
                _4s.Clear();
                _5s.Clear();
                // ano at or above time2 selects the semester-2 timetable. ano is not in this
                // column list, unlike the semester-1 query.
                stt = "Select aweekt, adate, aday, ailsu, achasi From year_table " +
                    "where ano >= " + time2 + " and asubj like ?" +
                    " and ailsu in ( '1', '5') order by ano";
                OleDbCommand Comm2 = new OleDbCommand(stt, Conn0);
                Comm2.Parameters.AddWithValue("@asubj", "%" + slot_subj + "%");
                OleDbDataReader Reader2 = Comm2.ExecuteReader();
                while (Reader2.Read())
                {
                    _0s.Add(Reader2[0].ToString());
                    _oj.Add(Reader2[1].ToString());
                    _jo.Add(Reader2[2].ToString());
                    _gk.Add("");
                    _aa.Add(set_ano(Reader2[1].ToString(), Reader2[4].ToString()));
                }
                Reader2.Close();

                // A class with no semester-2 rows writes no semester-2 table and no page break.
                // Its semester-1 table, if any, is then the last one for this class.
                if (_oj.Count != 0)
                {
                    // Semester-2 units come from Conn9, which is sj2.mdb, under the same table
                    // name used in sj1.
                    stt = "Select sdan, ssub, scs, sct, sgs From " + unit_table + " order by sno";
                    OleDbCommand Command9 = new OleDbCommand(stt, Conn9);
                    OleDbDataReader Reader9 = Command9.ExecuteReader();
                    while (Reader9.Read())
                    {
                        _hs.Add(Reader9[1].ToString());
                        _bn.Add(Reader9[2].ToString() + "/" + Reader9[3].ToString());
                        _ss.Add(Reader9[0].ToString());
                        _10.Add(Reader9[4].ToString());
                    }
                    Reader9.Close();

                    // With mdno at or above time1, semester-2 events are exactly the complement of
                    // the semester-1 condition, so no event is placed in both semesters.
                    if (subj2.Length < 3)
                    {
                        stt = "Select ahname, ahsubjcon, ano, ahmd From hangsasubj where " +
                            "(ahsubj like ?) and (huyear like ?) and (mdno >= " + time1 + ") order by ano";
                    }
                    else
                    {
                        stt = "Select ahname, ahsubjcon, ano, ahmd From hangsasubj where (" +
                            "ahsubj like ? or ahsubj like ?) and (huyear like ?) and (mdno >= " + time1 + ") order by ano";
                    }
                    OleDbCommand Command9c = new OleDbCommand(stt, ConnSM);
                    if (subj2.Length < 3)
                        Command9c.Parameters.AddWithValue("@subj", "%" + subj2 + "%");
                    else
                    {
                        string[] ss = subj2.Split('.');
                        Command9c.Parameters.AddWithValue("@subj1", "%" + ss[0] + "%");
                        Command9c.Parameters.AddWithValue("@subj2", "%" + ss[1] + "%");
                    }
                    Command9c.Parameters.AddWithValue("@huyear", "%" + grade + "%");
                    OleDbDataReader Reader9c = Command9c.ExecuteReader();
                    while (Reader9c.Read())
                    {
                        _1s.Add(Reader9c[0].ToString());
                        _2s.Add(Reader9c[1].ToString());
                        _is.Add(Reader9c.GetInt32(2));
                        _aa.Add(Reader9c.GetInt32(2));

                        string[] weekday = get_hangsa_week_yuil(Reader9c[3].ToString(), ConnSM);
                        _3s.Add(Reader9c[3].ToString());
                        _4s.Add(weekday[0]);
                        _5s.Add(weekday[1]);
                    }
                    Reader9c.Close();

                    // The padding, merge, trim and span steps from here to the height calculation
                    // repeat the semester-1 steps on the semester-2 lists.
                    int cha = _ss.Count - _oj.Count;
                    if (cha < 0)
                    {
                        cha = -1 * cha;
                        for (int ff = 0; ff < cha; ff++)
                        {
                            _ra.Add("1");
                            _ss.Add("학기말 총정리");
                            _hs.Add("한 학기 동안 배운 내용 총정리하기");
                            _bn.Add("1/1");
                            _10.Add("");
                            _gk.Add("");
                        }
                    }
                    // Event ano values and semester-2 set_ano keys share one sorted list, as they
                    // did for semester 1.
                    _aa.Sort();
                    for (int kk = 0; kk < _is.Count; kk++)
                        _ia.Add(_aa.IndexOf(_is[kk]));
                    int jj2 = 0;
                    foreach (int dd in _ia)
                    {
                        try
                        {
                            _ss.Insert(dd, _1s[jj2]);
                            _hs.Insert(dd, _2s[jj2]);
                            _bn.Insert(dd, "1/1");
                            _10.Insert(dd, "∙");
                            _gk.Insert(dd, "◈" + _1s[jj2]);
                            _0s.Insert(dd, _4s[jj2]);
                            _oj.Insert(dd, _3s[jj2]);
                            _jo.Insert(dd, _5s[jj2]);
                        }
                        catch
                        {

                        }
                        jj2++;
                    }
                    // The second comparison is made after the event inserts. It controls both the
                    // trim and the second padding below.
                    cha = _ss.Count - _oj.Count;
                    if (cha > 0)
                        _ss.RemoveRange(_oj.Count, cha);
                    int numnum = 1;
                    string prev = "レ";
                    for (int kk = (_0s.Count - 1); kk >= 0; kk--)
                    {
                        if (prev != "レ")
                        {
                            if (_0s[kk] == prev)
                            {
                                _pa.Add("0");
                                numnum++;
                            }
                            else
                            {
                                _pa.Add(numnum.ToString());
                                numnum = 1;
                                prev = _0s[kk];
                            }
                        }
                        else
                        {
                            prev = _0s[kk];
                        }
                    }
                    if (prev != "レ")
                        _pa.Add(numnum.ToString());
                    _pa.Reverse();

                    numnum = 1;
                    prev = "レ";
                    for (int kk = (_ss.Count - 1); kk >= 0; kk--)
                    {
                        if (prev != "レ")
                        {
                            if (_ss[kk] == prev)
                            {
                                _ra.Add("0");
                                numnum++;
                            }
                            else
                            {
                                _ra.Add(numnum.ToString());
                                numnum = 1;
                                prev = _ss[kk];
                            }
                        }
                        else
                        {
                            prev = _ss[kk];
                        }
                    }
                    if (prev != "レ")
                        _ra.Add(numnum.ToString());
                    _ra.Reverse();

                    // cha here still holds the value from the post-insert comparison. A positive
                    // value was used to trim _ss and is skipped.
                    if (cha < 0)
                    {
                        cha = -1 * cha;
                        for (int tt = 0; tt < cha; tt++)
                        {
                            _ra.Add("1");
                            _ss.Add("학기말 총정리");
                            _hs.Add("한 학기 동안 배운 내용 총정리하기");
                            _bn.Add("1/1");
                            _10.Add("");
                            _gk.Add("");
                        }
                    }

                    // The height is computed from this table's own row count, independent of the
                    // semester-1 table.
                    int p_row = 1;
                    for (int tt = 1; tt < 50; tt++)
                    {
                        if ((tt * 38) > _oj.Count)
                        {
                            p_row = tt;
                            break;
                        }
                    }
                    int total_height = 68742;
                    int avg_row = _oj.Count + 1;
                    avg_row = avg_row / p_row;
                    int ress = 0;
                    if ((p_row > 1) && ((_oj.Count + 1) % p_row > 0))
                        ress = 1;
                    int height = total_height / (avg_row + 1 + ress);
                    string height_s = height.ToString();

                    // Semester 2 starts a new page after any earlier table, including this class's
                    // own semester-1 table. Here the header is built in sb2, so its Replace calls
                    // cannot touch earlier tables.
                    if ((jj != 0 || hakgi == 0 || hakgi == 1) && paper1_start)
                        sb.Append(paperr);
                    paper1_start = true;
                    sb2.Append(part2);
                    sb2.Replace("レ교과지도계획", f1.conv_subjfullname(subj_char) + "과 교육과정 연간지도계획");
                    sb2.Replace("レ학년", years + "학년도 2학기");
                    sb2.Replace("レ학교", title);
                    sb2.Replace("レ높", height_s);
                    sb.Append(sb2);
                    sb2.Remove(0, sb2.Length);
                    // The row counter restarts at 2 for this table, because row numbers are
                    // counted per table.
                    int l_row = 2;

                    for (int kk = 0; kk < _oj.Count; kk++)
                    {
                        l_row++;
                        if (kk != 0)
                            sb2.Append(part3row2);
                        else
                            sb2.Append(part3row1);

                        // Cells are cut before any token is filled, in the same order as for
                        // semester 1, so cellweek and celldan still match the raw fragment.
                        if (_pa[kk] == "0")
                        {
                            sb2.Replace(cellweek, "");
                        }
                        else
                        {
                            sb2.Replace("レ로스팬주", _pa[kk]);
                        }
                        if (_ra[kk] == "0")
                        {
                            sb2.Replace(celldan, "");
                        }
                        else
                        {
                            sb2.Replace("レ로스팬단", _ra[kk]);
                        }
                        sb2.Replace("レ로스팬단", "1");
                        sb2.Replace("レ로스팬주", "1");

                        // Semester-2 week shown with the offset applied. The bang_sisu[1] list is
                        // zero-based, so shown week n reads index n-1. bang_sisu is only used when
                        // the offset is on; without it, the raw week is printed.
                        if (adding_hangsa_week == true)
                        {
                            // With st2week on and stw 20, time3 is 19, so aweekt 23 prints 4. With
                            // bangno also on, the same row reads bang_sisu[1][3].
                            if (!bang_ok) sb2.Replace("주1", (Int32.Parse(_0s[kk]) - time3).ToString());
                            else sb2.Replace("주1", bang_sisu[1][Int32.Parse(_0s[kk]) - time3 - 1]);
                        }
                        else sb2.Replace("주1", _0s[kk]);
                        // As in semester 1, the date and weekday tokens are filled before any
                        // database text enters the row.
                        sb2.Replace("날", _oj[kk]);
                        sb2.Replace("요", _jo[kk]);
                        sb2.Replace("レ단", f1.get_text(_ss[kk]));
                        sb2.Replace("レ학", f1.get_text(_hs[kk]));
                        sb2.Replace("レ과", _bn[kk]);
                        sb2.Replace("レ쪽", f1.get_text(_10[kk]));
                        sb2.Replace("レ템", f1.get_text(_gk[kk]));
                        sb2.Replace("レ높", height_s);
                        sb2.Replace("レ로에", l_row.ToString());
                        sb.Append(sb2);
                        sb2.Remove(0, sb2.Length);

                    }
                    // l_row now points at the summary row of the semester-2 table.
                    l_row++;
                    sb2.Append(part3row3);
                    // Yearly total = semester-1 count from gong + this semester's row count. With
                    // 34 and 32 rows, the summary shows 32 for semester 2 and 66 for the year.
                    int agong = gong + _oj.Count;
                    sb2.Replace("レ템", "▶ 2학기 총 시수: " +
                        _oj.Count.ToString() + "시간    ▶ 연간 총 시수: " +
                        agong.ToString() + "시간");
                    sb2.Replace("レ높", height_s);
                    sb2.Replace("レ로에", l_row.ToString());
                    sb.Append(sb2);
                    sb2.Remove(0, sb2.Length);
                    // ec counts the summary row plus one, as in the semester-1 summary.
                    int ec = l_row + 1;
                    sb.Replace("レ로카운트", ec.ToString());
                    sb.Replace("レ엔드로", l_row.ToString());

                }
            }
            // All connections are closed together, only after every class has been processed.
            Conn0.Close();
            ConnSM.Close();
            Conn7.Close();
            Conn9.Close();

            // The tail closes the document. It is appended once, after all tables.
            sb.Append(f1.get_fromfile(filename + "5tail"));

            // hakgi 1 and 2 give "1학기" and "2학기". 0 gives "1_2학기", and any other value is used as
            // its own number.
            string hakgi_s = hakgi.ToString() + "학기";
            if (hakgi == 0) hakgi_s = "1_2학기";
            // The output is rewritten in full on each run, and the file name depends only on
            // hakgi. hakgi 0 gets "1_2학기" in place of a number. StreamWriter writes UTF-8 by
            // default. Process.Start opens the file with the application registered for .hwp.
            StreamWriter writer = new StreamWriter("./hwp/전담교과지도계획_" + hakgi_s + ".hwp");
            // The whole document is written in one call from sb after the tail has been appended.
            writer.Write(sb);
            writer.Close();
            // The file is opened through the shell with the same relative path written with
            // backslashes, resolved from the working directory.
            System.Diagnostics.Process.Start(".\\hwp\\전담교과지도계획_" + hakgi_s + ".hwp");
        }

        /// <summary>
        /// Same merge and layout as save_jindo_nal_hml_jundam, but for the week-based template. The
        /// week cell and the period cell share the same span. The date cell shows the period text
        /// stored for each week in ypone (semester 1) or yptwo (semester 2), not the timetable
        /// date.
        /// </summary>
        public void save_jindo_week_hml_jundam(List<string> hak_ban_subj, int hakgi)
        {
            // The setup up to the template reads matches save_jindo_nal_hml_jundam. The
            // differences are the template folder, the extra cellgigan fragment and the _j2 list.
            g_siilsu_get.Form1 f1 = new g_siilsu_get.Form1(1);

            List<string>[] bang_sisu = null;
            bool bang_ok = false;
            if (IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
            {
                bang_ok = true;
                bang_sisu = f1.conv_bangsisu();
            }
            List<string> jundam_subj = new List<string>();
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + "jundam.mdb");
            Conn.Open();
            string stt = "Select jyear, jban, jsubj From jundam order by jyear, jban, jsubj";
            OleDbCommand Comm = new OleDbCommand(stt, Conn);
            OleDbDataReader Reader = Comm.ExecuteReader();
            while (Reader.Read())
            {
                string sss = Reader[0].ToString() + "-" + Reader[1].ToString() + "-" + Reader[2].ToString();
                jundam_subj.Add(sss);
            }
            Reader.Close();
            Conn.Close();

            List<string> _0s = new List<string>(150);
            List<string> _oj = new List<string>(150);
            List<string> _jo = new List<string>(150);
            // _j2 gets one period text per merged row from ypone or yptwo. It is filled after the
            // events are inserted, so it follows the merged row order.
            List<string> _j2 = new List<string>(150);
            List<string> _ss = new List<string>(150);
            List<string> _hs = new List<string>(150);
            List<string> _gk = new List<string>(150);
            List<string> _bn = new List<string>(150);
            List<string> _10 = new List<string>(150);
            List<int> _aa = new List<int>(150);
            List<string> _pa = new List<string>(150);
            List<string> _ra = new List<string>(150);
            List<int> _ia = new List<int>(20);
            List<string> _1s = new List<string>(150);
            List<string> _2s = new List<string>(150);
            List<int> _is = new List<int>(150);
            List<string> _3s = new List<string>(150);
            List<string> _4s = new List<string>(150);
            List<string> _5s = new List<string>(150);


            OleDbConnection Conn0 = new OleDbConnection(ConStr);
            Conn0.Open();
            stt = "Select st2, stw From time_table order by u1";
            OleDbCommand Comm0 = new OleDbCommand(stt, Conn0);
            OleDbDataReader Reader0 = Comm0.ExecuteReader();
            Reader0.Read();
            int time1 = Int32.Parse(Reader0[0].ToString());
            Reader0.Read();
            int time2 = Int32.Parse(Reader0[0].ToString());
            int time3 = Int32.Parse(Reader0[1].ToString());
            Reader0.Close();

            bool adding_hangsa_week = true;
            if (IniControl.getIni(".\\sett.ini", "set", "st2week") != "1")
                adding_hangsa_week = false;
            else
                time3--;

            // The same four connections as the date-based export are opened up front and held for
            // the whole class loop.
            OleDbConnection Conn7 = new OleDbConnection(ConStrsj1);
            Conn7.Open();
            OleDbConnection Conn9 = new OleDbConnection(ConStrsj2);
            Conn9.Open();
            OleDbConnection ConnSM = new OleDbConnection(ConStr2);
            ConnSM.Open();

            // The week-based fragments are in a different folder from the date-based ones but use
            // the same suffixes, plus cellgigan2.
            string filename = "./prt_db/sisucheck/jindo_week/sisucheck_pfdb_";
            string part2 = f1.get_fromfile(filename + "2tablehead");
            string part3row1 = f1.get_fromfile(filename + "3row1");
            string part3row2 = f1.get_fromfile(filename + "3row2");
            string cellweek = f1.get_fromfile(filename + "cellweek2");
            // cellgigan is the period cell's markup. It is cut together with cellweek when a row
            // falls inside a week run.
            string cellgigan = f1.get_fromfile(filename + "cellgigan2");
            string celldan = f1.get_fromfile(filename + "celldan2");
            string part3row3 = f1.get_fromfile(filename + "3row3");

            StringBuilder sb = new StringBuilder(1000000);
            StringBuilder sb2 = new StringBuilder(10000);
            string paperr = @"</TABLE><CHAR /></TEXT></P><P ColumnBreak=""false"" PageBreak=""true"" ParaShape=""1"" Style=""0""><TEXT CharShape=""1"">";
            string years = IniControl.getIni(".\\inis.ini", "ayear", "ayear");
            int gong = 0;

            sb.Append(f1.get_fromfile(filename + "1pre"));
            string[] font_set = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
            sb.Replace("レ폰트1", font_set[4]);
            sb.Replace("レ폰트2", font_set[0]);
            sb.Replace("レ폰트3", font_set[3]);
            sb.Replace("レ폰트4", font_set[2]);
            sb.Replace("レ폰트5", font_set[1]);
            sb.Replace("レ배경색1", font_set[5]);

            bool paper1_start = false;
            for (int jj = 0; jj < hak_ban_subj.Count; jj++)
            {
                string[] aa = hak_ban_subj[jj].Split('-');
                string hak_ban = hak_ban_subj[jj];
                string grade = hak_ban.Substring(0, 1);
                string subj_char = aa[2].Substring(0, 1);
                string unit_table = grade + subj_char + "_" + aa[1];
                string slot_subj = subj_char + "-" + aa[0] + aa[1];
                string title = aa[0] + "학년 " + aa[1] + "반";
                string subj = aa[2];
                string subj2 = conv_hangsubj(grade, subj);

                // _j2 is cleared with the other lists, so period texts from the previous class or
                // semester never carry over.
                _0s.Clear();
                _oj.Clear();
                _jo.Clear();
                _j2.Clear();
                _ss.Clear();
                _hs.Clear();
                _gk.Clear();
                _bn.Clear();
                _10.Clear();
                _aa.Clear();
                _pa.Clear();
                _ra.Clear();
                _ia.Clear();
                _1s.Clear();
                _2s.Clear();
                _is.Clear();
                _3s.Clear();
                _4s.Clear();
                _5s.Clear();

                gong = 0;
                stt = "Select aweekt, adate, aday, ailsu, achasi, ano From year_table " +
                    "where ano < " + time2 + " and asubj like ?" +
                    " and ailsu in ( '1', '5') order by ano";

                OleDbCommand Comm1 = new OleDbCommand(stt, Conn0);
                Comm1.Parameters.AddWithValue("@asubj", "%" + slot_subj + "%");
                OleDbDataReader Reader1 = Comm1.ExecuteReader();
                while (Reader1.Read())
                {
                    _0s.Add(Reader1[0].ToString());
                    _oj.Add(Reader1[1].ToString());
                    _jo.Add(Reader1[2].ToString());
                    _gk.Add("");
                    _aa.Add(set_ano(Reader1[1].ToString(), Reader1[4].ToString()));
                }
                Reader1.Close();

                // A class with no semester-1 timetable rows skips the period lookup and writes no
                // semester-1 table.
                if (_oj.Count != 0)
                {
                    stt = "Select sdan, ssub, scs, sct, sgs From " + unit_table + " order by sno";
                    OleDbCommand Command7 = new OleDbCommand(stt, Conn7);
                    OleDbDataReader Reader7 = Command7.ExecuteReader();
                    while (Reader7.Read())
                    {
                        _hs.Add(Reader7[1].ToString());
                        _bn.Add(Reader7[2].ToString() + "/" + Reader7[3].ToString());
                        _ss.Add(Reader7[0].ToString());
                        _10.Add(Reader7[4].ToString());
                    }
                    Reader7.Close();

                    if (subj2.Length < 3)
                    {
                        stt = "Select ahname, ahsubjcon, ano, ahmd From hangsasubj where " +
                            "(ahsubj like ?) and (huyear like ?) and (mdno < " + time1 + ") order by ano";
                    }
                    else
                    {
                        stt = "Select ahname, ahsubjcon, ano, ahmd From hangsasubj where (" +
                            "ahsubj like ? or ahsubj like ?) and (huyear like ?) and (mdno < " + time1 + ") order by ano";
                    }
                    OleDbCommand Command92 = new OleDbCommand(stt, ConnSM);
                    if (subj2.Length < 3)
                        Command92.Parameters.AddWithValue("@subj", "%" + subj2 + "%");
                    else
                    {
                        string[] ss = subj2.Split('.');
                        Command92.Parameters.AddWithValue("@subj1", "%" + ss[0] + "%");
                        Command92.Parameters.AddWithValue("@subj2", "%" + ss[1] + "%");
                    }
                    Command92.Parameters.AddWithValue("@huyear", "%" + grade + "%");
                    OleDbDataReader Reader92 = Command92.ExecuteReader();
                    while (Reader92.Read())
                    {
                        _1s.Add(Reader92[0].ToString());
                        _2s.Add(Reader92[1].ToString());
                        _is.Add(Reader92.GetInt32(2));
                        _aa.Add(Reader92.GetInt32(2));
                        string[] weekday = get_hangsa_week_yuil(Reader92[3].ToString(), ConnSM);
                        _3s.Add(Reader92[3].ToString());
                        _4s.Add(weekday[0]);
                        _5s.Add(weekday[1]);
                    }
                    Reader92.Close();

                    int cha = _ss.Count - _oj.Count;
                    if (cha < 0)
                    {
                        cha = -1 * cha;
                        for (int ff = 0; ff < cha; ff++)
                        {
                            _ra.Add("1");
                            _ss.Add("학기말 총정리");
                            _hs.Add("한 학기 동안 배운 내용 총정리하기");
                            _bn.Add("1/1");
                            _10.Add("");
                            _gk.Add("");
                        }
                    }
                    // The merge of event ano values with timetable keys is the same as in the
                    // date-based export.
                    _aa.Sort();
                    for (int kk = 0; kk < _is.Count; kk++)
                        _ia.Add(_aa.IndexOf(_is[kk]));
                    int jj2 = 0;
                    foreach (int dd in _ia)
                    {
                        try
                        {
                            _ss.Insert(dd, _1s[jj2]);
                            _hs.Insert(dd, _2s[jj2]);
                            _bn.Insert(dd, "1/1");
                            _10.Insert(dd, "∙");
                            _gk.Insert(dd, "◈" + _1s[jj2]);
                            _0s.Insert(dd, _4s[jj2]);
                            _oj.Insert(dd, _3s[jj2]);
                            _jo.Insert(dd, _5s[jj2]);
                        }
                        catch
                        {
                        }
                        jj2++;
                    }

                    cha = _ss.Count - _oj.Count;
                    if (cha > 0)
                        _ss.RemoveRange(_oj.Count, cha);

                    // Adds one _j2 entry per row from ypone by week number. Each week must have
                    // exactly one row there. Zero or several rows would shift _j2 against the
                    // other lists, and the row loop reads _j2[kk].
                    for (int kk = 0; kk < _0s.Count; kk++)
                    {
                        // The query text is the same for every row, and only the week parameter
                        // changes. A row in week 7 reads ypone where pw = 7.
                        stt = "Select pd From ypone Where pw = ?";
                        OleDbCommand pd_command = new OleDbCommand(stt, ConnSM);
                        // Int32.Parse throws on a week text that is not a number. For event rows,
                        // that text is the atweek value from sm_md.
                        pd_command.Parameters.AddWithValue("@pw", Int32.Parse(_0s[kk]));
                        OleDbDataReader pd_reader = pd_command.ExecuteReader();
                        while (pd_reader.Read())
                        {
                            // Each matching row appends one entry. This loop is the only place _j2
                            // grows during semester 1.
                            _j2.Add(pd_reader[0].ToString());
                        }
                        pd_reader.Close();
                    }

                    // The span walks run on the merged lists after _j2 is filled. They do not read
                    // _j2.
                    int numnum = 1;
                    string prev = "レ";
                    for (int kk = (_0s.Count - 1); kk >= 0; kk--)
                    {
                        if (prev != "レ")
                        {
                            if (_0s[kk] == prev)
                            {
                                _pa.Add("0");
                                numnum++;
                            }
                            else
                            {
                                _pa.Add(numnum.ToString());
                                numnum = 1;
                                prev = _0s[kk];
                            }
                        }
                        else
                        {
                            prev = _0s[kk];
                        }
                    }
                    if (prev != "レ")
                        _pa.Add(numnum.ToString());
                    _pa.Reverse();

                    numnum = 1;
                    prev = "レ";
                    for (int kk = (_ss.Count - 1); kk >= 0; kk--)
                    {
                        if (prev != "レ")
                        {
                            if (_ss[kk] == prev)
                            {
                                _ra.Add("0");
                                numnum++;
                            }
                            else
                            {
                                _ra.Add(numnum.ToString());
                                numnum = 1;
                                prev = _ss[kk];
                            }
                        }
                        else
                        {
                            prev = _ss[kk];
                        }
                    }
                    if (prev != "レ")
                        _ra.Add(numnum.ToString());
                    _ra.Reverse();

                    // Pads with the review unit if there are still fewer unit rows than timetable
                    // rows after the events are inserted.
                    if (cha < 0)
                    {
                        cha = -1 * cha;
                        for (int tt = 0; tt < cha; tt++)
                        {
                            _ra.Add("1");
                            _ss.Add("학기말 총정리");
                            _hs.Add("한 학기 동안 배운 내용 총정리하기");
                            _bn.Add("1/1");
                            _10.Add("");
                            _gk.Add("");
                        }
                    }

                    int p_row = 1;
                    for (int tt = 1; tt < 50; tt++)
                    {
                        if ((tt * 38) > _oj.Count)
                        {
                            p_row = tt;
                            break;
                        }
                    }
                    int total_height = 68742;
                    int avg_row = _oj.Count + 1;
                    avg_row = avg_row / p_row;
                    int ress = 0;
                    if ((p_row > 1) && ((_oj.Count + 1) % p_row > 0))
                        ress = 1;
                    int height = total_height / (avg_row + 1 + ress);
                    string height_s = height.ToString();

                    if (hakgi != 2)
                    {
                        if ((jj != 0) && paper1_start)
                            sb.Append(paperr);
                        paper1_start = true;
                        sb.Append(part2);
                        sb.Replace("レ교과지도계획", f1.conv_subjfullname(subj_char) + "과 교육과정 연간지도계획");
                        sb.Replace("レ학년", years + "학년도 1학기");
                        sb.Replace("レ학교", title);
                        sb.Replace("レ높", height_s);

                        // Row numbering starts from 2, as in the date-based template.
                        int l_row = 2;

                        for (int kk = 0; kk < _oj.Count; kk++)
                        {
                            l_row++;
                            if (kk != 0)
                                sb2.Append(part3row2);
                            else
                                sb2.Append(part3row1);

                            // The week and period cells are dropped or spanned together, using the
                            // same _pa run lengths.
                            if (_pa[kk] == "0")
                            {
                                sb2.Replace(cellweek, "");
                                sb2.Replace(cellgigan, "");
                            }
                            else
                            {
                                sb2.Replace("レ로스팬주", _pa[kk]);
                                // The period cell's span token gets the same value as the week
                                // cell's, so both columns merge over the same rows.
                                sb2.Replace("レ로스팬기", _pa[kk]);
                            }
                            if (_ra[kk] == "0")
                            {
                                sb2.Replace(celldan, "");
                            }
                            else
                            {
                                sb2.Replace("レ로스팬단", _ra[kk]);
                            }
                            sb2.Replace("レ로스팬단", "1");
                            sb2.Replace("レ로스팬기", "1");
                            sb2.Replace("レ로스팬주", "1");

                            // Week placeholders here are "レ"-prefixed, unlike the date template's
                            // "주1".
                            if (!bang_ok) sb2.Replace("レ주", _0s[kk]);
                            else sb2.Replace("レ주", bang_sisu[0][Int32.Parse(_0s[kk]) - 1]);
                            // The date column shows the period text for the row's week, not the
                            // date in _oj. _jo is not read in this template.
                            sb2.Replace("レ날", _j2[kk]);
                            sb2.Replace("レ단", f1.get_text(_ss[kk]));
                            sb2.Replace("レ학", f1.get_text(_hs[kk]));
                            sb2.Replace("レ과", _bn[kk]);
                            sb2.Replace("レ쪽", f1.get_text(_10[kk]));
                            sb2.Replace("レ템", f1.get_text(_gk[kk]));
                            sb2.Replace("レ높", height_s);
                            sb2.Replace("レ로에", l_row.ToString());
                            sb.Append(sb2);
                            sb2.Remove(0, sb2.Length);

                        }
                        l_row++;
                        sb2.Append(part3row3);
                        // gong counts semester-1 rows, including events. The semester-2 summary
                        // adds it to the yearly total.
                        gong = _oj.Count;
                        sb2.Replace("レ템",
                        "▶ 1학기 총 시수: " +
                        gong.ToString() + "시간");
                        sb2.Replace("レ높", height_s);
                        sb2.Replace("レ로에", l_row.ToString());
                        sb.Append(sb2);
                        sb2.Remove(0, sb2.Length);
                        int ec = l_row + 1;
                        sb.Replace("レ로카운트", ec.ToString());
                        sb.Replace("レ엔드로", l_row.ToString());

                    }
                }

                // Semester-1 rows were merged even when hakgi is 2, so this gives the yearly total
                // its semester-1 count.
                if (hakgi == 2)
                {
                    gong = _oj.Count;
                }
                else if (hakgi == 1)
                {
                    continue;
                }


                // Semester 2 starts from cleared lists, _j2 included. gong is the only value
                // carried over.
                _0s.Clear();
                _oj.Clear();
                _jo.Clear();
                _j2.Clear();
                _ss.Clear();
                _hs.Clear();
                _gk.Clear();
                _bn.Clear();
                _10.Clear();
                _aa.Clear();
                _pa.Clear();
                _ra.Clear();
                _ia.Clear();
                _1s.Clear();
                _2s.Clear();
                _is.Clear();
                _3s.Clear();
                _4s.Clear();
                _5s.Clear();
                stt = "Select aweekt, adate, aday, ailsu, achasi From year_table " +
                    "where ano >= " + time2 + " and asubj like ?" +
                    " and ailsu in ( '1', '5') order by ano";
                OleDbCommand Comm2 = new OleDbCommand(stt, Conn0);
                Comm2.Parameters.AddWithValue("@asubj", "%" + slot_subj + "%");
                OleDbDataReader Reader2 = Comm2.ExecuteReader();
                while (Reader2.Read())
                {
                    _0s.Add(Reader2[0].ToString());
                    _oj.Add(Reader2[1].ToString());
                    _jo.Add(Reader2[2].ToString());
                    _gk.Add("");
                    _aa.Add(set_ano(Reader2[1].ToString(), Reader2[4].ToString()));
                }
                Reader2.Close();

                // A class with no semester-2 timetable rows writes nothing further for this entry.
                if (_oj.Count != 0)
                {
                    stt = "Select sdan, ssub, scs, sct, sgs From " + unit_table + " order by sno";
                    OleDbCommand Command9 = new OleDbCommand(stt, Conn9);
                    OleDbDataReader Reader9 = Command9.ExecuteReader();
                    while (Reader9.Read())
                    {
                        _hs.Add(Reader9[1].ToString());
                        _bn.Add(Reader9[2].ToString() + "/" + Reader9[3].ToString());
                        _ss.Add(Reader9[0].ToString());
                        _10.Add(Reader9[4].ToString());
                    }
                    Reader9.Close();

                    if (subj2.Length < 3)
                    {
                        stt = "Select ahname, ahsubjcon, ano, ahmd From hangsasubj where " +
                            "(ahsubj like ?) and (huyear like ?) and (mdno >= " + time1 + ") order by ano";
                    }
                    else
                    {
                        stt = "Select ahname, ahsubjcon, ano, ahmd From hangsasubj where (" +
                            "ahsubj like ? or ahsubj like ?) and (huyear like ?) and (mdno >= " + time1 + ") order by ano";
                    }
                    OleDbCommand Command9c = new OleDbCommand(stt, ConnSM);
                    if (subj2.Length < 3)
                        Command9c.Parameters.AddWithValue("@subj", "%" + subj2 + "%");
                    else
                    {
                        string[] ss = subj2.Split('.');
                        Command9c.Parameters.AddWithValue("@subj1", "%" + ss[0] + "%");
                        Command9c.Parameters.AddWithValue("@subj2", "%" + ss[1] + "%");
                    }
                    Command9c.Parameters.AddWithValue("@huyear", "%" + grade + "%");
                    OleDbDataReader Reader9c = Command9c.ExecuteReader();
                    while (Reader9c.Read())
                    {
                        _1s.Add(Reader9c[0].ToString());
                        _2s.Add(Reader9c[1].ToString());
                        _is.Add(Reader9c.GetInt32(2));
                        _aa.Add(Reader9c.GetInt32(2));

                        string[] weekday = get_hangsa_week_yuil(Reader9c[3].ToString(), ConnSM);
                        _3s.Add(Reader9c[3].ToString());
                        _4s.Add(weekday[0]);
                        _5s.Add(weekday[1]);
                    }
                    Reader9c.Close();

                    int cha = _ss.Count - _oj.Count;
                    if (cha < 0)
                    {
                        cha = -1 * cha;
                        for (int ff = 0; ff < cha; ff++)
                        {
                            _ra.Add("1");
                            _ss.Add("학기말 총정리");
                            _hs.Add("한 학기 동안 배운 내용 총정리하기");
                            _bn.Add("1/1");
                            _10.Add("");
                            _gk.Add("");
                        }
                    }
                    // Event placement in semester 2 repeats the semester-1 merge on the semester-2
                    // keys.
                    _aa.Sort();
                    for (int kk = 0; kk < _is.Count; kk++)
                        _ia.Add(_aa.IndexOf(_is[kk]));
                    int jj2 = 0;
                    foreach (int dd in _ia)
                    {
                        try
                        {
                            _ss.Insert(dd, _1s[jj2]);
                            _hs.Insert(dd, _2s[jj2]);
                            _bn.Insert(dd, "1/1");
                            _10.Insert(dd, "∙");
                            _gk.Insert(dd, "◈" + _1s[jj2]);
                            _0s.Insert(dd, _4s[jj2]);
                            _oj.Insert(dd, _3s[jj2]);
                            _jo.Insert(dd, _5s[jj2]);
                        }
                        catch
                        {


                        }
                        jj2++;
                    }
                    cha = _ss.Count - _oj.Count;
                    if (cha > 0)
                        _ss.RemoveRange(_oj.Count, cha);

                    int numnum = 1;
                    string prev = "レ";
                    for (int kk = (_0s.Count - 1); kk >= 0; kk--)
                    {
                        if (prev != "レ")
                        {
                            if (_0s[kk] == prev)
                            {
                                _pa.Add("0");
                                numnum++;
                            }
                            else
                            {
                                _pa.Add(numnum.ToString());
                                numnum = 1;
                                prev = _0s[kk];
                            }
                        }
                        else
                        {
                            prev = _0s[kk];
                        }
                    }
                    if (prev != "レ")
                        _pa.Add(numnum.ToString());
                    _pa.Reverse();

                    numnum = 1;
                    prev = "レ";
                    for (int kk = (_ss.Count - 1); kk >= 0; kk--)
                    {
                        if (prev != "レ")
                        {
                            if (_ss[kk] == prev)
                            {
                                _ra.Add("0");
                                numnum++;
                            }
                            else
                            {
                                _ra.Add(numnum.ToString());
                                numnum = 1;
                                prev = _ss[kk];
                            }
                        }
                        else
                        {
                            prev = _ss[kk];
                        }
                    }
                    if (prev != "レ")
                        _ra.Add(numnum.ToString());
                    _ra.Reverse();

                    // cha is the post-insert comparison. Only a negative value leads to padding
                    // here.
                    if (cha < 0)
                    {
                        cha = -1 * cha;
                        for (int tt = 0; tt < cha; tt++)
                        {
                            _ra.Add("1");
                            _ss.Add("학기말 총정리");
                            _hs.Add("한 학기 동안 배운 내용 총정리하기");
                            _bn.Add("1/1");
                            _10.Add("");
                            _gk.Add("");
                        }
                    }

                    int p_row = 1;
                    for (int tt = 1; tt < 50; tt++)
                    {
                        if ((tt * 38) > _oj.Count)
                        {
                            p_row = tt;
                            break;
                        }
                    }
                    int total_height = 68742;
                    int avg_row = _oj.Count + 1;
                    avg_row = avg_row / p_row;
                    int ress = 0;
                    if ((p_row > 1) && ((_oj.Count + 1) % p_row > 0))
                        ress = 1;
                    int height = total_height / (avg_row + 1 + ress);
                    string height_s = height.ToString();

                    // The semester-2 period text comes from yptwo and is keyed by the raw aweekt,
                    // not by the offset week that is printed.
                    for (int kk = 0; kk < _0s.Count; kk++)
                    {
                        stt = "Select pd From yptwo Where pw = ?";
                        OleDbCommand pd_command = new OleDbCommand(stt, ConnSM);
                        // For example, with st2week on and stw 20, a row with aweekt 23 prints
                        // week 4 but reads yptwo where pw = 23.
                        pd_command.Parameters.AddWithValue("@pw", Int32.Parse(_0s[kk]));
                        OleDbDataReader pd_reader = pd_command.ExecuteReader();
                        while (pd_reader.Read())
                        {
                            _j2.Add(pd_reader[0].ToString());
                        }
                        pd_reader.Close();
                    }

                    // Starts a new page after any table already written, including this class's
                    // semester-1 table.
                    if ((jj != 0 || hakgi == 0 || hakgi == 1) && paper1_start)
                        sb.Append(paperr);
                    // paper1_start is set even when the previous check added no break, so every
                    // later table gets one.
                    paper1_start = true;
                    sb2.Append(part2);
                    sb2.Replace("レ교과지도계획", f1.conv_subjfullname(subj_char) + "과 교육과정 연간지도계획");
                    sb2.Replace("レ학년", years + "학년도 2학기");
                    sb2.Replace("レ학교", title);
                    sb2.Replace("レ높", height_s);
                    sb.Append(sb2);
                    sb2.Remove(0, sb2.Length);

                    int l_row = 2;

                    for (int kk = 0; kk < _oj.Count; kk++)
                    {
                        l_row++;
                        if (kk != 0)
                            sb2.Append(part3row2);
                        else
                            sb2.Append(part3row1);

                        if (_pa[kk] == "0")
                        {
                            sb2.Replace(cellweek, "");
                            sb2.Replace(cellgigan, "");
                        }
                        else
                        {
                            sb2.Replace("レ로스팬주", _pa[kk]);
                            sb2.Replace("レ로스팬기", _pa[kk]);
                        }
                        if (_ra[kk] == "0")
                        {
                            sb2.Replace(celldan, "");
                        }
                        else
                        {
                            sb2.Replace("レ로스팬단", _ra[kk]);
                        }
                        sb2.Replace("レ로스팬단", "1");
                        sb2.Replace("レ로스팬기", "1");
                        sb2.Replace("レ로스팬주", "1");



                        // With the offset on, the printed week is aweekt minus time3. The
                        // bang_sisu[1] lookup is zero-based on that shifted week.
                        if (adding_hangsa_week == true)
                        {
                            // With stw 20, time3 is 19, so aweekt 25 prints 6 and, with bangno on,
                            // reads bang_sisu[1][5].
                            if (!bang_ok) sb2.Replace("レ주", (Int32.Parse(_0s[kk]) - time3).ToString());
                            else sb2.Replace("レ주", bang_sisu[1][Int32.Parse(_0s[kk]) - time3 - 1]);
                        }
                        else sb2.Replace("レ주", _0s[kk]);
                        // As in semester 1, the period text comes from _j2 by the same row index.
                        sb2.Replace("レ날", _j2[kk]);
                        sb2.Replace("レ단", f1.get_text(_ss[kk]));
                        sb2.Replace("レ학", f1.get_text(_hs[kk]));
                        sb2.Replace("レ과", _bn[kk]);
                        sb2.Replace("レ쪽", f1.get_text(_10[kk]));
                        sb2.Replace("レ템", f1.get_text(_gk[kk]));
                        sb2.Replace("レ높", height_s);
                        sb2.Replace("レ로에", l_row.ToString());
                        sb.Append(sb2);
                        sb2.Remove(0, sb2.Length);

                    }
                    l_row++;
                    sb2.Append(part3row3);
                    int agong = gong + _oj.Count;
                    sb2.Replace("レ템", "▶ 2학기 총 시수: " +
                        _oj.Count.ToString() + "시간    ▶ 연간 총 시수: " +
                        agong.ToString() + "시간");
                    sb2.Replace("レ높", height_s);
                    sb2.Replace("レ로에", l_row.ToString());
                    sb.Append(sb2);
                    sb2.Remove(0, sb2.Length);
                    int ec = l_row + 1;
                    sb.Replace("レ로카운트", ec.ToString());
                    sb.Replace("レ엔드로", l_row.ToString());

                }
            }
            // The connections close only after the last class, before the tail is added.
            Conn0.Close();
            ConnSM.Close();
            Conn7.Close();
            Conn9.Close();

            // The tail fragment comes from the week-based folder and is appended once.
            sb.Append(f1.get_fromfile(filename + "5tail"));

            string hakgi_s = hakgi.ToString() + "학기";
            if (hakgi == 0) hakgi_s = "1_2학기";
            StreamWriter writer = new StreamWriter("./hwp/전담교과지도계획_" + hakgi_s + ".hwp");
            writer.Write(sb);
            writer.Close();
            System.Diagnostics.Process.Start(".\\hwp\\전담교과지도계획_" + hakgi_s + ".hwp");
        }

        /// <summary>
        /// Older Excel export using the Jet provider and the .xls template. Each merged row goes
        /// into the 학습내용자료 sheet. In this method, _ra and _pa hold the total-count and materials
        /// columns, not row spans.
        /// </summary>
        public void save_jindo_excel_jundam_old(List<string> hak_ban_subj, int hakgi)
        {
            // The workbook is unpacked into .\excel and then opened in place, so the inserts
            // change that unpacked copy.
            string dir = ".\\excel";
            string emptyf = @".\excel\sampexl.xls";
            kju_zip zz = new kju_zip();
            // Unpacks the sample workbook into .\excel, and emptyf is opened from there right
            // after.
            zz.unzip_files(@".\prt_db\exc\sampexl", dir);

            string dc = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
            // Excel 8.0 selects the .xls format. HDR=yes makes the first sheet row supply the
            // column names that the insert lists.
            string option = @";Extended Properties=""Excel 8.0;HDR=yes""";
            // Conn2 stays open across every class and both semesters, so all rows go into the same
            // workbook.
            OleDbConnection Conn2 = new OleDbConnection(dc + emptyf + option);
            Conn2.Open();

            g_siilsu_get.Form1 f1 = new g_siilsu_get.Form1(1);
            List<string> jundam_subj = new List<string>();
            // The jundam rows are read the same way as in the document exports.
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + "jundam.mdb");
            Conn.Open();
            string stt = "Select jyear, jban, jsubj From jundam order by jyear, jban, jsubj";
            OleDbCommand Comm = new OleDbCommand(stt, Conn);
            OleDbDataReader Reader = Comm.ExecuteReader();
            while (Reader.Read())
            {
                string sss = Reader[0].ToString() + "-" + Reader[1].ToString() + "-" + Reader[2].ToString();
                jundam_subj.Add(sss);
            }
            Reader.Close();
            Conn.Close();

            List<string> _0s = new List<string>(150);
            List<string> _oj = new List<string>(150);
            List<string> _jo = new List<string>(150);
            List<string> _ss = new List<string>(150);
            List<string> _hs = new List<string>(150);
            List<string> _gk = new List<string>(150);
            List<string> _bn = new List<string>(150);
            List<string> _10 = new List<string>(150);
            List<int> _aa = new List<int>(150);
            List<string> _pa = new List<string>(150);
            List<string> _ra = new List<string>(150);
            List<int> _ia = new List<int>(20);
            List<string> _1s = new List<string>(150);
            List<string> _2s = new List<string>(150);
            List<int> _is = new List<int>(150);
            List<string> _3s = new List<string>(150);
            List<string> _4s = new List<string>(150);
            List<string> _5s = new List<string>(150);

            OleDbConnection Conn0 = new OleDbConnection(ConStr);
            Conn0.Open();
            stt = "Select st2, stw From time_table order by u1";
            OleDbCommand Comm0 = new OleDbCommand(stt, Conn0);
            OleDbDataReader Reader0 = Comm0.ExecuteReader();
            Reader0.Read();
            // time1 and time2 split events and timetable rows exactly as in the document exports.
            int time1 = Int32.Parse(Reader0[0].ToString());
            Reader0.Read();
            int time2 = Int32.Parse(Reader0[0].ToString());
            // Only parsed, and the value is not kept. A non-number in stw still throws here.
            Int32.Parse(Reader0[1].ToString());
            Reader0.Close();

            OleDbConnection Conn7 = new OleDbConnection(ConStrsj1);
            Conn7.Open();
            OleDbConnection Conn9 = new OleDbConnection(ConStrsj2);
            Conn9.Open();
            OleDbConnection ConnSM = new OleDbConnection(ConStr2);
            ConnSM.Open();

            // n_num is the 출력순 value. It is reset before each semester's rows and again after each
            // class.
            int n_num = 1;

            for (int jj = 0; jj < hak_ban_subj.Count; jj++)
            {
                string[] aa = hak_ban_subj[jj].Split('-');
                string hak_ban = hak_ban_subj[jj];
                string grade = hak_ban.Substring(0, 1);
                string subj_char = aa[2].Substring(0, 1);
                string unit_table = grade + subj_char + "_" + aa[1];
                string slot_subj = subj_char + "-" + aa[0] + aa[1];
                // conv_hangsubj receives the one-character subject here, so it returns it
                // unchanged and subj2 has length 1.
                string subj2 = conv_hangsubj(grade, subj_char);

                // Runs for hakgi 0 and 1.
                if (hakgi != 2)
                {
                    _0s.Clear();
                    _oj.Clear();
                    _jo.Clear();
                    _ss.Clear();
                    _hs.Clear();
                    _gk.Clear();
                    _bn.Clear();
                    _10.Clear();
                    _aa.Clear();
                    _pa.Clear();
                    _ra.Clear();
                    _ia.Clear();
                    _1s.Clear();
                    _2s.Clear();
                    _is.Clear();
                    _3s.Clear();
                    _4s.Clear();
                    _5s.Clear();

                    stt = "Select aweekt, adate, aday, ailsu, achasi, ano From year_table " +
                        "where ano < " + time2 + " and asubj like ?" +
                        " and ailsu in ( '1', '5') order by ano";
                    OleDbCommand Comm1 = new OleDbCommand(stt, Conn0);
                    Comm1.Parameters.AddWithValue("@asubj", "%" + slot_subj + "%");
                    OleDbDataReader Reader1 = Comm1.ExecuteReader();
                    while (Reader1.Read())
                    {
                        // Unlike the document exports, no _gk entry is added per timetable row.
                        // _gk is filled from the unit table's sgt column instead.
                        _0s.Add(Reader1[0].ToString());
                        _oj.Add(Reader1[1].ToString());
                        _jo.Add(Reader1[2].ToString());
                        _aa.Add(set_ano(Reader1[1].ToString(), Reader1[4].ToString()));
                    }
                    Reader1.Close();

                    if (_oj.Count != 0)
                    {
                        // Seven unit columns are read: sct fills _ra (total periods), sgt fills
                        // _gk (extra pages) and sjun fills _pa (materials).
                        stt = "Select sdan, ssub, scs, sct, sgs, sgt, sjun From " + unit_table + " order by sno";
                        OleDbCommand Command7 = new OleDbCommand(stt, Conn7);
                        OleDbDataReader Reader7 = Command7.ExecuteReader();
                        while (Reader7.Read())
                        {
                            _hs.Add(Reader7[1].ToString());
                            // _bn keeps scs on its own here, with no "/sct" suffix.
                            _bn.Add(Reader7[2].ToString());
                            _ss.Add(Reader7[0].ToString());
                            _10.Add(Reader7[4].ToString());
                            _gk.Add(Reader7[5].ToString());
                            _ra.Add(Reader7[3].ToString());
                            _pa.Add(Reader7[6].ToString());
                        }
                        Reader7.Close();

                        // With a one-character subj2 such as "영", the pattern is "%영%", which
                        // matches any ahsubj containing that character.
                        if (subj2.Length == 1)
                        {
                            stt = "Select ahname, ahsubjcon, ano, ahmd From hangsasubj where " +
                                "(ahsubj like ?) and (huyear like ?) and (mdno < " + time1 + ") order by ano";
                        }
                        else
                        {
                            stt = "Select ahname, ahsubjcon, ano, ahmd From hangsasubj where (" +
                                "ahsubj like ? or ahsubj like ?) and (huyear like ?) and (mdno < " + time1 + ") order by ano";
                        }
                        OleDbCommand Command92 = new OleDbCommand(stt, ConnSM);
                        if (subj2.Length == 1)
                            Command92.Parameters.AddWithValue("@subj", "%" + subj2 + "%");
                        else
                        {
                            // This branch takes single characters of subj2 at positions 0 and 2
                            // rather than splitting on a dot.
                            Command92.Parameters.AddWithValue("@subj1", "%" + subj2[0] + "%");
                            Command92.Parameters.AddWithValue("@subj2", "%" + subj2[2] + "%");
                        }
                        Command92.Parameters.AddWithValue("@huyear", "%" + grade + "%");
                        OleDbDataReader Reader92 = Command92.ExecuteReader();
                        while (Reader92.Read())
                        {
                            _1s.Add(Reader92[0].ToString());
                            _2s.Add(Reader92[1].ToString());
                            _is.Add(Reader92.GetInt32(2));
                            _aa.Add(Reader92.GetInt32(2));
                            string[] weekday = get_hangsa_week_yuil(Reader92[3].ToString(), ConnSM);
                            _3s.Add(Reader92[3].ToString());
                            _4s.Add(weekday[0]);
                            _5s.Add(weekday[1]);
                        }
                        Reader92.Close();

                        // The same sort-and-IndexOf placement as the document exports gives each
                        // event's row index.
                        _aa.Sort();
                        for (int kk = 0; kk < _is.Count; kk++)
                            _ia.Add(_aa.IndexOf(_is[kk]));
                        int jj2 = 0;
                        foreach (int dd in _ia)
                        {
                            // An event row takes the unit name of the row before it, so it is
                            // listed under that unit. At index 0, it copies the first unit.
                            int du = Math.Min(dd, _ss.Count);
                            if (du == 0)
                                _ss.Insert(du, _ss[du]);
                            else
                                _ss.Insert(du, _ss[du - 1]);
                            _hs.Insert(du, _2s[jj2]);
                            // Event rows count as one period and keep empty materials and notes.
                            _bn.Insert(du, "1");
                            _10.Insert(du, "∙");
                            // The date lists insert at dd itself, while the unit lists use du,
                            // which is dd capped at the unit count. Past the end of the units,
                            // event entries go at the tail of the unit lists.
                            _0s.Insert(dd, _4s[jj2]);
                            _oj.Insert(dd, _3s[jj2]);
                            _jo.Insert(dd, _5s[jj2]);

                            _pa.Insert(du, "");
                            _ra.Insert(du, "1");
                            _gk.Insert(du, "");
                            jj2++;
                        }

                        // Extra units beyond the timetable rows are cut from _ss only. Because the
                        // loop below runs to _ss.Count, this cut sets how many rows are written.
                        int cha = _ss.Count - _oj.Count;
                        if (cha > 0)
                            _ss.RemoveRange(_oj.Count, cha);

                        // The 출력순 order number restarts at 1 for each semester of each class.
                        n_num = 1;
                        // Rows are written up to _ss.Count. When the textbook has fewer units than
                        // timetable rows, only that many rows are exported, since this path does
                        // not pad.
                        for (int kk = 0; kk < _ss.Count; kk++)
                        {

                            // Parameters are positional. The eleven values must be added in the
                            // order of the column list: order number, grade, semester, full
                            // subject name, unit, content, pages, extra pages, period, total
                            // periods, materials.
                            stt = "insert into [학습내용자료$](출력순, 학년, 학기, 편제, 단원, 학습내용, 쪽수, 보조쪽수, 해당차시, 전체차시, 준비물) values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                            // A new command is built for each row with freshly added parameters,
                            // so no value from the previous row carries over.
                            OleDbCommand Command2 = new OleDbCommand(stt, Conn2);
                            // A null full name is written as an empty cell.
                            string[] row_vals = new string[] { n_num.ToString(), grade, "1",
                                smhamsu.Class1.convert_to_fullname(subj_char) ?? "",
                                _ss[kk], _hs[kk], _10[kk], _gk[kk], _bn[kk], _ra[kk], _pa[kk] };
                            // Every value is added as a string, so the sheet receives text even
                            // for the order number and the grade.
                            foreach (string rv in row_vals)
                                Command2.Parameters.AddWithValue("?", rv);
                            // Each insert adds one sheet row, in the order the rows are written.
                            Command2.ExecuteNonQuery();

                            n_num++;
                        }
                    }
                }
                // This condition holds for every hakgi except 1, so hakgi 0 exports both
                // semesters.
                if (hakgi == 2 || hakgi != 1)
                {
                    _0s.Clear();
                    _oj.Clear();
                    _jo.Clear();
                    _ss.Clear();
                    _hs.Clear();
                    _gk.Clear();
                    _bn.Clear();
                    _10.Clear();
                    _aa.Clear();
                    _pa.Clear();
                    _ra.Clear();
                    _ia.Clear();
                    _1s.Clear();
                    _2s.Clear();
                    _is.Clear();
                    _3s.Clear();
                    _4s.Clear();
                    _5s.Clear();
                    // The semester-2 query and merge mirror semester 1, but the units come from
                    // Conn9 and the semester column is "2".
                    stt = "Select aweekt, adate, aday, ailsu, achasi From year_table " +
                        "where ano >= " + time2 + " and asubj like ?" +
                        " and ailsu in ( '1', '5') order by ano";
                    OleDbCommand Comm2 = new OleDbCommand(stt, Conn0);
                    Comm2.Parameters.AddWithValue("@asubj", "%" + slot_subj + "%");
                    OleDbDataReader Reader2 = Comm2.ExecuteReader();
                    while (Reader2.Read())
                    {
                        _0s.Add(Reader2[0].ToString());
                        _oj.Add(Reader2[1].ToString());
                        _jo.Add(Reader2[2].ToString());
                        _aa.Add(set_ano(Reader2[1].ToString(), Reader2[4].ToString()));
                    }
                    Reader2.Close();

                    if (_oj.Count != 0)
                    {
                        stt = "Select sdan, ssub, scs, sct, sgs, sgt, sjun From " + unit_table + " order by sno";
                        OleDbCommand Command9 = new OleDbCommand(stt, Conn9);
                        OleDbDataReader Reader9 = Command9.ExecuteReader();
                        while (Reader9.Read())
                        {
                            _hs.Add(Reader9[1].ToString());
                            _bn.Add(Reader9[2].ToString());
                            _ss.Add(Reader9[0].ToString());
                            _10.Add(Reader9[4].ToString());
                            _gk.Add(Reader9[5].ToString());
                            _ra.Add(Reader9[3].ToString());
                            _pa.Add(Reader9[6].ToString());
                        }
                        Reader9.Close();

                        if (subj2.Length == 1)
                        {
                            stt = "Select ahname, ahsubjcon, ano, ahmd From hangsasubj where " +
                                "(ahsubj like ?) and (huyear like ?) and (mdno >= " + time1 + ") order by ano";
                        }
                        else
                        {
                            stt = "Select ahname, ahsubjcon, ano, ahmd From hangsasubj where (" +
                                "ahsubj like ? or ahsubj like ?) and (huyear like ?) and (mdno >= " + time1 + ") order by ano";
                        }
                        OleDbCommand Command9c = new OleDbCommand(stt, ConnSM);
                        if (subj2.Length == 1)
                            Command9c.Parameters.AddWithValue("@subj", "%" + subj2 + "%");
                        else
                        {
                            Command9c.Parameters.AddWithValue("@subj1", "%" + subj2[0] + "%");
                            Command9c.Parameters.AddWithValue("@subj2", "%" + subj2[2] + "%");
                        }
                        Command9c.Parameters.AddWithValue("@huyear", "%" + grade + "%");
                        OleDbDataReader Reader9c = Command9c.ExecuteReader();
                        while (Reader9c.Read())
                        {
                            _1s.Add(Reader9c[0].ToString());
                            _2s.Add(Reader9c[1].ToString());
                            _is.Add(Reader9c.GetInt32(2));
                            _aa.Add(Reader9c.GetInt32(2));

                            string[] weekday = get_hangsa_week_yuil(Reader9c[3].ToString(), ConnSM);
                            _3s.Add(Reader9c[3].ToString());
                            _4s.Add(weekday[0]);
                            _5s.Add(weekday[1]);
                        }
                        Reader9c.Close();

                        _aa.Sort();
                        for (int kk = 0; kk < _is.Count; kk++)
                            _ia.Add(_aa.IndexOf(_is[kk]));
                        int jj2 = 0;
                        foreach (int dd in _ia)
                        {
                            // The cap keeps the unit-list insert index within range, because
                            // List.Insert accepts any index up to the current count.
                            int du = Math.Min(dd, _ss.Count);
                            if (du == 0)
                                _ss.Insert(du, _ss[du]);
                            else
                                _ss.Insert(du, _ss[du - 1]);
                            _hs.Insert(du, _2s[jj2]);
                            _bn.Insert(du, "1");
                            _10.Insert(du, "∙");
                            _0s.Insert(dd, _4s[jj2]);
                            _oj.Insert(dd, _3s[jj2]);
                            _jo.Insert(dd, _5s[jj2]);

                            _pa.Insert(du, "");
                            _ra.Insert(du, "1");
                            _gk.Insert(du, "");
                            jj2++;
                        }
                        int cha = _ss.Count - _oj.Count;
                        if (cha > 0)
                            _ss.RemoveRange(_oj.Count, cha);

                        // Semester-2 rows are numbered from 1 again, independent of the semester-1
                        // rows.
                        n_num = 1;

                        for (int kk = 0; kk < _ss.Count; kk++)
                        {

                            stt = "insert into [학습내용자료$](출력순, 학년, 학기, 편제, 단원, 학습내용, 쪽수, 보조쪽수, 해당차시, 전체차시, 준비물) values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                            OleDbCommand Command2 = new OleDbCommand(stt, Conn2);
                            string[] row_vals = new string[] { n_num.ToString(), grade, "2",
                                smhamsu.Class1.convert_to_fullname(subj_char) ?? "",
                                _ss[kk], _hs[kk], _10[kk], _gk[kk], _bn[kk], _ra[kk], _pa[kk] };
                            foreach (string rv in row_vals)
                                Command2.Parameters.AddWithValue("?", rv);
                            Command2.ExecuteNonQuery();

                            n_num++;
                        }
                    }
                }
                // Reset after the class, so the next class also starts numbering at 1.
                n_num = 1;
            }
            Conn0.Close();
            ConnSM.Close();
            Conn7.Close();
            Conn9.Close();
            Conn2.Close();
        }

        /// <summary>
        /// Excel export through the ACE provider into the unpacked .xls template. Events come from
        /// hangsasubj_j, matched by grade-class and exact subject. Event rows carry their own unit
        /// label, counts and columns, taken from sp3, sp2 and exx.
        /// </summary>
        public void save_jindo_excel_jundam12(List<string> hak_ban_subj, int hakgi)
        {
            // Only "2" changes the output below. It appends the sp_t text in brackets to the
            // content.
            string view = "0";
            // Any value other than "1" or "2", including an empty one, leaves view at "0".
            string sjbigoj = inicls.IniControl.getIni(".\\printhml.ini", "set", "sjbigoj");
            if (sjbigoj == "1")
                view = "1";
            else if (sjbigoj == "2")
                view = "2";

            string dir = ".\\excel";
            string emptyf = @".\excel\sampexl.xls";
            kju_zip zz = new kju_zip();
            zz.unzip_files(@".\prt_db\exc\sampexl", dir);

            // The ACE provider opens the .xls copy that was just unpacked.
            string dc = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=";
            // Excel 8.0 selects the .xls format here, even though the provider is ACE 12.
            string option = @";Extended Properties=""Excel 8.0;HDR=yes""";
            OleDbConnection Conn2 = new OleDbConnection(dc + emptyf + option);
            Conn2.Open();

            // f1 is created but not called in this method.
            g_siilsu_get.Form1 f1 = new g_siilsu_get.Form1(1);

            List<string> _0s = new List<string>(150);
            List<string> _oj = new List<string>(150);
            List<string> _jo = new List<string>(150);
            List<string> _ss = new List<string>(150);
            List<string> _hs = new List<string>(150);
            List<string> _gk = new List<string>(150);
            List<string> _bn = new List<string>(150);
            List<string> _10 = new List<string>(150);
            List<int> _aa = new List<int>(150);
            List<string> _pa = new List<string>(150);
            List<string> _ra = new List<string>(150);
            List<int> _ia = new List<int>(20);
            List<string> _1s = new List<string>(150);
            List<string> _2s = new List<string>(150);
            List<int> _is = new List<int>(150);
            List<string> _3s = new List<string>(150);
            List<string> _4s = new List<string>(150);
            List<string> _5s = new List<string>(150);
            // _6s to _9s and _cs stage the event columns parsed from sp2 and exx: period, total,
            // pages, extra pages and materials.
            List<string> _6s = new List<string>(150);
            List<string> _7s = new List<string>(150);
            List<string> _8s = new List<string>(150);
            List<string> _9s = new List<string>(150);
            List<string> _cs = new List<string>(150);

            OleDbConnection Conn0 = new OleDbConnection(ConStr);
            Conn0.Open();
            // The column list is the same as in the other methods. Only st2 from both rows is
            // kept, and stw is parsed and dropped.
            string strt = "Select st2, stw From time_table order by u1";
            OleDbCommand Comm0 = new OleDbCommand(strt, Conn0);
            OleDbDataReader Reader0 = Comm0.ExecuteReader();
            Reader0.Read();
            int time1 = Int32.Parse(Reader0[0].ToString());
            Reader0.Read();
            int time2 = Int32.Parse(Reader0[0].ToString());
            Int32.Parse(Reader0[1].ToString());
            Reader0.Close();

            OleDbConnection Conn7 = new OleDbConnection(ConStrsj1);
            Conn7.Open();
            OleDbConnection Conn9 = new OleDbConnection(ConStrsj2);
            Conn9.Open();
            OleDbConnection ConnSM = new OleDbConnection(ConStr2);
            ConnSM.Open();

            int n_num = 1;

            for (int jj = 0; jj < hak_ban_subj.Count; jj++)
            {
                string[] aa = hak_ban_subj[jj].Split('-');
                string hak_ban = hak_ban_subj[jj];
                string grade = hak_ban.Substring(0, 1);
                string subj_char = aa[2].Substring(0, 1);

                // For "3-1-영어", years1_2 is "3-1", the unit table is "3영_1", and the asubj pattern
                // is "%영-31%".
                string years = aa[0];
                string years1_2 = aa[0] + "-" + aa[1];
                string unit_table = years + subj_char + "_" + aa[1];
                // tt_exel is the body of the asubj pattern, with the same shape as slot_subj in
                // the document exports.
                string tt_exel = subj_char + "-" + aa[0] + aa[1];
                string subj = aa[2];

                if (hakgi != 2)
                {
                    _0s.Clear();
                    _oj.Clear();
                    _jo.Clear();
                    _ss.Clear();
                    _hs.Clear();
                    _gk.Clear();
                    _bn.Clear();
                    _10.Clear();
                    _aa.Clear();
                    _pa.Clear();
                    _ra.Clear();
                    _ia.Clear();
                    _1s.Clear();
                    _2s.Clear();
                    _is.Clear();
                    _3s.Clear();
                    _4s.Clear();
                    _5s.Clear();
                    _6s.Clear();
                    _7s.Clear();
                    _8s.Clear();
                    _9s.Clear();
                    _cs.Clear();
                    // Unlike the document exports, ailsu '4' rows are included here.
                    strt = "Select aweekt, adate, aday, ailsu, achasi, ano, anow, asubj, sp3 From year_table Where (asubj like ?) and (ano < " + time2 + ") and (ailsu in('1', '5', '4')) order by ano";
                    OleDbCommand Comm1 = new OleDbCommand(strt, Conn0);
                    Comm1.Parameters.AddWithValue("@asubj", "%" + tt_exel + "%");
                    OleDbDataReader Reader1 = Comm1.ExecuteReader();
                    while (Reader1.Read())
                    {
                        _0s.Add(Reader1[0].ToString());
                        _oj.Add(Reader1[1].ToString());
                        _jo.Add(Reader1[2].ToString());
                        _aa.Add(set_ano(Reader1[1].ToString(), Reader1[4].ToString()));
                    }
                    Reader1.Close();

                    if (_oj.Count != 0)
                    {
                        // sp_t is the eighth unit column. It only affects the content text when
                        // view is "2".
                        strt = "Select sdan, ssub, scs, sct, sgs, sgt, sjun, sp_t From " + unit_table + " order by sno";
                        OleDbCommand Command7 = new OleDbCommand(strt, Conn7);
                        OleDbDataReader Reader7 = Command7.ExecuteReader();
                        while (Reader7.Read())
                        {
                            string subj123 = Reader7[1].ToString();
                            if (view == "2")
                            {
                                string sp_t = Reader7[7].ToString().Trim();
                                // With sp_t "A", the content "B" becomes "B 【A】". A blank or
                                // whitespace-only sp_t adds nothing because of the Trim.
                                if (sp_t != "") subj123 += " 【" + sp_t + "】";
                            }
                            _hs.Add(subj123);
                            _bn.Add(Reader7[2].ToString());
                            _ss.Add(Reader7[0].ToString());
                            _10.Add(Reader7[4].ToString());
                            _gk.Add(Reader7[5].ToString());
                            _ra.Add(Reader7[3].ToString());
                            _pa.Add(Reader7[6].ToString());
                        }
                        Reader7.Close();
                        // Events are matched by the class text, such as "3-1" in sp1, and by the
                        // exact subject text, not by a LIKE pattern as in the document exports.
                        strt = "Select ahname, ahsubjcon, ano, ahmd, sp_t, sp3, sp2, exx From hangsasubj_j where (sp1 = ?) and (ahsubj = ?) and (mdno < " + time1 + ") order by ano";
                        OleDbCommand Command92 = new OleDbCommand(strt, ConnSM);
                        Command92.Parameters.AddWithValue("@sp1", years1_2);
                        Command92.Parameters.AddWithValue("@ahsubj", subj);
                        OleDbDataReader Reader92 = Command92.ExecuteReader();
                        while (Reader92.Read())
                        {
                            string subj121 = Reader92[5].ToString();
                            // An empty sp3 falls back to the event name with the ◈ mark as the
                            // unit label.
                            if (subj121 == "") subj121 = "◈" + Reader92[0].ToString();
                            _1s.Add(subj121);

                            // sp2 holds "period レ total". When it has fewer than two parts, both
                            // counts default to "1".
                            string a = "1";
                            string b = "1";
                            string[] sp2_parts = Reader92[6].ToString().Split('レ');
                            // For "2レ5", _6s gets "2" and _7s gets "5", and any third part is
                            // ignored. With no 'レ' at all, both stay "1".
                            if (sp2_parts.Length >= 2)
                            {
                                a = sp2_parts[0];
                                b = sp2_parts[1];
                            }
                            _6s.Add(a);
                            _7s.Add(b);

                            string subj12 = Reader92[1].ToString();
                            // An empty ahsubjcon falls back to the event name as the content text.
                            if (subj12 == "") subj12 = Reader92[0].ToString();
                            // view "2" adds the event's sp_t in brackets, matching what the unit
                            // rows got.
                            if (view == "2")
                            {
                                string sp_t = Reader92[4].ToString().Trim();
                                if (sp_t != "") subj12 += " 【" + sp_t + "】";
                            }
                            _2s.Add(subj12);
                            _is.Add(Reader92.GetInt32(2));
                            // As in the document exports, the event's ano goes into the same key
                            // list as the timetable keys.
                            _aa.Add(Reader92.GetInt32(2));

                            string[] weekday = get_hangsa_week_yuil(Reader92[3].ToString(), ConnSM);
                            _3s.Add(Reader92[3].ToString());
                            _4s.Add(weekday[0]);
                            _5s.Add(weekday[1]);

                            // get_exx always returns five entries, so indexes 1, 2 and 4 exist for
                            // any text. They fill pages, extra pages and materials.
                            string[] exx = get_exx(Reader92[7].ToString());
                            _8s.Add(exx[1]);
                            _9s.Add(exx[2]);
                            _cs.Add(exx[4]);
                        }
                        Reader92.Close();
                        _aa.Sort();
                        for (int kk = 0; kk < _is.Count; kk++)
                            _ia.Add(_aa.IndexOf(_is[kk]));
                        int jj2 = 0;
                        // Event values go into every parallel list at the merged position. _ra and
                        // _pa take the event's total count and materials, so each sheet row stays
                        // complete.
                        foreach (int dd in _ia)
                        {
                            // du keeps each unit-list insert within range, because it never
                            // exceeds that list's current count. The date lists still use dd.
                            int du = Math.Min(dd, _ss.Count);
                            _ss.Insert(du, _1s[jj2]);
                            _hs.Insert(du, _2s[jj2]);
                            _bn.Insert(du, _6s[jj2]);
                            _10.Insert(du, _8s[jj2]);
                            _gk.Insert(du, _9s[jj2]);
                            // _pa takes the materials from exx[4], and _ra below takes the total
                            // from sp2. So event rows fill every sheet column.
                            _pa.Insert(du, _cs[jj2]);
                            _0s.Insert(dd, _4s[jj2]);
                            _oj.Insert(dd, _3s[jj2]);
                            _jo.Insert(dd, _5s[jj2]);
                            _ra.Insert(du, _7s[jj2]);
                            jj2++;
                        }
                        // Units beyond the merged timetable rows are trimmed from _ss only, which
                        // sets the number of rows written below.
                        int cha = _ss.Count - _oj.Count;
                        if (cha > 0)
                            _ss.RemoveRange(_oj.Count, cha);

                        n_num = 1;
                        // Rows are written up to _ss.Count. With fewer units than timetable rows,
                        // only that many rows reach the sheet.
                        for (int kk = 0; kk < _ss.Count; kk++)
                        {

                            strt = "insert into [학습내용자료$](출력순, 학년, 학기, 편제, 단원, 학습내용, 쪽수, 보조쪽수, 해당차시, 전체차시, 준비물) values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                            OleDbCommand Command2 = new OleDbCommand(strt, Conn2);
                            string[] row_vals = new string[] { n_num.ToString(), grade, "1",
                                smhamsu.Class1.convert_to_fullname(subj_char) ?? "",
                                _ss[kk], _hs[kk], _10[kk], _gk[kk], _bn[kk], _ra[kk], _pa[kk] };
                            foreach (string rv in row_vals)
                                Command2.Parameters.AddWithValue("?", rv);
                            Command2.ExecuteNonQuery();

                            n_num++;
                        }
                    }
                }
                // Same condition as above: semester 2 runs for every hakgi except 1.
                if (hakgi == 2 || hakgi != 1)
                {
                    _0s.Clear();
                    _oj.Clear();
                    _jo.Clear();
                    _ss.Clear();
                    _hs.Clear();
                    _gk.Clear();
                    _bn.Clear();
                    _10.Clear();
                    _aa.Clear();
                    _pa.Clear();
                    _ra.Clear();
                    _ia.Clear();
                    _1s.Clear();
                    _2s.Clear();
                    _is.Clear();
                    _3s.Clear();
                    _4s.Clear();
                    _5s.Clear();
                    _6s.Clear();
                    _7s.Clear();
                    _8s.Clear();
                    _9s.Clear();
                    _cs.Clear();
                    // The semester-2 timetable query also keeps ailsu '4' rows and selects rows at
                    // or above time2.
                    strt = "Select aweekt, adate, aday, ailsu, achasi, ano, anow, asubj, sp3 From year_table Where (asubj like ?) and (ano >= " + time2 + ") and (ailsu in('1', '5', '4')) order by ano";
                    OleDbCommand Comm2 = new OleDbCommand(strt, Conn0);
                    Comm2.Parameters.AddWithValue("@asubj", "%" + tt_exel + "%");
                    OleDbDataReader Reader2 = Comm2.ExecuteReader();
                    while (Reader2.Read())
                    {
                        _0s.Add(Reader2[0].ToString());
                        _oj.Add(Reader2[1].ToString());
                        _jo.Add(Reader2[2].ToString());
                        _aa.Add(set_ano(Reader2[1].ToString(), Reader2[4].ToString()));
                    }
                    Reader2.Close();

                    if (_oj.Count != 0)
                    {
                        strt = "Select sdan, ssub, scs, sct, sgs, sgt, sjun, sp_t From " + unit_table + " order by sno";
                        OleDbCommand Command9 = new OleDbCommand(strt, Conn9);
                        OleDbDataReader Reader9 = Command9.ExecuteReader();
                        while (Reader9.Read())
                        {
                            string subj123 = Reader9[1].ToString();
                            if (view == "2")
                            {
                                string sp_t = Reader9[7].ToString().Trim();
                                if (sp_t != "") subj123 += " 【" + sp_t + "】";
                            }
                            _hs.Add(subj123);
                            _bn.Add(Reader9[2].ToString());
                            _ss.Add(Reader9[0].ToString());
                            _10.Add(Reader9[4].ToString());
                            _gk.Add(Reader9[5].ToString());
                            _ra.Add(Reader9[3].ToString());
                            _pa.Add(Reader9[6].ToString());
                        }
                        Reader9.Close();
                        // Semester-2 events are those with mdno at or above time1, for the same
                        // class and exact subject.
                        strt = "Select ahname, ahsubjcon, ano, ahmd, sp_t, sp3, sp2, exx From hangsasubj_j where (sp1 = ?) and (ahsubj = ?) and (mdno >= " + time1 + ") order by ano";
                        OleDbCommand Command92 = new OleDbCommand(strt, ConnSM);
                        Command92.Parameters.AddWithValue("@sp1", years1_2);
                        Command92.Parameters.AddWithValue("@ahsubj", subj);
                        OleDbDataReader Reader92 = Command92.ExecuteReader();
                        while (Reader92.Read())
                        {
                            string subj121 = Reader92[5].ToString();
                            if (subj121 == "") subj121 = "◈" + Reader92[0].ToString();
                            _1s.Add(subj121);

                            string a = "1";
                            string b = "1";
                            string[] sp2_parts = Reader92[6].ToString().Split('レ');
                            if (sp2_parts.Length >= 2)
                            {
                                a = sp2_parts[0];
                                b = sp2_parts[1];
                            }
                            _6s.Add(a);
                            _7s.Add(b);

                            string subj12 = Reader92[1].ToString();
                            if (subj12 == "") subj12 = Reader92[0].ToString();
                            if (view == "2")
                            {
                                string sp_t = Reader92[4].ToString().Trim();
                                if (sp_t != "") subj12 += " 【" + sp_t + "】";
                            }
                            _2s.Add(subj12);
                            _is.Add(Reader92.GetInt32(2));
                            _aa.Add(Reader92.GetInt32(2));

                            string[] weekday = get_hangsa_week_yuil(Reader92[3].ToString(), ConnSM);
                            _3s.Add(Reader92[3].ToString());
                            _4s.Add(weekday[0]);
                            _5s.Add(weekday[1]);

                            string[] exx = get_exx(Reader92[7].ToString());
                            _8s.Add(exx[1]);
                            _9s.Add(exx[2]);
                            _cs.Add(exx[4]);
                        }
                        Reader92.Close();
                        _aa.Sort();
                        for (int kk = 0; kk < _is.Count; kk++)
                            _ia.Add(_aa.IndexOf(_is[kk]));
                        int jj2 = 0;
                        // The semester-2 placement repeats the semester-1 insert step on the
                        // semester-2 lists.
                        foreach (int dd in _ia)
                        {
                            int du = Math.Min(dd, _ss.Count);
                            _ss.Insert(du, _1s[jj2]);
                            _hs.Insert(du, _2s[jj2]);
                            _bn.Insert(du, _6s[jj2]);
                            _10.Insert(du, _8s[jj2]);
                            _gk.Insert(du, _9s[jj2]);
                            _pa.Insert(du, _cs[jj2]);
                            _0s.Insert(dd, _4s[jj2]);
                            _oj.Insert(dd, _3s[jj2]);
                            _jo.Insert(dd, _5s[jj2]);
                            _ra.Insert(du, _7s[jj2]);
                            jj2++;
                        }
                        int cha = _ss.Count - _oj.Count;
                        if (cha > 0)
                            _ss.RemoveRange(_oj.Count, cha);

                        n_num = 1;

                        for (int kk = 0; kk < _ss.Count; kk++)
                        {

                            strt = "insert into [학습내용자료$](출력순, 학년, 학기, 편제, 단원, 학습내용, 쪽수, 보조쪽수, 해당차시, 전체차시, 준비물) values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                            OleDbCommand Command2 = new OleDbCommand(strt, Conn2);
                            string[] row_vals = new string[] { n_num.ToString(), grade, "2",
                                smhamsu.Class1.convert_to_fullname(subj_char) ?? "",
                                _ss[kk], _hs[kk], _10[kk], _gk[kk], _bn[kk], _ra[kk], _pa[kk] };
                            foreach (string rv in row_vals)
                                Command2.Parameters.AddWithValue("?", rv);
                            Command2.ExecuteNonQuery();

                            n_num++;
                        }
                    }
                }
                // The next class starts its order numbers at 1.
                n_num = 1;
            }
            // The source connections close after all classes. Conn2 closes last, after the final
            // insert.
            Conn0.Close();
            ConnSM.Close();
            Conn7.Close();
            Conn9.Close();

            Conn2.Close();
        }

        /// <summary>
        /// Current Excel export. It writes into a fresh copy of the .xlsx template through ACE 12
        /// and fills the empty0 sheet. The merge rules are the same as in
        /// save_jindo_excel_jundam12.
        /// </summary>
        public void save_jindo_excel_jundam(List<string> hak_ban_subj, int hakgi)
        {
            string view = "0";
            string sjbigoj = inicls.IniControl.getIni(".\\printhml.ini", "set", "sjbigoj");
            if (sjbigoj == "1")
                view = "1";
            else if (sjbigoj == "2")
                view = "2";

            // The export always writes to this one path, so each run replaces the previous export
            // file.
            string emptyf = @"./excel/sampexl.xlsx";
            // Overwrites the previous export with the blank template, so each run starts from an
            // empty sheet.
            System.IO.File.Copy(@"./prt_db/exc/sampexl.xlsx", emptyf, true);

            // ACE 12 with Excel 12.0 Xml is needed to write the .xlsx template.
            string dc = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=";
            string option = @";Extended Properties=""Excel 12.0 Xml;HDR=yes""";

            // Stops before any database work when ACE 12 cannot open a workbook. The user gets a
            // message and an help page is opened.
            if (ace12ok() == false)
            {
                // The message is shown and the method returns before Conn2 or any database is
                // opened, so the freshly copied template stays blank.
                MessageBox.Show("엑셀파일 2007엔진을 설치해야지 엑셀파일을 생성할 수 있습니다.");
                System.Diagnostics.Process.Start(@"http://support.example/gb5/bbs/board.php?bo_table=s2&wr_id=3");
                return;
            }

            // Conn2 opens the copy made above. It stays open for every class and both semesters.
            OleDbConnection Conn2 = new OleDbConnection(dc + emptyf + option);
            Conn2.Open();

            // f1 is created but not called in this method.
            g_siilsu_get.Form1 f1 = new g_siilsu_get.Form1(1);

            List<string> _0s = new List<string>(150);
            List<string> _oj = new List<string>(150);
            List<string> _jo = new List<string>(150);
            List<string> _ss = new List<string>(150);
            List<string> _hs = new List<string>(150);
            List<string> _gk = new List<string>(150);
            List<string> _bn = new List<string>(150);
            List<string> _10 = new List<string>(150);
            List<int> _aa = new List<int>(150);
            List<string> _pa = new List<string>(150);
            List<string> _ra = new List<string>(150);
            List<int> _ia = new List<int>(20);
            List<string> _1s = new List<string>(150);
            List<string> _2s = new List<string>(150);
            List<int> _is = new List<int>(150);
            List<string> _3s = new List<string>(150);
            List<string> _4s = new List<string>(150);
            List<string> _5s = new List<string>(150);
            List<string> _6s = new List<string>(150);
            List<string> _7s = new List<string>(150);
            List<string> _8s = new List<string>(150);
            List<string> _9s = new List<string>(150);
            List<string> _cs = new List<string>(150);

            OleDbConnection Conn0 = new OleDbConnection(ConStr);
            Conn0.Open();
            string strt = "Select st2, stw From time_table order by u1";
            OleDbCommand Comm0 = new OleDbCommand(strt, Conn0);
            OleDbDataReader Reader0 = Comm0.ExecuteReader();
            Reader0.Read();
            int time1 = Int32.Parse(Reader0[0].ToString());
            Reader0.Read();
            int time2 = Int32.Parse(Reader0[0].ToString());
            Int32.Parse(Reader0[1].ToString());
            Reader0.Close();

            OleDbConnection Conn7 = new OleDbConnection(ConStrsj1);
            Conn7.Open();
            OleDbConnection Conn9 = new OleDbConnection(ConStrsj2);
            Conn9.Open();
            OleDbConnection ConnSM = new OleDbConnection(ConStr2);
            ConnSM.Open();

            int n_num = 1;

            for (int jj = 0; jj < hak_ban_subj.Count; jj++)
            {
                string[] aa = hak_ban_subj[jj].Split('-');
                string hak_ban = hak_ban_subj[jj];
                string grade = hak_ban.Substring(0, 1);
                string subj_char = aa[2].Substring(0, 1);

                // years here is the grade part of the entry, not a school year. It is used only in
                // the unit table name.
                string years = aa[0];
                string years1_2 = aa[0] + "-" + aa[1];
                // tt_exel2 is the unit table name in sj1 and sj2. For "3-1-영어" it is "3영_1".
                string tt_exel2 = years + subj_char + "_" + aa[1];
                // tt_exel becomes the body of the "%...%" pattern in both year_table queries.
                string tt_exel = subj_char + "-" + aa[0] + aa[1];
                string subj = aa[2];

                if (hakgi != 2)
                {
                    _0s.Clear();
                    _oj.Clear();
                    _jo.Clear();
                    _ss.Clear();
                    _hs.Clear();
                    _gk.Clear();
                    _bn.Clear();
                    _10.Clear();
                    _aa.Clear();
                    _pa.Clear();
                    _ra.Clear();
                    _ia.Clear();
                    _1s.Clear();
                    _2s.Clear();
                    _is.Clear();
                    _3s.Clear();
                    _4s.Clear();
                    _5s.Clear();
                    _6s.Clear();
                    _7s.Clear();
                    _8s.Clear();
                    _9s.Clear();
                    _cs.Clear();
                    // ailsu '4' rows are included with '1' and '5', so this export can list more
                    // timetable rows than the document exports.
                    strt = "Select aweekt, adate, aday, ailsu, achasi, ano, anow, asubj, sp3 From year_table Where (asubj like ?) and (ano < " + time2 + ") and (ailsu in('1', '5', '4')) order by ano";
                    OleDbCommand Comm1 = new OleDbCommand(strt, Conn0);
                    Comm1.Parameters.AddWithValue("@asubj", "%" + tt_exel + "%");
                    OleDbDataReader Reader1 = Comm1.ExecuteReader();
                    while (Reader1.Read())
                    {
                        _0s.Add(Reader1[0].ToString());
                        _oj.Add(Reader1[1].ToString());
                        _jo.Add(Reader1[2].ToString());
                        _aa.Add(set_ano(Reader1[1].ToString(), Reader1[4].ToString()));
                    }
                    Reader1.Close();

                    if (_oj.Count != 0)
                    {
                        // The semester-1 units come from Conn7, which is sj1.mdb.
                        strt = "Select sdan, ssub, scs, sct, sgs, sgt, sjun, sp_t From " + tt_exel2 + " order by sno";
                        OleDbCommand Command7 = new OleDbCommand(strt, Conn7);
                        OleDbDataReader Reader7 = Command7.ExecuteReader();
                        while (Reader7.Read())
                        {
                            string subj123 = Reader7[1].ToString();
                            if (view == "2")
                            {
                                string sp_t = Reader7[7].ToString().Trim();
                                if (sp_t != "") subj123 += " 【" + sp_t + "】";
                            }
                            _hs.Add(subj123);
                            _bn.Add(Reader7[2].ToString());
                            _ss.Add(Reader7[0].ToString());
                            _10.Add(Reader7[4].ToString());
                            _gk.Add(Reader7[5].ToString());
                            _ra.Add(Reader7[3].ToString());
                            _pa.Add(Reader7[6].ToString());
                        }
                        Reader7.Close();
                        // Events are matched by the class text in sp1 and the exact subject, with
                        // mdno below time1 for semester 1.
                        strt = "Select ahname, ahsubjcon, ano, ahmd, sp_t, sp3, sp2, exx From hangsasubj_j where (sp1 = ?) and (ahsubj = ?) and (mdno < " + time1 + ") order by ano";
                        OleDbCommand Command92 = new OleDbCommand(strt, ConnSM);
                        Command92.Parameters.AddWithValue("@sp1", years1_2);
                        Command92.Parameters.AddWithValue("@ahsubj", subj);
                        OleDbDataReader Reader92 = Command92.ExecuteReader();
                        while (Reader92.Read())
                        {
                            string subj121 = Reader92[5].ToString();
                            if (subj121 == "") subj121 = "◈" + Reader92[0].ToString();
                            _1s.Add(subj121);

                            string a = "1";
                            string b = "1";
                            string[] sp2_parts = Reader92[6].ToString().Split('レ');
                            if (sp2_parts.Length >= 2)
                            {
                                a = sp2_parts[0];
                                b = sp2_parts[1];
                            }
                            _6s.Add(a);
                            _7s.Add(b);

                            string subj12 = Reader92[1].ToString();
                            if (subj12 == "") subj12 = Reader92[0].ToString();
                            if (view == "2")
                            {
                                string sp_t = Reader92[4].ToString().Trim();
                                if (sp_t != "") subj12 += " 【" + sp_t + "】";
                            }
                            _2s.Add(subj12);
                            _is.Add(Reader92.GetInt32(2));
                            _aa.Add(Reader92.GetInt32(2));

                            string[] weekday = get_hangsa_week_yuil(Reader92[3].ToString(), ConnSM);
                            _3s.Add(Reader92[3].ToString());
                            _4s.Add(weekday[0]);
                            _5s.Add(weekday[1]);

                            string[] exx = get_exx(Reader92[7].ToString());
                            _8s.Add(exx[1]);
                            _9s.Add(exx[2]);
                            _cs.Add(exx[4]);
                        }
                        Reader92.Close();
                        // The sorted merged keys give each event's row index, as in the document
                        // export.
                        _aa.Sort();
                        for (int ii = 0; ii < _is.Count; ii++)
                            _ia.Add(_aa.IndexOf(_is[ii]));

                        int jj2 = 0;
                        foreach (int dd in _ia)
                        {
                            // du caps the unit-list index at the current unit count. The date
                            // lists still insert at dd.
                            int du = Math.Min(dd, _ss.Count);
                            _ss.Insert(du, _1s[jj2]);
                            _hs.Insert(du, _2s[jj2]);
                            _bn.Insert(du, _6s[jj2]);
                            _10.Insert(du, _8s[jj2]);
                            _gk.Insert(du, _9s[jj2]);
                            _pa.Insert(du, _cs[jj2]);
                            _0s.Insert(dd, _4s[jj2]);
                            _oj.Insert(dd, _3s[jj2]);
                            _jo.Insert(dd, _5s[jj2]);
                            _ra.Insert(du, _7s[jj2]);
                            jj2++;
                        }
                        // Trimming _ss sets the number of rows written, because the loop below
                        // runs to _ss.Count.
                        int cha = _ss.Count - _oj.Count;
                        if (cha > 0)
                            _ss.RemoveRange(_oj.Count, cha);

                        n_num = 1;
                        for (int kk = 0; kk < _ss.Count; kk++)
                        {
                            // There is no column list, so the eleven values fill the sheet's
                            // columns in the template's column order. The template has to keep
                            // that order.
                            strt = "insert into [empty0$] values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                            OleDbCommand Command2 = new OleDbCommand(strt, Conn2);
                            string[] row_vals = new string[] { n_num.ToString(), grade, "1",
                                smhamsu.Class1.convert_to_fullname(subj_char) ?? "",
                                _ss[kk], _hs[kk], _10[kk], _gk[kk], _bn[kk], _ra[kk], _pa[kk] };
                            foreach (string rv in row_vals)
                                Command2.Parameters.AddWithValue("?", rv);
                            // Each call adds one row to empty0. The order of the values is the
                            // order of the sheet's columns.
                            Command2.ExecuteNonQuery();

                            n_num++;
                        }
                    }
                }
                if (hakgi == 2 || hakgi != 1)
                {
                    _0s.Clear();
                    _oj.Clear();
                    _jo.Clear();
                    _ss.Clear();
                    _hs.Clear();
                    _gk.Clear();
                    _bn.Clear();
                    _10.Clear();
                    _aa.Clear();
                    _pa.Clear();
                    _ra.Clear();
                    _ia.Clear();
                    _1s.Clear();
                    _2s.Clear();
                    _is.Clear();
                    _3s.Clear();
                    _4s.Clear();
                    _5s.Clear();
                    _6s.Clear();
                    _7s.Clear();
                    _8s.Clear();
                    _9s.Clear();
                    _cs.Clear();
                    // The semester-2 query keeps the same slot kinds and selects rows at or above
                    // time2.
                    strt = "Select aweekt, adate, aday, ailsu, achasi, ano, anow, asubj, sp3 From year_table Where (asubj like ?) and (ano >= " + time2 + ") and (ailsu in('1', '5', '4')) order by ano";
                    OleDbCommand Comm2 = new OleDbCommand(strt, Conn0);
                    Comm2.Parameters.AddWithValue("@asubj", "%" + tt_exel + "%");
                    OleDbDataReader Reader2 = Comm2.ExecuteReader();
                    while (Reader2.Read())
                    {
                        _0s.Add(Reader2[0].ToString());
                        _oj.Add(Reader2[1].ToString());
                        _jo.Add(Reader2[2].ToString());
                        _aa.Add(set_ano(Reader2[1].ToString(), Reader2[4].ToString()));
                    }
                    Reader2.Close();

                    if (_oj.Count != 0)
                    {
                        strt = "Select sdan, ssub, scs, sct, sgs, sgt, sjun, sp_t From " + tt_exel2 + " order by sno";
                        OleDbCommand Command9 = new OleDbCommand(strt, Conn9);
                        OleDbDataReader Reader9 = Command9.ExecuteReader();
                        while (Reader9.Read())
                        {
                            string subj123 = Reader9[1].ToString();
                            if (view == "2")
                            {
                                string sp_t = Reader9[7].ToString().Trim();
                                if (sp_t != "") subj123 += " 【" + sp_t + "】";
                            }
                            _hs.Add(subj123);
                            _bn.Add(Reader9[2].ToString());
                            _ss.Add(Reader9[0].ToString());
                            _10.Add(Reader9[4].ToString());
                            _gk.Add(Reader9[5].ToString());
                            _ra.Add(Reader9[3].ToString());
                            _pa.Add(Reader9[6].ToString());
                        }
                        Reader9.Close();
                        // Semester-2 events need mdno at or above time1.
                        strt = "Select ahname, ahsubjcon, ano, ahmd, sp_t, sp3, sp2, exx From hangsasubj_j where (sp1 = ?) and (ahsubj = ?) and (mdno >= " + time1 + ") order by ano";
                        OleDbCommand Command92 = new OleDbCommand(strt, ConnSM);
                        Command92.Parameters.AddWithValue("@sp1", years1_2);
                        Command92.Parameters.AddWithValue("@ahsubj", subj);
                        OleDbDataReader Reader92 = Command92.ExecuteReader();
                        while (Reader92.Read())
                        {
                            string subj121 = Reader92[5].ToString();
                            if (subj121 == "") subj121 = "◈" + Reader92[0].ToString();
                            _1s.Add(subj121);

                            string a = "1";
                            string b = "1";
                            string[] sp2_parts = Reader92[6].ToString().Split('レ');
                            if (sp2_parts.Length >= 2)
                            {
                                a = sp2_parts[0];
                                b = sp2_parts[1];
                            }
                            _6s.Add(a);
                            _7s.Add(b);

                            string subj12 = Reader92[1].ToString();
                            if (subj12 == "") subj12 = Reader92[0].ToString();
                            if (view == "2")
                            {
                                string sp_t = Reader92[4].ToString().Trim();
                                if (sp_t != "") subj12 += " 【" + sp_t + "】";
                            }
                            _2s.Add(subj12);
                            _is.Add(Reader92.GetInt32(2));
                            _aa.Add(Reader92.GetInt32(2));

                            string[] weekday = get_hangsa_week_yuil(Reader92[3].ToString(), ConnSM);
                            _3s.Add(Reader92[3].ToString());
                            _4s.Add(weekday[0]);
                            _5s.Add(weekday[1]);

                            string[] exx = get_exx(Reader92[7].ToString());
                            _8s.Add(exx[1]);
                            _9s.Add(exx[2]);
                            _cs.Add(exx[4]);
                        }
                        Reader92.Close();
                        _aa.Sort();
                        for (int ii = 0; ii < _is.Count; ii++)
                            _ia.Add(_aa.IndexOf(_is[ii]));

                        int jj2 = 0;
                        foreach (int dd in _ia)
                        {
                            // The semester-2 placement follows the same du and dd rule as semester
                            // 1.
                            int du = Math.Min(dd, _ss.Count);
                            _ss.Insert(du, _1s[jj2]);
                            _hs.Insert(du, _2s[jj2]);
                            _bn.Insert(du, _6s[jj2]);
                            _10.Insert(du, _8s[jj2]);
                            _gk.Insert(du, _9s[jj2]);
                            _pa.Insert(du, _cs[jj2]);
                            _0s.Insert(dd, _4s[jj2]);
                            _oj.Insert(dd, _3s[jj2]);
                            _jo.Insert(dd, _5s[jj2]);
                            _ra.Insert(du, _7s[jj2]);
                            jj2++;
                        }
                        int cha = _ss.Count - _oj.Count;
                        if (cha > 0)
                            _ss.RemoveRange(_oj.Count, cha);

                        // Order numbers restart for the semester-2 rows of this class.
                        n_num = 1;

                        for (int kk = 0; kk < _ss.Count; kk++)
                        {
                            // The semester-2 rows go into the same empty0 sheet, after the
                            // semester-1 rows, with "2" as the semester value.
                            strt = "insert into [empty0$] values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                            OleDbCommand Command2 = new OleDbCommand(strt, Conn2);
                            string[] row_vals = new string[] { n_num.ToString(), grade, "2",
                                smhamsu.Class1.convert_to_fullname(subj_char) ?? "",
                                _ss[kk], _hs[kk], _10[kk], _gk[kk], _bn[kk], _ra[kk], _pa[kk] };
                            foreach (string rv in row_vals)
                                Command2.Parameters.AddWithValue("?", rv);
                            Command2.ExecuteNonQuery();

                            n_num++;
                        }
                    }
                }
                // The next class starts its order numbers at 1.
                n_num = 1;
            }
            Conn0.Close();
            ConnSM.Close();
            Conn7.Close();
            Conn9.Close();
            // Closing Conn2 ends the writes to the .xlsx copy.
            Conn2.Close();
        }

        /// <summary>
        /// Splits exx on 'レ' into exactly five entries, with missing parts as "". Split always
        /// returns at least one part, so aa[0] exists even for empty text.
        /// </summary>
        private string[] get_exx(string nn)
        {
            // Every slot starts as "", so a part absent from the input comes back as an empty
            // string rather than null.
            string sp_t = "";
            string n1 = "";
            string n2 = "";
            string n3 = "";
            string n4 = "";

            // Parts are copied by index only when present, so "aレbレc" gives {"a","b","c","",""}.
            // Parts after the fifth are dropped.
            string[] aa = nn.Split('レ');
            sp_t = aa[0];
            try
            {
                if (aa.Length > 1) n1 = aa[1];
                if (aa.Length > 2) n2 = aa[2];
                if (aa.Length > 3) n3 = aa[3];
                if (aa.Length > 4) n4 = aa[4];
            }
            catch
            {
            }
            // Callers read indexes 1, 2 and 4, which are pages, extra pages and materials in the
            // Excel exports.
            return new string[] { sp_t, n1, n2, n3, n4 };
        }

        /// <summary>
        /// Rewrites each comma-separated one-character subject through a table that depends on the
        /// grade, then joins the results with commas. Grades 3 and 4 fold 실 into 과, 특 and 재 into 창,
        /// 적 and 행 into 자, and 계 into 동. Grades 1 and 2 also fold 과, 체, 음, 미, 도 and 사 into 통, and 영
        /// into 창. Any other grade, and any code not listed, passes through. For example, "실,국,계"
        /// under grade 3 gives "과,국,동".
        /// </summary>
        private string convert_goju_subj_name(string aa, string login_year)
        {
            // Split keeps empty entries, so ",a" yields an empty first code, which passes through
            // unchanged.
            string[] bc = aa.Split(',');
            string bb;
            switch (login_year)
            {
                case "3":
                case "4":
                    // Codes are replaced in place in bc, so the output keeps the input order and
                    // count.
                    for (int jj = 0; jj < bc.Length; jj++)
                    {
                        switch (bc[jj])
                        {
                            case "실":
                                bc[jj] = "과";
                                break;
                            case "특":
                            case "재":
                                bc[jj] = "창";
                                break;
                            case "적":
                            case "행":
                                bc[jj] = "자";
                                break;
                            case "계":
                                bc[jj] = "동";
                                break;
                        }
                    }
                    break;
                case "1":
                case "2":
                    // The cases are checked per code. A code such as "과" stays "과" for grades 3
                    // and 4 but becomes "통" for grades 1 and 2.
                    for (int jj = 0; jj < bc.Length; jj++)
                    {
                        switch (bc[jj])
                        {
                            case "실":
                            case "과":
                                bc[jj] = "통";
                                break;
                            case "특":
                            case "재":
                            case "영":
                                bc[jj] = "창";

                                break;
                            case "적":
                            case "행":
                                bc[jj] = "자";
                                break;
                            case "계":
                                bc[jj] = "동";
                                break;
                            case "체":
                            case "음":
                            case "미":
                            case "도":
                            case "사":
                                bc[jj] = "통";
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }
            // A comma is added after each code, and then TrimEnd removes every trailing comma. An
            // empty last code therefore loses its separator too, so "a," comes back as "a".
            bb = "";
            foreach (string yy in bc)
            {
                bb += yy + ",";
            }
            // An empty input gives a single empty code, which returns "".
            return bb.TrimEnd(',');
        }

        /// <summary>
        /// Builds a sort key for a timetable row out of its date text and its period. The part
        /// before the dot is left as it is, except that "1" and "2" become "101" and "102", so
        /// those rows sort after "3" through "12". The part after the dot is padded to two digits.
        /// For example, ("3.5", "2") gives 3052, ("12.15", "1") gives 12151 and ("1.7", "3") gives
        /// 101073. The keys only sort correctly while bb is a single digit. The date text must
        /// contain a dot, or cc[1] throws.
        /// </summary>
        private int set_ano(string aa, string bb)
        {
            // Only the first two parts are used. A date text such as "3.5.1" ignores everything
            // after the second part.
            string[] cc = aa.Split('.');
            string result;
            string year = cc[0];
            string day = cc[1];
            // With the 101 and 102 prefixes, for example, ("1.31", "3") gives 101313, which is
            // larger than ("12.31", "3") at 12313.
            if (year == "1")
                year = "101";
            if (year == "2")
                year = "102";
            // Only a one-character day gets the leading zero. An empty day text adds "0" and then
            // bb.
            if (day.Length == 1)
                result = year + "0" + day + bb;
            else
                result = year + day + bb;
            // Parse throws if bb or either date part is not digits, or if the combined text is
            // larger than Int32 allows.
            return Int32.Parse(result);
        }

        /// <summary>
        /// For grades 3 and 4, 과학 becomes "과학.실과", so the event query matches either subject name.
        /// Every other grade and subject is returned unchanged.
        /// </summary>
        private string conv_hangsubj(string ayear, string subj)
        {
            // The subject is compared exactly, so only the text "과학" is widened. Anything with
            // extra spaces or other wording passes through.
            string result = subj;
            if (ayear == "3" || ayear == "4")
            {
                if (result == "과학") result = "과학.실과";
            }
            return result;
        }
        /// <summary>
        /// Looks up the week (atweek) and weekday (ay) for the given md in sm_md. Every md passed
        /// in must have a row there. With no row, the indexer throws because the result of Read is
        /// not checked.
        /// </summary>
        private string[] get_hangsa_week_yuil(string md, OleDbConnection Conn)
        {
            // The lookup key is the event's ahmd text, compared exactly against amd.
            string q1 = "Select atweek, ay from sm_md Where amd = ? ";
            OleDbCommand Comm = new OleDbCommand(q1, Conn);
            Comm.Parameters.AddWithValue("@amd", md);
            OleDbDataReader Reader = Comm.ExecuteReader();
            // Only the first matching row is read. Further rows for the same amd are ignored.
            Reader.Read();
            // ToString turns a DBNull into an empty string. A null atweek therefore gives "",
            // which the week-based export's Int32.Parse of the week cannot read.
            string[] aa = new string[] { Reader[0].ToString(), Reader[1].ToString() };
            Reader.Close();
            return aa;
        }

    }
}
