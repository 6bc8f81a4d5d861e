/*
 * Removes an organization entry and turns off the organization highlight through two commandEvent
 * calls, in that order. It then calls Finish without waiting on either call.
 */
using UnityEngine;

public class HomeCommand26 : HomeCommandBase
{
    public HomeCommand26()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.ORGANIZATION_REMOVE);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton,Handler Finish)
    {
        commandEvent.RemoveOrganizationEvent();
        commandEvent.OrganizationShineOffEvent();

        Finish();
    }
}
