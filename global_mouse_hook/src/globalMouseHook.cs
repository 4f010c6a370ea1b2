// Stand-in for the Win32 low-level mouse hook (WH_MOUSE_LL through user32) that this class wraps: no such hook
// exists here. hook() and unhook() only keep is_mouse_hooking; ButtonDown is never raised.
using System.Windows.Forms;

namespace global_mouse_hook
{
    public class globalMouseHook
    {
#pragma warning disable 67
        public event MouseEventHandler ButtonDown;
#pragma warning restore 67

        public bool is_mouse_hooking { get; private set; }

        public void hook()
        {
            is_mouse_hooking = true;
        }

        public void unhook()
        {
            is_mouse_hooking = false;
        }
    }
}
