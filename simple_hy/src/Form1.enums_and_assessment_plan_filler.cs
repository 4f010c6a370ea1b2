/*
 * Fills a table in an HWP document, driven through the AxHwpCtrl control, with rows of text split
 * on 'も', and then shapes that table. The first row of dbarr is a header and each later row is one
 * table row. Directive fields whose names start with "#$" are gathered into a list of directive
 * codes, and that list then drives the column mapping, cell merging, bottom borders, formulas and
 * height fitting. Progress is reported through send_event_progress after each stage. The two
 * string helpers at the end join text pieces with CRLF.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AxHWPCONTROLLib;
using HWPCONTROLLib;

namespace dravalio.schoolmaster.simple_hy
{
	public sealed partial class Form1 : Form
	{
		/// <summary>
		/// Members take implicit values from 0 upward in declaration order (A3 = 0 … B5 = 5), so a
		/// cast from int follows this order.
		/// </summary>
		public enum paper_size : int
		{
			A3,
			A4,
			A5,
			A6,
			B4,
			B5
		}
		public enum hwpsell_bcolor : int
		{
			gray,
			yellow_light,
			skyblue,
			orange_light
		}
		public enum bigo_joung : int
		{
			b_bigo,
			b_mmdd,
			b_chasi,
			b_sigi,
			b_page
		}


		/// <summary>
		/// Returns true after every stage has run. Returns false when dbarr is null or empty, when
		/// no file name could be resolved, or when any exception is thrown, because the outer catch
		/// swallows all of them. The caller gives up ownership of g, since it is disposed here
		/// whenever it is not null.
		/// </summary>
		private bool make_line_set_field_load_db3m_suh_short(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height,
			int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard,
			bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, int maxpage, AxHwpCtrl axHwpCtrl,
			string yname, Graphics g, List<string> dellfield, bool is_hapsell, List<int> subjnumlist, string syear)
		{
			try
			{
				if (dbarr == null || dbarr.Count == 0)
					return false;
				// The header row is not counted, so two data rows give dbarr.Count 3 and nrow 2.
				int nrow = dbarr.Count - 1; //맨윗줄 뺀
				string dbline0 = dbarr[0]; //얘는 줄수가 적은 0줄임
				string orgFile = "";

				// The document is opened here only when pre_openfile is false; otherwise the
				// control is expected to hold the document already.
				if (!this.pre_openfile)
				{
					if (this.testfile != "") //다운로드 폴더에 저장시 테스트하는경우
					{
						orgFile = this.testfile;
						axHwpCtrl.RegisterModule("FilePathCheckDLL", this.modulename);
						axHwpCtrl.Open(orgFile);
					}
					else if (open_file == "") //열린파일 윗칸을 설정하여 이어서 하는법
					{
						if (edit_filename == "")
						{
							//파일명으로 공백이 없이 나타내주세요
							string orgFilename = Path.GetFileName(hwpfile);
							string folder = "";
							// A bare file name with no directory part is read from the "hdb/"
							// folder; a path is used as given.
							if (orgFilename == hwpfile) {
								folder = "hdb/";
							}

							string folder_bin = "bin2/";

							// Works on a copy named bin2/<name><i>, using the first i from 0 to
							// 199 that does not exist yet. If all 200 names exist, nothing is
							// copied and orgFile keeps the name bin2/<name>199.
							for (int i = 0; i < 200; i++)
							{
								orgFile = folder_bin + orgFilename + i.ToString();
								if (!File.Exists(orgFile))
								{
									File.Copy(folder + hwpfile, orgFile, true);
									break;
								}
							}

							set_page_margine_usersetting(orgFile);
						}
						else
						{
							orgFile = edit_filename;
						}

						if (orgFile == "") {
							return false;
						}
						if (adjust_paperblank != "")
						{
							this.set_tablewidth_to_pagewidth_allcell_usingxml(false, orgFile, orgFile, true);
						}
						else
						{
							axHwpCtrl.RegisterModule("FilePathCheckDLL", this.modulename);
							axHwpCtrl.Open(orgFile);
						}
					}
					else
					{
						orgFile = open_file;
						if (adjust_paperblank != "")
						{
							this.set_tablewidth_to_pagewidth_allcell_usingxml(false, "", orgFile, true);
						}
					}
				}

				string[] dbline0_cols = dbline0.Split('も');
				// Counts the header columns beyond the first two and beyond four more. For
				// example, a header with 10 parts gives 4, and the header cells are split only
				// when this count is above 1.
				int dbline0_col2 = dbline0_cols.Length - 2 - 4; //~% 에서 4로해야함
				if (dbline0_col2 > 1) { //뒤 +4는 '〓시수도표' 4개를 표시해야함 .+4만큼 부족한건 수학,영어,기음,과음,사회 이다.
					if (axHwpCtrl.MoveToField("##2_0"))
					{
						axHwpCtrl.Run("TableCellBlockExtendAbs");
						// Selects from ##2_0 down three cells before seperate_col splits them. The
						// block is then rebuilt down 3 and right (count + 3) cells so that
						// TableDistributeCellWidth evens out the new columns.
						for (int i = 0; i < 3; i++)
						{
							axHwpCtrl.Run("TableLowerCell");
						}
						this.seperate_col(dbline0_col2, axHwpCtrl);
						if (axHwpCtrl.MoveToField("##2_0")) //첫칸으로
						{
							axHwpCtrl.Run("TableCellBlockExtendAbs");
							for (int i = 0; i < 3; i++)
							{
								axHwpCtrl.Run("TableLowerCell");
							}
							for (int i = 0; i < dbline0_col2 + 3; i++)
							{
								axHwpCtrl.Run("TableRightCell");
							}
							axHwpCtrl.Run("TableDistributeCellWidth");
						}
					}
				}

				// Writes header parts from index 2 onward into the cells to the right of ##2a and
				// names them ##2_0, ##2_1 and so on. For example, 8 header parts give the fields
				// ##2_0 to ##2_5.
				if (axHwpCtrl.MoveToField("##2a")) {
					int i2 = 0;
					for (int i = 2; i < dbline0_cols.Length; i++) {
						axHwpCtrl.Run("TableRightCell");
						string curfldname = "##2_" + i2.ToString();
						axHwpCtrl.SetCurFieldName(curfldname);
						axHwpCtrl.PutFieldText(curfldname, dbline0_cols[i]);
						i2++;
					}
				}

				if (axHwpCtrl.MoveToField("$$1"))
				{
					// A null subjnumlist throws here, and the outer catch then makes the method
					// return false.
					for (int i = 0; i < subjnumlist.Count; i++)
					{
						axHwpCtrl.Run("TableRightCell");
						string curfldname = "$$_" + i.ToString();
						axHwpCtrl.SetCurFieldName(curfldname);
						axHwpCtrl.PutFieldText(curfldname, subjnumlist[i].ToString());
					}
				}


				this.set_printhml_font(true,false,true,false,axHwpCtrl);

				if(st_old!=null && st_old.Count > 0)//기호문자 변경시
				{
					DHwpAction hAction;
					DHwpParameterSet hSet;
					hAction = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
					hSet = (DHwpParameterSet)hAction.CreateSet();
					// Each st_old entry is paired with st_new at the same index, so st_new needs
					// at least as many entries or the method returns false.
					for (int i = 0; i < st_old.Count; i++)
					{						
						hSet.SetItem("FindString", st_old[i]);
						hSet.SetItem("ReplaceString", st_new[i]);
						hSet.SetItem("Direction", 2);	//한글
						hSet.SetItem("IgnoreMessage", 1);
						hAction.Execute(hSet);
					}
				}

				List<string> hash = new List<string>();
				// GetFieldList separates names with char 2. Each "#$" field name is split further
				// on char 38, and only pieces of 3 or more characters are kept, because the later
				// Substring(0, 3) checks need that length.
				foreach (string field in axHwpCtrl.GetFieldList().Split((char)2))
				{
					if (field.Length > 3 && field.Substring(0, 2) == "#$")
					{
						foreach (string fi2 in field.Split((char)38))
						{
							if (fi2.Length >= 3) hash.Add(fi2);
						}
					}
				}

				this.send_event_progress(1);
				this.dell_titelcell(axHwpCtrl);

				///이아래에서 춪시 클립보드 붙이지
				if (past_clipboard && Clipboard.GetText() != "")
				{
					try
					{
						this.paste_clipboard_top("", axHwpCtrl);//클립보드에 있는 것 붙이고 밑칸에 있는 표 지우기
					}
					catch
					{
					}
				}

				//몇열인지 알아낸다
				int col = 1;
				// Counts the table columns by stepping right from 0_0, which is already counted as
				// 1, until GetTableCellAddr(0) returns 0 again. The loop is capped at 500 steps.
				// For example, four cells give the values 1, 2, 3 and then 0, so col ends at 4.
				axHwpCtrl.MoveToField("0_0");
				for (int i = 0; i < 500; i++)
				{
					axHwpCtrl.Run("TableRightCell");
					if (axHwpCtrl.GetTableCellAddr(0) == 0)
					{
						break;
					}
					else
					{
						col += 1;
					}
				}

				// A first entry of "-1" turns the insert off. A first entry of "" inserts from
				// bookmarkfiledir. Otherwise each entry is split on 'レ' into a bookmark and a
				// file, and entries without a 'レ' are skipped.
				if (insertfile_inbookmark != null && insertfile_inbookmark.Count > 0 && insertfile_inbookmark[0] != "-1") //bookmark에 파일넣기
				{
					if (insertfile_inbookmark[0] == "") { //###MAPf12 (약도)
						this.insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);
					}
					else {
						foreach(string bkmark in insertfile_inbookmark){
							string[] fileb = bkmark.Split('レ');
							if (fileb.Length > 1)
							{
								this.insert_file_to_bookmark(fileb[0], fileb[1], bookmarkfiledir, axHwpCtrl); //원위치 중앙정렬 맞춤은일단 무시
							}
						}
					}
				}

				if (dellbookmark != null && dellbookmark.Count > 0)
				{
					foreach (string st1 in dellbookmark)
					{
						if (st1 != "")
							this.delete_bookmark(st1, true, axHwpCtrl);
					}
				}

				this.send_event_progress(1);
				//0_0 테이블의 컬럼에서 
				List<int> orgcolumlist = new List<int>();
				string getfilecolum = "";
				List<string> colarr = new List<string>();
				List<string> dbcolarr = new List<string>(dbarr[0].Split('も'));

				foreach (string str1 in hash)
				{
					if (str1.Substring(0, 3) == "#$4")
					{
						getfilecolum = str1.Substring(3);
						break;
					}
				}

				if (getfilecolum == "")
				{
					colarr = dbcolarr;
					for (int i = 0; i < dbcolarr.Count; i++)
					{
						orgcolumlist.Add(i);
					}
				}
				else {
					colarr = new List<string>(getfilecolum.Split((char)94));
					for (int i = 0; i < colarr.Count; i++)
					{
						int num = dbcolarr.IndexOf(colarr[i]);
						orgcolumlist.Add(num);
					}
				}
				this.send_event_progress(1);

				int col2max = orgcolumlist.Count;

				//해당자수만큼 row만들기
				axHwpCtrl.MoveToField("0_0");

				// The template supplies two rows: i = 1 moves down into the second row, and each
				// later i appends a row. Each row's first cell is named 0_i.
				for (int i = 1; i < nrow; i++)
				{
					 string curfldname = "0_" + i.ToString();
					 if (i == 1)
					 {
						 axHwpCtrl.Run("TableLowerCell");
					 }
					 else {
						 axHwpCtrl.Run("TableAppendRow"); //midu
					 }
					 axHwpCtrl.SetCurFieldName(curfldname);
				}
				this.send_event_progress(1);

				string curfldname2 = ""; //cell_0
				int valueidx;
				axHwpCtrl.MoveToField("0_0");
				// For every row, cell k_i is named while the cursor moves right and is filled from
				// the mapped column. In the two template rows (i < 2), a cell whose value is empty
				// or unmapped is cleared with DeleteLine instead; appended rows start empty. A
				// data row with fewer parts than a mapped index throws, and the method returns
				// false.
				for (int i = 0; i < nrow; i++)
				{
					curfldname2 = "0_" + i.ToString();

					string[] rowvalues = dbarr[i + 1].Split('も');

					axHwpCtrl.MoveToField(curfldname2);
					valueidx = orgcolumlist[0];
					if (valueidx != -1)
					{
						if (i < 2 && rowvalues[orgcolumlist[0]] == "")
						{
							axHwpCtrl.MoveToField(curfldname2);
							axHwpCtrl.Run("DeleteLine");
						}
						else
						{
							axHwpCtrl.PutFieldText(curfldname2, rowvalues[orgcolumlist[0]]);//한글파일 첫칸
						}
					}
					for (int k = 1; k < col; k++)
					{
						
						curfldname2 = k.ToString() + "_" + i.ToString();

						axHwpCtrl.Run("TableRightCell");
						axHwpCtrl.SetCurFieldName(curfldname2);
						if (k < col2max)
						{
							valueidx = orgcolumlist[k];
							if (valueidx != -1)
							{
								if (i < 2 && rowvalues[valueidx] == "")
								{
									axHwpCtrl.MoveToField(curfldname2);
									axHwpCtrl.Run("DeleteLine");
								}
								else
								{
									axHwpCtrl.PutFieldText(curfldname2, rowvalues[valueidx]);
								}
							}
							else
							{
								if (i < 2)
								{
									axHwpCtrl.PutFieldText(curfldname2, "");
									axHwpCtrl.MoveToField(curfldname2);
									axHwpCtrl.Run("DeleteLine"); //????????????????????는 한칸 삭제 ..이렇게해도 잘 지워진다.
								}
							}
						}
						else
						{
							if (i < 2)
							{
								axHwpCtrl.PutFieldText(curfldname2, "");
								axHwpCtrl.MoveToField(curfldname2);
								axHwpCtrl.Run("DeleteLine"); //????????????????????는 한칸 삭제 ..이렇게해도 잘 지워진다.
							}
						}
					}
					add_dbnum_num_progress();
				}
				// With no data rows, the first row's cells are cleared and the second template row
				// is deleted. With one data row, only the second template row is deleted.
				if (dbarr.Count == 1) //최상단 row 줄번호(1,...)가 있으므로 결과는 1이된다
				{
					axHwpCtrl.MoveToField("0_0");
					axHwpCtrl.Run("DeleteLine");
					for (int i = 1; i < col; i++)
					{
						axHwpCtrl.Run("TableRightCell");
						axHwpCtrl.Run("DeleteLine");
					}
					axHwpCtrl.MoveToField("0_0");
					axHwpCtrl.Run("TableLowerCell");
					axHwpCtrl.Run("TableDeleteRow");
				}
				else if (dbarr.Count == 2) //최상단 row 줄번호(1,2)가 있으므로 결과는 2이된다
				{
					axHwpCtrl.MoveToField("0_0");
					axHwpCtrl.Run("TableLowerCell");
					axHwpCtrl.Run("TableDeleteRow");
				}
				this.send_event_progress(1);
				axHwpCtrl.MoveToField("0_0");
				axHwpCtrl.Run("TableCellBlock");
				axHwpCtrl.Run("TableCellBlockExtend");
				axHwpCtrl.Run("TableCellBlockExtend");
				axHwpCtrl.Run("TableResizeDown");
				axHwpCtrl.Run("TableResizeUp");

				axHwpCtrl.MoveToField("0_0");
				//합치기 str1,str2,len이렇게 들어오고 칸들어 넣어서 한다.
				//지정한 열 합치기
				string zico = hap_colume;
				// An explicit hap_colume wins, "" falls back to the document's #$6 directive, and
				// "-1" turns merging off.
				if ( zico == "" && hap_colume != "-1") {
					string getfilecolum2 = "";
					foreach (string str1 in hash)
					{
						if (str1.Substring(0, 3) == "#$6")
						{
							getfilecolum2 = str1.Substring(3);
							break;
						}
					}
					zico = getfilecolum2;
				}

				List<string> colnums = new List<string>();
				if (zico != "" && hap_colume != "-1")
				{
					// Merge column names are '^'-separated and are resolved against colarr, so
					// colnums holds document column positions as strings.
					string[] mergecol = zico.Split((char)94);
					for (int i = 0; i < mergecol.Length; i++) {
						int num = colarr.IndexOf(mergecol[i]);
						if (num != -1)
						{
							colnums.Add(num.ToString());
						}
					}

					// Records each run of equal consecutive texts in a column as "firstField レ
					// text レ length". For example, texts A, A, A, B in column 1 give "1_0レAレ3",
					// and that run is later merged by extending the selection 2 cells down.
					List<string> Hap = new List<string>();
					string hd2 = "";
					foreach (string m1 in colnums) {
						int beforenum = 0;
						string before = "";
						string before_compare = "";
						for (int i = 0; i < nrow; i++)
						{
							hd2 = m1 + "_" + i.ToString();
							string textstr = axHwpCtrl.GetFieldText(hd2).ToString();

							if (i == 0)
							{
								before = textstr;
								beforenum = 1;
								before_compare = hd2;
							}
							else
							{
								if (before == textstr)
								{
									beforenum += 1;
								}
								else
								{
									if (beforenum > 1)
									{
										Hap.Add(before_compare + 'レ' + before + 'レ' + beforenum);
									}
									before = textstr;
									beforenum = 1;
									before_compare = hd2;
								}
							}
						}
						if (beforenum > 1)
						{
							Hap.Add(before_compare + 'レ' + before + 'レ' + beforenum);
						}
					}
					for (int i = 0; i < Hap.Count; i++)
					{
						string[] str_fin = Hap[i].Split('レ');
						axHwpCtrl.MoveToField(str_fin[0]); //첫필드

						axHwpCtrl.Run("TableCellBlockExtendAbs");
						int nn = int.Parse(str_fin[2]) - 1;
						for (int j = 0; j < nn; j++)
						{
							axHwpCtrl.Run("TableLowerCell");
						}
						axHwpCtrl.Run("TableMergeCell");
						// The text is written again after the merge so that the merged cell keeps
						// the run's text under the first field name.
						axHwpCtrl.PutFieldText(str_fin[0], str_fin[1]);
					}
				}
				this.send_event_progress(1);
				//굵은선 설정
				string dlp = thickline;
				// The same override rules as for merging apply here, using the #$7 directive. The
				// value has the form "column^width", and the width defaults to 4.
				if (thickline == "" && thickline != "-1")
				{
					string getfilecolum3 = "";
					foreach (string str1 in hash)
					{
						if (str1.Substring(0, 3) == "#$7")
						{
							getfilecolum3 = str1.Substring(3);
							break;
						}
					}
					dlp = getfilecolum3;
				}

				if (dlp != "" && thickline != "-1")
				{
					string[] boldcol = dlp.Split((char)94);
					string hd2 = "";
					int num = colarr.IndexOf(boldcol[0]);
					if (num != -1)
					{
						hd2 = num.ToString();
					}

					if (hd2 != "")
					{
						int thick_num = 4;
						if (boldcol.Length >= 2)
						{
							thick_num = int.Parse(boldcol[1]);
						}
						
						string basic_one = "";
						// When is_hapsell is false, the bottom-most row whose field still exists
						// in that column is left out, so its bottom border keeps its width.
						if (is_hapsell == false) { //합격증명서에 대하여
							//합격중명서 맨아래줄에서만
							for (int i2 = nrow - 1; i2 >= 0; i2--)
							{
								string hd9 = hd2 + "_" + i2.ToString();
								if (axHwpCtrl.FieldExist(hd9))
								{
									basic_one = hd9;
									break;
								}
							}
						}

						// The last row (nrow - 1) is never visited, and rows whose field no longer
						// exists are skipped.
						for (int i = 0; i < nrow - 1; i++)
						{
							string hd9 = hd2 + "_" + i.ToString();
							if (axHwpCtrl.FieldExist(hd9))
							{
								if (hd9 != basic_one) //합격증명서에 대하여
								{
									axHwpCtrl.MoveToField(hd9);
									axHwpCtrl.Run("TableCellBlockRow");
									DHwpAction objAction = (DHwpAction)axHwpCtrl.CreateAction("CellBorder");
									DHwpParameterSet objSet = (DHwpParameterSet)objAction.CreateSet();
									objAction.GetDefault(objSet);
									objSet.SetItem("BorderWidthBottom", thick_num);
									objAction.Execute(objSet);
								}
							}
						}
					}
				}
				this.send_event_progress(1);
				//표에 대해서 총합,평균을 넣어주기
				foreach (string str1 in hash)
				{
					// A #$8 piece holds a 5-character code followed by '^'-separated field names.
					// Each named cell is cleared and then gets the matching formula; any other
					// code only clears the cell.
					if (str1.Length > 5 && str1.Substring(0, 3) == "#$8")
					{
						string hapavg = str1.Substring(0, 5);
						foreach (string str3 in str1.Substring(5).Split((char)94))
						{
							axHwpCtrl.MoveToField(str3);
							axHwpCtrl.Run("DeleteLine");
							if (hapavg == "#$811")
							{
								axHwpCtrl.Run("TableFormulaSumHor");
							}
							else if (hapavg == "#$812")
							{
								axHwpCtrl.Run("TableFormulaSumVer");
							}
							else if (hapavg == "#$821")
							{
								axHwpCtrl.Run("TableFormulaAvgHor");
							}
							else if (hapavg == "#$822")
							{
								axHwpCtrl.Run("TableFormulaAvgVer");
							}
						}
					}
				}

				this.send_event_progress(1);
				// This second replacement set runs after the table is filled, so it also reaches
				// the cell texts.
				if (st_old2 != null && st_old2.Count > 0)//기호문자 변경시
				{
					DHwpAction hAction;
					DHwpParameterSet hSet;
					hAction = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
					hSet = (DHwpParameterSet)hAction.CreateSet();
					for (int i = 0; i < st_old2.Count; i++)
					{
						hSet.SetItem("FindString", st_old2[i]);
						hSet.SetItem("ReplaceString", st_new2[i]);
						hSet.SetItem("Direction", 2);	//한글
						hSet.SetItem("IgnoreMessage", 1);
						hAction.Execute(hSet);
					}
				}

				//면적으로 adjust_height설정 여부
				int end_no = 0;
				int zul_hap = 0;
				if (adjust_height)
				{
					//높이를 정확하게 조정하여야 할때 여기에서는 마이너스만 해당된다. 프린트지에 백지가 것을 없애준다.
					string zul_hap_no = adjcolnumidx;
					// The column used for height fitting comes from adjcolnumidx, then from the
					// #$5 directive, and finally from the first column that is not in the merge
					// list.
					if (zul_hap_no == "")
					{
						string getfilecolum2 = "";
						foreach (string str1 in hash)
						{
							if (str1.Substring(0, 3) == "#$5")
							{
								getfilecolum2 = str1.Substring(3);
								break;
							}
						}
						zul_hap_no = getfilecolum2;
						if (zul_hap_no == "")
						{
							for (int i = 0; i < col; i++)
							{
								if (colnums.Contains(i.ToString()) == false)
								{
									zul_hap_no = i.ToString();
									break;
								}
							}
						}
					}

					if (zul_hap_no != "")
					{
						int orgpagecount = axHwpCtrl.PageCount;
						// Each pass grows every row of that column by one resize step, for up to
						// downnum passes. When the page count changes, the most recent resizes are
						// undone in reverse order until the count is back, and end_no then stops
						// every pass.
						if (orgpagecount <= maxpage || maxpage == 0)
						{
							List<string> wide = new List<string>();
							for (int i = 0; i < downnum; i++)
							{
								for (int i2 = 0; i2 < nrow; i2++)
								{
									string hd9 = zul_hap_no + "_" + i2.ToString();
									wide.Add(hd9);
									axHwpCtrl.MoveToField(hd9);
									axHwpCtrl.Run("TableCellBlockExtendAbs");
									axHwpCtrl.Run("TableResizeDown");

									if (axHwpCtrl.PageCount != orgpagecount)
									{
										int jj = 0;
										for (int k = wide.Count - 1; k >= 0; k--)
										{
											axHwpCtrl.MoveToField(wide[k]);
											axHwpCtrl.Run("TableCellBlockExtendAbs");
											axHwpCtrl.Run("TableResizeUp");
											if (axHwpCtrl.PageCount == orgpagecount)
											{
												jj += 1;
												if (jj >= 0)
												{
													end_no = 10;
													break;
												}
											}
										}
									}
									if (end_no != 0)
									{
										break;
									}
								}
								if (end_no != 0)
								{
									break;
								}

								// The progress label gains one dot per finished pass and is drawn
								// again into g.
								if (yname != "" && edit_filename == "" && g!=null)
								{
									try
									{
										yname += ".";
										panel_progress.Refresh();
										g.DrawString(yname, this.Font, Brushes.Black, 5, 8);
									}
									catch { }
								}
								zul_hap = i + 1;
								this.send_event_progress(1);
							}
						}
						else //maxpage에 도달할때 까지 표의 행높이만늘리기 단 길어지면 원래위치로 되돌리기
						{
							for (int i = 0; i < downnum; i++)
							{
								for (int i2 = 0; i2 < nrow; i2++)
								{
									string hd9 = zul_hap_no + "_" + i2.ToString();
									axHwpCtrl.MoveToField(hd9);
									axHwpCtrl.Run("TableCellBlockExtendAbs");
									axHwpCtrl.Run("TableResizeUp");
									if (axHwpCtrl.PageCount == maxpage)
									{
										end_no = 10;
										break;
									}
								}
								if (end_no != 0)
								{
									break;
								}
								if (yname != "" && edit_filename == "" && g != null)
								{
									try
									{
										yname += ".";
										panel_progress.Refresh();
										g.DrawString(yname, this.Font, Brushes.Black, 5, 8);
									}
									catch { }
								}
								zul_hap = i + 1;
								this.send_event_progress(1);
							}
						}
					}
				}

				//여기부터는 무조건 해주어야 한다.
				if (g != null)
				{
					g.Dispose();
				}

				// zul_hap counts the finished passes, so the passes that were not run (downnum -
				// zul_hap) are still reported to the progress counter.
				int fint = downnum - zul_hap;
				if (fint > 0)
					this.add_adjh_num_progress(fint, 1);

				axHwpCtrl.MovePos();
				if (delet_pasted)
				{
					try
					{
						this.dell_table_top("", axHwpCtrl);//클립보드에 있는 것 붙이고 밑칸에 있는 표 지우기
					}
					catch
					{
					}
				}

				this.send_event_progress(1);

				//필드 삭제하기 없애기 
				for (int i = 1; i < nrow; i++)
				{
					axHwpCtrl.RenameField("0_" + i.ToString(), "");
				}
				if (dellfield != null)
				{
					foreach (string kkk in dellfield)
					{
						axHwpCtrl.RenameField(kkk, "");
					}
				}

				if (jgiho != "")
				{
					if (axHwpCtrl.MoveToField("0_0"))
					{
						axHwpCtrl.SetCurFieldName(jgiho);
						set_bookmark(jgiho, axHwpCtrl);
					}
				}

				if (savefilename != "")
				{
					// savefilename is either a path alone or "pathレformat". After saving, the
					// control is cleared.
					string[] svarr = savefilename.Split('レ');
					if (svarr.Length == 1)
					{
						axHwpCtrl.SaveAs(savefilename);
					}
					else
					{
						axHwpCtrl.SaveAs(svarr[0], svarr[1], "setcurdir:false");

					}
					axHwpCtrl.Clear(1);
				}
				this.send_event_progress(1);
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Puts dan and "▶" on separate lines and appends the first non-empty value of n3, n2 and
		/// n1. For example, ("X", "a", "", "") gives "X\r\n▶a". When all three are empty, the
		/// result ends with "▶".
		/// </summary>
		private string fix_suh_shortnae(string dan,string n1, string n2, string n3)
		{
			string rt = dan + "\r\n▶";
			if (n3 != "")
			{
				rt += n3;
			}
			else if( n2 != "")
			{
				rt += n2;
			}
			else if (n1 != "")
			{
				rt += n1;
			}
			return rt;
		}
		/// <summary>
		/// Returns n2 alone when n1 is empty; otherwise returns n1 and n2 separated by CRLF.
		/// </summary>
		private string get_suhnae(string n1, string n2)
		{
			if (n1 == "")
			{
				return n2;
			}
			else
			{
				return n1 + "\r\n" + n2;
			}
		}
	}
}
