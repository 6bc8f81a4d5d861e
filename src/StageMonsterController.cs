/*
 * Builds and manages the player's monster slots for a stage. SetMonsterInfo destroys any earlier
 * StageMonsterInfo objects and runs MonsterInfoCoroutine. Slot by slot, that coroutine waits for a
 * thumbnail and two frames, wraps them with the slot's main and sub status into a StageMonsterInfo
 * and queues its body for deferred loading, then queues the needed skill effects.
 * SetMonsterPositin supplies the camera and positions, EnableMonster later places each monster at
 * the position with its list index, and presses on any monster are forwarded through
 * MonsterDownEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable 0649 // 使っていないフィールド警告抑止

public class StageMonsterController : MonoBehaviour
{
    public GameObject Anchor;
    public List<StageMonsterInfo> Monsters;

    private GameObject[] MonsterPosition;
    /// <summary>
    /// Subscribed in Awake to the ButtonManager handler; ButtonDownEvent invokes it with 8 and the
    /// monster ID.
    /// </summary>
    public HandlerINTINT MonsterDownEvent;

    private StickShakeCamera stickController;

    private Camera ViewCamera;

    private void Awake()
    {
        MonsterDownEvent += AbstractManager<ButtonManager>.GetInstance().ButtonHandler;
    }

    private void OnDestroy()
    {
        for (int i = 0; i < Monsters.Count; ++i)
        {
            if (Monsters[i] != null)
            {
                Monsters[i].Destroy();
                Monsters[i] = null;
            }
        }
        Monsters.Clear();
    }

    /// <summary>
    /// Frames created later take ViewCamera as their button camera, so calling this before
    /// SetMonsterInfo gives them this camera. position must hold at least as many entries as
    /// Monsters for MonsterBorn.
    /// </summary>
    public void SetMonsterPositin(GameObject[] position, Camera viewCamera)
    {
        MonsterPosition = position;
        ViewCamera = viewCamera;
        stickController = Anchor.GetComponent<StickShakeCamera>();
        stickController.SetCamera(ViewCamera);
    }

    /// <summary>
    /// Destroys and clears existing entries, so calling it again replaces the whole set; Finish
    /// runs once the coroutine has queued all loads, not when the bodies arrive.
    /// </summary>
    public void SetMonsterInfo(UnitMonsterStatusInfo[] monster, Handler Finish)
    {
        if (Monsters == null)
        {
            Monsters = new List<StageMonsterInfo>();
        }
        else
        {
            for (int i = 0; i < Monsters.Count; ++i)
            {
                if (Monsters[i] != null)
                {
                    Monsters[i].Destroy();
                    Monsters[i] = null;
                }
            }
            Monsters.Clear();
        }
        StartCoroutine(MonsterInfoCoroutine(monster, Finish));
    }

    private IEnumerator MonsterInfoCoroutine(UnitMonsterStatusInfo[] monster, Handler Finish)
    {
        bool loop = true;
        AbstractManager<StagePlayerMonsterManager>.GetInstance().ClearPlayerMonsters();

        // ユニットサムネイル
        for (int idx = 0; idx < monster.Length; ++idx)
        {
            // A slot is built only when its main unit has a BoxID other than -1, or when it is the
            // last slot (MaxUnitMenberCount - 1). With five slots and slot 2 empty, entries 0, 1,
            // 3 and 4 are built, so list indexes stop matching slot indexes.
            if (monster[idx].Main.BoxID != -1 || idx == AbstractManager<PlayerInfoManager>.GetInstance().MaxUnitMenberCount - 1)
            {
                loop = true;
                GameObject Thum = null;
                GameObject Body = null;
                GameObject Frame_a = null;
                GameObject Frame_n = null;

                AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(monster[idx].Main.MonsterStatus.MonsterGraphicID, null, (GameObject a) =>
                {
                    Thum = a;
                    loop = false;
                });
                while (loop)
                {
                    yield return 0;
                }
                loop = true;
                // ユニット通常枠
                AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, (GameObject a) => { Frame_a = a; Frame_a.GetComponent<tk2dButton>().viewCamera = ViewCamera; loop = false; }, () => { AbstractManager<MonsterFactory>.GetInstance().CreateDummyBody((GameObject a) => { Frame_a = a; loop = false; }); });
                while (loop)
                {
                    yield return 0;
                }
                loop = true;
				// ユニット予備枠
				AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(false, (GameObject a) => { Frame_n = a; Frame_n.GetComponent<tk2dButton>().viewCamera = ViewCamera; loop = false; }, () => { AbstractManager<MonsterFactory>.GetInstance().CreateDummyBody((GameObject a) => { Frame_n = a; loop = false; }); });
                while (loop)
                {
                    yield return 0;
                }
                MonsterStatusInfo main = null;
                MonsterStatusInfo sub = null;

                if (monster[idx].Main != null)
                {
                    main = monster[idx].Main.MonsterStatus;
                }
                if (monster[idx].Sub != null)
                {
                    sub = monster[idx].Sub.MonsterStatus;
                }

                // The last argument is the new entry's list index, which is also the key k the
                // deferred load callback uses to find the entry again.
                Monsters.Add(new StageMonsterInfo(Thum, Frame_a, Frame_n, Anchor, main, sub, Monsters.Count));

                // ボタンハンドラ
                Monsters[Monsters.Count - 1].ButtonDownHandler += ButtonDownEvent;
                // 遅延ロードへ変更
                AbstractManager<AssetsLoadManager>.GetInstance().AddLoad(monster[idx].Main.MonsterStatus.MonsterGraphicID, Monsters.Count - 1, (GameObject o, int k) =>
                {
                    Monsters[k].AddBody(o);
                    AbstractManager<StagePlayerMonsterManager>.GetInstance().SetPlayerMonster(Monsters[k]);
                });
            }
        }

        // 必要スキルエフェクトも遅延ロード対象にして、Point or Waveに依存しない
        List<string> LoadEffectIDList = new List<string>();
        // Effect names are collected once each: two monsters whose skills share an effName add a
        // single entry. Slots skipped above are still checked here.
        for (int idx = 0; idx < monster.Length; ++idx)
        {
            if (monster[idx].Main.MonsterStatus != null)
            {
                int SkillID = monster[idx].Main.MonsterStatus.baseStatus.ActiveSkillID;
                PlayerActiveSkillData data = AbstractManager<PlayerActiveSkillManager>.GetInstance().FindSkillData(SkillID);
                if (data != null)
                {
                    if (data.effName != null)
                    {
                        if ( !LoadEffectIDList.Contains(data.effName) )
                        {
                            LoadEffectIDList.Add(data.effName);
                        }
                    }
                }
            }
        }
        // Queued with no callback; Finish below does not wait for these effects.
        AbstractManager<AssetsLoadManager>.GetInstance().AddLoad(AssetsLoadManager.LoadType.StageStartSkillEfect, LoadEffectIDList.ToArray(), null);

        Finish();
    }

    private void ShadowFilterOn()
    {
        for (int a = 0; a < Monsters.Count; ++a)
        {
            Monsters[a].ShadowFilterOn();
        }
    }

    private void ShadowFilterOff()
    {
        for (int a = 0; a < Monsters.Count; ++a)
        {
            Monsters[a].ShadowFilterOff();
        }
    }

    public GameObject[] GetThumbnail()
    {
        List<GameObject> Thums = new List<GameObject>();
        for (int a = 0; a < Monsters.Count; ++a)
        {
            Thums.Add(Monsters[a].MonsterThumbnail);
        }
        return Thums.ToArray();
    }

    public StageMonsterInfo[] GetAttackMonster(TouchColliderInfo[] Info)
    {
        return AbstractManager<StagePlayerManager>.GetInstance().GetAttackMonsters(Info);
    }

    public void EnableMonster(Handler Finish)
    {
        StartCoroutine(MonsterBorn(Finish));
    }

    /// <summary>
    /// Waits one frame, then moves each monster to the MonsterPosition entry at its own index and
    /// calls SetActive(false) on it before signalling Finish.
    /// </summary>
    private IEnumerator MonsterBorn(Handler Finish)
    {
        // コールバック
        yield return 0;
        for (int i = 0; i < Monsters.Count; ++i)
        {
            Monsters[i].SetPosition(MonsterPosition[i].transform.position);
            Monsters[i].SetActive(false);
        }
        Finish();
    }

    private void ButtonDownEvent(int ID)
    {
        if (MonsterDownEvent != null)
        {
            MonsterDownEvent(8, ID);
        }
    }

    /// <summary>
    /// Registers the shadow filter toggles so the animation speed manager can switch them for every
    /// monster in the list.
    /// </summary>
    private void Start()
    {
        AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().AddShadowOnMethod(ShadowFilterOn);
        AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().AddShadowOffMethod(ShadowFilterOff);
    }
}
