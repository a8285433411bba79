using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The action menu of an entity or a character: one button per CAction the entity offers. An
/// action whose conditions are not met is shown disabled, or not at all if it hides itself when
/// unavailable. Clicking an action closes the menu and takes the action to its next step (the
/// actor choice, or its execution). The buttons are made from a template, named after the action's
/// type and index.
/// </summary>
public class CActionsPopup : ScalingPopup
{
    #region Inspector

    [Header("SUBCLASS: CActionsPopup", order = -1)]
    [SerializeField]
    protected UILabel _titleLbl;
    [SerializeField, Tooltip("A button (UIButton, UILabel, optional UISprite icon) copied once per action, beside itself.")]
    protected GameObject _actionBtnTemplate;
    [SerializeField, Tooltip("Icon used by the actions that don't name one.")]
    protected string _defaultIconSpriteName;

    #endregion

    #region Fields

    protected Entity _target;
    protected readonly List<UIButton> _actionBtns = new List<UIButton>();

    #endregion

    #region Unity methods

    protected override void Awake()
    {
        base.Awake();

        if (_actionBtnTemplate != null)
        {
            _actionBtnTemplate.SetActive(false);
        }
    }

    #endregion

    #region Display

    /// <summary>
    /// Opens the menu of target's actions. Nothing opens for an entity without actions.
    /// </summary>
    public void Display(Entity target)
    {
        if (target == null)
        {
            TPDebug.LogError("CActionsPopup.Display() => no target. Aborting...", this);
            return;
        }

        CAction[] actions = target.GetActions();
        if (actions == null || actions.Length == 0)
        {
            return;
        }

        // A menu already open for another entity is redrawn for the new one.
        bool redraw = _Displayed && _target != target;
        _target = target;
        if (redraw)
        {
            BuildActionBtns();
        }
        base.Display();
    }

    /// <summary>
    /// Reopens the menu of the entity it was last opened for.
    /// </summary>
    public override void Display()
    {
        if (_target == null)
        {
            TPDebug.LogError("CActionsPopup.Display() => it was never opened for an entity. Aborting...", this);
            return;
        }
        Display(_target);
    }

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();
        BuildActionBtns();
    }

    protected void BuildActionBtns()
    {
        for (int i = 0; i < _actionBtns.Count; i++)
        {
            if (_actionBtns[i] != null)
            {
                Destroy(_actionBtns[i].gameObject);
            }
        }
        _actionBtns.Clear();

        if (_titleLbl != null)
        {
            _titleLbl.text = _target != null ? _target._Name : string.Empty;
        }

        if (_target == null || _actionBtnTemplate == null)
        {
            return;
        }

        CAction[] actions = _target.GetActions();
        for (int i = 0; i < actions.Length; i++)
        {
            CAction action = actions[i];
            if (action == null || !action.enabled)
            {
                continue;
            }

            bool available = action.AreConditionsMet();
            if (!available && action._HideIfUnavailable)
            {
                continue;
            }

            UIButton btn = CreateBtn(_actionBtnTemplate, string.Format("{0}_{1}", action.GetType().Name, action.Index), () => OnActionClicked(action));
            UILabel label = btn.GetComponentInChildren<UILabel>(true);
            if (label != null)
            {
                label.text = action._Name;
                if (action._LabelColorOverride != null)
                {
                    label.color = action._LabelColorOverride._Color;
                }
            }
            UISprite icon = btn.GetComponentInChildren<UISprite>(true);
            if (icon != null)
            {
                string iconName = string.IsNullOrEmpty(action.IconSpriteName) ? _defaultIconSpriteName : action.IconSpriteName;
                if (!string.IsNullOrEmpty(iconName))
                {
                    icon.spriteName = iconName;
                }
            }
            btn.isEnabled = available;
            _actionBtns.Add(btn);
        }
    }

    protected void OnActionClicked(CAction action)
    {
        if (action == null || !action.AreConditionsMet())
        {
            return;
        }

        Hide();
        action.GoToNextStep();
    }

    /// <summary>
    /// A copy of template beside it, active, named objectName, whose button calls onClick (the
    /// crafting popups make their buttons with it too).
    /// </summary>
    internal static UIButton CreateBtn(GameObject template, string objectName, EventDelegate.Callback onClick)
    {
        GameObject go = NGUITools.AddChild(template.transform.parent != null ? template.transform.parent.gameObject : template, template);
        go.name = objectName;
        go.SetActive(true);
        UIButton btn = NGUITools.AddMissingComponent<UIButton>(go);
        btn.onClick.Clear();
        btn.onClick.Add(new EventDelegate(onClick));
        return btn;
    }

    #endregion

    #region DEBUG

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
