using UnityEngine;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using System.Text.RegularExpressions;
using System;
using System.Reflection;

/// <summary>
/// How we use the Dialogue System in Assurion:
/// 
/// Custom Attributes: Dialogue entry Subtitles can use speakerInfo.nameInDatabase and listenerInfo.nameInDatabase to specify actor image/anim.
///		Refer to the dialogue system documentation ("Dialogue UI -- Sprite Portrait UI") for more information.
///		If both actor infos are null or empty, no image will be displayed.
///		If you need to display no image, you can set the Actor to "_Empty" so it gets recognized as an empty actor.
///		If you need to display an image that is loaded from Resources, set the Actor to "_Image".
/// Custom Fields
///     - Background Image: For Conversations. The name of background image. This image must be in any Resources folder.
///                        BE WARNED: Backgrounds take a looooooot of memory and should be avoided unless there's a clear reason to use them (mood/tone of the conversation).
///                        Make sure to remove them at the end of a cutscene! See BackgroundManager for more information.
///     - Delay Bg Display: For Conversations. If true, the background will only appear once the conversation is over
///                                            Useful in case of transitions between cutscenes
///     - Music: For Conversations. Starts playing the music during the conversation. Have to be a music file in a Resources folder.
///     - SkillCheck: For DialogueEntry Subtitles, or Responses. Will show a SkillCheck before going to the next dialogue.
///     - OnSkillCheckFail: Lua code that will be executed if SkillCheck fails. Use with Sequence OnDialogueEntryStart for Responses.
///     - overrideSpeakerName: For Dialogue Entry Subtitles. If not empty, will override the speaker name with this value. Automatically parses e.g. {var:Varname}, {func:FuncCall()} and {lua:Expression}.
///     - Left/RightActorInfo: Give actor image info to the subtitle. Needed if the brain is trying to take the speaker in database instead of custom.
///                            
/// Dialogue System asset preparation:
///     - set 'Pixel Crushers/Dialogue System/Scripts/Input/StandardDialogueUI.cs' componenent on its DialogueCanvas.
///     - Add a _CurrentActor CharacterInfo to your project DatabaseTable. It will be updated each time the dialogue is triggered.
///     - Add a DialogueManager script on your DialogueActors, with the _CurrentActor in the DefaultDatabase.actor.
///     - Add a _Image CharacterInfo to your project DatabaseTable.
///     
/// </summary>
/// 

[System.Serializable]
public class DataDialogueActorInfo
{
    public const string __EXPRESSION_DEFAULT = "Neutral";

    /// <summary>
    /// Generic Actor ID. The DogPortraitController has specific ActorIDs not in this list.
    /// </summary>
    public string ActorId;
    public bool SpeakerAnim = true;
    public string ExpressionId;
    public bool IsFg;
    public Sprite Sprite;

    public DataDialogueActorInfo(string actorId)
    {
        ActorId = actorId;
    }
}

/// <summary>
/// Information contained in dialogue entries that correspond to player choice. Each entry can have a DataDialogueChoiceConditionInfo, present when in the CSV the 'Conditions (Choice only)' field is filled.
/// </summary>
[System.Serializable]
public class DataDialogueChoiceConditionInfo
{
    // Empty implies there should be a condition with ID = 'DIALOGUE_D(DialogueEntry.conversationID)_(DialogueEntry.id)
    public DataConditionList conditionList;
    /// <summary>
    /// If false (and choice is not available), the choice will be displayed with a "locked" state,
    /// and its Tooltip Text (or conditions) will be displayed in the choice tooltip.
    /// </summary>
    public bool hideIfUnavailable;
}

public static class DialogueHelpers
{
    // ====================================
    //	Constants
    // ====================================

    #region Constants

    // Fields
    public const string __DIALOGUESYSTEM_FIELD_NAME_SKILLCHECK = "SkillCheck";
    public const string __DIALOGUESYSTEM_FIELD_NAME_LEFT_ACTOR_INFO = "Left Actor Info";
    public const string __DIALOGUESYSTEM_FIELD_NAME_RIGHT_ACTOR_INFO = "Right Actor Info";
    public const string __DIALOGUESYSTEM_FIELD_NAME_OVERRIDE_SPEAKER_NAME = "Override Name";
    public const string __DIALOGUESYSTEM_FIELD_NAME_OVERRIDE_EFFECTS = "Override Effects List";
    public const string __DIALOGUESYSTEM_FIELD_NAME_SPEAKER_ANIM = "Speaker Anim";
    public const string __DIALOGUESYSTEM_FIELD_NAME_CHOICE_CONDITION_ID = "Conditions (Choice only)";

    // CharacterInfo
    public const string __DIALOGUESYSTEM_ACTOR_ID_TEXTURE = "_Image";
    public const string __DIALOGUESYSTEM_ACTOR_ID_EMPTY = "_Empty";
    public const string __DIALOGUESYSTEM_ACTOR_ID_CURRENT_ACTOR = "_CurrentActor";

    // Background
    public const string __DIALOGUESYSTEM_FIELD_NAME_BACKGROUND = "Background Image";
    public const string __DIALOGUESYSTEM_FIELD_NAME_BACKGROUND_DELAYED_DISPLAY = "Delay Bg Display";

    // Music
    public const string __DIALOGUESYSTEM_FIELD_NAME_MUSIC = "Music";

    #endregion

    /// <summary>
    /// Turns a path containing "Resources/" into the key Resources.Load expects: the part after
    /// "Resources/" up to the last dot. E.g. "Assets/Art/Resources/Bg/Forest.png" gives
    /// "Bg/Forest". Returns null and logs when the path has no "Resources/".
    /// </summary>
    private static string ParseFileFromResources(string file) {
        int resourceProjectPos = file.IndexOf("Resources/");

        if (resourceProjectPos != -1) {
            resourceProjectPos += "Resources/".Length;
            // The last dot is searched in the whole path, so a name with no extension makes this
            // -1 or a dot before the cut, and Substring then throws on a negative length.
            int dotPos = file.LastIndexOf('.');
            string trimmedPath = file.Substring(resourceProjectPos, dotPos - resourceProjectPos);

            return trimmedPath;
        }
        else {
            TPDebug.LogError("DialogueHelpers ParseFileFromResource=> Provided sprite is not in Resources folder; it can't work that way. Aborting...");
            return null;
        }
    }

    // If you have a field on your DialogueEntries called "SkillCheck", use this the retrieve it and returns a struct representing it.
    public static DataSkillCheck GetSkillCheck(this DialogueEntry dialogueEntry) {
        string field = Field.LookupValue(dialogueEntry.fields, __DIALOGUESYSTEM_FIELD_NAME_SKILLCHECK);

        // Returns null if the Field is empty (we are not using a skillCheck).
        if (string.IsNullOrEmpty(field))
            return null;

        // Format is "skillName/value". Extra segments after the second are ignored.
        string[] parsedField = field.Split('/');   // splitUnit and value are expressed as "skillName/value"

        // If our array has the correct pattern
        if (parsedField != null && parsedField.Length >= 2 && !string.IsNullOrEmpty(parsedField[0]) && !string.IsNullOrEmpty(parsedField[1])) {
            // Tries to parse in the correct format, log an error and returns null if not.
            try {
                string skillID = parsedField[0]; // We're not getting ID from keys anymore
                int value = -1;
                // A non-numeric value leaves the check built with 0, because TryParse sets its out
                // value to 0 on failure and the result is not checked.
                int.TryParse(parsedField[1], out value);

                return new DataSkillCheck(skillID, value, E_DifficultyModifierID.SkillChecksSuccessRateMultiplier, false);
            }
            catch (Exception) {
                TPDebug.LogError("DialogueHelpers.GetSkillCheck() => Failed to parse input data. Returning null...");
                return null;
            }
        }
        else { return null; }
    }

    public static string GetBackground(this Subtitle subtitle) {
        string file = Field.LookupValue(subtitle.dialogueEntry.fields, __DIALOGUESYSTEM_FIELD_NAME_BACKGROUND);

        if (string.IsNullOrEmpty(file)) {
            return null;
        }

        return ParseFileFromResources(file);
    }

    public static string GetBackground(this Conversation conv) {
        string file = conv.LookupValue(__DIALOGUESYSTEM_FIELD_NAME_BACKGROUND);

        if (string.IsNullOrEmpty(file))
            return null;

        return ParseFileFromResources(file);
    }

    public static bool GetBackgroundIsDelayed(this Conversation conv) {
        return conv.LookupBool(__DIALOGUESYSTEM_FIELD_NAME_BACKGROUND_DELAYED_DISPLAY);
    }

    public static string GetMusic(this Conversation conv) {
        string file = conv.LookupValue(__DIALOGUESYSTEM_FIELD_NAME_MUSIC);

        if (string.IsNullOrEmpty(file))
            return null;

        return ParseFileFromResources(file);
    }

    // Parse actor info, e.g: actor="_CHR_MYL", "ExpressionCode", is true for FG, false for BG
    public static DataDialogueActorInfo GetActorInfo(this Subtitle subtitle, bool left) {
        // Left reads the speaker and right reads the listener; the direction is fixed to the
        // subtitle roles, not to screen sides set elsewhere.
        string actorId = left ? subtitle.speakerInfo.nameInDatabase : subtitle.listenerInfo.nameInDatabase;

        // Empty character is an option, if we have no actor in the system. Return null to display no-one.
        if (string.IsNullOrEmpty(actorId) || actorId == __DIALOGUESYSTEM_ACTOR_ID_EMPTY)
            return null;

        var actorInfo = new DataDialogueActorInfo(actorId);
        string actorInfoField = Field.LookupValue(subtitle.dialogueEntry.fields, left ? __DIALOGUESYSTEM_FIELD_NAME_LEFT_ACTOR_INFO : __DIALOGUESYSTEM_FIELD_NAME_RIGHT_ACTOR_INFO);

        // An actor with no Left/Right Actor Info field gets no portrait at all, even though its id
        // is valid.
        if (string.IsNullOrEmpty(actorInfoField))
            return null;

        // The limit of 3 keeps any further slashes inside the third part, so a filename path such
        // as "true/Happy/Assets/Resources/Img/X.png" stays whole for ParseFileFromResources.
        string[] parsedField = actorInfoField.Split(new[] { '/' }, 3);   // actorInfoField is expressed as "isFg/ExpressionCode/OptionnalFilename.tga"

        // If our array has the correct pattern
        if (parsedField != null && parsedField.Length >= 2 && !string.IsNullOrEmpty(parsedField[0]) && !string.IsNullOrEmpty(parsedField[1])) {
            // Tries to parse in the correct format, log an error and returns null if not.
            try {
                actorInfo.ExpressionId = parsedField[1];
                // An unparsable first part leaves IsFg false, since TryParse writes false on
                // failure.
                bool.TryParse(parsedField[0], out actorInfo.IsFg);

                // There is a custom Actor for custom portraits.
                if (actorId == __DIALOGUESYSTEM_ACTOR_ID_TEXTURE && parsedField.Length >= 3 && !string.IsNullOrEmpty(parsedField[2])) {
                    actorInfo.Sprite = Resources.Load<Sprite>(ParseFileFromResources(parsedField[2]));
                }
                return actorInfo;
            }
            catch (Exception) {
                TPDebug.LogError("DialogueHelpers.GetActorInfo() => Failed to parse input data. Returning null...");
                return null;
            }
        }
        else { return null; }
    }

    public static DataDialogueChoiceConditionInfo GetChoiceConditionInfo(this DialogueEntry dialogueEntry) {
        string conditionInfoField = Field.LookupValue(dialogueEntry.fields, __DIALOGUESYSTEM_FIELD_NAME_CHOICE_CONDITION_ID);

        if (!string.IsNullOrEmpty(conditionInfoField)) {
            // Field format is "conditionId/hideIfUnavailable". The id may be empty, as in "/true",
            // and the default id is then built from the entry; the second part must be present and
            // non-empty.
            string[] parsedField = conditionInfoField.Split(new[] { '/' }, 2);

            if (parsedField != null && parsedField.Length >= 2 && !string.IsNullOrEmpty(parsedField[1])) {
                // An id that DataLookup cannot resolve gives null here, and the method then
                // returns null, so the choice has no condition info.
                DataConditionList conditionList = DataLookup.GetConditionList(string.IsNullOrEmpty(parsedField[0]) ? GetDefaultChoiceConditionID(dialogueEntry) : parsedField[0]);

                if (conditionList != null) {
                    try {
                        DataDialogueChoiceConditionInfo choiceConditionInfo = new DataDialogueChoiceConditionInfo();
                        choiceConditionInfo.conditionList = conditionList;
                        bool.TryParse(parsedField[1], out choiceConditionInfo.hideIfUnavailable);

                        return choiceConditionInfo;
                    }
                    catch (Exception) {
                        TPDebug.LogError("DialogueHelpers.GetChoiceConditionInfo() => Failed to parse input data. Returning null...");
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Assurion Custom extension method.
    /// 
    /// Syntax: "DIALOGUE_D9890_134", where:
    /// - DIALOGUE: is the common prefix to group all the dialogue-related conditions.
    /// - 9890: is the ID of the conversation.
    /// - 134: is the ID of the dialogue entry
    /// </summary>
    public static string GetDefaultChoiceConditionID(this DialogueEntry dialogueEntry) {
        // D4 and D3 pad with zeros only: conversation 12, entry 5 gives "DIALOGUE_D0012_005",
        // while ids longer than the width are written in full.
        return string.Format("DIALOGUE_D{0:D4}_{1:D3}", dialogueEntry.conversationID, dialogueEntry.id);
    }

    public static string GetCompleteId(this Subtitle subtitle) {
        return string.Format("D{0:D4}_{1:D3}", subtitle.dialogueEntry.conversationID, subtitle.dialogueEntry.id);
    }

    public static string GetCompleteId(this Response response, Subtitle sourceSubtitle) {
        // E.g. subtitle D0012_005 with a response to entry 7 gives "D0012_005_To_007".
        return string.Format("{0}_To_{1:D3}", sourceSubtitle.GetCompleteId(), response.destinationEntry.id);
    }

    public static string GetConversationTitleFromId(int id) {
        Conversation conv = DialogueManager.MasterDatabase.GetConversation(id);

        if (conv != null)
            return conv.Title;
        else
            return null;
    }

    #region Dialogue Parsing
    // =======================================
    //	 DIALOGUE PARSING
    // =======================================

    static private Regex __DIALOGUE_PARSING_TAG = new Regex("{.*?}");
    static private Regex __DIALOGUE_PARSING_TAG_LUA = new Regex("{lua:(.*?)}");
    static private Regex __DIALOGUE_PARSING_TAG_FUNCTION = new Regex("{func:(.*?)}");
    static private Regex __DIALOGUE_PARSING_TAG_VAR = new Regex("{var:(.*?)}");

    /// <summary>
    /// Assurion Custom method.
    /// 
    /// Finds and processes all dialogue tags and returns the parsed value.
    /// Do not output an infinite loop (Lua referencing subtitles mixed with subtitles referencing Lua for example).
    /// Supports three types of tags:
    /// - Lua tag: calls Lua code. E.g.: "Hohoh! {lua:GetSpeaker().Name}".
    /// - Function tag: calls a function. (See RegisterFunc and UnregisterFunc). E.g.: "I am {func:GetPlayerName(Second)}"
    /// - Variable tag: gets a variable by calling a function with no parameters. (See RegisterVar and UnregisterVar). E.g.: "I am {var:PlayerName}"
    /// </summary>
    public static bool ParseText(string text, out string parsedText) {
        bool processingHappened = false;
        // The flag is set for every braced tag, including unknown ones that ProcessTag returns
        // unchanged, so true means a tag was found, not that text changed.
        parsedText = __DIALOGUE_PARSING_TAG.Replace(text, (m) => { processingHappened = true; return ProcessTag(m); });
        return processingHappened;
    }

    /// <summary>
    /// Assurion Custom method. Called when using ParseText() to parse tags and retrieve the value they point at. All contained in a Regex.
    /// </summary>
    static public string ProcessTag(Match match) {
        var value = match.Value;
        Match regexMatch;

        // If it's a lua tag, run the lua script inside and get the result. E.g: "{lua:GetFlipFlopPlayerName()}"
        regexMatch = __DIALOGUE_PARSING_TAG_LUA.Match(value);
        if (regexMatch.Success) {
            Lua.Result luaResult = Lua.Run(regexMatch.Groups[1].Value);
            return luaResult.HasReturnValue ? luaResult.AsString : string.Empty;
        }

        // If it's a function tag, calls the function and return the result.
        regexMatch = __DIALOGUE_PARSING_TAG_FUNCTION.Match(value);
        if (regexMatch.Success) {
            return ExecuteFunc(regexMatch.Groups[1].Value);
        }

        // If it's a variable tag, calls the function and return the result.
        regexMatch = __DIALOGUE_PARSING_TAG_VAR.Match(value);
        if (regexMatch.Success) {
            return GetVar(regexMatch.Groups[1].Value);
        }

        // Unrecognised tags are kept verbatim in the text.
        return value;
    }
    #endregion


    #region Func and Var lowlevel methods (avoid using it in code, use those above)
    static public void RegisterFunc(string funcName, object target, MethodInfo method) {
        // We use UI labels which only accepts strings, so we only allow string-related function results and params
        if (method == null || (method.ReturnType != typeof(double) && method.ReturnType != typeof(bool) && method.ReturnType != typeof(string))) {
            TPDebug.LogError("Cannot register function if the method is null or doesnt returns double, bool or string");
            return;
        }

        var methodParams = method.GetParameters();
        for (int i = 0; i < methodParams.Length; i++) {
            if (methodParams[i].ParameterType != typeof(double) && methodParams[i].ParameterType != typeof(bool) && methodParams[i].ParameterType != typeof(string)) {
                TPDebug.LogError("Cannot register function if the method parameters aren't double, bool or string");
                return;
            }
        }

        // Out Dialogue tags are case sensitive, so registring decapitalized are useful for naturality. Can't disable warning when registring duplicate anymore...
        Lua.WarnRegisteringExistingFunction = true;
        Lua.RegisterFunction(funcName, target, method);
        Lua.WarnRegisteringExistingFunction = false;
    }

    /// <summary>
    /// Assurion Custom method. Executes the lua function, returns the result.
    /// </summary>
    static public string ExecuteFunc(string funcCall) {
        // The call text is run as Lua after "return ", e.g. "GetPlayerName(Second)" becomes
        // "return GetPlayerName(Second)"; a call with no value gives an empty string.
        Lua.Result luaResult = Lua.Run(string.Format("return {0}", funcCall));
        return luaResult.HasReturnValue ? luaResult.AsString : string.Empty;
    }

    static public void UnregisterFunc(string funcName) {
        Lua.UnregisterFunction(funcName);
    }

    /// <summary>
    /// Same type rule as RegisterFunc, and the getter must take no parameters since GetVar calls it
    /// with none.
    /// </summary>
    static public void RegisterVar(string varName, object target, MethodInfo getter) {
        // We use UI labels which only accepts strings, so we only allow string-related function results and params
        if (getter == null || getter.GetParameters().Length > 0 ||
            (getter.ReturnType != typeof(double) && getter.ReturnType != typeof(bool) && getter.ReturnType != typeof(string))) {
            TPDebug.LogError("Cannot register var if the getter method is null, doesnt returns double, bool or string, or have parameters");
            return;
        }

        // Out Dialogue tags are case sensitive, so registring decapitalized are useful for naturality. Can't disable warning when registring duplicate anymore...
        Lua.WarnRegisteringExistingFunction = true;
        Lua.RegisterFunction(varName, target, getter);
        Lua.WarnRegisteringExistingFunction = false;
    }

    /// <summary>
    /// Assurion Custom method. Executes the lua function, returns the result.
    /// </summary>
    static public string GetVar(string varName) {
        // A var is a registered zero-argument function, so "PlayerName" runs "return
        // PlayerName()".
        Lua.Result luaResult = Lua.Run(string.Format("return {0}()", varName));
        return luaResult.HasReturnValue ? luaResult.AsString : string.Empty;
    }

    static public void UnregisterVar(string varName) {
        Lua.UnregisterFunction(varName);
    }
    #endregion
}
