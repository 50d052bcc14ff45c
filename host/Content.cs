/*
 * Reads content.json from the program's base directory into the game's assets and starting player
 * data. Fish, tanks, anglers and gear sets each become ScriptableObjects kept in JSON order, and
 * tanks, anglers and gear sets also add unlock records to the default PlayerData. Islands come
 * last because their missions refer to fish by index. Load stores the result in Current, which the
 * scene builders read, so it must run before any scene is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// The game's content, loaded from content.json as the engine would load it from the game's assets:
/// always in the same order, so that saved asset references resolve again after a restart.
/// </summary>
public class Content
{
    public static Content Current;
    /// <summary>
    /// Each list keeps the order of its JSON array, so an asset's index stays the same for the same
    /// content.json; missions and scene builders address assets by these indexes.
    /// </summary>
    public readonly List<FishScriptable> fish = new List<FishScriptable>();
    public readonly List<FishTankScriptable> tanks = new List<FishTankScriptable>();
    public readonly List<AngelerScriptable> anglers = new List<AngelerScriptable>();
    public readonly List<RodGearSetScriptable> gearSets = new List<RodGearSetScriptable>();
    /// <summary>
    /// Handed by reference to DataManager in the Persistent scene; Load fills it from the player
    /// section, then appends unlock records and islands.
    /// </summary>
    public readonly PlayerData defaults = new PlayerData();

    public static Content Load()
    {
        JsonObject root = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "content.json"))).AsObject();
        var content = new Content();
        PlayerData p = content.defaults;
        // Overwriting happens before the loops, so the records added below come after any entries
        // the player section already puts in the same lists.
        JsonUtility.FromJsonOverwrite(root["player"].ToJsonString(), p);
        foreach (JsonNode node in root["fish"].AsArray())
        {
            FishScriptable fish = Asset(node, content.fish, "fishName");
            fish.fishSpriteBig = Art(256, 128);
            fish.fishSpriteAqurium = Art(128, 64);
            var model = Engine.MakePrefab(new GameObject(fish.fishName + " Model"));
            model.AddComponent<Flock>();
            fish.fishPrefabforAqurium = model;
        }
        foreach (JsonNode node in root["tanks"].AsArray())
        {
            FishTankScriptable tank = Asset(node, content.tanks, "tankName");
            tank.tankSprite = Art(128, 128);
            p.fishTankData.Add(new FishTankData { tankName = tank.tankName, isTankUnlocked = Unlocked(node), tankData = tank });
        }
        foreach (JsonNode node in root["anglers"].AsArray())
        {
            AngelerScriptable angler = Asset(node, content.anglers, "anglerName");
            angler.anglersSprite = Art(128, 256);
            angler.anglerPowerSprite = Art(64, 64);
            angler.anglerUnlockSprite = Art(64, 64);
            p.anglerData.Add(new AnglersData { anglerName = angler.anglerName, isAnglerUnlocked = Unlocked(node), anglerData = angler });
        }
        foreach (JsonNode node in root["gearSets"].AsArray())
        {
            RodGearSetScriptable gear = Asset(node, content.gearSets, "rodGearSetName");
            gear.rodSprite = Art(64, 256);
            p.rodsGearSetData.Add(new RodsGearSetData { rodGearSetName = gear.name, isRodGearSetisUnlocked = Unlocked(node), rodGearSetData = gear });
        }
        foreach (JsonNode node in root["islands"].AsArray())
        {
            var island = JsonUtility.FromJson<IslandData>(node.ToJsonString());
            foreach (JsonNode missionNode in node["missions"].AsArray())
            {
                var mission = JsonUtility.FromJson<IslandMissionsData>(missionNode.ToJsonString());
                foreach (JsonNode id in missionNode["fish"].AsArray())
                    mission.missionFishData.Add(new MissionFishData { fishData = content.fish[(int)id], totalFishCount = (int)missionNode["total"] });
                island.islandMission.Add(mission);
            }
            p.islands.Add(island);
        }
        return Current = content;
    }

    /// <summary>
    /// Creates the asset, copies every field the JSON entry matches onto it, names it from
    /// nameField and appends it, so list order follows the JSON array.
    /// </summary>
    static T Asset<T>(JsonNode node, List<T> list, string nameField) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        JsonUtility.FromJsonOverwrite(node.ToJsonString(), asset);
        asset.name = (string)node[nameField];
        list.Add(asset);
        return asset;
    }

    /// <summary>
    /// A missing unlocked field counts as locked; a present one must be a JSON boolean for the cast
    /// to succeed.
    /// </summary>
    static bool Unlocked(JsonNode node) => node["unlocked"] != null && (bool)node["unlocked"];

    /// <summary>A blank placeholder for art of the given size.</summary>
    public static Sprite Art(int width, int height) =>
        Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
}
