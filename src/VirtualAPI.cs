/*
 * Serves as the base for API calls. Exec clears the previous reply, wires a new ConnectionClient
 * to the post model and sends it. The client then reports through OnSuccess or OnFailed, which
 * store the reply in ReceiveModel before calling the subclass hook or the error handler.
 */
using UnityEngine;
using System.Security.Policy;


//***************************************
//
// APIコールの雛形
//
//***************************************

public abstract class VirtualAPI
{
    public WWWReceivedBaseModel ReceiveModel {
        get;
        protected set;
    }
    public HandlerINT OnErrorHandler {
        get;
        set;
    }

    protected abstract void CallOnSuccessHandler();

    private void ConnectInitialize() {
        ReceiveModel = null;
    }

    protected void Exec(WWWPostBaseModel postData) {
        // A null post returns without sending anything or invoking any handler.
        if(postData == null) {
            return;
        }

        ConnectInitialize();

        ConnectionClient client = new ConnectionClient();
        postData.OnReceivedResponseEvent = client.OnReceivedPostResult;
        client.OnSuccessEvent = OnSuccess;      //通信成功時
        client.OnFailedEvent = OnFailed;        //両系統エラー時
        client.WWWPost(postData, postData, true);
    }

    private void OnSuccess(WWWReceivedBaseModel _receive) {
        ReceiveModel = _receive;
        CallOnSuccessHandler();
    }

    private void OnFailed(WWWReceivedBaseModel _receive) {
        ReceiveModel = _receive;
        CallOnErrorHandler();
    }

    protected virtual void CallOnErrorHandler() {
        if(OnErrorHandler != null) {
            // The error handler receives Header.res of the failed reply.
            OnErrorHandler(ReceiveModel.Header.res);        
        }
    }
}
