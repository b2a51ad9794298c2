using UnityEngine;

public class Panel_Eye : MonoBehaviour
{


    SwitchButton eye;//眼睛按钮
    GameObject temp;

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
        if (temp == null)
        {
            GameObject obj = GameObject.Find("UI Root/Panel").gameObject;
            temp = obj;
        }
        temp.SetActive(!temp.activeSelf);
        eye.GetComponent<UISprite>().alpha = temp.activeSelf == true ? 1f : 0.1f;
    }
    #endregion
}
