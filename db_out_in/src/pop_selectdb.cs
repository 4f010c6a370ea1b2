/*
 * Lists the files unpacked in dir, except usd.ini, as checkboxes under a heading that says whose
 * data it is and whether it is from another year. When the dialog closes with OK, each checked
 * file plus usd.ini is copied into both the working folder and Userdir, and then a message reports
 * success or failure. The flag properties must be set before the form loads, because OnLoad reads
 * them to build the heading and the first check marks. The parent's point and size center this
 * dialog at load and also place the result message.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.db_out_in
{
    /// <summary>
    /// 불러온 자료 파일(폴더 dir에 풀린 파일들) 가운데 가져올 자료를 고르는 창. 불러오기를 누르면 고른 파일과
    /// 사용자 정보(usd.ini)를 작업 폴더와 사용자 폴더(Userdir)에 복사한다. 다른 사용자의 자료이면 학생 명단이 든
    /// 파일(bname.mdb, gipil.mdb)은 처음에 고르지 않은 채로 보인다.
    /// </summary>
    public class pop_selectdb : Form
    {
        /// <summary>
        /// The folder whose files are listed and from which they are copied. The list keeps only
        /// bare file names, which are joined back to this folder when copying.
        /// </summary>
        private readonly string dir;
        private readonly Point pr_point;
        private readonly Size pr_size;
        private readonly CheckedListBox list = new CheckedListBox { CheckOnClick = true, Location = new Point(12, 40), Size = new Size(300, 180) };

        public bool Isadmin_db { get; set; }
        public bool Notsame_year { get; set; }
        public bool Different_user { get; set; }
        public string Userdir { get; set; }
        public bool Ee_different_year { get; set; }

        public pop_selectdb(string dir, Point p_location, Size p_size)
        {
            this.dir = dir;
            pr_point = p_location;
            pr_size = p_size;
            Text = "불러올 자료 선택";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // An empty parent size means no parent frame was given, so the dialog centers on
            // screen. Otherwise OnLoad works out the location from the parent's bounds.
            StartPosition = pr_size.IsEmpty ? FormStartPosition.CenterScreen : FormStartPosition.Manual;
            ClientSize = new Size(324, 270);
            Button ok = new Button { Text = "불러오기", DialogResult = DialogResult.OK, Location = new Point(72, 230), Size = new Size(87, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(165, 230), Size = new Size(87, 28) };
            Controls.AddRange(new Control[] { list, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Isadmin_db takes precedence over Different_user. Example: Different_user and
            // Notsame_year set, Isadmin_db not set, gives kind "다른 사용자의 다른 학년 ".
            string kind = Isadmin_db ? "교육과정담당자의 " : Different_user ? "다른 사용자의 " : "";
            if (Notsame_year | Ee_different_year) { kind += "다른 학년 "; }
            Controls.Add(new Label { Text = "불러온 " + kind + "자료에서 가져올 파일을 고르세요.", Location = new Point(12, 12), AutoSize = true });
            foreach (string f in Directory.GetFiles(dir).Select(Path.GetFileName).Where(f => f != "usd.ini").OrderBy(f => f))
            {
                // Each file starts checked, except bname.mdb and gipil.mdb when Different_user is
                // set. The list is sorted by name.
                list.Items.Add(f, !(Different_user && (f == "bname.mdb" || f == "gipil.mdb")));
            }
            if (StartPosition == FormStartPosition.Manual)
            {
                // Centers the dialog on the parent's frame. Example: parent at (100, 50) with size
                // 800×600, dialog Width 340 and Height 310, gives location (330, 195).
                Location = new Point(pr_point.X + (pr_size.Width - Width) / 2, pr_point.Y + (pr_size.Height - Height) / 2);
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// 불러오기로 닫을 때 고른 파일을 복사하고 결과를 알린다.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Closing with Cancel or the close box copies nothing and shows no message.
            if (DialogResult != DialogResult.OK) { return; }
            string message = "선택한 자료를 불러왔습니다.";
            kjuclass.Form1.image_selection icon = kjuclass.Form1.image_selection.완료_알림_이미지;
            try
            {
                // CreateDirectory makes any missing folders and does nothing if Userdir already
                // exists.
                string user = Userdir.Replace('\\', '/');
                Directory.CreateDirectory(user);
                // usd.ini is always copied even though it is never listed. Each file first
                // overwrites the copy under its bare name in the current directory, then the copy
                // in Userdir.
                foreach (string f in list.CheckedItems.Cast<string>().Concat(new[] { "usd.ini" }))
                {
                    File.Copy(Path.Combine(dir, f), f, true);
                    File.Copy(Path.Combine(dir, f), Path.Combine(user, f), true);
                }
            }
            catch
            {
                // An exception from any single copy switches to the failure message and icon.
                // Files copied before that point stay where they were written.
                message = "자료를 불러오는 데 실패했습니다!";
                icon = kjuclass.Form1.image_selection.완료취소X_알림_이미지;
            }
            kjuclass.Form1 fcc = new kjuclass.Form1(1, true, message, "확 인", "아니오", "취소", kjuclass.Form1.poptext_aligion.가운데);
            fcc.kju_margin_x = 20; fcc.kju_image_view = true; fcc.kju_image_size = new Size(40, 40);
            fcc.kju_image = icon; fcc.kju_Parent_location = pr_point; fcc.kju_Parent_size = pr_size; fcc.kju_X_move = -10;
            fcc.ShowDialog();
            fcc.Dispose();
        }
    }
}
