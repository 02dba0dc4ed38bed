/*
 * Shows a standard WinForms message box that closes itself after a timeout. Each Show overload
 * stores the caption in a shared static field and starts a one-shot WinForms timer. It then blocks
 * in MessageBox.Show. When the timer ticks during the modal loop, the top-level window whose title
 * equals that caption is found and sent a close message. Because the caption lives in one static
 * field, a later Show call overwrites it, so an earlier timer's tick searches for the newest
 * caption.
 */
using System.Windows.Forms;
using System;
using System.Runtime.InteropServices;

namespace Notion.ProductionTools
{
    public class MessageBoxTimeOut
    {
        //导入动态链接库
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Caption of the most recently shown box; KillMessageBox reads it to find the window by
        /// title, and every pending timer shares it.
        /// </summary>
        private static string _caption;
        //发送关闭消息的消息常量
        private const int WM_CLOSE = 0x10;

        public MessageBoxTimeOut()
        {
        }
        /// <summary>
        /// 显示自动关闭的信息框
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <param name="timeout"></param>
        public static void Show(string text, string caption, int timeout)
        {
            // The caption must be stored before the timer starts and before the blocking
            // MessageBox.Show, because the tick handler reads this field once the modal loop
            // begins pumping messages.
            _caption = caption;
            //超时定时器
            StartTimer(timeout);
            // MessageBox.Show blocks until the box closes, yet the WinForms timer still ticks
            // because the modal box keeps pumping the thread's messages.
            MessageBox.Show(text, caption);
        }
        /// <summary>
        /// 显示带有按钮的信息框，不过按钮失去作用。
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <param name="timeout"></param>
        /// <param name="buttons"></param>
        public static void Show(string text, string caption, int timeout, MessageBoxButtons buttons)
        {
            _caption = caption;
            //超时定时器
            StartTimer(timeout);
            MessageBox.Show(text, caption, buttons);
        }

        /// <summary>
        /// 显示带有图标的信息框，不过图标失去作用
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <param name="timeout"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <param name="btn"></param>
        /// <param name="opt"></param>
        /// <returns></returns>
        public static DialogResult Show(string text, string caption, int timeout,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton btn, MessageBoxOptions opt)
        {
            _caption = caption;
            //超时定时器
            StartTimer(timeout);
            // Returns the dialog result whether the user answered or the timer posted the close.
            return MessageBox.Show(text, caption, buttons, icon, btn, opt);
        }




        /// <summary>
        /// The owner overloads follow the same order: store the caption, start the timer, then show
        /// modally over the owner.
        /// </summary>
        public static void Show(IWin32Window owner, string text, string caption, int timeout)
        {
            _caption = caption;
            //超时定时器
            StartTimer(timeout);
            MessageBox.Show(owner, text, caption);
        }

        public static void Show(IWin32Window owner, string text, string caption, int timeout, MessageBoxButtons buttons)
        {
            _caption = caption;
            //超时定时器
            StartTimer(timeout);
            MessageBox.Show(owner, text, caption, buttons);
        }

        public static void Show(IWin32Window owner, string text, string caption, int timeout, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            _caption = caption;
            //超时定时器
            StartTimer(timeout);
            MessageBox.Show(owner, text, caption, buttons, icon);
        }
        


        //定时器
        private static void StartTimer(int interval)
        {
            // A WinForms timer raises Tick on the thread that created it, which is the UI thread
            // about to enter the modal box. The interval is in milliseconds, so 3000 closes the
            // box after about three seconds, and a value below 1 is rejected by Interval.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = interval;
            timer.Tick += new EventHandler(Timer_Tick);
            timer.Enabled = true;

        }

        /// <summary>
        /// Runs as a one-shot: it closes the box, then disables the timer that fired so it does not
        /// tick again.
        /// </summary>
        private static void Timer_Tick(object sender, EventArgs e)
        {
            KillMessageBox();
            //使定时器Enabled = false
            ((System.Windows.Forms.Timer)sender).Enabled = false;
        }

        private static void KillMessageBox()
        {
            //关闭MessageBox
            //寻找和MessageBox的Caption一样的窗体  

            IntPtr ptr = FindWindow(null, _caption);

            // FindWindow with a null class matches any top-level window whose title equals the
            // caption exactly. IntPtr.Zero means none was found, for example because the user
            // already closed the box, so nothing is posted.
            if (ptr != IntPtr.Zero)
            {
                // PostMessage queues WM_CLOSE without waiting, and it targets the first window
                // found with that title, which need not be this message box.
                PostMessage(ptr, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }


    }
}
