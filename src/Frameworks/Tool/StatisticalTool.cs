/*
 * Counts how often each UI object is enabled and for how long. Each enable bumps the count in a
 * static per-name record and notes the time, each disable adds the elapsed time, and Log prints
 * every record.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Frameworks.Tool
{
    public sealed class StatisticalTool : MonoBehaviour
    {
        /// <summary>
        /// Keyed by GameObject name, so objects that share a name share one record.
        /// </summary>
        private static Dictionary<string, StatisticalInfo> infoDict = new Dictionary<string, StatisticalInfo>();
        private StatisticalInfo info;
        private float enableTime;

        private void OnEnable()
        {
            if (!infoDict.ContainsKey(gameObject.name))
            {
                infoDict.Add(gameObject.name, new StatisticalInfo());
            }

            info = infoDict[gameObject.name];
            ++info.count;
            enableTime = Time.time;
        }

        private void OnDisable()
        {
            // Uses scaled Time.time; e.g. enabled at 10.0 and disabled at 13.5 adds 3.5.
            info.time += Time.time - enableTime;
        }

        /// <summary>
        /// 打印UI统计数据
        /// </summary>
        public static void Log()
        {
            foreach (var item in infoDict)
            {
                Debug.Log("UI：" + item.Key + "，打开次数：" + item.Value.count + "，打开总时长：" + item.Value.time);
            }
        }
    }

    class StatisticalInfo
    {
        public int count;
        public float time;
    }
}
