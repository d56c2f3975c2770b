// The host's part, which Unity plays in the real game: builds the scene as its scene file would,
// runs frames, delivers the taps named on the command line as OnClick and prints what the shop shows.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds what Main and Tap need after Build: the inactive prefab holder, the shop and the three
/// overlay buttons.
/// </summary>
public class Scene
{
    public GameObject prefabs = new GameObject("Prefabs");
    public ShipShopController shop;
    public OverlayAchievements achievements;
    public OverlayHighScore highScore;
    public OverlayRestore restore;

    /// <summary>
    /// Each argument is a ship id such as ship2, or achievements, highscore or restore, as Tap
    /// reads it.
    /// </summary>
    static void Main(string[] taps)
    {
        var scene = Build();
        // This first frame runs Start on every active behaviour, so GameManager loads its saved
        // values before the shop is first shown.
        Host.Frame(0.02f);
        scene.shop.Show();
        foreach (var tap in taps)
        {
            scene.Tap(tap);
            Host.Frame(0.02f);
        }
        scene.shop.Show();
        var rows = scene.Rows();
        for (int i = 0; i < rows.Length; i++)
        {
            // Rows are paired with ships by index, relying on the row order following
            // ShipManager's list.
            var id = ShipManager.Instance.GetShips()[i].id;
            var price = rows[i].transform.FindChild("Price");
            // An inactive Price child prints none; an active one prints the first TextMesh text
            // under it, or no ads when there is no TextMesh or its text is null.
            Console.WriteLine(id + (ShipManager.Instance.IsShipBought(id) ? " bought" : " locked") + ", price tag: "
                + (!price.gameObject.activeSelf ? "none" : price.GetComponentInChildren<TextMesh>()?.text ?? "no ads")
                + (GameManager.Instance.CurrentShipId == id ? ", current" : ""));
        }
    }

    public static T Make<T>(string name, Transform parent) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Managers first, then the prefabs under an inactive holder, the shop and the overlay buttons.
    /// </summary>
    public static Scene Build()
    {
        Make<Camera>("Main Camera", null);
        Make<SaveGameManager>("SaveGameManager", null);
        Make<GameManager>("GameManager", null);
        // With two schemes, odd levels take the first and even levels the second, since
        // ColorManager indexes by (level - 1) % 2.
        Host.Set(Make<ColorManager>("ColorManager", null), "schemes", new List<ColorScheme>
        {
            new ColorScheme { buttonBackground = new Color(0.2f, 0.4f, 0.8f), title = Color.white, ship = new Color(1, 0.8f, 0.2f) },
            new ColorScheme { buttonBackground = new Color(0.8f, 0.2f, 0.3f), title = new Color(1, 1, 0.6f), ship = new Color(0.3f, 1, 0.5f) },
        });
        // The AudioSource is added before SoundManager so that SoundManager's Awake, which runs at
        // once on this active root, finds it.
        var sound = Make<AudioSource>("SoundManager", null).gameObject.AddComponent<SoundManager>();
        foreach (var clip in new[] { "shieldOn", "die", "dieArm" })
        {
            // Each clip goes into the SoundManager field of the same name and is named after it,
            // so a played clip prints that name.
            Host.Set(sound, clip, new AudioClip { name = clip });
        }
        Make<AchievementsManager>("AchievementsManager", null);
        Make<InappManager>("InappManager", null);

        var scene = new Scene();
        var holder = scene.prefabs.transform;
        // The holder is made inactive before anything is put under it, so the prefab behaviours
        // never wake; copies wake once placed under an active parent.
        scene.prefabs.SetActive(false);
        var death = Make<ParticleSystem>("DeathParticle", holder);
        // Without looping, a played copy stops after its duration and
        // DestroyOneShotParticleSystem's Update then removes it.
        death.loop = false;
        var deathParticle = death.gameObject.AddComponent<DestroyOneShotParticleSystem>();
        var ships = new List<ShipShopInfo>();
        // One ship per ShipId in declaration order, ship1 to ship5, which fixes the order of
        // ShipManager's list.
        foreach (ShipId id in Enum.GetValues(typeof(ShipId)))
        {
            var ship = Make<ShipController>(id.ToString(), holder);
            Make<SpriteRenderer>("Body", ship.transform);
            Make<SpriteRenderer>("Window", ship.transform);
            Make<SpriteRenderer>("Shield", ship.transform).gameObject.AddComponent<ShieldController>();
            Make<ParticleSystem>("Glow", ship.transform);
            ship.deathParticle = ship.bottomDeathParticle = ship.armDeathParticle = deathParticle;
            ships.Add(new ShipShopInfo { ship = ship, id = id });
        }
        Host.Set(Make<ShipManager>("ShipManager", null), "ships", ships);

        var item = Make<ShipShopItemContainer>("ShopItem", holder);
        new GameObject("Ship").transform.SetParent(item.transform);
        new GameObject("Price").transform.SetParent(item.transform);
        // Both price tag prefabs sit beside the item under the holder and are reached only through
        // the item's fields.
        item.priceTagLevel = Make<ShipShopPriceTagLevel>("PriceTagLevel", holder);
        Make<TextMesh>("Text", item.priceTagLevel.transform).gameObject.AddComponent<Renderer>();
        item.priceTageNoAds = Make<ShipShopPriceTagNoAds>("PriceTagNoAds", holder);
        scene.shop = Make<ShipShopController>("ShipShop", null);
        Host.Set(scene.shop, "offsetY", 2f);
        Host.Set(scene.shop, "container", item);

        scene.achievements = Make<Image>("Achievements", null).gameObject.AddComponent<OverlayAchievements>();
        scene.highScore = Make<Image>("HighScore", null).gameObject.AddComponent<OverlayHighScore>();
        scene.restore = Make<Image>("Restore", null).gameObject.AddComponent<OverlayRestore>();
        return scene;
    }

    /// <summary>
    /// The shop rows in the order of ShipManager's ships.
    /// </summary>
    public ShipShopItemContainer[] Rows() => shop.GetComponentsInChildren<ShipShopItemContainer>();

    /// <summary>
    /// Delivers a tap as the OnClick of the shop row or button it names, only when that is shown.
    /// </summary>
    void Tap(string tap)
    {
        // Ship names must match the enum name exactly, so ship3 gives index 2; any other text
        // gives -1.
        var row = ShipManager.Instance.GetShips().FindIndex(x => x.id.ToString() == tap);
        MonoBehaviour target = row >= 0 ? Rows()[row] : tap == "achievements" ? achievements : tap == "highscore" ? highScore : tap == "restore" ? restore : null;
        if (target == null)
        {
            Console.WriteLine("tap " + tap + ": unknown, skipped");
        }
        else if (!target.gameObject.activeInHierarchy)
        {
            Console.WriteLine("tap " + tap + ": hidden, nothing happens");
        }
        else
        {
            // Reflection finds a public parameterless OnClick on the target's type; an exception
            // it throws comes back wrapped in TargetInvocationException.
            target.GetType().GetMethod("OnClick").Invoke(target, null);
        }
    }
}
