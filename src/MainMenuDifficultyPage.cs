/*
 * Runs the difficulty page of the main menu. When shown, it copies the current choices from the
 * MenuLogic singleton into its toggles. Each toggle change is written back to MenuLogic, but only
 * while the page is displayed. Show and Hide play an optional swipe sound around the
 * TPAnimatedDisplay animation, and _IsVisible reads that component's display state. In Update,
 * Escape goes back and Enter starts the game, but only while keyboard input is allowed and the
 * difficulty popup is closed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TP.UI;

[RequireComponent(typeof(TPAnimatedDisplay))]
public class MainMenuDifficultyPage : TPBehavior
{
  protected override void Awake()
  {
    base.Awake();
    // RequireComponent makes Unity add TPAnimatedDisplay with this component, so _IsVisible, Show
    // and Hide use it without a null check.
    _animatedDisplay = GetComponent<TPAnimatedDisplay>();

    if(_difficultyBtns != null)
    {
      // Every button gets the one difficulty manager owned by MenuLogic, so they all act on shared
      // state.
      foreach(DifficultyBtn btn in _difficultyBtns)
        btn.SetDifficultyManager(TPSingleton<MenuLogic>.Get()._DifficultyManager);
    }
  }
  protected override void Update()
  {
    base.Update();

    // Keys are ignored while the difficulty popup is open, so Escape or Enter there does not also
    // leave or validate this page.
    if(!TPSingleton<MenuLogic>.Get().KeyboardInputsAllowed || !_IsVisible || TPSingleton<MenuLogic>.Get()._DifficultyPopup._Visible)
      return;

    if(Input.GetKeyDown(KeyCode.Escape))
      OnBackButtonClicked();

    if(TPHelpers.AnyEnterKeyPressed())
      OnValidateButtonClicked();

    // This is reached every frame the page is visible and the application has focus, so the custom
    // difficulty settings are reloaded repeatedly, not once.
    if(Application.isFocused)
      TPSingleton<MenuLogic>.Get()._DifficultyManager.ReloadCustomDifficultySettings();
  }

  public IEnumerator Show()
  {
    // Content is refreshed before the animation starts, so the toggles already show MenuLogic's
    // values as the page appears.
    SetContent();

    if(_playSoundSwipe != null)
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
    if(_ironManToggle != null)
      _ironManToggle.Set(TPSingleton<MenuLogic>.Get().IronMan, false);

    if(_tutoToggle != null)
    {
      // The tutorial and intro toggles appear only in Story mode; the dog and default generation
      // toggles appear only in Endless mode.
      _tutoToggle.gameObject.SetActive(TPSingleton<MenuLogic>.Get().GameMode == E_GameMode.Story);
      // The toggle shows the inverse of SkipTuto: checked means the tutorial will play, and
      // OnSkipTutoValueChanged inverts it back.
      _tutoToggle.Set(!TPSingleton<MenuLogic>.Get().SkipTuto, false);
    }

    if(_skipIntroToggle != null)
    {
      _skipIntroToggle.gameObject.SetActive(TPSingleton<MenuLogic>.Get().GameMode == E_GameMode.Story);
      _skipIntroToggle.Set(TPSingleton<MenuLogic>.Get().SkipIntro, false);
    }

    if(_enableDogToggle != null)
    {
      _enableDogToggle.gameObject.SetActive(TPSingleton<MenuLogic>.Get().GameMode == E_GameMode.Endless);
      _enableDogToggle.Set(TPSingleton<MenuLogic>.Get().EnableDog, false);
      // In Endless mode the dog toggle stays visible, but its button is disabled unless DlcManager
      // reports DLC_01_Dog.
      _enableDogToggle.GetComponent<UIButton>().isEnabled = DlcManager.HasDlc("DLC_01_Dog");
    }

    if(_defaultGenerationToggle != null)
    {
      _defaultGenerationToggle.gameObject.SetActive(TPSingleton<MenuLogic>.Get().GameMode == E_GameMode.Endless);
      _defaultGenerationToggle.Set(TPSingleton<MenuLogic>.Get().DefaultGeneration, false);
    }
  }
  public void OnValidateButtonClicked()
  {
    TPSingleton<MenuLogic>.Get().StartGame();
  }
  public void OnBackButtonClicked()
  {
    // This page hides on its own coroutine while MenuLogic runs the move to the game mode page on
    // another, so both transitions play together.
    StartCoroutine(Hide());
    TPSingleton<MenuLogic>.Get().StartCoroutine(TPSingleton<MenuLogic>.Get().GoToGameModePage());
  }
  public void OnIronManValueChanged()
  {
    // Each value handler writes to MenuLogic only when the toggle exists and the page is visible;
    // changes made while hidden are not stored.
    if(_ironManToggle != null && _IsVisible)
      TPSingleton<MenuLogic>.Get().IronMan = _ironManToggle.value;
  }
  public void OnSkipTutoValueChanged()
  {
    if(_tutoToggle != null && _IsVisible)
      TPSingleton<MenuLogic>.Get().SkipTuto = !_tutoToggle.value;
  }
  public void OnSkipIntroValueChanged()
  {
    if(_skipIntroToggle != null && _IsVisible)
      TPSingleton<MenuLogic>.Get().SkipIntro = _skipIntroToggle.value;
  }
  public void OnEnableDogToggleClicked()
  {
    if(_enableDogToggle != null && _IsVisible)
      TPSingleton<MenuLogic>.Get().EnableDog = _enableDogToggle.value;
  }
  public void OnDefaultGenerationToggleClicked()
  {
    if(_defaultGenerationToggle != null && _IsVisible)
      TPSingleton<MenuLogic>.Get().DefaultGeneration = _defaultGenerationToggle.value;
  }

  public void OnRngOptionsPopupBtnClicked()
  {
    TPSingleton<MenuLogic>.Get().StartCoroutine(TPSingleton<MenuLogic>.Get().GoToRngOptionsPopup());
  }

  [SerializeField]
  protected List<DifficultyBtn> _difficultyBtns;
  [SerializeField]
  protected UIToggle _ironManToggle;
  [SerializeField]
  protected UIToggle _tutoToggle;
  [SerializeField]
  protected UIToggle _skipIntroToggle;
  [SerializeField]
  protected UIToggle _enableDogToggle;
  [SerializeField]
  protected UIToggle _defaultGenerationToggle;
  [SerializeField]
  protected UIPlaySound _playSoundSwipe;

  private TPAnimatedDisplay _animatedDisplay;
}
