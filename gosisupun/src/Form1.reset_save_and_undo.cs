/*
 * Applies, resets and saves values that a form edits in an Access database through OleDb, and
 * keeps whole-file snapshots of that database for undo and redo. The apply and reset routines
 * rewrite tables, either by copying template tables or by splitting totals by a ratio, and then
 * call backup_db. That call copies maindb into back_dir under an increasing serial (redo_current)
 * and pushes the serial onto undo_db; do_undo and do_redo copy snapshots back over the database
 * and reload the form with load_f_data. The flags text_changed, ischanged and apply_changed are
 * shared across these methods: the first two decide whether closing asks to save, and
 * apply_changed decides which totals step, if any, runs after the form has closed. Window position
 * and size are kept in the registry under RegSetting.
 */
namespace dravalio.schoolmaster.gosisupun
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using g_siilsu_get;
    using kjuclass;
    using inicls;
    using dravalio.schoolmaster.smhamsu;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Asks for confirmation, stores comboBox1's text as gijun1 for hakgi '1' in gect, then
        /// reads the column named after that text from table aayear, ordered by gnum. Each value
        /// goes into the matching tbarr box and into gsisuin. On success a snapshot is taken, so
        /// one apply is one undo step; on refusal the combo boxes go back to their saved values.
        /// </summary>
        private void gijunju_apply(string mall1, string mall2)
        {
            popup3 f = new popup3(mall1, mall2, "", "알 림", 470, 2, "예", "아니오", "");
            if (f.ShowDialog() == DialogResult.Yes)
            {
                Cursor.Current = Cursors.WaitCursor;
                string sisu = "";
                OleDbConnection connection = new OleDbConnection(ConStr);
                connection.Open();
                OleDbCommand gijunCommand = new OleDbCommand("update gect set gijun1=? where hakgi = '1' ", connection);
                gijunCommand.Parameters.AddWithValue("@gijun1", comboBox1.Text);
                gijunCommand.ExecuteNonQuery();
                // Brackets are removed so the combo text cannot close the bracketed identifier
                // early; a combo text of 17주 selects column [g17주].
                string column = "g" + comboBox1.Text.Replace("]", "").Replace("[", "");
                OleDbCommand command = new OleDbCommand("Select [" + column + "] From " + aayear + " order by gnum ", connection);
                OleDbDataReader reader = command.ExecuteReader();
                int row = 0;
                while (reader.Read())
                {
                    sisu = reader[0].ToString();
                    tbarr[row].AccessibleName = sisu;
                    tbarr[row].Text = sisu;
                    // row is incremented before the update. The nth row read is written to gnum n
                    // and shown in tbarr[n-1]. This pairing holds only if gnum runs 1,2,3,...
                    // without gaps and the row count does not exceed tbarr.
                    row++;
                    // The value is placed into the SQL without quotes, so it must be numeric text
                    // for the statement to be valid.
                    new OleDbCommand("update " + aayear + " set gsisuin = " + sisu + " where gnum = " + row.ToString() + " ", connection).ExecuteNonQuery();
                }
                reader.Close();
                connection.Close();
                set_changche_youngyuk_sisu();
                // The snapshot is taken only after the connection is closed, once every update
                // above has been executed.
                backup_db();
                text_changed = false;
                // ischanged makes closing ask to save, and apply_changed makes FormClosed run the
                // totals step.
                ischanged = true;
                apply_changed = true;
                Cursor.Current = Cursors.Default;
            }
            else
            {
                // Both combo boxes are restored from combo1 and combo2, so the visible selection
                // matches what is still stored in the database.
                chapp = false;
                comboBox1.Text = combo1;
                comboBox2.Text = combo2;
            }
            f.Dispose();
        }

        /// <summary>
        /// Confirms a reset of the current year, rebuilds its tables with set_ini_sisu and reloads
        /// the form. Only No and Cancel return early; any other dialog result, not only Yes, goes
        /// on to the reset.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            kjuclass.Form1 form = new kjuclass.Form1(2, true, "시수를 초기화 하시겠습니까? ", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.Center)
            {
                kju_margin_x = 20,
                kju_image_view = true,
                kju_image_size = new Size(40, 40),
                kju_image = kjuclass.Form1.image_selection.gY32,
                kju_Parent_location = base.Location,
                kju_Parent_size = base.Size,
                kju_X_move = -10
            };
            DialogResult result = form.ShowDialog();
            if (result != DialogResult.Yes)
            {
                if (result == DialogResult.No)
                {
                    return;
                }
                if (result == DialogResult.Cancel)
                {
                    return;
                }
            }
            form.Dispose();
            set_ini_sisu(ayear);
            load_f_data();
        }

        /// <summary>
        /// Replaces the year's tables with template copies: gsisup plus the year is rebuilt from
        /// gsisup7, and changche_d plus the year from the table of the same name with a "b" suffix.
        /// Then nn is set to '0' for the AA and BB rows of hakja plus the year. For ayearr "3" this
        /// rebuilds gsisup3 from gsisup7 and changche_d3 from changche_d3b. A snapshot follows, so
        /// the reset can be undone.
        /// </summary>
        private void set_ini_sisu(string ayearr)
        {
            OleDbConnection connection = new OleDbConnection(ConStr);
            connection.Open();
            string from_table = "gsisup7";
            string to_table = "gsisup" + ayearr;
            // DROP has to run first because SELECT INTO creates its target table and fails if the
            // table already exists. DROP TABLE throws when the table is missing, and then nothing
            // after it runs.
            new OleDbCommand("drop table " + to_table, connection).ExecuteNonQuery();
            new OleDbCommand("select * into " + to_table + " from " + from_table, connection).ExecuteNonQuery();
            // SELECT INTO copies columns and rows but not keys, so the primary key on gnum is
            // added again.
            new OleDbCommand("alter table " + to_table + " add primary key(gnum)", connection).ExecuteNonQuery();
            to_table = "changche_d" + ayearr;
            from_table = to_table + "b";
            new OleDbCommand("drop table " + to_table, connection).ExecuteNonQuery();
            new OleDbCommand("select * into " + to_table + " from " + from_table, connection).ExecuteNonQuery();
            new OleDbCommand("update hakja" + ayearr + " set nn = '0' where jj in ('AA', 'BB')", connection).ExecuteNonQuery();
            connection.Close();
            backup_db();
            text_changed = false;
            ischanged = true;
            apply_changed = true;
        }

        /// <summary>
        /// With either ratio empty, this rebuilds both tables from their templates as the other
        /// overload does, but leaves hakja alone. Otherwise it keeps the tables and, for each
        /// subject named in orid.ini, splits the two hakgi values of g17주 by b1:b2 into gsisuin. It
        /// also splits the y1/y2 and y3/y4 pairs of every changche row by the same ratio.
        /// </summary>
        private void set_ini_sisu(string ayearr, string b1, string b2)
        {
            OleDbConnection connection = new OleDbConnection(ConStr);
            connection.Open();
            if ((b1 == "") || (b2 == ""))
            {
                string from_table = "gsisup7";
                string to_table = "gsisup" + ayearr;
                new OleDbCommand("drop table " + to_table, connection).ExecuteNonQuery();
                new OleDbCommand("select * into " + to_table + " from " + from_table, connection).ExecuteNonQuery();
                new OleDbCommand("alter table " + to_table + " add primary key(gnum)", connection).ExecuteNonQuery();
                to_table = "changche_d" + ayearr;
                from_table = to_table + "b";
                new OleDbCommand("drop table " + to_table, connection).ExecuteNonQuery();
                new OleDbCommand("select * into " + to_table + " from " + from_table, connection).ExecuteNonQuery();
            }
            else
            {
                // The ini value is a comma-separated list; three entries are rewritten to longer
                // names before they are matched against gsub.
                foreach (string subj in IniControl.getIni(".\\orid.ini", "subjlong", ayearr).Replace("바생", "바른생활").Replace("슬생", "슬기로운생활").Replace("즐생", "즐거운생활").Split(new char[] { ',' }))
                {
                    string sisu1 = "";
                    string sisu2 = "";
                    string gnum1 = "";
                    string gnum2 = "";
                    OleDbCommand command = new OleDbCommand("Select g17주, gnum From gsisup" + ayearr + " Where gsub = ? and gyear = ? and ghakgi = '1'", connection);
                    command.Parameters.AddWithValue("@gsub", subj);
                    command.Parameters.AddWithValue("@gyear", ayearr);
                    OleDbDataReader reader = command.ExecuteReader();
                    // If several rows match, the last one read wins; if none match, sisu1 and
                    // gnum1 stay empty.
                    while (reader.Read())
                    {
                        sisu1 = reader[0].ToString();
                        gnum1 = reader[1].ToString();
                    }
                    reader.Close();
                    command = new OleDbCommand("Select g17주, gnum From gsisup" + ayearr + " Where gsub = ? and gyear = ? and ghakgi = '2'", connection);
                    command.Parameters.AddWithValue("@gsub", subj);
                    command.Parameters.AddWithValue("@gyear", ayearr);
                    reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        sisu2 = reader[0].ToString();
                        gnum2 = reader[1].ToString();
                    }
                    reader.Close();
                    // Returns the pair split by b1:b2, or the two original strings if any of the
                    // four values does not parse.
                    string[] sisu12 = this.get_biyul(sisu1, sisu2, b1, b2);
                    new OleDbCommand("update gsisup" + ayearr + " set gsisuin = " + sisu12[0] + " where gnum = " + gnum1, connection).ExecuteNonQuery();
                    new OleDbCommand("update gsisup" + ayearr + " set gsisuin = " + sisu12[1] + " where gnum = " + gnum2, connection).ExecuteNonQuery();
                }
                OleDbCommand changche_command = new OleDbCommand("Select y1, y2, y3, y4, sno From changche_d" + ayearr, connection);
                OleDbDataReader changcheReader = changche_command.ExecuteReader();
                while (changcheReader.Read())
                {
                    string y1 = changcheReader[0].ToString();
                    string y2 = changcheReader[1].ToString();
                    string y3 = changcheReader[2].ToString();
                    string y4 = changcheReader[3].ToString();
                    string sno = changcheReader[4].ToString();
                    // Each row's pair totals are kept: y1+y2 and y3+y4 are each split by b1:b2,
                    // and the row is matched by its sno.
                    string[] y12 = this.get_biyul(y1, y2, b1, b2);
                    string[] y34 = this.get_biyul(y3, y4, b1, b2);
                    new OleDbCommand("update changche_d" + ayearr + " set y1 = " + y12[0] + ", y2 = " + y12[1] + ", y3 = " + y34[0] + ", y4 = " + y34[1] + " where sno = " + sno, connection).ExecuteNonQuery();
                }
                changcheReader.Close();
            }
            connection.Close();
            backup_db();
            text_changed = false;
            ischanged = true;
            apply_changed = true;
        }

        /// <summary>
        /// Any value that does not parse as an integer, or ratios that sum to 0 (a divide by zero),
        /// throws inside the try. The catch then hands back n1 and n2 unchanged, so callers write
        /// back the values they read.
        /// </summary>
        private string[] get_biyul(string n1, string n2, string b1, string b2)
        {
            try
            {
                int sisu1 = int.Parse(n1);
                int sisu2 = int.Parse(n2);
                int ratio1 = int.Parse(b1);
                int ratio2 = int.Parse(b2);
                int ratio_sum = ratio1 + ratio2;
                // The total n1+n2 is split by b1:b2 and kept. With n1=34, n2=34, b1=3, b2=1
                // the first part is 68*3/4 = 51 (integer division cuts any fraction down), and the
                // second is 68-51 = 17.
                int part1 = ((sisu1 + sisu2) * ratio1) / ratio_sum;
                int part2 = (sisu1 + sisu2) - part1;
                return new string[] { part1.ToString(), part2.ToString() };
            }
            catch
            {
                return new string[] { n1, n2 };
            }
        }

        private void set_changche_youngyuk_sisu()
        {
        }

        /// <summary>
        /// Creates back_dir before any snapshot is written, and takes the initial snapshot as
        /// serial 0. stok is set afterwards, so only later backup_db calls mark ischanged. button7
        /// is disabled when Class1.reg_user_not() returns true, and the width is fixed at 810.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            if (!Directory.Exists(back_dir))
            {
                Directory.CreateDirectory(back_dir);
            }
            this.backup_first_db();
            stok = true;
            text_changed = false;
            ischanged = false;
            if (Class1.reg_user_not())
            {
                button7.Enabled = false;
            }
            base.Size = new Size(810, base.Size.Height);
            set_tooltip();
        }

        /// <summary>
        /// Closing first runs check_bongsa_temp, then at most one of three warnings: coloured
        /// labels, a subject total shortfall, or a changche total shortfall, checked in that order
        /// and only while the earlier check passes. Answering No or Cancel to a warning cancels the
        /// close. After that, if anything changed, the save prompt decides whether to keep or drop
        /// the edits.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (check_bongsa_temp())
            {
                e.Cancel = true;
            }
            else
            {
                bool off_standard = false;
                // One label with a red or blue background is enough to show the warning.
                foreach (Label label in junggam)
                {
                    if ((label.BackColor == Color.Red) || (label.BackColor == Color.Blue))
                    {
                        off_standard = true;
                        break;
                    }
                }
                if (off_standard)
                {
                    kjuclass.Form1 form = new kjuclass.Form1(2, true, "교육부기준을 벗어난 시수가 있습니다.\r\n배경색이 빨강색이나 파란색인 곳의 시수를 수정해야합니다.\r\n창을 닫을까요?", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.Center)
                    {
                        kju_margin_x = 20,
                        kju_image_view = true,
                        kju_image_size = new Size(40, 40),
                        kju_image = kjuclass.Form1.image_selection.gY31,
                        kju_Parent_location = base.Location,
                        kju_Parent_size = base.Size,
                        kju_X_move = -10
                    };
                    DialogResult result = form.ShowDialog();
                    if (result != DialogResult.Yes)
                    {
                        if (result == DialogResult.No)
                        {
                            e.Cancel = true;
                            return;
                        }
                        if (result == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    form.Dispose();
                }
                else
                {
                    // A positive return is the shortfall; the same number is shown twice in the
                    // message.
                    int subj_short = this.get_subj_total_sisu_check();
                    if (subj_short > 0)
                    {
                        kjuclass.Form1 form = new kjuclass.Form1(2, true, "교과군 총 편성시수가 " + subj_short.ToString() + "시간 부족합니다.\r\n교과군에서 " + subj_short.ToString() + "시간을 늘려야 합니다..\r\n창을 닫을까요?", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.Center)
                        {
                            kju_margin_x = 20,
                            kju_image_view = true,
                            kju_image_size = new Size(40, 40),
                            kju_image = kjuclass.Form1.image_selection.gY31,
                            kju_Parent_location = base.Location,
                            kju_Parent_size = base.Size,
                            kju_X_move = -10
                        };
                        DialogResult result = form.ShowDialog();
                        if (result != DialogResult.Yes)
                        {
                            if (result == DialogResult.No)
                            {
                                e.Cancel = true;
                                return;
                            }
                            if (result == DialogResult.Cancel)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        form.Dispose();
                    }
                    else
                    {
                        // Checked only when no label is coloured and the subject total is not
                        // short.
                        int changche_short = this.get_changche_totalsisu_check();
                        if (changche_short > 0)
                        {
                            kjuclass.Form1 form = new kjuclass.Form1(2, true, "창체 총 편성시수가 " + changche_short.ToString() + "시간 부족합니다.\r\n(자,동,봉,진)에서 " + changche_short.ToString() + "시간을 늘려야 합니다..\r\n창을 닫을까요?", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.Center)
                            {
                                kju_margin_x = 20,
                                kju_image_view = true,
                                kju_image_size = new Size(40, 40),
                                kju_image = kjuclass.Form1.image_selection.gY31,
                                kju_Parent_location = base.Location,
                                kju_Parent_size = base.Size,
                                kju_X_move = -10
                            };
                            DialogResult result = form.ShowDialog();
                            if (result != DialogResult.Yes)
                            {
                                if (result == DialogResult.No)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                if (result == DialogResult.Cancel)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            form.Dispose();
                        }
                    }
                }
                // Reached even after Yes to a warning, so the save question is still asked.
                if (text_changed || ischanged)
                {
                    popup3 f = new popup3(" 변경된 내용을 저장하시겠습니까?.", "", "", "알 림", 350, 3, "예", "아니오", "취소");
                    f.ShowDialog();
                    if (f.DialogResult == DialogResult.Yes)
                    {
                        // Yes writes the form's values into ./gsisup.mdb, overwrites the copy in
                        // userdir with it and sets the ini flags.
                        set_data_whenclose();
                        File.Copy(@"./gsisup.mdb", @"./" + userdir + @"/gsisup.mdb", true);
                        apply_changed = true;
                        IniControl.setIni(@".\setschool.ini", "school", "gydbchanged", "1");
                        IniControl.setIni(@".\setschool.ini", "school", "gydbchanged2", "1");
                        IniControl.setIni(@".\tempset.ini", "set", "timem", "시수편성 작업 후");
                    }
                    else if (f.DialogResult == DialogResult.No)
                    {
                        // No copies the userdir copy back over the working database, dropping
                        // every unsaved edit, including those already kept as undo snapshots.
                        File.Copy(@"./" + userdir + @"/gsisup.mdb", @"./gsisup.mdb", true);
                    }
                    else
                    {
                        // Any other result keeps the form open.
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// When something was applied or saved, one of two totals routines runs, chosen by
        /// changcheyoungyuk_punsung. Then ./bin_hdb is deleted with all its contents and recreated
        /// empty, which removes the snapshot that backup_first_db wrote there.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (apply_changed)
            {
                if (changcheyoungyuk_punsung)
                {
                    set_changche_youngyuk_hap();
                }
                else
                {
                    set_changche_hap_youngyuk();
                }
            }
            Directory.Delete(@"./bin_hdb", true);
            Directory.CreateDirectory(@"./bin_hdb");
        }

        /// <summary>
        /// Writes the form back to the database on one connection. The order is the title, then the
        /// value held in ttt and sisuvalue, then every box through save_all_sisu, then the gjong
        /// reset. Last comes update_jipjungdata for each row that is now 0, so that query sees the
        /// values just saved.
        /// </summary>
        private void set_data_whenclose()
        {
            OleDbConnection connection = new OleDbConnection(ConStr);
            connection.Open();
            // Single quotes are doubled so that an apostrophe in the title stays inside the SQL
            // string literal.
            new OleDbCommand("update gmemo set gt = '" + textBox_title.Text.Replace("'", "''") + "' where gg = '0'", connection).ExecuteNonQuery();
            if (sisuvalue == "")
            {
                // An empty value would leave nothing after the equals sign, so it is stored as 0.
                sisuvalue = "0";
            }
            if (ttt != "")
            {
                // Names containing tb_cy are sent to save_changche_youngyuk; any other name is
                // matched against gt in table aayear.
                if (ttt.Contains("tb_cy"))
                {
                    save_changche_youngyuk(ttt, sisuvalue, true, connection);
                }
                else
                {
                    new OleDbCommand("update " + aayear + " set gsisuin = " + sisuvalue + " where gt = '" + ttt + "'", connection).ExecuteNonQuery();
                }
            }
            this.save_all_sisu(connection);
            new OleDbCommand("update gijun set gjong = '0' where sub <> '99'" + ayearsql, connection).ExecuteNonQuery();
            OleDbCommand command = new OleDbCommand("Select gsub, gyear, ghakgi From " + aayear + " Where gsisuin = 0 and gsub <> '창체'" + ayearsql, connection);
            OleDbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                update_jipjungdata(reader[0].ToString(), reader[1].ToString(), reader[2].ToString());
            }
            reader.Close();
            connection.Close();
        }

        /// <summary>
        /// Saves every tbarr box that belongs to the grade band of ayear. Then, when
        /// changcheyoungyuk_punsung is set, it saves the tb_cy boxes to changche_d plus ayear, and
        /// finally hakja through save_hakja_db. An ayear other than 3 to 6 falls back to the grades
        /// 1 and 2 query.
        /// </summary>
        private void save_all_sisu(OleDbConnection Conng)
        {
            List<string> gt_list = new List<string>(50);
            string cmdText = "Select gt From " + aayear + " Where gyear in ('1', '2')";
            if ((ayear == "3") || (ayear == "4"))
            {
                cmdText = "Select gt From " + aayear + " Where gyear in ('3', '4')";
            }
            else if ((ayear == "5") || (ayear == "6"))
            {
                cmdText = "Select gt From " + aayear + " Where gyear in ('5', '6')";
            }
            OleDbCommand command = new OleDbCommand(cmdText, Conng);
            OleDbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                gt_list.Add(reader[0].ToString());
            }
            reader.Close();
            // All gt values are read, and the reader is closed, before any update runs.
            foreach (string gt in gt_list)
            {
                // gt is one leading character followed by a 1-based number; digits 12 select
                // tbarr[11].
                int index = int.Parse(gt.Substring(1)) - 1;
                // Leading zeros are stripped so that 007 is saved as 7; a box with only zeros, or
                // an empty box, becomes "".
                string sisu = tbarr[index].Text.TrimStart(new char[] { '0' });
                if (sisu == "")
                {
                    sisu = "0";
                }
                new OleDbCommand("update " + aayear + " set gsisuin = " + sisu + " where gt = '" + gt + "'", Conng).ExecuteNonQuery();
            }
            if (changcheyoungyuk_punsung)
            {
                List<string> areas = new List<string>();
                List<string> columns = new List<string>();
                List<TextBox> boxes = new List<TextBox>(20);
                string[] area_names = new string[] { "자율", "동아리", "봉사", "진로", "안전" };
                foreach (string area in area_names)
                {
                    // areas repeats each area four times and columns cycles y1..y4. Entry m
                    // therefore updates area m/4 in column y(m%4+1). For m=5 that is 동아리 and y2,
                    // which for grades 1-2 is tb_cy122.
                    for (int j = 0; j < 4; j++)
                    {
                        areas.Add(area);
                    }
                    for (int k = 1; k < 5; k++)
                    {
                        columns.Add("y" + k.ToString());
                    }
                }
                // Grades 1-2 fill 20 boxes covering five areas, while 3-4 and 5-6 fill 16 boxes
                // covering four. The last four area and column entries are therefore only used for
                // grades 1-2, and any other ayear fills no box, so nothing is written.
                if ((ayear == "1") || (ayear == "2"))
                {
                    boxes.Add(tb_cy111);
                    boxes.Add(tb_cy112);
                    boxes.Add(tb_cy113);
                    boxes.Add(tb_cy114);
                    boxes.Add(tb_cy121);
                    boxes.Add(tb_cy122);
                    boxes.Add(tb_cy123);
                    boxes.Add(tb_cy124);
                    boxes.Add(tb_cy131);
                    boxes.Add(tb_cy132);
                    boxes.Add(tb_cy133);
                    boxes.Add(tb_cy134);
                    boxes.Add(tb_cy141);
                    boxes.Add(tb_cy142);
                    boxes.Add(tb_cy143);
                    boxes.Add(tb_cy144);
                    boxes.Add(tb_cy151);
                    boxes.Add(tb_cy152);
                    boxes.Add(tb_cy153);
                    boxes.Add(tb_cy154);
                }
                else if ((ayear == "3") || (ayear == "4"))
                {
                    boxes.Add(tb_cy311);
                    boxes.Add(tb_cy312);
                    boxes.Add(tb_cy313);
                    boxes.Add(tb_cy314);
                    boxes.Add(tb_cy321);
                    boxes.Add(tb_cy322);
                    boxes.Add(tb_cy323);
                    boxes.Add(tb_cy324);
                    boxes.Add(tb_cy331);
                    boxes.Add(tb_cy332);
                    boxes.Add(tb_cy333);
                    boxes.Add(tb_cy334);
                    boxes.Add(tb_cy341);
                    boxes.Add(tb_cy342);
                    boxes.Add(tb_cy343);
                    boxes.Add(tb_cy344);
                }
                else if ((ayear == "5") || (ayear == "6"))
                {
                    boxes.Add(tb_cy511);
                    boxes.Add(tb_cy512);
                    boxes.Add(tb_cy513);
                    boxes.Add(tb_cy514);
                    boxes.Add(tb_cy521);
                    boxes.Add(tb_cy522);
                    boxes.Add(tb_cy523);
                    boxes.Add(tb_cy524);
                    boxes.Add(tb_cy531);
                    boxes.Add(tb_cy532);
                    boxes.Add(tb_cy533);
                    boxes.Add(tb_cy534);
                    boxes.Add(tb_cy541);
                    boxes.Add(tb_cy542);
                    boxes.Add(tb_cy543);
                    boxes.Add(tb_cy544);
                }
                string table = "changche_d" + ayear;
                for (int m = 0; m < boxes.Count; m++)
                {
                    // Each box value is trimmed and has its leading zeros removed by fix_num_value
                    // before it is written without quotes.
                    new OleDbCommand("update " + table + " set " + columns[m] + " = " + this.fix_num_value(boxes[m].Text) + " where joung = '" + areas[m] + "'", Conng).ExecuteNonQuery();
                }
            }
            save_hakja_db("", Conng);
        }

        /// <summary>
        /// " 007 " gives "7", while "", "   " and "000" all give "0".
        /// </summary>
        private string fix_num_value(string nn)
        {
            string trimmed = nn.Trim().TrimStart(new char[] { '0' });
            if (trimmed == "")
            {
                return "0";
            }
            return trimmed;
        }

        /// <summary>
        /// Applies only when ayear is "3". If tb_cy333 and tb_cy334 are both empty or "0", it
        /// returns false without asking. Otherwise it shows the warning: No returns true, which
        /// makes FormClosing cancel the close, while Yes or any other result returns false and
        /// closing goes on.
        /// </summary>
        private bool check_bongsa_temp()
        {
            if (ayear == "3")
            {
                if ((tb_cy333.Text == "0") || (tb_cy333.Text == ""))
                {
                    if ((tb_cy334.Text == "0") || (tb_cy334.Text == ""))
                    {
                        return false;
                    }
                }
                kjuclass.Form1 form = new kjuclass.Form1(2, true, "3학년은 2025학년도에는 22개정교육과정이 적용되어 봉사활동은 없어집니다.\r\n2025학년도의 봉사활동 시수는 0을 입력할 것을 권장합니다. 창을 닫을까요?", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.Center)
                {
                    kju_margin_x = 20,
                    kju_image_view = true,
                    kju_image_size = new Size(40, 40),
                    kju_image = kjuclass.Form1.image_selection.gY34,
                    kju_Parent_location = base.TopLevelControl.Location,
                    kju_Parent_size = base.TopLevelControl.Size,
                    kju_X_move = -10
                };
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.Yes)
                {
                    return false;
                }
                if (result == DialogResult.No)
                {
                    return true;
                }
                form.Dispose();
                return false;
            }
            return false;
        }

        /// <summary>
        /// Sets the same tooltip on the two hakja controls of the current grade band; any other
        /// ayear gets no tooltip.
        /// </summary>
        private void set_tooltip()
        {
            string text = "클릭하면 학교자율과목명과 성취기준을 설정할 수 있습니다.";
            if ((ayear == "1") || (ayear == "2"))
            {
                this.toolTip1.SetToolTip(this.hakja_12a, text);
                this.toolTip1.SetToolTip(this.hakja_12b, text);
            }
            else if ((ayear == "3") || (ayear == "4"))
            {
                this.toolTip1.SetToolTip(this.hakja_34a, text);
                this.toolTip1.SetToolTip(this.hakja_34b, text);
            }
            else if ((ayear == "5") || (ayear == "6"))
            {
                this.toolTip1.SetToolTip(this.hakja_56a, text);
                this.toolTip1.SetToolTip(this.hakja_56b, text);
            }
        }

        private void 학기집중이수ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.hakgi_jipjung(tbup);
        }

        private void 학년집중이수ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            year_jipjung(tbup);
        }

        /// <summary>
        /// The week handlers each pass tbup, differing only in the count given to set_week_sisu,
        /// from 1 to 8.
        /// </summary>
        private void 주당1시간운영ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.set_week_sisu(tbup, 1);
        }

        private void 주당2시간운영ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.set_week_sisu(tbup, 2);
        }

        private void 주당3시간운영ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.set_week_sisu(tbup, 3);
        }

        private void 주당4시간운영ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.set_week_sisu(tbup, 4);
        }

        private void 주당5시간운영ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.set_week_sisu(tbup, 5);
        }

        private void 주당6시간운영ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.set_week_sisu(tbup, 6);
        }

        private void 주당7시간운영ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.set_week_sisu(tbup, 7);
        }

        private void 주당8시간운영ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.set_week_sisu(tbup, 8);
        }

        /// <summary>
        /// An explicit save: the same write as choosing Yes on close, but the copy goes to the
        /// folder named in usd.ini. Both change flags are cleared, so closing asks again only after
        /// later edits.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            set_data_whenclose();
            copy_db_to_user("gsisup.mdb");
            ischanged = false;
            text_changed = false;
            apply_changed = true;
            IniControl.setIni(@".\setschool.ini", "school", "gydbchanged", "1");
            IniControl.setIni(@".\setschool.ini", "school", "gydbchanged2", "1");
            IniControl.setIni(@".\tempset.ini", "set", "timem", "시수편성 작업 후");
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Copies the database from the working directory into the folder read from usd.ini under
        /// login/user, overwriting any existing file.
        /// </summary>
        private void copy_db_to_user(string dbname)
        {
            string sourceFileName = dbname;
            string destFileName = IniControl.getIni(@".\usd.ini", "login", "user") + @"/" + dbname;
            File.Copy(sourceFileName, destFileName, true);
        }

        /// <summary>
        /// The reverse copy, from the usd.ini folder into the working directory, joined with a
        /// backslash instead of a slash.
        /// </summary>
        private void copy_db_form_user(string dbname)
        {
            string sourceFileName = IniControl.getIni(@".\usd.ini", "login", "user") + @"\" + dbname;
            string destFileName = dbname;
            File.Copy(sourceFileName, destFileName, true);
        }

        /// <summary>
        /// Same save as button6 and button2, without the wait cursor or the ini flags.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            set_data_whenclose();
            copy_db_to_user("gsisup.mdb");
            ischanged = false;
            text_changed = false;
            apply_changed = true;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            set_data_whenclose();
            copy_db_to_user("gsisup.mdb");
            ischanged = false;
            text_changed = false;
            apply_changed = true;
        }

        /// <summary>
        /// Stores position, size and the maximized flag as DWORDs under RegSetting, creating the
        /// key if it is missing. Nothing is saved while the form is minimized. Off-range positions
        /// are replaced: x above 1000 or y above 600 becomes 10 on that axis, and a negative on
        /// either axis sets both to 10. For example, (1500, 300) is saved as (10, 300). Any
        /// exception is swallowed.
        /// </summary>
        private void save_regi()
        {
            if (base.WindowState != FormWindowState.Minimized)
            {
                try
                {
                    int x;
                    int y;
                    RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegSetting, true);
                    if (key == null)
                    {
                        key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegSetting);
                    }
                    try
                    {
                        x = base.Location.X;
                        y = base.Location.Y;
                    }
                    catch
                    {
                        x = 10;
                        y = 10;
                    }
                    if (x > 1000)
                    {
                        x = 10;
                    }
                    if (y > 600)
                    {
                        y = 10;
                    }
                    if ((x < 0) || (y < 0))
                    {
                        x = 10;
                        y = 10;
                    }
                    key.SetValue("positionX", x, Microsoft.Win32.RegistryValueKind.DWord);
                    key.SetValue("positionY", y, Microsoft.Win32.RegistryValueKind.DWord);
                    key.SetValue("sizeX", base.Size.Width, Microsoft.Win32.RegistryValueKind.DWord);
                    key.SetValue("sizeY", base.Size.Height, Microsoft.Win32.RegistryValueKind.DWord);
                    if (base.WindowState == FormWindowState.Maximized)
                    {
                        key.SetValue("max", 1, Microsoft.Win32.RegistryValueKind.DWord);
                    }
                    else
                    {
                        key.SetValue("max", 0, Microsoft.Win32.RegistryValueKind.DWord);
                    }
                    key.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Restores what save_regi stored, in three independent try blocks, so a missing or bad
        /// value skips only its own part. A missing value makes GetValue return null, and the
        /// ToString call then throws into the catch. Text of five or more characters is not parsed
        /// and the default is kept.
        /// </summary>
        private void load_regi()
        {
            RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegSetting);
            if (key != null)
            {
                int width = Screen.PrimaryScreen.Bounds.Width;
                int height = Screen.PrimaryScreen.Bounds.Height;
                try
                {
                    int x = 10;
                    int y = 10;
                    string x_text = key.GetValue("positionX").ToString();
                    string y_text = key.GetValue("positionY").ToString();
                    if ((x_text.Length < 5) && (y_text.Length < 5))
                    {
                        x = int.Parse(x_text);
                        y = int.Parse(y_text);
                    }
                    // x outside 0..1200 or y outside 0..800 is replaced by 10 on that axis.
                    if ((x > 1200) || (x < 0))
                    {
                        x = 10;
                    }
                    if ((y > 800) || (y < 0))
                    {
                        y = 10;
                    }
                    // A position is applied only if it lies strictly inside the primary screen; x
                    // or y of 0 fails x > 0 or y > 0, so the form is centred instead.
                    if ((((x < width) && (y < height)) && (x > 0)) && (y > 0))
                    {
                        base.StartPosition = FormStartPosition.Manual;
                        base.Location = new Point(x, y);
                    }
                    else
                    {
                        base.StartPosition = FormStartPosition.CenterParent;
                    }
                }
                catch
                {
                }
                try
                {
                    string w_text = key.GetValue("sizeX").ToString();
                    string h_text = key.GetValue("sizeY").ToString();
                    int w = this.Width;
                    int h = this.Height;
                    if ((w_text.Length < 5) && (h_text.Length < 5))
                    {
                        w = int.Parse(w_text);
                        h = int.Parse(h_text);
                    }
                    // The size is applied only when both sides are over 100 and smaller than the
                    // primary screen.
                    if (((w < width) && (h < height)) && ((w > 100) && (h > 100)))
                    {
                        base.Size = new Size(w, h);
                    }
                }
                catch
                {
                }
                try
                {
                    // The DWORD value comes back as a boxed int, so the cast works for what
                    // save_regi wrote; any other type throws into the empty catch.
                    if (((int)key.GetValue("max")) == 1)
                    {
                        base.WindowState = FormWindowState.Maximized;
                    }
                }
                catch
                {
                }
                key.Close();
            }
        }

        private void t97_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void popup_changche_youngyuk_sisu()
        {
            Form_changchesisu form = new Form_changchesisu();
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// undo_db holds snapshot serials, each naming a file in back_dir. Once the list grows past
        /// db_saved_maxinum, the oldest serial's file is deleted and the serial is dropped, so at
        /// most db_saved_maxinum entries remain.
        /// </summary>
        private void push_undo(int db_serial)
        {
            undo_db.Add(db_serial);
            if (undo_db.Count > db_saved_maxinum)
            {
                File.Delete(back_dir + undo_db[0].ToString());
                undo_db.RemoveAt(0);
            }
        }

        /// <summary>
        /// Same bounded push for redo_db, deleting the oldest redo snapshot file when the limit is
        /// passed.
        /// </summary>
        private void push_redo(int db_serial)
        {
            redo_db.Add(db_serial);
            if (redo_db.Count > db_saved_maxinum)
            {
                File.Delete(back_dir + redo_db[0].ToString());
                redo_db.RemoveAt(0);
            }
        }

        /// <summary>
        /// Removes and returns the newest serial, or -1 when the list is empty. No file is named
        /// -1, so do_undo's File.Exists check then skips the restore.
        /// </summary>
        private int pop_undo()
        {
            int index = undo_db.Count - 1;
            if ((index >= 0) && (index < undo_db.Count))
            {
                int serial = undo_db[index];
                undo_db.RemoveAt(index);
                return serial;
            }
            return -1;
        }

        private int pop_redo()
        {
            int index = redo_db.Count - 1;
            if ((index >= 0) && (index < redo_db.Count))
            {
                int serial = redo_db[index];
                redo_db.RemoveAt(index);
                return serial;
            }
            return -1;
        }

        /// <summary>
        /// Records the database as loaded as serial 0, so the first edit can be undone back to it.
        /// </summary>
        private void backup_first_db()
        {
            File.Copy(maindb, @"./bin_hdb/0", true);
            push_undo(0);
            this.toolTip1.SetToolTip(this.pictureBox30, "다시실행(Ctrl+Y)");
            this.toolTip1.SetToolTip(this.pictureBox29, "되돌리기(Ctrl+Z)");
        }

        /// <summary>
        /// After each change, copies maindb to back_dir under redo_current, pushes that serial and
        /// advances the counter. undo2time is set because the newest undo entry now equals the
        /// current state. For example, with undo_db [0] and redo_current 1, one edit gives undo_db
        /// [0, 1] and redo_current 2.
        /// </summary>
        private void backup_db()
        {
            string destFileName = back_dir + redo_current.ToString();
            File.Copy(maindb, destFileName, true);
            push_undo(redo_current);
            redo_current++;
            undo2time = true;
            set_undo_redo_button();
            if (stok)
            {
                ischanged = true;
            }
            button6.Enabled = true;
        }

        /// <summary>
        /// Saves the current state as a redo snapshot, then restores the previous undo snapshot and
        /// reloads. With undo_db [0, 1] and undo2time set, it pops 1 (the current state) and then
        /// 0, and restores 0. If that empties undo_db, the restored state is snapshotted again with
        /// undo2time set, so the list never stays empty after a restore.
        /// </summary>
        private void do_undo()
        {
            if (undo_db.Count > 0)
            {
                File.Copy(@"./" + maindb, back_dir + redo_current.ToString(), true);
                push_redo(redo_current);
                int serial = this.pop_undo();
                // When the top entry mirrors the current state, a second pop is needed to reach
                // the state before it.
                if (undo2time)
                {
                    serial = this.pop_undo();
                }
                string sourceFileName = back_dir + serial.ToString();
                if (File.Exists(sourceFileName))
                {
                    File.Copy(sourceFileName, @"./" + maindb, true);
                    this.load_f_data();
                    redo_current++;
                    undo2time = false;
                    if (undo_db.Count == 0)
                    {
                        File.Copy(maindb, @"./bin_hdb/" + redo_current.ToString(), true);
                        push_undo(redo_current);
                        redo_current++;
                        undo2time = true;
                    }
                }
            }
        }

        /// <summary>
        /// Saves the current state onto the undo list, then restores the newest redo snapshot. This
        /// push happens before the redo list is checked, so it is added even when the redo list is
        /// empty and pop_redo returns -1. undo2time is cleared because the top undo entry now holds
        /// the pre-redo state, which the next undo must restore with a single pop.
        /// </summary>
        private void do_redo()
        {
            File.Copy(maindb, back_dir + redo_current.ToString(), true);
            push_undo(redo_current);
            int serial = this.pop_redo();
            string sourceFileName = back_dir + serial.ToString();
            if (File.Exists(sourceFileName))
            {
                File.Copy(sourceFileName, maindb, true);
                this.load_f_data();
                redo_current++;
                undo2time = false;
            }
        }

        /// <summary>
        /// Undo is shown as available only if undo_db has more entries than the one that mirrors
        /// the current state when undo2time is set. Redo is available whenever redo_db is
        /// non-empty. The image and the enable flag are updated together.
        /// </summary>
        private void set_undo_redo_button()
        {
            int current = 0;
            if (undo2time || undo2time)
            {
                current = 1;
            }
            if (undo_db.Count > current)
            {
                picturebox_undo_enable = true;
                this.pictureBox29.Image = global::dravalio.schoolmaster.gosisupun.Properties.Resources.blue17_back;
            }
            else
            {
                picturebox_undo_enable = false;
                this.pictureBox29.Image = global::dravalio.schoolmaster.gosisupun.Properties.Resources.blue17_back_b7;
            }
            if (redo_db.Count > 0)
            {
                picturebox_redo_enable = true;
                this.pictureBox30.Image = global::dravalio.schoolmaster.gosisupun.Properties.Resources.blue17_next;
            }
            else
            {
                picturebox_redo_enable = false;
                this.pictureBox30.Image = global::dravalio.schoolmaster.gosisupun.Properties.Resources.blue17_next_b7;
            }
        }
    }
}
