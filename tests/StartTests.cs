using Player;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void TheDefaultStartQuitsWithoutTheSteamClient()
        {
            using (PlayerRun run = new PlayerRun())
            {
                PlayerHost.Start(Scenes.First);

                Assert.True(run.Logged("RestartAppIfNecessary() returned true"));
                Assert.True(Engine.QuitRequested);
                Assert.False(run.Logged("RestartAppIfNecessary() returned false"));
            }
        }
    }
}
