/*
 * Plays a timed showcase animation of one piece of equipment in front of showCamera. StartShow
 * picks a display node under the camera for the equipment type, builds or reuses the model, resets
 * the field of view and enters the appear phase. Update then runs a small state machine: appear
 * runs once, then loopgo and loopback alternate until StopShow sets the state to over. All phases
 * share the lastTime timer, which each phase advances by Time.deltaTime, clamps to its own
 * duration and resets to zero when it moves on. Each phase dispatches on equipData.type to
 * routines that move or spin the model and zoom the camera.
 */
using UnityEngine;

public class EquipComeShow : MonoBehaviour
{
    /// <summary>
    /// Must be assigned, and must have child nodes named ErulerArrow, ErulerBow, ErulerSight and
    /// ErulerGlave, because CreateEquip looks them up by name with no null check.
    /// </summary>
    public Camera showCamera;

    private GameObject equip;
    private EquipData equipData;

    /// <summary>
    /// Starts as over, so Update does nothing until StartShow is called.
    /// </summary>
    private EquipShowStatus status = EquipShowStatus.over;

    /// <summary>
    /// Length of the appear phase in seconds; CreateEquip overwrites it for each equipment type, so
    /// this starting value only lasts until the first show.
    /// </summary>
    private float appearTime = 2.0f;
    private float loopGoTime = 5.0f;
    private float loopBackTime = 0.8f;

    /// <summary>
    /// Arrows spin 180 degrees per second about their local z axis in every phase.
    /// </summary>
    Vector3 arrowRotationPerSecond = new Vector3(0f, 0f, 180f);

    
    void Update()
    {
        // StopShow only halts the animation here; the model and its display node stay active.
        if (status == EquipShowStatus.over) return;
        if (status == EquipShowStatus.appear) EquipAppear();
        else if (status == EquipShowStatus.loopback) EquipLoopBack();
        else if (status == EquipShowStatus.loopgo) EquipLoopGo();
    }

    public void StopShow() 
    {
        status = EquipShowStatus.over;
    }

    private GameObject erulerObj;
    private GameObject transformObj;
    private float lastTime = 0.0f;
    public void StartShow(EquipData equipdata)
    {
        // The timer is reset before the new model is built, so the appear phase starts from zero
        // even if a show was already running.
        lastTime = 0.0f;
        bool isDestroy = true;
        // This checks the previous equipment before it is replaced. A gear model is a child
        // already in the scene, found rather than instantiated, so it must only be hidden with its
        // node, not destroyed.
        if(equipData != null && equipData.type == EquipType.gear)
        {
            isDestroy = false;
        }
        equipData = equipdata;

        // 45 is the resting angle that the loop phases zoom away from and return to.
        showCamera.fieldOfView = 45;

        DestroyOldEquip(isDestroy);

        CreateEquip();

        status = EquipShowStatus.appear;
    }

    public void DestroyOldEquip(bool isisDestroy=true)
    {
        // Nothing has been shown before the first CreateEquip, so erulerObj is null and this call
        // does nothing.
        if (erulerObj != null)
        {
            if(isisDestroy && equip != null)
            {
                Destroy(equip);
            }
            erulerObj.gameObject.SetActive(false);
        }
    }
    bool isAdjust = false;
    public void CreateEquip()
    {
      
        // Each branch sets appearTime, picks the node to show, and sets transformObj, the object
        // the animation routines move and rotate.
        if (equipData.type == EquipType.arrow)
        {
            //节点
            erulerObj = showCamera.transform.Find("ErulerArrow").gameObject;
            //模型
            equip = ResourceManager.CreateEquip(equipData.fileName[0]);
            //直接转动的物体
            transformObj = equip;
            // Passing false keeps the local transform, so the position and rotation set next are
            // relative to the display node.
            equip.transform.SetParent(erulerObj.transform, false);   
            //设置物体的位置
            equip.transform.localPosition = new Vector3(0, 0, 0);
            //设置物体的角度
            transformObj.transform.localRotation = new Quaternion(0, 0, 0, 0);
          
            appearTime = 2.0f;
        }
        else if (equipData.type == EquipType.bow || equipData.type == EquipType.battleBow)
        {
            appearTime = 0.5f;    
            erulerObj = showCamera.transform.Find("ErulerBow").gameObject;
            equip = ResourceManager.CreateEquip(equipData.fileName[0]);
            transformObj = equip;
            equip.transform.SetParent(erulerObj.transform, false);        
            // The bow model contains its own sight child, which is hidden while the bow is on
            // display.
            equip.transform.Find("sight").gameObject.SetActive(false);           
            equip.transform.localPosition = new Vector3(-1, 0, 0);
            transformObj.transform.localRotation = new Quaternion(0, 0, 0, 0);
        }
        else if(equipData.type == EquipType.sight)
        {
            appearTime = 0.8f;
            erulerObj = showCamera.transform.Find("ErulerSight").gameObject;
            // For sights the animation moves a TransformObj holder inside the node, and the sight
            // model is a child of that holder, so its offset and scale below stay fixed while the
            // holder moves.
            transformObj = erulerObj.transform.Find("TransformObj").gameObject;
            equip = ResourceManager.CreateEquip(equipData.fileName[0]);
            equip.transform.SetParent(transformObj.transform, false);
            equip.transform.localPosition = new Vector3(-0.168f, 0.015f, 0);
            equip.transform.localScale = new Vector3(1.222f,1f,1f);
            transformObj.transform.localPosition = new Vector3(-0.168f,0,-0.1f);
            transformObj.transform.localRotation = new Quaternion(0, 0, 0, 0);
        }
        else if (equipData.type == EquipType.gear)
        {
            appearTime = 0.5f;
            erulerObj = showCamera.transform.Find("ErulerGlave").gameObject;
            equip = erulerObj.transform.Find("wolfarms_skin_new").gameObject;
            // Each fileName entry fills the slot child named Glaves1, Glaves2 and so on. For
            // example, three entries with the second empty show Glaves1 and Glaves3 and hide
            // Glaves2.
            for(int i = 0;i< equipData.fileName.Count; ++i)
            {
                string name = "Glaves" + (i + 1);
                GameObject obj =  equip.transform.Find(name).gameObject;
                if(equipData.fileName[i] == string.Empty)
                {
                    obj.SetActive(false);
                }
                else
                {
                    obj.SetActive(true);
                    string str = ResourceManager.pathGamePref + "character/wolfarms_xzst/Materials/" + equipData.fileName[i];
                    for (int j = 0; j < obj.transform.childCount; ++j)
                    {
                        // Every child of the slot must have a SkinnedMeshRenderer, and all of them
                        // get the same material loaded from Resources.
                        obj.transform.GetChild(j).GetComponent<SkinnedMeshRenderer>().material = Resources.Load(str, typeof(Material)) as Material;
                    }
                }
            }
            transformObj = equip;
            equip.transform.localPosition = new Vector3(0, 0f, 0);
            // A 60 degree tilt on x is the pose GlavesAppear starts from, so the first frame does
            // not jump.
            equip.transform.localEulerAngles = new Vector3(60f, 0, 0);
        }
        if (erulerObj != null)
            erulerObj.SetActive(true);
    }

    private void EquipAppear()
    {
        lastTime += Time.deltaTime;
        // The clamp makes the last frame draw the exact end pose. With appearTime 0.5 and frames
        // of 0.2 s, lastTime goes 0.2, 0.4, then 0.6 clamped to 0.5, after which the phase ends.
        if (lastTime >= appearTime)
        {
            lastTime = appearTime;
        }

        switch (equipData.type)
        {
            case EquipType.arrow:
                ArrowAppear();
                break;
            case EquipType.bow:
            case EquipType.battleBow:
                BowAppear();
                break;
            case EquipType.gear:
                GlavesAppear();
                break;
            case EquipType.sight:
                SightAppear();
                break;
            // Other types get no motion but still go through the timed phases.
            default:
                break;
        }

        if (lastTime >= appearTime)
        {
            AfterEquipAppear();
        }
    }

    private void AfterEquipAppear()
    {
        // The appear phase only runs once; after it the show keeps alternating between loopgo and
        // loopback.
        status = EquipShowStatus.loopgo;
        lastTime = 0.0f;
    }

    private void ArrowAfterAppear()
    {
        showCamera.fieldOfView = 45f;
    }
    
    private void ArrowAppear()
    {
        transformObj.transform.Rotate(arrowRotationPerSecond * Time.deltaTime, Space.Self);
    }
    private void ArrowAppear1()
    {
        float startFOV = 45f;
        float goFOV = 25f;

        Vector3 position = new Vector3(0, 0, 0);
        float startZ = -5f;
        float goZ = 0f;

        if (lastTime <= 0.2f * appearTime)
        {
            position.z = Mathf.Lerp(startZ, goZ, (lastTime) / (appearTime * 0.2f));
            transformObj.transform.localPosition = position;
            showCamera.fieldOfView = Mathf.Lerp(startFOV, goFOV, (lastTime) / (appearTime * 0.7f));
        }
        else if (lastTime > 0.7f * appearTime)
        {
            showCamera.fieldOfView= Mathf.Lerp(goFOV, startFOV, (lastTime - appearTime * 0.7f)/ (appearTime * 0.3f));
        }
        else
        {
            position.z = Mathf.Lerp(startZ, goZ, (lastTime) / (appearTime * 0.2f));
            transformObj.transform.localPosition = position;
            showCamera.fieldOfView = Mathf.Lerp(startFOV, goFOV, (lastTime) / (appearTime * 0.7f));
        }
    }
    private void BowAppear()
    {
        Vector3 position = new Vector3(0, 0, 0);
        float startX = -2f;
        float goX = 0f;
        // Slides the bow along local x from -2 to 0 over the appear phase.
        position.x = Mathf.Lerp(startX, goX, lastTime / appearTime);
        transformObj.transform.localPosition = position;

        float lastTime1 = 0.0f;
        if (lastTime <= appearTime)
        {
            lastTime1 = Time.deltaTime;
        }
        else
        {
            lastTime = appearTime;
            lastTime1 = Time.deltaTime - (lastTime - appearTime);
        }
        // Spin rate is 360 / appearTime degrees per second about the bow's negative up axis, which
        // gives one full turn over the phase: 720 degrees per second for the 0.5 s bow appear.
        Vector3 speed = -(transformObj.transform.up).normalized * 360f / appearTime;
        transformObj.transform.Rotate(speed * lastTime1, Space.World);

        Quaternion rotation = transformObj.transform.rotation;
        // Zeroing the x and z quaternion components leaves only y and w, which removes any tilt so
        // the bow only keeps its turn about the vertical axis.
        rotation.x = 0;
        rotation.z = 0;
        transformObj.transform.rotation = rotation;
    }
    void GlavesAppear()
    {
        Vector3 startRotation = new Vector3(60f, 0, 0);
        Vector3 toRotation = new Vector3(0, 0, 0);

        Vector3 nextRotation = startRotation;
        // Tilts the gear from 60 degrees on x back to upright over the appear phase.
        nextRotation.x = Mathf.Lerp(startRotation.x, toRotation.x, lastTime / appearTime);
        transformObj.transform.localEulerAngles = nextRotation;


    }
    void SightAppear()
    {
        Vector3 startPosition = new Vector3(-0.5f, 0f, -0.1f);
        Vector3 endPosition = new Vector3(0, 0f, 0);

        Vector3 nextPosition = startPosition;
        // Moves the holder from (-0.5, 0, -0.1) to the origin, overriding the position set in
        // CreateEquip from the first frame onward.
        nextPosition.x = Mathf.Lerp(startPosition.x, endPosition.x, (lastTime) / (appearTime));
        nextPosition.z = Mathf.Lerp(startPosition.z, endPosition.z, (lastTime) / (appearTime));
        transformObj.transform.localPosition = nextPosition;

        // One full turn about the holder's negative up axis over the 0.8 s appear, which is 450
        // degrees per second.
        Vector3 speed = -(transformObj.transform.up).normalized*360 / (appearTime);
        transformObj.transform.Rotate(speed * Time.deltaTime, Space.World);
    }

    //获取最终需要转动的时间
    private float GetRightTime(float refTime)
    {
        // Returns this frame's delta, minus any overshoot past refTime. For example, with refTime
        // 0.8, lastTime 0.85 and a delta of 0.1, it returns 0.05.
        float lastTime1 = 0.0f;
        if (lastTime <= refTime)
        {
            lastTime1 = Time.deltaTime;
        }
        else
        {
            lastTime1 = Time.deltaTime - (lastTime - (refTime));
        }
        return lastTime1;
    }

    private void EquipLoopBack()
    {
        lastTime += Time.deltaTime;
        if (lastTime >= loopBackTime)
        {
            lastTime = loopBackTime;
        }

        switch (equipData.type)
        {
            case EquipType.arrow:
                ArrowLoopBack();
                break;
            case EquipType.bow:
            case EquipType.battleBow:
                BowLoopBack();
                break;
            case EquipType.gear:
                GlavesLoopBack();
                break;
            case EquipType.sight:
                SightLoopBack();
                break;
            default:
                break;
        }

        if (lastTime >= loopBackTime)
        {
            lastTime = 0.0f;
            if (equipData.type == EquipType.bow || equipData.type == EquipType.sight || equipData.type == EquipType.battleBow)
            {
                // Resetting bows and sights at the end of each loopback makes every loopgo pass
                // start from the same orientation. Arrows and gear keep their current rotation.
                transformObj.transform.localRotation = new Quaternion(0, 0, 0, 0);
            }
            status = EquipShowStatus.loopgo;
        }

    }

    private void CameraViewScaleIn()
    {
        // The start value is read again each frame, so this eases from the current angle and
        // reaches 45 exactly when lastTime equals loopBackTime.
        float startAngle = showCamera.fieldOfView;
        float goAngle = 45f;
        showCamera.fieldOfView = Mathf.Lerp(startAngle, goAngle, lastTime / loopBackTime);
    }

    private void ArrowLoopBack()
    {
        transformObj.transform.Rotate(arrowRotationPerSecond * Time.deltaTime, Space.Self);
    }

    private void BowLoopBack() {
        CameraViewScaleIn();
        float lastTime1 = GetRightTime(loopBackTime);
        // A half turn in 0.8 s about the parent's negative up axis, which is 225 degrees per
        // second. Together with the half turn in loopgo, it makes one full turn per cycle.
        Vector3 speed = -(transformObj.transform.parent.up).normalized * 180f / (loopBackTime);
        transformObj.transform.Rotate(speed * lastTime1, Space.World);
    }
    private void GlavesLoopBack()
    {
        CameraViewScaleIn();
    }
    private void SightLoopBack()
    {
        CameraViewScaleIn();

        Vector3 toRotation = new Vector3(0, 0, 0);

        Vector3 nextRotation = toRotation;
        // Slides the holder from x 0.06, where SightLoopGo left it, back to 0, while it makes a
        // full turn.
        nextRotation.x = Mathf.Lerp(0.06f, 0, lastTime / loopBackTime);
        transformObj.transform.localPosition = nextRotation;

        float lastTime1 = GetRightTime(loopBackTime);
        Vector3 speed = -(transformObj.transform.up).normalized * 360f / (loopBackTime);
        transformObj.transform.Rotate(speed * lastTime1, Space.World);
    }
    private void EquipLoopGo()
    {
        lastTime += Time.deltaTime;
        if (lastTime >= loopGoTime)
        {
            lastTime = loopGoTime;
        }
        switch (equipData.type)
        {
            case EquipType.arrow:
                ArrowLoopGo();
                break;
            case EquipType.bow:
            case EquipType.battleBow:
                BowLoopGo();
                break;
            case EquipType.gear:
                GlavesLoopGo();
                break;
            case EquipType.sight:
                SightLoopGo();
                break;
            default:
                break;
        }

        if (lastTime >= loopGoTime)
        {
            // Loopgo always hands over to loopback, and loopback hands back to loopgo, so the
            // cycle repeats until StopShow.
            lastTime = 0.0f;
            status = EquipShowStatus.loopback;
        }
    }

    private void ArrowLoopGo()
    {
        transformObj.transform.Rotate(arrowRotationPerSecond * Time.deltaTime, Space.Self);
    }
    private void ArrowLoopGo1()
    {
        float otherTime_c = 1.5f;
        float remTime_c = loopGoTime - otherTime_c;
        float startAngle_c = 45f;
        float goAngle_c = 25f;
        showCamera.fieldOfView = Mathf.Lerp(startAngle_c, goAngle_c, lastTime / remTime_c);

        float lastTime1 = GetRightTime(loopGoTime);
        Vector3 speed = (transformObj.transform.parent.forward).normalized * 0.25f * 360f;
        transformObj.transform.Rotate(speed * lastTime1, Space.World);
    }

    private void BowLoopGo()
    {       
        float startAngle = 45f, goAngle = 25f;
        // Zooms from 45 to 25 over the first half of the 5 s phase and back to 45 over the second
        // half, while the bow turns at 36 degrees per second.
        if (lastTime <= loopGoTime * 0.5f)
        {
            showCamera.fieldOfView = Mathf.Lerp(startAngle, goAngle, lastTime*2 / loopGoTime);
        }
        else
        {
            showCamera.fieldOfView = Mathf.Lerp(goAngle, startAngle, (lastTime - loopGoTime * 0.5f)*2 / loopGoTime);
        }

        float lastTime1 = GetRightTime(loopGoTime );
        Vector3 speed = -(transformObj.transform.parent.up).normalized * 180f / (loopGoTime );
        transformObj.transform.Rotate(speed * lastTime1, Space.World);
    }

    private void GlavesLoopGo()
    {
        float startAngle = 45f, goAngle = 25f;
        // Zooms to 25 during the first 3.75 s and holds there. GlavesLoopBack then eases it back
        // to 45.
        if (lastTime <= loopGoTime * 0.75f)
        {
            showCamera.fieldOfView = Mathf.Lerp(startAngle, goAngle, (lastTime) / (loopGoTime*0.75f));
        }
        else
        {
            showCamera.fieldOfView = goAngle;
        }
    }

    private void SightLoopGo()
    {
        float startAngle = 45f, goAngle = 20f;
        // Three stages with loopGoTime 5: zoom to 20 by 1.5 s, slide the holder's x from 0 to 0.06
        // by 4 s, then hold at 0.06 until the phase ends.
        if (lastTime <= loopGoTime * 0.3f)
        {
            showCamera.fieldOfView = Mathf.Lerp(startAngle, goAngle, (lastTime) / (loopGoTime * 0.3f));
        }
        else if (lastTime <= loopGoTime * 0.8f)
        {
            Vector3 toRotation = new Vector3(0, 0, 0);
            toRotation.x = Mathf.Lerp(0, 0.06f, ((lastTime - 0.3f * loopGoTime)) / (loopGoTime * 0.5f));
            transformObj.transform.localPosition = toRotation;
        }
        else
        {
            Vector3 toRotation = new Vector3(0.06f, 0f, 0);
            transformObj.transform.localPosition = toRotation;
        }
    }
}
