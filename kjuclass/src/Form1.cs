/*
 * A modal message box that builds its whole layout when it loads. The constructor only stores the
 * button count, message, button captions and alignment; OnLoad then places an optional blank
 * picture and a wrapping label, sizes the form to fit them, and lays out one to three centered
 * buttons returning Yes, No and Cancel in that order. The kju_ properties are read only in OnLoad,
 * so callers must set them before ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.kjuclass
{
    /// <summary>
    /// 프로그램 공용 메시지 상자(모달). 버튼 종류 1은 확인 하나(Yes), 2는 예/아니오(Yes/No),
    /// 3은 예/아니오/취소(Yes/No/Cancel)이고 버튼 글자는 호출하는 쪽이 준다.
    /// kju_Parent_location/kju_Parent_size가 있으면 그 폼 가운데에 kju_X_move만큼 옮겨 뜬다.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// Only left and left_justified give left alignment and text_right gives right alignment;
        /// every other member, including the Korean ones, centers the text.
        /// </summary>
        public enum poptext_aligion { center, Center, 가운데, 글자가운데, 가운데_정렬, left, left_justified, text_right }

        /// <summary>
        /// The value 3 reaches the int constructor as the button count, so it gives three buttons.
        /// </summary>
        public enum show_set { cancel예아니 = 3 }

        /// <summary>
        /// 보여줄 그림. 그림 파일은 없고 빈 그림이 자리만 잡는다.
        /// </summary>
        public enum image_selection
        {
            information, Information, information_16, 정보, 간단한확인알림, exclamation_mark, 느낌표, mark, Flag,
            warning, Warning, 경고, 이미지주의, Error, error, error_icon, 처리오류, Fail, Fail_40, bad, 불가능, no, x, 엑스표시,
            Success, Checked, 체크성공, check_orange_profile, 완료_알림_이미지, 완료알림X_알림_이미지, 완료취소X_알림_이미지, Cancel,
            question, question_32, question_mark, Question2, QuestionBlue, select_help_40, 도움말,
            save, save_floppy_64, _convert, 이름, 배경, image6, star, ohyo, 초록비, 쫑긋, 삐짐, 빨간脆하코, 전문_큰_외모티콘_이미지,
            gY31, gY32, gY34
        }

        /// <summary>
        /// Button count; OnLoad clamps it to 1..3, so zero or a negative value shows one button and
        /// anything above 3 shows three.
        /// </summary>
        private int kind;
        private string message;
        private string[] btext;
        private poptext_aligion align;

        public int kju_margin_x { get; set; } = 20;
        public int kju_X_move { get; set; }
        public int kju_button_width { get; set; } = 90;
        public int kju_Formwidth { get; set; } = 300;
        public int kju_Formheight { get; set; } = 80;
        public bool kju_image_view { get; set; }
        public Size kju_image_size { get; set; } = new Size(40, 40);
        public image_selection kju_image { get; set; }
        public Point kju_Parent_location { get; set; }
        public Size kju_Parent_size { get; set; }

        public Form1(int buttons, bool flag, string message, string btn1, string btn2, string btn3, poptext_aligion align = poptext_aligion.center)
        {
            kind = buttons;
            this.message = message;
            btext = new string[] { btn1, btn2, btn3 };
            this.align = align;
            Text = "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // Manual start makes OnLoad do the placement itself, over the parent rectangle or the
            // screen center.
            StartPosition = FormStartPosition.Manual;
        }

        public Form1(show_set buttons, bool flag, string message, string btn1, string btn2, string btn3, poptext_aligion align = poptext_aligion.center)
            : this((int)buttons, flag, message, btn1, btn2, btn3, align)
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            // X of the label. With a picture and margin 20, the picture spans 20..60, so the label
            // starts at 60 + 10 = 70.
            int left = kju_margin_x;
            if (kju_image_view)
            {
                PictureBox pic = new PictureBox { Size = kju_image_size, Location = new Point(kju_margin_x, kju_margin_x), Image = new Bitmap(kju_image_size.Width, kju_image_size.Height) };
                Controls.Add(pic);
                left = pic.Right + kju_margin_x / 2;
            }

            // MaximumSize width 500 with height 0 wraps long text at 500 px while leaving the
            // height free. PreferredSize is then measured before AutoSize is turned off.
            Label label = new Label { AutoSize = true, Text = message, MaximumSize = new Size(500, 0), Location = new Point(left, kju_margin_x) };
            Controls.Add(label);
            Size textsize = label.PreferredSize;

            int count = Math.Max(1, Math.Min(3, kind));
            DialogResult[] results = { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
            // The widest of the minimum width, the label row and the button row wins. With
            // defaults, three buttons need 3*96 + 40 = 328, a 200 px label needs 240, and 300 is
            // the floor, so the width is 328.
            int width = Math.Max(kju_Formwidth, Math.Max(left + textsize.Width + kju_margin_x, count * (kju_button_width + 6) + 2 * kju_margin_x));
            // With the default height 80, a 15 px label and no picture, the body is max(40, 15) +
            // 20 = 60. The buttons sit at 70, and the client height of 110 leaves 12 px under the
            // 28 px buttons.
            int body = Math.Max(kju_Formheight - 40, Math.Max(textsize.Height, kju_image_view ? kju_image_size.Height : 0)) + kju_margin_x;
            // AutoSize is turned off so the label fills the whole body area and TextAlign can
            // center it vertically too.
            label.AutoSize = false;
            label.Size = new Size(width - left - kju_margin_x, body - kju_margin_x);
            label.TextAlign = align == poptext_aligion.left || align == poptext_aligion.left_justified ? ContentAlignment.MiddleLeft
                : align == poptext_aligion.text_right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;

            // Each button takes a 96 px slot (width plus a 6 px gap). At width 328 with three
            // buttons, x = (328 - 288) / 2 = 20.
            int x = (width - count * (kju_button_width + 6)) / 2;
            for (int i = 0; i < count; i++)
            {
                Button b = new Button { Text = btext[i], DialogResult = results[i], Size = new Size(kju_button_width, 28), Location = new Point(x + i * (kju_button_width + 6), body + 10) };
                Controls.Add(b);
                // The first button answers Enter and the last answers Escape; with one button it
                // does both.
                if (i == 0) AcceptButton = b;
                if (i == count - 1) CancelButton = b;
            }
            ClientSize = new Size(width, body + 50);

            // This uses the outer Width and Height as they stand after ClientSize was set. An
            // empty parent size centers the box on the screen, and kju_X_move shifts only the
            // horizontal position.
            if (StartPosition == FormStartPosition.Manual)
            {
                if (kju_Parent_size.IsEmpty) CenterToScreen();
                else Location = new Point(kju_Parent_location.X + (kju_Parent_size.Width - Width) / 2 + kju_X_move,
                    kju_Parent_location.Y + (kju_Parent_size.Height - Height) / 2);
            }
            // Called last, so Load handlers see the finished layout and position.
            base.OnLoad(e);
        }
    }
}
