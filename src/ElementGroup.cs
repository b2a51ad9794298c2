/*
 * Base for groups of scene elements. It keeps the member list, the shared group data and the
 * currently selected member, and notifies listeners when size, position or values change.
 * Subclasses add members with AddElement and hand them back with RemoveElement. They end their own
 * Change with the base Change, which reapplies the stored position and raises OnValueChangeEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public abstract class ElementGroup:MonoBehaviour
{
    /// <summary>
    /// 保存所有元素
    /// </summary>
    public List<ElementBase> itemList;
    /// <summary>
    /// 该组元素的数据
    /// </summary>
    protected ElementGroupData groupData;
    /// <summary>
    /// 当前查看的元素
    /// </summary>
    protected ElementBase target;
    /// <summary>
    /// 当前查看的key
    /// </summary>
    protected string targetKey;
    public Action OnSizeChangeEvent;
    public Action OnPositionChangeEvent;
    public Action<ElementGroup> OnValueChangeEvent;
    public ElementGroupData Data
    {
        get
        {
            return groupData;
        }
        set
        {
            groupData = value;
        }
    }
    protected virtual void Awake()
    {

    }
    /// <summary>
    /// 将元素添加到元素组
    /// </summary>
    protected virtual void AddElement(ElementBase element)
    {
        // Duplicates are ignored, so the selection handlers are never subscribed twice for one
        // element.
        if (itemList.Contains(element))
            return;
        element.group = this;
        itemList.Add(element);
        element.OnSelectedEvent += ChildSelected;
        element.OnUnselectEvent += ChildUnselect;
    }
    /// <summary>
    /// 将元素移除从元素组
    /// </summary>
    protected virtual void RemoveElement(ElementBase element)
    {
        itemList.Remove(element);
        // The element goes back to ElementManager under its data Id. Its handlers are then
        // detached, so it no longer updates target.
        ElementManager.Push(element, element.Data.Id);
        element.OnSelectedEvent -= ChildSelected;
        element.OnUnselectEvent -= ChildUnselect;
    }
    /// <summary>
    /// 设置元素组的尺寸
    /// </summary>
    public virtual void SetSize(float length, float width, float height)
    {
        groupData.length = length;
        groupData.width = width;
        groupData.height = height;
        if (OnSizeChangeEvent != null)
            OnSizeChangeEvent();
    }
    /// <summary>
    /// 设置元素组坐标
    /// </summary>
    public virtual void SetPosition(Vector3 position)
    {
        groupData.position = position;
        // Both the stored data and the transform take the new position before listeners are told.
        transform.localPosition = position;
        if (OnPositionChangeEvent != null)
            OnPositionChangeEvent();
    }
    protected virtual void ChildSelected(ElementBase element)
    {
        // target follows the last selected member and is cleared by any unselect.
        target = element;
    }
    protected virtual void ChildUnselect(ElementBase element)
    {
        target = null;
    }
    public virtual void Change()
    {
        // Reapplying the stored position also raises OnPositionChangeEvent before
        // OnValueChangeEvent.
        SetPosition(groupData.position);
        if (OnValueChangeEvent != null)
            OnValueChangeEvent(this);
    }
}
