/*
 * Holds one registration record and converts it to and from a fixed 100-character text form. That
 * form is a header, the use count and cap as six-digit fields, the deadline and the device
 * identifier, joined by '/' and padded with slashes. Parsing accepts only text that starts with
 * the header; otherwise isValid stays false and the numbers stay zero.
 */
using UnityEngine;

public class RegisterStr
{
    const string HEAD = "RegisterHead";
    const char SEPARATOR = '/';


    public bool isValid;
    public int useNum;
    public int numMax;
    public int deadline;
    public string deviceUniqueIdentifier;


    /// <summary>
    /// 自己生成的构造函数
    /// </summary>
    /// <param name="useNum"></param>
    /// <param name="numMax"></param>
    /// <param name="deadline"></param>
    public RegisterStr(int useNum, int numMax, int deadline)
    {
        this.useNum = useNum;
        this.numMax = numMax;
        this.deadline = deadline;

        deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;

        isValid = true;
    }

    /// <summary>
    /// 用PlayerRefs存储后读出的str,进行解析
    /// </summary>
    /// <param name="str"></param>
    public RegisterStr(string str)
    {
        string[] strs = str.Split(SEPARATOR);
        if (strs.Length > 0 && strs[0] == HEAD)
        {
            this.useNum = int.Parse(strs[1]);
            this.numMax = int.Parse(strs[2]);
            this.deadline = int.Parse(strs[3]);
            this.deviceUniqueIdentifier = strs[4];

            isValid = true;
        }
    }

    public override string ToString()
    {
        // For example, useNum 1 and numMax 2 give "RegisterHead/000001/000002/..." before padding.
        // The trailing slashes split into empty fields that parsing ignores, and anything past 100
        // characters is cut off.
        string str = HEAD + SEPARATOR + useNum.ToString("000000") + SEPARATOR + numMax.ToString("000000") + SEPARATOR + deadline + SEPARATOR + deviceUniqueIdentifier;
        
        str += "///////////////////////////////////////////////////////////////////////////////////////////";

        str = str.Substring(0, 100);
        return str;
    }
}
