using System.Drawing;

namespace dravalio.schoolmaster.gosisupun.Properties
{
    /// <summary>
    /// 되돌리기·다시실행 단추 그림(보통, 쓸 수 없음 _b7, 누름 _c, 올라감 _m). 그림 파일 imag/blue17_*.png는 빈 그림이다.
    /// </summary>
    internal static class Resources
    {
        private static Image image(string name)
        {
            return new Bitmap("imag/" + name + ".png");
        }

        internal static Image blue17_back => image("blue17_back");
        internal static Image blue17_back_b7 => image("blue17_back_b7");
        internal static Image blue17_back_c => image("blue17_back_c");
        internal static Image blue17_back_m => image("blue17_back_m");
        internal static Image blue17_next => image("blue17_next");
        internal static Image blue17_next_b7 => image("blue17_next_b7");
        internal static Image blue17_next_c => image("blue17_next_c");
        internal static Image blue17_next_m => image("blue17_next_m");
    }
}
