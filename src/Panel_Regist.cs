/*
 * Collects registration fields and validates them one at a time; the first failure shows a tip and
 * stops. Valid input becomes a UserInfo that is sent through RabbitMessage.Register. A
 * non-negative result stores it as the current user and sets isRegistSuccess, which OnClick reads
 * right after regist returns, because the whole chain runs synchronously. On success the register
 * button's collider is disabled, and three seconds later the panel closes and opens the payment
 * panel with the same UserInfo. Close and cancel both return to the login panel.
 */
using Rabbit;
using UnityEngine;
using System;
using Newtonsoft.Json.Linq;
using LitJson;

public class Panel_Regist : PanelBase
{
    private UIInput UserName;
    private UIInput Email;
    private UIInput TelNum;
    private UIInput Password;
    private UIInput ConfirmPwd;

    private Transform Btn_Agency;
    private UIInput Input_Agency;

    /// <summary>
    /// Only CheckUserInfo sets this to true, after Register reports a non-negative state. OnClick
    /// reads it immediately after calling regist.
    /// </summary>
    private bool isRegistSuccess = false;
    private bool IsAgency = false;

    /// <summary>
    /// Kept so that registSuccessed, which Invoke runs later, can pass the registered record to the
    /// payment panel.
    /// </summary>
    private UserInfo userinfo;

    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Regist;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.LeftToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Regist");
    }

    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }

    #region 初始化相关

    private void InitData()
    {
        FindObj();
    }
    private void FindObj()
    {
        UserName = skin.transform.Find("Regist_window_bg/UserName_Input").GetComponent<UIInput>();
        Email = skin.transform.Find("Regist_window_bg/Email_Input").GetComponent<UIInput>();
        TelNum= skin.transform.Find("Regist_window_bg/Tel_Input").GetComponent<UIInput>();
        Password = skin.transform.Find("Regist_window_bg/Password_Input").GetComponent<UIInput>();
        ConfirmPwd = skin.transform.Find("Regist_window_bg/ConfirmPwd_Input").GetComponent<UIInput>();

        Btn_Agency = skin.transform.Find("Regist_window_bg/Btn_Agency");
        Input_Agency = skin.transform.Find("Regist_window_bg/Input_Agency").GetComponent<UIInput>();
    }
    #endregion

    #region 按钮响应
    protected override void OnClick(GameObject target)
    {
        switch (target.name)
        {
            case "Btn_Close":
                Close();
                PanelMgr.GetInstance.ShowPanel(PanelName.Panel_Login);
                break;
            case "Btn_Regist":
                regist();
                if (isRegistSuccess)
                {
                    LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("注册成功!");
                    // Turning off the collider stops further clicks from sending a second
                    // registration during the three-second delay.
                    target.GetComponent<BoxCollider>().enabled = false;
                    // Invoke finds the method by its name string, so renaming registSuccessed
                    // breaks this call without a compile error.
                    Invoke("registSuccessed", 3);
                }
                break;
            case "Btn_cancel":
                Close();
                PanelMgr.GetInstance.ShowPanel(PanelName.Panel_Login);
                break;
            case"Btn_Agency":
                IsAgency = !IsAgency;
                Btn_Agency.Find("value").gameObject.SetActive(IsAgency);
                if (IsAgency)
                {
                    Input_Agency.GetComponent<TweenScale>().PlayForward();
                }
                else { Input_Agency.GetComponent<TweenScale>().PlayReverse(); }

                break;
        }
    }

    #endregion
    void regist()
    {
        // Checks run in a fixed order (name, email, phone, password, confirmation) and each
        // failure returns early, so only the first problem is reported.
        if (UserName.value == string.Empty|| !LG_Tools.Singleton<LG_Tools.LGTool>.Instance.IsChineseName(UserName.value)) {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("用户名违法,请重试!");
            return;
        }
        if (!LG_Tools.Singleton<LG_Tools.LGTool>.Instance.IsEmailAddress(Email.value) ||Email.value == string.Empty)
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("邮箱地址违法，请重试!");
            return;
        }
        if (!LG_Tools.Singleton<LG_Tools.LGTool>.Instance.IsMobilePhone(TelNum.value) || TelNum.value==string.Empty) {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("手机号违法，请重试!");
            return;
        }
        if (!LG_Tools.Singleton<LG_Tools.LGTool>.Instance.IsPassWord(Password.value) || Password.value == string.Empty) {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("密码应为6-20位!");
            return;
        }
        if(!LG_Tools.Singleton<LG_Tools.LGTool>.Instance.IsPassSame(Password.value, ConfirmPwd.value) || ConfirmPwd.value == string.Empty){
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("两次密码不一致，请重试!");
            return;
        }

        CheckUserInfo(UserName.value, Email.value, TelNum.value, Password.value);

    }


    void CheckUserInfo(string name, string email,string tel, string password)
    {
        RabbitMessage RabbitMessage = new RabbitMessage();
        UserInfo info = new UserInfo();

        info.Account = name;
        info.Email=email;
        info.Password = password;
        info.Tel = tel;
        // Stamped with today's date: a four-digit year, two-digit month and two-digit day joined
        // by hyphens.
        info.Data = DateTime.Now.ToString("yyyy-MM-dd");
        info.Remarks = string.Empty;
        // Read from the agency input as it stands; the agency toggle only shows or hides that
        // field.
        info.Agency = Input_Agency.value;
        info.Ispay = 0;
        userinfo = info;

        int CheckState = RabbitMessage.Register(info);

        // Any negative result from Register is reported as a phone number that is already
        // registered, and the current user stays unchanged.
        if (CheckState < 0)
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("该手机号已被注册，请重试!");
            return;
        }
        DataMgr.CurrentData = info;
        isRegistSuccess = true;
    }

    void registSuccessed() {
        Close();
        PanelMgr.GetInstance.ShowPanel(PanelName.Panel_pay,userinfo);
    }
}
