/*
 * Adds extra lockbox interactables to each stage, on the server only. After the scene director
 * populates a stage, it counts how many character masters hold a given lockbox item and how many
 * of that item they hold in total, then spawns the difference as extra boxes at random spots.
 * Rusty and void lockboxes are handled separately, each behind its own config switch. Awake binds
 * the config and seeds the shared generator before subscribing the handler, because the handler
 * reads both.
 */
using System;
using BepInEx;
using BepInEx.Configuration;
using RoR2;
using R2API.Utils;
using UnityEngine;
using UnityEngine.Networking;

namespace LanreLio {

  [BepInDependency("com.bepis.r2api")]
  [R2APISubmoduleDependency("NetworkCompatibility")]
  [NetworkCompatibility(CompatibilityLevel.EveryoneMustHaveMod, VersionStrictness.EveryoneNeedSameModVersion)]
  [BepInPlugin(PluginGUID, PluginName, PluginVersion)]
  public class LanreLio : BaseUnityPlugin {

    public const string PluginGUID = "Telnetec.LanreLio";
    public const string PluginAuthor = "Telnetec";
    public const string PluginName = "LanreLio";
    public const string PluginVersion = "1.0.1";

    public static ConfigEntry<bool> multipleRustyLockboxes;
    public static ConfigEntry<bool> multipleEncrustedCaches;

    private Xoroshiro128Plus rng;

    public void Awake() {
      Log.Init(base.Logger);
      InitConfig();
      CreateRNG();
      SceneDirector.onPostPopulateSceneServer += PopulateScene;
      Log.LogInfo("Awake done.");
    }

    private void PopulateScene(SceneDirector director) {
      // Returns early unless the first player's controller is the server, so clients never spawn
      // boxes.
      if (!PlayerCharacterMasterController.instances[0].isServer) return;
      if (multipleRustyLockboxes.Value) {
        InventoryItemCount itemCount = ItemCountInInventories(RoR2Content.Items.TreasureCache);
        // With stacks of 3 and 1 on two masters, this gives 4 items minus 2 holders, so two extra
        // boxes spawn.
        int lockboxDifference = Mathf.Max(itemCount.numberOfItems - itemCount.numberOfInventories, 0);
        for (int i = 0; i < lockboxDifference; i++) {
          SpawnLockbox();
        }
      }
      if (multipleEncrustedCaches.Value) {
        InventoryItemCount itemCount = ItemCountInInventories(DLC1Content.Items.TreasureCacheVoid);
        int lockboxDifference = Mathf.Max(itemCount.numberOfItems - itemCount.numberOfInventories, 0);
        for (int i = 0; i < lockboxDifference; i++) {
          SpawnLockboxVoid();
        }
      }
    }

    /// <summary>
    /// Scans every CharacterMaster, not only players, and counts only those holding at least one of
    /// the item, so items are never fewer than holders.
    /// </summary>
    private InventoryItemCount ItemCountInInventories(ItemDef item) {
      InventoryItemCount itemCount = new InventoryItemCount();
      foreach (CharacterMaster master in CharacterMaster.readOnlyInstancesList) {
        int amount = master.inventory.GetItemCount(item);
        if (amount > 0) {
          itemCount.numberOfInventories += 1;
          itemCount.numberOfItems += amount;
        }
      }
      return itemCount;
    }

    private void SpawnLockbox() {
      // Random placement lets the director choose any valid spot, and the result of TrySpawnObject
      // is not checked.
      DirectorCore.instance.TrySpawnObject(new DirectorSpawnRequest(LegacyResourcesAPI.Load<SpawnCard>("SpawnCards/InteractableSpawnCard/iscLockbox"), new DirectorPlacementRule {placementMode = DirectorPlacementRule.PlacementMode.Random}, rng));
    }

    private void SpawnLockboxVoid() {
      Log.LogInfo("Trying to spawn new void lockbox");
      DirectorCore.instance.TrySpawnObject(new DirectorSpawnRequest(LegacyResourcesAPI.Load<SpawnCard>("SpawnCards/InteractableSpawnCard/iscLockboxVoid"), new DirectorPlacementRule {placementMode = DirectorPlacementRule.PlacementMode.Random}, rng));
      Log.LogInfo("Succesfully spawned new void lockbox");
    }

    private void InitConfig() {
      // Both switches default to true and share one config section.
      multipleRustyLockboxes = base.Config.Bind<bool>("Box spawning", "SpawnMultipleRustyLockboxes", true, "Apply plural spawning logic to Rusty Lockboxes");
      multipleEncrustedCaches = base.Config.Bind<bool>("Box spawning", "SpawnMultipleEncrustedCaches", true, "Apply plural spawning logic to Encrusted Caches");
    }

    private void CreateRNG() {
      Log.LogInfo("Creating RNG");
      System.Random random = new System.Random();
      byte[] bytes = new byte[8];
      random.NextBytes(bytes);
      // Packs eight random bytes into a 64-bit seed, and the generator is reused by every spawn
      // request.
      this.rng = new Xoroshiro128Plus(BitConverter.ToUInt64(bytes, 0));
      Log.LogInfo("RNG created succesfully");
    }

  }
}
