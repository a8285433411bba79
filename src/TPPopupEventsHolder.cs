using System;
using UnityEngine.Events;

/// <summary>
/// The events of a TweeningPopup, fired in this order over one show and hide: OnDisplay when
/// Display starts the show, OnDisplayed when the show tween has ended, OnHide when Hide starts the
/// hide, OnHidden when the hide tween has ended. The events exist from construction, so others can
/// listen before the popup has awoken.
/// </summary>
[Serializable]
public class TPPopupEventsHolder
{
    public UnityEvent OnDisplay = new UnityEvent();
    public UnityEvent OnDisplayed = new UnityEvent();
    public UnityEvent OnHide = new UnityEvent();
    public UnityEvent OnHidden = new UnityEvent();
}
