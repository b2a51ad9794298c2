/*
 * Builds text elements under main, one per Data.childDatas entry, each with a HUD button that
 * toggles visibility of all text. Setting Data and the edit overload rebuild every element. Copy
 * adds a single element and Delete removes one, keeping childDatas and the scene elements in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class FontELEGroup : ElementGroup
{
    public static FontELEGroup current;
    protected FontELEGroupData m_Data;
    public GameObject main;
    /// <summary>
    /// Keyed by element instance, so one button is made per FontELE.
    /// </summary>
    protected Dictionary<FontELE, GameObject> fontHud = new Dictionary<FontELE, GameObject>();
    protected override void Awake()
    {
        current = this;
        base.Awake();
    }
    public FontELEGroupData Data
    {
        get
        {
            return m_Data;
        }
        set
        {
            m_Data = value;
            base.Data = value;
            createFonts();
        }
    }
    public override void Change()
    {
        main.SetActive(Data.isShowFont);
        base.Change();
    }
    public void Change(bool isShowFont)
    {
        Data.isShowFont = isShowFont;
        Change();
    }
    /// <summary>
    /// 删除文字
    /// </summary>
    public void Delete(FontELE fontELE)
    {
        // Items flagged cantremove are left untouched.
        if (fontELE.Data.cantremove)
            return;
        Data.childDatas.Remove(fontELE.Data);
        RemoveElement(fontELE);
    }
    /// <summary>
    /// 复制文字
    /// </summary>
    public void Copy(FontELE fontELE)
    {
        FontELEData fontData = fontELE.Data;
        Vector3 temp = fontData.Position;
        // The copy is one unit higher with its scale reset to 1. Only the new element is created;
        // the others stay as they are.
        temp.y = temp.y + 1;
        FontELEData tempData = new FontELEData(fontData.Id, fontData.Name, fontData.Model, fontData.Count, fontData.Scale, temp, fontData.EulerAngles, fontData.Color, fontData.MapPath, fontData.Panel,fontData.fontSize,fontData.fontName,fontData.message);
        tempData.Scale = new Vector3(1, 1, 1);
        Data.childDatas.Add(tempData);
        createFont(tempData);
    }
    public void Change(FontELE fontELE, string message, string fontName, int fontSize, Color32 color, Vector3 position, Vector3 eulerAngles)
    {
        fontELE.Data.message = message;
        fontELE.Data.fontSize = fontSize;
        fontELE.Data.fontName = fontName;
        fontELE.Data.Color = color;
        fontELE.Data.Position = position;
        fontELE.Data.EulerAngles = eulerAngles;
        // Every text element is rebuilt from the edited data.
        createFonts();
        Change();
    }
    private void createFonts()
    {
        FontELE[] eles = main.GetComponentsInChildren<FontELE>(true);
        foreach (var ele in eles)
        {
            RemoveElement(ele);
        }
        foreach (var item in Data.childDatas)
        {
            createFont(item);
        }
    }
    private void createFont(FontELEData data)
    {
        FontELE font = ElementManager.Get<FontELE>(data.Id, data.Model);
        font.transform.SetParent(main.transform);
        font.Data = data;
        // setFont applies the data to the element before it joins the group.
        font.setFont();
        AddElement(font);
        Transform hudTran = font.fontTran;
        if (!fontHud.ContainsKey(font))
        {
            //获取隐藏按钮
            GameObject btn = HudManager.instance.GetHud(hudTran, "字");
            btn.name = "FontHud";
            UIEventListener.Get(btn).onClick = changeFont;
            fontHud.Add(font, btn);
        }
    }
    public void changeFont(GameObject go)
    {
        Data.isShowFont = !Data.isShowFont;
        Change();
        foreach (var item in fontHud)
        {
            // Buttons go to alpha 0.4 when text is hidden and 0.7 when shown.
            item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, (!Data.isShowFont) ? 0.4f : 0.7f);
        }
    }
}
