/*
 * Serializable base record for scene elements. It holds an id, name, model path, count, scale,
 * position, rotation, color, texture path and panel category, each behind a plain get/set
 * property. The parameterless constructor leaves every field at its default value, and the full
 * constructor assigns each value through its property.
 */
using System;
using UnityEngine;

[Serializable]
public class ElementDataBase
{
    //编号
    private int id;
    //名称
    private string name;
    //加载模型路径
    private string model;
    //量体
    private Vector3 scale;
    //位置
    private Vector3 position;
    //角度
    private Vector3 eulerAngles;
    //颜色
    private Color32 color;
    //数量
    private int count;
    //贴图路径
    private string mapPath;
    //类别
    private PanelName panel;

    public ElementDataBase() { }
    /// <summary>
    /// Argument order puts count before scale and mapPath before panel. Subclasses that take panel
    /// before mapPath have to swap the two when they call this constructor.
    /// </summary>
    public ElementDataBase(int id,string name,string model,int count,Vector3 scale,Vector3 position,Vector3 eulerAngles,Color32 color,string mapPath,PanelName panel)
    {
        this.Id = id;
        this.Name = name;
        this.Model = model;
        this.Count = count;
        this.Scale = scale;
        this.Position = position;
        this.EulerAngles = eulerAngles;
        this.Color = color;
        this.MapPath = mapPath;
        this.Panel = panel;
    }

    public int Id { get => id; set => id = value; }
    public string Name { get => name; set => name = value; }
    public string Model { get => model; set => model = value; }
    public Vector3 Scale { get => scale; set => scale = value; }
    public Vector3 Position { get => position; set => position = value; }
    public Vector3 EulerAngles { get => eulerAngles; set => eulerAngles = value; }
    public Color32 Color { get => color; set => color = value; }
    public int Count { get => count; set => count = value; }
    public string MapPath { get => mapPath; set => mapPath = value; }
    public PanelName Panel { get => panel; set => panel = value; }
}
