using System.Text;
using UnityEngine;

/// <summary>
/// Reports the run's important moments (new day, checkpoint loaded, level up, death, game over,
/// story events) as analytics events. The analytics service itself is not part of this build:
/// each event is written as one log line, "[Analytics] Name {key: value, ...}", with the state of
/// the run it describes.
/// </summary>
public class UnityAnalyticsIntegration : TPSingleton<UnityAnalyticsIntegration>
{
    #region Events

    public void SendNewDayEvent()
    {
        Send("NewDay", true);
    }

    public void SendCheckpointLoaded()
    {
        int checkpoint = TPSingleton<SaveManager>.Exist() ? TPSingleton<SaveManager>.Get()._LoadCheckpointID : -1;
        Send("CheckpointLoaded", true, "checkpoint", checkpoint);
    }

    public void SendGameOverEvent()
    {
        Logic logic = TPSingleton<Logic>.Get(true);
        DataGameOverInfos infos = logic != null ? logic.GameOverInfos : null;
        if (infos == null)
        {
            Send("GameOver", true);
            return;
        }
        Send("GameOver", true, "type", infos.GameOverType, "daySurvived", infos.DaySurvived, "cause", infos.BadEndingCause);
    }

    public void SendCharacterDeadEvent(CharacterEntity character)
    {
        if (character == null)
        {
            return;
        }
        Send("CharacterDead", true, "character", character.name, "level", character._Level, "cause", character._DeathCause);
    }

    public void SendLevelUpEvent(CharacterEntity character)
    {
        if (character == null)
        {
            return;
        }
        Send("LevelUp", true, "character", character.name, "level", character._Level);
    }

    /// <summary>
    /// A story event of the run (a tribute started, a dialogue played ...). withRunInfos adds the
    /// day, mode and difficulty to the event.
    /// </summary>
    public void SendImportantEventOccuredEvent(string eventName, bool withRunInfos = true)
    {
        Send("ImportantEventOccured", withRunInfos, "event", eventName);
    }

    #endregion

    #region Internal

    /// <summary>
    /// Writes the event's line: its parameters are given as key, value pairs. Nothing is sent when
    /// the build's settings turn analytics off (a demo, or the flag unset); without build settings
    /// it is sent, as achievements are.
    /// </summary>
    protected void Send(string eventName, bool withRunInfos, params object[] parameters)
    {
        if (TPSingleton<BuildSettings>.Get(true) && !TPSingleton<BuildSettings>.Get()._UnityAnalytics)
        {
            return;
        }

        StringBuilder line = new StringBuilder();
        line.Append("[Analytics] ").Append(eventName).Append(" {");

        bool first = true;
        for (int i = 0; i + 1 < parameters.Length; i += 2)
        {
            AppendParameter(line, ref first, parameters[i].ToString(), parameters[i + 1]);
        }

        if (withRunInfos)
        {
            DayManager dayManager = TPSingleton<DayManager>.Get(true);
            if (dayManager != null)
            {
                AppendParameter(line, ref first, "day", dayManager._DayNumber);
                AppendParameter(line, ref first, "timeOfDay", dayManager._TimeOfDay);
            }

            Logic logic = TPSingleton<Logic>.Get(true);
            if (logic != null)
            {
                AppendParameter(line, ref first, "mode", logic.GameMode);
                AppendParameter(line, ref first, "difficulty", logic._DifficultyManager.Difficulty);
                AppendParameter(line, ref first, "ironMan", logic.IronMan);
            }
        }

        line.Append("}");
        TPDebug.Log(line.ToString(), this);
    }

    protected static void AppendParameter(StringBuilder line, ref bool first, string key, object value)
    {
        if (!first)
        {
            line.Append(", ");
        }
        first = false;
        line.Append(key).Append(": ").Append(value == null ? "null" : value.ToString());
    }

    #endregion
}
