// The scenes, built in code from the game's classes as their scripts expect them, with blank
// placeholder art (named textures, sprites and clips with nothing in them).
using System;
using UnityEngine;

public static class Scenes {
  public static bool ouya, demo;

  public static void Build(string name) {
    Console.WriteLine("scene: " + name);
    int level;
    // The digits after "Level" give the level number, so "Level12" builds Level(12). "Level" with
    // no digits, or any unknown name, builds nothing after the line is printed.
    if (name.StartsWith("Level") && int.TryParse(name.Substring(5), out level)) Level(level);
    else if (name == "Endless") Endless();
    else if (name == "Underwater") Underwater();
    else if (name == "Multiplayer") Multiplayer();
    else if (name == "iAd") Make("iAdExample", 0, 0, typeof(iAdExample));
  }

  /// <summary>A story level: the hero, then along the way an obstacle, the triggers and the level end.</summary>
  static void Level(int n) {
    Player p = Hero();
    // Mountains sits at y 2 and Hills at y 0. Camera2D gets them in this order.
    Camera(p, Make("Mountains", 0, 2, typeof(SpriteRenderer)), Make("Hills", 0, 0, typeof(SpriteRenderer)));
    Make("ParallaxHelper", 0, 0, typeof(ParallaxHelper));
    Hud();
    GameObject music = Make("Music", 0, 0, typeof(AudioSource));
    music.audio.clip = Clip("theme");
    music.audio.loop = true;
    music.audio.Play();
    // The sampler plays its notes on its own AudioSource and reaches the music through mh.
    SoundSampler sampler = Make("SoundSampler", 0, 0, typeof(AudioSource), typeof(SoundSampler)).GetComponent<SoundSampler>();
    // The MusicHandler goes on the music object, so mh controls the looping theme and not the
    // sampler's own source.
    sampler.mh = music.AddComponent<MusicHandler>();
    sampler.clip = Clip("note");

    Box(Make("Rock", 12, -5), 2, 4, false);
    HelpTextTrigger help = Trigger<HelpTextTrigger>("HelpText", 4);
    help.text = "Hold to fly higher";
    help.time = 3;
    Trigger<CheckpointTrigger>("Checkpoint", 16);
    Box(Make("Crate", 20, 6, typeof(MoveStuff)), 1, 1, false).GetComponent<MoveStuff>().velocity = new Vector2(-1, 0);
    Trigger<SlowPlayerTrigger>("SlowDown", 24);
    Trigger<SoundEffectTrigger>("Splash", 28).gameObject.AddComponent<AudioSource>().clip = Clip("splash");
    Trigger<RotateTrigger>("RotateTrigger", 32).target = Make("Windmill", 40, 6);
    Trigger<CameraTrigger>("CameraTrigger", 36).cameraDistance = new Vector2(2, 1);
    Trigger<FadeOutMusicTrigger>("FadeOutMusic", 44);
    // The next scene is named from this level's number, so Level1 ends into Level2.
    Trigger<LevelEndTrigger>("LevelEnd", 60).nextLevel = "Level" + (n + 1);
    // The box is 240 wide and centred at (100, -12), so it spans x from -20 to 220 and its top
    // lies at y -11.
    Box(Make("Ground", 100, -12), 240, 2, false);

    Make("Rain", 0, 0, typeof(Renderer), typeof(Rain));
    Make("Sign", 8, 3, typeof(SpriteRenderer), typeof(ApproachPosition));
    // An editor aid that logs every frame: off until run by hand (send PolyFinder Update).
    Make("PolyFinder", 0, 0, typeof(FindPolyColliders)).GetComponent<FindPolyColliders>().enabled = false;
    Make("Hill", 30, -30, typeof(PolygonCollider2D));
  }

  /// <summary>The hero and HUD in endless mode, with an EndlessGenerator under the player.</summary>
  static void Endless() {
    Player p = Hero();
    Camera(p, Make("Sky", 0, 0, typeof(SpriteRenderer)), Make("Stars1", 0, 0), Make("Stars2", 0, 0));
    Hud().endlessMode = true;
    // A child of the player, so it follows the player: its position is always the player's plus
    // its zero localPosition.
    EndlessGenerator gen = Child(p.gameObject, "EndlessGenerator").AddComponent<EndlessGenerator>();
    gen.bottom = Box(Make("Bottom", 0, -5), 60, 1, false).transform;
    gen.top = Box(Make("Top", 0, 6), 60, 1, false).transform;
    // Every kind gets a solid 1×2 box. Clouds and stars are passed false and stay without
    // colliders.
    gen.buildings = Prefabs(true, "TreeSmall", "TreeBig", "TallBuilding", "SmallBuilding", "Pig", "MediumBuilding");
    gen.hangers = Prefabs(true, "Spike", "Sign", "Vine", "Worker");
    gen.middlers = new GameObject[0];
    gen.clouds = Prefabs(false, "Cloud");
    gen.stars = Prefabs(false, "Star");
    gen.buildingsParallaxGroup = Make("Buildings", 0, 0);
    // These find the layers that the Camera call above made, so they must come after it.
    gen.starsParallaxGroup1 = GameObject.Find("Stars1");
    gen.starsParallaxGroup2 = GameObject.Find("Stars2");
    gen.backgroundSprite = GameObject.Find("Sky").GetComponent<SpriteRenderer>();
    gen.backgroundSprites = new[] { new Sprite { name = "Dusk" }, new Sprite { name = "Night" } };
  }

  /// <summary>The hero under the ice, with what ascension needs.</summary>
  static void Underwater() {
    Player p = Hero();
    p.underwater = true;
    Camera(p, Make("Water", 0, 0, typeof(SpriteRenderer)));
    // Box returns the GameObject, so the tag is set on the ice itself.
    Box(Make("Ice", 0, 4), 20, 1, false).tag = "Ice";
    Make("underwaterTextMesh", 0, 2, typeof(TextMesh));
    IceShardTosser tosser = Child(p.gameObject, "IceShardTosser").AddComponent<IceShardTosser>();
    tosser.iceShardPrefab = Engine.Prefab("IceShard");
    // Added to the prefab rather than to each shard, so every clone carries a Rigidbody2D.
    tosser.iceShardPrefab.AddComponent<Rigidbody2D>();
    p.ascensionGlow = Child(p.gameObject, "AscensionGlow");
    // Starts hidden. The underwater test expects the renderer to be enabled once ascension begins.
    p.ascensionGlow.AddComponent<Renderer>().enabled = false;
    p.heartBeatSound = Child(p.gameObject, "Heartbeat").AddComponent<AudioSource>();
    p.heartBeatSound.clip = Clip("heartbeat");
    p.heartBeatSound.loop = true;
    p.heartBeatSound.Play();
    p.iceCrackleAudioSource = Child(p.gameObject, "IceCrackle").AddComponent<AudioSource>();
    p.iceCrackleAudioSource.clip = Clip("ice crackle");
    p.iceThumpSound = Clip("ice thump");
    p.ascensionMusic = Clip("ascension");
  }

  static void Multiplayer() {
    MainCamera();
    PTPGameController game = Make("PTPGameController", 0, 0).AddComponent<PTPGameController>();
    game.spherePrefab = Engine.Prefab("Sphere");
    game.spherePrefab.AddComponent<Renderer>();
    Make("ClickManager", 0, 0, typeof(ClickManager));
    Make("DisconnectButton", 0, 0, typeof(DisconnectButton));
  }

  static Player Hero() {
    // Player is added after these. Its Awake runs inside AddComponent, and by then the body,
    // collider, audio and sprite are already on the object.
    GameObject g = Make("Player", 0, 0, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource), typeof(SpriteRenderer), typeof(ParallaxPlayer));
    g.tag = "Player";
    g.audio.clip = Clip("death");
    Player p = g.AddComponent<Player>();
    p.spriteRenderer = g.GetComponent<SpriteRenderer>();
    p.drowningSpriteRenderer = Child(g, "Drowning").AddComponent<SpriteRenderer>();
    GameObject jetpack = Child(g, "Jetpack");
    jetpack.AddComponent<Renderer>();
    p.jetpackParticleSystem = jetpack.AddComponent<ParticleSystem>();
    p.poofPrefab = Engine.Prefab("Poof");
    return p;
  }

  static GameObject MainCamera() {
    GameObject cam = Make("MainCamera", 0, 0, typeof(Camera));
    cam.tag = "MainCamera";
    // Pulled back to z -10 from the scene at z 0.
    cam.transform.position = new Vector3(0, 0, -10);
    return cam;
  }

  static void Camera(Player target, params GameObject[] parallaxLayers) {
    Camera2D cam = MainCamera().AddComponent<Camera2D>();
    cam.target = target.transform;
    cam.parallaxLayers = parallaxLayers;
    cam.bottom = 0;
  }

  static GUIInstructions Hud() {
    GameObject gui = Make("GUI", 0, 0);
    DFApp app = gui.AddComponent<DFApp>();
    app.isOuya = ouya;
    app.isDemo = demo;
    GUIInstructions hud = gui.AddComponent<GUIInstructions>();
    hud.cloudImage = new Texture2D { name = "cloud" };
    return hud;
  }

  static T Trigger<T>(string name, float x) where T : Component {
    // The trigger is 1 wide and 40 tall, centred at y 0, so it spans y from -20 to 20 and the hero
    // crosses it at any height in that range.
    return Box(Make(name, x, 0), 1, 40, true).AddComponent<T>();
  }

  static GameObject[] Prefabs(bool solid, params string[] names) {
    return Array.ConvertAll(names, name => {
      GameObject prefab = Engine.Prefab(name);
      prefab.AddComponent<SpriteRenderer>();
      if (solid) Box(prefab, 1, 2, false);
      return prefab;
    });
  }

  static GameObject Box(GameObject g, float width, float height, bool trigger) {
    BoxCollider2D box = g.AddComponent<BoxCollider2D>();
    box.size = new Vector2(width, height);
    box.isTrigger = trigger;
    return g;
  }

  static GameObject Child(GameObject parent, string name) {
    GameObject child = Make(name, 0, 0);
    child.transform.parent = parent.transform;
    // The parent setter keeps the world position, which would leave a child made at (0, 0) under a
    // parent at (12, 0) with local (-12, 0). Zeroing it puts the child on the parent.
    child.transform.localPosition = Vector3.zero;
    return child;
  }

  /// <summary>Placed before its components are added, so each wakes where it stands.</summary>
  static GameObject Make(string name, float x, float y, params Type[] components) {
    var g = new GameObject(name);
    g.transform.position = new Vector3(x, y, 0);
    foreach (Type t in components) g.AddComponent(t);
    return g;
  }

  static AudioClip Clip(string name) {
    // An empty clip. Its name is what the audio lines print, since Object.ToString returns the
    // name.
    return new AudioClip { name = name };
  }
}
