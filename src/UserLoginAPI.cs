/*
 * Sends a UserLoginPost through VirtualAPI.Exec and hands the reply, cast to UserLoginReceived, to
 * the caller's success handler; failures go to the HandlerINT stored as OnErrorHandler.
 */
using UnityEngine;
using System.Security.Policy;


//***************************************
//
// ユーザーログインAPI
//
//***************************************

public class UserLoginAPI : VirtualAPI 
{
    private HandlerUserLoginReceive OnSuccessHandler = null;

    public UserLoginAPI() {
    }

    public void Call(HandlerUserLoginReceive Finish, HandlerINT Error, UserLoginPost post) 
    {
        // A null post makes Exec return at once, so neither stored handler runs.
        OnSuccessHandler = Finish;
        OnErrorHandler = Error;
	    Exec(post);
	}

    protected override void CallOnSuccessHandler()
    {
        if(OnSuccessHandler != null) {
            OnSuccessHandler((UserLoginReceived)ReceiveModel);        
        }
    }
}
