// Stand-in for the app's Android Java plugin (com.cydatix.rennenia.AndroidDirectCall), called through
// AndroidJavaClass.CallStatic. Replies go back as UnitySendMessage("AndroidPlugin", "OnAndroidMessage",
// "TAG:content"), delivered on the next frame. Payment is a billing stand-in and never succeeds; the
// SMS code is written to standard output; the picked image is the one the host was given.
using System;
using System.Collections.Generic;
using System.IO;
using com.unity3d.player;
using UnityEngine;

namespace com.cydatix.rennenia
{
    public static class AndroidDirectCall
    {
        const int ChannelAlipay = 101;
        const int ChannelWeixin = 102;

        static readonly Dictionary<string, string> s_Codes = new Dictionary<string, string>();
        static readonly System.Random s_Random = new System.Random();

        /// <summary>Host hook: the image file the device's camera or gallery returns next (used once).</summary>
        public static string NextImage;

        static void Reply(string tag, string content)
        {
            UnityPlayer.UnitySendMessage("AndroidPlugin", "OnAndroidMessage", tag + ":" + content);
        }

        /// <summary>Starts a payment: always answers unpaid.</summary>
        public static void DoPay(int channel, string orderInfo)
        {
            Debug.Log("AndroidDirectCall: DoPay channel " + channel);
            if (channel == ChannelAlipay) Reply("PAY", "alipay_fail");
            else if (channel == ChannelWeixin) Reply("PAY", "wxpay_fail");
            else Debug.LogError("AndroidDirectCall: unknown pay channel " + channel);
        }

        /// <summary>Sends a new 4-digit code to the phone (printed as "SMS to phone: code").</summary>
        public static void GetVerificationCode(string phone)
        {
            string code;
            lock (s_Random) code = s_Random.Next(0, 10000).ToString("D4");
            s_Codes[phone ?? ""] = code;
            Console.WriteLine("SMS to " + phone + ": " + code);
            Reply("VERIFY", "get_verification_code");
        }

        /// <summary>Checks "phone:code" against the code last sent to that phone.</summary>
        public static void SubmitVerificationCode(string phoneAndCode)
        {
            string s = phoneAndCode ?? "";
            int colon = s.LastIndexOf(':');
            string phone = colon < 0 ? s : s.Substring(0, colon);
            string code = colon < 0 ? "" : s.Substring(colon + 1);
            bool ok = code.Length > 0 && s_Codes.TryGetValue(phone, out string sent) && sent == code;
            Reply("VERIFY", ok ? "submit_verification_code_ok" : "get_verification_code_err");
        }

        /// <summary>Lets the user take ("camera") or choose ("gallery") an image: the host's NextImage is copied
        /// into persistentDataPath and its file name sent back; with none given, the user cancelled.</summary>
        public static void GetImagePick(string source)
        {
            string image = NextImage;
            NextImage = null;
            if (string.IsNullOrEmpty(image))
            {
                Debug.Log("AndroidDirectCall: GetImagePick (" + source + "): the user cancelled");
                return;
            }
            if (!File.Exists(image))
            {
                Debug.LogError("AndroidDirectCall: GetImagePick: no file " + image);
                return;
            }
            string name = "pick_" + Guid.NewGuid().ToString("N") + Path.GetExtension(image).Replace(":", "");
            File.Copy(image, Path.Combine(Application.persistentDataPath, name), true);
            Reply("IMGPICK", name);
        }
    }
}
