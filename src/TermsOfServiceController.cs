using UnityEngine;
using System.Collections;

/// <summary>
/// Terms of service controller.
/// </summary>
public class TermsOfServiceController : MonoBehaviour
{
	/// <summary>
	/// The model.
	/// </summary>
	public TermsOfServiceModel Model;
	
	/// <summary>
	/// The agree.
	/// </summary>
	private bool	agree;
	
	/// <summary>
	/// The is finished.
	/// </summary>
	private bool	isFinished;
	
	/// <summary>
	/// The is updated.
	/// </summary>
	private bool	isUpdated;
	
	/// <summary>
	/// Finalizes the controller.
	/// </summary>
	public void FinalizeController()
	{
		this.Model.TermsOfService.ButtonDownEvent -= this.DownTermsOfService;
		this.Model.Agree.ButtonDownEvent -= this.DownAgree;
		this.Model.Disagree.ButtonDownEvent -= this.DownDisagree;
	}
	
	/// <summary>
	/// Initializes the controller.
	/// </summary>
	/// <param name='screenCamera'>
	/// Screen camera.
	/// </param>
	public void InitializeController(Camera screenCamera)
	{
		this.Model.TermsOfService.viewCamera		= screenCamera;
		this.Model.TermsOfService.ButtonDownEvent	+= DownTermsOfService;
		
		this.Model.Agree.viewCamera					= screenCamera;
		this.Model.Agree.ButtonDownEvent			+= DownAgree;
		
		this.Model.Disagree.viewCamera				= screenCamera;
		this.Model.Disagree.ButtonDownEvent			+= DownDisagree;
	}
	
	/// <summary>
	/// Starts the screen.
	/// </summary>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	public void StartScreen(HandlerBoolean Finish)
	{
		this.StartCoroutine(this.StartScreenCoroutine(Finish));
	}
	
	/// <summary>
	/// Starts the screen coroutine.
	/// </summary>
	/// <returns>
	/// The screen coroutine.
	/// </returns>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	private IEnumerator StartScreenCoroutine(HandlerBoolean Finish)
	{
		this.isFinished = false;
		// isUpdated gates all input; it is false while the terms webview is open, so agreeing,
		// disagreeing or pressing Escape does nothing until the view closes.
		this.isUpdated = true;
		while (this.isFinished == false)
		{
			if (this.isUpdated == true)
			{
				if (Input.GetKeyDown(KeyCode.Escape) == true)
				{
					// Escape, the Android back key, counts as disagreeing.
					this.DownDisagree(null);
				}
			}
			
			yield return 0;
		}
		
		// Finish receives the choice made last; each Agree or Disagree press overwrites agree
		// until the loop sees isFinished.
		Finish(agree);
	}
	
	/// <summary>
	/// Downs the terms of service.
	/// </summary>
	/// <param name='button'>
	/// Button.
	/// </param>
	private void DownTermsOfService(tk2dButton button)
	{
		if (this.isUpdated == true)
		{
			this.isUpdated = false;
			// Input is re-enabled only by the webview's close callback; if it never fires the
			// screen stays locked.
			AbstractManager<WebviewManager>.GetInstance().CreateWebScreen(6, delegate() { this.isUpdated = true; });
		}
	}
	
	/// <summary>
	/// Downs the agree.
	/// </summary>
	/// <param name='button'>
	/// Button.
	/// </param>
	private void DownAgree(tk2dButton button)
	{
		if (this.isUpdated == true)
		{
			this.agree = true;
			this.isFinished = true;
		}
	}
	
	/// <summary>
	/// Downs the disagree.
	/// </summary>
	/// <param name='button'>
	/// Button.
	/// </param>
	private void DownDisagree(tk2dButton button)
	{
		if (this.isUpdated == true)
		{
			this.agree = false;
			this.isFinished = true;
		}
	}
}
