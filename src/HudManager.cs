/*
 * Creates text labels under a shared container that follow a world target, and is reached through
 * a static instance.
 */
using UnityEngine;

public class HudManager : MonoBehaviour
{
    public static HudManager instance;
    public GameObject hudPre;
    public Transform container;


    void Awake()
    {
        // Set in Awake, so GetHud callers must run after this object wakes.
        instance = this;
    }


    public GameObject GetHud(Transform target, string text)
    {

        GameObject go = Instantiate(hudPre, container);
        go.transform.localPosition = Vector3.zero;
        // The clone's position is reset and it is scaled to 0.24 on every axis.
        go.transform.localScale = Vector3.one*0.24f;
        UILabel label = go.GetComponent<UILabel>();
        label.text = text;
        UIFollowTarget follow = go.GetComponent<UIFollowTarget>();
        follow.target = target;

        return go;

    }
}
