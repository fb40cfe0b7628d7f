// Does the engine's part: lays out the level as its scene would and runs the frames on typed input.
// Each line is a frame count followed by any of Left, Right, Jump, Fire1, Fire2, held for those frames;
// then one status line is printed.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Registers both scenes and builds Level1 at once, so the player and the other named objects exist
// before the first frame and before the first status line.
Level.Boot();
// Counts frames over all input lines, so each status line shows the total run so far, not the
// count on that line.
int frame = 0;
for (string line; (line = Console.ReadLine()) != null;)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A blank line, or one whose first word is not an integer, is skipped with no status line; a
    // count of zero or less runs no frame but still prints one.
    if (words.Length == 0 || !int.TryParse(words[0], out int frames)) continue;
    for (int i = 0; i < frames; i++, frame++)
    {
        // Every frame of a line holds the same keys, so a button press registers only on the
        // line's first frame, and only if the frame before did not hold it: "3 Jump" followed by
        // "3 Jump" is one press.
        Level.Frame(words[1..]);
    }
    Console.WriteLine($"frame={frame} {Level.Status()}");
}

public static class Level
{
    /// <summary>
    /// Both names build the same layout; loading Level2 changes only the scene name in the status
    /// line.
    /// </summary>
    public static void Boot() => Engine.Boot(("Level1", Build), ("Level2", Build));

    /// <summary>
    /// One frame holding the named keys: Left and Right give the Horizontal axis, the rest are buttons.
    /// </summary>
    public static void Frame(params string[] keys) =>
        Engine.Frame((keys.Contains("Right") ? 1 : 0) - (keys.Contains("Left") ? 1 : 0), keys);

    /// <summary>
    /// Expects Player and EndImage to exist; a destroyed enemy has left the scene, so Find gives
    /// null and the line shows "gone".
    /// </summary>
    public static string Status()
    {
        GameObject player = GameObject.Find("Player"), enemy = GameObject.Find("Enemy");
        var controls = player.GetComponent<PlayerControls>();
        // The 0.## format drops trailing zeros, so a shot at 1.50 prints as 1.5 and one at 8 as 8.
        var shots = Shots().Select(o => $"{o.transform.position.x:0.##}");
        return $"scene={SceneManager.GetActiveScene().name} x={player.transform.position.x:0.##} y={player.transform.position.y:0.##}"
            + $" facing={(controls.isFacingRight ? "right" : "left")} anim={player.GetComponent<Animator>().state} hp={controls.hp} mp={controls.mp}"
            + $" star={controls.StarGet} enemy={(enemy ? enemy.GetComponent<EnemyScript>().hp : "gone")} shots={string.Join(",", shots)}"
            + $" end={GameObject.Find("EndImage").GetComponent<Image>().color.a > 0}";
    }

    /// <summary>
    /// The live projectiles.
    /// </summary>
    public static GameObject[] Shots() => Engine.All().Where(o => o.GetComponent<projectileScript>() != null).ToArray();

    static GameObject Make(string name, float x, float y, GameObject parent = null, float width = 0, float height = 0, bool trigger = false)
    {
        var o = new GameObject(name);
        // The constructor made the object a root; parenting takes it out of the roots, and the
        // position set below is then relative to the parent.
        if (parent != null) o.transform.SetParent(parent.transform);
        o.transform.localPosition = new Vector3(x, y, 0);
        // An object with no width gets no collider, so it never takes part in contacts or ground
        // checks.
        if (width > 0)
        {
            var box = o.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
        }
        return o;
    }

    /// <summary>
    /// Sets a private [SerializeField] field, as the engine's serializer does.
    /// </summary>
    static void Serialize(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    /// <summary>
    /// The level's scene, in world units with y up.
    /// </summary>
    static void Build()
    {
        // The two grounds span x from -10 to 20 and from 24 to 60, with their tops at y 0, leaving
        // a gap from 20 to 24; layer 6 is the bit set in the player's groundLayer mask.
        Make("Ground", 5, -0.5f, null, 30, 1).layer = 6;
        Make("Ground", 42, -0.5f, null, 36, 1).layer = 6;

        // Centred at y 0.5 with a height of 1, the player's bottom sits on the ground's top.
        GameObject player = Make("Player", 0, 0.5f, null, 1, 1);
        var body = player.AddComponent<Rigidbody2D>();
        // Under the stub's physics this takes 9.81 × 3 / 60 ≈ 0.49 off the vertical velocity each
        // frame.
        body.gravityScale = 3;
        player.AddComponent<Animator>();
        var controls = player.AddComponent<PlayerControls>();
        Serialize(controls, "rb", body);
        // The ground probe is a child half a unit down, at the player's bottom edge.
        Serialize(controls, "groundCheck", Make("GroundCheck", 0, -0.5f, player).transform);
        Serialize(controls, "groundLayer", (LayerMask)(1 << 6));

        GameObject punch = Make("PunchAttack", 0, 0, player);
        var punchScript = punch.AddComponent<PunchAttackScript>();
        foreach (float x in new[] { 0.75f, 1.25f })
        {
            // Two half-unit trigger boxes, at 0.75 and 1.25 ahead of the player, start disabled;
            // only the clip's events below switch them on.
            GameObject hitBox = Make("HitBox", x, 0, punch, 0.5f, 1, true);
            hitBox.GetComponent<BoxCollider2D>().enabled = false;
            var data = hitBox.AddComponent<HitBoxData>();
            data.active = true;
            data.damage = 10;
            punchScript.HitBoxes.Add(hitBox);
        }
        // At 60 frames a second these events fire on clip frames 0, 3, 9, 12, 18 and 21, each
        // calling the named method on PunchAttack's scripts.
        punch.AddComponent<Animation>().clip = new()
        {
            (0, "TestPrint", null), (0.05f, "HitBoxOneOn", null), (0.15f, "HitBoxOneOff", null),
            (0.2f, "HitBoxTwoOn", null), (0.3f, "HitBoxTwoOff", null), (0.35f, "EndAttack", null),
        };

        GameObject projectile = Make("Projectile", 0, 0, null, 0.5f, 0.5f, true);
        // Once out of the roots, the prefab is never updated, never in a contact and never found;
        // only the copies made by Instantiate join the scene.
        Engine.roots.Remove(projectile);
        var projectileData = projectile.AddComponent<projectileScript>();
        projectileData.speed = 0.5f;
        projectileData.damage = 20;

        GameObject magic = Make("MagicAttack", 0, 0, player);
        magic.AddComponent<MagicAttack>();
        // The spawn marker has no collider and sits one unit ahead of the player, where a new shot
        // appears.
        Make("MagicHitBox", 1, 0, magic).AddComponent<HitBoxData>().projectileObj = projectile;
        // A key with a value: at 0.1 s (clip frame 6) it sets a public field named projectile to
        // true on the first component under MagicAttack that has one.
        magic.AddComponent<Animation>().clip = new() { (0.1f, "projectile", true) };
        // Order matters: index 0 is the punch and index 1 the magic.
        controls.Attacks.AddRange(new[] { punch, magic });

        GameObject enemy = Make("Enemy", 8, 0.5f, null, 1, 1);
        enemy.tag = "Enemy";
        var enemyScript = enemy.AddComponent<EnemyScript>();
        enemyScript.hp = 30;
        enemyScript.damage = 40;
        Serialize(enemyScript, "rb", enemy.AddComponent<Rigidbody2D>());

        // The star's trigger covers x 14.5 to 15.5 and y 0.5 to 1.5, so a grounded player centred
        // at 14.5 overlaps it.
        Make("Star", 15, 1, null, 1, 1, true).AddComponent<starScript>();
        GameObject endImage = Make("EndImage", 0, 0);
        endImage.AddComponent<Image>();
        Make("Moon", 30, 1, null, 1, 1, true).AddComponent<moonScript>().endImage = endImage;
        Make("KillFloor", 0, -10, null, 4, 1, true).AddComponent<KillFloorScript>().player = player;
        // These HUD objects have no collider; the tests read the two Images' fillAmount as hp and
        // mp over 100.
        Make("healthJuice", 0, 0).AddComponent<Image>();
        Make("magicJuice", 0, 0).AddComponent<Image>();
        Make("FrameText", 0, 0);
    }
}
