/*
 * Tracks the scene elements that are enabled, hands out and recycles element instances through one
 * shared pool keyed by type id, and relays tap selection so that only one element is selected at a
 * time. Every physics step it turns the tracked elements, and the settings of the single-instance
 * element groups, into a count per element id. It raises OnElementsInfoChangeEvent only when those
 * counts differ from the last published ones, and Price listens to that event. GroupData gathers
 * the data of all the groups as one list and can restore it. All state is static, but Push needs
 * an ElementManager to have run Awake first, because recycled elements are parented under
 * instance.
 */
using Frameworks.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 控制场景中元素的实例化
/// </summary>
public class ElementManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. Push reparents pooled elements under this object's transform, so it must exist
    /// before anything is pushed.
    /// </summary>
    public static ElementManager instance;
    /// <summary>
    /// One pool for every element type, keyed by the id passed to Push and Get. Its shared list
    /// holds at most 50 objects.
    /// </summary>
    static MonoPool<ElementBase> pool = new MonoPool<ElementBase>(50);
    /// <summary>
    /// Elements currently counted by UpdateElementInfo. EnableItem adds without duplicates and
    /// DisableItem removes.
    /// </summary>
    static List<ElementBase> elementList = new List<ElementBase>();
    /// <summary>
    /// Counts last published through OnElementsInfoChangeEvent, used to decide whether a new count
    /// is a change. It starts empty, so nothing fires until at least one id is counted.
    /// </summary>
    static Dictionary<int, int> cacheCountDict = new Dictionary<int, int>();
    /// <summary>
    /// Raised with the new id-to-count dictionary. That same instance becomes cacheCountDict, so a
    /// listener that modifies it changes what the next comparison sees.
    /// </summary>
    public static Action<Dictionary<int, int>> OnElementsInfoChangeEvent;

    /// <summary>
    /// The element last passed to SelectedElement; null until the first selection.
    /// </summary>
    public static ElementBase currentSelected;

    public static List<ElementGroupData> GroupData
    {
        get
        {
            // The getter builds a new list in a fixed order of 23 entries, reading each group's
            // current instance, so every group must have a current instance when this is read.
            List<ElementGroupData> result = new List<ElementGroupData>();
            result.Add(StageElEGroup.current.Data);
            result.Add(LightFrameELEGroup.current.Data);
            result.Add(ChairELEGroup.current.Data);
            result.Add(ScreenELEGroup.current.Data);
            result.Add(SideScreenELEGroup.current.Data);
            result.Add(HumanELEGroup.current.Data);
            result.Add(SoundELEGroup.current.Data);
            result.Add(FanSongELEGroup.current.Data);
            result.Add(StepSELEGroup.current.Data);
            result.Add(StepFELEGroup.current.Data);
            result.Add(LightBeamELEGroup.current.Data);
            result.Add(LightFaceELEGroup.current.Data);
            result.Add(LightFace1ELEGroup.current.Data);
            result.Add(LightBeam1ELEGroup.current.Data);
            result.Add(LightBeam2ELEGroup.current.Data);
            result.Add(LightBeam3ELEGroup.current.Data);
            result.Add(LightLedELEGroup.current.Data);
            result.Add(LightLed1ELEGroup.current.Data);
            result.Add(LightLed2ELEGroup.current.Data);
            result.Add(FloorELEGroup.current.Data);
            result.Add(BackgroundELEGroup.current.Data);
            result.Add(LogoELEGroup.current.Data);
            result.Add(FontELEGroup.current.Data);
            return result;
        }

        set
        {
            // Each item is matched by its runtime type and handed to the group of that type. Items
            // of other types, and null items (for which is yields false), are skipped, and when
            // two items share a type the later one wins.
            foreach (var item in value)
            {
                if(item is StageELEGroupData)
                {
                    StageElEGroup.current.Data = (StageELEGroupData)item;
                }
                else if (item is LightFrameELEGroupData)
                {
                    LightFrameELEGroup.current.Data = (LightFrameELEGroupData)item;
                }
                else if (item is ChairELEGroupData)
                {
                    ChairELEGroup.current.Data = (ChairELEGroupData)item;
                }
                else if (item is ScreenELEGroupData)
                {
                    ScreenELEGroup.current.Data = (ScreenELEGroupData)item;
                }
                else if (item is SideScreenELEGroupData)
                {
                    SideScreenELEGroup.current.Data = (SideScreenELEGroupData)item;
                }
                else if (item is HumanELEGroupData)
                {
                    HumanELEGroup.current.Data = (HumanELEGroupData)item;
                }
                else if (item is SoundELEGroupData)
                {
                    SoundELEGroup.current.Data = (SoundELEGroupData)item;
                }
                else if (item is FanSongELEGroupData)
                {
                    FanSongELEGroup.current.Data = (FanSongELEGroupData)item;
                }
                else if (item is StepSELEGroupData)
                {
                    StepSELEGroup.current.Data = (StepSELEGroupData)item;
                }
                else if (item is StepFELEGroupData)
                {
                    StepFELEGroup.current.Data = (StepFELEGroupData)item;
                }
                else if (item is LightBeamELEGroupData)
                {
                    LightBeamELEGroup.current.Data = (LightBeamELEGroupData)item;
                }
                else if (item is LightFaceELEGroupData)
                {
                    LightFaceELEGroup.current.Data = (LightFaceELEGroupData)item;
                }
                else if (item is LightFace1ELEGroupData)
                {
                    LightFace1ELEGroup.current.Data = (LightFace1ELEGroupData)item;
                }
                else if (item is LightBeam1ELEGroupData)
                {
                    LightBeam1ELEGroup.current.Data = (LightBeam1ELEGroupData)item;
                }
                else if (item is LightBeam2ELEGroupData)
                {
                    LightBeam2ELEGroup.current.Data = (LightBeam2ELEGroupData)item;
                }
                else if (item is LightBeam3ELEGroupData)
                {
                    LightBeam3ELEGroup.current.Data = (LightBeam3ELEGroupData)item;
                }
                else if (item is LightLedELEGroupData)
                {
                    LightLedELEGroup.current.Data = (LightLedELEGroupData)item;
                }
                else if (item is LightLed1ELEGroupData)
                {
                    LightLed1ELEGroup.current.Data = (LightLed1ELEGroupData)item;
                }
                else if (item is LightLed2ELEGroupData)
                {
                    LightLed2ELEGroup.current.Data = (LightLed2ELEGroupData)item;
                }
                else if (item is FloorELEGroupData)
                {
                    FloorELEGroup.current.Data = (FloorELEGroupData)item;
                }
                else if (item is BackgroundELEGroupData)
                {
                    BackgroundELEGroup.current.Data = (BackgroundELEGroupData)item;
                }
                else if (item is LogoELEGroupData)
                {
                    LogoELEGroup.current.Data = (LogoELEGroupData)item;
                }
                else if (item is FontELEGroupData)
                {
                    FontELEGroup.current.Data = (FontELEGroupData)item;
                }
            }
        }
    }

    private void Awake()
    {
        // Registers as the instance and listens for selection. OnDestroy removes the same handler,
        // so a destroyed manager is not called.
        instance = this;
        UIEvent.OnSelectedEvent += SelectedElement;
    }

    private void OnDestroy()
    {
        UIEvent.OnSelectedEvent -= SelectedElement;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    private void FixedUpdate()
    {
        // Counts are rebuilt from scratch each physics step, so any change to the tracked elements
        // or the group settings is picked up by the next step.
        UpdateElementInfo();
    }
    public static void Init()
    {

    }
    /// <summary>
    /// 从池中获取元素
    /// </summary>
    /// <returns></returns>
    public static T Get<T>(int id,  string model) where T : ElementBase
    {
        // Takes a pooled instance registered under id, or null when there is none. The as cast
        // also yields null if the pooled object is not a T, and in both cases a fresh one is made.
        T element = pool.Get(id) as T;
        if (element == null)
        {
            // model is a Resources path. A path with no prefab of type T gives null, and the clone
            // then fails.
            T perfab = Resources.Load<T>(model);
            element = Instantiate(perfab);
        }
        // Pooled objects are stored inactive, so both reused and new instances are activated here
        // before being returned.
        element.gameObject.SetActive(true);
        return element;
    }

    public static void Push(ElementBase element,int id)
    {
        // Parented under the manager and deactivated before pooling. The id must match the one
        // later passed to Get for this object to be reused.
        element.transform.SetParent(instance.transform);
        element.gameObject.SetActive(false);
        pool.Push(element,id);
    }

    public static void EnableItem(ElementBase element)
    {
        // Contains keeps each element listed once, so repeated enables do not double its count.
        if (!elementList.Contains(element))
        {
            elementList.Add(element);
        }
    }

    public static void DisableItem(ElementBase element)
    {
        // Removing an element that is not in the list does nothing.
        elementList.Remove(element);
    }
    /// <summary>
    /// 更新已添加在场景中的物件的信息
    /// </summary>
    public static void UpdateElementInfo()
    {
        // A new dictionary each call. It is compared with cacheCountDict below and, if different,
        // replaces it.
        Dictionary<int, int> countDict = new Dictionary<int, int>();
        foreach (var item in elementList)
        {
            // Elements without data and the listed ids are never counted, so those ids never
            // appear in the published counts.
            if (item.Data == null || item.Data.Id == 3 || item.Data.Id == 5 || item.Data.Id == 6 || item.Data.Id == 10 || item.Data.Id == 13
                || item.Data.Id == 14 || item.Data.Id == 15 || item.Data.Id == 16 || item.Data.Id == 18 || item.Data.Id == 19 || item.Data.Id == 20
                 || item.Data.Id == 21 || item.Data.Id == 23)
            {
                continue;
            }
            // Each id starts at zero the first time it is seen.
            if (!countDict.ContainsKey(item.Data.Id))
            {
                countDict.Add(item.Data.Id, 0);
            }
            int num = countDict[item.Data.Id];
            // Ids 9 and 22 count as 1 however many instances exist. Every other id sums
            // GetChangeUnitCount, so two elements reporting 6 and 8 give 14.
            if (item.Data.Id == 9 || item.Data.Id == 22)
            {
                num = 1;
            }
            else
            {
                num += item.GetChangeUnitCount();
            }
            countDict[item.Data.Id] = num;
        }
        //计算舞台的元素信息
        if (countDict.ContainsKey(1))
        {
            int isShowStage;
            // Each visibility flag becomes 1 or 0, so a hidden part drops out of the sum by
            // multiplication; the same pattern is used for every group below.
            if (StageElEGroup.current.Data.isShowStage)
            {
                isShowStage = 1;
            }
            else
            {
                isShowStage = 0;
            }
            int isShowT;
            if (StageElEGroup.current.Data.isShowT)
            {
                isShowT = 1;
            }
            else
            {
                isShowT = 0;
            }
            // Only when id 1 was counted is its value replaced with one computed from the stage
            // group. Each axis of Scale is truncated before multiplying: child 0 with x 3.7 and z
            // 2.2 gives 3*2 = 6, and child 1 with x 2 and z 4 gives 8, for a total of 14 with both
            // shown or 6 with isShowT off. childDatas must hold at least two entries.
            countDict[1] = (int)(StageElEGroup.current.Data.childDatas[0].Scale.x) * (int)(StageElEGroup.current.Data.childDatas[0].Scale.z) * isShowStage
                + (int)(StageElEGroup.current.Data.childDatas[1].Scale.x) * (int)(StageElEGroup.current.Data.childDatas[1].Scale.z) * isShowT;
        }
        //计算灯架的元素信息
        if (countDict.ContainsKey(2))
        {
            int isShowMiddle;
            if (LightFrameELEGroup.current.Data.isShowMiddle)
            {
                isShowMiddle = 1;
            }
            else
            {
                isShowMiddle = 0;
            }
            int isShowSide;
            if (LightFrameELEGroup.current.Data.isShowSide)
            {
                isShowSide = 1;
            }
            else
            {
                isShowSide = 0;
            }
            int isShowFront;
            if (LightFrameELEGroup.current.Data.isShowFront)
            {
                isShowFront = 1;
            }
            else
            {
                isShowFront = 0;
            }
            // Id 2 is recomputed from child 0 of the light frame group: middle = x*y, side =
            // y*z*2, and front = frontLength*y, with each factor truncated. For example, x 6, y 3,
            // z 4 and frontLength 5 with all parts shown give 18 + 24 + 15 = 57.
            int middleCount = 0, sideCount = 0, frontCount = 0;
            middleCount = (int)(LightFrameELEGroup.current.Data.childDatas[0].Scale.x) * (int)(LightFrameELEGroup.current.Data.childDatas[0].Scale.y);
            sideCount = (int)(LightFrameELEGroup.current.Data.childDatas[0].Scale.y) * (int)(LightFrameELEGroup.current.Data.childDatas[0].Scale.z) * 2;
            frontCount = (int)(LightFrameELEGroup.current.Data.frontLength) * (int)(LightFrameELEGroup.current.Data.childDatas[0].Scale.y);
            countDict[2] = middleCount * isShowMiddle + sideCount * isShowSide + frontCount * isShowFront;
        }
        //计算屏幕的元素信息
        if (countDict.ContainsKey(4))
        {
            int isShowScreen;
            if (ScreenELEGroup.current.Data.isShowScreen)
            {
                isShowScreen = 1;
            }
            else
            {
                isShowScreen = 0;
            }
            int isShowSide;
            if (SideScreenELEGroup.current.Data.isShowSide)
            {
                isShowSide = 1;
            }
            else
            {
                isShowSide = 0;
            }
            // Id 4 combines the main screen and side screen groups: child 0 of the main screen
            // gives x*y, and each side screen child adds x*y*2. A main screen of 4 by 3 and one
            // side child of 2 by 3 give 12 + 12 = 24 when both are shown.
            int baseCount = 0, sliceCount = 0;
            baseCount= (int)(ScreenELEGroup.current.Data.childDatas[0].Scale.x)*(int)(ScreenELEGroup.current.Data.childDatas[0].Scale.y);
            foreach (var item in SideScreenELEGroup.current.Data.childDatas)
            {
                sliceCount += (int)(item.Scale.x) * (int)(item.Scale.y) * 2;
            }
            countDict[4] = baseCount * isShowScreen + sliceCount * isShowSide;
        }
        //计算音响组元素信息
        if (countDict.ContainsKey(7))
        {
            // Sound gets one unit per child entry, so the count equals the number of children when
            // shown and 0 when hidden.
            int isShowSound;
            if (SoundELEGroup.current.Data.isShowSound)
            {
                isShowSound = 1;
            }
            else
            {
                isShowSound = 0;
            }
            int soundCount = 0;
            foreach (var item in SoundELEGroup.current.Data.childDatas)
            {
                soundCount += 1;
            }
            countDict[7] = soundCount * isShowSound;
        }
        //计算风扇组元素信息
        if (countDict.ContainsKey(8))
        {
            int isShowFanSong;
            if (FanSongELEGroup.current.Data.isShowFanSong)
            {
                isShowFanSong = 1;
            }
            else
            {
                isShowFanSong = 0;
            }
            // Each fan child counts as 2, so three children give 6 when shown.
            int fanSongCount = 0;
            foreach (var item in FanSongELEGroup.current.Data.childDatas)
            {
                fanSongCount += 2;
            }
            countDict[8] = fanSongCount * isShowFanSong;
        }
        //计算光柱灯组元件信息
        if (countDict.ContainsKey(11))
        {
            // Seven flags, one per part, decide which of the seven totals below enter the sum for
            // id 11.
            int isShowM;
            if (LightBeamELEGroup.current.Data.isShowM)
            {
                isShowM = 1;
            }
            else
            {
                isShowM = 0;
            }
            int isShowSide;
            if (LightBeamELEGroup.current.Data.isShowSide)
            {
                isShowSide = 1;
            }
            else
            {
                isShowSide = 0;
            }
            int isShowBeam;
            if (LightBeam1ELEGroup.current.Data.isShowBeam)
            {
                isShowBeam = 1;
            }
            else
            {
                isShowBeam = 0;
            }
            int isShowM2;
            if (LightBeam2ELEGroup.current.Data.isShowM)
            {
                isShowM2 = 1;
            }
            else
            {
                isShowM2 = 0;
            }
            int isShowSide2;
            if (LightBeam2ELEGroup.current.Data.isShowSide)
            {
                isShowSide2 = 1;
            }
            else
            {
                isShowSide2 = 0;
            }
            int isShowM3;
            if (LightBeam3ELEGroup.current.Data.isShowM)
            {
                isShowM3 = 1;
            }
            else
            {
                isShowM3 = 0;
            }
            int isShowSide3;
            if (LightBeam3ELEGroup.current.Data.isShowSide)
            {
                isShowSide3 = 1;
            }
            else
            {
                isShowSide3 = 0;
            }
            // For LightBeam, LightBeam2 and LightBeam3, a child with isMiddle set adds Count*2 to
            // the side total, and any other child adds Count to the middle total. Every LightBeam1
            // child adds Count*2. For example, LightBeam children {isMiddle, Count 3} and {not
            // isMiddle, Count 4} give side 6 and middle 4, so 10 with both flags on.
            int middleCount = 0, sideCount = 0, beamCount = 0, middleCount2 = 0, sideCount2 = 0, middleCount3 = 0, sideCount3 = 0;
            foreach (var item in LightBeamELEGroup.current.Data.childDatas)
            {
                if (item.isMiddle)
                {
                    sideCount += (item.Count) * 2;
                }
                else
                {
                    middleCount += (item.Count);
                }
            }
            foreach (var item in LightBeam1ELEGroup.current.Data.childDatas)
            {
                beamCount += (item.Count) * 2;
            }
            foreach (var item in LightBeam2ELEGroup.current.Data.childDatas)
            {
                if (item.isMiddle)
                {
                    sideCount2 += (item.Count) * 2;
                }
                else
                {
                    middleCount2 += (item.Count);
                }
            }
            foreach (var item in LightBeam3ELEGroup.current.Data.childDatas)
            {
                if (item.isMiddle)
                {
                    sideCount3 += (item.Count) * 2;
                }
                else
                {
                    middleCount3 += (item.Count);
                }
            }
            countDict[11] = middleCount * isShowM + sideCount * isShowSide + beamCount * isShowBeam + middleCount2 * isShowM2 + sideCount2 * isShowSide2 + middleCount3 * isShowM3 + sideCount3 * isShowSide3;
        }
        //计算面灯组元件信息
        if (countDict.ContainsKey(12))
        {
            int isShowFace;
            if (LightFaceELEGroup.current.Data.isShowFace)
            {
                isShowFace = 1;
            }
            else
            {
                isShowFace = 0;
            }
            int isShowFace2;
            if (LightFace1ELEGroup.current.Data.isShowFace)
            {
                isShowFace2 = 1;
            }
            else
            {
                isShowFace2 = 0;
            }
            // Id 12 uses only the Count of the first child of each face group, so both groups need
            // at least one child. Counts of 8 and 5 give 13 when both groups are shown.
            int faceCount = 0, faceCount2 = 0;
            faceCount = LightFaceELEGroup.current.Data.childDatas[0].Count;
            faceCount2 = LightFace1ELEGroup.current.Data.childDatas[0].Count;
            countDict[12] = faceCount * isShowFace + faceCount2 * isShowFace2;
        }
        //计算LED灯组元件信息
        if (countDict.ContainsKey(17))
        {
            int isShowM;
            if (LightLedELEGroup.current.Data.isShowM)
            {
                isShowM = 1;
            }
            else
            {
                isShowM = 0;
            }
            int isShowSide;
            if (LightLedELEGroup.current.Data.isShowSide)
            {
                isShowSide = 1;
            }
            else
            {
                isShowSide = 0;
            }
            int isShowLed;
            if (LightLed1ELEGroup.current.Data.isShowLed)
            {
                isShowLed = 1;
            }
            else
            {
                isShowLed = 0;
            }
            int isShowM2;
            if (LightLed2ELEGroup.current.Data.isShowM)
            {
                isShowM2 = 1;
            }
            else
            {
                isShowM2 = 0;
            }
            int isShowSide2;
            if (LightLed2ELEGroup.current.Data.isShowSide)
            {
                isShowSide2 = 1;
            }
            else
            {
                isShowSide2 = 0;
            }
            // Id 17 follows the beam pattern over three groups. In LightLed and LightLed2, a child
            // with isMiddle set adds Count*2 to the side total and any other child adds Count to
            // the middle total. Each LightLed1 child adds its Count once.
            int middleCount = 0, sideCount = 0, ledCount = 0, middleCount2 = 0, sideCount2 = 0;
            foreach (var item in LightLedELEGroup.current.Data.childDatas)
            {
                if (item.isMiddle)
                {
                    sideCount += (item.Count) * 2;
                }
                else
                {
                    middleCount += (item.Count);
                }
            }
            foreach (var item in LightLed1ELEGroup.current.Data.childDatas)
            {
                ledCount += (item.Count);
            }
            foreach (var item in LightLed2ELEGroup.current.Data.childDatas)
            {
                if (item.isMiddle)
                {
                    sideCount2 += (item.Count) * 2;
                }
                else
                {
                    middleCount2 += (item.Count);
                }
            }
            countDict[17] = middleCount * isShowM + sideCount * isShowSide + ledCount * isShowLed + middleCount2 * isShowM2 + sideCount2 * isShowSide2;
        }
        // The counts changed if the number of ids differs, or if any id is new or has a different
        // value. Equal key counts plus a match for every new key mean the two dictionaries hold
        // the same pairs.
        bool isChange = false;
        if(countDict.Count != cacheCountDict.Count)
        {
            isChange = true;
        }
        foreach (var item in countDict)
        {
            if (!cacheCountDict.ContainsKey(item.Key) || cacheCountDict[item.Key] != countDict[item.Key])
            {
                isChange = true;
                break;
            }
        }
        if (isChange)
        {
            // The cache is replaced and the event raised only on a change, so listeners such as
            // Price recompute once per real change rather than every physics step.
            cacheCountDict = countDict;
            if (OnElementsInfoChangeEvent != null)
            {
                OnElementsInfoChangeEvent(countDict);
            }
        }
    }
    /// <summary>
    /// Sends the unselect event to the previous element before selecting the new one, so selecting
    /// the same element again sends it unselect and then select. element must not be null, since
    /// SendSelectedEvent is called on it after currentSelected is already set.
    /// </summary>
    private static void SelectedElement(ElementBase element)
    {
        if(currentSelected != null)
        {
            currentSelected.SendUnselectEvent();
        }
        currentSelected = element;
        element.SendSelectedEvent();
    }
}
