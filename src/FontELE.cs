/*
 * Shows text through one of three TextMesh children chosen by Data.fontName. setFont activates
 * only the chosen child and copies the message, size and colour from Data into it. The Data setter
 * does not call setFont, so it has to be called separately after data changes.
 */
using UnityEngine;
using System;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class FontELE : ElementBase
{
    protected FontELEData m_Data;
    public TextMesh textMesh_Kai;
    public TextMesh textMesh_Hei;
    public TextMesh textMesh_Song;
    private TextMesh textCurrent;
    public Transform fontTran;
    protected override void Awake()
    {
        base.Awake();
    }
    public FontELEData Data
    {
        set { m_Data = value; base.Data = value; }
        get { return m_Data; }
    }

    public void setFont()
    {
        // A name matching none of the three strings keeps textCurrent from the previous call, so
        // the first call needs a matching name.
        if ("宋体".Equals(Data.fontName))
        {
            textCurrent = textMesh_Song;
        }
        else if ("黑体".Equals(Data.fontName))
        {
            textCurrent = textMesh_Hei;
        }
        else if ("行楷".Equals(Data.fontName))
        {
            textCurrent = textMesh_Kai;
        }
        textMesh_Hei.gameObject.SetActive(textMesh_Hei == textCurrent);
        textMesh_Kai.gameObject.SetActive(textMesh_Kai == textCurrent);
        textMesh_Song.gameObject.SetActive(textMesh_Song == textCurrent);
        if (string.IsNullOrEmpty(Data.message))
        {
            textCurrent.text = "                ";
        }
        else
        {
            textCurrent.text = Data.message;
        }
        // Font size is 100 plus twice Data.fontSize, e.g. 10 gives 120.
        textCurrent.fontSize = 100 + 2 * Data.fontSize;
        textCurrent.GetComponent<Renderer>().material.color = Data.Color;
    }
}
