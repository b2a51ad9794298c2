/*
 * Sound element that keeps its typed data and the base data as one object. ChangeItem is
 * overridden with an empty body, so the base version never runs for it.
 */
using UnityEngine;

public class SoundELE : ElementBase
{
    protected SoundELEData m_Data;
    protected override void Awake()
    {
        
        base.Awake();
    }
    public SoundELEData Data
    {
        get
        {
            return m_Data;
        }

        set
        {
            m_Data = value;
            base.Data = value;
        }
    }
    public override void ChangeItem()
    {
        
    }
}
