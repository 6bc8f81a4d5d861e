/*
 * Plays the energy-ball effects that fly between player monsters and a target point during a
 * stage, together with their sounds and unit animations. SetUnitPosition must run before any
 * CreateEnergyBoll or CreateBombBoll call, because those look up monsters by index in the stored
 * controller. SetEndPosition supplies the shared target used by both CreateEnergyBoll overloads.
 * Each request starts its own coroutine, which asks StageEffectFactory for an effect object and
 * waits for its callback. It then places the effect's start and hit points, fires an animator
 * trigger for the color, waits for the trail's finish event and destroys the object.
 */
using static DropFactory;
using System.Collections;
using UnityEngine;

public class EffectPlayerMonsterManager:AbstractManager<EffectPlayerMonsterManager>
{

    /// <summary>
    /// Shared target for both CreateEnergyBoll overloads. Coroutines read it only after their
    /// effect object arrives, so a SetEndPosition call made while they wait moves balls that were
    /// already requested.
    /// </summary>
    Vector3 EffcetEndPosition;
    Vector3[] UnitPosition;
	/// <summary>
	/// Its Monsters list is indexed by the unit IDs given to CreateEnergyBoll and CreateBombBoll.
	/// It is null until SetUnitPosition runs and is cleared again in OnDestroy.
	/// </summary>
	StageMonsterController Mo_Controller;

	// Use this for initialization
	void Awake() {
		// Starts at the origin until SetEndPosition is called.
		EffcetEndPosition = new Vector3 ();
    }

    public void SetEndPosition(Vector3 pos)
    {
        EffcetEndPosition = pos;
    }

    public void SetUnitPosition(StageMonsterController controller)
    {
        Mo_Controller = controller;
        // Sized to the monster count at the time of this call; calling again replaces both the
        // array and the controller.
        UnitPosition = new Vector3[controller.Monsters.Count];
        for (int a = 0; a < controller.Monsters.Count; a++)
        {
            UnitPosition[a] = controller.Monsters[a].MonsterFrame_Attack.gameObject.transform.position;
        }
    }

    /// <summary>
    /// Array overload. It flushes each listed monster's one-frame animation, plays the effect with
    /// a sound at launch and at landing, and ends with the attack unit's jump animation.
    /// </summary>
    public void CreateEnergyBoll(DropColor Cr, Vector3 StartPos, int[] UnitID)
    {

        StartCoroutine(CreateEnergyCoroutine(Cr, StartPos,UnitID));
    }

    IEnumerator CreateEnergyCoroutine(DropColor Cr,Vector3 StartPos,int[] UnitID)
    {
        bool loop = true;
        GameObject EffectObj = null;

        // A null UnitID skips the per-monster animations, but the effect still plays.
        if(UnitID != null)
        {
            for(int a = 0; a < UnitID.Length;a++)
            {

                // The callback is empty, so the effect starts without waiting for these animations
                // to end.
                Mo_Controller.Monsters[UnitID[a]].FlushOneFrameAnimation(()=> {
                    return;

                });
            }
        }

        // The factory reports the object through this callback. The loop below polls once per
        // frame until it fires, and never ends if it doesn't.
        AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.PlayerMonsterEnergy, (GameObject obj) => {

            EffectObj = obj;
            loop = false;
            return;

        });

        while(loop)
        {
            yield return 0;
        }

        // A null object from the factory ends the coroutine with no sound, effect or jump.
        if (EffectObj != null)
        {
            AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0105", 0);
            EffectPlayerEnergyModel Effect = EffectObj.GetComponent<EffectPlayerEnergyModel>();
            SetEffectPosition(Effect, StartPos, EffcetEndPosition);
            // The flag is re-armed before EffectPlay subscribes its finish callback, so the next
            // wait lasts until the trail reports completion. One frame passes between placement
            // and playback.
            loop = true;
            yield return 0;

            EffectPlay(Effect, GetColorID(Cr), () => {

                loop = false;
                return;
                
            });

            while (loop)
            {
                yield return 0;
            }

            Effect = null;
            AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0106", 0);
            Destroy(EffectObj);
            EffectObj = null;

            // The closing jump belongs to whatever StagePlayerMonsterManager reports as the attack
            // unit, not to the units in UnitID.
            AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit().m_statusInfo.FlushJumpAnimation(()=> {

                return;
            });


        }
    }

    /// <summary>
    /// Single-ID overload. The given monster jumps first, and playback goes through
    /// EffectPlay_Support; only the launch sound plays, with no closing animation.
    /// </summary>
    public void CreateEnergyBoll(DropColor Cr, Vector3 StartPos, int UnitID)
    {

        StartCoroutine(CreateEnergyCoroutine(Cr, StartPos, UnitID));
    }

    IEnumerator CreateEnergyCoroutine(DropColor Cr, Vector3 StartPos, int UnitID)
    {
        // The callback is empty, so the effect is requested at once, while the jump is still
        // playing.
        Mo_Controller.Monsters[UnitID].FlushJumpAnimation(() => {

            return;

        });

        bool loop = true;
        GameObject EffectObj = null;
        AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.PlayerMonsterEnergy, (GameObject obj) => {

            EffectObj = obj;
            loop = false;
            return;

        });

        while (loop)
        {
            yield return 0;
        }

        if (EffectObj != null)
        {
            AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0105", 0);
            EffectPlayerEnergyModel Effect = EffectObj.GetComponent<EffectPlayerEnergyModel>();
            SetEffectPosition(Effect, StartPos, EffcetEndPosition);
            loop = true;
            yield return 0;

            EffectPlay_Support(Effect, GetColorID(Cr), () => {

                loop = false;
                return;

            });

            while (loop)
            {
                yield return 0;
            }

            Effect = null;
            Destroy(EffectObj);
            EffectObj = null;
        }
    }

    /// <summary>
    /// 指定したモンスターの位置から EndPos へエネルギー演出を飛ばす
    /// </summary>
    public void CreateBombBoll(Vector3 EndPos,int[] UnitIDs)
    {

        for(int a = 0; a < UnitIDs.Length; a++)
        {
            // A null UnitIDs throws on its Length, and an empty array starts nothing. Each index
            // starts an independent coroutine, so all the balls fly together.
            Vector3 StartPos = Mo_Controller.Monsters[UnitIDs[a]].MonsterFrame_Attack.transform.position;
            Vector3 End = EndPos;
            End.z = StartPos.z;
            // The monster's base-status attribute number goes straight in as the trigger index,
            // bypassing GetColorID. For example, attribute 2 selects TriggerNames[2].
            StartCoroutine(CreateBombEnergyCoroutine(Mo_Controller.Monsters[UnitIDs[a]].MainInfo.baseStatus.Attribute,StartPos,End));
        }

    }

    /// <summary>
    /// Follows the same create, place, play and destroy sequence as the energy coroutines, but
    /// plays no sounds or unit animations.
    /// </summary>
    IEnumerator CreateBombEnergyCoroutine(int Cr, Vector3 StartPos, Vector3 EndPos )
    {
        bool loop = true;
        GameObject EffectObj = null;
        AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.PlayerMonsterEnergy, (GameObject obj) => {

            EffectObj = obj;
            loop = false;
            return;

        });

        while (loop)
        {
            yield return 0;
        }

        if (EffectObj != null)
        {
            EffectPlayerEnergyModel Effect = EffectObj.GetComponent<EffectPlayerEnergyModel>();
            SetEffectPosition(Effect, StartPos, EndPos);
            loop = true;
            yield return 0;

            EffectPlay(Effect, Cr, () => {
                loop = false;
                return;
            });

            while (loop)
            {
                yield return 0;
            }

            Effect = null;
            Destroy(EffectObj);
            EffectObj = null;
        }
    }

    /// <summary>
    /// Maps a drop color to its TriggerNames index: Fire 0, Water 1, Wood 2, Light 3, Dark 4,
    /// RainBow 5. Any other color falls back to 0, the same index as Fire.
    /// </summary>
    int GetColorID(DropFactory.DropColor Cr)
    {
        switch(Cr)
        {
            case DropFactory.DropColor.Fire:
                return 0;

            case DropFactory.DropColor.Water:
                return 1;

            case DropFactory.DropColor.Wood:
                return 2;
            
            case DropFactory.DropColor.Light:
                return 3;

            case DropFactory.DropColor.Dark:
                return 4;

            case DropFactory.DropColor.RainBow:
                return 5;
        }

        return 0;
    }




    /// <summary>
    /// Moves the launch and hit points in x and y only, and each keeps its own z. For example,
    /// StartPos (1,2,5) with the launch point at (0,0,-3) puts it at (1,2,-3).
    /// </summary>
    void SetEffectPosition(EffectPlayerEnergyModel Model,Vector3 StartPos,Vector3 HitPos)
    {
        Vector3 Start = Model.Enemy_AttackPoint1.transform.position;
        Vector3 Hit = Model.Hit_Point.transform.position;
    
        
        Start.x = StartPos.x;
        Start.y = StartPos.y;
        Hit.x = HitPos.x;
        Hit.y = HitPos.y;

        Model.Enemy_AttackPoint1.transform.position = Start;
        Model.Hit_Point.transform.position = Hit;

    }

    /// <summary>
    /// Activates the visual root, fires the animator trigger at index Cr and forwards the
    /// DamageTrailer finish event to Finish. Cr must be a valid index into TriggerNames.
    /// </summary>
    void EffectPlay(EffectPlayerEnergyModel Model, int Cr,Handler Finish)
    {
        Model.Base.SetActive(true);
        Animator Anim = Model.gameObject.GetComponent<Animator>();
        Anim.SetTrigger(Model.TriggerNames[Cr]);
        DamageTrailer Dam = Model.Base.GetComponent<DamageTrailer>();
        Dam.OnFinishedSimulateEvent += new System.Action(() => { Finish(); return; });
    }

    /// <summary>
    /// Takes the same steps as EffectPlay; only the single-ID CreateEnergyBoll overload calls it.
    /// </summary>
    void EffectPlay_Support(EffectPlayerEnergyModel Model, int Cr, Handler Finish)
    {
        Model.Base.SetActive(true);
        Animator Anim = Model.gameObject.GetComponent<Animator>();
        Anim.SetTrigger(Model.TriggerNames[Cr]);
        DamageTrailer Dam = Model.Base.GetComponent<DamageTrailer>();
        Dam.OnFinishedSimulateEvent += new System.Action(() => { Finish(); return; });
    }

    void OnDestroy()
    {
        Mo_Controller = null;
    }
    
}
