namespace dravalio.schoolmaster.gosisupun
{
    /// <summary>
    /// 알림 상자: 세 줄의 글, 제목, 폭, 단추 수(1 확인, 2 예/아니오, 3 예/아니오/취소)와 단추 글자.
    /// 돌려주는 값은 Yes, No, Cancel이다. 공용 알림 상자(kjuclass.Form1)로 그린다.
    /// </summary>
    public class popup3 : kjuclass.Form1
    {
        public popup3(string text1, string text2, string text3, string title, int width, int buttons, string yes, string no, string cancel)
            : base(buttons, true, string.Join("\r\n", new[] { text1, text2, text3 }).Trim(), yes, no, cancel)
        {
            Text = title;
            kju_Formwidth = width;
        }
    }
}
