/*
 * Debug menu whose buttons toggle flags on the NewGameManager singleton: a drop toggle and
 * left/right angle toggles, each shown by a check mark, plus a play button that raises StartStage.
 * Every handler returns early while UpdateButtonFlg is false. Awake sets that flag to false, so
 * outside code must set it to true before any button responds. The left/right toggles are also
 * ignored while the drop toggle is off, and their labels turn grey to show this. DestroyEvent
 * detaches the handlers that Awake attached.
 */
using UnityEngine;

public class DebugMenuController : MonoBehaviour
{
	public tk2dButton DropButton;
	public GameObject DropCheck;

	public tk2dButton PlayButton;

	public tk2dTextMesh DownLeftText;
	public tk2dButton DownLeft;
	public GameObject LeftCheck;

	public tk2dTextMesh DownRightText;
	public tk2dButton DownRight;
	public GameObject RightCheck;

    /// <summary>
    /// Raised by the play button, and only when it is non-null.
    /// </summary>
    public Handler StartStage;

    [HideInInspector]
    public bool UpdateButtonFlg;

	/// <summary>
	/// Tracks the drop toggle; while it is false, the left/right handlers return without changing
	/// anything.
	/// </summary>
	private bool DropDownCheckFlg = true;

	// Use this for initialization
	void Awake ()
	{
		PlayButton.ButtonDownEvent+= StartStageButtonEvent;

		DropButton.ButtonDownEvent+= DropCheckButtonEvent;
		// Check marks start from the manager's current values, so they match state set elsewhere.
		DropCheckActive(AbstractManager<NewGameManager>.GetInstance().DOWNDROP);

		
		DownRight.ButtonDownEvent+= DownRightButtonEvent;
		DownRightCheckActive(AbstractManager<NewGameManager>.GetInstance().DOWNANGLERIGHT);

		DownLeft.ButtonDownEvent+= DownLeftButtonEvent;
		DownLeftCheckActive(AbstractManager<NewGameManager>.GetInstance().DOWNANGLLEFT);

        UpdateButtonFlg = false;
	}

	private void DropCheckActive(bool active){
		DropCheck.SetActive(active);
		// The drop state also greys out or restores the left/right labels.
		DropDownCheckActive(active);
	}

	private void DropDownCheckActive(bool active){
		if(active){
			DropDownCheckFlg = true;
			DownLeftText.color = Color.white;
			DownRightText.color = Color.white;
		}else{
			DropDownCheckFlg = false;
			DownLeftText.color = Color.grey;
			DownRightText.color = Color.grey;
		}
	}
	
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	private void StartStageButtonEvent(tk2dButton button)
	{
        if (!UpdateButtonFlg) return;
        if (StartStage != null)
        {
            StartStage();
        }
	}

	private void HEXCheckButtonEvent(tk2dButton button)
	{
        if (!UpdateButtonFlg) return;
	}

	private void DropCheckButtonEvent(tk2dButton button)
	{
        if (!UpdateButtonFlg) return;

		// Flips the manager flag first, then redraws the check from the stored value.
		AbstractManager<NewGameManager>.GetInstance().DOWNDROP = !AbstractManager<NewGameManager>.GetInstance().DOWNDROP;
		DropCheckActive(AbstractManager<NewGameManager>.GetInstance().DOWNDROP);
	}

	public void DestroyEvent ()
	{
		PlayButton.ButtonDownEvent-= StartStageButtonEvent;
		DropButton.ButtonDownEvent-= DropCheckButtonEvent;
		
		DownRight.ButtonDownEvent-= DownRightButtonEvent;
		DownLeft.ButtonDownEvent-= DownLeftButtonEvent;
	}

	private void DownRightButtonEvent(tk2dButton button)
	{
        if (!UpdateButtonFlg) return;

		// While the drop toggle is off, the stored left/right values stay unchanged.
		if(!DropDownCheckFlg)return;

		AbstractManager<NewGameManager>.GetInstance().DOWNANGLERIGHT = !AbstractManager<NewGameManager>.GetInstance().DOWNANGLERIGHT;
		DownRightCheckActive(AbstractManager<NewGameManager>.GetInstance().DOWNANGLERIGHT);
	}

	private void DownRightCheckActive(bool active){
		RightCheck.SetActive(active);
	}

	private void DownLeftButtonEvent(tk2dButton button)
	{
        if (!UpdateButtonFlg) return;

		if(!DropDownCheckFlg)return;

		AbstractManager<NewGameManager>.GetInstance().DOWNANGLLEFT = !AbstractManager<NewGameManager>.GetInstance().DOWNANGLLEFT;
		DownLeftCheckActive(AbstractManager<NewGameManager>.GetInstance().DOWNANGLLEFT);
	}

	private void DownLeftCheckActive(bool active){
		LeftCheck.SetActive(active);
	}

}
