/*
 * Holds shared time values: a global time scale starting at 1 and a server time.
 */
using UnityEngine;
using System;

namespace Frameworks.Tool
{
    public class TimeTool  {

        public static float timeScale = 1;
        /// <summary>
        /// 服务器时间对象
        /// </summary>
        public static DateTime serverTime;
        public static void TimeStampToDateTime(int timeStamp)
        {
        }
    }
}
