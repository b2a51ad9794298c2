/*
 * Fan-shaped element whose empty ChangeItem means assigning Data stores the record but applies
 * nothing to the transform, colour or map.
 */
using UnityEngine;
/// <summary>
/// 扇形
/// </summary>
public class FanSongELE : ElementBase {

    protected FanSongELEData m_Data;

    protected override void Awake()
    {
        base.Awake();
    }
    public FanSongELEData Data
    {
        set { m_Data = value; base.Data = value; }
        get { return m_Data; }
    }
    public override void ChangeItem()
    {
    }
}
