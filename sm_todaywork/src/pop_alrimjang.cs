/*
 * Shows a notice document in an HWP editor control inside a popup form, and hands the document
 * back to the caller as a string. The caller sets Ee_hwp and Ee_jj before showing the form. On
 * Load the string is loaded into the control, and Ee_jj picks the mode: "1" is editing with a
 * toolbar, "2" is printing and shows only the print button, and any other value just maximizes the
 * form. The caller reads the result from Ee_hwp, and Ee_changed says whether to use it. The save
 * button, the reset button and the closing handler are what set them.
 */
using System;
using System.IO;
using System.Data.OleDb;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using dravalio.schoolmaster.kjuclass;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.sm_todaywork
{
	public class pop_alrimjang : System.Windows.Forms.Form
	{
		private AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl1;

		/// <summary>
		/// The document as the text returned by GetTextFile("HWP", ""). On Load it is fed back
		/// through SetTextFile.
		/// </summary>
		private string ee_hwp="";

		/// <summary>
		/// True when ee_hwp holds content the caller should take. The save button, the reset
		/// button, a Yes on close, or a modified close in "" mode set it.
		/// </summary>
		private bool ee_changed=false;

		/// <summary>
		/// Mode selector checked on Load and on closing: "1" edit, "2" print, anything else view.
		/// </summary>
		private string ee_jj="";


		public string Ee_hwp
		{
			get
			{
				return ee_hwp;
			}
			set
			{
				ee_hwp = value;
			}
		}

		public bool Ee_changed
		{
			get
			{
				return ee_changed;
			}
			set
			{
				ee_changed = value;
			}
		}

		private string modulename = "FilePathCheckerModuleExample_sm";

		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;


		public string Ee_jj
		{
			get
			{
				return ee_jj;
			}
			set
			{
				ee_jj = value;
			}
		}
		private System.Windows.Forms.Button button_print;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.ComponentModel.IContainer components;

		private bool alrim_db=false;

		/// <summary>
		/// Set only by the save button, so that FormClosing skips the save prompt after an explicit
		/// save.
		/// </summary>
		private bool closeok = false;
		/// <summary>
		/// Set after a file is loaded, so the close prompt appears even when IsModified reports no
		/// change.
		/// </summary>
		private bool load_file=false;

		public pop_alrimjang()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			// Relative path, resolved against the process working directory; throws if the file is
			// absent.
			Icon = new Icon("smico6.i");

			// Done in the constructor so the module is registered before Load saves through the
			// control.
			axHwpCtrl1.RegisterModule("FilePathCheckDLL",modulename); 
		}

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pop_alrimjang));
			this.axHwpCtrl1 = new AxHWPCONTROLLib.AxHwpCtrl();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button_print = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.axHwpCtrl1)).BeginInit();
			this.SuspendLayout();
			// 
			// axHwpCtrl1
			// 
			this.axHwpCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axHwpCtrl1.Enabled = true;
			this.axHwpCtrl1.Location = new System.Drawing.Point(0, 0);
			this.axHwpCtrl1.Margin = new System.Windows.Forms.Padding(0);
			this.axHwpCtrl1.Name = "axHwpCtrl1";
			this.axHwpCtrl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axHwpCtrl1.OcxState")));
			this.axHwpCtrl1.Size = new System.Drawing.Size(874, 541);
			this.axHwpCtrl1.TabIndex = 5;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(6, 4);
			this.button1.Margin = new System.Windows.Forms.Padding(1);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(69, 22);
			this.button1.TabIndex = 6;
			this.button1.Text = "저장";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(108, 4);
			this.button2.Margin = new System.Windows.Forms.Padding(1);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(82, 22);
			this.button2.TabIndex = 7;
			this.button2.Text = "기본값 복귀";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button_print
			// 
			this.button_print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button_print.BackColor = System.Drawing.Color.Crimson;
			this.button_print.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button_print.ForeColor = System.Drawing.Color.White;
			this.button_print.Location = new System.Drawing.Point(800, 4);
			this.button_print.Margin = new System.Windows.Forms.Padding(1);
			this.button_print.Name = "button_print";
			this.button_print.Size = new System.Drawing.Size(64, 22);
			this.button_print.TabIndex = 8;
			this.button_print.Text = "출력";
			this.button_print.UseVisualStyleBackColor = false;
			this.button_print.Visible = false;
			this.button_print.Click += new System.EventHandler(this.button_print_Click);
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(197, 4);
			this.button3.Margin = new System.Windows.Forms.Padding(1);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(91, 22);
			this.button3.TabIndex = 9;
			this.button3.Text = "파일 불러오기";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(294, 4);
			this.button4.Margin = new System.Windows.Forms.Padding(1);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(105, 22);
			this.button4.TabIndex = 10;
			this.button4.Text = "파일로 저장하기";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// pop_alrimjang
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(874, 541);
			this.Controls.Add(this.axHwpCtrl1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button_print);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button3);
			this.Name = "pop_alrimjang";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "알림장";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.pop_alrimjang_FormClosing);
			this.Load += new System.EventHandler(this.pop_alrimjang_Load);
			((System.ComponentModel.ISupportInitialize)(this.axHwpCtrl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void pop_alrimjang_Load(object sender, System.EventArgs e)
		{

			set_tooltip();

			set_hwpctrl_ini();

			// Loaded before the mode setup, so print mode's Paste goes into the loaded document.
			alrim_db = load_hwp_from_base64(ee_hwp);

			// Any value other than "1" or "2", including "", falls to the maximized view.
			if(ee_jj=="1")
			{
				set_editmode();
			}
			else if(ee_jj=="2")
			{
				set_printmode();
			}
			else
			{
				WindowState = FormWindowState.Maximized;
			}


		}

		void set_tooltip()
		{
			toolTip1.SetToolTip(this.button2, "스쿨마스터에서 제공한 기본값으로 복귀합니다.");
			toolTip1.SetToolTip(this.button3, "한글파일을 불러올 수 있습니다.");
			toolTip1.SetToolTip(this.button4, "현재 작업중인 내용을 다른 한글파일로 저장합니다.");

		}

		/// <summary>
		/// Hides all four editing buttons and leaves a 34-pixel strip for the print button: 34 +
		/// 507 = 541, the client height.
		/// </summary>
		void set_printmode()
		{

			button_print.Visible = true;
			this.button1.Visible = this.button2.Visible = this.button3.Visible = this.button4.Visible = false;
			axHwpCtrl1.Size = new Size(873, 507);
			axHwpCtrl1.Location = new Point(0, 34);

			// Runs the control's Paste action after the document was loaded in Load, so the paste
			// lands in that document.
			axHwpCtrl1.Run("Paste");
		}

		/// <summary>
		/// Same layout as print mode, but the save, reset, load and export buttons stay visible in
		/// the top strip.
		/// </summary>
		void set_editmode()
		{
			this.Text = "알림장 원본 수정";
			sethwptoolbar();
			axHwpCtrl1.Size = new Size(873, 507);
			axHwpCtrl1.Location = new Point(0, 34);
			
		}

		/// <summary>
		/// Configures toolbar 0 with a comma-separated list of HWP action names, then shows it.
		/// </summary>
		void sethwptoolbar()
		{
			axHwpCtrl1.SetToolBar(-1, "TOOLBAR_MENU");
			axHwpCtrl1.SetToolBar(0,"Undo, Redo, FilePreview, Print, Separator, StyleCombo, CharShapeLanguage, CharShapeTypeFace, CharShapeHeight, CharShapeBold, CharShapeItalic, CharShapeUnderline, ParagraphShapeAlignJustify, ParagraphShapeAlignLeft, ParagraphShapeAlignCenter, ParagraphShapeAlignRight, Separator,ParaShapeLineSpacing, ParagraphShapeDecreaseLeftMargin, ParagraphShapeIncreaseLeftMargin, Separator, PictureInsertDialog, FindDlg, ViewProperties, PageSetup, ViewZoom, BreakPage"); 
			axHwpCtrl1.SetToolBar(-1, "TOOLBAR_TABLE");
			axHwpCtrl1.SetToolBar(-1, "TOOLBAR_DRAW");
			axHwpCtrl1.ShowToolBar(1);
		}
		void sethwptoolbar1()
		{
			axHwpCtrl1.SetToolBar(0,"FilePreview, Print, Separator, Undo, Redo, Separator, StyleCombo, CharShapeLanguage, CharShapeTypeFace, CharShapeHeight, CharShapeBold, CharShapeItalic, CharShapeUnderline, ParagraphShapeAlignJustify, ParagraphShapeAlignLeft, ParagraphShapeAlignCenter, ParagraphShapeAlignRight, Separator,ParaShapeLineSpacing, ParagraphShapeDecreaseLeftMargin, ParagraphShapeIncreaseLeftMargin, Separator, SpellingCheck, FindDlg, ViewProperties, PageSetup, ViewZoom, TableCreate, InsertFile"); 
			axHwpCtrl1.ShowToolBar(1);
		}


		void set_hwpctrl_ini()
		{


		}
		

		/// <summary>
		/// Loads nn as HWP text into the control, writes a copy to bin\alrim_bin2 under the working
		/// directory, and reports true regardless.
		/// </summary>
		bool load_hwp_from_base64(string nn)
		{
			
			axHwpCtrl1.SetTextFile(nn, "HWP", "");
			axHwpCtrl1.SaveAs("bin\\alrim_bin2");
			return true;
		}

		/// <summary>
		/// Only modes "1" and "" are handled; in print mode the form closes without touching ee_hwp
		/// or ee_changed.
		/// </summary>
		private void pop_alrimjang_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if(ee_jj=="1")
			{
				// After the save button, closeok is true and load_file is false, so no prompt.
				// After a file load, load_file forces the prompt. Otherwise it prompts only when
				// IsModified is nonzero.
				if((closeok==false || load_file==true) && (axHwpCtrl1.IsModified != 0 || load_file==true))
				{
					kjuclass.Form1 fm = new kjuclass.Form1 (3,true," 변경된 내용을 저장하시겠습니까?  ","예","아니오","취소",kjuclass.Form1.poptext_aligion.Center)
						{kju_margin_x= 20, kju_image_view= true, kju_image_size = new Size(40,40), kju_image = kjuclass.Form1.image_selection.image6, kju_Parent_location = this.TopLevelControl.Location,kju_Parent_size= this.TopLevelControl.Size, kju_X_move= -10 };
					DialogResult dlg = fm.ShowDialog();
					if(dlg ==  DialogResult.Yes)
					{
						ee_changed = true;
						ee_hwp = axHwpCtrl1.GetTextFile("HWP", "").ToString() ;

					}
					else if(dlg ==  DialogResult.No)
					{
						// No also clears a true value set earlier by the reset button, so a reset
						// without a save is not handed back.
						ee_changed = false;
					}
					else if(dlg ==  DialogResult.Cancel)
					{
						// Cancel keeps the form open, and ee_hwp keeps its previous value.
						e.Cancel = true;
					}
					fm.Dispose();

				}
				
			}
			else if(ee_jj=="")
			{
				// In "" mode changes are captured silently, without asking.
				if(axHwpCtrl1.IsModified != 0)
				{
					ee_changed = true;
					ee_hwp = axHwpCtrl1.GetTextFile("HWP", "").ToString() ;

				}

			}
		}

		/// <summary>
		/// Reads nn from the first row of table ww with sno = 2 in gaesung.mdb and loads it into
		/// the control. With no row, ee_hwp keeps its old value, which is then reloaded.
		/// </summary>
		private void load_ww2()
		{
			OleDbConnection objConn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gaesung.mdb");
			objConn.Open();
			OleDbCommand cmd = new OleDbCommand("Select nn From ww Where sno = 2", objConn);
			OleDbDataReader nd = cmd.ExecuteReader();
			while(nd.Read())
			{
				ee_hwp = nd[0].ToString();
				break;
			}
			nd.Close();
			objConn.Close();

			axHwpCtrl1.SetTextFile(ee_hwp,"HWP", "");



		}

		

		/// <summary>
		/// closeok = true and load_file = false make the following Close skip the prompt in
		/// FormClosing.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			Ee_changed = true;
			ee_hwp =  axHwpCtrl1.GetTextFile("HWP", "").ToString() ;;
			
			closeok= true;
			load_file = false;
			Close();

		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			
			kjuclass.Form1 fm = new kjuclass.Form1 (2,true,"알림장 원본을 기본값으로 되돌릴까요?","예","아니오","취소",kjuclass.Form1.poptext_aligion.Center)
				{kju_margin_x= 20, kju_image_view= true, kju_image_size = new Size(40,40), kju_image = kjuclass.Form1.image_selection.image6, kju_Parent_location = this.TopLevelControl.Location,kju_Parent_size= this.TopLevelControl.Size, kju_X_move= -10 };
			DialogResult dlg = fm.ShowDialog();

			// Only Yes falls through to load the default document and capture it into ee_hwp.
			switch(dlg)
			{
				case DialogResult.Yes:
				{
					break;
				}
				case DialogResult.No:
				{
					return;
				}
				case DialogResult.Cancel:
				{
					return;
				}
			}
			fm.Dispose();
			
			load_ww2();

			ee_changed = true;
			ee_hwp = axHwpCtrl1.GetTextFile("HWP", "").ToString() ;
			
		}

		private void button_print_Click(object sender, System.EventArgs e)
		{
			axHwpCtrl1.PrintDocument();
		}

		/// <summary>
		/// CurrentDirectory is restored in finally because the form relies on relative paths such
		/// as bin\ and gaesung.mdb. An exception from the dialog is swallowed, leaving file1 empty,
		/// so nothing loads.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			
			string currentpath = Environment.CurrentDirectory;
			
			string file1 ="";
			try
			{
				OpenFileDialog ofd =  new OpenFileDialog();
				ofd.Title = "파일 선택";
				ofd.Filter = "*.hwp|*.hwp";
				ofd.FileName = "";
				if( ofd.ShowDialog() ==  DialogResult.OK)
				{
					file1 = ofd.FileName;
				}
			}
			catch
			{}
			finally
			{
				Environment.CurrentDirectory = currentpath;
			}
			if(file1=="")
			{
				return;
			}
			axHwpCtrl1.Clear(1);

			open_hwpfile_copy(file1);
			load_file = true;
		}

		/// <summary>
		/// Nothing is written if the dialog is cancelled. The working directory is restored as in
		/// button3_Click.
		/// </summary>
		private void button4_Click(object sender, System.EventArgs e)
		{
			string currentpath = Environment.CurrentDirectory;
			try
			{
				SaveFileDialog sfd = new SaveFileDialog();
				sfd.Title ="스쿨마스터 알림장 파일로 저장하기";
				sfd.Filter =  "*.hwp|*.hwp";
				sfd.FileName = "스쿨마스터알림장.hwp";
				string file1 ="";

				if(sfd.ShowDialog() ==  DialogResult.OK)
				{
					file1 = sfd.FileName;
				}
				if(file1!="")
				{
					axHwpCtrl1.SaveAs(file1, "HWP", "lock:FALES;export" );
				}
			}
			finally
			{
				Environment.CurrentDirectory = currentpath;
			}
		}

		/// <summary>
		/// Copies the chosen file into bin under a timestamp name and opens the copy; any exception
		/// returns false. Parts are not zero-padded: month 3, day 5, 14:07:09.045 gives
		/// "bin/alrim35147945".
		/// </summary>
		bool open_hwpfile_copy(string file1)
		{
			try
			{
				DateTime dt2 = DateTime.Now;
				string dt3 = dt2.Month.ToString() +  dt2.Day.ToString() + dt2.Hour.ToString() +  dt2.Minute.ToString() + dt2.Second.ToString() + dt2.Millisecond.ToString();
				string file2 = "bin/alrim" + dt3;

				File.Copy(file1, file2, true);

				return axHwpCtrl1.Open(file2);
			}
			catch
			{
				return false;}

		}
	}
}
