// Stand-in for the Dialogue System's IDialogueUI: what the dialogue manager calls on the scene's
// dialogue UI while a conversation runs, and the event by which the UI hands back a chosen response.
using System;

namespace PixelCrushers.DialogueSystem
{
    public interface IDialogueUI
    {
        event EventHandler<SelectedResponseEventArgs> SelectedResponseHandler;

        void Open();

        void Close();

        void ShowSubtitle(Subtitle subtitle);

        void HideSubtitle(Subtitle subtitle);

        void ShowResponses(Subtitle subtitle, Response[] responses, float timeout);

        void HideResponses();

        void ShowQTEIndicator(int index);

        void HideQTEIndicator(int index);

        void ShowAlert(string message, float duration);

        void HideAlert();
    }
}
