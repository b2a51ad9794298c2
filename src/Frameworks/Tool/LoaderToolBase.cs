/*
 * Base component that loads one Unity asset of type T from a location given by pathType and
 * relativePath. Load resolves the absolute path through PathTool and starts one of two coroutines.
 * Each coroutine stores the result, calls the subclass's LoaderComplete and then raises OnLoaded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Frameworks.Tool
{
    public abstract class LoaderToolBase<T> : MonoBehaviour where T : UnityEngine.Object
    {
        protected T mData;
        public PathTool.PathTypes pathType;
        public string relativePath;
        protected string absolutePath;
        public UnityEvent<T> OnLoaded;

        public T Data
        {
            get { return mData; }
        }

        public void Load()
        {
            // Stops any load still in progress so that an older result cannot overwrite this one.
            StopAllCoroutines();
            mData = default(T);

            if (string.IsNullOrEmpty(relativePath))
            {
                Debug.LogWarning("加载资源不存在,请检查路径是否正确");
                return;
            }

            absolutePath = PathTool.GetAbsolutePath(relativePath, pathType);
            if (pathType == PathTool.PathTypes.Resources)
            {
                StartCoroutine(LoadByResourcesLoad());
            }
            else
            {
                StartCoroutine(LoadByWWW());
            }
        }

        public virtual void UnLoad()
        {
            mData = default(T);
            // UnloadUnusedAssets frees assets that nothing references any more, which includes the
            // cleared data if nothing else holds it.
            Resources.UnloadUnusedAssets();
        }

        protected abstract void LoaderComplete(T data);

        protected IEnumerator LoadByResourcesLoad()
        {
            ResourceRequest request = Resources.LoadAsync(absolutePath);
            yield return request;

            // On failure Data stays null, and neither LoaderComplete nor OnLoaded runs.
            if (request.asset == null)
            {
                Debug.LogWarning("资源加载失败");
                yield break;
            }

            // The as T cast gives null if the loaded asset is of another type.
            mData = request.asset as T;

            LoaderComplete(mData);

            if (OnLoaded != null)
            {
                OnLoaded.Invoke(mData);
            }
        }

        protected IEnumerator LoadByWWW()
        {
            WWW www = new WWW(absolutePath.Contains("://") ? absolutePath : "file://" + absolutePath);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning("资源加载失败");
                www.Dispose();
                yield break;
            }

            // Only an AssetBundle or a texture is produced, so for any other T the cast yields
            // null.
            mData = (typeof(T) == typeof(AssetBundle) ? www.assetBundle : (Object)www.texture) as T;
            LoaderComplete(mData);

            // 清除内存中AssetBundle数据
            if (mData is AssetBundle)
            {
                // Unload(false) frees the bundle's data but keeps assets already loaded from it.
                www.assetBundle.Unload(false);
            }

            if (OnLoaded != null)
            {
                OnLoaded.Invoke(mData);
            }
            www.Dispose();
        }
    }
}
