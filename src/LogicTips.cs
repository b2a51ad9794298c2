using UnityEngine;

/// <summary>
/// 提示: shows a tip on a label (view "Tips/Tip") under "UI Root/Tips" for a few seconds, newest last.
/// </summary>
public class LogicTips
{
    const float SHOW_TIME = 3f;

    public void AddTips(string tips)
    {
        Transform container = GameObject.Find("UI Root/Tips").transform;
        GameObject tip = Object.Instantiate(ResourceMgr.GetInstance.Load<GameObject>("Tips/Tip", true), container);
        tip.GetComponent<UILabel>().text = tips;
        Object.Destroy(tip, SHOW_TIME);
    }
}
