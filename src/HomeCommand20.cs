/*
 * Switches between the team screen and a monster's extra view for the unit picked by kind[0]. Exec
 * goes on only when that slot holds a unit whose BoxID is not -1; otherwise it calls Finish at
 * once. The coroutine chooses its target from where it was invoked. From the team-monster state it
 * opens the common extra view for that monster. From anywhere else it selects the monster and
 * returns to the team screen. It waits for the transition callback before calling Finish.
 */
using UnityEngine;
using System.Collections;
//ワンタッチ拡大縮小ボタン

public class HomeCommand20 : HomeCommandBase
{
    public HomeCommand20()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.STATUS_ALL_VIEW_CHANGE);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        int array = kind[0];
        BoxMonsterStatusInfo Info = AbstractManager<PlayerInfoManager>.GetInstance().GetUnitInfoForSelectNum(array);

        if (Info != null)
        {   // 存在
            if (Info.BoxID != -1)
            {   // モンスター
                AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(2);
                // Finish is handed to the coroutine, so on this path it runs only after the screen
                // transition reports back.
                CoroutineObject.StartCoroutine(ExecCoroutine(kind, type, StateID, Finish));
            }
            else
            {   // それ以外
                Finish();
            }
        }
        else
        {
            Finish();
        }
    }

    private IEnumerator ExecCoroutine(int[] kind, HomeFactory.HomeScreenType type, int StateID, Handler Finish)
    {
        int selectNum = kind[0];
        // The unit is looked up again here by the same index instead of being passed in from Exec.
        BoxMonsterStatusInfo Info = AbstractManager<PlayerInfoManager>.GetInstance().GetUnitInfoForSelectNum(selectNum);

        bool loop = true;

        if (type == HomeFactory.HomeScreenType.Team && StateID == (int)HomeCommandFactory.HomeStateIdTeam.TEAM_MONSTER)
        {
            AbstractManager<UnitViewManager>.GetInstance().SetViewMonsterInfo(Info.MonsterStatus, true,true);
            // The transition callback clears loop, and the wait loop below polls that flag once
            // per frame.
            commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraView, (int)HomeCommandFactory.HomeStateIdExtraView.EX_VIEW_COMMON, -1, null, true, () => { loop = false; });
            while (loop) { yield return 0; }
        }
        else
        {
            AbstractManager<UnitViewManager>.GetInstance().SetViewMonster01Info(Info.BoxID);
            commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, (int)HomeCommandFactory.HomeStateIdTeam.TEAM_TEAM, -1, null, true, () => { loop = false; });
            while (loop) { yield return 0; }
        }

        while (loop) { yield return 0; }
        Finish();
    }
}
