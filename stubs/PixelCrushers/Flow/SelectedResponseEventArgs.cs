// Stand-in for the Dialogue System's SelectedResponseEventArgs: what a dialogue UI raises with the
// response the player chose, so that the conversation goes on along it.
using System;

namespace PixelCrushers.DialogueSystem
{
    public class SelectedResponseEventArgs : EventArgs
    {
        internal readonly Response response;

        public SelectedResponseEventArgs(Response response)
        {
            this.response = response;
        }
    }
}
