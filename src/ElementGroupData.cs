/*
 * Serializable group records. A shared base holds instance and type ids, size, child count, child
 * id and position. Each subclass adds show flags for one element kind and usually a typed
 * childDatas list of that kind's element records. Group behaviour classes read these flags and
 * lists to build and show their children. The base constructors fill progressively more fields,
 * and any value a constructor leaves out stays zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ElementGroupData
{
    /// <summary>
    /// instanceId and id are separate values; every constructor sets both.
    /// </summary>
    public int instanceId;
    public int id;
    public float length;
    public float width;
    public float height;
    public int childCount;
    public Vector3 position;
    public int childId;
    public ElementGroupData() { }
    /// <summary>
    /// Sets only the ids and the position; length, width, height, childCount and childId stay zero.
    /// </summary>
    public ElementGroupData (int instanceId, int id, Vector3 position)
    {
        this.id = id;
        this.instanceId = instanceId;
        this.position = position;
    }

    /// <summary>
    /// Adds the three sizes, while childCount and childId stay zero.
    /// </summary>
    public ElementGroupData(int instanceId, int id, float length, float width, float height, Vector3 position)
    {
        this.id = id;
        this.instanceId = instanceId;
        this.length = length;
        this.width = width;
        this.height = height;
        this.position = position;
    }

    /// <summary>
    /// Sets every base field.
    /// </summary>
    public ElementGroupData(int instanceId, int id, float length, float width, float height, int childCount, int childId, Vector3 position)
    {
        this.id = id;
        this.instanceId = instanceId;
        this.length = length;
        this.width = width;
        this.height = height;
        this.childCount = childCount;
        this.position = position;
        this.childId = childId;
    }
}

/// <summary>
/// Describes a chair grid with row and column counts and spacings, colors, a Y rotation, a position
/// and per-row and per-column lists. Unlike the other groups here, it has no childDatas list.
/// </summary>
public class ChairELEGroupData:ElementGroupData
{
    public int rowCount;
    public int columnCount;
    public float rowSpace;
    public float columnSpace;
    public Color32 color;
    public Color32 colorJie;
    public float rotationY;
    public float posX;
    public float posZ;
    public bool isShowChair;
    public bool isShowSiDai;
    public bool isShowBei;
    public List<ChairMatrixData> rows;
    public List<ChairMatrixData> columns;
}

/// <summary>
/// This group and the others without their own constructor use the implicit parameterless one, so
/// childDatas is null until it is assigned.
/// </summary>
public class FanSongELEGroupData : ElementGroupData
{
    public bool isShowFanSong;
    public List<FanSongELEData> childDatas;
}

public class FloorELEGroupData : ElementGroupData
{
    public bool isShowTexture;
    public bool isShowFloor;
    public List<FloorELEData> childDatas;
}

public class FontELEGroupData : ElementGroupData
{
    public bool isShowFont;
    public List<FontELEData> childDatas;
}

public class HumanELEGroupData : ElementGroupData
{
    public bool isShowHuman;
    public List<HumanELEData> childDatas;
}

public class LightBeam1ELEGroupData : ElementGroupData
{
    public bool isShowBeam;
    public List<LightBeam1ELEData> childDatas;
}

/// <summary>
/// The groups with both isShowM and isShowSide hold children whose data type has an isMiddle flag.
/// </summary>
public class LightBeam2ELEGroupData : ElementGroupData
{
    public bool isShowM;
    public bool isShowSide;
    public List<LightBeam2ELEData> childDatas;
}

public class LightBeam3ELEGroupData : ElementGroupData
{
    public bool isShowM;
    public bool isShowSide;
    public List<LightBeam3ELEData> childDatas;
}

public class LightBeamELEGroupData : ElementGroupData
{
    public bool isShowM;
    public bool isShowSide;
    public List<LightBeamELEData> childDatas;
}

public class LightFace1ELEGroupData : ElementGroupData
{
    public bool isShowFace;
    public List<LightFace1ELEData> childDatas;
}

public class LightFaceELEGroupData : ElementGroupData
{
    public bool isShowFace;
    public List<LightFaceELEData> childDatas;
}

/// <summary>
/// This group, along with the screen, side-screen and stage groups, declares a constructor and no
/// parameterless one, so it can only be built with the full base argument set.
/// </summary>
public class LightFrameELEGroupData : ElementGroupData
{
    public float frontLength;
    public float frontPosZ;
    public float posX;
    public float posZ;
    public float rotation;
    public bool isShowMiddle;
    public bool isShowSide;
    public bool isShowFront;
    public Color32 color;
    public List<LightFrameELEData> childDatas;

    /// <summary>
    /// childDatas is null when the argument is omitted, so code that reads it must allow for a
    /// missing list.
    /// </summary>
    public LightFrameELEGroupData(int instanceId, int id, float length, float width, float height, int childCount, int childId, Vector3 position,List<LightFrameELEData> childDatas = null) : base(instanceId, id, length, width, height, childCount, childId, position)
    {
        this.childDatas = childDatas;
    }
}

public class LightLed1ELEGroupData : ElementGroupData
{
    public bool isShowLed;
    public List<LightLed1ELEData> childDatas;
}

public class LightLed2ELEGroupData : ElementGroupData
{
    public bool isShowM;
    public bool isShowSide;
    public List<LightLed2ELEData> childDatas;
}

public class LightLedELEGroupData : ElementGroupData
{
    public bool isShowM;
    public bool isShowSide;
    public List<LightLedELEData> childDatas;
}

public class LogoELEGroupData : ElementGroupData
{
    public bool isShowLogo;
    public List<LogoELEData> childDatas;
}

public class ScreenELEGroupData:ElementGroupData
{
    public bool isShowScreen;
    public List<ScreenELEData> childDatas;

    /// <summary>
    /// The isShowT argument is stored as isShowScreen.
    /// </summary>
    public ScreenELEGroupData(int instanceId, int id, float length, float width, float height, int childCount, int childId, Vector3 pos,bool isShowT, List<ScreenELEData> childDatas):base(instanceId, id, length, width, height, childCount, childId, pos)
    {
        this.isShowScreen = isShowT;
        this.childDatas = childDatas;
    }
}

public class SideScreenELEGroupData : ElementGroupData
{
    public bool isShowSide;
    public List<SideScreenELEData> childDatas;

    /// <summary>
    /// The isShowT argument is stored as isShowSide.
    /// </summary>
    public SideScreenELEGroupData(int instanceId, int id, float length, float width, float height, int childCount, int childId, Vector3 pos, bool isShowT, List<SideScreenELEData> childDatas) : base(instanceId, id, length, width, height, childCount, childId, pos)
    {
        this.isShowSide = isShowT;
        this.childDatas = childDatas;
    }
}

public class SoundELEGroupData : ElementGroupData
{
    public bool isShowSound;
    public List<SoundELEData> childDatas;
}

public class StageELEGroupData:ElementGroupData
{
    public bool isShowStage;
    public bool isShowT;
    public List<StageELEData> childDatas;

    /// <summary>
    /// isShowT comes before isShowStage; both are bool, so swapping the two arguments swaps the
    /// flags without a compile error.
    /// </summary>
    public StageELEGroupData(int instanceId, int id, float length, float width, float height, int childCount, int childId, Vector3 pos,bool isShowT,bool isShowStage, List<StageELEData> childDatas) : base(instanceId, id, length, width, height, childCount, childId, pos)
    {
        this.childDatas = childDatas;
        this.isShowStage = isShowStage;
        this.isShowT = isShowT;
    }
}

public class StepFELEGroupData : ElementGroupData
{    
    public bool isShowStepF;
    public List<StepFELEData> childDatas;
}

public class StepSELEGroupData : ElementGroupData
{
    public bool isShowStepS;
    public List<StepSELEData> childDatas;
}
