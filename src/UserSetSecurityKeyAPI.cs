/*
 * Sends a UserSetSecurityKeyPost through VirtualAPI.Exec and gives the reply, cast to
 * UserSetSecurityKeyReceived, to the success handler; failures reach the HandlerINT set as
 * OnErrorHandler.
 */
using UnityEngine;
using System.Security.Policy;


//***************************************
//
// セキュリティキーセットAPI
//
//***************************************

public class UserSetSecurityKeyAPI : VirtualAPI 
{
    private HandlerUserSetSecurityKeyReceive OnSuccessHandler = null;

    public UserSetSecurityKeyAPI() {
    }

    public void Call(HandlerUserSetSecurityKeyReceive Finish, HandlerINT Error, UserSetSecurityKeyPost post) 
    {
        OnSuccessHandler = Finish;
        OnErrorHandler = Error;
	    Exec(post);
	}

    protected override void CallOnSuccessHandler()
    {
        // With a null success handler, a successful reply is stored in ReceiveModel but reported
        // to no one.
        if(OnSuccessHandler != null) {
            OnSuccessHandler((UserSetSecurityKeyReceived)ReceiveModel);        
        }
    }
}
