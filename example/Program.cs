// The host: it builds the scene, runs the frames and turns commands into the engine's input and contacts.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Build();
        string line;
        // Each input line is one command; the loop ends at end of input, and the scene carries
        // over from line to line.
        while ((line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    // Sets fields by name, private [SerializeField] ones too, as a scene does.
    static void Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        // AddComponent already runs Awake, so Awake sees the defaults and not these values. Fields
        // come as name, value pairs: an unknown name gives a null FieldInfo and a
        // NullReferenceException, and an odd count gives an IndexOutOfRangeException.
        var component = gameObject.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var gameObject = new GameObject(name);
        // SetParent keeps the world position, so the local position set next is taken relative to
        // the parent; a null parent leaves the object at the root.
        gameObject.transform.SetParent(parent?.transform);
        gameObject.transform.localPosition = new Vector2(x, y);
        gameObject.SetActive(active);
        return gameObject;
    }

    static Sprite[] Sprites(params string[] names) => names.Select(name => new Sprite { name = name }).ToArray();

    static AudioClip Clip(string name) => new() { name = name };

    public static void Build()
    {
        // Reset empties the engine first, so building again, as each test does, starts from an
        // empty scene.
        Engine.Reset();
        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraShake>();

        // The inactive prefabs root hides its children from Find and from Step, so the ball and
        // missile templates never run; Instantiate clears the parent, so their clones do.
        var prefabs = Make("prefabs", null, 0, 0, false);
        var ball = Make("ball", prefabs);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<BoxCollider2D>();
        ball.AddComponent<destroyball>();
        var missile = Make("missile", prefabs);
        missile.AddComponent<Rigidbody2D>();
        missile.AddComponent<SpriteRenderer>().sprite = Sprites("missile")[0];
        missile.AddComponent<PolygonCollider2D>();
        // Instantiate remaps fields that point into the copied hierarchy, so each missile clone's
        // audioSource, smokeEF and explosionEF are its own.
        Add<missleFollow>(missile, "audioSource", missile.AddComponent<AudioSource>(), "launchmissileSE", Clip("launch"),
            "smokeEF", Make("smoke", missile).AddComponent<ParticleSystem>(), "explosionEF", Make("explosion", missile).AddComponent<ParticleSystem>());

        var player = Make("PlayerController");
        Add<PlayerController>(player, "ball", ball, "audioSE", player.AddComponent<AudioSource>(), "effectSE", Clip("effect"), "destroySE", Clip("destroy"), "maxX", 2.5f);
        Add<ShootingBalls>(Make("ShootingBalls"), "ballObject", ball, "ballSpawnPos", Make("ballSpawn", null, 0, -4).transform, "speed", 2f);
        var launcher = Make("launcher", null, -6, -4);
        Add<soundManager>(launcher, "audioSource", launcher.AddComponent<AudioSource>(), "explosionSE", Clip("explosion"));
        Add<missleShooter>(launcher, "missleSpawn", Make("missleSpawn", launcher, 0, 0.5f).transform, "missle", missile,
            "missileLclose", Make("missileLclose", launcher, 0, 0, false),
            "missileLopen1", Make("missileLopen1", launcher, 0, 0, false),
            "missileLopen2", Make("missileLopen2", launcher, 0, 0, false));
        Make("bomb", null, 5, 3).tag = "bomb";
        Add<cloudsrandomspawn>(Make("clouds"), "clouds", Sprites("cloud0", "cloud1", "cloud2"));
        Add<FogsRandSpawn>(Make("fogs"), "fogs", Sprites("fog"));
        Make("DestroyArea", null, 12).AddComponent<DestroyArea>();
        Make("floor", null, 0, -5).tag = "floor";
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new Exception("no object named " + name);

    // Runs one command; a click, Space or a contact comes with one step.
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "wait":
                    // Seconds become whole steps of Time.deltaTime: wait 3.1 gives 3.1 / 0.02 =
                    // 155 steps, and wait 0.1 gives five.
                    for (int steps = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime); steps > 0; steps--)
                    {
                        Engine.Step();
                    }
                    return;
                case "mouse":
                    Input.mousePosition = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                    return;
                case "click":
                    if (words.Length > 1)
                    {
                        // A named click calls that object's OnMouseDown directly; the host does no
                        // hit testing.
                        Find(words[1]).SendMessage("OnMouseDown", null);
                    }
                    // Step clears Input.down at its end, so the key is seen only in the one step
                    // run below.
                    Input.down = KeyCode.Mouse0;
                    break;
                case "space":
                    Input.down = KeyCode.Space;
                    break;
                case "trigger":
                case "hit":
                    GameObject a = Find(words[1]), b = Find(words[2]);
                    bool hit = words[0] == "hit";
                    string message = hit ? "OnCollisionEnter2D" : "OnTriggerEnter2D";
                    // Each side gets the message with the other as partner: a Collision2D for hit,
                    // or for trigger the partner's first Collider2D, which is null if it has none.
                    a.SendMessage(message, hit ? new Collision2D { gameObject = b } : b.GetComponent<Collider2D>());
                    b.SendMessage(message, hit ? new Collision2D { gameObject = a } : a.GetComponent<Collider2D>());
                    break;
                case "list":
                    Array.ForEach(UnityEngine.Object.FindObjectsOfType<Transform>(), t => Console.WriteLine(t.gameObject.name + " " + t.position));
                    return;
                default:
                    Console.WriteLine("unknown command: " + line);
                    return;
            }
            // Only click, space, trigger and hit reach this step; the other commands return
            // without advancing time.
            Engine.Step();
        }
        catch (Exception e)
        {
            // GetBaseException unwraps the TargetInvocationException from reflected calls, so the
            // script's own message is printed and the host goes on.
            Console.WriteLine(e.GetBaseException().Message);
        }
    }
}
