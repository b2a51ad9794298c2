/*
 * Blocks input for a set time. InputSleep clears a flag and starts a one-shot timer whose Elapsed
 * handler calls InputWakeUp to set the flag again; callers poll CanInput.
 */
using System.Timers;

namespace Frameworks.Tool
{
    public sealed class AppTool
    {
        private static bool mCanInput = true;
        private static Timer timer;
        private static ElapsedEventHandler ea;

        /// <summary>
        /// 是否可以输入
        /// </summary>
        public static bool CanInput
        {
            get { return mCanInput; }
        }

        /// <summary>
        /// 让点击睡眠下多久
        /// </summary>
        /// <param name="duration">睡眠时间(单位为秒)</param>
        public static void InputSleep(float duration = 0.3f)
        {
            mCanInput = false;            

            // The timer is created once and reused, so the handler is attached only once.
            if (timer==null)
            {
                timer = new Timer();
                timer.AutoReset = false;

                timer.Elapsed += timer_Elapsed;
            }            
            // Converts seconds to milliseconds, e.g. 0.3 becomes 300, and a zero or negative
            // duration makes Interval throw. Stop followed by Start restarts the countdown if a
            // sleep is already running.
            timer.Interval = duration * 1000;
            timer.Stop();
            timer.Start();
        }

        /// <summary>
        /// System.Timers raises Elapsed on a thread-pool thread, not on Unity's main thread.
        /// </summary>
        static void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            InputWakeUp();
        }

        /// <summary>
        /// 让点击唤醒
        /// </summary>
        public static void InputWakeUp()
        {
            mCanInput = true;
            if (timer != null) timer.Stop();
        }


    }

}
