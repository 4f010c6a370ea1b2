namespace dravalio.schoolmaster.edjindo2_form2
{
    /// <summary>
    /// 알림 상자(세 줄의 글, 제목, 폭, 단추 수와 단추 글자; Yes, No, Cancel). gosisupun.popup3과 같은 상자다.
    /// </summary>
    public class popup_1 : gosisupun.popup3
    {
        public popup_1(string text1, string text2, string text3, string title, int width, int buttons, string yes, string no, string cancel)
            : base(text1, text2, text3, title, width, buttons, yes, no, cancel)
        {
        }
    }
}
