/*
 * Bridges Unity code and an Android Java class: outgoing requests for payment, SMS verification
 * codes and image picking are sent as static Java calls, and replies come back as one
 * "tag:content" string to OnAndroidMessage, which hands them to every registered receiver.
 * Receivers are added with AddAndroidMessageReciever and are called in the order they were added.
 * The tag constants name the message kinds, and the other constants are content values that
 * receivers compare against.
 */
using UnityEngine;

using Frameworks;
using System;
using System.Collections.Generic;



public class AndroidPluginMain : MonoBehaviour
{
    public interface IAndroidMessageReceiver
    {
        void OnReceiveAndroidMessage(string tag, string content);
    }

    public const string MSG_TAG_VCODE = "VERIFY";
    public const string MSG_TAG_IMGPICK = "IMGPICK";
    public const string MSG_TAG_PAY = "PAY";

    public const string IMG_PICK_FROM_CAMERA = "camera";
    public const string IMG_PICK_FROM_GALLERY = "gallery";

    public const string VCODE_MSG_GET = "get_verification_code";
    public const string VCODE_SUBMIT_SUCC = "submit_verification_code_ok";
    public const string VCODE_SUBMIT_FAILED = "get_verification_code_err";

    public const string PAY_ALIPAY_SUCC = "alipay_succ";
    public const string PAY_ALIPAY_FAIL = "alipay_fail";
    public const string PAY_WXIPAY_SUCC = "wxpay_succ";
    public const string PAY_WXIPAY_FAIL = "wxpay_fail";

    public const int CHANNEL_ID_ALIPAY = 101;
    public const int CHANNEL_ID_WEXIN = 102;

    /// <summary>
    /// Entries are not deduplicated, so a receiver added twice is notified twice for each message.
    /// </summary>
    public List<IAndroidMessageReceiver> receivers;

    public AndroidPluginMain()
    {
        receivers = new List<IAndroidMessageReceiver>();
    }

    public void AddAndroidMessageReciever(IAndroidMessageReceiver r)
    {
        receivers.Add(r);
    }

    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void CallAndroidPay(int channel, string orderInfo)
    {
        // Each call opens a fresh handle to the Java class, and the using block disposes it once
        // the static call returns.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.cydatix.rennenia.AndroidDirectCall"))
            jc.CallStatic("DoPay", (int)channel, orderInfo);
    }

    public void GetVerificationCode(string phoneNum)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.cydatix.rennenia.AndroidDirectCall"))
            jc.CallStatic("GetVerificationCode", phoneNum);
    }

    public void SubmitVerificationCode(string phoneNum, string code)
    {
        // The phone number and the code travel as one argument, joined by a colon.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.cydatix.rennenia.AndroidDirectCall"))
            jc.CallStatic("SubmitVerificationCode", phoneNum + ":" + code);
    }

    public void GetImagePick(bool isFromCamera)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.cydatix.rennenia.AndroidDirectCall"))
            jc.CallStatic("GetImagePick", isFromCamera ? IMG_PICK_FROM_CAMERA : IMG_PICK_FROM_GALLERY);
    }

    public void OnAndroidMessage(string msg)
    {
        // Expects "tag:content" and keeps only the first two colon-separated parts, so
        // "PAY:alipay_succ:x" gives tag PAY and content alipay_succ.
        string[] ss = msg.Split(':');
        string tag = ss[0];
        string content = ss[1];
        for (int i = 0; i < receivers.Count; i++)
        {
            receivers[i].OnReceiveAndroidMessage(tag, content);
        }
    }




}
