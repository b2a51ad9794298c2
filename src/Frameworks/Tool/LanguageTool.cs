/*
 * Loads a language XML file from Resources into one shared XmlDocument. It then notifies
 * subscribers through OnLanguageChange and stores the choice in PlayerPrefs under Language.
 */
using System.Xml;
using System;
using UnityEngine;
namespace Frameworks.Tool
{
    public sealed class LanguageTool
    {
        public static XmlDocument languageXML;
        private static string currentLanguage;
        private const string path = "Data/Language/";
        public static Action<XmlDocument> OnLanguageChange;

        /// <summary>
        /// 设置语言
        /// </summary>
        /// <param name="language"></param>
        public static void Set(string language)
        {
            // Repeating the current language, or passing null or empty, does nothing.
            if(currentLanguage == language || string.IsNullOrEmpty(language))
            {
                return;
            }

            if (languageXML == null)
            {
                languageXML = new XmlDocument();
                // A null resolver stops the document from fetching external resources while it
                // loads.
                languageXML.XmlResolver = null;
            }

            // 加载语言
            TextAsset ta = (TextAsset)Resources.Load(path + language, typeof(TextAsset));
            // The file is looked up as Data/Language/ plus the name, e.g. SystemLanguage.Chinese
            // maps to Data/Language/Chinese. If it is missing, the previous language stays in
            // effect.
            if (ta == null)
            {
                Debug.LogWarning("语言文件不存在: " + language);
                return;
            }
            // currentLanguage changes only after the file has been found.
            currentLanguage = language;
            languageXML.LoadXml(ta.text);

            // 语言改变事件
            if (OnLanguageChange != null)
            {
                OnLanguageChange(languageXML);
            }

            // 将语言缓存至本地
            PlayerPrefs.SetString("Language", language);
            PlayerPrefs.Save();
           

        }

        /// <summary>
        /// 设置语言（重载）
        /// </summary>
        /// <param name="language"></param>
        public static void Set(SystemLanguage language)
        {
            // Uses the enum member's name as the file name.
            Set(language.ToString());
        }
    }
}
