/*
 * Payment panel for the user passed as its first argument. On opening, it reads the VerAmount
 * table from StreamingAssets, runs it through lgtool.解密 and fills dicAmount. It then shows the
 * title and price for key "1.0", lowering the price when the user is marked favorable. Buttons
 * choose Alipay or WeChat and start payment, but only Alipay builds an order and calls the Android
 * plugin, whose PAY reply comes back through OnReceiveAndroidMessage. Success records ispay='1',
 * refreshes the current user, closes the panel and opens the login panel; failure records
 * ispay='0'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Frameworks.Tool;
using System.IO;
using LG_Tools;
using Rabbit;
using UnityEngine;

public class Panel_pay : PanelBase
{
    private LGTool lgtool = LGTool.Instance;
    UILabel Paystr;
    UILabel Title;
    string paystrValue;
    string payvalue;
    /// <summary>
    /// Maps a version key to a "title|price|discount" string.
    /// </summary>
    Dictionary<string, string> dicAmount = new Dictionary<string, string>();
    UILabel Amount;
    UserInfo userinfo;

    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_pay;

        _openDuration = 0.5F;                                //动画时间（0表示无动画）
        _showStyle = PanelMgr.PanelShowStyle.LeftToSlide;	     //面板动画风格
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;            //遮罩风格
        _cache = false;                                        //是否缓存
    }
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_pay");
    }

    public override void OnInit(params object[] panelArgs)
    {
        base.OnInit(panelArgs);

        InitData();

    }

    private void InitData()
    {        
        userinfo = (UserInfo)_panelArgs[0];
        // [0] is replaced by the payment method name and [1] by the amount.
        payvalue = "使用[0]支付[1]元";
        paystrValue = "支付宝";
        FindObj();
        loadTest();

        // Registers the panel for Android replies so that OnReceiveAndroidMessage receives the
        // payment result.
        LGStatic.plugin.AddAndroidMessageReciever(this);
    }
    private void FindObj()
    {
        Title = skin.transform.Find("Title").GetComponent<UILabel>();
        Paystr = skin.transform.Find("Btn_Pay/Label").GetComponent<UILabel>();
        Amount = skin.transform.Find("Amount").GetComponent<UILabel>();
    }
    private void SetTitleAndAmount(string Ver)
    {
        // Throws if Ver is not in dicAmount. The value needs at least two parts, and three when
        // the discount applies.
        string[] amount = dicAmount[Ver].Split('|');
        Title.text = amount[0];        
        Amount.text = amount[1];
        if (LGStatic.tts(userinfo.Tel).Isfavorable == 1)
        {
            // The discounted price is price minus discount with two decimals; for example,
            // "Basic|99|20" shows 79.00.
            Amount.text = (float.Parse(amount[1]) - float.Parse(amount[2])).ToString("F2");
        }
        // Always names Alipay here, since it is the default method set in InitData.
        Paystr.text = payvalue.Replace("[0]", "支付宝").Replace("[1]", Amount.text);
    }
    void Load()
    {
        string ab = Application.streamingAssetsPath + "/VerAmount.unity3D";
        AssetsCache ac = new AssetsCache(ab, LoadOver);//注意使用方法。    
        LG_WWW._instance.Add(ac);
        LG_WWW._instance.AddFinishEvent(LoadFinish);
    }

    void loadTest()
    {
        string Path = PathTool.GetAbsolutePath("VerAmount.unity3D", PathTool.PathTypes.StreamingAssetsPath);
        WWW www = new WWW(Path);
        // Blocks in a loop until the WWW read completes, and only then parses.
        while (!www.isDone)
        { }
        string[] text = lgtool.解密(www.text, "YOUR_DECRYPT_KEY").Split('\n');
        for (int i = 0; i < text.Length; i++)
        {
            // Each line must contain a tab. The first tab-separated part is the key and the second
            // part is the value, and a repeated key makes Add throw.
            dicAmount.Add(text[i].Split('\t')[0], text[i].Split('\t')[1]);
        }
        SetTitleAndAmount("1.0");
    }
    void loadIOS()
    {
        string Path = PathTool.GetAbsolutePath("VerAmount.unity3D", PathTool.PathTypes.StreamingAssetsPath);
        string s = File.ReadAllText(Path);
        string[] text = lgtool.解密(s, "YOUR_DECRYPT_KEY").Split('\n');
        for (int i = 0; i < text.Length; i++)
        {
            dicAmount.Add(text[i].Split('\t')[0], text[i].Split('\t')[1]);
        }
        SetTitleAndAmount("1.0");
    }
    void LoadFinish()
    {
        SetTitleAndAmount("1.0");
    }

    void LoadOver(AssetsCache ac)
    {
        WWW www = ac.AssetsObject as WWW;
        string[] text = lgtool.解密(www.text, "YOUR_DECRYPT_KEY").Split('\n');
        for (int i = 0; i < text.Length; i++)
        {
            dicAmount.Add(text[i].Split('\t')[0], text[i].Split('\t')[1]);
        }
    }

    private void Pay(string value)
    {
        switch (paystrValue)
        {
            case "支付宝":
                string orderInfo = PayUtil.GetAliPayOrderInfo(Title.text, Amount.text, "使用该版本1年权限");
                // Encodes the order text to UTF-8 and decodes it back before passing it to
                // Android.
                string asciiString = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes(orderInfo));
                LGStatic.plugin.CallAndroidPay(AndroidPluginMain.CHANNEL_ID_ALIPAY, asciiString);
                break;
            case "微信":
                LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("尚未开通微信支付功能！");
                break;
        }
    }
    private void SetValue(string value)
    {
        paystrValue = value;
        // Keeps the current amount and only swaps in the new method name.
        Paystr.text = payvalue.Replace("[0]", paystrValue).Replace("[1]", Amount.text);
    }
    #region 支付方法

    public override void OnReceiveAndroidMessage(string tag, string content)
    {
        if (tag.Equals(AndroidPluginMain.MSG_TAG_PAY))
        {
            string result = null;
            string info = null;
            // Content may be "result:info"; only the result part decides the outcome, and any
            // other result value is ignored.
            if (content.Contains(":"))
            {
                result = content.Split(':')[0];
                info = content.Split(':')[1];
            }
            else { result = content; info = string.Empty; }

            if (result.Equals(AndroidPluginMain.PAY_ALIPAY_SUCC)|| result.Equals(AndroidPluginMain.PAY_WXIPAY_SUCC))
            {
                PaySucceed();
            }
            else if (result.Equals(AndroidPluginMain.PAY_ALIPAY_FAIL) || result.Equals(AndroidPluginMain.PAY_WXIPAY_FAIL))
            {
                PayFailed();
            }
        }
    }
    public override void OnIOSMessageRecieved(IOSPluginMain.PluginMessageType msgType, string content)
    {
        
    }

    void PaySucceed()
    {
        LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("支付成功！");
        // Sets the paid flag for the user's phone number, then reloads the user into
        // DataMgr.CurrentData.
        LGStatic.msg.UpdateValue("ispay='1'",userinfo.Tel);
        DataMgr.CurrentData = LGStatic.msg.GetUser(userinfo);
        Close();
        PanelMgr.GetInstance.ShowPanel(PanelName.Panel_Login);
    }
    void PayFailed() 
    {
        LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("支付失败！");
        LGStatic.msg.UpdateValue("ispay='0'", userinfo.Tel);
    }

    #endregion


    #region 点击事件
    protected override void OnClick(GameObject target)
    {

        // Buttons are told apart by their GameObject name.
        switch (target.name)
        {
            case "Btn_Zhifubao":
                SetValue("支付宝");
                break;
            case "Btn_Weixin":
                SetValue("微信");
                break;
            case "Btn_Pay":
                Pay(paystrValue);
                break;
            case "Btn_Close":
                Close();
                break;

        }
    }
    #endregion

}
