/*
 * Lays out this object's children evenly along a straight segment from start to end, and steps
 * their Euler angles from startAngle to endAngle, in world or local space as isWorld chooses.
 */
using UnityEngine;

public class AlignTool : MonoBehaviour
{
    /// <summary>
    /// start为位置
    /// </summary>
    public Vector3 start = new Vector3(-0.38f, 0f, 0.3f);
    public Vector3 end = new Vector3(-0.38f, 0f, -0.3f);
    public Vector3 startAngle = new Vector3(0f,0f,0f);
    public Vector3 endAngle = new Vector3(0f,90f,0f);
    /// <summary>
    /// When true, positions and angles are written as world values; otherwise they are relative to
    /// this object.
    /// </summary>
    public bool isWorld=false;

    public void Realign()
    {
        Vector3 pos, ang;
        int count;
        // With n children the span is split into n-1 steps, so the first child lands on start and
        // the last on end; a lone child uses 2 steps and sits at the midpoint. E.g. 3 children
        // from z 0.3 to -0.3 give a step of -0.3 and z values 0.3, 0, -0.3.
        count = transform.childCount == 1 ? 2 : transform.childCount-1;
        pos = (end - start) / count;
        ang = (endAngle - startAngle)/count;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.childCount == 1) {
                if (isWorld)
                {
                    transform.GetChild(i).position = start + pos;
                    transform.GetChild(i).eulerAngles = startAngle + ang;
                }
                else
                {
                    transform.GetChild(i).localPosition = start + pos;
                    transform.GetChild(i).localEulerAngles = startAngle + ang;
                }
            }
            else
            {
                if (isWorld)
                {
                    transform.GetChild(i).position = start + pos * i;
                    transform.GetChild(i).eulerAngles = startAngle + ang * i;
                }
                else
                {
                    transform.GetChild(i).localPosition = start + pos * i;
                    transform.GetChild(i).localEulerAngles = startAngle + ang * i;
                }
            }
        }
    }

    /// <summary>
    /// 重新排列子物体，
    /// </summary>
    /// <param name="start">开始物体的位置</param>
    /// <param name="end">走向为end，结束物体的位置；</param>
    public void Realign(Vector3 start,Vector3 end)
    {
        // Stores the new ends so later parameterless calls reuse them.
        this.start = start;
        this.end = end;
        this.Realign();
    }
}
