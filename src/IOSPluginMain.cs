/*
 * Bridges Unity code and iOS-side services: SMS verification goes through the SMSSDK component on
 * the same GameObject, and payment and image-pick results arrive as strings on the public callback
 * methods. Each result is turned into a PluginMessageType and a content string and handed to the
 * single receiver set by SetMessageReciever. If no receiver is set, results are dropped. Payment
 * results are formatted as "True:code" or "False:code", SMS results as "true" or "false", and
 * image results are passed on as the raw base64 text.
 */
using UnityEngine;
using cn.SMSSDK.Unity;
using LitJson;
using System;

public class IOSPluginMain : MonoBehaviour, SMSSDKHandler
{
    public enum PluginMessageType
    {
        ALIPAY_RESULT = 0,
        WEIXINPAY_RESULT = 1,

        SMS_GETCODE_RESULT = 2,
        SMS_COMMIT_RESUTL = 3,
        IMAGE_PICK_RESULT = 4,
    }

    public interface IOSMessageReciever
    {
        void OnIOSMessageRecieved(PluginMessageType msgType, string content);
    }

    /// <summary>
    /// Set in Awake, so the SMS calls need an SMSSDK component on this GameObject.
    /// </summary>
    SMSSDK sms;
    /// <summary>
    /// Only one receiver is held, and a later SetMessageReciever call replaces the earlier one.
    /// </summary>
    IOSMessageReciever msgReciever;

    void Awake()
    {
        sms = GetComponent<SMSSDK>();
    }

    // Use this for initialization
    void Start()
    {
        // Gives the GameObject a fixed name so it can be looked up by that name.
        this.gameObject.transform.name = "IOSPluginMain";
    }


    public void SetMessageReciever(IOSMessageReciever rec)
    {
        msgReciever = rec;
    }

    /*微信支付结果通知*/
    public  void WechatPayResponse(string errCode)
    {
        Debug.Log("IOS:WechatPayResponse"+errCode);

        // Only the exact string "0" counts as success; for example, "-2" is sent on as "False:-2".
        bool succ = "0".Equals(errCode);
        if (msgReciever != null)
        {
            msgReciever.OnIOSMessageRecieved(PluginMessageType.WEIXINPAY_RESULT, succ.ToString() + ":" + errCode);
        }
    }

    /*微信支付*/
    public  void StartWechatPay(string orderInfo)
    {
    }

    /*支付宝支付*/
    public  void StartAliPay(string requestInfo)
    {
    }

    /*支付宝支付结果通知*/
    public  void AlipayResponse(string result)
    {
        Debug.Log("IOS:AlipayResponse" + result);
        
        //9000 订单支付成功
        //8000 正在处理中
        //4000 订单支付失败
        //5000 重复请求
        //6001 用户中途取消
        //6002 网络连接出错
        //6004 支付结果未知（有可能已经支付成功）
        var json_data = JsonMapper.ToObject(result);
        if (json_data != null)
        {
            string resultStatus;
            string resultDesc=string.Empty;
            try
            {
                resultStatus = (string)json_data["resultStatus"];
                resultDesc = (string)json_data["result"];
            }
            catch(Exception e)
            {
                Debug.LogError("IOSPluginMain AlipayResponse " + e.Message);
                // A failed lookup or cast of either field lands here; status "0" then reports
                // failure, and resultDesc keeps its empty value.
                resultStatus = "0";
            }
            if (msgReciever != null)
            {
                // Only status 9000 counts as success; for example, {"resultStatus":"6001"} is sent
                // on as "False:6001".
                bool succ = resultStatus == "9000";
                msgReciever.OnIOSMessageRecieved(PluginMessageType.ALIPAY_RESULT, succ.ToString() + ":" + resultStatus);
            }
        }
    }

    public void iosOpenPhotoLibrary(bool allowsEditing = false)
    {
    }

    public void iosOpenPhotoAlbums(bool allowsEditing = false)
    {
    }

    public void iosOpenCamera(bool allowsEditing = false)
    {
    }

    public void iosSaveImageToPhotosAlbum(string readAddr)
    {
    }

    public static Texture2D Base64StringToTexture2D(string base64)
    {
        Debug.Log("IOS:Base64StringToTexture2D" + base64);
        // Starts as a blank 512x512 texture. LoadImage resizes it to the decoded image, and if
        // decoding fails the blank texture is still returned.
        Texture2D tex = new Texture2D(512, 512, TextureFormat.ARGB32, false);
        try
        {
            byte[] bytes = Convert.FromBase64String(base64);
            tex.LoadImage(bytes);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
        return tex;
    }

    private void PickImageCallBack_Base64(string base64)
    {
        if (msgReciever != null)
        {
            msgReciever.OnIOSMessageRecieved(PluginMessageType.IMAGE_PICK_RESULT, base64);
        }
    }

    private void SaveImageToPhotosAlbumCallBack(string msg)
    {
    }

    public void SMSGetCode(string phoneNumber)
    {
        // Both SMS calls only start the request; the outcome arrives later through onComplete or
        // onError.
        sms.getCode(CodeType.TextCode, phoneNumber, "86");
    }

    public void SMSCommitCode(string phoneNumber, string code)
    {
        sms.commitCode(phoneNumber, "86", code);
    }

    //--------------------------
    //SMSSDKHandler 接口实现
    //--------------------------
    public  void onComplete(int action, System.Object resp)
    {
        // convert int to ActionType
        ActionType actionType = (ActionType)action;

        // Only GetCode and CommitCode are reported; any other action value is ignored.
        if (actionType == ActionType.GetCode)
        {
            if (msgReciever != null)
            {
                msgReciever.OnIOSMessageRecieved(PluginMessageType.SMS_GETCODE_RESULT, "true");
            }
        }
        else if (actionType == ActionType.CommitCode)
        {
            if (msgReciever != null)
            {
                msgReciever.OnIOSMessageRecieved(PluginMessageType.SMS_COMMIT_RESUTL, "true");
            }
        }
    }
    public  void onError(int action, System.Object resp)
    {
        // convert int to ActionType
        ActionType actionType = (ActionType)action;

        // Uses the same mapping as onComplete, but reports "false" for the failed request.
        if (actionType == ActionType.GetCode)
        {
            if (msgReciever != null)
            {
                msgReciever.OnIOSMessageRecieved(PluginMessageType.SMS_GETCODE_RESULT, "false");
            }
        }
        else if (actionType == ActionType.CommitCode)
        {
            if (msgReciever != null)
            {
                msgReciever.OnIOSMessageRecieved(PluginMessageType.SMS_COMMIT_RESUTL, "false");
            }
        }
    }
}
