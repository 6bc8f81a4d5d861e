/*
 * Sends a UserSearchPost through VirtualAPI.Exec and passes the reply, cast to UserSearchReceived,
 * to the success handler given to Call; errors go to OnErrorHandler.
 */
using UnityEngine;
using System.Security.Policy;


//***************************************
//
// ユーザー検索API
//
//***************************************

public class UserSearchAPI : VirtualAPI 
{
    private HandlerUserSearchReceive OnSuccessHandler = null;

    public UserSearchAPI() {
    }

    public void Call(HandlerUserSearchReceive Finish, HandlerINT Error, UserSearchPost post) 
    {
        OnSuccessHandler = Finish;
        OnErrorHandler = Error;
	    Exec(post);
	}

    protected override void CallOnSuccessHandler()
    {
        if(OnSuccessHandler != null) {
            // The cast throws if ReceiveModel is not a UserSearchReceived; a null model passes
            // through as null.
            OnSuccessHandler((UserSearchReceived)ReceiveModel);        
        }
    }
}
