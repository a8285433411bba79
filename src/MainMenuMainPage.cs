/*
 * Runs the first main menu page, whose new game, continue, options, credits and quit buttons each
 * hand off to MenuLogic. The continue button is enabled only when at least one profile exists on
 * disk. That check runs in Start and again on every Show. Enter picks continue when it is enabled
 * and new game otherwise; Escape opens the quit popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using Steamworks;

[RequireComponent(typeof(TPAnimatedDisplay))]
public class MainMenuMainPage : TPBehavior
{
  protected override void Awake()
  {
    base.Awake();
    _animatedDisplay = GetComponent<TPAnimatedDisplay>();

  }

  protected void Start()
  {
    SetContent();
  }

  protected override void Update()
  {
    base.Update();

    if(!TPSingleton<MenuLogic>.Get().KeyboardInputsAllowed)
      return;

    if(Input.GetKeyDown(KeyCode.Escape) && _IsVisible)
      OnQuitButtonClicked();

    // Example: with no profile on disk, _continueBtn is disabled, so Enter starts a new game.
    if(TPHelpers.AnyEnterKeyPressed() && _IsVisible)
    {
      if(_continueBtn.isEnabled)
        OnLoadGameButtonClicked();
      else
        OnNewGameButtonClicked();
    }
  }

  public IEnumerator Show(bool fromTitleScreen = false)
  {
    SetContent();

    // No swipe sound plays when the page appears straight from the title screen.
    if(!fromTitleScreen && _playSoundSwipe != null)
      _playSoundSwipe.Play();

    yield return _animatedDisplay.Display(true);
  }
  public IEnumerator Hide()
  {
    if(_playSoundSwipe != null)
      _playSoundSwipe.Play();

    yield return _animatedDisplay.Display(false);
  }

  public bool _IsVisible { get { return _animatedDisplay._IsDisplayed; } }

  public void SetContent()
  {
    bool profilesExist = false;
    // Checks profile ids 1 to 4 (iProfile + 1) and stops at the first one that exists.
    for(int iProfile = 0; iProfile < 4; ++iProfile)
    {
      if(MenuSaveManager.Get().ProfileExist(iProfile + 1))
      {
        profilesExist = true;
        break;
      }
    }

    _continueBtn.isEnabled = profilesExist;
  }

  public void OnNewGameButtonClicked()
  {
    // New game and load game share one profiles page; this flag tells that page which flow it is
    // in.
    TPSingleton<MenuLogic>.Get().ProfilePageIsInLoadGameMode = false;
    StartCoroutine(Hide());
    TPSingleton<MenuLogic>.Get().StartCoroutine(TPSingleton<MenuLogic>.Get().GoToProfilesPage());
  }
  public void OnLoadGameButtonClicked()
  {
    TPSingleton<MenuLogic>.Get().ProfilePageIsInLoadGameMode = true;
    StartCoroutine(Hide());
    TPSingleton<MenuLogic>.Get().StartCoroutine(TPSingleton<MenuLogic>.Get().GoToProfilesPage());
  }
  public void OnOptionsButtonClicked()
  {
    TPSingleton<MenuLogic>.Get().StartCoroutine(TPSingleton<MenuLogic>.Get().GoToOptionsPopup());
  }
  public void OnCreditsButtonClicked()
  {
    // The target scene name goes into PlayerPrefs, then a black fade starts with MenuLogic's
    // OnFadeOutToChangeSceneFinished as its completion callback.
    PlayerPrefs.SetString("SceneToLoad", "Credits");
    TPSingleton<MenuLogic>.Get().ScreenFade(Color.black, false, 1, 0, TPSingleton<MenuLogic>.Get().OnFadeOutToChangeSceneFinished, true);
  }
  public void OnQuitButtonClicked()
  {
    // MenuLogic.Quit is given to the quit popup as the action to run.
    TPSingleton<MenuLogic>.Get().StartCoroutine(TPSingleton<MenuLogic>.Get().GoToQuitPopup(TPSingleton<MenuLogic>.Get().Quit));
  }

  [SerializeField]
  private UIButton _continueBtn;
  [SerializeField]
  protected UIPlaySound _playSoundSwipe;

  private TPAnimatedDisplay _animatedDisplay;
}
