using System;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindo2_form2
{
    public partial class edjindo
    {
        /// <summary>
        /// 창체 진도표 창의 컨트롤(edjindo.cs에 적힌 것)을 만들고 놓고 처리기에 잇는다. 위는 단추 두 줄(panel1), 가운데는 진도표(dataGridView1)와
        /// 예시 자료(dataGridView2, splitContainer1 오른쪽), 아래는 시수 상태줄이다. 처리기가 없는 컨트롤(클라우드 단추와 그 메뉴, 양식1, 주별,
        /// 예시자료보기, 날짜고정, toolStripStatusLabel3)은 만들기만 한다.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolTip1 = new ToolTip(components);
            tableLayoutPanel1 = new TableLayoutPanel();
            panel1 = new Panel();
            splitContainer1 = new SplitContainer();
            dataGridView1 = new grid_rightclick();
            dataGridView2 = new DataGridView();
            statusStrip1 = new StatusStrip();
            groupBox1 = new GroupBox();
            SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataGridView2).BeginInit();

            Func<string, string, ToolStripMenuItem> item = (name, text) => new ToolStripMenuItem { Name = name, Text = text };
            Func<string, string, int, int, int, Button> button = (name, text, x, y, w) =>
            {
                Button b = new Button { Name = name, Text = text, Location = new Point(x, y), Size = new Size(w, 30), UseVisualStyleBackColor = true };
                panel1.Controls.Add(b);
                return b;
            };
            Func<string, string, int, DataGridViewTextBoxColumn> column = (name, text, max) =>
                new DataGridViewTextBoxColumn { Name = name, HeaderText = text, MaxInputLength = max, SortMode = DataGridViewColumnSortMode.NotSortable };

            // 진도표 오른쪽 단추 메뉴: 행 추가
            선택된셀위에행추가ToolStripMenuItem = item("선택된셀위에행추가ToolStripMenuItem", "선택 셀 위에 행 추가");
            선택된셀아래에행추가ToolStripMenuItem = item("선택된셀아래에행추가ToolStripMenuItem", "선택 셀 아래에 행 추가");
            contextMenuStrip1 = new ContextMenuStrip(components) { Name = "contextMenuStrip1" };
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { 선택된셀위에행추가ToolStripMenuItem, 선택된셀아래에행추가ToolStripMenuItem });

            // 진도표 메뉴
            진도수정재구성ToolStripMenuItem = item("진도수정재구성ToolStripMenuItem", "진도 수정 (재구성)");
            날짜진도고정시키기ToolStripMenuItem = item("날짜진도고정시키기ToolStripMenuItem", "날짜-진도 고정시키기");
            날짜진도고정해제ToolStripMenuItem = item("날짜진도고정해제ToolStripMenuItem", "날짜-진도 고정 해제");
            날짜시간바꾸기ToolStripMenuItem = item("날짜시간바꾸기ToolStripMenuItem", "날짜-교시 바꾸기");
            복사하기ToolStripMenuItem = item("복사하기ToolStripMenuItem", "복사하기");
            붙여넣기ToolStripMenuItem = item("붙여넣기ToolStripMenuItem", "붙여넣기");
            행추가해서붙여넣기ToolStripMenuItem = item("행추가해서붙여넣기ToolStripMenuItem", "행 추가해서 붙여넣기");
            내용지우기ToolStripMenuItem = item("내용지우기ToolStripMenuItem", "내용 지우기");
            내용짤라내기ToolStripMenuItem = item("내용짤라내기ToolStripMenuItem", "잘라내기");
            내용채우기ToolStripMenuItem = item("내용채우기ToolStripMenuItem", "내용 채우기");
            제ToolStripMenuItem = item("제ToolStripMenuItem", "행 추가");
            선택된행아래에행추가ToolStripMenuItem = item("선택된행아래에행추가ToolStripMenuItem", "선택 셀 아래에 행 추가");
            선택된셀삭ToolStripMenuItem = item("선택된셀삭ToolStripMenuItem", "행 삭제");
            선택행복사후삭제ToolStripMenuItem = item("선택행복사후삭제ToolStripMenuItem", "선택 행 복사 후 삭제");
            다른학기로보내기ToolStripMenuItem = item("다른학기로보내기ToolStripMenuItem", "다른학기로 보내기");
            다른학기로복사하기ToolStripMenuItem = item("다른학기로복사하기ToolStripMenuItem", "다른학기로 복사하기");
            차시늘리기ToolStripMenuItem = item("차시늘리기ToolStripMenuItem", "차시 늘리기 (증배)");
            선택한차시합치기감축ToolStripMenuItem = item("선택한차시합치기감축ToolStripMenuItem", "선택한 차시 합치기 (감축)");
            이전차시와합치기ToolStripMenuItem = item("이전차시와합치기ToolStripMenuItem", "이전 차시와 합치기 (감축)");
            다음차시와합치기ToolStripMenuItem = item("다음차시와합치기ToolStripMenuItem", "다음 차시와 합치기 (감축)");
            주제통합에서제외ToolStripMenuItem = item("주제통합에서제외ToolStripMenuItem", "주제통합에서 제외");
            학교자율과목으로보내기ToolStripMenuItem = item("학교자율과목으로보내기ToolStripMenuItem", "학교자율과목으로 보내기");
            toolStripSeparator1 = new ToolStripSeparator();
            toolStripSeparator4 = new ToolStripSeparator();
            toolStripSeparator5 = new ToolStripSeparator();
            toolStripSeparator6 = new ToolStripSeparator();
            toolStripSeparator7 = new ToolStripSeparator();
            toolStripSeparator9 = new ToolStripSeparator();
            contextMenuStrip2 = new ContextMenuStrip(components) { Name = "contextMenuStrip2" };
            contextMenuStrip2.Items.AddRange(new ToolStripItem[] {
                진도수정재구성ToolStripMenuItem, toolStripSeparator5,
                날짜진도고정시키기ToolStripMenuItem, 날짜진도고정해제ToolStripMenuItem, 날짜시간바꾸기ToolStripMenuItem, toolStripSeparator6,
                복사하기ToolStripMenuItem, 붙여넣기ToolStripMenuItem, 행추가해서붙여넣기ToolStripMenuItem, 내용지우기ToolStripMenuItem, 내용짤라내기ToolStripMenuItem,
                내용채우기ToolStripMenuItem, toolStripSeparator1,
                제ToolStripMenuItem, 선택된행아래에행추가ToolStripMenuItem, 선택된셀삭ToolStripMenuItem, 선택행복사후삭제ToolStripMenuItem,
                다른학기로보내기ToolStripMenuItem, 다른학기로복사하기ToolStripMenuItem, toolStripSeparator4,
                차시늘리기ToolStripMenuItem, 선택한차시합치기감축ToolStripMenuItem, 이전차시와합치기ToolStripMenuItem, 다음차시와합치기ToolStripMenuItem, toolStripSeparator7,
                주제통합에서제외ToolStripMenuItem, toolStripSeparator9,
                학교자율과목으로보내기ToolStripMenuItem });

            // 클라우드 메뉴
            학교공유창체진도표설정ToolStripMenuItem = item("학교공유창체진도표설정ToolStripMenuItem", "학교공유 창체 진도표 설정");
            다른학년창체진도표불러오기ToolStripMenuItem = item("다른학년창체진도표불러오기ToolStripMenuItem", "다른 학년 창체 진도표 불러오기");
            올리기학년공유방으로ToolStripMenuItem = item("올리기학년공유방으로ToolStripMenuItem", "올리기 (학년공유)");
            내려받기교과진도표ToolStripMenuItem = item("내려받기교과진도표ToolStripMenuItem", "내려받기 (학년공유)");
            올리기학교공유창체진도표ToolStripMenuItem = item("올리기학교공유창체진도표ToolStripMenuItem", "올리기 (학교공유 창체 진도표)");
            내려받기학교공유창체진도표ToolStripMenuItem = item("내려받기학교공유창체진도표ToolStripMenuItem", "내려받기 (학교공유 창체 진도표)");
            학교공유삭제ToolStripMenuItem = item("학교공유삭제ToolStripMenuItem", "학교공유 삭제");
            우리반자료실에올리기창체진도표ToolStripMenuItem = item("우리반자료실에올리기창체진도표ToolStripMenuItem", "우리반 자료실에 올리기");
            우리반자료실에서내려받기창체진도표ToolStripMenuItem = item("우리반자료실에서내려받기창체진도표ToolStripMenuItem", "우리반 자료실에서 내려받기");
            우리반자료실진도표삭제ToolStripMenuItem = item("우리반자료실진도표삭제ToolStripMenuItem", "우리반 자료실 진도표 삭제");
            toolStripSeparator2 = new ToolStripSeparator();
            toolStripSeparator3 = new ToolStripSeparator();
            toolStripSeparator8 = new ToolStripSeparator();
            contextMenuStrip3 = new ContextMenuStrip(components) { Name = "contextMenuStrip3" };
            contextMenuStrip3.Items.AddRange(new ToolStripItem[] {
                학교공유창체진도표설정ToolStripMenuItem, 다른학년창체진도표불러오기ToolStripMenuItem, toolStripSeparator8,
                올리기학년공유방으로ToolStripMenuItem, 내려받기교과진도표ToolStripMenuItem, toolStripSeparator2,
                올리기학교공유창체진도표ToolStripMenuItem, 내려받기학교공유창체진도표ToolStripMenuItem, 학교공유삭제ToolStripMenuItem, toolStripSeparator3,
                우리반자료실에올리기창체진도표ToolStripMenuItem, 우리반자료실에서내려받기창체진도표ToolStripMenuItem, 우리반자료실진도표삭제ToolStripMenuItem });

            // 출력 메뉴, 예시 자료 메뉴
            양식1주별ToolStripMenuItem = item("양식1주별ToolStripMenuItem", "양식1 - 주별");
            양식2날짜별ToolStripMenuItem = item("양식2날짜별ToolStripMenuItem", "양식2 - 날짜별");
            contextMenuStrip4 = new ContextMenuStrip(components) { Name = "contextMenuStrip4" };
            contextMenuStrip4.Items.AddRange(new ToolStripItem[] { 양식1주별ToolStripMenuItem, 양식2날짜별ToolStripMenuItem });
            진도표에넣기ToolStripMenuItem = item("진도표에넣기ToolStripMenuItem", "진도표에 넣기");
            contextMenuStrip5 = new ContextMenuStrip(components) { Name = "contextMenuStrip5" };
            contextMenuStrip5.Items.AddRange(new ToolStripItem[] { 진도표에넣기ToolStripMenuItem });

            // 위쪽 단추 두 줄
            panel1.Dock = DockStyle.Fill;
            panel1.Name = "panel1";
            groupBox1.Text = "학기";
            groupBox1.Location = new Point(5, 0);
            groupBox1.Size = new Size(130, 38);
            radioButton_hak1 = new RadioButton { Name = "radioButton_hak1", Text = "1학기", Location = new Point(8, 14), Size = new Size(56, 20), Checked = true };
            radioButton_hak2 = new RadioButton { Name = "radioButton_hak2", Text = "2학기", Location = new Point(66, 14), Size = new Size(56, 20) };
            groupBox1.Controls.AddRange(new Control[] { radioButton_hak1, radioButton_hak2 });
            comboBox2 = new ComboBox { Name = "comboBox2", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(140, 10), Size = new Size(110, 20) };
            comboBox2.Items.AddRange(new object[] { "전체", "자율활동", "동아리활동", "봉사활동", "진로활동" });
            panel1.Controls.AddRange(new Control[] { groupBox1, comboBox2 });
            button_save = button("button_save", "저 장", 255, 5, 60);
            button_add = button("button_add", "행추가", 320, 5, 60);
            button_dell = button("button_dell", "행삭제", 385, 5, 60);
            button2 = button("button2", "▲ 한칸위", 450, 5, 75);
            button3 = button("button3", "▼ 한칸아래", 530, 5, 80);
            pictureBox_undo = new PictureBox { Name = "pictureBox_undo", Image = edjindo2_form.Properties.Resources.blue17_back_b7, Location = new Point(618, 11), Size = new Size(18, 18) };
            label1 = new Label { Name = "label1", Text = "되돌리기", Location = new Point(638, 14), Size = new Size(60, 14) };
            pictureBox_redo = new PictureBox { Name = "pictureBox_redo", Image = edjindo2_form.Properties.Resources.blue17_next_b7, Location = new Point(700, 11), Size = new Size(18, 18) };
            panel1.Controls.AddRange(new Control[] { pictureBox_undo, label1, pictureBox_redo });
            button_print = button("button_print", "출력", 725, 5, 55);
            button_excel = button("button_excel", "엑셀", 785, 5, 55);
            button_cloud = button("button_cloud", "클라우드", 845, 5, 70);
            button_hwpedit = button("button_hwpedit", "hwp로 편집", 920, 5, 80);
            button_lastyear = button("button_lastyear", "작년자료", 1005, 5, 70);
            button_hwp_j = button("button_hwp_j", "주제별", 1080, 5, 60);
            button_hwp_j.Visible = false;
            button4 = button("button4", "고정진도조회", 5, 44, 90);
            button5 = button("button5", "행사적용시간", 100, 44, 90);
            button6 = button("button6", "누가기록", 195, 44, 70);
            button7 = button("button7", "차시정렬", 270, 44, 70);
            checkBox_autochasi = new CheckBox { Name = "checkBox_autochasi", Text = "차시자동정렬", Location = new Point(345, 50), Size = new Size(100, 20) };
            checkBox_oneline = new CheckBox { Name = "checkBox_oneline", Text = "한줄로보기", Location = new Point(445, 50), Size = new Size(90, 20) };
            checkBox_fixx = new CheckBox { Name = "checkBox_fixx", Text = "날짜고정", Location = new Point(535, 50), Size = new Size(80, 20) };
            panel1.Controls.AddRange(new Control[] { checkBox_autochasi, checkBox_oneline, checkBox_fixx });
            button_haldongsisu = button("button_haldongsisu", "활동별시수", 620, 44, 80);
            button_jujae = button("button_jujae", "주제어입력", 705, 44, 80);
            button12hak = button("button12hak", "1,2학기", 790, 44, 65);
            button_addsj = button("button_addsj", "새로운 진도추가", 860, 44, 110);
            button_iphak = button("button_iphak", "입학초기적응", 975, 44, 95);
            button_iphak.Visible = false;
            button_ex = button("button_ex", "예시자료보기", 1075, 44, 95);

            // 진도표: 열 차례가 load_data의 Rows.Add 차례다.
            Column8 = column("Column8", "순", 5);
            Column8.ReadOnly = true;
            Column8.Width = 30;
            Column9 = new DataGridViewComboBoxColumn { Name = "Column9", HeaderText = "영역", Width = 90, DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing };
            Column9.Items.AddRange(new object[] { "자율활동", "동아리활동", "봉사활동", "진로활동" });
            Column1 = column("Column1", "단  원", 50);
            Column2 = column("Column2", "학 습 내 용", 200);
            Column5 = column("Column5", "해당", 5);
            Column6 = column("Column6", "전체", 5);
            Column7 = column("Column7", "준 비 물", 1500);
            Column3 = column("Column3", "비고", 200);
            Column55 = column("Column55", "주제어", 100);
            Column_ayoung = column("Column_ayoung", "활동", 20);
            Column16 = column("Column16", "쪽수", 15);
            Column17 = column("Column17", "spi", 10);
            Column_sgno = column("Column_sgno", "sgno", 4);
            Column_sgno.SortMode = DataGridViewColumnSortMode.Automatic;
            Column_sp1 = column("Column_sp1", "sp1", 10);
            Column_sp2 = column("Column_sp2", "sp2", 100);
            Column_sp3 = column("Column_sp3", "sp3", 2500);
            Column_h = column("Column_h", "핵심", 100);
            Column_sno2 = column("Column_sno2", "sno2", 10);
            Column1.AutoSizeMode = Column2.AutoSizeMode = Column7.AutoSizeMode = Column3.AutoSizeMode = Column55.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column1.FillWeight = 70;
            Column2.FillWeight = 150;
            Column2.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            Column7.FillWeight = Column3.FillWeight = Column55.FillWeight = 40;
            Column5.Width = Column6.Width = 36;
            Column_ayoung.Width = 80;
            Column16.Width = 50;
            Column17.Visible = Column_sgno.Visible = Column_sp1.Visible = Column_sp2.Visible = Column_sp3.Visible = Column_h.Visible = Column_sno2.Visible = false;
            dataGridView1.Name = "dataGridView1";
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridView1.RowHeadersWidth = 90;
            dataGridView1.ContextMenuStrip = contextMenuStrip2;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { Column8, Column9, Column1, Column2, Column5, Column6, Column7, Column3, Column55, Column_ayoung,
                Column16, Column17, Column_sgno, Column_sp1, Column_sp2, Column_sp3, Column_h, Column_sno2 });

            // 예시 자료: 열 차례가 load_data2의 sno, sgs, sdan, ssub, sjun, stjun, sgt, sp_t, ayoung이다.
            Column13 = column("Column13", "순", 5);
            Column4 = column("Column4", "영역", 20);
            Column10 = column("Column10", "단  원", 50);
            Column11 = column("Column11", "활 동 내 용", 200);
            Column12 = column("Column12", "준 비 물", 1500);
            Column14 = column("Column14", "비고", 200);
            Column15 = column("Column15", "쪽수", 15);
            Column18 = column("Column18", "주제어", 100);
            Column19 = column("Column19", "활동", 20);
            Column13.Visible = false;
            Column10.AutoSizeMode = Column11.AutoSizeMode = Column12.AutoSizeMode = Column14.AutoSizeMode = Column18.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column10.FillWeight = 70;
            Column11.FillWeight = 150;
            Column12.FillWeight = Column14.FillWeight = Column18.FillWeight = 40;
            Column4.Width = 80;
            Column15.Width = Column19.Width = 50;
            Column11.FillWeight = 200;
            dataGridView2.Name = "dataGridView2";
            dataGridView2.Dock = DockStyle.Fill;
            dataGridView2.AllowUserToAddRows = false;
            dataGridView2.AllowUserToDeleteRows = false;
            dataGridView2.ReadOnly = true;
            dataGridView2.MultiSelect = false;
            dataGridView2.RowHeadersVisible = false;
            dataGridView2.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView2.Columns.AddRange(new DataGridViewColumn[] { Column13, Column4, Column10, Column11, Column12, Column14, Column15, Column18, Column19 });
            comboBox1 = new ComboBox { Name = "comboBox1", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(3, 5), Size = new Size(110, 20) };
            comboBox1.Items.AddRange(new object[] { "기본자료", "학교공유자료", "학년공유자료" });
            comboBox_ex = new ComboBox { Name = "comboBox_ex", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(118, 5), Size = new Size(110, 20) };
            comboBox_ex.Items.AddRange(new object[] { "자율활동", "동아리활동", "봉사활동", "진로활동" });
            textBox_search = new TextBox { Name = "textBox_search", Location = new Point(233, 5), Size = new Size(110, 21) };
            button_search = new Button { Name = "button_search", Text = "찾기", Location = new Point(348, 4), Size = new Size(50, 23), UseVisualStyleBackColor = true };

            splitContainer1.Name = "splitContainer1";
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Size = new Size(1180, 530);
            splitContainer1.SplitterDistance = 760;
            splitContainer1.Panel1.Controls.Add(dataGridView1);
            Panel panel_ex = new Panel { Dock = DockStyle.Top, Height = 32 };
            panel_ex.Controls.AddRange(new Control[] { comboBox1, comboBox_ex, textBox_search, button_search });
            splitContainer1.Panel2.Controls.AddRange(new Control[] { dataGridView2, panel_ex });

            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 83F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(panel1, 0, 0);
            tableLayoutPanel1.Controls.Add(splitContainer1, 0, 1);

            // 시수 상태줄
            toolStripStatusLabel1 = new ToolStripStatusLabel { Name = "toolStripStatusLabel1", BackColor = Color.LightSteelBlue };
            toolStripStatusLabel2 = new ToolStripStatusLabel { Name = "toolStripStatusLabel2" };
            toolStripStatusLabel3 = new ToolStripStatusLabel { Name = "toolStripStatusLabel3" };
            toolStripStatusLabel4 = new ToolStripStatusLabel { Name = "toolStripStatusLabel4" };
            toolStripStatusLabel5 = new ToolStripStatusLabel { Name = "toolStripStatusLabel5" };
            toolStripStatusLabel6 = new ToolStripStatusLabel { Name = "toolStripStatusLabel6" };
            toolStripStatusLabel_an = new ToolStripStatusLabel { Name = "toolStripStatusLabel_an" };
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel1, toolStripStatusLabel2, toolStripStatusLabel3, toolStripStatusLabel4,
                toolStripStatusLabel5, toolStripStatusLabel6, toolStripStatusLabel_an });

            // 처리기
            선택된셀위에행추가ToolStripMenuItem.Click += 선택된셀위에행추가ToolStripMenuItem_Click;
            선택된셀아래에행추가ToolStripMenuItem.Click += 선택된셀아래에행추가ToolStripMenuItem_Click;
            진도수정재구성ToolStripMenuItem.Click += 진도수정재구성ToolStripMenuItem_Click;
            날짜진도고정시키기ToolStripMenuItem.Click += 날짜진도고정시키기ToolStripMenuItem_Click;
            날짜진도고정해제ToolStripMenuItem.Click += 날짜진도고정해제ToolStripMenuItem_Click;
            날짜시간바꾸기ToolStripMenuItem.Click += 날짜시간바꾸기ToolStripMenuItem_Click;
            복사하기ToolStripMenuItem.Click += 복사하기ToolStripMenuItem_Click;
            붙여넣기ToolStripMenuItem.Click += 붙여넣기ToolStripMenuItem_Click;
            행추가해서붙여넣기ToolStripMenuItem.Click += 행추가해서붙여넣기ToolStripMenuItem_Click;
            내용지우기ToolStripMenuItem.Click += 내용지우기ToolStripMenuItem_Click;
            내용짤라내기ToolStripMenuItem.Click += 내용짤라내기ToolStripMenuItem_Click;
            내용채우기ToolStripMenuItem.Click += 내용채우기ToolStripMenuItem_Click;
            제ToolStripMenuItem.Click += 제ToolStripMenuItem_Click;
            선택된행아래에행추가ToolStripMenuItem.Click += 선택된행아래에행추가ToolStripMenuItem_Click;
            선택된셀삭ToolStripMenuItem.Click += 선택된셀삭ToolStripMenuItem_Click;
            선택행복사후삭제ToolStripMenuItem.Click += 선택행복사후삭제ToolStripMenuItem_Click;
            다른학기로보내기ToolStripMenuItem.Click += 다른학기로보내기ToolStripMenuItem_Click;
            다른학기로복사하기ToolStripMenuItem.Click += 다른학기로복사하기ToolStripMenuItem_Click;
            차시늘리기ToolStripMenuItem.Click += 차시늘리기ToolStripMenuItem_Click;
            선택한차시합치기감축ToolStripMenuItem.Click += 선택한차시합치기감축ToolStripMenuItem_Click;
            이전차시와합치기ToolStripMenuItem.Click += 이전차시와합치기ToolStripMenuItem_Click;
            다음차시와합치기ToolStripMenuItem.Click += 다음차시와합치기ToolStripMenuItem_Click;
            주제통합에서제외ToolStripMenuItem.Click += 주제통합에서제외ToolStripMenuItem_Click;
            학교자율과목으로보내기ToolStripMenuItem.Click += 학교자율과목으로보내기ToolStripMenuItem_Click;
            학교공유창체진도표설정ToolStripMenuItem.Click += 학교공유창체진도표설정ToolStripMenuItem_Click;
            다른학년창체진도표불러오기ToolStripMenuItem.Click += 다른학년창체진도표불러오기ToolStripMenuItem_Click;
            양식2날짜별ToolStripMenuItem.Click += 양식2날짜별ToolStripMenuItem_Click;
            진도표에넣기ToolStripMenuItem.Click += 진도표에넣기ToolStripMenuItem_Click;
            radioButton_hak1.CheckedChanged += radioButton_hak1_CheckedChanged;
            comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            comboBox_ex.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            comboBox2.SelectedIndexChanged += comboBox2_SelectedIndexChanged;
            button_save.Click += button_save_Click;
            button_save.MouseEnter += button_save_MouseEnter;
            button_save.MouseUp += button_save_MouseUp;
            button_add.MouseUp += (s, e) => { if (e.Button == MouseButtons.Left) button_add_MouseUp(s, e); };
            button_add.ContextMenuStrip = contextMenuStrip1;
            button_dell.Click += button_dell_Click;
            button2.Click += button2_Click;
            button2.MouseEnter += button2_MouseEnter;
            button2.MouseLeave += button2_MouseLeave;
            button3.Click += button3_Click;
            button3.MouseEnter += button2_MouseEnter;
            button3.MouseLeave += button2_MouseLeave;
            pictureBox_undo.MouseDown += pictureBox_undo_MouseDown;
            pictureBox_undo.MouseEnter += pictureBox_undo_MouseEnter;
            pictureBox_undo.MouseLeave += pictureBox_undo_MouseLeave;
            pictureBox_undo.MouseUp += pictureBox_undo_MouseUp;
            pictureBox_redo.MouseDown += pictureBox_redo_MouseDown;
            pictureBox_redo.MouseEnter += pictureBox_redo_MouseEnter;
            pictureBox_redo.MouseLeave += pictureBox_redo_MouseLeave;
            pictureBox_redo.MouseUp += pictureBox_redo_MouseUp;
            label1.MouseDown += label1_MouseDown;
            label1.MouseUp += label1_MouseUp;
            button_print.MouseUp += button_print_MouseUp;
            button_excel.Click += button_excel_Click;
            button_hwpedit.Click += button_hwpedit_Click;
            // 작년 창체 진도표 불러오기(툴팁)의 처리기는 button7_Click이고, button7(차시정렬)은 button7_Click_1이다.
            button_lastyear.Click += button7_Click;
            button4.Click += button4_Click;
            button5.Click += button5_Click;
            button6.Click += button6_Click;
            button7.Click += button7_Click_1;
            checkBox_autochasi.Click += checkBox_autochasi_Click;
            checkBox_oneline.CheckedChanged += checkBox_oneline_CheckedChanged;
            checkBox_oneline.Click += checkBox_oneline_Click;
            button_haldongsisu.Click += button_haldongsisu_Click;
            button_jujae.Click += button_jujae_Click;
            button12hak.Click += button12hak_Click;
            button_addsj.Click += button_addsj_Click;
            button_iphak.Click += button_iphak_Click;
            textBox_search.KeyDown += textBox_search_KeyDown;
            button_search.Click += button_search_Click;
            dataGridView1.CellBeginEdit += dataGridView1_CellBeginEdit;
            dataGridView1.CellClick += dataGridView1_CellClick;
            dataGridView1.CellMouseDoubleClick += dataGridView1_CellMouseDoubleClick;
            dataGridView1.CellMouseDown += dataGridView1_CellMouseDown;
            dataGridView1.CellValueChanged += dataGridView1_CellValueChanged;
            dataGridView1.DataError += dataGridView1_DataError;
            dataGridView1.KeyDown += dataGridView1_KeyDown;
            dataGridView1.MouseEnter += dataGridView1_MouseEnter;
            dataGridView1.MouseUp += dataGridView1_MouseUp;
            dataGridView2.CellDoubleClick += dataGridView2_CellDoubleClick;
            dataGridView2.CellMouseUp += dataGridView2_CellMouseUp;
            dataGridView2.ColumnHeaderMouseClick += dataGridView2_ColumnHeaderMouseClick;
            dataGridView2.MouseHover += dataGridView2_MouseHover;
            Load += edjindo_Load;
            Shown += edjindo_Shown;
            FormClosing += edjindo_FormClosing;
            FormClosed += edjindo_FormClosed;

            Name = "edjindo";
            Text = "창체 진도표 설정";
            ClientSize = new Size(1180, 640);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(statusStrip1);
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)dataGridView2).EndInit();
            splitContainer1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Mono의 DataGridView는 오른쪽 단추로 누른 칸을 고르고(편집을 시작하기도 한다) .NET은 고른 칸을 그대로 둔다: 여러 줄을 고른 채
        /// 메뉴(복사하기, 선택한 차시 합치기 …)를 쓸 수 있게 오른쪽 단추는 CellMouseDown만 알린다.
        /// </summary>
        internal class grid_rightclick : DataGridView
        {
            protected override void OnMouseDown(MouseEventArgs e)
            {
                HitTestInfo h = HitTest(e.X, e.Y);
                if (e.Button != MouseButtons.Right) base.OnMouseDown(e);
                else if (h.RowIndex >= 0 && h.ColumnIndex >= 0) OnCellMouseDown(new DataGridViewCellMouseEventArgs(h.ColumnIndex, h.RowIndex, e.X, e.Y, e));
            }
        }
    }
}
