/*
 * Downloads queued requests one at a time through Unity's WWW and reports both the current and the
 * overall progress to two sliders. Add enqueues a request and starts the chain when idle. The load
 * coroutine waits for each request, hands the WWW to that entry's callback, then calls
 * immediatelyLoad for the next one. When the queue runs dry, the count resets and the registered
 * finish handlers fire once. _instance refers to whichever component woke last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LG_Tools;

public class LG_WWW : MonoBehaviour
{

    #region   参数定义
    public delegate void OnLoadOver(object bundle);
    public delegate void OnLoadFinish();
    /// <summary>
    /// Handlers for the moment the queue empties. They are cleared every time they run, so they
    /// must be added again for the next batch.
    /// </summary>
    public OnLoadFinish finishEvent;

    public static LG_WWW _instance;

    public UISlider ProgressBar;
    public UISlider TotalProgressBar;

    UILabel loadName;


    /// <summary>
    /// True while a download coroutine is running; Add checks it so that only one download runs at
    /// a time.
    /// </summary>
    bool isLoading = false;


    Queue<AssetsCache> wwwBundle = new Queue<AssetsCache>();
    public WWW www;

    /// <summary>
    /// 总共加载AssetsBundle的总个数
    /// </summary>
    int totalAssetsCount;

    #endregion

    private void Awake()
    {
        _instance = this;
    }

    public void AddFinishEvent(OnLoadFinish fe)
    {
        finishEvent += fe;
    }

    void OnGUI()
    {
        if (www != null && !www.isDone)
        {
            if (ProgressBar != null)
            {
                ProgressBar.value = www.progress;

            }

            if (TotalProgressBar != null)
            {
                // Adds the finished items to the fraction of the current one. For example, with 4
                // added, 2 still queued and the current one at 0.5, the value is (4 - 2 - 1 + 0.5)
                // / 4 = 0.375.
                TotalProgressBar.value = ((totalAssetsCount - wwwBundle.Count - 1) + www.progress) / totalAssetsCount;
            }
        }

    }

    public void Add(AssetsCache _AssetsCache)
    {
        totalAssetsCount++;

        // Activates the object first, because coroutines cannot be started on an inactive
        // GameObject.
        if (!gameObject.activeSelf)
        {


            gameObject.SetActive(true);
        }
        wwwBundle.Enqueue(_AssetsCache);

        if (!isLoading)
        {
            immediatelyLoad();
        }
    }

    void immediatelyLoad()
    {
        AssetsCache item = GetAssetsCache();

        if (item == null)
        {
            totalAssetsCount = 0;

            // finishEvent is copied and cleared before it is invoked. As a result, a handler added
            // from inside a finish handler waits for the next batch instead of firing now.
            if (finishEvent != null)
            {
                OnLoadFinish fe = finishEvent;
                finishEvent = null;
                fe();
            }
        }
        else
        {
            isLoading = true;
            StartCoroutine(load(item));
        }
    }

    AssetsCache GetAssetsCache()
    {
        if (wwwBundle.Count != 0) return wwwBundle.Dequeue();

        return null;
    }

    IEnumerator load(AssetsCache ac)
    {
        string path = ac.path;

        www = new WWW(path);
        yield return www;

        if (www.isDone)
        {
            ac.AssetsObject = www;
            if (ac.CallBack != null) ac.CallBack(ac);

            if (www.error != null)
            {
                Debug.LogWarning(www.error +"== "+ path);
                isLoading = false;
                immediatelyLoad();
                yield break;
            }

            isLoading = false;
            immediatelyLoad();

        }

    }


}

public class AssetsCache
{
    public AssetsCache(string path, Action<AssetsCache> callback)
    {
        this.path = path;
        CallBack = callback;
    }



    public AssetsCache() { }

    /// <summary>
    /// 每个文件所指向的唯一key（path）
    /// </summary>
    /// <value>The key.</value>
    public string key
    {
        get;
        set;
    }

    /// <summary>
    /// 访问地址（path）
    /// </summary>
    /// <value>The path.</value>
    public string path
    {
        get;
        set;
    }

    /// <summary>
    /// 缓存大小
    /// </summary>
    /// <value>The size.</value>
    public int size
    {
        get;
        set;
    }

    /// <summary>
    /// 加载完成之后的回调
    /// </summary>
    /// <value>The call back.</value>
    public Action<AssetsCache> CallBack
    {
        get;
        set;
    }

    public string Attribute;
    public object AssetsObject;
    public bool isCache = true;
}
