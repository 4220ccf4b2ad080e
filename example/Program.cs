using System;
using System.Collections.Generic;
using RoR2;

namespace LanreLio.Example {

  /// <summary>
  /// Does the host's part: loads the plugin and populates one stage.
  /// </summary>
  public static class Program {

    // Each inventory is its TreasureCache and TreasureCacheVoid counts, as "3,0".
    public static List<SpawnCard> PopulateStage(string[] inventories, bool isServer) {
      foreach (string inventory in inventories) {
        string[] counts = inventory.Split(',');
        CharacterMaster master = new CharacterMaster();
        master.inventory.itemStacks[RoR2Content.Items.TreasureCache] = int.Parse(counts[0]);
        master.inventory.itemStacks[DLC1Content.Items.TreasureCacheVoid] = int.Parse(counts[1]);
        CharacterMaster.readOnlyInstancesList.Add(master);
      }
      PlayerCharacterMasterController.instances.Add(new PlayerCharacterMasterController {isServer = isServer});
      new LanreLio().Awake();
      new SceneDirector().PopulateScene();
      return DirectorCore.instance.spawnedCards;
    }

    public static void Main(string[] args) {
      PopulateStage(args, true).ForEach(card => Console.WriteLine(card.name));
    }

  }

}
