/*
 * Requests a bridge URL of type 1, fills in its placeholders and opens it in a web screen. The
 * request is retried while ErrorCheck answers Retry, and any other answer ends the loop with exec
 * set to false. On success the {UUID} and {typeId} tokens are replaced with the player's UUID and
 * the platform type before CreateWebScreen. Finish runs once that screen calls back, or at once if
 * the URL came back empty.
 */
using System;
using System.Collections;

public class HomeCommand112 : HomeCommandBase
{
    public HomeCommand112()
	{
	}
	
	public override int ID
	{
		get
		{
			return 111;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(this.ExecCoroutine(Finish));
	}
	private IEnumerator ExecCoroutine(Handler Finish)
	{
		bool loop = true;
		string url = string.Empty;
		int Error = 0;
		bool exec = true;

		while (true)
		{
			loop = true;
			url = string.Empty;
			Error = 0;
			AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			UserGetBridgeUrlPost post = new UserGetBridgeUrlPost();
			post.SetType(1);
			AbstractManager<APIManager>.GetInstance().UserGetBridgeUrl(new HandlerUserGetBridgeUrlReceive(delegate(UserGetBridgeUrlReceived _received)
			{
				// A null reply leaves url empty, which later skips the web screen.
				if (_received != null)
				{
					url = _received.BridgeUrl;
				}
				loop = false;
				return;
			}), new HandlerINT(delegate(int _error)
			{
				Error = _error;
				loop = false;
				return;
			}), post);
			while (loop)
			{
				yield return null;
			}
			if (Error != 0)
			{
                bool e_loop = true;
                ErrorExecute retry = ErrorExecute.None;
                AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(Error, (ErrorExecute x) =>
                {
                    retry = x;
                    e_loop = false;
                });
                while (e_loop)
                {
                    yield return 0;
                }

                // Only Retry loops again; any other value stops the loop.
                if (retry != ErrorExecute.Retry)
                {
					exec = false;
					break;
				}
            }
			else
			{
				exec = true;
				break;
			}
        }


        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

        if (exec)
        {
            if (!string.IsNullOrEmpty(url))
            {
                url = url.Replace("{UUID}", AbstractManager<NewGameManager>.GetInstance().UUID);
                // Example: with platform type 2, {typeId} becomes "2".
                url = url.Replace("{typeId}", WWWPostBaseModel.GetPlatformType().ToString());
                loop = true;
                AbstractManager<WebviewManager>.GetInstance().CreateWebScreen(url, delegate ()
                {
                    loop = false;
                    return;
                });

                while (loop)
                {
                    yield return 0;
                }
            }
            Finish();
        }
    }
}
