/*
 * Collects helpers that callers reach through one shared instance. The helpers cover scene lookup,
 * fetch-or-add of components, camera visibility, UTF-8 text file reads and writes, and XML
 * (de)serialization. They also cover screen settings, time formatting, launching external
 * processes, and input checks for email, names, passwords and phone numbers. Every encryption call
 * goes through the single 加密类 field, which applies DES with the given string as both key and IV
 * and renders ciphertext as hyphen-separated hex. 保存Key到注册表并加密 ties these together by creating a
 * key once, keeping it in PlayerPrefs and encrypting a file's text with it. Several I/O methods
 * log exceptions to the Unity console instead of throwing.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;

namespace LG_Tools
{
    public class LGTool : Singleton<LGTool>
    {

        /// <summary>
        /// Shared by 加密, 解密 and 保存Key到注册表并加密; 加密类 keeps no state between calls, so one instance
        /// serves them all.
        /// </summary>
        加密类 EncryptMD5 = new 加密类();

        public LGTool()
        {

        }

        /// <summary>
        /// Finds the named object, scene-wide via GameObject.Find when Parent is null or as a child
        /// path under Parent otherwise, then collects it with its descendants, passing
        /// IsGetChildren as includeInactive. The loop returns on its first pass, so the result is
        /// element 0 of that array, or null when the array is empty.
        /// </summary>
        public Transform 查找物体(string name ,bool IsGetChildren , Transform Parent = null)
        {
            Transform[] Gets = null;
            Transform Father = Parent == null ? GameObject.Find(name).transform: Parent.Find(name);
            Gets = Father.GetComponentsInChildren<Transform>(IsGetChildren);


            for (int i = 0; i < Gets.Length; i++)
                return Gets[i];

            return null;

        }

        /// <summary>
        /// Returns the existing T when the object already has one and adds a T only when none is
        /// present, so repeated calls do not stack duplicates.
        /// </summary>
        public T 获取并添加组件<T>(Transform go) where T : Behaviour
        {
            if (go.GetComponent<T>() == null)
            {
                return go.gameObject.AddComponent<T>();
            }

            return go.GetComponent<T>();
        }

        /// <summary>
        /// True when the object's Renderer bounds intersect the six frustum planes of Camera.main,
        /// so the object needs a Renderer and the scene needs a main camera. Lying inside the
        /// frustum does not mean the object is unoccluded.
        /// </summary>
        public bool SeeGameObject(GameObject go)
        {
            return GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(Camera.main), go.GetComponent<Renderer>().bounds);
        }

        /// <summary>
        /// When name is empty, path is the whole file name and no folder is created. Otherwise path
        /// is the folder, created if missing, and name is appended after '/'. FileMode.Create
        /// overwrites any existing file. Errors are only logged, so the caller gets no sign of
        /// failure.
        /// </summary>
        public void 创建文件(string Data , string path , string name = "")
        {
            try
            {
                if (name != string.Empty && !Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                FileStream fs = new FileStream((name == string.Empty)?path:path + "/" + name, FileMode.Create, FileAccess.Write);
                byte[] Data_byte = Encoding.UTF8.GetBytes(Data);
                fs.Write(Data_byte, 0, Data_byte.Length);

                fs.Close();
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Combines path and name the same way as 创建文件. Returns the lines in file order without
        /// their terminators, or null when the file cannot be opened. An empty file yields an empty
        /// list, not null.
        /// </summary>
        public ArrayList 读取文件(string path , string name = "")
        {

            StreamReader sr;
            try
            {
                sr = File.OpenText((name == string.Empty) ? path : path + "/" + name);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
                return null;
            }

            string line;
            ArrayList arrlist = new ArrayList();
            while ((line = sr.ReadLine()) != null)
            {
                arrlist.Add(line);
            }
            sr.Dispose();

            return arrlist;
        }


        #region 加密
        public string 加密(string Text , string key)
        {
            string str = EncryptMD5.加密(Text, key);
            return str;
        }

        /// <summary>
        /// Reverses 加密 only when given the same key string, because both the key and the IV are
        /// derived from it.
        /// </summary>
        public string 解密(string Text,string key)
        {
            string str = EncryptMD5.解密(Text, key);

            return str;
        }

        /// <summary>
        /// path is appended directly to Application.dataPath, so it must supply its own leading
        /// '/'. The key is generated only on the first call and read back from PlayerPrefs
        /// afterwards, so every result stays decryptable with that stored key. The file itself is
        /// not changed; the encrypted text is only returned.
        /// </summary>
        public string 保存Key到注册表并加密(string path)
        {
            path = Application.dataPath + path;

            if(!PlayerPrefs.HasKey("rgzLg001"))
            {
                string key = EncryptMD5.创建Key();
                PlayerPrefs.SetString("rgzLg001", key);
            }

            string str = 加密(File.ReadAllText(path),PlayerPrefs.GetString("rgzLg001"));

            return str;
        }


        #endregion

        #region 序列化
        /// <summary>
        /// The string argument is parsed as XML content through a StringReader, not opened as a
        /// file. DTDs are prohibited and no resolver is set, so a document with a DOCTYPE fails.
        /// Like any other parse error, that failure is logged and the method returns null.
        /// </summary>
        public object 反序列化xml(Type type, string path)
        {
            try
            {
                using (StringReader sr = new StringReader(path))
                using (XmlReader xr = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    XmlSerializer xz = new XmlSerializer(type);
                    return xz.Deserialize(xr);
                }
            }
            catch (Exception ex)
            {

                Debug.Log(ex.Message);
                return null;
            }

        }

        /// <summary>
        /// Writes to Application.dataPath/path/&lt;type name&gt;.xml, creating the folder first. A
        /// null obj writes nothing. A null type falls back to obj's runtime type, which also names
        /// the file: with path "Config" and a Settings instance, the output is
        /// .../Config/Settings.xml.
        /// </summary>
        public void 序列化xml(string path, Type type, object obj)
        {
            try
            {
                string PaPath = string.Format("{0}/{1}/", Application.dataPath, path);

                if (!Directory.Exists(PaPath))
                {
                    Directory.CreateDirectory(PaPath);
                }

                if (obj != null)
                {
                    type = type ?? obj.GetType();
                    using (StreamWriter swer = new StreamWriter(PaPath + type.Name + ".xml"))
                    {
                        XmlSerializer xs = new XmlSerializer(type);
                        xs.Serialize(swer, obj);
                    }
                }
            }
            catch (Exception ex)
            {

                Debug.Log(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// quality is an index into the project's list of quality levels.
        /// </summary>
        public void SystemSet(int width, int height,bool isFullScreen, int quality)
        {
            Screen.SetResolution(width, height, isFullScreen);
            QualitySettings.SetQualityLevel(quality);

        }

        /// <summary>
        /// Treats the input as whole seconds and formats it as minutes:seconds, padding each part
        /// to two digits. For example, "125" gives minute 2 and second 5, so "02:05". Minutes are
        /// not capped, so "6000" gives "100:00". Non-numeric text throws from int.Parse.
        /// </summary>
        public string 字符串转为时间(string time)
        {
            int second = int.Parse(time) % 60;
            int minute = int.Parse(time) / 60;
            string Minute = minute < 10 ? "0" + minute : minute + string.Empty;
            string Second = second < 10 ? "0" + second : second + string.Empty;
            return Minute + ":" + Second;
        }



        /// <summary>
        /// Launches path through the shell with the working directory set to the executable's own
        /// folder, so relative paths used by the launched program resolve next to it.
        /// </summary>
        public void 打开线程(string path,System.Diagnostics.Process p)
        {
            string selfPath = System.IO.Path.GetDirectoryName(path);
            p.StartInfo.FileName = path;
            p.StartInfo.LoadUserProfile = true;
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.WorkingDirectory = selfPath;
            p.Start();

        }

        public void 结束线程(System.Diagnostics.Process p, EventHandler Over)
        {
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = false;
            p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            // Exited is raised only while EnableRaisingEvents is true, which lets Over run when
            // the process ends.
            p.EnableRaisingEvents = true;
            p.Exited += new EventHandler(Over);
        }

        #region 正则
        public bool IsEmailAddress(string data)
        {
            // Accepts a local part made of word characters, '-' and '.', then either a bracketed
            // numeric prefix or dotted labels of 2 to 6 alphanumerics, ending in 1 to 3 letters.
            var Email = new Regex(@"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([A-Za-z0-9]{2,6}(\]?)\.)+))([a-zA-Z]{1,3})(\]?)$");
            return Email.IsMatch(data);
        }

        /// <summary>
        /// Checks each character on its own against U+4E00 to U+9FA5, so the length of the name is
        /// not limited here. An empty string passes because the loop never runs.
        /// </summary>
        public bool IsChineseName(string name)
        {
            for (int i = 0; i < name.Length; i++)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(name[i].ToString(), @"[\u4e00-\u9fa5]{1,4}"))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks only the length, 6 to 20 characters inclusive, and not the kinds of characters.
        /// For example, "abcdef" passes and "abcde" fails.
        /// </summary>
        public bool IsPassWord(string data)
        {


            //6-20位汉字英文数字组合
            char[] charArray;

            charArray = data.ToCharArray();

            //可返回出字符的总个数
            if (charArray.Length >= 6 && charArray.Length <= 20)
            {
                return true;

            }
            else
            {
                return false;
            }

        }


        /// <summary>
        /// The bounds greater than 5 and at most 6 admit exactly six characters.
        /// </summary>
        public bool IsPassWord2(string data)
        {


            char[] charArray;

            charArray = data.ToCharArray();

            //可返回出字符的总个数
            if (charArray.Length > 5 && charArray.Length <= 6)
            {
                return true;

            }
            else
            {
                return false;
            }

        }

        public bool IsPassSame(string password1 , string password2)
        {
            if (password1 != password2)
            {
                password1 = string.Empty;
                password2 = string.Empty;
                return false;
            }
            return true;

        }


        /// <summary>
        /// Each pattern requires 11 digits starting with 1 and restricts the second and third
        /// digits; a match on any one pattern is enough. For example, "13812345678" fails the first
        /// two patterns because 8 is not an allowed third digit there. It still matches the second
        /// alternative of the third pattern.
        /// </summary>
        public bool IsMobilePhone(string input)
        {
            //移动
            string YiDong = "^1[3578][01379]\\d{8}$";//验证数字是否符合规则  
            Regex regex = new Regex(YiDong);
            //联通
            string LianTong = "^1[34578][01256]\\d{8}$";//验证数字是否符合规则  
            Regex regexLT = new Regex(LianTong);

            //联通
            string LianTong456 = "^(134[012345678]\\d{7}|1[34578][012356789]\\d{8})$";//验证数字是否符合规则   
            Regex regexLT456 = new Regex(LianTong456);
            if (regex.IsMatch(input) || regexLT.IsMatch(input) || regexLT456.IsMatch(input))
            {
                return true;
            }
            return false;
        }
        #endregion

    }

    /// <summary>
    /// Stateless DES helpers: key creation, encryption to hex text, and the inverse.
    /// </summary>
    public class 加密类
    {

        public 加密类() { }

        /// <summary>
        /// Takes the random key bytes of a new DES instance and turns them into a string with ASCII
        /// encoding, the same encoding 加密 and 解密 use to turn a key back into bytes.
        /// </summary>
        public string 创建Key()
        {
            DESCryptoServiceProvider cryptoProvider = (DESCryptoServiceProvider)DES.Create();
            return Encoding.ASCII.GetString(cryptoProvider.Key);
        }

        /// <summary>
        /// The key string must encode to exactly 8 ASCII bytes, since it becomes both the DES Key
        /// and the IV. The output is BitConverter hex pairs joined by '-', so bytes 1F A0 become
        /// "1F-A0".
        /// </summary>
        public string 加密(string sInputString, string sKey)
        {
            byte[] data = System.Text.UTF8Encoding.UTF8.GetBytes(sInputString);

            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            DES.Key = Encoding.ASCII.GetBytes(sKey);
            DES.IV = Encoding.ASCII.GetBytes(sKey);
            ICryptoTransform desencrypt = DES.CreateEncryptor();
            byte[] result = desencrypt.TransformFinalBlock(data, 0, data.Length);

            return BitConverter.ToString(result);

        }

        public string 解密(string sInputString, string sKey)
        {
            // Splits the hyphenated hex from 加密 and parses each pair back to a byte, so "1F-A0"
            // becomes 0x1F, 0xA0.
            string[] sInput = sInputString.Split("-".ToCharArray());
            byte[] data = new byte[sInput.Length];
            for (int i = 0; i < sInput.Length; i++)
            {
                data[i] = byte.Parse(sInput[i], System.Globalization.NumberStyles.HexNumber);
            }
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            DES.Key = Encoding.ASCII.GetBytes(sKey);
            DES.IV = Encoding.ASCII.GetBytes(sKey);
            ICryptoTransform desencrypt = DES.CreateDecryptor();
            byte[] result = desencrypt.TransformFinalBlock(data, 0, data.Length);

            return System.Text.UTF8Encoding.UTF8.GetString(result);
        }
    }



}
