/*
 * Drives a slot that shows a water ration while it is being allocated. Enable fills and shows the
 * ration, colors the quantity label by available stock and starts the drag-and-drop tweener. Drop
 * shrinks the sprite to zero scale, and Disable turns off the collider and fades the ration out.
 * Both DOTween tweens are built once in Awake with auto-kill off, so later calls rewind or restart
 * them rather than create new ones. The _enabled flag makes Drop and Disable do nothing until
 * Enable has run, and stops Enable from running twice in a row.
 */
using DG.Tweening;
using UnityEngine;

public class AllocateToAllWaterSlot : TPBehavior
{
    [Header("Anim settings")]
    [SerializeField]
    protected float _waterRationAlpha;
    [SerializeField]
    protected float _fadeOutDuration;
    [SerializeField]
    protected float _dropAnimationDuration;


    [Header("Refs")]
    [SerializeField]
    protected UITweener     _dragndropAnimation;
    [SerializeField]
    protected WaterRation   _waterRation;
    [SerializeField]
    protected UISprite      _waterRationSprite;
    [SerializeField]
    protected UILabel       _waterRationQuantityDisplay;



    protected bool _enabled = false;
    protected Tween _dropAnimation;
    protected Tween _fadeOutAnimation;

    protected override void Awake()
    {
        // The mask is assigned before base.Awake runs; _collider, which Enable and Disable toggle,
        // comes from the base class.
        _cacheMask = CachedComponents.CCollider;
        base.Awake();

        // Tweens the sprite's scale down to zero; SetAutoKill(false) keeps the tween alive so Drop
        // can restart it on every use.
        _dropAnimation = DOTween.To(
                                () =>_waterRationSprite.transform.localScale,
                                (v) => _waterRationSprite.transform.localScale = v,
                                Vector3.zero, _dropAnimationDuration
                            ).SetEase(Ease.InOutSine).SetAutoKill(false);

        _dropAnimation.Rewind(true);


        UIWidget widget = _waterRation.GetComponentInChildren<UIWidget>();
        // The setter rebuilds the whole Color and changes only alpha, because color is a struct
        // returned by value and its a component cannot be assigned in place.
        _fadeOutAnimation =DOTween.To(
                                () => widget.color.a,
                                (a) => widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, a),
                                0, _fadeOutDuration
                            ).SetEase(Ease.InOutSine).SetAutoKill(false);


        _fadeOutAnimation.Rewind(true);
    }


    public void Enable(E_WaterType rationWaterType, float rationWaterQuantity, float totalWaterQuantityToAllocate, float totalWaterQuantityAllocated)
    {
        if(!_enabled)
        {
            // Rewinding restores full scale and alpha, undoing a previous Drop or Disable before
            // the slot is shown again.
            _dropAnimation.Rewind(true);
            _fadeOutAnimation.Rewind(true);

            if (_collider != null)
                _collider.enabled = true;


            if (_waterRation != null)
            {
                _waterRation.SetWaterRation(rationWaterType, rationWaterQuantity);
                _waterRation.gameObject.SetActive(true);
            }


            if (_waterRationQuantityDisplay != null)
            {
                _waterRationQuantityDisplay.text = totalWaterQuantityToAllocate.ToString();
                // Red when the stock of this water type cannot cover what is still left to
                // allocate, e.g. total 5, allocated 2, supply 2: 2 < 3 gives red.
                _waterRationQuantityDisplay.color = TPSingleton<WaterSupplies>.Get(false).GetSupplies(rationWaterType).Value >= (totalWaterQuantityToAllocate - totalWaterQuantityAllocated) ? Color.white : Color.red;
            }


            if (_dragndropAnimation != null)
                _dragndropAnimation.PlayForward();


            if (_waterRationSprite != null)
            {
                _waterRationSprite.alpha = _waterRationAlpha;
            }

            _enabled = true;
        }
    }

    public void Drop()
    {
        if(_enabled)
        {
            if (_dragndropAnimation != null)
            {
                _dragndropAnimation.ResetToBeginning();
                _dragndropAnimation.enabled = false;
            }

            // Undoes the reduced alpha set in Enable so the sprite shrinks at full opacity.
            if(_waterRationSprite != null)
                _waterRationSprite.alpha = 1;


            _dropAnimation.Restart(true);
        }
    }

    public void Disable()
    {
        if(_enabled)
        {
            if (_dragndropAnimation != null)
            {
                // Drop may already have reset and disabled the tweener, so it is only reset here
                // if it is still running.
                if (_dragndropAnimation.enabled)
                {
                    _dragndropAnimation.ResetToBeginning();
                    _dragndropAnimation.enabled = false;
                }
            }
            

            if (_collider != null)
                _collider.enabled = false;


            _enabled = false;


            _fadeOutAnimation.Restart(true);
        }
    }
}
