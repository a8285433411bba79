/*
 * Implements the Dialogue System's IDialogueUI with empty display methods, since the
 * OnConversation callbacks drive the display; SelectedResponseHandler carries the chosen response
 * back.
 */
using PixelCrushers.DialogueSystem;
using System;
public partial class DialoguePopup : FadingPopup, IDialogueUI
{
    public event EventHandler<SelectedResponseEventArgs> SelectedResponseHandler;

    public void Open() { }

    public void Close() { }

    public void ShowSubtitle(Subtitle subtitle) { }

    public void HideSubtitle(Subtitle subtitle) { }

    public void ShowResponses(Subtitle subtitle, Response[] responses, float timeout) { }

    public void HideResponses() { }

    public void ShowQTEIndicator(int index) { }

    public void HideQTEIndicator(int index) { }

    public void ShowAlert(string message, float duration) { }

    public void HideAlert() { }
}
