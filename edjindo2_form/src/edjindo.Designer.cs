namespace dravalio.schoolmaster.edjindo2_form {
  public sealed partial class edjindo : System.Windows.Forms.Form {
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      this.dataGridView1 = new edjindo2_form2.edjindo.grid_rightclick(); // Mono: a right click keeps the selection, as on .NET
      this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column10 = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column55 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column_sp3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column_sgno = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column_sp1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column_sp2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column_spi = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column_h = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column_sno2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.진도수정재구성ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
      this.날짜고정시키기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.날짜진도고정해제ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.날짜교시옮기기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
      this.복사하기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.붙여넣기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.행추가해서붙여넣기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.내용지우기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.내용짤라내기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.내용채우기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.제ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.선택된행아래에행추가ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.선택된셀삭ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.선택행짤라내기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.다른학기로보내기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.차시늘리기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.선택한차시합치기감축ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.이전차시와합치기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.다음차시와합치기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
      this.주제통합에서제외ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
      this.학교자율과목으로보내기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
      this.차시학습바로가기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.button9 = new System.Windows.Forms.Button();
      this.button_addsj = new System.Windows.Forms.Button();
      this.button7 = new System.Windows.Forms.Button();
      this.checkBox_oneline = new System.Windows.Forms.CheckBox();
      this.button12hak = new System.Windows.Forms.Button();
      this.button_jujae = new System.Windows.Forms.Button();
      this.button_lastyear = new System.Windows.Forms.Button();
      this.button_gojung = new System.Windows.Forms.Button();
      this.button6 = new System.Windows.Forms.Button();
      this.checkBox_autochasi = new System.Windows.Forms.CheckBox();
      this.button_hwpedit = new System.Windows.Forms.Button();
      this.button_damimload = new System.Windows.Forms.Button();
      this.button5 = new System.Windows.Forms.Button();
      this.comboBox_jj = new System.Windows.Forms.ComboBox();
      this.button_hwp_j = new System.Windows.Forms.Button();
      this.button_autoarr = new System.Windows.Forms.Button();
      this.button_jindojoung = new System.Windows.Forms.Button();
      this.button4 = new System.Windows.Forms.Button();
      this.groupBox_gumjung = new System.Windows.Forms.GroupBox();
      this.comboBox_gumjung = new System.Windows.Forms.ComboBox();
      this.button_excelload = new System.Windows.Forms.Button();
      this.label_guksun = new System.Windows.Forms.Label();
      this.button8 = new System.Windows.Forms.Button();
      this.button1 = new System.Windows.Forms.Button();
      this.pictureBox_undo = new System.Windows.Forms.PictureBox();
      this.pictureBox_redo = new System.Windows.Forms.PictureBox();
      this.button_excel = new System.Windows.Forms.Button();
      this.button_cloud = new System.Windows.Forms.Button();
      this.button_guk = new System.Windows.Forms.Button();
      this.groupBox5 = new System.Windows.Forms.GroupBox();
      this.comboBox2 = new System.Windows.Forms.ComboBox();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.button3 = new System.Windows.Forms.Button();
      this.button2 = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.radioButton_hak2 = new System.Windows.Forms.RadioButton();
      this.radioButton_hak1 = new System.Windows.Forms.RadioButton();
      this.button_add = new System.Windows.Forms.Button();
      this.button_save = new System.Windows.Forms.Button();
      this.button_print = new System.Windows.Forms.Button();
      this.button_dell = new System.Windows.Forms.Button();
      this.label = new System.Windows.Forms.Label();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.선택된셀위에행추가ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.선택된셀아래에행추가ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusLabel_ba = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusLabel_sl = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusLabel_jul = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.학교공유진도표설정ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.학교공유진도표내려받기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
      this.올리기학년공유방으로ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.내려받기교과진도표ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.여러과목올리기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.여러과목내려받기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.전과목묶어서올리기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.전과목묶어서내려받기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.전과목삭제ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.우리반자료실에전과목올리기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.우리반전과목내려받기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.우리반자료전과목진도표삭제ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.contextMenuStrip4 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.선택과목저장ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.전과목저장ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.contextMenuStrip5 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.선택과목불러오기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.전과목불러오기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.contextMenuStrip6 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.표준ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.증배ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.감축ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m9ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m11ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m12ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m13ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m14ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m15ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m16ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m17ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.contextMenuStrip7 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.양식1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.양식2날짜별ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.contextMenuStrip8 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.바슬즐로구분해서출력ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.통합으로출력ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
      this.contextMenuStrip2.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.groupBox_gumjung.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_undo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_redo)).BeginInit();
      this.groupBox5.SuspendLayout();
      this.groupBox4.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.contextMenuStrip1.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.contextMenuStrip3.SuspendLayout();
      this.contextMenuStrip4.SuspendLayout();
      this.contextMenuStrip5.SuspendLayout();
      this.contextMenuStrip6.SuspendLayout();
      this.contextMenuStrip7.SuspendLayout();
      this.contextMenuStrip8.SuspendLayout();
      this.SuspendLayout();
      // 
      // dataGridView1
      // 
      this.dataGridView1.AllowUserToAddRows = false;
      this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column8,
            this.Column10,
            this.Column1,
            this.Column2,
            this.Column5,
            this.Column6,
            this.Column3,
            this.Column4,
            this.Column7,
            this.Column9,
            this.Column55,
            this.Column_sp3,
            this.Column_sgno,
            this.Column_sp1,
            this.Column_sp2,
            this.Column_spi,
            this.Column_h,
            this.Column_sno2});
      this.dataGridView1.ContextMenuStrip = this.contextMenuStrip2;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(211)))), ((int)(((byte)(246)))));
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
      this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dataGridView1.EnableHeadersVisualStyles = false;
      this.dataGridView1.ImeMode = System.Windows.Forms.ImeMode.Hangul;
      this.dataGridView1.Location = new System.Drawing.Point(3, 86);
      this.dataGridView1.Name = "dataGridView1";
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = System.Drawing.Color.Gainsboro;
      dataGridViewCellStyle3.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
      this.dataGridView1.RowHeadersWidth = 128;
      this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.dataGridView1.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
      this.dataGridView1.RowTemplate.Height = 30;
      this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
      this.dataGridView1.Size = new System.Drawing.Size(1036, 458);
      this.dataGridView1.TabIndex = 0;
      this.dataGridView1.CellBeginEdit += this.dataGridView1_CellBeginEdit;
      this.dataGridView1.CellClick += this.dataGridView1_CellClick;
      this.dataGridView1.CellMouseDoubleClick += this.dataGridView1_CellMouseDoubleClick;
      this.dataGridView1.CellMouseDown += this.dataGridView1_CellMouseDown;
      this.dataGridView1.CellValueChanged += this.dataGridView1_CellValueChanged;
      this.dataGridView1.DataError += this.dataGridView1_DataError;
      this.dataGridView1.KeyDown += this.dataGridView1_KeyDown;
      this.dataGridView1.MouseHover += this.dataGridView1_MouseHover;
      this.dataGridView1.MouseUp += this.dataGridView1_MouseUp;
      // 
      // Column8
      // 
      this.Column8.DataPropertyName = "sno";
      this.Column8.HeaderText = "순";
      this.Column8.Name = "Column8";
      this.Column8.ReadOnly = true;
      this.Column8.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.Column8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Column8.Width = 30;
      // 
      // Column10
      // 
      this.Column10.DataPropertyName = "ayoung";
      this.Column10.HeaderText = "영역";
      this.Column10.Items.AddRange(new object[] {
            "바",
            "슬",
            "즐"});
      this.Column10.Name = "Column10";
      this.Column10.Width = 46;
      // 
      // Column1
      // 
      this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Column1.DataPropertyName = "sdan";
      this.Column1.FillWeight = 70F;
      this.Column1.HeaderText = "단  원";
      this.Column1.MaxInputLength = 50;
      this.Column1.MinimumWidth = 80;
      this.Column1.Name = "Column1";
      this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column2
      // 
      this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Column2.DataPropertyName = "ssub";
      dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.Column2.DefaultCellStyle = dataGridViewCellStyle4;
      this.Column2.FillWeight = 150F;
      this.Column2.HeaderText = "학 습 내 용";
      this.Column2.MaxInputLength = 200;
      this.Column2.MinimumWidth = 150;
      this.Column2.Name = "Column2";
      this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column5
      // 
      this.Column5.HeaderText = "해당";
      this.Column5.MaxInputLength = 5;
      this.Column5.MinimumWidth = 20;
      this.Column5.Name = "Column5";
      this.Column5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Column5.Width = 20;
      // 
      // Column6
      // 
      this.Column6.HeaderText = "전체";
      this.Column6.MaxInputLength = 5;
      this.Column6.MinimumWidth = 20;
      this.Column6.Name = "Column6";
      this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Column6.Width = 20;
      // 
      // Column3
      // 
      this.Column3.DataPropertyName = "sgs";
      this.Column3.HeaderText = "쪽수";
      this.Column3.MaxInputLength = 30;
      this.Column3.MinimumWidth = 65;
      this.Column3.Name = "Column3";
      this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Column3.Width = 65;
      // 
      // Column4
      // 
      this.Column4.DataPropertyName = "sgt";
      this.Column4.HeaderText = "보조쪽";
      this.Column4.MaxInputLength = 30;
      this.Column4.MinimumWidth = 65;
      this.Column4.Name = "Column4";
      this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Column4.Width = 65;
      // 
      // Column7
      // 
      this.Column7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Column7.DataPropertyName = "sjun";
      this.Column7.FillWeight = 40F;
      this.Column7.HeaderText = "준 비 물";
      this.Column7.MaxInputLength = 1500;
      this.Column7.MinimumWidth = 40;
      this.Column7.Name = "Column7";
      this.Column7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column9
      // 
      this.Column9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Column9.DataPropertyName = "stjun";
      this.Column9.FillWeight = 40F;
      this.Column9.HeaderText = "비고";
      this.Column9.MaxInputLength = 200;
      this.Column9.MinimumWidth = 40;
      this.Column9.Name = "Column9";
      this.Column9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column55
      // 
      this.Column55.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Column55.DataPropertyName = "sp_t";
      this.Column55.FillWeight = 40F;
      this.Column55.HeaderText = "주제어";
      this.Column55.MaxInputLength = 100;
      this.Column55.MinimumWidth = 40;
      this.Column55.Name = "Column55";
      this.Column55.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column_sp3
      // 
      this.Column_sp3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Column_sp3.FillWeight = 40F;
      this.Column_sp3.HeaderText = "성취기준";
      this.Column_sp3.MaxInputLength = 2500;
      this.Column_sp3.MinimumWidth = 40;
      this.Column_sp3.Name = "Column_sp3";
      this.Column_sp3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column_sgno
      // 
      this.Column_sgno.HeaderText = "sgno";
      this.Column_sgno.MaxInputLength = 4;
      this.Column_sgno.Name = "Column_sgno";
      this.Column_sgno.Visible = false;
      // 
      // Column_sp1
      // 
      this.Column_sp1.HeaderText = "sp1";
      this.Column_sp1.MaxInputLength = 10;
      this.Column_sp1.Name = "Column_sp1";
      this.Column_sp1.Visible = false;
      // 
      // Column_sp2
      // 
      this.Column_sp2.HeaderText = "sp2";
      this.Column_sp2.MaxInputLength = 100;
      this.Column_sp2.Name = "Column_sp2";
      this.Column_sp2.Visible = false;
      // 
      // Column_spi
      // 
      this.Column_spi.DataPropertyName = "sp_i";
      this.Column_spi.HeaderText = "spi";
      this.Column_spi.Name = "Column_spi";
      this.Column_spi.Visible = false;
      // 
      // Column_h
      // 
      this.Column_h.HeaderText = "핵심";
      this.Column_h.MaxInputLength = 100;
      this.Column_h.Name = "Column_h";
      this.Column_h.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Column_h.Visible = false;
      // 
      // Column_sno2
      // 
      this.Column_sno2.HeaderText = "sno2";
      this.Column_sno2.Name = "Column_sno2";
      this.Column_sno2.Visible = false;
      // 
      // contextMenuStrip2
      // 
      this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.진도수정재구성ToolStripMenuItem,
            this.toolStripSeparator7,
            this.날짜고정시키기ToolStripMenuItem,
            this.날짜진도고정해제ToolStripMenuItem,
            this.날짜교시옮기기ToolStripMenuItem,
            this.toolStripSeparator6,
            this.복사하기ToolStripMenuItem,
            this.붙여넣기ToolStripMenuItem,
            this.행추가해서붙여넣기ToolStripMenuItem,
            this.내용지우기ToolStripMenuItem,
            this.내용짤라내기ToolStripMenuItem,
            this.내용채우기ToolStripMenuItem,
            this.toolStripSeparator1,
            this.제ToolStripMenuItem,
            this.선택된행아래에행추가ToolStripMenuItem,
            this.선택된셀삭ToolStripMenuItem,
            this.선택행짤라내기ToolStripMenuItem,
            this.다른학기로보내기ToolStripMenuItem,
            this.toolStripSeparator3,
            this.차시늘리기ToolStripMenuItem,
            this.선택한차시합치기감축ToolStripMenuItem,
            this.이전차시와합치기ToolStripMenuItem,
            this.다음차시와합치기ToolStripMenuItem,
            this.toolStripSeparator9,
            this.주제통합에서제외ToolStripMenuItem,
            this.toolStripSeparator10,
            this.학교자율과목으로보내기ToolStripMenuItem,
            this.toolStripSeparator11,
            this.차시학습바로가기ToolStripMenuItem});
      this.contextMenuStrip2.Name = "contextMenuStrip2";
      this.contextMenuStrip2.Size = new System.Drawing.Size(215, 530);
      // 
      // 진도수정재구성ToolStripMenuItem
      // 
      this.진도수정재구성ToolStripMenuItem.Name = "진도수정재구성ToolStripMenuItem";
      this.진도수정재구성ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.진도수정재구성ToolStripMenuItem.Text = "진도 수정 (재구성)";
      this.진도수정재구성ToolStripMenuItem.Click += new System.EventHandler(this.진도수정재구성ToolStripMenuItem_Click);
      // 
      // toolStripSeparator7
      // 
      this.toolStripSeparator7.Name = "toolStripSeparator7";
      this.toolStripSeparator7.Size = new System.Drawing.Size(211, 6);
      // 
      // 날짜고정시키기ToolStripMenuItem
      // 
      this.날짜고정시키기ToolStripMenuItem.Name = "날짜고정시키기ToolStripMenuItem";
      this.날짜고정시키기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.날짜고정시키기ToolStripMenuItem.Text = "날짜-진도 고정시키기";
      this.날짜고정시키기ToolStripMenuItem.Click += new System.EventHandler(this.날짜고정시키기ToolStripMenuItem_Click);
      // 
      // 날짜진도고정해제ToolStripMenuItem
      // 
      this.날짜진도고정해제ToolStripMenuItem.Name = "날짜진도고정해제ToolStripMenuItem";
      this.날짜진도고정해제ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.날짜진도고정해제ToolStripMenuItem.Text = "날짜-진도 고정 해제";
      this.날짜진도고정해제ToolStripMenuItem.Click += new System.EventHandler(this.날짜진도고정해제ToolStripMenuItem_Click);
      // 
      // 날짜교시옮기기ToolStripMenuItem
      // 
      this.날짜교시옮기기ToolStripMenuItem.Name = "날짜교시옮기기ToolStripMenuItem";
      this.날짜교시옮기기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.날짜교시옮기기ToolStripMenuItem.Text = "날짜-교시 바꾸기";
      this.날짜교시옮기기ToolStripMenuItem.Click += new System.EventHandler(this.날짜교시옮기기ToolStripMenuItem_Click);
      // 
      // toolStripSeparator6
      // 
      this.toolStripSeparator6.Name = "toolStripSeparator6";
      this.toolStripSeparator6.Size = new System.Drawing.Size(211, 6);
      // 
      // 복사하기ToolStripMenuItem
      // 
      this.복사하기ToolStripMenuItem.Name = "복사하기ToolStripMenuItem";
      this.복사하기ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
      this.복사하기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.복사하기ToolStripMenuItem.Text = "복사하기";
      this.복사하기ToolStripMenuItem.Click += new System.EventHandler(this.복사하기ToolStripMenuItem_Click);
      // 
      // 붙여넣기ToolStripMenuItem
      // 
      this.붙여넣기ToolStripMenuItem.Name = "붙여넣기ToolStripMenuItem";
      this.붙여넣기ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
      this.붙여넣기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.붙여넣기ToolStripMenuItem.Text = "붙여넣기";
      this.붙여넣기ToolStripMenuItem.Click += new System.EventHandler(this.붙여넣기ToolStripMenuItem_Click);
      // 
      // 행추가해서붙여넣기ToolStripMenuItem
      // 
      this.행추가해서붙여넣기ToolStripMenuItem.Name = "행추가해서붙여넣기ToolStripMenuItem";
      this.행추가해서붙여넣기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.행추가해서붙여넣기ToolStripMenuItem.Text = "행 추가해서 붙여넣기";
      this.행추가해서붙여넣기ToolStripMenuItem.Click += new System.EventHandler(this.행추가해서붙여넣기ToolStripMenuItem_Click);
      // 
      // 내용지우기ToolStripMenuItem
      // 
      this.내용지우기ToolStripMenuItem.Name = "내용지우기ToolStripMenuItem";
      this.내용지우기ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
      this.내용지우기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.내용지우기ToolStripMenuItem.Text = "내용 지우기";
      this.내용지우기ToolStripMenuItem.Click += new System.EventHandler(this.내용지우기ToolStripMenuItem_Click);
      // 
      // 내용짤라내기ToolStripMenuItem
      // 
      this.내용짤라내기ToolStripMenuItem.Name = "내용짤라내기ToolStripMenuItem";
      this.내용짤라내기ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
      this.내용짤라내기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.내용짤라내기ToolStripMenuItem.Text = "잘라내기";
      this.내용짤라내기ToolStripMenuItem.Click += new System.EventHandler(this.내용짤라내기ToolStripMenuItem_Click);
      // 
      // 내용채우기ToolStripMenuItem
      // 
      this.내용채우기ToolStripMenuItem.Name = "내용채우기ToolStripMenuItem";
      this.내용채우기ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
      this.내용채우기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.내용채우기ToolStripMenuItem.Text = "내용 채우기";
      this.내용채우기ToolStripMenuItem.Click += new System.EventHandler(this.내용채우기ToolStripMenuItem_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(211, 6);
      // 
      // 제ToolStripMenuItem
      // 
      this.제ToolStripMenuItem.Name = "제ToolStripMenuItem";
      this.제ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.제ToolStripMenuItem.Text = "행 추가";
      this.제ToolStripMenuItem.Click += new System.EventHandler(this.제ToolStripMenuItem_Click);
      // 
      // 선택된행아래에행추가ToolStripMenuItem
      // 
      this.선택된행아래에행추가ToolStripMenuItem.Name = "선택된행아래에행추가ToolStripMenuItem";
      this.선택된행아래에행추가ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.선택된행아래에행추가ToolStripMenuItem.Text = "선택 셀 아래에 행 추가";
      this.선택된행아래에행추가ToolStripMenuItem.Click += new System.EventHandler(this.선택된행아래에행추가ToolStripMenuItem_Click);
      // 
      // 선택된셀삭ToolStripMenuItem
      // 
      this.선택된셀삭ToolStripMenuItem.Name = "선택된셀삭ToolStripMenuItem";
      this.선택된셀삭ToolStripMenuItem.ShowShortcutKeys = false;
      this.선택된셀삭ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.선택된셀삭ToolStripMenuItem.Text = "행 삭제";
      this.선택된셀삭ToolStripMenuItem.Click += new System.EventHandler(this.선택된셀삭ToolStripMenuItem_Click);
      // 
      // 선택행짤라내기ToolStripMenuItem
      // 
      this.선택행짤라내기ToolStripMenuItem.Name = "선택행짤라내기ToolStripMenuItem";
      this.선택행짤라내기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.선택행짤라내기ToolStripMenuItem.Text = "선택 행 복사 후 삭제";
      this.선택행짤라내기ToolStripMenuItem.Click += new System.EventHandler(this.선택행짤라내기ToolStripMenuItem_Click);
      // 
      // 다른학기로보내기ToolStripMenuItem
      // 
      this.다른학기로보내기ToolStripMenuItem.Name = "다른학기로보내기ToolStripMenuItem";
      this.다른학기로보내기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.다른학기로보내기ToolStripMenuItem.Text = "다른학기로 보내기";
      this.다른학기로보내기ToolStripMenuItem.Click += new System.EventHandler(this.다른학기로보내기ToolStripMenuItem_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(211, 6);
      // 
      // 차시늘리기ToolStripMenuItem
      // 
      this.차시늘리기ToolStripMenuItem.Name = "차시늘리기ToolStripMenuItem";
      this.차시늘리기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.차시늘리기ToolStripMenuItem.Text = "차시 늘리기 (증배)";
      this.차시늘리기ToolStripMenuItem.Click += new System.EventHandler(this.차시늘리기ToolStripMenuItem_Click);
      // 
      // 선택한차시합치기감축ToolStripMenuItem
      // 
      this.선택한차시합치기감축ToolStripMenuItem.Name = "선택한차시합치기감축ToolStripMenuItem";
      this.선택한차시합치기감축ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.선택한차시합치기감축ToolStripMenuItem.Text = "선택한 차시 합치기 (감축)";
      this.선택한차시합치기감축ToolStripMenuItem.Click += new System.EventHandler(this.선택한차시합치기감축ToolStripMenuItem_Click);
      // 
      // 이전차시와합치기ToolStripMenuItem
      // 
      this.이전차시와합치기ToolStripMenuItem.Name = "이전차시와합치기ToolStripMenuItem";
      this.이전차시와합치기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.이전차시와합치기ToolStripMenuItem.Text = "이전 차시와 합치기 (감축)";
      this.이전차시와합치기ToolStripMenuItem.Click += new System.EventHandler(this.이전차시와합치기ToolStripMenuItem_Click);
      // 
      // 다음차시와합치기ToolStripMenuItem
      // 
      this.다음차시와합치기ToolStripMenuItem.Name = "다음차시와합치기ToolStripMenuItem";
      this.다음차시와합치기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.다음차시와합치기ToolStripMenuItem.Text = "다음 차시와 합치기 (감축)";
      this.다음차시와합치기ToolStripMenuItem.Click += new System.EventHandler(this.다음차시와합치기ToolStripMenuItem_Click);
      // 
      // toolStripSeparator9
      // 
      this.toolStripSeparator9.Name = "toolStripSeparator9";
      this.toolStripSeparator9.Size = new System.Drawing.Size(211, 6);
      // 
      // 주제통합에서제외ToolStripMenuItem
      // 
      this.주제통합에서제외ToolStripMenuItem.Enabled = false;
      this.주제통합에서제외ToolStripMenuItem.Name = "주제통합에서제외ToolStripMenuItem";
      this.주제통합에서제외ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.주제통합에서제외ToolStripMenuItem.Text = "주제통합에서 제외";
      this.주제통합에서제외ToolStripMenuItem.Click += new System.EventHandler(this.주제통합에서제외ToolStripMenuItem_Click);
      // 
      // toolStripSeparator10
      // 
      this.toolStripSeparator10.Name = "toolStripSeparator10";
      this.toolStripSeparator10.Size = new System.Drawing.Size(211, 6);
      // 
      // 학교자율과목으로보내기ToolStripMenuItem
      // 
      this.학교자율과목으로보내기ToolStripMenuItem.Name = "학교자율과목으로보내기ToolStripMenuItem";
      this.학교자율과목으로보내기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.학교자율과목으로보내기ToolStripMenuItem.Text = "학교자율과목으로 보내기";
      this.학교자율과목으로보내기ToolStripMenuItem.Click += new System.EventHandler(this.학교자율과목으로보내기ToolStripMenuItem_Click);
      // 
      // toolStripSeparator11
      // 
      this.toolStripSeparator11.Name = "toolStripSeparator11";
      this.toolStripSeparator11.Size = new System.Drawing.Size(211, 6);
      // 
      // 차시학습바로가기ToolStripMenuItem
      // 
      this.차시학습바로가기ToolStripMenuItem.Name = "차시학습바로가기ToolStripMenuItem";
      this.차시학습바로가기ToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
      this.차시학습바로가기ToolStripMenuItem.Text = "차시학습 바로가기";
      this.차시학습바로가기ToolStripMenuItem.Click += new System.EventHandler(this.차시학습바로가기ToolStripMenuItem_Click);
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.dataGridView1, 0, 1);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 83F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(1042, 547);
      this.tableLayoutPanel1.TabIndex = 21;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.button9);
      this.panel1.Controls.Add(this.button_addsj);
      this.panel1.Controls.Add(this.button7);
      this.panel1.Controls.Add(this.checkBox_oneline);
      this.panel1.Controls.Add(this.button12hak);
      this.panel1.Controls.Add(this.button_jujae);
      this.panel1.Controls.Add(this.button_lastyear);
      this.panel1.Controls.Add(this.button_gojung);
      this.panel1.Controls.Add(this.button6);
      this.panel1.Controls.Add(this.checkBox_autochasi);
      this.panel1.Controls.Add(this.button_hwpedit);
      this.panel1.Controls.Add(this.button_damimload);
      this.panel1.Controls.Add(this.button5);
      this.panel1.Controls.Add(this.comboBox_jj);
      this.panel1.Controls.Add(this.button_hwp_j);
      this.panel1.Controls.Add(this.button_autoarr);
      this.panel1.Controls.Add(this.button_jindojoung);
      this.panel1.Controls.Add(this.button4);
      this.panel1.Controls.Add(this.groupBox_gumjung);
      this.panel1.Controls.Add(this.button_excelload);
      this.panel1.Controls.Add(this.label_guksun);
      this.panel1.Controls.Add(this.button8);
      this.panel1.Controls.Add(this.button1);
      this.panel1.Controls.Add(this.pictureBox_undo);
      this.panel1.Controls.Add(this.pictureBox_redo);
      this.panel1.Controls.Add(this.button_excel);
      this.panel1.Controls.Add(this.button_cloud);
      this.panel1.Controls.Add(this.button_guk);
      this.panel1.Controls.Add(this.groupBox5);
      this.panel1.Controls.Add(this.groupBox4);
      this.panel1.Controls.Add(this.button3);
      this.panel1.Controls.Add(this.button2);
      this.panel1.Controls.Add(this.groupBox1);
      this.panel1.Controls.Add(this.button_add);
      this.panel1.Controls.Add(this.button_save);
      this.panel1.Controls.Add(this.button_print);
      this.panel1.Controls.Add(this.button_dell);
      this.panel1.Controls.Add(this.label);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(3, 3);
      this.panel1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(1036, 80);
      this.panel1.TabIndex = 0;
      // 
      // button9
      // 
      this.button9.BackColor = System.Drawing.Color.Yellow;
      this.button9.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button9.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.button9.ForeColor = System.Drawing.Color.Black;
      this.button9.Location = new System.Drawing.Point(214, 44);
      this.button9.Margin = new System.Windows.Forms.Padding(0);
      this.button9.Name = "button9";
      this.button9.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.button9.Size = new System.Drawing.Size(85, 20);
      this.button9.TabIndex = 76;
      this.button9.Text = "전과목 진도표";
      this.button9.UseVisualStyleBackColor = false;
      this.button9.Click += this.button9_Click;
      // 
      // button_addsj
      // 
      this.button_addsj.BackColor = System.Drawing.Color.BlanchedAlmond;
      this.button_addsj.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button_addsj.ForeColor = System.Drawing.Color.Black;
      this.button_addsj.Location = new System.Drawing.Point(526, 4);
      this.button_addsj.Margin = new System.Windows.Forms.Padding(0);
      this.button_addsj.Name = "button_addsj";
      this.button_addsj.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.button_addsj.Size = new System.Drawing.Size(105, 20);
      this.button_addsj.TabIndex = 75;
      this.button_addsj.Text = "새로운 진도추가";
      this.button_addsj.UseVisualStyleBackColor = false;
      this.button_addsj.Click += this.button_addsj_Click;
      // 
      // button7
      // 
      this.button7.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button7.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.button7.ForeColor = System.Drawing.Color.Black;
      this.button7.Location = new System.Drawing.Point(523, 31);
      this.button7.Margin = new System.Windows.Forms.Padding(0);
      this.button7.Name = "button7";
      this.button7.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.button7.Size = new System.Drawing.Size(62, 19);
      this.button7.TabIndex = 74;
      this.button7.Text = "검정 현황";
      this.button7.UseVisualStyleBackColor = false;
      this.button7.Click += this.button7_Click_1;
      // 
      // checkBox_oneline
      // 
      this.checkBox_oneline.AutoSize = true;
      this.checkBox_oneline.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.checkBox_oneline.Location = new System.Drawing.Point(938, 40);
      this.checkBox_oneline.Margin = new System.Windows.Forms.Padding(0);
      this.checkBox_oneline.Name = "checkBox_oneline";
      this.checkBox_oneline.Size = new System.Drawing.Size(79, 15);
      this.checkBox_oneline.TabIndex = 73;
      this.checkBox_oneline.Text = "한줄로보기";
      this.checkBox_oneline.UseVisualStyleBackColor = true;
      this.checkBox_oneline.CheckedChanged += this.checkBox_oneline_CheckedChanged;
      this.checkBox_oneline.Click += this.checkBox_oneline_Click;
      // 
      // button12hak
      // 
      this.button12hak.BackColor = System.Drawing.Color.FloralWhite;
      this.button12hak.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button12hak.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.button12hak.Location = new System.Drawing.Point(136, 14);
      this.button12hak.Margin = new System.Windows.Forms.Padding(0);
      this.button12hak.Name = "button12hak";
      this.button12hak.Size = new System.Drawing.Size(50, 23);
      this.button12hak.TabIndex = 72;
      this.button12hak.Text = "1,2학기";
      this.button12hak.UseVisualStyleBackColor = false;
      this.button12hak.Click += this.button12hak_Click;
      // 
      // button_jujae
      // 
      this.button_jujae.BackColor = System.Drawing.Color.PaleGoldenrod;
      this.button_jujae.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button_jujae.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.button_jujae.ForeColor = System.Drawing.Color.Black;
      this.button_jujae.Location = new System.Drawing.Point(571, 56);
      this.button_jujae.Margin = new System.Windows.Forms.Padding(0);
      this.button_jujae.Name = "button_jujae";
      this.button_jujae.Size = new System.Drawing.Size(72, 20);
      this.button_jujae.TabIndex = 71;
      this.button_jujae.Text = "주제어입력";
      this.button_jujae.UseVisualStyleBackColor = false;
      this.button_jujae.Click += this.button_jujae_Click;
      // 
      // button_lastyear
      // 
      this.button_lastyear.BackColor = System.Drawing.Color.AliceBlue;
      this.button_lastyear.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button_lastyear.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.button_lastyear.ForeColor = System.Drawing.Color.Black;
      this.button_lastyear.Location = new System.Drawing.Point(964, 4);
      this.button_lastyear.Margin = new System.Windows.Forms.Padding(0);
      this.button_lastyear.Name = "button_lastyear";
      this.button_lastyear.Size = new System.Drawing.Size(66, 20);
      this.button_lastyear.TabIndex = 70;
      this.button_lastyear.Text = "작년자료";
      this.button_lastyear.UseVisualStyleBackColor = false;
      this.button_lastyear.Click += this.button_lastyear_Click;
      // 
      // button_gojung
      // 
      this.button_gojung.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button_gojung.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.button_gojung.ForeColor = System.Drawing.Color.Black;
      this.button_gojung.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.button_gojung.Location = new System.Drawing.Point(131, 55);
      this.button_gojung.Margin = new System.Windows.Forms.Padding(0);
      this.button_gojung.Name = "button_gojung";
      this.button_gojung.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.button_gojung.Size = new System.Drawing.Size(80, 20);
      this.button_gojung.TabIndex = 69;
      this.button_gojung.Text = "고정진도조회";
      this.button_gojung.UseVisualStyleBackColor = false;
      this.button_gojung.Click += this.button7_Click;
      // 
      // button6
      // 
      this.button6.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.button6.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.button6.Location = new System.Drawing.Point(872, 57);
      this.button6.Margin = new System.Windows.Forms.Padding(0);
      this.button6.Name = "button6";
      this.button6.Size = new System.Drawing.Size(57, 19);
      this.button6.TabIndex = 68;
      this.button6.Text = "차시정렬";
      this.button6.UseVisualStyleBackColor = true;
      this.button6.Click += this.button6_Click;
      // 
      // checkBox_autochasi
      // 
      this.checkBox_autochasi.AutoSize = true;
      this.checkBox_autochasi.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.checkBox_autochasi.Location = new System.Drawing.Point(939, 60);
      this.checkBox_autochasi.Margin = new System.Windows.Forms.Padding(0);
      this.checkBox_autochasi.Name = "checkBox_autochasi";
      this.checkBox_autochasi.Size = new System.Drawing.Size(90, 15);
      this.checkBox_autochasi.TabIndex = 66;
      this.checkBox_autochasi.Text = "차시자동정렬";
      this.checkBox_autochasi.UseVisualStyleBackColor = true;
      this.checkBox_autochasi.Click += this.checkBox_autochasi_Click;
      // 
      // button_hwpedit
      // 
      this.button_hwpedit.BackColor = System.Drawing.Color.DarkMagenta;
      this.button_hwpedit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button_hwpedit.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.button_hwpedit.ForeColor = System.Drawing.Color.White;
      this.button_hwpedit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.button_hwpedit.Location = new System.Drawing.Point(494, 56);
      this.button_hwpedit.Margin = new System.Windows.Forms.Padding(0);
      this.button_hwpedit.Name = "button_hwpedit";
      this.button_hwpedit.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.button_hwpedit.Size = new System.Drawing.Size(73, 20);
      this.button_hwpedit.TabIndex = 65;
      this.button_hwpedit.Text = "hwp로 편집";
      this.button_hwpedit.UseVisualStyleBackColor = false;
      this.button_hwpedit.Click += this.button_hwpedit_Click;
      // 
      // button_damimload
      // 
      this.button_damimload.BackColor = System.Drawing.Color.RoyalBlue;
      this.button_damimload.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button_damimload.ForeColor = System.Drawing.Color.White;
      this.button_damimload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.button_damimload.Location = new System.Drawing.Point(896, 4);
      this.button_damimload.Margin = new System.Windows.Forms.Padding(0);
      this.button_damimload.Name = "button_damimload";
      this.button_damimload.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.button_damimload.Size = new System.Drawing.Size(64, 20);
      this.button_damimload.TabIndex = 64;
      this.button_damimload.Text = "담임자료";
      this.button_damimload.UseVisualStyleBackColor = false;
      this.button_damimload.Click += this.button_damimload_Click;
      // 
      // button5
      // 
      this.button5.BackColor = System.Drawing.Color.DarkMagenta;
      this.button5.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button5.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.button5.ForeColor = System.Drawing.Color.White;
      this.button5.Location = new System.Drawing.Point(60, 55);
      this.button5.Margin = new System.Windows.Forms.Padding(0);
      this.button5.Name = "button5";
      this.button5.Size = new System.Drawing.Size(68, 20);
      this.button5.TabIndex = 63;
      this.button5.Text = "재구성현황";
      this.button5.UseVisualStyleBackColor = false;
      this.button5.Click += this.button5_Click;
      // 
      // comboBox_jj
      // 
      this.comboBox_jj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox_jj.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.comboBox_jj.FormattingEnabled = true;
      this.comboBox_jj.Items.AddRange(new object[] {
            "표준"});
      this.comboBox_jj.Location = new System.Drawing.Point(866, 28);
      this.comboBox_jj.Margin = new System.Windows.Forms.Padding(0);
      this.comboBox_jj.Name = "comboBox_jj";
      this.comboBox_jj.Size = new System.Drawing.Size(16, 19);
      this.comboBox_jj.TabIndex = 62;
      this.comboBox_jj.Visible = false;
      this.comboBox_jj.SelectionChangeCommitted += this.comboBox_jj_SelectionChangeCommitted;
      // 
      // button_hwp_j
      // 
      this.button_hwp_j.BackColor = System.Drawing.Color.Crimson;
      this.button_hwp_j.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button_hwp_j.ForeColor = System.Drawing.Color.White;
      this.button_hwp_j.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.button_hwp_j.Location = new System.Drawing.Point(834, 31);
      this.button_hwp_j.Margin = new System.Windows.Forms.Padding(0);
      this.button_hwp_j.Name = "button_hwp_j";
      this.button_hwp_j.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.button_hwp_j.Size = new System.Drawing.Size(10, 10);
      this.button_hwp_j.TabIndex = 61;
      this.button_hwp_j.Text = "주제별";
      this.button_hwp_j.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.button_hwp_j.UseVisualStyleBackColor = false;
      this.button_hwp_j.Visible = false;
      this.button_hwp_j.Click += this.button_hwp_j_Click;
      // 
      // button_autoarr
      // 
      this.button_autoarr.BackColor = System.Drawing.Color.DarkViolet;
      this.button_autoarr.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button_autoarr.ForeColor = System.Drawing.Color.White;
      this.button_autoarr.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.button_autoarr.Location = new System.Drawing.Point(637, 4);
      this.button_autoarr.Margin = new System.Windows.Forms.Padding(0);
      this.button_autoarr.Name = "button_autoarr";
      this.button_autoarr.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.button_autoarr.Size = new System.Drawing.Size(87, 20);
      this.button_autoarr.TabIndex = 60;
      this.button_autoarr.Text = "진도자동조절";
      this.button_autoarr.UseVisualStyleBackColor = false;
      this.button_autoarr.Click += this.button_autoarr_Click;
      // 
      // button_jindojoung
      // 
      this.button_jindojoung.BackColor = System.Drawing.Color.Sienna;
      this.button_jindojoung.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button_jindojoung.ForeColor = System.Drawing.Color.White;
      this.button_jindojoung.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.button_jindojoung.Location = new System.Drawing.Point(815, 31);
      this.button_jindojoung.Margin = new System.Windows.Forms.Padding(0);
      this.button_jindojoung.Name = "button_jindojoung";
      this.button_jindojoung.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.button_jindojoung.Size = new System.Drawing.Size(10, 10);
      this.button_jindojoung.TabIndex = 59;
      this.button_jindojoung.Text = "진도종류";
      this.button_jindojoung.UseVisualStyleBackColor = false;
      this.button_jindojoung.Visible = false;
      this.button_jindojoung.MouseUp += this.button_jindojoung_MouseUp;
      // 
      // button4
      // 
      this.button4.BackColor = System.Drawing.Color.Lavender;
      this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button4.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.button4.Location = new System.Drawing.Point(399, 55);
      this.button4.Margin = new System.Windows.Forms.Padding(0);
      this.button4.Name = "button4";
      this.button4.Size = new System.Drawing.Size(90, 20);
      this.button4.TabIndex = 58;
      this.button4.Text = "행사적용시간";
      this.button4.UseVisualStyleBackColor = false;
      this.button4.Click += this.button4_Click;
      // 
      // groupBox_gumjung
      // 
      this.groupBox_gumjung.Controls.Add(this.comboBox_gumjung);
      this.groupBox_gumjung.Location = new System.Drawing.Point(333, 3);
      this.groupBox_gumjung.Margin = new System.Windows.Forms.Padding(0);
      this.groupBox_gumjung.Name = "groupBox_gumjung";
      this.groupBox_gumjung.Size = new System.Drawing.Size(181, 38);
      this.groupBox_gumjung.TabIndex = 43;
      this.groupBox_gumjung.TabStop = false;
      this.groupBox_gumjung.Text = "검정교과서 선택";
      // 
      // comboBox_gumjung
      // 
      this.comboBox_gumjung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox_gumjung.FormattingEnabled = true;
      this.comboBox_gumjung.Items.AddRange(new object[] {
            "한국",
            "일본"});
      this.comboBox_gumjung.Location = new System.Drawing.Point(8, 13);
      this.comboBox_gumjung.MaxDropDownItems = 20;
      this.comboBox_gumjung.Name = "comboBox_gumjung";
      this.comboBox_gumjung.Size = new System.Drawing.Size(165, 20);
      this.comboBox_gumjung.TabIndex = 40;
      this.comboBox_gumjung.TabStop = false;
      this.comboBox_gumjung.Visible = false;
      this.comboBox_gumjung.SelectedIndexChanged += this.comboBox_gumjung_SelectedIndexChanged;
      this.comboBox_gumjung.Click += this.comboBox_gumjung_Click;
      this.comboBox_gumjung.MouseDown += this.comboBox_gumjung_MouseDown;
      // 
      // button_excelload
      // 
      this.button_excelload.BackColor = System.Drawing.Color.SeaGreen;
      this.button_excelload.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button_excelload.ForeColor = System.Drawing.Color.White;
      this.button_excelload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.button_excelload.Location = new System.Drawing.Point(1067, 15);
      this.button_excelload.Margin = new System.Windows.Forms.Padding(0);
      this.button_excelload.Name = "button_excelload";
      this.button_excelload.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.button_excelload.Size = new System.Drawing.Size(37, 20);
      this.button_excelload.TabIndex = 57;
      this.button_excelload.Text = "엑셀불러오기";
      this.button_excelload.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.button_excelload.UseVisualStyleBackColor = false;
      this.button_excelload.Visible = false;
      this.button_excelload.MouseEnter += this.button_save_MouseEnter;
      this.button_excelload.MouseUp += this.button_excelload_MouseUp;
      // 
      // label_guksun
      // 
      this.label_guksun.AutoSize = true;
      this.label_guksun.Location = new System.Drawing.Point(1142, 20);
      this.label_guksun.Name = "label_guksun";
      this.label_guksun.Size = new System.Drawing.Size(51, 12);
      this.label_guksun.TabIndex = 56;
      this.label_guksun.Text = "(단원별)";
      this.label_guksun.Visible = false;
      // 
      // button8
      // 
      this.button8.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.button8.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.button8.Location = new System.Drawing.Point(593, 29);
      this.button8.Margin = new System.Windows.Forms.Padding(0);
      this.button8.Name = "button8";
      this.button8.Size = new System.Drawing.Size(100, 23);
      this.button8.TabIndex = 55;
      this.button8.Text = "원본 진도표 보기";
      this.button8.UseVisualStyleBackColor = true;
      this.button8.Click += this.button8_Click;
      // 
      // button1
      // 
      this.button1.BackColor = System.Drawing.Color.DodgerBlue;
      this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button1.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.button1.ForeColor = System.Drawing.Color.White;
      this.button1.Location = new System.Drawing.Point(304, 55);
      this.button1.Margin = new System.Windows.Forms.Padding(1, 3, 1, 0);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(90, 20);
      this.button1.TabIndex = 54;
      this.button1.Text = "진도표업데이트";
      this.button1.UseVisualStyleBackColor = false;
      this.button1.Click += this.button1_Click;
      // 
      // pictureBox_undo
      // 
      this.pictureBox_undo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.pictureBox_undo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.pictureBox_undo.Image = global::dravalio.schoolmaster.edjindo2_form.Properties.Resources.blue17_back_b7;
      this.pictureBox_undo.Location = new System.Drawing.Point(5, 60);
      this.pictureBox_undo.Name = "pictureBox_undo";
      this.pictureBox_undo.Size = new System.Drawing.Size(18, 18);
      this.pictureBox_undo.TabIndex = 36;
      this.pictureBox_undo.TabStop = false;
      this.pictureBox_undo.MouseDown += this.pictureBox_undo_MouseDown;
      this.pictureBox_undo.MouseEnter += this.pictureBox_undo_MouseEnter;
      this.pictureBox_undo.MouseLeave += this.pictureBox_undo_MouseLeave;
      this.pictureBox_undo.MouseUp += this.pictureBox_undo_MouseUp;
      // 
      // pictureBox_redo
      // 
      this.pictureBox_redo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.pictureBox_redo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.pictureBox_redo.Image = global::dravalio.schoolmaster.edjindo2_form.Properties.Resources.blue17_next_b7;
      this.pictureBox_redo.Location = new System.Drawing.Point(31, 60);
      this.pictureBox_redo.Name = "pictureBox_redo";
      this.pictureBox_redo.Size = new System.Drawing.Size(18, 18);
      this.pictureBox_redo.TabIndex = 37;
      this.pictureBox_redo.TabStop = false;
      this.pictureBox_redo.MouseDown += this.pictureBox_redo_MouseDown;
      this.pictureBox_redo.MouseEnter += this.pictureBox_redo_MouseEnter;
      this.pictureBox_redo.MouseLeave += this.pictureBox_redo_MouseLeave;
      this.pictureBox_redo.MouseUp += this.pictureBox_redo_MouseUp;
      // 
      // button_excel
      // 
      this.button_excel.BackColor = System.Drawing.Color.SeaGreen;
      this.button_excel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button_excel.ForeColor = System.Drawing.Color.White;
      this.button_excel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.button_excel.Location = new System.Drawing.Point(778, 4);
      this.button_excel.Margin = new System.Windows.Forms.Padding(0);
      this.button_excel.Name = "button_excel";
      this.button_excel.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.button_excel.Size = new System.Drawing.Size(46, 20);
      this.button_excel.TabIndex = 49;
      this.button_excel.Text = "엑셀";
      this.button_excel.UseVisualStyleBackColor = false;
      this.button_excel.Click += this.button_excel_Click;
      this.button_excel.MouseEnter += this.button_save_MouseEnter;
      this.button_excel.MouseUp += this.button_excel_MouseUp;
      // 
      // button_cloud
      // 
      this.button_cloud.BackColor = System.Drawing.Color.RoyalBlue;
      this.button_cloud.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button_cloud.ForeColor = System.Drawing.Color.White;
      this.button_cloud.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.button_cloud.Location = new System.Drawing.Point(828, 4);
      this.button_cloud.Margin = new System.Windows.Forms.Padding(0);
      this.button_cloud.Name = "button_cloud";
      this.button_cloud.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.button_cloud.Size = new System.Drawing.Size(63, 20);
      this.button_cloud.TabIndex = 47;
      this.button_cloud.Text = "클라우드";
      this.button_cloud.UseVisualStyleBackColor = false;
      this.button_cloud.Visible = false;
      this.button_cloud.MouseEnter += this.button_save_MouseEnter;
      this.button_cloud.MouseUp += this.button_cloud_MouseUp;
      // 
      // button_guk
      // 
      this.button_guk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.button_guk.Location = new System.Drawing.Point(1107, 25);
      this.button_guk.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this.button_guk.Name = "button_guk";
      this.button_guk.Size = new System.Drawing.Size(29, 23);
      this.button_guk.TabIndex = 43;
      this.button_guk.Text = "국어지도순서";
      this.button_guk.UseVisualStyleBackColor = true;
      this.button_guk.Visible = false;
      this.button_guk.Click += this.button_guk_Click;
      // 
      // groupBox5
      // 
      this.groupBox5.Controls.Add(this.comboBox2);
      this.groupBox5.Location = new System.Drawing.Point(860, 7);
      this.groupBox5.Margin = new System.Windows.Forms.Padding(0);
      this.groupBox5.Name = "groupBox5";
      this.groupBox5.Size = new System.Drawing.Size(46, 16);
      this.groupBox5.TabIndex = 42;
      this.groupBox5.TabStop = false;
      this.groupBox5.Text = "진도표 선택";
      this.groupBox5.Visible = false;
      // 
      // comboBox2
      // 
      this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox2.Enabled = false;
      this.comboBox2.FormattingEnabled = true;
      this.comboBox2.Items.AddRange(new object[] {
            "표준"});
      this.comboBox2.Location = new System.Drawing.Point(6, 13);
      this.comboBox2.Name = "comboBox2";
      this.comboBox2.Size = new System.Drawing.Size(69, 20);
      this.comboBox2.TabIndex = 40;
      this.comboBox2.SelectedIndexChanged += this.comboBox2_SelectedIndexChanged;
      this.comboBox2.Click += this.comboBox2_Click;
      // 
      // groupBox4
      // 
      this.groupBox4.Controls.Add(this.comboBox1);
      this.groupBox4.Location = new System.Drawing.Point(191, 3);
      this.groupBox4.Margin = new System.Windows.Forms.Padding(0);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new System.Drawing.Size(135, 38);
      this.groupBox4.TabIndex = 41;
      this.groupBox4.TabStop = false;
      this.groupBox4.Text = "교과목 선택";
      // 
      // comboBox1
      // 
      this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox1.FormattingEnabled = true;
      this.comboBox1.Items.AddRange(new object[] {
            "국어",
            "수학",
            "바른생활",
            "슬기로운생활",
            "즐거운생활",
            "창의적체험활동"});
      this.comboBox1.Location = new System.Drawing.Point(6, 13);
      this.comboBox1.Margin = new System.Windows.Forms.Padding(0);
      this.comboBox1.MaxDropDownItems = 12;
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.Size = new System.Drawing.Size(120, 20);
      this.comboBox1.TabIndex = 40;
      this.comboBox1.SelectedIndexChanged += this.comboBox1_SelectedIndexChanged;
      // 
      // button3
      // 
      this.button3.Location = new System.Drawing.Point(719, 55);
      this.button3.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this.button3.Name = "button3";
      this.button3.Size = new System.Drawing.Size(80, 23);
      this.button3.TabIndex = 24;
      this.button3.Text = "▼ 한칸아래";
      this.button3.UseVisualStyleBackColor = true;
      this.button3.Click += this.button3_Click;
      this.button3.MouseEnter += this.button2_MouseEnter;
      this.button3.MouseLeave += this.button2_MouseLeave;
      // 
      // button2
      // 
      this.button2.Location = new System.Drawing.Point(649, 55);
      this.button2.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(66, 23);
      this.button2.TabIndex = 23;
      this.button2.Text = "▲ 한칸위";
      this.button2.UseVisualStyleBackColor = true;
      this.button2.Click += this.button2_Click;
      this.button2.MouseEnter += this.button2_MouseEnter;
      this.button2.MouseLeave += this.button2_MouseLeave;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.radioButton_hak2);
      this.groupBox1.Controls.Add(this.radioButton_hak1);
      this.groupBox1.Location = new System.Drawing.Point(3, 3);
      this.groupBox1.Margin = new System.Windows.Forms.Padding(0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(126, 38);
      this.groupBox1.TabIndex = 12;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "학기";
      // 
      // radioButton_hak2
      // 
      this.radioButton_hak2.AutoSize = true;
      this.radioButton_hak2.Location = new System.Drawing.Point(67, 16);
      this.radioButton_hak2.Margin = new System.Windows.Forms.Padding(0);
      this.radioButton_hak2.Name = "radioButton_hak2";
      this.radioButton_hak2.Size = new System.Drawing.Size(53, 16);
      this.radioButton_hak2.TabIndex = 1;
      this.radioButton_hak2.TabStop = true;
      this.radioButton_hak2.Text = "2학기";
      this.radioButton_hak2.UseVisualStyleBackColor = true;
      // 
      // radioButton_hak1
      // 
      this.radioButton_hak1.AutoSize = true;
      this.radioButton_hak1.Location = new System.Drawing.Point(5, 16);
      this.radioButton_hak1.Margin = new System.Windows.Forms.Padding(0);
      this.radioButton_hak1.Name = "radioButton_hak1";
      this.radioButton_hak1.Size = new System.Drawing.Size(53, 16);
      this.radioButton_hak1.TabIndex = 0;
      this.radioButton_hak1.TabStop = true;
      this.radioButton_hak1.Text = "1학기";
      this.radioButton_hak1.UseVisualStyleBackColor = true;
      this.radioButton_hak1.CheckedChanged += this.radioButton_hak1_CheckedChanged;
      // 
      // button_add
      // 
      this.button_add.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.button_add.Location = new System.Drawing.Point(775, 31);
      this.button_add.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this.button_add.Name = "button_add";
      this.button_add.Size = new System.Drawing.Size(15, 10);
      this.button_add.TabIndex = 14;
      this.button_add.Text = "행추가";
      this.button_add.UseVisualStyleBackColor = true;
      this.button_add.Visible = false;
      this.button_add.MouseUp += this.button_add_MouseUp;
      // 
      // button_save
      // 
      this.button_save.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.button_save.Location = new System.Drawing.Point(805, 55);
      this.button_save.Margin = new System.Windows.Forms.Padding(0);
      this.button_save.Name = "button_save";
      this.button_save.Size = new System.Drawing.Size(56, 23);
      this.button_save.TabIndex = 15;
      this.button_save.Text = "저 장";
      this.button_save.UseVisualStyleBackColor = true;
      this.button_save.Click += this.button_save_Click;
      this.button_save.MouseEnter += this.button_save_MouseEnter;
      this.button_save.MouseUp += this.button_save_MouseUp;
      // 
      // button_print
      // 
      this.button_print.BackColor = System.Drawing.Color.Crimson;
      this.button_print.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.button_print.ForeColor = System.Drawing.Color.White;
      this.button_print.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.button_print.Location = new System.Drawing.Point(729, 4);
      this.button_print.Margin = new System.Windows.Forms.Padding(0);
      this.button_print.Name = "button_print";
      this.button_print.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.button_print.Size = new System.Drawing.Size(45, 20);
      this.button_print.TabIndex = 17;
      this.button_print.Text = "출력";
      this.button_print.UseVisualStyleBackColor = false;
      this.button_print.MouseEnter += this.button_save_MouseEnter;
      this.button_print.MouseUp += this.button_print_MouseUp;
      // 
      // button_dell
      // 
      this.button_dell.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.button_dell.Location = new System.Drawing.Point(792, 31);
      this.button_dell.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this.button_dell.Name = "button_dell";
      this.button_dell.Size = new System.Drawing.Size(12, 10);
      this.button_dell.TabIndex = 16;
      this.button_dell.Text = "행삭제";
      this.button_dell.UseVisualStyleBackColor = true;
      this.button_dell.Visible = false;
      this.button_dell.Click += this.button_dell_Click;
      // 
      // label
      // 
      this.label.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
      this.label.Location = new System.Drawing.Point(56, 50);
      this.label.Margin = new System.Windows.Forms.Padding(0);
      this.label.Name = "label";
      this.label.Size = new System.Drawing.Size(5, 10);
      this.label.TabIndex = 67;
      this.label.Text = "포커스용";
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.선택된셀위에행추가ToolStripMenuItem,
            this.선택된셀아래에행추가ToolStripMenuItem});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      this.contextMenuStrip1.Size = new System.Drawing.Size(199, 48);
      // 
      // 선택된셀위에행추가ToolStripMenuItem
      // 
      this.선택된셀위에행추가ToolStripMenuItem.Name = "선택된셀위에행추가ToolStripMenuItem";
      this.선택된셀위에행추가ToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.선택된셀위에행추가ToolStripMenuItem.Text = "선택 셀 위에 행 추가";
      this.선택된셀위에행추가ToolStripMenuItem.Click += this.선택된셀위에행추가ToolStripMenuItem_Click;
      // 
      // 선택된셀아래에행추가ToolStripMenuItem
      // 
      this.선택된셀아래에행추가ToolStripMenuItem.Name = "선택된셀아래에행추가ToolStripMenuItem";
      this.선택된셀아래에행추가ToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.선택된셀아래에행추가ToolStripMenuItem.Text = "선택 셀 아래에 행 추가";
      this.선택된셀아래에행추가ToolStripMenuItem.Click += this.선택된셀아래에행추가ToolStripMenuItem_Click;
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel_ba,
            this.toolStripStatusLabel_sl,
            this.toolStripStatusLabel_jul,
            this.toolStripStatusLabel3});
      this.statusStrip1.Location = new System.Drawing.Point(0, 547);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(1042, 22);
      this.statusStrip1.TabIndex = 22;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // toolStripStatusLabel2
      // 
      this.toolStripStatusLabel2.BackColor = System.Drawing.Color.LightSteelBlue;
      this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
      this.toolStripStatusLabel2.Size = new System.Drawing.Size(145, 17);
      this.toolStripStatusLabel2.Text = "1학기 통합교과 편성시수:";
      // 
      // toolStripStatusLabel_ba
      // 
      this.toolStripStatusLabel_ba.Name = "toolStripStatusLabel_ba";
      this.toolStripStatusLabel_ba.Size = new System.Drawing.Size(46, 17);
      this.toolStripStatusLabel_ba.Text = "▶바생:";
      // 
      // toolStripStatusLabel_sl
      // 
      this.toolStripStatusLabel_sl.Name = "toolStripStatusLabel_sl";
      this.toolStripStatusLabel_sl.Size = new System.Drawing.Size(46, 17);
      this.toolStripStatusLabel_sl.Text = "▶슬생:";
      // 
      // toolStripStatusLabel_jul
      // 
      this.toolStripStatusLabel_jul.Name = "toolStripStatusLabel_jul";
      this.toolStripStatusLabel_jul.Size = new System.Drawing.Size(43, 17);
      this.toolStripStatusLabel_jul.Text = "▶즐생";
      // 
      // toolStripStatusLabel3
      // 
      this.toolStripStatusLabel3.BackColor = System.Drawing.Color.Gold;
      this.toolStripStatusLabel3.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
      this.toolStripStatusLabel3.BorderStyle = System.Windows.Forms.Border3DStyle.Raised;
      this.toolStripStatusLabel3.Margin = new System.Windows.Forms.Padding(6, 3, 1, 2);
      this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
      this.toolStripStatusLabel3.Size = new System.Drawing.Size(212, 19);
      this.toolStripStatusLabel3.Text = " 통합교과 (시수-진도표) 자동 맞추기 ";
      this.toolStripStatusLabel3.Visible = false;
      this.toolStripStatusLabel3.MouseDown += this.toolStripStatusLabel3_MouseDown;
      this.toolStripStatusLabel3.MouseEnter += this.toolStripStatusLabel3_MouseEnter;
      this.toolStripStatusLabel3.MouseLeave += this.toolStripStatusLabel3_MouseLeave;
      this.toolStripStatusLabel3.MouseUp += this.toolStripStatusLabel3_MouseUp;
      // 
      // contextMenuStrip3
      // 
      this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.학교공유진도표설정ToolStripMenuItem,
            this.학교공유진도표내려받기ToolStripMenuItem,
            this.toolStripSeparator8,
            this.올리기학년공유방으로ToolStripMenuItem,
            this.내려받기교과진도표ToolStripMenuItem,
            this.toolStripSeparator2,
            this.여러과목올리기ToolStripMenuItem,
            this.여러과목내려받기ToolStripMenuItem,
            this.toolStripSeparator4,
            this.전과목묶어서올리기ToolStripMenuItem,
            this.전과목묶어서내려받기ToolStripMenuItem,
            this.전과목삭제ToolStripMenuItem,
            this.toolStripSeparator5,
            this.우리반자료실에전과목올리기ToolStripMenuItem,
            this.우리반전과목내려받기ToolStripMenuItem,
            this.우리반자료전과목진도표삭제ToolStripMenuItem});
      this.contextMenuStrip3.Name = "contextMenuStrip3";
      this.contextMenuStrip3.Size = new System.Drawing.Size(255, 292);
      // 
      // 학교공유진도표설정ToolStripMenuItem
      // 
      this.학교공유진도표설정ToolStripMenuItem.BackColor = System.Drawing.Color.DarkSeaGreen;
      this.학교공유진도표설정ToolStripMenuItem.Name = "학교공유진도표설정ToolStripMenuItem";
      this.학교공유진도표설정ToolStripMenuItem.Size = new System.Drawing.Size(254, 22);
      this.학교공유진도표설정ToolStripMenuItem.Text = "학교공유 진도표 설정";
      this.학교공유진도표설정ToolStripMenuItem.Visible = false;
      this.학교공유진도표설정ToolStripMenuItem.Click += this.학교공유진도표설정ToolStripMenuItem_Click;
      // 
      // 학교공유진도표내려받기ToolStripMenuItem
      // 
      this.학교공유진도표내려받기ToolStripMenuItem.BackColor = System.Drawing.Color.LightGreen;
      this.학교공유진도표내려받기ToolStripMenuItem.Name = "학교공유진도표내려받기ToolStripMenuItem";
      this.학교공유진도표내려받기ToolStripMenuItem.Size = new System.Drawing.Size(254, 22);
      this.학교공유진도표내려받기ToolStripMenuItem.Text = "학교공유 진도표 내려받기";
      this.학교공유진도표내려받기ToolStripMenuItem.Click += this.학교공유진도표내려받기ToolStripMenuItem_Click;
      // 
      // toolStripSeparator8
      // 
      this.toolStripSeparator8.Name = "toolStripSeparator8";
      this.toolStripSeparator8.Size = new System.Drawing.Size(251, 6);
      // 
      // 올리기학년공유방으로ToolStripMenuItem
      // 
      this.올리기학년공유방으로ToolStripMenuItem.ForeColor = System.Drawing.Color.Blue;
      this.올리기학년공유방으로ToolStripMenuItem.Name = "올리기학년공유방으로ToolStripMenuItem";
      this.올리기학년공유방으로ToolStripMenuItem.Size = new System.Drawing.Size(254, 22);
      this.올리기학년공유방으로ToolStripMenuItem.Text = "올리기 (선택과목)";
      this.올리기학년공유방으로ToolStripMenuItem.Click += this.시간표올리기ToolStripMenuItem_Click;
      // 
      // 내려받기교과진도표ToolStripMenuItem
      // 
      this.내려받기교과진도표ToolStripMenuItem.ForeColor = System.Drawing.Color.Green;
      this.내려받기교과진도표ToolStripMenuItem.Name = "내려받기교과진도표ToolStripMenuItem";
      this.내려받기교과진도표ToolStripMenuItem.Size = new System.Drawing.Size(254, 22);
      this.내려받기교과진도표ToolStripMenuItem.Text = "내려받기 (선택과목)";
      this.내려받기교과진도표ToolStripMenuItem.Click += this.시간표내려받기ToolStripMenuItem_Click;
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(251, 6);
      // 
      // 여러과목올리기ToolStripMenuItem
      // 
      this.여러과목올리기ToolStripMenuItem.ForeColor = System.Drawing.Color.Blue;
      this.여러과목올리기ToolStripMenuItem.Name = "여러과목올리기ToolStripMenuItem";
      this.여러과목올리기ToolStripMenuItem.Size = new System.Drawing.Size(254, 22);
      this.여러과목올리기ToolStripMenuItem.Text = "여러과목 올리기 (학년공유)";
      this.여러과목올리기ToolStripMenuItem.Click += this.여러과목올리기ToolStripMenuItem_Click;
      // 
      // 여러과목내려받기ToolStripMenuItem
      // 
      this.여러과목내려받기ToolStripMenuItem.ForeColor = System.Drawing.Color.Green;
      this.여러과목내려받기ToolStripMenuItem.Name = "여러과목내려받기ToolStripMenuItem";
      this.여러과목내려받기ToolStripMenuItem.Size = new System.Drawing.Size(254, 22);
      this.여러과목내려받기ToolStripMenuItem.Text = "여러과목 내려받기 (학년공유)";
      this.여러과목내려받기ToolStripMenuItem.Click += this.여러과목내려받기ToolStripMenuItem_Click;
      // 
      // toolStripSeparator4
      // 
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      this.toolStripSeparator4.Size = new System.Drawing.Size(251, 6);
      // 
      // 전과목묶어서올리기ToolStripMenuItem
      // 
      this.전과목묶어서올리기ToolStripMenuItem.BackColor = System.Drawing.Color.PeachPuff;
      this.전과목묶어서올리기ToolStripMenuItem.ForeColor = System.Drawing.Color.Blue;
      this.전과목묶어서올리기ToolStripMenuItem.Name = "전과목묶어서올리기ToolStripMenuItem";
      this.전과목묶어서올리기ToolStripMenuItem.Size = new System.Drawing.Size(254, 22);
      this.전과목묶어서올리기ToolStripMenuItem.Text = "전과목 올리기 (학년공유)";
      this.전과목묶어서올리기ToolStripMenuItem.Click += this.전과목묶어서올리기ToolStripMenuItem_Click;
      // 
      // 전과목묶어서내려받기ToolStripMenuItem
      // 
      this.전과목묶어서내려받기ToolStripMenuItem.BackColor = System.Drawing.Color.PeachPuff;
      this.전과목묶어서내려받기ToolStripMenuItem.ForeColor = System.Drawing.Color.Green;
      this.전과목묶어서내려받기ToolStripMenuItem.Name = "전과목묶어서내려받기ToolStripMenuItem";
      this.전과목묶어서내려받기ToolStripMenuItem.Size = new System.Drawing.Size(254, 22);
      this.전과목묶어서내려받기ToolStripMenuItem.Text = "전과목 내려받기 (학년공유)";
      this.전과목묶어서내려받기ToolStripMenuItem.Click += this.전과목묶어서내려받기ToolStripMenuItem_Click;
      // 
      // 전과목삭제ToolStripMenuItem
      // 
      this.전과목삭제ToolStripMenuItem.BackColor = System.Drawing.Color.PeachPuff;
      this.전과목삭제ToolStripMenuItem.ForeColor = System.Drawing.Color.Red;
      this.전과목삭제ToolStripMenuItem.Name = "전과목삭제ToolStripMenuItem";
      this.전과목삭제ToolStripMenuItem.Size = new System.Drawing.Size(254, 22);
      this.전과목삭제ToolStripMenuItem.Text = "전과목 삭제";
      this.전과목삭제ToolStripMenuItem.Click += this.전과목삭제ToolStripMenuItem_Click;
      // 
      // toolStripSeparator5
      // 
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      this.toolStripSeparator5.Size = new System.Drawing.Size(251, 6);
      // 
      // 우리반자료실에전과목올리기ToolStripMenuItem
      // 
      this.우리반자료실에전과목올리기ToolStripMenuItem.BackColor = System.Drawing.Color.Khaki;
      this.우리반자료실에전과목올리기ToolStripMenuItem.ForeColor = System.Drawing.Color.Blue;
      this.우리반자료실에전과목올리기ToolStripMenuItem.Name = "우리반자료실에전과목올리기ToolStripMenuItem";
      this.우리반자료실에전과목올리기ToolStripMenuItem.Size = new System.Drawing.Size(254, 22);
      this.우리반자료실에전과목올리기ToolStripMenuItem.Text = "우리반 자료실에 전과목 올리기";
      this.우리반자료실에전과목올리기ToolStripMenuItem.Click += this.우리반자료실에전과목올리기ToolStripMenuItem_Click;
      // 
      // 우리반전과목내려받기ToolStripMenuItem
      // 
      this.우리반전과목내려받기ToolStripMenuItem.BackColor = System.Drawing.Color.Khaki;
      this.우리반전과목내려받기ToolStripMenuItem.ForeColor = System.Drawing.Color.Green;
      this.우리반전과목내려받기ToolStripMenuItem.Name = "우리반전과목내려받기ToolStripMenuItem";
      this.우리반전과목내려받기ToolStripMenuItem.Size = new System.Drawing.Size(254, 22);
      this.우리반전과목내려받기ToolStripMenuItem.Text = "우리반 자료실의 전과목 내려받기";
      this.우리반전과목내려받기ToolStripMenuItem.Click += this.우리반전과목내려받기ToolStripMenuItem_Click;
      // 
      // 우리반자료전과목진도표삭제ToolStripMenuItem
      // 
      this.우리반자료전과목진도표삭제ToolStripMenuItem.BackColor = System.Drawing.Color.Khaki;
      this.우리반자료전과목진도표삭제ToolStripMenuItem.ForeColor = System.Drawing.Color.Red;
      this.우리반자료전과목진도표삭제ToolStripMenuItem.Name = "우리반자료전과목진도표삭제ToolStripMenuItem";
      this.우리반자료전과목진도표삭제ToolStripMenuItem.Size = new System.Drawing.Size(254, 22);
      this.우리반자료전과목진도표삭제ToolStripMenuItem.Text = "우리반 자료 전과목 진도표 삭제";
      this.우리반자료전과목진도표삭제ToolStripMenuItem.Click += this.우리반자료전과목진도표삭제ToolStripMenuItem_Click;
      // 
      // contextMenuStrip4
      // 
      this.contextMenuStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.선택과목저장ToolStripMenuItem,
            this.전과목저장ToolStripMenuItem});
      this.contextMenuStrip4.Name = "contextMenuStrip4";
      this.contextMenuStrip4.Size = new System.Drawing.Size(151, 48);
      // 
      // 선택과목저장ToolStripMenuItem
      // 
      this.선택과목저장ToolStripMenuItem.Name = "선택과목저장ToolStripMenuItem";
      this.선택과목저장ToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
      this.선택과목저장ToolStripMenuItem.Text = "선택과목 저장";
      this.선택과목저장ToolStripMenuItem.Click += this.선택과목저장ToolStripMenuItem_Click;
      // 
      // 전과목저장ToolStripMenuItem
      // 
      this.전과목저장ToolStripMenuItem.Name = "전과목저장ToolStripMenuItem";
      this.전과목저장ToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
      this.전과목저장ToolStripMenuItem.Text = "전과목 저장";
      this.전과목저장ToolStripMenuItem.Click += this.전과목저장ToolStripMenuItem_Click;
      // 
      // contextMenuStrip5
      // 
      this.contextMenuStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.선택과목불러오기ToolStripMenuItem,
            this.전과목불러오기ToolStripMenuItem});
      this.contextMenuStrip5.Name = "contextMenuStrip5";
      this.contextMenuStrip5.Size = new System.Drawing.Size(175, 48);
      // 
      // 선택과목불러오기ToolStripMenuItem
      // 
      this.선택과목불러오기ToolStripMenuItem.Name = "선택과목불러오기ToolStripMenuItem";
      this.선택과목불러오기ToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
      this.선택과목불러오기ToolStripMenuItem.Text = "선택과목 불러오기";
      this.선택과목불러오기ToolStripMenuItem.Click += this.선택과목불러오기ToolStripMenuItem_Click;
      // 
      // 전과목불러오기ToolStripMenuItem
      // 
      this.전과목불러오기ToolStripMenuItem.Name = "전과목불러오기ToolStripMenuItem";
      this.전과목불러오기ToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
      this.전과목불러오기ToolStripMenuItem.Text = "전과목 불러오기";
      this.전과목불러오기ToolStripMenuItem.Click += this.전과목불러오기ToolStripMenuItem_Click;
      // 
      // contextMenuStrip6
      // 
      this.contextMenuStrip6.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.표준ToolStripMenuItem,
            this.증배ToolStripMenuItem,
            this.감축ToolStripMenuItem,
            this.m1ToolStripMenuItem,
            this.m2ToolStripMenuItem,
            this.m3ToolStripMenuItem,
            this.m4ToolStripMenuItem,
            this.m5ToolStripMenuItem,
            this.m6ToolStripMenuItem,
            this.m7ToolStripMenuItem,
            this.m8ToolStripMenuItem,
            this.m9ToolStripMenuItem,
            this.m10ToolStripMenuItem,
            this.m11ToolStripMenuItem,
            this.m12ToolStripMenuItem,
            this.m13ToolStripMenuItem,
            this.m14ToolStripMenuItem,
            this.m15ToolStripMenuItem,
            this.m16ToolStripMenuItem,
            this.m17ToolStripMenuItem});
      this.contextMenuStrip6.Name = "contextMenuStrip6";
      this.contextMenuStrip6.Size = new System.Drawing.Size(100, 444);
      // 
      // 표준ToolStripMenuItem
      // 
      this.표준ToolStripMenuItem.Name = "표준ToolStripMenuItem";
      this.표준ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.표준ToolStripMenuItem.Text = "표준";
      this.표준ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // 증배ToolStripMenuItem
      // 
      this.증배ToolStripMenuItem.Name = "증배ToolStripMenuItem";
      this.증배ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.증배ToolStripMenuItem.Text = "증배";
      this.증배ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // 감축ToolStripMenuItem
      // 
      this.감축ToolStripMenuItem.Name = "감축ToolStripMenuItem";
      this.감축ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.감축ToolStripMenuItem.Text = "감축";
      this.감축ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m1ToolStripMenuItem
      // 
      this.m1ToolStripMenuItem.Name = "m1ToolStripMenuItem";
      this.m1ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m1ToolStripMenuItem.Text = "m1";
      this.m1ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m2ToolStripMenuItem
      // 
      this.m2ToolStripMenuItem.Name = "m2ToolStripMenuItem";
      this.m2ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m2ToolStripMenuItem.Text = "m2";
      this.m2ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m3ToolStripMenuItem
      // 
      this.m3ToolStripMenuItem.Name = "m3ToolStripMenuItem";
      this.m3ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m3ToolStripMenuItem.Text = "m3";
      this.m3ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m4ToolStripMenuItem
      // 
      this.m4ToolStripMenuItem.Name = "m4ToolStripMenuItem";
      this.m4ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m4ToolStripMenuItem.Text = "m4";
      this.m4ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m5ToolStripMenuItem
      // 
      this.m5ToolStripMenuItem.Name = "m5ToolStripMenuItem";
      this.m5ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m5ToolStripMenuItem.Text = "m5";
      this.m5ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m6ToolStripMenuItem
      // 
      this.m6ToolStripMenuItem.Name = "m6ToolStripMenuItem";
      this.m6ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m6ToolStripMenuItem.Text = "m6";
      this.m6ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m7ToolStripMenuItem
      // 
      this.m7ToolStripMenuItem.Name = "m7ToolStripMenuItem";
      this.m7ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m7ToolStripMenuItem.Text = "m7";
      this.m7ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m8ToolStripMenuItem
      // 
      this.m8ToolStripMenuItem.Name = "m8ToolStripMenuItem";
      this.m8ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m8ToolStripMenuItem.Text = "m8";
      this.m8ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m9ToolStripMenuItem
      // 
      this.m9ToolStripMenuItem.Name = "m9ToolStripMenuItem";
      this.m9ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m9ToolStripMenuItem.Text = "m9";
      this.m9ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m10ToolStripMenuItem
      // 
      this.m10ToolStripMenuItem.Name = "m10ToolStripMenuItem";
      this.m10ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m10ToolStripMenuItem.Text = "m10";
      this.m10ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m11ToolStripMenuItem
      // 
      this.m11ToolStripMenuItem.Name = "m11ToolStripMenuItem";
      this.m11ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m11ToolStripMenuItem.Text = "m11";
      this.m11ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m12ToolStripMenuItem
      // 
      this.m12ToolStripMenuItem.Name = "m12ToolStripMenuItem";
      this.m12ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m12ToolStripMenuItem.Text = "m12";
      this.m12ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m13ToolStripMenuItem
      // 
      this.m13ToolStripMenuItem.Name = "m13ToolStripMenuItem";
      this.m13ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m13ToolStripMenuItem.Text = "m13";
      this.m13ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m14ToolStripMenuItem
      // 
      this.m14ToolStripMenuItem.Name = "m14ToolStripMenuItem";
      this.m14ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m14ToolStripMenuItem.Text = "m14";
      this.m14ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m15ToolStripMenuItem
      // 
      this.m15ToolStripMenuItem.Name = "m15ToolStripMenuItem";
      this.m15ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m15ToolStripMenuItem.Text = "m15";
      this.m15ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m16ToolStripMenuItem
      // 
      this.m16ToolStripMenuItem.Name = "m16ToolStripMenuItem";
      this.m16ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m16ToolStripMenuItem.Text = "m16";
      this.m16ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // m17ToolStripMenuItem
      // 
      this.m17ToolStripMenuItem.Name = "m17ToolStripMenuItem";
      this.m17ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
      this.m17ToolStripMenuItem.Text = "m17";
      this.m17ToolStripMenuItem.Click += this.표준ToolStripMenuItem_Click;
      // 
      // contextMenuStrip7
      // 
      this.contextMenuStrip7.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.양식1ToolStripMenuItem,
            this.양식2날짜별ToolStripMenuItem});
      this.contextMenuStrip7.Name = "contextMenuStrip7";
      this.contextMenuStrip7.Size = new System.Drawing.Size(155, 48);
      // 
      // 양식1ToolStripMenuItem
      // 
      this.양식1ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.양식1ToolStripMenuItem.Name = "양식1ToolStripMenuItem";
      this.양식1ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
      this.양식1ToolStripMenuItem.Text = "양식1 - 주별";
      this.양식1ToolStripMenuItem.Click += this.양식1ToolStripMenuItem_Click;
      // 
      // 양식2날짜별ToolStripMenuItem
      // 
      this.양식2날짜별ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.양식2날짜별ToolStripMenuItem.Name = "양식2날짜별ToolStripMenuItem";
      this.양식2날짜별ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
      this.양식2날짜별ToolStripMenuItem.Text = "양식2 - 날짜별";
      this.양식2날짜별ToolStripMenuItem.Click += this.양식2날짜별ToolStripMenuItem_Click;
      // 
      // contextMenuStrip8
      // 
      this.contextMenuStrip8.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.바슬즐로구분해서출력ToolStripMenuItem,
            this.통합으로출력ToolStripMenuItem});
      this.contextMenuStrip8.Name = "contextMenuStrip8";
      this.contextMenuStrip8.Size = new System.Drawing.Size(203, 48);
      // 
      // 바슬즐로구분해서출력ToolStripMenuItem
      // 
      this.바슬즐로구분해서출력ToolStripMenuItem.Name = "바슬즐로구분해서출력ToolStripMenuItem";
      this.바슬즐로구분해서출력ToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
      this.바슬즐로구분해서출력ToolStripMenuItem.Text = "바슬즐로 구분해서 출력";
      this.바슬즐로구분해서출력ToolStripMenuItem.Click += this.바슬즐로구분해서출력ToolStripMenuItem_Click;
      // 
      // 통합으로출력ToolStripMenuItem
      // 
      this.통합으로출력ToolStripMenuItem.Name = "통합으로출력ToolStripMenuItem";
      this.통합으로출력ToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
      this.통합으로출력ToolStripMenuItem.Text = "통합으로 출력";
      this.통합으로출력ToolStripMenuItem.Click += this.통합으로출력ToolStripMenuItem_Click;
      // 
      // edjindo
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(1042, 569);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Controls.Add(this.statusStrip1);
      this.DoubleBuffered = true;
      this.Name = "edjindo";
      this.Text = "교과 진도표 설정";
      this.FormClosing += this.edjindo_FormClosing;
      this.FormClosed += this.edjindo_FormClosed;
      this.Load += this.edjindo_Load;
      this.Shown += this.edjindo_Shown;
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
      this.contextMenuStrip2.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.groupBox_gumjung.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_undo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_redo)).EndInit();
      this.groupBox5.ResumeLayout(false);
      this.groupBox4.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.contextMenuStrip1.ResumeLayout(false);
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.contextMenuStrip3.ResumeLayout(false);
      this.contextMenuStrip4.ResumeLayout(false);
      this.contextMenuStrip5.ResumeLayout(false);
      this.contextMenuStrip6.ResumeLayout(false);
      this.contextMenuStrip7.ResumeLayout(false);
      this.contextMenuStrip8.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
