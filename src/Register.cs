/*
 * Keeps a registration record, encrypted through DESEncrypt, under one PlayerPrefs key and checks
 * it against this device. A record is valid when it decrypts and parses and carries this device's
 * identifier. It must also either have a cap above 10000, treated as long-term, or have used no
 * more than its cap. Use creates a trial record on the first call and increments the use count on
 * every call, saving the record back through Refresh.
 */
using System;
using UnityEngine;

public static class Register
{

    const string REG_KEY = "RegiserStr_AR";


    /// <summary>
    /// 检测注册码是否有效
    /// </summary>
    /// <param name="regiserStr"></param>
    /// <returns></returns>
    public static bool IsValid(string regiserStr)
    {
        if (!string.IsNullOrEmpty(regiserStr))
        {
            string str = string.Empty;
            try
            {
                str = DESEncrypt.Decrypt(regiserStr);
            }
            catch (Exception)
            {

                // Any failure to decrypt counts as invalid instead of propagating to the caller.
                return false;
            }
                

            RegisterStr info = new RegisterStr(str);

            if (info.isValid)
            {
                if (info.deviceUniqueIdentifier == SystemInfo.deviceUniqueIdentifier)
                {
                    if (info.numMax > 10000) //长期
                    {
                        return true;
                    }
                    else if (info.useNum <= info.numMax)//次数
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public static bool IsValid()
    {
        string str = PlayerPrefs.GetString(REG_KEY);
        return IsValid(str);
    }



    public static void Use()
    {
        string regiserStr = PlayerPrefs.GetString(REG_KEY);
        if (string.IsNullOrEmpty(regiserStr))
        {
            // Trial record: 0 uses, a cap of 2, and a deadline three days ahead. After three calls
            // to Use, useNum is 3, which exceeds the cap, so IsValid returns false.
            RegisterStr f = new RegisterStr(0, 2, ToTimestamp(DateTime.UtcNow.AddDays(3)));
            regiserStr = DESEncrypt.Encrypt(f.ToString());
        }
        RegisterStr info = new RegisterStr(DESEncrypt.Decrypt(regiserStr));
        info.useNum++;
        Refresh(DESEncrypt.Encrypt(info.ToString()));

    }

    public static void Refresh(string str)
    {
        PlayerPrefs.SetString(REG_KEY, str);
        PlayerPrefs.Save();
    }

    public static bool IsRegiser()
    {
        RegisterStr info = GetInfo();
        return info.numMax > 10000;
    }

    public static RegisterStr GetInfo()
    {
        string str = PlayerPrefs.GetString(REG_KEY);
        return new RegisterStr(DESEncrypt.Decrypt(str));
    }


    private static DateTime ToDateTime(int timestamp)
    {
        DateTime start2 = new DateTime(1970, 1, 1);//基类这里必须是UTC时间 
        DateTime other2 = start2.AddSeconds(timestamp);

        return other2;
    }

    /// <summary>
    /// Seconds since the Unix epoch, truncated to int.
    /// </summary>
    private static int ToTimestamp(DateTime time)
    {
        System.DateTime start = new System.DateTime(1970, 1, 1);//基类这里必须是UTC时间 
        int timestamp = (int)(time - start).TotalSeconds;
        return timestamp;
    }


    /// <summary>
    /// With the record removed, the next Use starts a new trial.
    /// </summary>
    public static void DeleKey()
    {
        PlayerPrefs.DeleteKey(REG_KEY);
    }

        
}
