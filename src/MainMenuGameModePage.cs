/*
 * Runs the game mode page. Choosing Story or Endless stores the mode on MenuLogic and moves on to
 * the difficulty page. Going back resets some MenuLogic choices and returns to the profiles page.
 * The hide direction is chosen by swapping the Animator's override controller before the display
 * animation plays. The Endless button and its tooltip both depend on whether the endless mode DLC
 * is owned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(TPAnimatedDisplay))]
public class MainMenuGameModePage : TPBehavior
{
  protected override void Awake()
  {
    base.Awake();
    _animatedDisplay = GetComponent<TPAnimatedDisplay>();
    // Starts with the from-right controller, which stays in place until a Hide call picks a
    // direction.
    SetTransitionAnimFromLeft(false);
  }

  protected override void Update()
  {
    base.Update();

    if(!TPSingleton<MenuLogic>.Get().KeyboardInputsAllowed)
      return;

    if(Input.GetKeyDown(KeyCode.Escape) && _IsVisible)
      OnBackButtonClicked();
  }

  public IEnumerator Show()
  {
    SetContent();

    if(_playSoundSwipe != null)
      _playSoundSwipe.Play();

    yield return _animatedDisplay.Display(true);
  }
  public IEnumerator Hide(bool fromLeft, bool waitOneFrame = false)
  {
    // The controller has to be swapped before Display(false) runs, or the animation for the
    // previous direction would play.
    SetTransitionAnimFromLeft(fromLeft);
    if(_playSoundSwipe != null)
      _playSoundSwipe.Play();

    if(waitOneFrame)
      yield return null;

    yield return _animatedDisplay.Display(false);
  }

  public bool _IsVisible { get { return _animatedDisplay._IsDisplayed; } }

  public void SetContent()
  {
    _endlessModeButton.GetComponent<UIButton>().isEnabled = DlcManager.HasDlc("DLC_02_EndlessMode");
  }

  private void SetTransitionAnimFromLeft(bool fromLeft)
  {
    // If any of the three references is unassigned, the current controller is left unchanged.
    if(_animator == null || _fromLeftAnimatorOverride == null || _fromRightAnimatorOverride == null)
      return;

    _animator.runtimeAnimatorController = fromLeft ? _fromLeftAnimatorOverride : _fromRightAnimatorOverride;
  }

  public void GoToDifficultyPage()
  {
    // Going forward hides with fromLeft true, while MenuLogic brings in the difficulty page on its
    // own coroutine.
    StartCoroutine(Hide(true));
    TPSingleton<MenuLogic>.Get().StartCoroutine(TPSingleton<MenuLogic>.Get().GoToDifficultyPage());
  }
  public void OnStoryModeSelected()
  {
    TPSingleton<MenuLogic>.Get().GameMode = E_GameMode.Story;
    GoToDifficultyPage();
  }
  public void OnEndlessModeSelected()
  {
    TPSingleton<MenuLogic>.Get().GameMode = E_GameMode.Endless;
    GoToDifficultyPage();
  }
  public void OnBackButtonClicked()
  {
    // Backing out resets the profile, sets SkipTuto and SkipIntro to false and EnableDog to true;
    // IronMan, GameMode and DefaultGeneration are left as they are.
    TPSingleton<MenuLogic>.Get().ResetPlayerProfile();
    TPSingleton<MenuLogic>.Get().SkipTuto = false;
    TPSingleton<MenuLogic>.Get().SkipIntro = false;
    TPSingleton<MenuLogic>.Get().EnableDog = true;

    StartCoroutine(Hide(false));
    TPSingleton<MenuLogic>.Get().StartCoroutine(TPSingleton<MenuLogic>.Get().GoToProfilesPage());
  }
  private void OnStoryModeTooltip(bool show)
  {
    if(show)
      UITooltip.Show(Localization.Get("GameModeTooltip_StoryMode"));
    else
      UITooltip.Hide();
  }
  private void OnEndlessModeTooltip(bool show)
  {
    if(show)
      UITooltip.Show(Localization.Get(DlcManager.HasDlc("DLC_02_EndlessMode") ? "GameModeTooltip_EndlessMode" : "GameModeTooltip_EndlessMode_Disabled"));
    else
      UITooltip.Hide();
  }

  [SerializeField]
  protected UIButton _storyModeButton;
  [SerializeField]
  protected UIButton _endlessModeButton;
  [SerializeField]
  protected UIPlaySound _playSoundSwipe;

  [SerializeField]
  protected Animator _animator;
  [SerializeField]
  protected AnimatorOverrideController _fromLeftAnimatorOverride;
  [SerializeField]
  protected AnimatorOverrideController _fromRightAnimatorOverride;

  private TPAnimatedDisplay _animatedDisplay;
}
