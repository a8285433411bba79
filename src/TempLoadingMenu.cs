/*
 * Draws an immediate-mode menu over a background image that advances every five seconds, where a
 * profile index and a day index are typed in. The parsed values are clamped and stored in
 * PlayerPrefs, which Awake reads back to prefill the fields. The button then sets SceneToLoad to
 * Game and loads LoadingScreen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TempLoadingMenu : TPBehavior
{
    [SerializeField]
    protected Texture[] _rotatingTextures;

    protected int _currentTextureIndex = 0;
    protected float _timer = 0f;

    protected int _profileID = -1;
    protected int _checkpointID = -2;
    protected string _profileIDFieldValue = "-1";
    protected string _checkpointIDFieldValue = "-2";

    protected override void Awake()
    {
        base.Awake();
        _profileIDFieldValue = PlayerPrefs.GetInt("LoadProfileIndex", -1).ToString();
        _checkpointIDFieldValue = PlayerPrefs.GetInt("LoadCheckpointIndex", -2).ToString();
    }

    protected override void Update()
    {
        base.Update();
        _timer += Time.deltaTime;
        if(_timer >= 5f)
        {
            _timer = 0f;
            // Wraps around the array: with three textures, index 2 goes back to 0.
            _currentTextureIndex = (_currentTextureIndex + 1) % _rotatingTextures.Length;
        }
    }

    public void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _rotatingTextures[_currentTextureIndex], ScaleMode.ScaleAndCrop);
        // GUI.skin is shared by all IMGUI drawing, so the font sizes and label clipping are saved
        // here and restored at the end.
        int fontSize = GUI.skin.label.fontSize;
        GUI.skin.label.fontSize = 20;
        TextClipping labelClipping = GUI.skin.label.clipping;
        GUI.skin.label.clipping = TextClipping.Overflow;
        int textFieldFontSize = GUI.skin.textField.fontSize;
        GUI.skin.textField.fontSize = 20;
        int buttonFontSize = GUI.skin.button.fontSize;
        GUI.skin.button.fontSize = 20;

        // Integer division places the panel at a quarter of the screen, half as wide and a quarter
        // as tall.
        GUILayout.BeginArea(new Rect(Screen.width/4, Screen.height/4, Screen.width/2, Screen.height/4));
        GUILayout.BeginVertical("box");
        GUI.skin.label.alignment = TextAnchor.UpperCenter;
        GUILayout.Label("Dead in Vinland");
        GUILayout.Space(20);
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUILayout.BeginHorizontal();
        GUILayout.Label("Profile ID (-1 for no profile)");
        GUI.SetNextControlName("ProfileID");
        _profileIDFieldValue = GUILayout.TextField(_profileIDFieldValue);
        // Text that fails to parse or is below -1 maps to -1, for example "abc" or "-5".
        if(!int.TryParse(_profileIDFieldValue, out _profileID) || _profileID < -1)
            _profileID = -1;
        // The text is rewritten from the parsed value only after the field loses focus, so a
        // partly typed "-" is not replaced while editing.
        if(GUI.GetNameOfFocusedControl() != "ProfileID")
            _profileIDFieldValue = _profileID.ToString();
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Label("Day to load (-1 to load last save, -2 for new game)");
        GUI.SetNextControlName("CheckpointID");
        _checkpointIDFieldValue = GUILayout.TextField(_checkpointIDFieldValue);
        if(!int.TryParse(_checkpointIDFieldValue, out _checkpointID) || _checkpointID < -2)
            _checkpointID = -2;
        if(GUI.GetNameOfFocusedControl() != "CheckpointID")
            _checkpointIDFieldValue = _checkpointID.ToString();
        GUILayout.EndHorizontal();
        bool click = false;
        // The profile test comes first, so a profile of -1 starts a new game whatever the day
        // field holds.
        if(_profileID <= -1)
            click = GUILayout.Button("New Game (no profile)");
        else if(_checkpointID <= -2)
            click = GUILayout.Button("New Game");
        else if(_checkpointID == -1)
            click = GUILayout.Button("Load last save");
        else
            click = GUILayout.Button("Load");
        if(click)
        {
            // Both indices are stored even for a new game, so the next Awake refills the fields.
            PlayerPrefs.SetInt("LoadProfileIndex", _profileID);
            PlayerPrefs.SetInt("LoadCheckpointIndex", _checkpointID);
            PlayerPrefs.SetString("SceneToLoad", "Game");
            SceneManager.LoadScene("LoadingScreen");
        }
        GUILayout.EndVertical();
        GUILayout.EndArea();

        GUI.skin.label.fontSize = fontSize;
        GUI.skin.textField.fontSize = textFieldFontSize;
        GUI.skin.label.clipping = labelClipping;
        GUI.skin.button.fontSize = buttonFontSize;
    }
}
