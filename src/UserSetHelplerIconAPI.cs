/*
 * Sends a UserSetHelperIconPost through VirtualAPI.Exec and delivers the reply as
 * UserSetHelperIconReceived to the success handler, or the error code to the HandlerINT passed to
 * Call.
 */
using UnityEngine;
using System.Security.Policy;


//***************************************
//
// ヘルパーアイコンセットAPI
//
//***************************************

public class UserSetHelplerIconAPI : VirtualAPI 
{
    private HandlerUserSetHelperIconReceive OnSuccessHandler = null;

    public UserSetHelplerIconAPI() {
    }

    public void Call(HandlerUserSetHelperIconReceive Finish, HandlerINT Error, UserSetHelperIconPost post) 
    {
        // Calling again on the same instance overwrites both handlers, so only the latest pair is
        // invoked.
        OnSuccessHandler = Finish;
        OnErrorHandler = Error;
	    Exec(post);
	}

    protected override void CallOnSuccessHandler()
    {
        if(OnSuccessHandler != null) {
            OnSuccessHandler((UserSetHelperIconReceived)ReceiveModel);        
        }
    }
}
