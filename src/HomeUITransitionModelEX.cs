/*
 * Wraps a transition model, subscribing to its button's press event in the constructor and
 * forwarding each press to ButtonDown with the wrapped model when a handler is set.
 */
using UnityEngine;

/// <summary>
/// Button付きでタップされた情報を返す
/// </summary>
public class HomeUITransitionModelEX
{
    public HomeUITransitionModel Model;
    public HandlerHomeUITransitionModel ButtonDown;

    public HomeUITransitionModelEX(HomeUITransitionModel Model)
    {
        Model.Button.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(ButtonDownEvent);
        this.Model = Model;
    }

    public void ButtonDownEvent(tk2dButton button)
    {
        if (ButtonDown != null) ButtonDown(Model);
    }
}
