/*
 * On-screen test harness for AndroidPluginMain. OnGUI draws buttons that request a verification
 * code, submit the typed code, start an Alipay or WeChat payment and pick an image from the camera
 * or gallery. OnReceiveAndroidMessage turns each reply into a status line. A picked image is
 * loaded from persistentDataPath by a coroutine and drawn once it is ready.
 */
using UnityEngine;
using System.Collections;
using Frameworks;

public class PluginTest : MonoBehaviour,
    AndroidPluginMain.IAndroidMessageReceiver,
    IOSPluginMain.IOSMessageReciever
{
    public AndroidPluginMain plugin;
    public IOSPluginMain plugin_ios;

    GUIStyle guiStyle;
    Texture2D tex;

    /// <summary>
    /// Status text, drawn in red at font size 40 whenever it is not empty.
    /// </summary>
    string labelmsg = string.Empty;

    string code = string.Empty;

    void Start()
    {
        // Needs a GameObject named AndroidPlugin that carries AndroidPluginMain in the scene, or
        // this line throws.
        plugin = GameObject.Find("AndroidPlugin").GetComponent<AndroidPluginMain>();
        plugin.AddAndroidMessageReciever(this);

        guiStyle = new GUIStyle();
        guiStyle.normal.background = null;
        guiStyle.normal.textColor = new Color(1f, 0f, 0f);
        guiStyle.fontSize = 40;
    }

    void Update()
    {
    }

    void OnGUI()
    {
        if (labelmsg != string.Empty)
        {
            GUILayout.Label(labelmsg, guiStyle);
        }

        if (tex != null)
        {
            GUI.DrawTexture(new Rect(200, 200, 300, 300), tex);
        }

        if (GUILayout.Button("获取验证码", GUILayout.Width(220), GUILayout.Height(80)))
        {
            labelmsg = "获取验证码中...";
            plugin.GetVerificationCode("13000000000");
        }

        // TextArea returns the edited text each frame, so code holds the current input.
        code = GUILayout.TextArea(code, GUILayout.Width(220), GUILayout.Height(80));
        if (GUILayout.Button("提交验证码", GUILayout.Width(220), GUILayout.Height(80)))
        {
            labelmsg = "提交验证码...";
            plugin.SubmitVerificationCode("13000000000", code);
        }

        if (GUILayout.Button("支付宝支付", GUILayout.Width(220), GUILayout.Height(80)))
        {
            // Test order with a fixed title, a price of 0.01 and a fixed description; the order
            // string is logged before it is sent.
            string orderInfo = PayUtil.GetAliPayOrderInfo("aaa", "0.01","bbb");
            Debug.Log(orderInfo);
            plugin.CallAndroidPay(AndroidPluginMain.CHANNEL_ID_ALIPAY, orderInfo);
        }

        if (GUILayout.Button("微信支付", GUILayout.Width(220), GUILayout.Height(80)))
        {
            // WeChat is called with an empty order string.
            string orderInfo = string.Empty;
            plugin.CallAndroidPay(AndroidPluginMain.CHANNEL_ID_WEXIN, orderInfo);
        }

        if (GUILayout.Button("拍摄照片", GUILayout.Width(220), GUILayout.Height(80)))
        {
            labelmsg = "获取图片中...";
            plugin.GetImagePick(true);
        }

        if (GUILayout.Button("相册照片", GUILayout.Width(220), GUILayout.Height(80)))
        {
            labelmsg = "获取图片中...";
            plugin.GetImagePick(false);
        }
    }

    public void OnReceiveAndroidMessage(string tag, string content)
    {
        // Reply content is compared with the VCODE constants; any other value leaves the label
        // unchanged.
        if (tag.Equals(AndroidPluginMain.MSG_TAG_VCODE))
        {
            if (content.Equals(AndroidPluginMain.VCODE_MSG_GET))
            {
                labelmsg = "获取验证码成功！";
            }
            else if (content.Equals(AndroidPluginMain.VCODE_SUBMIT_SUCC))
            {
                labelmsg = "验证码验证成功！";
            }
            else if (content.Equals(AndroidPluginMain.VCODE_SUBMIT_FAILED))
            {
                labelmsg = "获取验验证失败！";
            }
        }
        else if (tag.Equals(AndroidPluginMain.MSG_TAG_IMGPICK))
        {
            labelmsg = "正在加载图片...";
            // content is the image file name. Loading runs as a coroutine so that OnGUI keeps
            // drawing meanwhile.
            StartCoroutine(LoadTexture(content));
        }
        else if (tag.Equals(AndroidPluginMain.MSG_TAG_PAY))
        {
            string result=null;
            string info=null;
            // Pay replies may carry extra info after a colon, which is appended to the status
            // text.
            if (content.Contains(":"))
            {
                result = content.Split(':')[0];
                info=content.Split(':')[1];
            }
            else { result = content; info = string.Empty ; }

            if (result.Equals(AndroidPluginMain.PAY_ALIPAY_SUCC))
            {
                labelmsg = "支付宝支付成功"+info;
            }
            else if (result.Equals(AndroidPluginMain.PAY_ALIPAY_FAIL))
            {
                labelmsg = "支付宝支付失败" + info;
            }
            else if (result.Equals(AndroidPluginMain.PAY_WXIPAY_SUCC))
            {
                labelmsg = "微信支付成功" + info;
            }
            else if (result.Equals(AndroidPluginMain.PAY_WXIPAY_FAIL))
            {
                labelmsg = "微信支付失败" + info;
            }
        }
    }
    private IEnumerator LoadTexture(string name)
    {
        string path = @"file://" + Application.persistentDataPath + "/" + name;
        WWW www = new WWW(path);
        // Checks once per frame until the load finishes, then takes the texture, which OnGUI draws
        // at 200,200 with size 300x300.
        while (!www.isDone)
        {
            yield return null;
        }
        yield return www;
        labelmsg = "图片加载完成";
        tex = www.texture;
    }

    public void OnIOSMessageRecieved(IOSPluginMain.PluginMessageType msgType, string content)
    {
    }
}
