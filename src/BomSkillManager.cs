using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/*
 * 必殺アビリティ管理
 */
public class BomSkillManager : AbstractManager<BomSkillManager> {

	/*
	 * ステージで使用する必殺スキル情報
	 */
	public class StageBombSkillInfo
	{
        /* unitId */
        private int _unitID = 0;
		public int unitID {
			get { return HeapEncryptionMasnager.HeapMask(_unitID); }
			set { _unitID = HeapEncryptionMasnager.HeapMask(value); }
		}
		/* bombSkillId */
        private int _bombSkillId = 0;
		public int bombSkillId {
			get { return HeapEncryptionMasnager.HeapMask(_bombSkillId); }
			set { _bombSkillId = HeapEncryptionMasnager.HeapMask(value); }
		}
        /* 必殺スキル発動条件 */
        public BomInvocationConditionBase bombSkillIC { get; set; }
		/* 必殺スキル効果 */
		public BomSkillBase bombSkillEX { get; set; }
	}

	private List<StageBombSkillInfo> m_StageBombSkills { get; set; }

	public BomSkillManager() : base()
	{
	}

	public BomSkillEventClass Events { get; set; }

	// Use this for initialization
	void Awake () {
		Initialize ();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /* * * * * * * * * * * * * * * * * * * * */
    /* イニシャライズ                        */
    /* * * * * * * * * * * * * * * * * * * * */
    void Initialize()
    {
        Events = new BomSkillEventClass();
        
        BombSkillMakerTmplate = null;
        BombSkillMaker2Tmplates = null;
        BombSkillUnitMakerTmplates = null;
        BombSkillEffectTmplates = null;

        m_StageBombSkills = new List<StageBombSkillInfo>();

		m_BombSkillMarkerList = new List<BombSkillMarker>();				/* 起動中のマーカー */
        m_BombSkillMarker2List = new List<BombSkillMarker>();			    /* 起動中のマーカー 広範囲エフェクト用 */
        m_BombSkillMarkerUnitDict = new Dictionary<int, GameObject>();      /* 必殺カットインを起動したキャラのマーカー */

        m_BombSkillEffects = new List<GameObject>();
        m_BombSkillEffectCount = 0;
	}

    public bool RegistBombSkill(int unitId, PlayerBombSkillParam pbsParam)
	{
		bool bRet = false;
		/* 必殺スキル起動条件作成 */
		BomInvocationConditionBase bic = null;
		switch (pbsParam.invocation_condition_id) {
		case 1:
			bic = new BomInvocation_000001(pbsParam.invocation_condition_args);
			break;
		case 2:
			bic = new BomInvocation_000002(pbsParam.invocation_condition_args);
			break;
		case 3:
			bic = new BomInvocation_000003(pbsParam.invocation_condition_args);
			break;
        case 4:
            bic = new BomInvocation_000004(pbsParam.invocation_condition_args);
            break;
        case 5:
            bic = new BomInvocation_000005(pbsParam.invocation_condition_args);
            break;
        case 6:
            bic = new BomInvocation_000006(pbsParam.invocation_condition_args);
            break;
        case 7:
            bic = new BomInvocation_000007(pbsParam.invocation_condition_args);
            break;
		default:
			break;
		}
		/* 必殺スキル効果作成 */
		BomSkillBase bs = null;
		switch (pbsParam.kind_id) {
		case 1:
			/* 選んだ1ドロップの攻撃力を引数の倍率でアップ */
			bs = new BomSkill_000100(pbsParam.args, Events);
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			break;
		case 6:
			/* 必殺アビリティ起動時のドロップの色によって攻撃力アップ */
			bs = new BomSkill_000600(pbsParam.args, Events);
			break;
		case 7:
			/* 必殺アビリティ起動時のドロップの色によってスピードアップ */
			bs = new BomSkill_000700(pbsParam.args, Events);
			break;
		case 8:
			/* 選んだ1ドロップと隣接ドロップ3ドロップの攻撃力を引数の倍率でアップ+Fury20ターン */
			bs = new BomSkill_000800(pbsParam.args, Events);
			break;
        case 9:
            /* 全属性のドロップを一定確率で今いる列にランダムに集める */
            bs = new BomSkill_000900(pbsParam.args, Events);
            break;
        case 10:
            /* 必殺スキル範囲を拡大攻撃力を少しアップ */
            bs = new BomSkill_001000(pbsParam.args, Events);
            break;
        case 11:
			/* 必殺スキルタップ時に盤面のドロップのみにダメージ攻撃力大幅アップ or 効果完了まで次ターンドロップ移動時間短縮 */
            bs = new BomSkill_001100(pbsParam.args, Events);
			break;
		case 12:
			bs = new BomSkill_001200(pbsParam.args, Events);
			break;
        case 13:
            /* 効果が切れるまで敵の落下速度低下攻撃力中アップ */
            bs = new BomSkill_001300(pbsParam.args, Events);
            break;
		default:
			/* ここはありえない */
			break;
		}
		
		if ((bic != null) && (bs != null)) {
			StageBombSkillInfo sbsi = new StageBombSkillInfo();
			sbsi.unitID = unitId;
			sbsi.bombSkillId = pbsParam.id;
			sbsi.bombSkillIC = bic;
			sbsi.bombSkillEX = bs;
			m_StageBombSkills.Add (sbsi);
			bRet = true;
		} else {
			bRet = false;
		}
		return bRet;
	}

    public void StartupForStage(int[] IDs)
    {
        StartCoroutine(_LoadBombSkillsFxs(IDs, delegate
        {
            /* 必殺スキル演出リソースの完了 */
        }));
    }

	private IEnumerator _LoadBombSkillsFxs(int[] IDs, Handler Finish)
	{
        /* ターゲット設定 */
        GameObject parentGo = GameObject.Find("/stagescreenroot(Clone)/StageUIScreenHexLeft(Clone)");
        if (parentGo == null)
        {
            parentGo = this.gameObject;
        }
        
		if (BombSkillMakerTmplate == null) {
			GameObject maker = null;
			AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.BombSkill_Marking,
				delegate(GameObject obj){
					maker = obj;
				});
			while (maker == null) {
				yield return 0;
			}
			maker.SetActive (false);
			maker.transform.SetParent(parentGo.transform);
			BombSkillMakerTmplate = maker;
			BombSkillMaker2Tmplates = new GameObject[5];
			BombSkillUnitMakerTmplates = new GameObject[5];
			BombSkillEffectTmplates = new GameObject[5];
            /* 高出力 */
			for (int i = 0; i < BombSkillMaker2Tmplates.Length; i++) {
				maker = null;
				AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.BombSkill_Marking2_F+i,
					delegate(GameObject obj){
                        maker = obj;
					});
				while (maker == null) {
					yield return 0;
				}
				maker.SetActive (false);
				maker.transform.SetParent(parentGo.transform);
                BombSkillMaker2Tmplates[i] = maker;
			}
            /* 対象ユニットの周辺ドロップのアイコンが光るやつ */
            for (int i = 0; i < BombSkillUnitMakerTmplates.Length; i++)
            {
                maker = null;
                AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.BombSkill_UnitMarking_F + i,
                    delegate(GameObject obj)
                    {
                        maker = obj;
                    });
                while (maker == null)
                {
                    yield return 0;
                }
                maker.SetActive(false);
                maker.transform.SetParent(parentGo.transform);
                BombSkillUnitMakerTmplates[i] = maker;
            }
            /* 飛び散るやつ */
			for (int i = 0; i < BombSkillEffectTmplates.Length; i++) {
				maker = null;
				AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.BombSkill_ExplosionFire+i,
					delegate(GameObject obj){
                        maker = obj;
					});
				while (maker == null) {
					yield return 0;
				}
				maker.SetActive (false);
				maker.transform.SetParent(parentGo.transform);
				BombSkillEffectTmplates[i] = maker;
			}
        }
	}

	public void ShutdownForStageEnd ()
	{
		if (BombSkillMakerTmplate != null) {
			Destroy (BombSkillMakerTmplate);
			BombSkillMakerTmplate = null;
			for (int i = 0; i < BombSkillMaker2Tmplates.Length; i++) {
				Destroy (BombSkillMaker2Tmplates [i]);
                BombSkillMaker2Tmplates[i] = null;
			}
			BombSkillMaker2Tmplates = null;
			for (int i = 0; i < BombSkillUnitMakerTmplates.Length; i++) {
				Destroy (BombSkillUnitMakerTmplates [i]);
				BombSkillUnitMakerTmplates[i] = null;
			}
			BombSkillUnitMakerTmplates = null;
			for (int i = 0; i < BombSkillEffectTmplates.Length; i++) {
				Destroy (BombSkillEffectTmplates [i]);
				BombSkillEffectTmplates[i] = null;
			}
			BombSkillEffectTmplates = null;
        }
		m_StageBombSkills.Clear ();
	}

	private BomSkillBase[] Bases;

	private GameObject BombSkillMakerTmplate;
	private GameObject[] BombSkillMaker2Tmplates; 
	private GameObject[] BombSkillUnitMakerTmplates; 
    private GameObject[] BombSkillEffectTmplates;

	private List<BombSkillMarker> m_BombSkillMarkerList { get; set; }	            /* 起動中のマーカー */
	private List<BombSkillMarker> m_BombSkillMarker2List { get; set; }              /* 起動中のマーカー 広範囲エフェクト用 */
	private Dictionary<int, GameObject> m_BombSkillMarkerUnitDict { get; set; }     /* 必殺カットインを起動したキャラのマーカー */
	
	private int m_crntChekingBombSkillIdx { 
		get {
			return HeapEncryptionMasnager.HeapMask (_m_crntChekingBombSkillIdx);
		}
		set {
			_m_crntChekingBombSkillIdx = HeapEncryptionMasnager.HeapMask (value);
		}
	}
	private int _m_crntChekingBombSkillIdx = 0;

	private List<GameObject> m_BombSkillEffects;
	private int m_BombSkillEffectCount;

	public class BombSkillAffectLocation 
	{
		public int count {
			get { 
				return HeapEncryptionMasnager.HeapMask (_count);
			}
			set { 
				_count = HeapEncryptionMasnager.HeapMask (value);
			}
		}
		public int Li {
			get { 
				return HeapEncryptionMasnager.HeapMask (_Li);
			}
			set { 
				_Li = HeapEncryptionMasnager.HeapMask (value);
			}
		}
		public int La {
			get { 
				return HeapEncryptionMasnager.HeapMask (_La);
			}
			set { 
				_La = HeapEncryptionMasnager.HeapMask (value);
			}
		}
		public bool bCalc {
			get { 
				return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean (_bCalc);
			}
			set { 
				_bCalc = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt (value);
			}
		}
		public bool bEffect {
			get { 
				return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean (_bEffect);
			}
			set { 
				_bEffect = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt (value);
			}
		}
		private int _count = 0;
		private int _Li = 0;
		private int _La = 0;
		private int _bCalc = 0;
		private int _bEffect = 0;

		public BombSkillAffectLocation (int cnt, int li, int la)
		{
			count = cnt;
			Li = li;
			La = la;
			bCalc = false;
			bEffect = false;
		}
	}

	
	public class BombSkillMarker
	{
		public int Li { 
			get { 
				return HeapEncryptionMasnager.HeapMask (_Li);
			}
			set { 
				_Li = HeapEncryptionMasnager.HeapMask (value);
			}
		}
		public int La { 
			get { 
				return HeapEncryptionMasnager.HeapMask (_La);
			}
			set { 
				_La = HeapEncryptionMasnager.HeapMask (value);
			}
		}
		public int unitIdx {
			get { 
				return HeapEncryptionMasnager.HeapMask (_unitIdx);
			}
			set { 
				_unitIdx = HeapEncryptionMasnager.HeapMask (value);
			}
		}
		public int bombSkillIdx {
			get { 
				return HeapEncryptionMasnager.HeapMask (_bombSkillIdx);
			}
			set { 
				_bombSkillIdx = HeapEncryptionMasnager.HeapMask (value);
			}
		}
		public int count {
			get { 
				return HeapEncryptionMasnager.HeapMask (_count);
			}
			set { 
				_count = HeapEncryptionMasnager.HeapMask (value);
			}
		}
		public GameObject makerFx { get; set; }
		public bool bCheckFlag {
			get { 
				return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean (_bCheckFlag);
			}
			set { 
				_bCheckFlag = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt (value);
			}
		}
		public bool bInAnimation {
			get { 
				return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean (_bInAnimation);
			}
			set { 
				_bInAnimation = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt (value);
			}
		}
		private int _Li = 0;
		private int _La = 0;
		private int _unitIdx = 0;
		private int _bombSkillIdx = 0;
		private int _count = 0;
		private int _bCheckFlag = 0;
		private int _bInAnimation = 0;

		public BombSkillMarker(int uidx, int li, int la, int bsidx, int cnt)
		{
			Li = li;
			La = la;
			unitIdx = uidx;
			bombSkillIdx = bsidx;
			count = cnt;
			bCheckFlag = true;
			bInAnimation = false;
		}
	}

	public void ClearAllMarks()
	{
		ClearMarks2 ();
		ClearMarks1 ();
	}

	public void ClearMarks1()
	{
		for (int i = 0; i < m_BombSkillMarkerList.Count; i++) {
			Destroy(m_BombSkillMarkerList[i].makerFx);
		}
		m_BombSkillMarkerList.Clear();
    }

	public void ClearMarks2()
    {
		for (int i = 0; i < m_BombSkillMarker2List.Count; i++) {
			Destroy(m_BombSkillMarker2List[i].makerFx);
        }
		m_BombSkillMarker2List.Clear();
        foreach (int idx in m_BombSkillMarkerUnitDict.Keys)
        {
            Destroy(m_BombSkillMarkerUnitDict[idx]);
        }
        m_BombSkillMarkerUnitDict.Clear();
    }

    public void ClearMarkCheckFlag()
    {
		for (int i = 0; i < m_BombSkillMarkerList.Count; i++) {
			m_BombSkillMarkerList[i].bCheckFlag = false;
		}
    }

	/* チェックフラグが立っていないMarkerの削除 */
    public void DeleteNoCheckMarks()
    {
        int unitCount = StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount();
        bool[] bExists = new bool[unitCount];
        for (int i = 0; i < unitCount; ++i)
        {
            bExists[i] = false;
        }

        for (int i = m_BombSkillMarkerList.Count - 1; i >= 0; --i)
        {
            if (!m_BombSkillMarkerList[i].bCheckFlag)
            {
                Destroy(m_BombSkillMarkerList[i].makerFx);
                for (int j = m_BombSkillMarker2List.Count - 1; j >= 0; --j)
                {
                    if (m_BombSkillMarker2List[j].count == m_BombSkillMarkerList[i].count)
                    {
						if (m_BombSkillMarker2List [j].bInAnimation) {
							m_BombSkillMarker2List [j].bInAnimation = false;
						} else {
							Destroy(m_BombSkillMarker2List[j].makerFx);
						}
                        m_BombSkillMarker2List.RemoveAt(j);
                    }
                }
                m_BombSkillMarkerList.RemoveAt(i);
            }
            else
            {
				bExists[m_BombSkillMarkerList[i].unitIdx] = true;
            }
        }
        
        /* m_BombSkillMarkerUnitDictを削除 */
        for (int i = 0; i < unitCount; ++i)
        {
            if ((bExists[i] == false) && (m_BombSkillMarkerUnitDict.ContainsKey(i)))
            {
                GameObject go = m_BombSkillMarkerUnitDict[i];
                m_BombSkillMarkerUnitDict.Remove(i);
                Destroy(go);

            }
        }
    }

	public bool AddMarker(TouchColliderInfo color, int cnt)
	{
		bool bRet = false;

        StageBombSkillInfo sbsInfo = m_StageBombSkills[m_crntChekingBombSkillIdx];
		/* plmUniqueIdだから使っちゃだめだよ ID => Index 検索*/
		int unitIdx = StagePlayerMonsterManager.GetInstance().GetPlayerUnitIndexByUnitID(sbsInfo.unitID);
        int Li = color.Line;
        int La = color.Lane;

		/* これが存在するかどうか */
        bool bExists = false;
		for (int i = 0; i < m_BombSkillMarkerList.Count; i++)
        {
			BombSkillMarker it = m_BombSkillMarkerList[i];
			if ((m_crntChekingBombSkillIdx == it.bombSkillIdx) && (Li == it.Li) && (La == it.La)) {
				/* 見つかったらフラグをTrue */
				m_BombSkillMarkerList[i].bCheckFlag = true;
                bExists = true;
            }
		}

		/* 見つからなかった場合はマーカーを追加 */
        if (bExists == false)
        {
#if true
			int seId = AbstractManager<SoundManager>.GetInstance().PlaySound ("SE_ZIP_0104", 0);
#endif
			BombSkillMarker bsMarker = new BombSkillMarker(unitIdx, Li, La, m_crntChekingBombSkillIdx, cnt);
			GameObject maker = (GameObject)Instantiate(BombSkillMakerTmplate);
			Vector3 pos = AbstractManager<DropFactory>.GetInstance().GetPosition(Li, La);
            pos.z = maker.transform.localPosition.z;
			maker.transform.localPosition = pos;
			maker.SetActive(true);

			/* 演出生成 */
			bsMarker.makerFx = maker;
			/* ここでリスト登録 */
			m_BombSkillMarkerList.Add(bsMarker);
            
            /* 範囲取得 */
			BomSkillBase.BombInfo bomInfo = sbsInfo.bombSkillEX.GetBombInfo ();
            
            /* プレイヤースキル攻撃範囲拡大 */
            SkillAffectResult.SkillResult prlTmp = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMul(bsMarker.unitIdx, 0, delegate()
				{
				}, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All);
            bomInfo.range += prlTmp.nBombRangeUp;

            BombDamageToEnemy(bsMarker, bomInfo.bCheckDirs, bomInfo.range, 0, bomInfo.attr, BomSkillBase.ExecType.Maker, delegate()
			{
			});
            /* ここでキャラ用カットインエフェクトが生成されてなかったら生成して登録 */
            if (m_BombSkillMarkerUnitDict.ContainsKey(unitIdx) == false)
            {
                StagePlayerMonsterManager.MonsterStatus mStatus = StagePlayerMonsterManager.GetInstance().GetPlayerMonster(unitIdx);
                
                int attr = bomInfo.attr;
                if (attr == -1)
                {
                    attr = mStatus.mainParam.attr;
                }
                GameObject unitCutIn = CreateBombUnitMarkerEffect(attr);
				Vector3 unitPos = mStatus.GetUnitPos();
				unitPos.z = unitCutIn.transform.localPosition.z;
				unitCutIn.transform.localPosition = unitPos;
				unitCutIn.SetActive(true);
                m_BombSkillMarkerUnitDict.Add(unitIdx, unitCutIn);
            }
            
            /* 発光弾を数が増えるたびに飛ばす */
            int[] pmIdxs = new int[1];
            pmIdxs[0] = sbsInfo.unitID;
            AbstractManager<EffectPlayerMonsterManager>.GetInstance().CreateBombBoll(pos, pmIdxs);
		}
        return bRet;
	}

    public void CheckBomSkill(TouchColliderInfo[] infos)
    {
        /* Markerのフラグを全部Falseへ */
        ClearMarkCheckFlag();
		
		/* 敵側のスキルで必殺スキル抑制判定 */
		SkillAffectResult.SkillResult eas = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMul(-1, delegate() {
		});
		if (eas.epBombDisable) {
			return;
		}
		
		/* 全必殺スキルをチェックしていく */
		for (int i = 0; i < m_StageBombSkills.Count; i++) {
            m_crntChekingBombSkillIdx = i;
            StageBombSkillInfo sbsInfo = m_StageBombSkills[i];
            StagePlayerMonsterManager.MonsterStatus monster = StagePlayerMonsterManager.GetInstance().GetPlayerMonsterByUnitID(sbsInfo.unitID);
			if (monster.IsHealthStatusParalyzed ()) {
				continue;
			}
            if (sbsInfo.bombSkillIC.BomInvocationCondition(infos))
            {

            }
        }

        /* チェック終わってフラグ立ってないやつは削除する */
        DeleteNoCheckMarks();

		/* マーカーを順番に並べているので、並べ替え 各データの中でcountはユニークだから並び替えで変化することは無いはず */
		if (m_BombSkillMarkerList.Count >= 2) {
			m_BombSkillMarkerList.Sort((BombSkillMarker bsm1, BombSkillMarker bsm2) => bsm1.count - bsm2.count);
		}
    }

	public GameObject CreateBombSkillEffect(int attr)
    {
        GameObject go;
        int idx = attr;
        go = (GameObject)Instantiate(BombSkillEffectTmplates[idx]);
#if true
        AbstractManager<SoundManager>.GetInstance().StartupSoundTriggers(go);
#endif
        m_BombSkillEffectCount++;
        EffectTrigger et= go.GetComponent<EffectTrigger>();
        et.AnimationFinish = EffectFinish;
        m_BombSkillEffects.Add(go);
        return go;
    }

    void EffectFinish()
    {
        if (m_BombSkillEffectCount > 0)
        {
            m_BombSkillEffectCount--;
        }
    }

    public bool IsEffectExecuting()
    {
        return (m_BombSkillEffectCount > 0);
    }
    
    void ClearAllEffects()
    {
        for (int i = 0; i < m_BombSkillEffects.Count; ++i )
        {
            Destroy(m_BombSkillEffects[i]);
        }
        m_BombSkillEffects.Clear();
    }
    
    public GameObject CreateBombMarker2Effect(int attr)
    {
        GameObject go;
		int idx = attr;
		go = (GameObject)Instantiate(BombSkillMaker2Tmplates[attr]);
        return go;
    }

    public GameObject CreateBombUnitMarkerEffect(int attr)
    {
        GameObject go;
		int idx = attr;
        go = (GameObject)Instantiate(BombSkillUnitMakerTmplates[attr]);
        return go;
    }
    
    public void ExecBombSkill(BombSkillMarker bombSkillInfo, int delay, Handler finish)
    {
		StartCoroutine(_ExecBombSkillCoroutine(bombSkillInfo, delay, finish));
	}

	IEnumerator _ExecBombSkillCoroutine(BombSkillMarker bombSkillInfo, int delay, Handler finish)
	{
		/* ディレイ挟むよ */
		yield return new WaitForSeconds(delay * 15 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul() / Application.targetFrameRate);

		/* Fxを"終わる"に */
		Animator animator = bombSkillInfo.makerFx.GetComponent<Animator>();
		animator.SetTrigger("EffectEnd");

        /* Skill記述部分を呼び出し Execをここで呼ぶ */
        BomSkillManager.StageBombSkillInfo sbsInfo = m_StageBombSkills[bombSkillInfo.bombSkillIdx];
        BomSkillBase bs = sbsInfo.bombSkillEX;

		bool bWait = true;

		bs.InvocationSkill(bombSkillInfo, 0.0f, BomSkillBase.ExecType.Effect,
		delegate() {
			bWait = false;
		});
		while (bWait) {
			bWait = false;
			yield return 0;
		}

        switch (bs.ID)
        {
            case 11:
                /* BomSkill_001100に関しては後処理が必要。その処理を行うまで誰も操作できない*/
                while (this.m_BombSkillEffectCount == 0)
                {
                    yield return 0;
                }
                break;
            default:
                break;
        }

        finish.Invoke();
	}

	public void ExecBombSkills(Handler Finish)
	{
		StartCoroutine(ExecBombSkillsCoroutine(Finish));
	}

	IEnumerator ExecBombSkillsCoroutine(Handler Finish)
	{
        ClearMarks2();

		/* 必殺スキルを順番に発動させていくよ */
        yield return 0;
		/* まずは盤面全体判定 */
		int cnt = 0;
		for (int i = 0; i < m_BombSkillMarkerList.Count; i++) {
			cnt++;
			ExecBombSkill(m_BombSkillMarkerList[i], 0, delegate() {
				if (cnt > 0) {
					cnt--;
				}
			});
		}

		while (cnt > 0) {
			yield return 0;
		}

        bool bWait = true;
        while (bWait)
        {
            if (this.m_BombSkillEffectCount == 0)
            {
                bWait = false;
            }
            yield return 0;
        }

		Finish.Invoke ();
        ClearAllEffects();
        ClearMarks1();
	}

	/*
	 * 必殺スキル効果計算実行ルーチン
	 * 全体エフェクト発動時点で効果発動という仕様ですが、エフェクトや影響内容は別でいいと思いますので、
	 * 内部情報のみの計算ということでルーチンを作成しています。
	 */
	public void CalcBombSkills(TouchColliderInfo[] linkedDrops, Handler Finish) {
        /* m_bombSkillMarkerListにチェックの行われた順に、取得した情報が入ってきているので順番に実行 */
        for (int i = 0; i < m_BombSkillMarkerList.Count; i++) {
            BombSkillMarker tmpMarker = m_BombSkillMarkerList [i];
			StageBombSkillInfo tmpInfo = m_StageBombSkills [tmpMarker.bombSkillIdx];
			BomSkillBase bs = tmpInfo.bombSkillEX;
            
            /* Calcを実行 */
			float atkMul = 1.0f;
			/* UnitIDと一致したキャラが考慮しているスキルが無いかのチェック */
            int allTargetInt = 0;
            SkillAffectResult.SkillResult pas;
            /* パッシブスキルによって必殺スキルの威力が変更される分 */
            pas = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMul(tmpMarker.unitIdx, allTargetInt, delegate() 
			{
			}, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All);
			atkMul *= pas.bombMul;
			/* 連結ドロップによって発動するパッシブスキルの分 */
			pas = AbstractManager<PlayerPassiveSkillManager>.GetInstance ().GetPlayerPassiveSkillsAfter (tmpMarker.unitIdx, allTargetInt, 
				linkedDrops, delegate() 
				{
				}, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All);
			atkMul *= pas.bombMul;
            
            /* アクティブスキルによって必殺スキルの威力が変更される分 */
            SkillAffectResult.SkillResult aas = AbstractManager<PlayerActiveSkillManager>.GetInstance().GetPlayerActiveSkillMul(tmpMarker.unitIdx, allTargetInt, delegate() {
            });
            atkMul *= aas.bombMul;
            
            bs.InvocationSkill(tmpMarker, atkMul, BomSkillBase.ExecType.DamageCalc, delegate() {
            });
		}
        Finish.Invoke ();
    }

    /*
     * 敵に対するダメージを計算する
     */
    public int CalcBombDamegeForEnemy(int atkpow, int atkAttr, int enemyId)
    {
        int calcRet = 0;

        float calcDmg = atkpow;
        
        /* 属性補正 */
        float attrMag = (float)PlayerAttackDefinition.EnemyAttackMag((PlayerAttackDefinition.Attribute)atkAttr, (PlayerAttackDefinition.Attribute)AbstractManager<WavEnemyManager>.GetInstance().GetAttribute(enemyId));
        calcDmg *= attrMag;
        
        /* 敵側のスキルの影響 ダメージ低減率だけはやらないといけない*/
        SkillAffectResult.SkillResult eas = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMulForPlayerAttack(enemyId, atkAttr, delegate() {
        });
        if (eas.damageReduceMul != 1.0f)
        {
            calcDmg *= eas.damageReduceMul;
        }

        /* 防御力取得 */
        WavEnemyManager.EnemyStatus eStatus = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(enemyId);
        float def = eStatus.def;
        
        /* 防御力ダウンスキルを考慮 */
        def *= eStatus.HealthStatusGetRatio(WavEnemyManager.HealthStatusKind.DefDown);
        
        /* ダメージ適用 ここさんすう大切 */
        calcDmg -= def;
        calcRet = (int)calcDmg;

        if (calcRet < 1)
        {
            calcRet = 1;
        }
        return calcRet;
    }

    public void BombDamageToEnemy(BombSkillMarker bombSkill, bool[] bCheckDirs, int range, int dmg, int attr, BomSkillBase.ExecType execType, Handler Finish)
    {
        int newLi;
        int newLa;
        int lineMajor;     /* lineMajor: 行が 奇数 か 偶数 か (0/1) */

        WavEnemyManager.MapLocation2[] locations = {
			new WavEnemyManager.MapLocation2 (bombSkill.Li, bombSkill.La),
			new WavEnemyManager.MapLocation2 (bombSkill.Li, bombSkill.La),
			new WavEnemyManager.MapLocation2 (bombSkill.Li, bombSkill.La),
			new WavEnemyManager.MapLocation2 (bombSkill.Li, bombSkill.La),
			new WavEnemyManager.MapLocation2 (bombSkill.Li, bombSkill.La),
			new WavEnemyManager.MapLocation2 (bombSkill.Li, bombSkill.La),
			new WavEnemyManager.MapLocation2 (bombSkill.Li, bombSkill.La)
        };

        for (int i = 0; i < range; ++i)
        {
            for (int j = 1; j < 7; j++)
            {
                if (bCheckDirs[j])
                {
					lineMajor = AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(locations[j].Li);

					newLi = locations[j].Li + AbstractManager<WavEnemyManager>.GetInstance().HexAroundLPos[lineMajor,j].dy;
					newLa = locations[j].La + AbstractManager<WavEnemyManager>.GetInstance().HexAroundLPos[lineMajor,j].dx;

					WavEnemyManager.MapLocation2 loc = new WavEnemyManager.MapLocation2(newLi, newLa);
					if (AbstractManager<WavEnemyManager>.GetInstance().CheckDestLocationInMap(loc, MonsterSizeDefine.MonsterSize.Normal))
					{
						if (execType == BomSkillBase.ExecType.Maker)
						{
							/* 必殺スキルの範囲演出 */
							BombSkillMarker bsmk = bombSkill;
							Vector3 insPos;
							
							BombSkillMarker bsMarker2 = new BombSkillMarker(bsmk.unitIdx, newLi, newLa, -1, bsmk.count);
							int markerAttr = attr;
							if (markerAttr == -1)
							{
								markerAttr = StagePlayerMonsterManager.GetInstance().GetPlayerMonster(bsmk.unitIdx).mainParam.attr;
							}
							GameObject maker2 = CreateBombMarker2Effect(markerAttr);

							insPos = AbstractManager<DropFactory>.GetInstance().GetPosition(newLi, newLa);
							insPos.z = AbstractManager<DepthManager>.GetInstance().PlayerBombSkillEffectDepth;
							Vector3 dPos = insPos;
							
							insPos = AbstractManager<DropFactory>.GetInstance().GetPosition(bombSkill.Li, bombSkill.La);
							insPos.z = AbstractManager<DepthManager>.GetInstance().PlayerBombSkillEffectDepth;
							
							maker2.transform.localPosition = insPos;
							maker2.SetActive(true);
							
							bsMarker2.makerFx = maker2;
							m_BombSkillMarker2List.Add(bsMarker2);
                            
							bsMarker2.bInAnimation = true;
							StartCoroutine(_BombMaker2Animation(bsMarker2, insPos, dPos, delegate() {
							}));
						}
						else
						{
							if ((execType & BomSkillBase.ExecType.DamageCalc) != 0)
							{
								/* この後実行が確定しているので、最後にスキル効果発動を実行する */
								/* 必殺スキル影響計算 */
								/* 敵検索 */
								int enemyIdx = AbstractManager<WavEnemyManager>.GetInstance().CheckEnemyAtLocationOnMap(newLi, newLa, -1, MonsterSizeDefine.MonsterSize.Normal, false);
								if (enemyIdx != -1)
								{
									int calcDamage = CalcBombDamegeForEnemy(dmg, attr, enemyIdx);
									PlayerAttackDefinition.Advantage adv = PlayerAttackDefinition.EnemyAdvantage((PlayerAttackDefinition.Attribute)attr, (PlayerAttackDefinition.Attribute)(AbstractManager<WavEnemyManager>.GetInstance().GetAttribute(enemyIdx)));
									AbstractManager<WavEnemyManager>.GetInstance().AddEnemyDamage(enemyIdx, calcDamage, 0, attr, adv, bombSkill.unitIdx, -1);
								}
							}
							
							if ((execType & BomSkillBase.ExecType.Effect) != 0)
							{
#if true
								int seId = AbstractManager<SoundManager>.GetInstance().PlaySound ("SE_ZIP_0133", 0);
#endif
								/* 必殺スキルのエフェクト再生 */
								GameObject maker = AbstractManager<BomSkillManager>.GetInstance().CreateBombSkillEffect(attr);
								Vector3 insPos = AbstractManager<DropFactory>.GetInstance().GetPosition(newLi, newLa);
								insPos.z = AbstractManager<DepthManager>.GetInstance().PlayerBombSkillEffectDepth;
								maker.transform.localPosition = insPos;
                                /* DontDestroyOnLoadなシングルトンで生成するから破壊するの忘れんようにな */
								maker.SetActive(true);
							}
						}
					}

                    locations[j].Li = newLi;
                    locations[j].La = newLa;
				}
			}
		}
		Finish.Invoke ();
    }

    IEnumerator _BombMaker2Animation(BombSkillMarker bombMaker2, Vector3 sPos, Vector3 dPos, Handler finish)
	{
		yield return 0;

		/* 15フレーム */
		GameObject go = bombMaker2.makerFx;
		int cnt = 0;
        while (cnt < 15)
        {
            cnt++;
            float ratio = cnt / 15.0f;

            float th = ratio * Mathf.PI / 2;
            float fy = Mathf.Sin(th);
            float size; 
            
            size = fy;

            Vector3 scale = new Vector3(size, size, 1); ;
            go.transform.localScale = scale;

            Vector3 pos = (dPos - sPos) * fy + sPos;
			go.transform.position = pos;

			if (bombMaker2.bInAnimation == false) {
				/* ここでやめたんだが、うまく削除されず残置されてしまうのを回避するために
				 * ここでは削除だけして戻り値を返さない
				 * */
				break;
			}
			
            yield return 0;
        }

		if (bombMaker2.bInAnimation == false) {
			/* キャンセルしたマーカーの持つエフェクトを消す */
			Destroy(bombMaker2.makerFx);
		} else {
			bombMaker2.bInAnimation = false;
		}
		finish.Invoke ();
	}
}
