/*
 * Holds global references used across the app; LGLift is an empty singleton type.
 */
using LG_Tools;
using Rabbit;
using System;
using UnityEngine;

public class LGLift : Singleton<LGLift>{

}

public class LGStatic
{
    /// <summary>
    /// Static fields are set on first use of LGStatic. Objects named AndroidPlugin and
    /// IOSPluginMain must exist by then, or type initialization fails.
    /// </summary>
    public static AndroidPluginMain plugin = GameObject.Find("AndroidPlugin").GetComponent<AndroidPluginMain>();
    public static IOSPluginMain plugin_Ios = GameObject.Find("IOSPluginMain").GetComponent<IOSPluginMain>();
    public static GameObject AVProVideoMediaPlayer;
    public static RabbitMessage msg = new RabbitMessage();
    /// <summary>
    /// Puts the value into a new UserInfo's Tel field and returns what msg.GetUser gives back.
    /// </summary>
    public static UserInfo tts(String value) {
        UserInfo info = new UserInfo();
        info.Tel = value;
        return msg.GetUser(info);
    }
    public static LG_Tools.LGTool lgtool = new LG_Tools.LGTool();

}
