/*
 * Keeps a registry of scene cameras keyed by CameraSceneType, at most one per type, and drives a
 * shared shake effect on them. Awake spawns the Dummy prefab as a child and subscribes to its
 * EffectTrigger, so it must run before any shake. ShakeCamera fires the dummy's animator trigger.
 * A coroutine then copies the dummy's z rotation onto every shake-enabled camera each frame until
 * AnimationFinish clears NowShake, and afterwards restores each registered camera to the rotation
 * captured when it was added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraManager : AbstractManager<CameraManager>
{
    string CameraAnimeTriggerName = "Shake";//カメラにつけているアニメーションに設定した何にカメラを動かしているかの名前

    /// <summary>
    /// シーンによって元から未定義も希望することがあるのでその時は未定義も列挙しちまおう！
    /// </summary>
    public enum CameraSceneType
    {
        HomeMain,
        HomeSub,
        StageMain,
        StageMain2,
        StageMain3,
        Stage3DMain,//石メインカメラ
        Stage3DBG,
        StageDropEnd,
        Adventure,
    }
    List<CameraStatus> CameraList; 

    bool NowShake;
    public GameObject Dummy;
    GameObject dummy;
    Animator dummyAnimation;

    EffectTrigger trigger;
    
    public Handler ShakeEvent;

    void Awake()
    {
        CameraList = new List<CameraStatus>();
        NowShake = false;
        dummy = GameObject.Instantiate(Dummy) as GameObject;
        dummy.transform.parent = this.transform;
        dummyAnimation = dummy.GetComponent<Animator>();
        trigger = dummy.GetComponent<EffectTrigger>();
        // This subscription is the only thing that clears NowShake, so without it ShakeCoroutine
        // would loop forever.
        trigger.AnimationFinish += CameraShakeEnd;
    }
    void Start()
    {

    }
    void Update()
    {

    }
    
    public void AddCamera(CameraSceneType type, Camera cm, bool Shake)
    {
        // A type already registered is ignored, so the first camera added for a type stays until
        // DeleteCamera. Its InitRot is read at this point from the camera's current local
        // rotation.
        if (CheckCamera(type) == -1)
        {
            CameraList.Add(new CameraStatus(type, cm, Shake));
        }
    }
    public void DeleteCamera(CameraSceneType type)
    {
        int num = CheckCamera(type);
        if (num != -1)
        {
            CameraList.RemoveAt(num);
        }
    }

    public int CheckCamera(CameraSceneType type)
    {
        for (int i = 0; i < CameraList.Count; i++)
        {
            if (CameraList[i].Type == type)
            {
                return i;
            }
        }

        return -1;
    }
    public int GetLayer(CameraSceneType type)
    {
        for (int i = 0; i < CameraList.Count; i++)
        {
            if (CameraList[i].Type == type)
            {
                return CameraList[i].p_Camera.gameObject.layer;
            }
        }

        // No match returns 0, which is also the index of Unity's Default layer, so a caller cannot
        // tell the two cases apart.
        return 0;

    }



    public void ShakeCamera()
    {
        // A call made while a shake is running is dropped; the running shake is not restarted.
        if (NowShake)
        {
            return;
        }
        NowShake = true;
        StartCoroutine(ShakeCoroutine());
    }
    IEnumerator ShakeCoroutine()
    {
        dummyAnimation.SetTrigger(CameraAnimeTriggerName);
        while (NowShake)
        {
            for (int i = 0; i < CameraList.Count; i++)
            {
                if (CameraList[i].Shake)
                {
                    Vector3 nowrot = CameraList[i].p_Camera.transform.localRotation.eulerAngles;
                    // Only roll is replaced. x and y keep whatever the camera currently has, so
                    // other rotation changes made during the shake survive it.
                    nowrot.z = dummy.transform.localRotation.eulerAngles.z;
                    CameraList[i].p_Camera.transform.localRotation = Quaternion.Euler(nowrot);
                }
            }

            if (ShakeEvent != null) ShakeEvent();
            yield return 0;
        }
        // Every registered camera is reset to its InitRot, whether or not it takes part in shakes.
        for (int i = 0; i < CameraList.Count; i++)
        {
            CameraList[i].p_Camera.transform.localRotation = Quaternion.Euler(CameraList[i].InitRot);
        }
        // ShakeEvent fires once more after the reset, so listeners also see the restored
        // rotations.
        if (ShakeEvent != null) ShakeEvent();
    }

    void CameraShakeEnd()
    {
        NowShake = false;
    }

}


[System.Serializable]
public class CameraStatus
{
    public CameraManager.CameraSceneType Type;
    public Camera p_Camera;
    public bool Shake;
    public Vector3 InitRot;

    public CameraStatus(CameraManager.CameraSceneType type, Camera cm, bool shake)
    {
        this.Type = type;
        this.p_Camera = cm;
        this.Shake = shake;
        this.InitRot = this.p_Camera.transform.localRotation.eulerAngles;
    }
}
