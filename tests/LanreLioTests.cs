using System.IO;
using System.Linq;
using RoR2;
using Xunit;

namespace LanreLio.Tests {

  public class LanreLioTests {

    /// <summary>
    /// Runs the host with inventories of 3, 1, 0 keys and 0, 2, 1 void keys.
    /// </summary>
    private static string PopulateStage(bool isServer, string config = "") {
      // The game's state is static, so each test starts from a fresh game.
      SceneDirector.onPostPopulateSceneServer = null;
      PlayerCharacterMasterController.instances.Clear();
      CharacterMaster.readOnlyInstancesList.Clear();
      DirectorCore.instance = new DirectorCore();
      File.WriteAllText("Telnetec.LanreLio.cfg", config);
      return string.Join(" ", Example.Program.PopulateStage(new[] {"3,0", "1,2", "0,1"}, isServer).Select(card => card.name));
    }

    [Fact]
    public void ServerSpawnsOneBoxPerExtraKey() {
      Assert.Equal("iscLockbox iscLockbox iscLockboxVoid", PopulateStage(true));
    }

    [Theory]
    [InlineData("SpawnMultipleRustyLockboxes", "iscLockboxVoid")]
    [InlineData("SpawnMultipleEncrustedCaches", "iscLockbox iscLockbox")]
    public void SettingTurnsItsKindOff(string key, string spawned) {
      Assert.Equal(spawned, PopulateStage(true, $"[Box spawning]\n{key} = false\n"));
    }

    [Fact]
    public void ClientSpawnsNothing() {
      Assert.Equal("", PopulateStage(false));
    }

  }

}
