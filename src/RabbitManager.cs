/*
 * On scene start, fills a Rabbit.UserInfo with fixed demo values and today's date, registers it
 * through Rabbit.RabbitMessage and logs the number it returns. OpenExE launches an executable from
 * its own folder, and IsTimelimit compares two yyyy-MM-dd strings to decide whether a year has
 * passed.
 */
using UnityEngine;
using System.Diagnostics;
using System.Security.Cryptography;

public class RabbitManager : MonoBehaviour
{
    public GameObject btn;
    public GameObject label;
    void Start()
    {
         
		Rabbit.RabbitMessage rm =new Rabbit.RabbitMessage();
		Rabbit.UserInfo userInfoZeng =new Rabbit.UserInfo();
		userInfoZeng.Account       = "测试用户";
		userInfoZeng.Password      ="<password>";
		userInfoZeng.Tel           ="10000000000";
		userInfoZeng.Email         ="demo@mail.example";
		// Uses the same yyyy-MM-dd form that IsTimelimit splits on '-'.
		userInfoZeng.Data          =System.DateTime.Now.ToString("yyyy-MM-dd");
		userInfoZeng.Remarks       =string.Empty;
		userInfoZeng.Agency        =string.Empty;
		userInfoZeng.Ispay         =0;
		int y= rm.Register(userInfoZeng);
		UnityEngine.Debug.Log("register ok "+y.ToString());

       
    }
    public static void OpenExE(string path)
    {
        Process proc = new Process();
        string targetDir = System.IO.Path.GetDirectoryName(path);
        proc.StartInfo.FileName = path;
        proc.StartInfo.LoadUserProfile = true;
        proc.StartInfo.UseShellExecute = false;
        // Running in its own folder lets the program resolve relative paths there.
        proc.StartInfo.WorkingDirectory = targetDir;
        proc.Start();
        proc.Dispose();
    }

   

    bool IsTimelimit(string oldDate, string newDate)
    {
        int yOld = int.Parse(oldDate.Split('-')[0]);
        int mOld = int.Parse(oldDate.Split('-')[1]);
        int dOld = int.Parse(oldDate.Split('-')[2]);

        int yNew = int.Parse(newDate.Split('-')[0]);
        int mNew = int.Parse(newDate.Split('-')[1]);
        int dNew = int.Parse(newDate.Split('-')[2]);
        // Same month, old day 10, new day 9, one year apart: 9-10 is -1, not above -1, so false.
        if (yNew - yOld == 1 && mNew - mOld >= 0 && dNew - dOld > -1)
            return true;
        else if (yNew - yOld > 1)
            return true;
        else
            return false;
    }

}
