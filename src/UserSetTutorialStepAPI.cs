/*
 * Sends a UserSetTutorialStepPost through VirtualAPI.Exec and passes the reply as
 * UserSetTutorialStepReceived to the success handler given to Call; errors go to the HandlerINT.
 */
using UnityEngine;
using System.Security.Policy;


//***************************************
//
// チュートリアルステップセットAPI
//
//***************************************

public class UserSetTutorialStepAPI : VirtualAPI 
{
    private HandlerUserSetTutorialStepReceive OnSuccessHandler = null;

    public UserSetTutorialStepAPI() {
    }

    public void Call(HandlerUserSetTutorialStepReceive Finish, HandlerINT Error, UserSetTutorialStepPost post) 
    {
        // Both handlers are stored before Exec runs, because VirtualAPI invokes them from its
        // client callbacks.
        OnSuccessHandler = Finish;
        OnErrorHandler = Error;
	    Exec(post);
	}

    protected override void CallOnSuccessHandler()
    {
        if(OnSuccessHandler != null) {
            OnSuccessHandler((UserSetTutorialStepReceived)ReceiveModel);        
        }
    }
}
