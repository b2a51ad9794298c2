/*
 * Runs the login scene through HostRun scripts of click, type, wait, show and tree steps, and
 * checks both the tips shown and the users the server holds. RabbitServerFixture starts one Server
 * for the whole "Accounts" collection, so the registration, login and password tests share a
 * single user table. Each test therefore seeds its own phone numbers. Tips pulls the shown tip
 * texts from the output in order, which is how each test proves which branch every step took.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using RabbitServer;
using Xunit;

/// <summary>The server stand-in, started once for all account tests at the address of App.config.</summary>
public sealed class RabbitServerFixture : IDisposable
{
    public readonly Server Server;

    public RabbitServerFixture()
    {
        var url = new Uri(ConfigurationManager.AppSettings["RabbitMessageUrl"]);
        // GetLeftPart keeps the scheme, host and port and drops the path, so a setting with a path
        // still starts the server at its root, with a trailing slash.
        Server = new Server(url.GetLeftPart(UriPartial.Authority) + "/");
        Server.Start();
    }

    /// <summary>Puts a user straight into the server's table (test code only: it may be paid).</summary>
    public void Add(string account, string tel, string password, int ispay, DateTime data)
    {
        // Add and Find hold a lock on Server.Users while they touch the list. Data is stored as
        // yyyy-MM-dd text, the form the date checks in the tests compare against.
        lock (Server.Users)
            Server.Users.Add(new User { Account = account, Tel = tel, Password = password, Email = "a@qq.com", Ispay = ispay, Data = data.ToString("yyyy-MM-dd") });
    }

    public User Find(string tel)
    {
        // SingleOrDefault gives null for an unknown number and throws if two users share it, so no
        // two Add calls in the collection may use the same phone.
        lock (Server.Users) return Server.Users.SingleOrDefault(u => u.Tel == tel);
    }

    public void Dispose() { Server.Dispose(); }
}

/// <summary>
/// xUnit builds one RabbitServerFixture for every class marked Collection("Accounts") and runs
/// those classes one after another, not in parallel; Dispose runs after the last of them.
/// </summary>
[CollectionDefinition("Accounts")]
public class AccountsCollection : ICollectionFixture<RabbitServerFixture> { }

static class Account
{
    /// <summary>The tips shown, in order (each step waits for its tip to go before the next).</summary>
    public static string[] Tips(string output)
    {
        // Each match is a Tip(Clone) label line, with or without an index such as [2]. Group 2 is
        // the rest of the line, trimmed so a trailing carriage return is dropped.
        return Regex.Matches(output, @"Tip\(Clone\)(\[\d+\])? \[label\] (.*)").Cast<Match>().Select(m => m.Groups[2].Value.Trim()).ToArray();
    }

    public const string OpenLogin = "click Btn_Loding_bg\nwait 1\n";
}

[Collection("Accounts")]
public class RegistrationTests
{
    readonly RabbitServerFixture rabbit;
    public RegistrationTests(RabbitServerFixture rabbit) { this.rabbit = rabbit; }

    [Fact]
    public void EachBadFieldShowsItsTipAKnownPhoneIsRefusedAndSuccessOpensThePayPanel()
    {
        rabbit.Add("李一", "13900000001", "abc123", 0, DateTime.Now);
        const string submit = "\nclick Btn_Regist\nshow\nwait 3\n";
        // Each submit fixes the field that failed before and breaks the next one, so the tips come
        // out in field order: name, email, phone, password length, confirmation, then the known
        // phone, and finally success with a new phone and an agency.
        string output = HostRun.Run("Scene_Loding", Account.OpenLogin + "click Btn_Regist\nwait 1\n"
            + "type UserName_Input Li" + submit
            + "type UserName_Input 李四\ntype Email_Input lisi" + submit
            + "type Email_Input lisi@qq.com\ntype Tel_Input 12345" + submit
            + "type Tel_Input 13900000001\ntype Password_Input abc" + submit
            + "type Password_Input abc123\ntype ConfirmPwd_Input abc124" + submit
            + "type ConfirmPwd_Input abc123" + submit
            + "click Btn_Agency\nwait 1\ntype Input_Agency 北京代理\ntree Regist_window_bg\n"
            + "type Tel_Input 13900000002\nclick Btn_Regist\nshow\nwait 3.5\nshow\n"
            + "click Btn_Pay\nwait 1\nshow");
        Assert.Equal(new[] {
            "用户名违法,请重试!", "邮箱地址违法，请重试!", "手机号违法，请重试!", "密码应为6-20位!", "两次密码不一致，请重试!",
            "该手机号已被注册，请重试!", "注册成功!" }, Account.Tips(output));
        Assert.Contains("    value (0, 0, 0) scale(1, 1, 1)\n  Input_Agency (0, 0, 0) scale(1, 1, 1)", output.Replace("\r", ""));
        User user = rabbit.Find("13900000002");
        Assert.Equal("李四 lisi@qq.com abc123 北京代理 " + DateTime.Now.ToString("yyyy-MM-dd") + " 0",
            string.Join(" ", user.Account, user.Email, user.Password, user.Agency, user.Data, user.Ispay));
        // The pay panel keeps its template text (its price list is not shipped); paying is answered unpaid.
        Assert.Contains("Panel_pay/Panel_pay/Title [label] --", output);
        // Paying reaches the platform call with its channel but gets no success tip, so the server
        // flag stays 0.
        Assert.Contains("AndroidDirectCall: DoPay channel 101", output);
        Assert.DoesNotContain("支付成功", output);
        Assert.Equal(0, rabbit.Find("13900000002").Ispay);
    }
}

[Collection("Accounts")]
public class LoginTests
{
    readonly RabbitServerFixture rabbit;
    public LoginTests(RabbitServerFixture rabbit) { this.rabbit = rabbit; }

    [Fact]
    public void WrongUnpaidExpiredAndPaidAccounts()
    {
        // Three accounts: unpaid today, paid today, and paid but dated one year and one day back,
        // which the login treats as expired.
        rabbit.Add("赵一", "13900000011", "abc123", 0, DateTime.Now);
        rabbit.Add("赵二", "13900000012", "abc123", 1, DateTime.Now);
        rabbit.Add("赵三", "13900000013", "abc123", 1, DateTime.Now.AddYears(-1).AddDays(-1));
        const string closePay = "show\nclick Btn_Close\nwait 3\n";
        // The same fresh data directory serves both runs, so the second start sees only what the
        // first one saved.
        string dir = HostRun.NewDataDir();
        // The steps are a wrong password, the right one on the unpaid account, the expired account
        // by its name with the password still typed, then the paid account.
        string output = HostRun.Run("Scene_Loding", Account.OpenLogin
            + "type UserName_Input 13900000011\ntype Password_Input abc124\nclick Btn_Login\nshow\nwait 3\n"
            + "type Password_Input abc123\nclick Btn_Login\n" + closePay
            + "type UserName_Input 赵三\nclick Btn_Login\n" + closePay
            + "tree UI Root/Panel\n"
            + "type UserName_Input 13900000012\nclick Btn_Login\nshow\nwait 1.6\ntree UI Root/Panel\nwait 1\ntree UI Root/Panel\n"
            + "tree 3DScenes/3DScene/3DScene/Chair\nwait 10\nshow", dir);
        Assert.Equal(new[] { "账号或密码错误，请重试!", "未支付！请购买", "产品过期！请购买", "登陆成功！" }, Account.Tips(output));
        Assert.Equal(2, Regex.Matches(output, "Panel_pay/Panel_pay/Btn_Pay/Label").Count);
        // The expired login sets that account's paid flag on the server back to 0, while the valid
        // paid account keeps 1.
        Assert.Equal(0, rabbit.Find("13900000013").Ispay);
        Assert.Equal(1, rabbit.Find("13900000012").Ispay);

        // The paid login: Panel_Loding, then the default design and the work panels, without the trial countdown.
        string paid = output.Substring(output.IndexOf("登陆成功！"));
        Assert.DoesNotContain("Panel_pay", paid);
        Assert.Contains("\n  Panel_Loding (", paid);
        string after = paid.Substring(paid.IndexOf("Panel_Loding ("));
        foreach (string panel in new[] { "Panel_Price", "Panel_IO", "Panel_Toggle", "Panel_Ar" })
            Assert.Contains("\n  " + panel + " (", after);
        Assert.Contains("Chair(Clone)", after);
        Assert.DoesNotContain("后退出", after);
        Assert.NotNull(rabbit.Find("13900000012").Islogin);

        // It is remembered: the next start fills in the login's name, but the password is not kept on the device.
        string next = HostRun.Run("Scene_Loding", Account.OpenLogin + "show", dir).Replace("\r", "");
        Assert.Contains("Login_window_bg/UserName_Input [input] 13900000012\n", next);
        Assert.Contains("Login_window_bg/Password_Input [input] \n", next);
        Assert.DoesNotContain(Directory.GetFiles(dir, "*", SearchOption.AllDirectories), f => File.ReadAllText(f).Contains("abc123"));
    }
}

[Collection("Accounts")]
public class ChangePasswordTests
{
    readonly RabbitServerFixture rabbit;
    public ChangePasswordTests(RabbitServerFixture rabbit) { this.rabbit = rabbit; }

    [Fact]
    public void TheSmsCodeChangesThePasswordAndEachBadInputShowsItsTip()
    {
        const string tel = "13900000021";
        rabbit.Add("钱一", tel, "abc123", 0, DateTime.Now);
        // A live HostSession lets the test read the SMS code from the output mid-run and type it
        // back in.
        using (var host = new HostSession("Scene_Loding"))
        {
            host.Send(Account.OpenLogin + "click Btn_ChangePassword\nwait 1\ntype Tel_Input " + tel + "\nclick Btn_Getcode\nwait 1\nshow\nwait 3");
            string code = host.WaitFor("SMS to " + tel + ": (\\d{4})").Groups[1].Value;
            Assert.NotEqual("", code);
            // Adding one modulo 10000 and padding to four digits always gives a different
            // four-digit code; 9999 becomes 0000.
            string wrong = ((int.Parse(code) + 1) % 10000).ToString("D4");
            const string change = "\nclick Btn_Change\nwait 0.2\nshow\nwait 3\n";
            // The submissions are: no code, a wrong code, the right code with a three-letter
            // password, then the right code with new123, which yields both the verified and the
            // changed tips. The login after it uses the new password.
            host.Send("type NewPassword_Input new123" + change
                + "type RootNum_Input " + wrong + change
                + "type RootNum_Input " + code + "\ntype NewPassword_Input new" + change
                + "type NewPassword_Input new123" + change
                + "wait 1\nclick Btn_Login\nwait 0.2\nshow");
            string output = host.Quit();
            Assert.Equal(new[] {
                "获取验证码成功!", "请输入验证码!", "验证码验证失败!", "密码应为6-20位!", "验证码验证成功!", "修改成功!", "未支付！请购买" },
                Account.Tips(output));
            Assert.Contains("Btn_Getcode/Label [label] (29s后重试)", output);
            Assert.Equal("new123", rabbit.Find(tel).Password);
            // Back at the login, filled in with the new password: it logs in (unpaid: the pay panel).
            Assert.Contains("Panel_pay/Panel_pay/Btn_Pay/Label", output);
        }
    }
}
