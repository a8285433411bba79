using UnityEngine;

public class Notification : TPBehavior
{
    #region Inspector Fields

    [SerializeField]
    protected UILabel _amountLbl;
    [SerializeField]
    protected Color _enabledColor = Color.white;
    [SerializeField]
    protected Color _disabledColor = Color.white;

    [SerializeField]
    protected UISprite _sprt = null;

	[SerializeField]
	protected UITweener _tweener = null;

    #endregion Inspector Fields

    #region Fields

    private bool _isEnabled;

	#endregion Fields

	#region Debug
	public NotificationDebug CustomDebug = new NotificationDebug();
	[System.Serializable]
	public class NotificationDebug
	{
		// put debug vars here

	} /* end of debug vars */
	#endregion Debug

	#region Properties

	public int _Value { get; protected set; }

	#endregion Properties

	#region Initialization
	protected override void Awake()
	{
		base.Awake();
		// Runs the setter on the stored value, so a count of 0 deactivates the object at Awake.
		Value = Value;
	}
    #endregion Initialization

    #region API

    /// <summary>
    /// set the notification amount and enable if more than 0
    /// </summary>
    public void Setup(int val, bool forceDontEnable = false)
    {
        if (val < 0)
            val = 0;

        _Value = val;

        if (_Value > 0)
        {
            if (_amountLbl != null)
                _amountLbl.text = val.ToString();

            gameObject.SetActive(true);
            // Activation runs first so the tweener change applies to an active object.
            IsEnabled = !forceDontEnable;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
	/// <summary>
	/// set the notification amount and enable if more than 0
	/// </summary>
	public int Value
    {
        get
        {
            return _Value;
        }
        set
        {
            Setup(value, false);
        }
    }

	/// <summary>
	/// Whether the notification is enabled or not (change sprite)
	/// </summary>
	public bool IsEnabled
	{
		get { return _isEnabled; }
		set
		{
			_isEnabled = value;

			if (_isEnabled)
			{
				if (_sprt != null)
                    _sprt.color = _enabledColor;
                if (_tweener != null)
                    _tweener.enabled = true;
            }
			else
			{
				if (_sprt != null)
                    _sprt.color = _disabledColor;
                if (_tweener != null)
                    _tweener.enabled = false;
            }
		}
	}


	#endregion API

	#region Input Functions
	/// <summary>
	/// Called by Update through TPInput. Insert any contextual inputs here
	/// </summary>
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion Input Functions
}
