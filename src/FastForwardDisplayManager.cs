/// <summary>
/// Keeps the fast-forward controls in step with FastForwardManager. One container is shown while
/// changes are allowed, and two containers swap to show whether fast-forward is on. Start
/// subscribes to both manager events and then applies the current values, so the display is correct
/// before any event fires; OnDestroy removes both listeners. The button handlers only call
/// SetFastForward, and the containers change only through Enable and Display.
/// </summary>
public class FastForwardDisplayManager : TPBehavior
{
    [UnityEngine.SerializeField]
    protected UnityEngine.GameObject _displayContainer;

    [UnityEngine.SerializeField]
    protected UnityEngine.GameObject _enabledContainer;

    [UnityEngine.SerializeField]
    protected UnityEngine.GameObject _disabledContainer;

    #region Debug --------------------

    [UnityEngine.Space(10)]
    public FastForwardDisplayManagerDebug DbgDataFastForwardDisplayManager;
    [System.Serializable] public class FastForwardDisplayManagerDebug
    {
    }

    #endregion ------------------------


    protected void Start()
    {
        TPSingleton<FastForwardManager>.Get(false)._OnFastForwardChanged.AddListener(Enable);
        Enable(TPSingleton<FastForwardManager>.Get(false)._FastForward);
        TPSingleton<FastForwardManager>.Get(false)._OnAllowChangeChanged.AddListener(Display);
        Display(TPSingleton<FastForwardManager>.Get(false).AllowChange);
    }

    protected void OnDestroy()
    {
        if (TPSingleton<FastForwardManager>.Get(true))
        {
            TPSingleton<FastForwardManager>.Get(false)._OnAllowChangeChanged.RemoveListener(Display);
            TPSingleton<FastForwardManager>.Get(false)._OnFastForwardChanged.RemoveListener(Enable);
        }
    }

    public void Display(bool display)
    {
        _displayContainer.SetActive(display);
    }

    public void Enable(bool enable)
    {
        _enabledContainer.SetActive(enable);
        // The disabled container always takes the opposite state, so exactly one of the two is
        // active.
        _disabledContainer.SetActive(!enable);
    }

    public void OnEnableFastForwardBtnClicked()
    {
        TPSingleton<FastForwardManager>.Get(false).SetFastForward(true);
    }

    public void OnDisableFastForwardBtnClicked()
    {
        TPSingleton<FastForwardManager>.Get(false).SetFastForward(false);
    }


    /// <summary>
    /// Debug buttons and inputs
    /// </summary>
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
