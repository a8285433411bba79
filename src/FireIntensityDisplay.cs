/*
 * Shows the fire manager's current value on a gauge, turns the value label red below a threshold,
 * and shows one of two button containers depending on whether the value is zero. When auto refresh
 * is set, Awake calls Init, which reads the manager's value and subscribes to its change event.
 * Each change refreshes the buttons, then either starts a tween coroutine or sets Value directly.
 * The label's starting color is captured once, so it can be restored whenever the value is not
 * below the threshold.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class FireIntensityDisplay : GenericTweeningGauge
{
    [SerializeField]
    protected AutoRefreshInfo _autoRefreshInfo;

    [SerializeField]
    protected float _underThisAmountIsBad;

    // used in order to set the color of the lbl
    private Color _valueTextNormalColor;
    private bool _valueTextNormalColorInited;

    [SerializeField]
    protected ParticleSystem _addToFirePs = null;

    [SerializeField]
    private GameObject _lightFireContainerGo = null;
    [SerializeField]
    private GameObject _feedFireContainerGo = null;

    protected override void Awake()
    {
        base.Awake();
        // The label color is captured before Init so the first SetValueContent already has the
        // normal color to fall back to.
        InitValueTextNormalColor();
        if (_autoRefreshInfo.AutoRefresh)
        {
            Init();
        }
    }

    public override void Init()
    {
        base.Init();
        Init(TPSingleton<FireIntensityManager>.Get().Value);

        if (_autoRefreshInfo.AutoRefresh)
        {
            // The listener is only added when auto refresh is set; otherwise the gauge keeps the
            // value read at Init until set from outside.
            TPSingleton<FireIntensityManager>.Get()._OnFireIntensityChanged.AddListener(OnFireIntensityChanged);
        }

        RefreshBtns();
    }

    public void Init(float val)
    {
        // The value is floored before display, so 42.9 is shown as 42.
        Init("ToChangeToFireIntensityLoc", Mathf.FloorToInt(val), 100, 0);
    }

    protected void InitValueTextNormalColor()
    {
        if (ValueLbl != null && !_valueTextNormalColorInited)
        {
            _valueTextNormalColor = ValueLbl.color;
            _valueTextNormalColorInited = true;
        }
    }
    protected override void SetValueContent()
    {
        base.SetValueContent();
        if (ValueLbl != null)
        {
            // SetValueContent can run before Awake has captured the color, so the capture is
            // retried here.
            if (!_valueTextNormalColorInited)
            {
                InitValueTextNormalColor();
            }
            // Strictly below: with a threshold of 10, a value of 9 is red and 10 keeps the normal
            // color.
            ValueLbl.color = Value < _underThisAmountIsBad ? Color.red : _valueTextNormalColor;
        }
    }

    protected void RefreshBtns()
    {
        if(_lightFireContainerGo != null)
        {
            // At 0 only the light container shows and above 0 only the feed container shows; a
            // negative value hides both.
            _lightFireContainerGo.SetActive(TPSingleton<FireIntensityManager>.Get().Value == 0);
        }

        if (_feedFireContainerGo != null)
        {
            _feedFireContainerGo.SetActive(TPSingleton<FireIntensityManager>.Get().Value > 0);
        }
    }


    public float UnderThisAmountIsBad
    {
        get
        {
            return _underThisAmountIsBad;
        }
        set
        {
            _underThisAmountIsBad = value;
            // Reapplying content lets the label color follow a new threshold at once, without
            // waiting for a value change.
            SetValueContent();
        }
    }

    public string GetTooltipText()
    {
        // F0 rounds, so a Value of 42.6 reads 43 here.
        string r = Localization.Format("FireIntensityDisplay_Tooltip", Value.ToString("F0"));
        return r;
    }

    protected void OnFireIntensityChanged(float newVal)
    {
        RefreshBtns();
        // The activeInHierarchy check is needed because Unity cannot start a coroutine on an
        // inactive object.
        if (_autoRefreshInfo.TweenOnRefresh && gameObject.activeInHierarchy)
        {
            StartCoroutine(TweenTo(newVal));
        }
        else
        {
            Value = newVal;
        }
    }

    protected void OnTooltip(bool show)
    {
        if (show)
        {
            UITooltip.Show(GetTooltipText());
        }
        else
        {
            UITooltip.Hide();
        }
    }
}
