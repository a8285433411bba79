using Player;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        // Every scene that plays the game holds the Steam check: without the client, the game quits.
        [Theory]
        [InlineData(Scenes.First)]
        [InlineData("Game")]
        public void AStartWithoutTheSteamClientQuits(string scene)
        {
            using (PlayerRun run = new PlayerRun(steam: false))
            {
                PlayerHost.Start(scene);

                Assert.True(run.Logged("RestartAppIfNecessary() returned true"));
                Assert.True(Engine.QuitRequested);
                Assert.False(run.Logged("RestartAppIfNecessary() returned false"));
            }
        }
    }
}
