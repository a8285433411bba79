/*
 * Writes a fixed game-over record through ES2.Save in Awake. The record is a neutral end after 25
 * days with thirteen character entries, each given EndingIndex 1 and a color, and three of them
 * also a death cause. When the component starts disabled, nothing is built or saved and base.Awake
 * is skipped.
 */
using UnityEngine;
using static DataGameOverInfos;

public class GameOverInfosCreator : TPBehavior
{
    protected override void Awake()
    {
        // Unity calls Awake even on a disabled component, so checking enabled is what lets this
        // creator be switched off in the inspector.
        if(enabled)
        {
            base.Awake();
        
            // GameOverType, DaySurvived and BadEndingCause are set once; the remaining lines only
            // fill the per-character dictionary.
            DataGameOverInfos gameOverInfos = new DataGameOverInfos();
            gameOverInfos.GameOverType = E_GameOverType.NeutralEnd;
            gameOverInfos.DaySurvived = 25;
            gameOverInfos.BadEndingCause = "BjornFight";
            // Keys are the character names; Dictionary.Add throws on a repeated key, so each name
            // must appear once.
            gameOverInfos.CharactersSavedData = new System.Collections.Generic.Dictionary<string, SavedData_Character>();
            gameOverInfos.CharactersSavedData.Add("Eirik", new SavedData_Character());
            // Each entry is written through the indexer right after Add, which needs Statistics to
            // be non-null on a freshly built SavedData_Character.
            gameOverInfos.CharactersSavedData["Eirik"].Statistics.EndingIndex = 1;
            gameOverInfos.CharactersSavedData["Eirik"].Statistics.Color = Color.red;
            // Only three entries receive a DeathCause; the others keep whatever value a fresh
            // SavedData_Character holds.
            gameOverInfos.CharactersSavedData["Eirik"].Statistics.DeathCause = "Fatigue";
            gameOverInfos.CharactersSavedData.Add("Blodeuwedd", new SavedData_Character());
            gameOverInfos.CharactersSavedData["Blodeuwedd"].Statistics.EndingIndex = 1;
            gameOverInfos.CharactersSavedData["Blodeuwedd"].Statistics.Color = Color.blue;
            gameOverInfos.CharactersSavedData.Add("Kari", new SavedData_Character());
            gameOverInfos.CharactersSavedData["Kari"].Statistics.EndingIndex = 1;
            gameOverInfos.CharactersSavedData["Kari"].Statistics.Color = Color.green;
            gameOverInfos.CharactersSavedData["Kari"].Statistics.DeathCause = "Fatigue";
            gameOverInfos.CharactersSavedData.Add("Moira", new SavedData_Character());
            gameOverInfos.CharactersSavedData["Moira"].Statistics.EndingIndex = 1;
            gameOverInfos.CharactersSavedData["Moira"].Statistics.Color = Color.black;
            gameOverInfos.CharactersSavedData["Moira"].Statistics.DeathCause = "Fatigue";
            gameOverInfos.CharactersSavedData.Add("Angelico", new SavedData_Character());
            gameOverInfos.CharactersSavedData["Angelico"].Statistics.EndingIndex = 1;
            gameOverInfos.CharactersSavedData["Angelico"].Statistics.Color = Color.yellow;
            gameOverInfos.CharactersSavedData.Add("Cisse", new SavedData_Character());
            gameOverInfos.CharactersSavedData["Cisse"].Statistics.EndingIndex = 1;
            gameOverInfos.CharactersSavedData["Cisse"].Statistics.Color = Color.white;
            gameOverInfos.CharactersSavedData.Add("Eustache", new SavedData_Character());
            gameOverInfos.CharactersSavedData["Eustache"].Statistics.EndingIndex = 1;
            gameOverInfos.CharactersSavedData["Eustache"].Statistics.Color = Color.gray;
            gameOverInfos.CharactersSavedData.Add("Gudrun", new SavedData_Character());
            gameOverInfos.CharactersSavedData["Gudrun"].Statistics.EndingIndex = 1;
            gameOverInfos.CharactersSavedData["Gudrun"].Statistics.Color = Color.magenta;
            gameOverInfos.CharactersSavedData.Add("Knut", new SavedData_Character());
            gameOverInfos.CharactersSavedData["Knut"].Statistics.EndingIndex = 1;
            gameOverInfos.CharactersSavedData["Knut"].Statistics.Color = Color.red;
            gameOverInfos.CharactersSavedData.Add("Parvaneh", new SavedData_Character());
            gameOverInfos.CharactersSavedData["Parvaneh"].Statistics.EndingIndex = 1;
            gameOverInfos.CharactersSavedData["Parvaneh"].Statistics.Color = Color.red;
            gameOverInfos.CharactersSavedData.Add("Shanaw", new SavedData_Character());
            gameOverInfos.CharactersSavedData["Shanaw"].Statistics.EndingIndex = 1;
            gameOverInfos.CharactersSavedData["Shanaw"].Statistics.Color = Color.red;
            gameOverInfos.CharactersSavedData.Add("Solveig", new SavedData_Character());
            gameOverInfos.CharactersSavedData["Solveig"].Statistics.EndingIndex = 1;
            gameOverInfos.CharactersSavedData["Solveig"].Statistics.Color = Color.red;
            gameOverInfos.CharactersSavedData.Add("Yaghoub", new SavedData_Character());
            gameOverInfos.CharactersSavedData["Yaghoub"].Statistics.EndingIndex = 1;
            gameOverInfos.CharactersSavedData["Yaghoub"].Statistics.Color = Color.red;

            // The version and the record go under two keys sharing the GetGameOverSavePrefix
            // prefix; the version is written first, with 1.05 as its value.
            global::ES2.Save<float>(1.05f, SaveManager.GetGameOverSavePrefix() + "SaveVersion");
            // The whole object, dictionary included, is saved as one value under the GameOverInfos
            // key.
            global::ES2.Save<DataGameOverInfos>(gameOverInfos, SaveManager.GetGameOverSavePrefix() + "GameOverInfos");
        }
    }
}
