/*
 * Password reset panel driven by SMS verification. The user enters a phone number, requests a code
 * through the platform plugin, then submits the code with a new password. The plugin answers later
 * through OnReceiveAndroidMessage. Only a successful verification reaches Succeed, which writes
 * the new password for that number, refreshes the current user data and returns to the login
 * panel. currentNum holds the number a code was requested for, and a submit is refused if the
 * number has changed since.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel_ChangePwd : PanelBase
{
    UIInput TelNum;
    UIInput RootPwd;
    UIInput NewPwd;

    private bool isChangePwdSuccess;
    private string currentNum;
    #region 初始化游戏前数据
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_ChangePwd;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.LeftToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }
    #endregion
    #region 初始化皮肤前数据
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_ChangePwd");//设置皮肤
    }
    #endregion
    #region 初始化(transform)
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="sceneArgs">场景参数</param>
    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }
    /// <summary>
    /// 初始化物体数据
    /// </summary>
    void InitData()
    {
        TelNum = skin.transform.Find("ChangePwd_window_bg/Tel_Input").GetComponent<UIInput>();
        RootPwd = skin.transform.Find("ChangePwd_window_bg/RootNum_Input").GetComponent<UIInput>();
        NewPwd = skin.transform.Find("ChangePwd_window_bg/NewPassword_Input").GetComponent<UIInput>();
        // Registers this panel with the plugin as a receiver of Android messages, the channel
        // through which the verification replies reach OnReceiveAndroidMessage.
        LGStatic.plugin.AddAndroidMessageReciever(this);
        // Fills in the phone number from the current user's data when there is one.
        if (DataMgr.CurrentData != null)
        {
            TelNum.value = DataMgr.CurrentData.Tel;
        }
    }
    #endregion
    #region 按钮事件管理
    protected override void OnClick(GameObject target)
    {

        switch (target.name)
        {
            // Both close and cancel leave this panel and reopen the login panel.
            case "Btn_Close":
            case "Btn_Cancel":
                Close();
                PanelMgr.GetInstance.ShowPanel(PanelName.Panel_Login);
                break;
            case "Btn_Change":
                CommitCode();
                break;
            case "Btn_Getcode":
                GetCode(target);
                break;

        }
    }
    #endregion


    private void GetCode(GameObject btnGo)
    {
        // A code is requested only for a number that LGStatic.tts returns a record for and that
        // passes the phone format check; either failure shows a tip and stops.
        if (LGStatic.tts(TelNum.value) == null || !LG_Tools.LGTool.Instance.IsMobilePhone(TelNum.value))
        {  LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("手机号错误，请重试!"); return; }
        LGStatic.plugin.GetVerificationCode(TelNum.value);
        currentNum = TelNum.value;
        // Disabling the collider keeps the button from being pressed again until Timer turns it
        // back on.
        btnGo.GetComponent<BoxCollider>().enabled = false;
        UILabel label = btnGo.transform.Find("Label").GetComponent<UILabel>();
        StartCoroutine(Timer(30f, label));
    }
    private void CommitCode()
    {
        // The checks run in order, and the first failure shows its tip and stops. The number must
        // match the one a code was requested for, and a code must be entered. The number and the
        // non-empty new password must pass the format checks, and the new password must differ
        // from the stored one.
        if (TelNum.value != currentNum)
        {  LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("请获取验证码!"); return; }
        if (string.IsNullOrEmpty(RootPwd.value))
        {  LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("请输入验证码!"); return; }
        if ((!LG_Tools.LGTool.Instance.IsMobilePhone(TelNum.value) || !LG_Tools.LGTool.Instance.IsPassWord(NewPwd.value)) || NewPwd.value == string.Empty)
        {  LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("密码应为6-20位!"); return; }
        if (LGStatic.tts(TelNum.value).Password == NewPwd.value)
        {  LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("与之前密码相同!"); return; }
        // This only sends the code to be checked; the password is changed later in Succeed, once
        // the plugin reports success.
        LGStatic.plugin.SubmitVerificationCode(TelNum.value, RootPwd.value);
    }
    /// <summary>
    /// Counts down once per second. Example: with time 30 the label shows 30 down through 0, which
    /// is 31 updates over about 31 seconds. The collider on the label's parent is then re-enabled
    /// and the label text restored.
    /// </summary>
    IEnumerator Timer(float time, UILabel label)
    {
        while (time >= 0)
        {
            label.text = "(" + time + "s后重试)";
            yield return new WaitForSeconds(1f);
            time--;
        }
        label.parent.GetComponent<BoxCollider>().enabled = true;
        label.text = "获取验证码";
    }
    public override void OnReceiveAndroidMessage(string tag, string content)
    {
        // Only VERIFY messages are handled, and any other content under that tag is ignored.
        if (tag.Equals("VERIFY"))
        {
            if (content.Equals("get_verification_code"))
            {
                LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("获取验证码成功!");
            }
            else if (content.Equals("submit_verification_code_ok"))
            {
                LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("验证码验证成功!");
                // Succeed runs only on the submit_verification_code_ok reply.
                Succeed();
            }
            else if (content.Equals("get_verification_code_err"))
            {
                LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("验证码验证失败!");
            }
        }
    }

    public override void OnIOSMessageRecieved(IOSPluginMain.PluginMessageType msgType, string content)
    {
    }

    private void Succeed()
    {
        // Single quotes are doubled before the password is placed inside the quoted Password='...'
        // assignment string, and a null password stays null.
        string safePwd = NewPwd.value == null ? null : NewPwd.value.Replace("'", "''");
        LGStatic.msg.UpdateValue("Password='" + safePwd + "'", TelNum.value);
        LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("修改成功!");
        // DataMgr.CurrentData is replaced with the record LGStatic.tts returns for the number
        // after the update.
        DataMgr.CurrentData = LGStatic.tts(TelNum.value);
        Close();
        PanelMgr.GetInstance.ShowPanel(PanelName.Panel_Login);
    }
}
