// Stand-in for the Dialogue System's CharacterInfo: a participant of a line, known by the name of
// its actor in the database.
namespace PixelCrushers.DialogueSystem
{
    public class CharacterInfo
    {
        public string nameInDatabase;

        internal CharacterInfo(string nameInDatabase)
        {
            this.nameInDatabase = nameInDatabase;
        }
    }
}
