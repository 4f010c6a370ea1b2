/*
 * Shows every string in Subarr as a checked item in a fixed dialog, and Subarr_done reports the
 * items that are still checked. Subarr must be filled before the form loads, because OnLoad copies
 * it into the list only once and later changes to it are not shown.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.db_out_in
{
    /// <summary>
    /// 불러올 교과의견 표(과목)를 고르는 창. Subarr의 표가 모두 골라진 채로 보이고, Subarr_done이 고른 표들이다.
    /// </summary>
    public class pop_select_subj : Form
    {
        private readonly CheckedListBox list = new CheckedListBox { CheckOnClick = true, Location = new Point(12, 40), Size = new Size(260, 200) };

        public List<string> Subarr { get; set; } = new List<string>();

        /// <summary>
        /// A new list is built from CheckedItems on each read, so it reflects any items the user
        /// unchecked. If every item is left checked, the result holds the same strings as Subarr,
        /// in the same order.
        /// </summary>
        public List<string> Subarr_done
        {
            get { return list.CheckedItems.Cast<string>().ToList(); }
        }

        public pop_select_subj()
        {
            Text = "불러올 과목 선택";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(284, 290);
            Button ok = new Button { Text = "확 인", DialogResult = DialogResult.OK, Location = new Point(50, 250), Size = new Size(87, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(145, 250), Size = new Size(87, 28) };
            Controls.AddRange(new Control[] { new Label { Text = "불러올 과목을 고르세요.", Location = new Point(12, 12), AutoSize = true }, list, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // Passing true adds each item already checked. A string that appears twice in Subarr
            // shows up as two separate items.
            foreach (string s in Subarr) { list.Items.Add(s, true); }
            base.OnLoad(e);
        }
    }
}
