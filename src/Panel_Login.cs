/*
 * Login screen that prefills credentials, checks the entered user name and password format, and
 * sends a login request through LGStatic.msg. A returned account must be paid and must not have
 * reached its one-year expiry before the session is marked logged in. After a successful login the
 * button is disabled, and 1.5 seconds later LoginSuccess saves the phone number, loads the user
 * record into DataMgr and opens Panel_Loding. Panel_Loding then continues startup because
 * DataMgr.IsLogin is set. isSuccess and tts carry the result of login() into OnClick and
 * LoginSuccess.
 */
using UnityEngine;
using LG_Tools;

public class Panel_Login : PanelBase
{
    PanelMgr PM;
    SceneMgr SM;
    UIInput UserName;
    UIInput Password;
    bool isSuccess;

    Rabbit.UserInfo tts;
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Login;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.LeftToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Login");
    }
    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }
    void InitData()
    {
        PM = PanelMgr.GetInstance;
        SM = SceneMgr.GetInstance;
        UserName = skin.transform.Find("Login_window_bg/UserName_Input").GetComponent<UIInput>();
        Password = skin.transform.Find("Login_window_bg/Password_Input").GetComponent<UIInput>();
        // Values from DataMgr.CurrentData are filled first, then overwritten by the PlayerPrefs
        // entry when one exists.
        if (DataMgr.CurrentData != null)
        {
            Debug.Log(DataMgr.CurrentData.Account);
            UserName.value = DataMgr.CurrentData.Account;
            Password.value = DataMgr.CurrentData.Password;
        }
        #region cache
        // The entry is split on '|': the part before it fills the user name, the part after it the
        // password.
        if (PlayerPrefs.HasKey("User"))
        {
            string userName = PlayerPrefs.GetString("User");
            UserName.value = userName.Split('|')[0];
            Password.value = userName.Split('|')[1];
        }
        #endregion
    }

    protected override void OnClick(GameObject target)
    {
        switch (target.name)
        {
            //关闭程序
            case "Btn_CloseLogin":
                Application.Quit();
                break;
            //修改密码
            case "Btn_ChangePassword":
                PanelMgr.GetInstance.ShowPanel(PanelName.Panel_ChangePwd);
                break;
            //登陆
            case "Btn_Login":
                // login() runs synchronously and sets isSuccess only when every check passes; a
                // failed attempt leaves it false and the button clickable.
                login();
                if (isSuccess)
                {
                    //禁用按钮碰撞，反复按下按钮会请求多次场景
                    target.GetComponent<BoxCollider>().enabled = false;
                    Invoke("LoginSuccess", 1.5f);
                }
                break;
            //注册
            case "Btn_Regist":
                Close();
                PanelMgr.GetInstance.ShowPanel(PanelName.Panel_Regist);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// The user name must be a mobile number or pass IsChineseName; a name passing IsChineseName is
    /// sent as Account, otherwise it is sent as Tel.
    /// </summary>
    void login()
    {
        if (UserName.value == string.Empty || (!Singleton<LGTool>.Instance.IsMobilePhone(UserName.value) && !Singleton<LGTool>.Instance.IsChineseName(UserName.value)))
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("用户名或手机号违法,请重试!");
            return;
        }
        if (!Singleton<LGTool>.Instance.IsPassWord(Password.value))
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("密码应为6-20位!");
            return;
        }
        Rabbit.UserInfo tempUser = new Rabbit.UserInfo();
        if (Singleton<LGTool>.Instance.IsChineseName(UserName.value))
            tempUser.Account = UserName.value;
        else
            tempUser.Tel = UserName.value;
        tempUser.Password = Password.value;
        // A null reply means the account and password pair was rejected.
        tts = LGStatic.msg.Login(tempUser);
        if (tts == null)
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("账号或密码错误，请重试!");
            return;
        }
        // Ispay 0 sends the user to the pay panel with the returned record. A paid account whose
        // Data date is a year or more old is first written back as unpaid by phone number, then
        // sent there too.
        if (tts.Ispay == 0)
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("未支付！请购买");
            PanelMgr.GetInstance.ShowPanel(PanelName.Panel_pay, tts);
            return;
        }
        else if (IsTimelimit(tts.Data, System.DateTime.Now.ToString("yyyy-MM-dd")))
        {
            LGStatic.msg.UpdateValue("ispay='0'", tts.Tel);
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("产品过期！请购买");
            PanelMgr.GetInstance.ShowPanel(PanelName.Panel_pay, tts);
            return;
        }
        // On success the device's unique identifier is stored as islogin for this phone number
        // before the session flags are set.
        LGStatic.msg.UpdateValue("islogin='" + SystemInfo.deviceUniqueIdentifier + "'", tts.Tel);
        isSuccess = true;
        DataMgr.IsLogin=true;
        LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("登陆成功！");
    }
    void LoginSuccess()
    {
        Close();

        // Only the phone number and a trailing separator are stored for the next start.
        PlayerPrefs.SetString("User", tts.Tel + "|");
        DataMgr.CurrentData = LGStatic.msg.GetUser(tts);
        PanelMgr.GetInstance.ShowPanel(PanelName.Panel_Loding);
    }
    /// <summary>
    /// Both arguments are yyyy-MM-dd strings split on '-'. Returns true once the new date is at
    /// least one year after the old one. With a year difference of 1 it needs a later month, or the
    /// same month and a day not earlier: the same day gives 0 &gt; -1, true, and one day earlier
    /// gives -1, false. A difference of 2 or more years is always true.
    /// </summary>
    bool IsTimelimit(string oldDate, string newDate)
    {
        int oldYear = int.Parse(oldDate.Split('-')[0]);
        int oldMonth = int.Parse(oldDate.Split('-')[1]);
        int oldDay = int.Parse(oldDate.Split('-')[2]);

        int newYear = int.Parse(newDate.Split('-')[0]);
        int newMonth = int.Parse(newDate.Split('-')[1]);
        int newDay = int.Parse(newDate.Split('-')[2]);
        if (newYear - oldYear == 1 && (newMonth - oldMonth > 0 || (newMonth == oldMonth && newDay - oldDay > -1)))
            return true;
        if (newYear - oldYear > 1)
            return true;
        return false;
    }

}
