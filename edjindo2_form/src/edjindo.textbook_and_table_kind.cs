/*
 * Handles the semester switch, the choice of progress-table variant and the per-grade textbook
 * letter on the edjindo form, all through Jet databases chosen by semester. The semester radio
 * handler sets ConStr1 and selected_hakgi, reloads the grid, then calls load_jindo_joungyou, which
 * scans table names in sjall1 or sjall2 to fill jindo_joungryo and the variant combo box. Choosing
 * a variant copies its table over the current subject through copy_current_subj_jindo, which only
 * runs while copy_newjindo is true and clears it afterwards. The textbook combo box rewrites one
 * letter of the gumjungfull string stored in smm.ini, using get_subjindex for the position and
 * get_gum or get_gindex to convert between letters and combo indexes. The flags jindo_jj_can and
 * gumjung_copy let the handlers ignore index changes made by code rather than by the user.
 */
namespace dravalio.schoolmaster.edjindo2_form {
  using sm_main;
  using smhamsu;
  using subj_tong;
  using System.Collections.Generic;
  using System.Data.OleDb;
  using System.Drawing;
  using System.Windows.Forms;

  public sealed partial class edjindo: Form {
    /// <summary>
    /// Only the state of radioButton_hak1 is tested, so any state other than checked is handled as
    /// semester 2. gumjung_copy and isfirstclick are reset first so a textbook or variant change
    /// cannot carry over into the other semester.
    /// </summary>
    private void radioButton_hak1_CheckedChanged(object sender, System.EventArgs e) {
      System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
      gumjung_copy = false;
      isfirstclick = true;
      set_hakgiidx();
      if (radioButton_hak1.Checked) {
        radioButton_hak1.ForeColor = Color.Crimson;
        radioButton_hak1.Font = new Font(Font, FontStyle.Bold);
        radioButton_hak2.ForeColor = Color.Black;
        radioButton_hak2.Font = new Font(Font, FontStyle.Regular);
        ConStr1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
        // The semester choice is written to usd.ini only once stok is true, so changes made while
        // stok is still false are not stored.
        if (stok) {
          inicls.IniControl.setIni(".\\usd.ini", "login", "hakgi", "1");
        }
        selected_hakgi = "1";
      } else {
        radioButton_hak2.ForeColor = Color.Crimson;
        radioButton_hak2.Font = new Font(Font, FontStyle.Bold);
        radioButton_hak1.ForeColor = Color.Black;
        radioButton_hak1.Font = new Font(Font, FontStyle.Regular);
        ConStr1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";
        if (stok) {
          inicls.IniControl.setIni(".\\usd.ini", "login", "hakgi", "2");
        }
        selected_hakgi = "2";
      }
      // The subject list is rebuilt for the new semester, and the old index is kept only if it is
      // still in range. For example, index 5 with a new list of 4 items falls back to 0.
      if (isjundam) {
        int selected_index = comboBox1.SelectedIndex;
        set_combox_subjlist();
        if (comboBox1.Items.Count > selected_index) {
          comboBox1.SelectedIndex = selected_index;
        } else {
          comboBox1.SelectedIndex = 0;
        }
      }
      if (stok) {
        // ttemp stays false while load_data and set_dell_rowbutton run and is set back to true
        // before set_tonghap_sisu.
        ttemp = false;
        if (!isjundam) {
          set_jindo_sisu();
        }
        load_data();
        set_dell_rowbutton();
        ttemp = true;
        if (!isjundam) {
          set_tonghap_sisu();
        }
        // This must run after the radio state changes, because load_jindo_joungyou reads
        // radioButton_hak2 to pick sjall1 or sjall2.
        load_jindo_joungyou();
        dataGridView1.Focus();
      }
      System.Windows.Forms.Cursor.Current = Cursors.Default;
    }
    private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e) { }
    private void load_jindo_joungyou() {
      // The subject code is the first character of comboBox1.Text, so an empty combo text throws
      // here. The isjundam branch assigns the same value.
      string subj_ = comboBox1.Text[0].ToString();
      if (isjundam) {
        subj_ = comboBox1.Text[0].ToString();
      }
      string a_year_ = ayear;
      load_jindo_joungyou(subj_, a_year_);
    }
    private void load_jindo_joungyou(string subj, string ayearr) {
      // Matching tables must contain this prefix and must not contain TMPCLP or end in cc or mm.
      // Each match adds the part between its first and second underscore. For example, a table
      // named prefix plus X1 adds X1.
      string nominal = ayearr + subj + Class1.get_gumjungsubj(ayearr, subj) + "_";
      string hakgi_ = "1";
      if (radioButton_hak2.Checked) {
        hakgi_ = "2";
      }
      string constrr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sjall1.mdb";
      if (hakgi_ == "2") {
        constrr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sjall2.mdb";
      }
      jindo_joungryo.Clear();
      OleDbConnection cnn = new OleDbConnection(constrr);
      cnn.Open();
      // The restriction array limits the rowset to user tables, and column 2 of the OLE DB tables
      // rowset is TABLE_NAME.
      System.Data.DataTable dt = cnn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
      for (int i = 0; i < dt.Rows.Count; i++) {
        string table_name = dt.Rows[i].ItemArray[2].ToString();
        if (!table_name.Contains("TMPCLP") && table_name.Contains(nominal)) {
          try {
            // Any exception while a name is examined makes the loop skip only that table.
            string after_subj = table_name.Substring(table_name.Length - 2);
            if (after_subj != "cc" && after_subj != "mm") {
              jindo_joungryo.Add(table_name.Split('_')[1]);
            }
          } catch { }
        }
      }
      cnn.Close();
      // The list is sorted first, and then the default entry is inserted at index 0, so it always
      // comes first. copy_newjindo is cleared so that rebuilding the list does not copy anything.
      jindo_joungryo.Sort();
      jindo_joungryo.Insert(0, "기본");
      copy_newjindo = false;
      set_jindo_jj();
    }
    private void set_contextmenu6_item() {
      // Shows one menu item per variant and hides the rest. Variants beyond the number of existing
      // menu items are not shown.
      int itemm_count = jindo_joungryo.Count;
      for (int i = 0; i < contextMenuStrip6.Items.Count; i++) {
        if (i < itemm_count) {
          contextMenuStrip6.Items[i].Visible = true;
          contextMenuStrip6.Items[i].Text = jindo_joungryo[i];
          // The checks run in order: the default entry first, then one marker character, then the
          // other. An entry that contains both markers gets the green style. Image.FromFile loads
          // from the relative imag folder each time.
          if (jindo_joungryo[i] == "기본") {
            contextMenuStrip6.Items[i].Image = Image.FromFile("imag/pojun");
            contextMenuStrip6.Items[i].ForeColor = Color.Red;
          } else if (jindo_joungryo[i].Contains("증")) {
            contextMenuStrip6.Items[i].Image = Image.FromFile("imag/plus");
            contextMenuStrip6.Items[i].ForeColor = Color.Green;
          } else if (jindo_joungryo[i].Contains("감")) {
            contextMenuStrip6.Items[i].Image = Image.FromFile("imag/minus");
            contextMenuStrip6.Items[i].ForeColor = Color.Blue;
          } else {
            contextMenuStrip6.Items[i].Image = null;
            contextMenuStrip6.Items[i].ForeColor = Color.Black;
          }
        } else {
          contextMenuStrip6.Items[i].Visible = false;
        }
      }
    }
    private void set_jindo_jj() {
      // With only the default entry, the combo holds just that item. Otherwise a header item sits
      // at index 0 and each variant sits at its list index plus one.
      comboBox_jj.Items.Clear();
      if (jindo_joungryo.Count == 1) {
        comboBox_jj.Items.Add("기본");
      } else {
        comboBox_jj.Items.Add("진도표 종류");
        for (int i = 0; i < jindo_joungryo.Count; i++) {
          comboBox_jj.Items.Add(jindo_joungryo[i]);
        }
      }
      // jindo_jj_can is cleared while index 0 is set, so the committed-selection handler returns
      // early if it is raised.
      jindo_jj_can = false;
      comboBox_jj.SelectedIndex = 0;
      jindo_jj_can = true;
    }
    private void comboBox_jj_SelectionChangeCommitted(object sender, System.EventArgs e) {
      // Returns early for the header item, and in isjundam mode for subjects whose text has the
      // marker or for which is_chang_y is true. Every early return puts focus back on the grid.
      if (!jindo_jj_can) {
        dataGridView1.Focus();
        return;
      }
      if (comboBox_jj.Text == "진도표 종류") {
        dataGridView1.Focus();
        return;
      }
      if (isjundam) {
        if (comboBox1.Text.Contains("창체")) {
          dataGridView1.Focus();
          return;
        }
        if (is_chang_y(comboBox1.Text[0].ToString())) {
          dataGridView1.Focus();
          return;
        }
      }
      kjuclass.Form1 f1 = new kjuclass.Form1(
        2, true, "《 " + comboBox_jj.Text + " 》진도표로 바꾸시겠습니까?", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.Center);
      f1.kju_margin_x = 20;
      f1.kju_image_view = true;
      f1.kju_image_size = new Size(40, 40);
      f1.kju_image = kjuclass.Form1.image_selection.QuestionBlue;
      f1.kju_Parent_location = Location;
      f1.kju_Parent_size = Size;
      f1.kju_X_move = -10;
      DialogResult r1 = f1.ShowDialog();
      // Yes continues, and No or Cancel reset the combo to index 0 and return. Any other dialog
      // result is not tested and also continues to the copy.
      if (r1 == DialogResult.Yes) {
        //pass
      } else if (r1 == DialogResult.No) {
        //stop
        jindo_jj_can = false;
        comboBox_jj.SelectedIndex = 0;
        jindo_jj_can = true;
        return;
      } else if (r1 == DialogResult.Cancel) {
        //stop
        jindo_jj_can = false;
        comboBox_jj.SelectedIndex = 0;
        jindo_jj_can = true;
        return;
      }
      f1.Dispose();
      // copy_newjindo must be set here, or copy_current_subj_jindo returns false and copies
      // nothing.
      copy_newjindo = true;
      load_jindo_joung(comboBox_jj.Text);
      dataGridView1.Focus();
      //  2024.10.9, 종종 진도표-표준을 바꿨는데 이전 진도표로 나오기 때문에...
      if (set_ldb_fix(false)) {
        reload_from = true;
        Close();
      }
    }
    private void 표준ToolStripMenuItem_Click(object sender, System.EventArgs e) {
      // Every menu item shares this handler, and the clicked item's Text is used as the variant
      // name. It works because set_contextmenu6_item sets each Text from jindo_joungryo.
      string selected_jindojoung = ((ToolStripMenuItem)sender).Text;
      copy_newjindo = true;
      load_jindo_joung(selected_jindojoung);
    }
    private void load_jindo_joung(string selected_jindojoung) {
      // Everything here runs only when stok is true. re_select_cells and backup_temp run before
      // the copy so the current data is backed up before it is overwritten. The copy's return
      // value is not checked.
      gumjung_copy = false;
      isfirstclick = true;
      if (stok) {
        re_select_cells(true);
        backup_temp();
        copy_current_subj_jindo(selected_jindojoung);
        if (selected_subj == "국@@") {
          Cursor = Cursors.WaitCursor;
          guksun_set_jindo();
          Cursor = Cursors.Default;
        }
        //  진도표 변경글 지움.
        if (!isjundam) {
          var h1 = new Form_haksa(1);
          h1.jindo_dell_wnae("", "", "", selected_subj);
          h1.Dispose();
        } else {
          var h1 = new Form_haksa(1);
          h1.jindo_dell_wnae("", "", "", selected_subj[1].ToString());
          h1.Dispose();
        }
        //  2024.12.29, 진도표 종류 바꾸면 시수도 변경한다.
        if (!isjundam) {
          System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
          var pss = new dravalio.schoolmaster.subj_tong.popup_subj_edit(1);
          pss.fix_jujaetong_subj_jindo_new(get_hakgi(), comboBox1.Text[0].ToString(), false);
          pss.Dispose();
          System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        // The apply form with code 508 is shown modally, so the grid reload below waits until it
        // closes.
        using (var a2 = new dravalio.schoolmaster.apply_alldata.Form1(508)) {
          a2.ShowDialog();
        }
        load_data();
        data_changed = true;
        jucha_changed = true;
        do_setchasi = false;
        data_changed_timesave = true;
        set_tonghap_sisu();
      }
    }
    private void set_gumjung_subj() {
      // Does nothing unless ismain is true. When canedit_gumjung is false it hides the whole
      // textbook group.
      if (!ismain) {
        return;
      }
      if (!canedit_gumjung) {
        groupBox_gumjung.Visible = false;
        return;
      }
      string subj_str = comboBox1.Text[0].ToString();
      bool ar_visible = false;
      if (ayear == "3" || ayear == "4") {
        // The order of characters in these subject strings matches the positions used by
        // get_gindex and get_subjindex. Grades 3 and 4 use seven subjects, and grades 5 and 6 use
        // eight, with one added at the front.
        if ("체음미영사수과".Contains(subj_str)) {
          comboBox_gumjung.Visible = true;
          ar_visible = true;
        } else {
          comboBox_gumjung.Visible = false;
        }
      } else if (ayear == "5" || ayear == "6") {
        if ("실체음미영사수과".Contains(subj_str)) {
          comboBox_gumjung.Visible = true;
          ar_visible = true;
        } else {
          comboBox_gumjung.Visible = false;
        }
      } else if (isjundam) {
        // When ayear is 0 in isjundam mode, it is taken from the fourth character of the combo
        // text when that text has more than three characters. gumjungfull is then re-read from
        // smm.ini. In this mode the eight-subject list applies to every grade.
        if (ayear == "0") {
          if (comboBox1.Text.Length > 3)
            ayear = comboBox1.Text[3].ToString();
          gumjungfull = inicls.IniControl.getIni(".\\smm.ini", "gumjung", "subj");
          set_hak_gumjunjong();
        }
        if (ayear == "3" || ayear == "4") {
          if ("실체음미영사수과".Contains(subj_str)) {
            comboBox_gumjung.Visible = true;
            ar_visible = true;
          } else {
            comboBox_gumjung.Visible = false;
          }
        } else if ("실체음미영사수과".Contains(subj_str)) {
          comboBox_gumjung.Visible = true;
          ar_visible = true;
        } else {
          comboBox_gumjung.Visible = false;
        }
      } else {
        comboBox_gumjung.Visible = false;
      }
      if (ar_visible) {
        comboBox_gumjung.Items.Clear();
        OleDbConnection cnn1 = new OleDbConnection(ConStr_g);
        string str1;
        str1 = "Select chulpansa From subjlist Where ayear like ? and subj = ? order by anum";
        cnn1.Open();
        string subj_ = "";
        string subj_param = comboBox1.Text;
        if (isjundam) {
          subj_ = get_jundam_subj2();
          subj_param = subj_;
        }
        OleDbCommand cmd = new OleDbCommand(str1, cnn1);
        // OleDb binds ? placeholders by position, not by name, so these two values must be added
        // in the same order as in the SQL text.
        cmd.Parameters.AddWithValue("?", "%" + ayear + "%");
        cmd.Parameters.AddWithValue("?", subj_param ?? "");
        OleDbDataReader rs = cmd.ExecuteReader();
        while (rs.Read()) {
          comboBox_gumjung.Items.Add(rs[0].ToString());
        }
        rs.Close();
        cnn1.Close();
        // Preselects the publisher row that matches the stored letter for this subject, where
        // letter A is row 0.
        if (comboBox_gumjung.Items.Count > 0) {
          if (isjundam) {
            set_comboitem_select(comboBox_gumjung, get_gindex(gumjung, subj_[0].ToString()));
          } else {
            set_comboitem_select(comboBox_gumjung, get_gindex(gumjung, comboBox1.Text));
          }
        }
      }
    }
    /// <summary>
    /// Falls back to index 0 when idx is past the end. Any exception, such as one raised on an
    /// empty combo, is swallowed and leaves the selection as it was.
    /// </summary>
    private void set_comboitem_select(ComboBox cb, int idx) {
      try {
        if (cb.Items.Count > idx) {
          cb.SelectedIndex = idx;
        } else {
          cb.SelectedIndex = 0;
        }
      } catch { }
    }
    private void comboBox_gumjung_SelectedIndexChanged(object sender, System.EventArgs e) {
      // Acts only when stok and canedit_gumjung are true and gumjung_copy was set by a superuser
      // click, so index changes made by code are ignored.
      if (!stok) {
        return;
      }
      if (!canedit_gumjung) {
        return;
      }
      if (!gumjung_copy) {
        return;
      }
      string full_gumjungfull_str = gumjungfull;
      List<string> ar_gumjung_full = new List<string>(50);
      // Each character, underscores included, becomes one list element, so positions follow
      // get_subjindex. For example, grade 4 with the second subject maps to position 9, and
      // SelectedIndex 2 writes C there.
      for (int i = 0; i < full_gumjungfull_str.Length; i++) {
        ar_gumjung_full.Add(full_gumjungfull_str[i].ToString());
      }
      if (isjundam) {
        ar_gumjung_full[get_subjindex(ayear, comboBox1.Text[0].ToString())] = get_gum(comboBox_gumjung.SelectedIndex);
      } else {
        ar_gumjung_full[get_subjindex(ayear, selected_subj)] = get_gum(comboBox_gumjung.SelectedIndex);
      }
      string after_full_gumjungfull_str = "";
      for (int i = 0; i < ar_gumjung_full.Count; i++) {
        after_full_gumjungfull_str += ar_gumjung_full[i];
      }
      // The rebuilt string goes back to smm.ini, and load_gumjungini(string) then splits it again
      // to refresh gumjung for the current ayear.
      inicls.IniControl.setIni(".\\smm.ini", "gumjung", "subj", after_full_gumjungfull_str);
      gumjungfull = after_full_gumjungfull_str;
      load_gumjungini(gumjungfull);
      //  gumjung 에 맞게 유형 바꿔 적용한다.
      copy_gumjung_subj();
      dell_subj_hangsajindo(comboBox1.Text);
      if (!isjundam) {
        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
        var pss = new dravalio.schoolmaster.subj_tong.popup_subj_edit(1);
        pss.fix_jujaetong_subj_jindo_new(get_hakgi(), comboBox1.Text[0].ToString(), false);
        pss.Dispose();
        System.Windows.Forms.Cursor.Current = Cursors.Default;
      }
      using (var a2 = new dravalio.schoolmaster.apply_alldata.Form1(508)) {
        a2.ShowDialog();
      }
      load_data();
      load_jindo_joungyou();
      gumjung_copy = false;
      data_changed = true;
      data_changed_timesave = true;
      dataGridView1.Focus();
      //  2024.10.9, 종종 교과군을 바꿨는데 이전 교과군으로 나오기 때문에...
      if (set_ldb_fix(false)) {
        reload_from = true;
        Close();
      }
    }
    private void dell_subj_hangsajindo(string subj) {
      // Blanks w_nae for the matching ahsubj in sm_md.mdb. In isjundam mode the hangsasubj_j table
      // is used and the key is the part before the first dash. The text must then have at least
      // three dash-separated parts, or indexing part 2 throws.
      OleDbConnection cnn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
      cnn.Open();
      string sql1 = "update hangsasubj set w_nae = '' where ahsubj = ?";
      string ahsubj = subj;
      if (isjundam) {
        string[] subj_ar = subj.Split('-');
        string subjw = subj_ar[1] + "-" + subj_ar[2];
        sql1 = "update hangsasubj_j set w_nae = '' where ahsubj = ?";
        ahsubj = subj_ar[0];
      }
      OleDbCommand cmmd = new OleDbCommand(sql1, cnn);
      cmmd.Parameters.AddWithValue("?", ahsubj ?? "");
      cmmd.ExecuteNonQuery();
      cnn.Close();
    }
    private void comboBox_gumjung_Click(object sender, System.EventArgs e) {
      // Only a superuser arms gumjung_copy. When it is armed, the cells are reselected and backed
      // up before a new textbook is chosen.
      if (superuser) {
        gumjung_copy = true;
      } else {
        gumjung_copy = false;
      }
      if (gumjung_copy) {
        re_select_cells(true);
        backup_temp();
      }
    }
    private void load_gumjungini() {
      if (ismain) {
        gumjungfull = inicls.IniControl.getIni(".\\smm.ini", "gumjung", "subj");
        // gumjungfull is split on underscores into one segment per grade, with grades 3 to 6 at
        // indexes 0 to 3. In isjundam mode the grade comes from the first character of
        // selected_subj, and otherwise from ayear. Any other grade leaves gumjung unchanged.
        var ar_gumjungfull = gumjungfull.Split('_');
        if (isjundam) {
          if (selected_subj[0].ToString() == "3") {
            gumjung = ar_gumjungfull[0];
          } else if (selected_subj[0].ToString() == "4") {
            gumjung = ar_gumjungfull[1];
          } else if (selected_subj[0].ToString() == "5") {
            gumjung = ar_gumjungfull[2];
          } else if (selected_subj[0].ToString() == "6") {
            gumjung = ar_gumjungfull[3];
          }
        } else {
          if (ayear == "3") {
            gumjung = ar_gumjungfull[0];
          } else if (ayear == "4") {
            gumjung = ar_gumjungfull[1];
          } else if (ayear == "5") {
            gumjung = ar_gumjungfull[2];
          } else if (ayear == "6") {
            gumjung = ar_gumjungfull[3];
          }
        }
      }
    }
    /// <summary>
    /// Unlike the overload without parameters, this one always uses ayear, even in isjundam mode.
    /// </summary>
    private void load_gumjungini(string gumjung_full) {
      if (ismain) {
        var ar_gumjungfull = gumjung_full.Split('_');
        if (ayear == "3") {
          gumjung = ar_gumjungfull[0];
        } else if (ayear == "4") {
          gumjung = ar_gumjungfull[1];
        } else if (ayear == "5") {
          gumjung = ar_gumjungfull[2];
        } else if (ayear == "6") {
          gumjung = ar_gumjungfull[3];
        }
      }
    }
    private void copy_gumjung_subj() {
      System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
      // Ee_dell_jindo_mmcc is set on the Class1 instance before either copy call. In isjundam
      // mode, each ar_jlist entry whose first two dash parts match the combo text is rebuilt. For
      // example, ab-c-d becomes c_a_d, the first character of part 0 placed between parts 1 and 2.
      List<string> ar_use_sj = new List<string>();
      ar_use_sj.Add(comboBox1.Text[0].ToString());
      var h1 = new Class1();
      h1.Ee_dell_jindo_mmcc = true;
      if (isjundam) {
        List<string> ar_new_jundam = new List<string>();
        string[] f_ar = comboBox1.Text.Split('-');
        foreach (string a in ar_jlist) {
          string[] a_ar = a.Split('-');
          if (a_ar[0] == f_ar[0] && a_ar[1] == f_ar[1]) {
            ar_new_jundam.Add(a_ar[1] + "_" + a_ar[0][0] + "_" + a_ar[2]);
          }
        }
        h1.copy_jindo_table_j("sj", ar_new_jundam, "0");
      } else {
        h1.copy_jindo_table("sj", ar_use_sj, "0", ayear);
      }
      System.Windows.Forms.Cursor.Current = Cursors.Default;
    }
    private bool copy_current_subj_jindo(string selected_jindjoung) {
      // Returns false at once unless copy_newjindo was set. Otherwise the subject code and
      // semester are read from the controls.
      if (!copy_newjindo) {
        return false;
      }
      string subj = comboBox1.Text[0].ToString();
      string hakgi = "1";
      if (radioButton_hak2.Checked) {
        hakgi = "2";
      }
      return copy_current_subj_jindo(subj, hakgi, ayear, selected_jindjoung);
    }
    private bool copy_current_subj_jindo(
        string subj, string hakgi, string ayearr, string selected_jindjoung) {
      // The source table is ayear, then the result of get_gumjungsubj_asubj1, then an underscore
      // and the variant name, with no suffix for the default entry. This matches the names scanned
      // in load_jindo_joungyou.
      if (!copy_newjindo) {
        return false;
      }
      bool is_success = true;
      System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
      string subj_str = subj;
      string str3 = Class1.get_gumjungsubj_asubj1(ayearr, subj);
      string subj_str2 = ayearr + str3 + "_" + selected_jindjoung;
      if (selected_jindjoung == "기본") {
        subj_str2 = ayearr + str3;
      }
      string j_subj1 = "";
      // In isjundam mode the target is ayear plus subject, with an underscore and the third dash
      // part of the combo text added when that text has at least three parts.
      if (isjundam) {
        subj_str = ayearr + subj;
        string[] f_ar = comboBox1.Text.Split('-');
        if (f_ar.Length >= 3) {
          j_subj1 = subj_str + "_" + f_ar[2];
        }
      }
      var h1 = new Class1();
      if (isjundam) {
        if (j_subj1 != "") {
          is_success = h1.copy_directly_jindo_table(
            "sj", subj_str2, j_subj1, hakgi);
        } else {
          is_success = h1.copy_directly_jindo_table(
            "sj", subj_str2, subj_str, hakgi);
        }
      } else {
        is_success = h1.copy_directly_jindo_table("sj", subj_str2, subj_str, hakgi);
      }
      System.Windows.Forms.Cursor.Current = Cursors.Default;
      // The flag is cleared after every attempt, so each copy must be re-armed by the caller.
      copy_newjindo = false;
      return is_success;
    }
    private void button_jindojoung_MouseUp(object sender, MouseEventArgs e) {
      // The menu opens 7 pixels right of and 10 pixels above the mouse point, relative to the
      // button.
      Point p = new Point(e.X + 7, e.Y - 10);
      contextMenuStrip6.Show(button_jindojoung, p);
    }
    private void comboBox2_Click(object sender, System.EventArgs e) {
      copy_newjindo = true;
    }
    private int get_gindex(string aa, string subj) {
      // Takes from aa the letter at this subject's position within the grade's segment and maps A
      // to Z onto 0 to 25. For example, in grade 3 with aa ACBAAAA and the third subject, the
      // letter is B and the result is 1.
      string ay = ayear;
      string abcd = aa;
      if (ay == "3" || ay == "4") { //3, 4학년
        string subj_ = subj[0].ToString();
        if (subj_ == "체") {
          abcd = aa[0].ToString();
        } else if (subj_ == "음") {
          abcd = aa[1].ToString();
        } else if (subj_ == "미") {
          abcd = aa[2].ToString();
        } else if (subj_ == "영") {
          abcd = aa[3].ToString();
        } else if (subj_ == "사") {
          abcd = aa[4].ToString();
        } else if (subj_ == "수") {
          abcd = aa[5].ToString();
        } else if (subj_ == "과") {
          abcd = aa[6].ToString();
        }
      } else if (ay == "5" || ay == "6") { //5, 6학년
        string subj_ = subj[0].ToString();
        if (subj_ == "실") {
          abcd = aa[0].ToString();
        } else if (subj_ == "체") {
          abcd = aa[1].ToString();
        } else if (subj_ == "음") {
          abcd = aa[2].ToString();
        } else if (subj_ == "미") {
          abcd = aa[3].ToString();
        } else if (subj_ == "영") {
          abcd = aa[4].ToString();
        } else if (subj_ == "사") {
          abcd = aa[5].ToString();
        } else if (subj_ == "수") {
          abcd = aa[6].ToString();
        } else if (subj_ == "과") {
          abcd = aa[7].ToString();
        }
      }
      int ret_int = 0;
      switch (abcd) {
        case "A": ret_int = 0; break;
        case "B": ret_int = 1; break;
        case "C": ret_int = 2; break;
        case "D": ret_int = 3; break;
        case "E": ret_int = 4; break;
        case "F": ret_int = 5; break;
        case "G": ret_int = 6; break;
        case "H": ret_int = 7; break;
        case "I": ret_int = 8; break;
        case "J": ret_int = 9; break;
        case "K": ret_int = 10; break;
        case "L": ret_int = 11; break;
        case "M": ret_int = 12; break;
        case "N": ret_int = 13; break;
        case "O": ret_int = 14; break;
        case "P": ret_int = 15; break;
        case "Q": ret_int = 16; break;
        case "R": ret_int = 17; break;
        case "S": ret_int = 18; break;
        case "T": ret_int = 19; break;
        case "U": ret_int = 20; break;
        case "V": ret_int = 21; break;
        case "W": ret_int = 22; break;
        case "X": ret_int = 23; break;
        case "Y": ret_int = 24; break;
        case "Z": ret_int = 25; break;
        // An unknown letter gives 25. So does an unmatched subject or another grade, because abcd
        // then keeps the whole segment. get_gum uses A as its fallback instead.
        default: ret_int = 25; break;
      }
      return ret_int;
    }
    /// <summary>
    /// The inverse of the letter switch in get_gindex: 0 to 25 map to A to Z, and any other value,
    /// including a SelectedIndex of -1, maps to A.
    /// </summary>
    public string get_gum(int i) {
      string ret_str = "A";
      switch (i) {
        case 0: ret_str = "A"; break;
        case 1: ret_str = "B"; break;
        case 2: ret_str = "C"; break;
        case 3: ret_str = "D"; break;
        case 4: ret_str = "E"; break;
        case 5: ret_str = "F"; break;
        case 6: ret_str = "G"; break;
        case 7: ret_str = "H"; break;
        case 8: ret_str = "I"; break;
        case 9: ret_str = "J"; break;
        case 10: ret_str = "K"; break;
        case 11: ret_str = "L"; break;
        case 12: ret_str = "M"; break;
        case 13: ret_str = "N"; break;
        case 14: ret_str = "O"; break;
        case 15: ret_str = "P"; break;
        case 16: ret_str = "Q"; break;
        case 17: ret_str = "R"; break;
        case 18: ret_str = "S"; break;
        case 19: ret_str = "T"; break;
        case 20: ret_str = "U"; break;
        case 21: ret_str = "V"; break;
        case 22: ret_str = "W"; break;
        case 23: ret_str = "X"; break;
        case 24: ret_str = "Y"; break;
        case 25: ret_str = "Z"; break;
        default: ret_str = "A"; break;
      }
      return ret_str;
    }
    /// <summary>
    /// Returns character offsets into the full ini string made of four segments joined by
    /// underscores. Grade 3 uses 0 to 6, grade 4 uses 8 to 14, grade 5 uses 16 to 23 and grade 6
    /// uses 25 to 32, so the underscores sit at 7, 15 and 24. An unmatched grade or subject returns
    /// 0.
    /// </summary>
    public int get_subjindex(string ayearr, string subj) {
      int ret_int = 0;
      if (ayearr == "3") {
        if (subj == "체") {
          ret_int = 0;
        } else if (subj == "음") {
          ret_int = 1;
        } else if (subj == "미") {
          ret_int = 2;
        } else if (subj == "영") {
          ret_int = 3;
        } else if (subj == "사") {
          ret_int = 4;
        } else if (subj == "수") {
          ret_int = 5;
        } else if (subj == "과") {
          ret_int = 6;
        }
      } else if (ayearr == "4") {
        if (subj == "체") {
          ret_int = 8;
        } else if (subj == "음") {
          ret_int = 9;
        } else if (subj == "미") {
          ret_int = 10;
        } else if (subj == "영") {
          ret_int = 11;
        } else if (subj == "사") {
          ret_int = 12;
        } else if (subj == "수") {
          ret_int = 13;
        } else if (subj == "과") {
          ret_int = 14;
        }
      } else if (ayearr == "5") {
        if (subj == "실") {
          ret_int = 16;
        } else if (subj == "체") {
          ret_int = 17;
        } else if (subj == "음") {
          ret_int = 18;
        } else if (subj == "미") {
          ret_int = 19;
        } else if (subj == "영") {
          ret_int = 20;
        } else if (subj == "사") {
          ret_int = 21;
        } else if (subj == "수") {
          ret_int = 22;
        } else if (subj == "과") {
          ret_int = 23;
        }
      } else if (ayearr == "6") {
        if (subj == "실") {
          ret_int = 25;
        } else if (subj == "체") {
          ret_int = 26;
        } else if (subj == "음") {
          ret_int = 27;
        } else if (subj == "미") {
          ret_int = 28;
        } else if (subj == "영") {
          ret_int = 29;
        } else if (subj == "사") {
          ret_int = 30;
        } else if (subj == "수") {
          ret_int = 31;
        } else if (subj == "과") {
          ret_int = 32;
        }
      }
      return ret_int;
    }
    public string get_gumname(string ayearr, string subj, string gumg_fullname) {
      // Passes the underscore-separated grade segments to Class1.get_gumsubj_a together with the
      // grade and subject.
      var gumg_subjn = gumg_fullname.Split('_');
      return Class1.get_gumsubj_a(ayearr, subj, gumg_subjn);
    }
    private void save_db() {
      // Saves only when both stokk and stok are true. It opens ConStr1, the database of the
      // current semester, and hands the open connection to the save_db overload, closing it
      // afterwards.
      if (stokk == false) {
        return;
      }
      if (stok == false) {
        return;
      }
      OleDbConnection cnn3 = new OleDbConnection(ConStr1);
      cnn3.Open();
      save_db(cnn3);
      cnn3.Close();
    }
  }
}
