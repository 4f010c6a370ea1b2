/*
 * Forwards each of the eight button images to the property of the same name in
 * gosisupun.Properties.Resources, so this assembly and edjindo2_form2 draw those images without
 * any resource in this class. Each getter reads the gosisupun property again on every access.
 */
using System.Drawing;

namespace dravalio.schoolmaster.edjindo2_form.Properties
{
    /// <summary>
    /// 되돌리기·다시실행 단추 그림. gosisupun의 것과 같은 빈 그림(imag/blue17_*.png)이다. 창체 진도표(edjindo2_form2)도 이것을 쓴다.
    /// </summary>
    internal static class Resources
    {
        internal static Image blue17_back => gosisupun.Properties.Resources.blue17_back;
        internal static Image blue17_back_b7 => gosisupun.Properties.Resources.blue17_back_b7;
        internal static Image blue17_back_c => gosisupun.Properties.Resources.blue17_back_c;
        internal static Image blue17_back_m => gosisupun.Properties.Resources.blue17_back_m;
        internal static Image blue17_next => gosisupun.Properties.Resources.blue17_next;
        internal static Image blue17_next_b7 => gosisupun.Properties.Resources.blue17_next_b7;
        internal static Image blue17_next_c => gosisupun.Properties.Resources.blue17_next_c;
        internal static Image blue17_next_m => gosisupun.Properties.Resources.blue17_next_m;
    }
}
