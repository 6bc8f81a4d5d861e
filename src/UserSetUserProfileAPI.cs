/*
 * Sends a UserSetUserProfilePost through VirtualAPI.Exec and hands the reply, cast to
 * UserSetUserProfileReceived, to the success handler; failures go to the HandlerINT stored as
 * OnErrorHandler.
 */
using UnityEngine;
using System.Security.Policy;


//***************************************
//
// ユーザープロフィールセットAPI
//
//***************************************

public class UserSetUserProfileAPI : VirtualAPI 
{
    private HandlerUserSetUserProfileReceive OnSuccessHandler = null;

    public UserSetUserProfileAPI() {
    }

    public void Call(HandlerUserSetUserProfileReceive Finish, HandlerINT Error, UserSetUserProfilePost post) 
    {
        OnSuccessHandler = Finish;
        OnErrorHandler = Error;
	    Exec(post);
	}

    protected override void CallOnSuccessHandler()
    {
        if(OnSuccessHandler != null) {
            // The cast throws if the stored reply is of another type, so the server reply model
            // must match this API.
            OnSuccessHandler((UserSetUserProfileReceived)ReceiveModel);        
        }
    }
}
