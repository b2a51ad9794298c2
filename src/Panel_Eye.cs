/*
 * Eye toggle that hides or shows the object at UI Root/Panel. Start hooks the EyeToggle switch,
 * and each change flips that object's active state; the object is found on first use and then
 * cached.
 */
using UnityEngine;

public class Panel_Eye : MonoBehaviour
{


    SwitchButton eye;//眼睛按钮
    GameObject panelRoot;

    void Start()
    {
        eye = transform.Find("Widget/EyeToggle").GetComponent<SwitchButton>();

        eye.OnValueChangeEvent.AddListener(OnClickEyeBtn);
    }
    #region 脚本按钮执行事件
    /// <summary>
    /// 点击视角按键
    /// </summary>
    public void OnClickEyeBtn()
    {
        if (panelRoot == null)
        {
            panelRoot = GameObject.Find("UI Root/Panel").gameObject;
        }
        panelRoot.SetActive(!panelRoot.activeSelf);
        // The icon drops to alpha 0.1 while the panel is hidden.
        eye.GetComponent<UISprite>().alpha = panelRoot.activeSelf == true ? 1f : 0.1f;
    }
    #endregion
}
