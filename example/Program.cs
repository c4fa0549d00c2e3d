// The start: does the engine player's part for the scripts in src/ and no more. It registers the
// build's scenes (0 the main menu, 1 to 3 levels), loads scene 0, runs the frames and takes typed
// commands, one a line: click NAME, move H V, run on|off, wait N.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    public static void Main()
    {
        SceneManager.build = new List<Action> { Menu, Level, Level, Level };
        // LoadScene only records the request, and the scene's builder runs inside the next
        // Engine.Frame. That frame must therefore come before Status, which looks for the new
        // Canvas.
        SceneManager.LoadScene(0);
        Engine.Frame();
        Status();
        // Commands are read until input ends or a Quit has set Application.ended, so lines typed
        // after a quit are never run.
        string line;
        while (!Application.ended && (line = Console.ReadLine()) != null) Command(line);
    }

    public static void Command(string line)
    {
        // RemoveEmptyEntries lets extra spaces pass. An empty line has no first word, so
        // FirstOrDefault gives null and it falls to the default case.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // h and v exist for the out arguments in the when clauses, and wait reuses h as its frame
        // count.
        int h = 0, v = 0;
        switch (words.FirstOrDefault())
        {
            case "click" when words.Length == 2:
                Click(words[1]);
                // One frame follows each click, so a scene the handler asked for is built and the
                // scripts react before the status line is printed.
                Engine.Frame();
                break;
            case "move" when words.Length == 3 && int.TryParse(words[1], out h) && int.TryParse(words[2], out v):
                // Math.Sign keeps each axis at -1, 0 or 1, so move 5 -3 holds H 1 and V -1. No
                // frame runs here, and the values stay held until the next move.
                Input.axes["Horizontal"] = Math.Sign(h);
                Input.axes["Vertical"] = Math.Sign(v);
                break;
            case "run" when words.Length == 2 && words[1] == "on":
                // The key stays held across frames, and removing it makes Input report a key-up in
                // the following frame.
                Input.held.Add(KeyCode.LeftShift);
                break;
            case "run" when words.Length == 2 && words[1] == "off":
                Input.held.Remove(KeyCode.LeftShift);
                break;
            case "wait" when words.Length == 2 && int.TryParse(words[1], out h):
                // Runs N frames and stops early at a quit. A count of 0 or less runs none but
                // still prints the status.
                for (; h > 0 && !Application.ended; h--) Engine.Frame();
                break;
            default:
                Console.WriteLine("unknown command: " + line + " (click NAME, move H V, run on|off, wait N)");
                // An unknown or malformed command returns before Status, so it prints only this
                // help line.
                return;
        }
        if (!Application.ended) Status();
    }

    static void Click(string name)
    {
        // Searches every object of the active scene in parent-before-child order, closed ones
        // included, and takes the first Button whose object has that name. Objects of that name
        // without a Button, such as the menu's AnaMenu panel, are passed over.
        Button button = Scene().Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.gameObject.name == name);
        // The checks run in order: missing, then closed, then not interactable. Only a button that
        // passes all three runs its handler.
        if (button == null) Console.WriteLine("no button " + name + " here");
        else if (!button.gameObject.activeInHierarchy) Console.WriteLine(name + " is closed");
        else if (!button.interactable) Console.WriteLine(name + " is not interactable");
        else button.onClick();
    }

    /// <summary>
    /// Tree yields an object and then all its descendants, depth first. Unlike GameObject.Find, it
    /// does not skip inactive objects.
    /// </summary>
    static IEnumerable<GameObject> Scene() => SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree);
    static IEnumerable<GameObject> Tree(GameObject obj) =>
        Enumerable.Range(0, obj.transform.childCount).SelectMany(i => Tree(obj.transform.GetChild(i).gameObject)).Prepend(obj);

    static void Status()
    {
        // Needs an active Canvas, which both scene builders make. The open list holds the Canvas's
        // direct children whose own active flag is set; an unsaved level reads as 0.
        Transform canvas = GameObject.Find("Canvas").transform;
        var panels = Enumerable.Range(0, canvas.childCount).Select(canvas.GetChild).Where(p => p.gameObject.active);
        Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}, timeScale {Time.timeScale}, open: "
            + string.Join(" ", panels.Select(p => p.gameObject.name)) + $", saved level {PlayerPrefs.GetInt("level")}");
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            GameObject leveller = GameObject.Find("Leveller");
            // Leveller is found only while it is open, because Find skips inactive objects. In
            // that case the names of the levelKilit buttons whose Button is interactable are
            // listed.
            var open = leveller == null ? "closed" : string.Join(" ", Tree(leveller).Where(o => o.GetComponent<levelKilit>()?.GetComponent<Button>().interactable == true).Select(o => o.name));
            Console.WriteLine("  interactable levels: " + open);
            return;
        }
        // Level scenes must hold active Karakter, Bekci and Nobetci objects, and Karakter must
        // have a child Karakter1 carrying the Animator.
        GameObject karakter = GameObject.Find("Karakter");
        Animator animator = karakter.transform.Find("Karakter1").GetComponent<Animator>();
        Console.WriteLine($"  Karakter {karakter.transform.position} hareket {animator.GetBool("hareket")} "
            + $"kosmaBool {animator.GetBool("kosmaBool")} speedKarakter {animator.GetFloat("speedKarakter"):F2}");
        GameObject bekci = GameObject.Find("Bekci"), nobetci = GameObject.Find("Nobetci");
        Console.WriteLine($"  Bekci {bekci.transform.position} goruldu {bekci.GetComponent<enemyPatrol>().goruldu}");
        Console.WriteLine($"  Nobetci {nobetci.transform.position} isinFov {nobetci.GetComponent<duranKarakterFow>().isinFov}");
        // bulut reads as gone once Find no longer returns it. Skip(1) drops arka itself from the
        // list of its descendants.
        Console.WriteLine("  bulut " + (GameObject.Find("bulut")?.transform.position.ToString() ?? "gone") + ", under arka: "
            + string.Join(" ", Tree(GameObject.Find("arka")).Skip(1).Select(o => o.name + " " + o.transform.position)));
    }

    static void Menu()
    {
        var canvas = new GameObject("Canvas");
        var menu = canvas.AddComponent<anaMenuScript>();
        GameObject anaMenu = Put("AnaMenu", canvas), leveller = Put("Leveller", canvas);
        menu.panel = Put("AyarlarPanel", canvas);
        Set(menu, "anaMen", anaMenu);
        Set(menu, "level", leveller);
        AddButton("Oyna", anaMenu, menu.levelYukle);
        AddButton("Ayarlar", anaMenu, menu.panelAc);
        AddButton("Cikis", anaMenu, menu.quit);
        // Each pass of the loop captures its own n, so button 2 calls levelac(2). Every level
        // button also gets a levelKilit.
        foreach (int n in new[] { 1, 2, 3 }) AddButton(n.ToString(), leveller, () => menu.levelac(n)).AddComponent<levelKilit>();
        AddButton("Geri", leveller, menu.leveldenGeri);
        // Both start closed, so only AnaMenu is open when the menu appears.
        leveller.SetActive(false);
        menu.panel.SetActive(false);
    }

    static void Level()
    {
        var canvas = new GameObject("Canvas");
        // panelScript and anaMenuScript share this Canvas: Basla and Tekrar call the first,
        // Sonraki and AnaMenu the second.
        var panels = canvas.AddComponent<panelScript>();
        var menu = canvas.AddComponent<anaMenuScript>();
        GameObject baslangic = Put("BaslangicPanel", canvas), olum = Put("OlumPanel", canvas), bitis = Put("BitisPanel", canvas);
        Set(panels, "baslangicPanel", baslangic);
        Set(panels, "olumPanel", olum);
        Set(panels, "bitisPanel", bitis);
        AddButton("Basla", baslangic, panels.basla);
        AddButton("Tekrar", olum, panels.oldun);
        AddButton("Sonraki", bitis, menu.nextlevel);
        AddButton("AnaMenu", bitis, menu.anaMenuYukle);

        GameObject karakter = Put("Karakter", null, 0, 1.5f, 0);
        karakter.tag = "karakter";
        karakter.AddComponent<SphereCollider>();
        karakter.AddComponent<Rigidbody>();
        // speed is a private float field, so the boxed value must be 300f for SetValue to accept
        // it. The Rigidbody's velocity is applied by the engine each frame while time runs.
        Set(karakter.AddComponent<karakterKontrolScript>(), "speed", 300f);
        karakter.AddComponent<characterAnimator>();
        karakter.AddComponent<ayakSesi>();
        // The Animator sits on the child Karakter1, where Status and the tests look for it.
        Put("Karakter1", karakter).AddComponent<Animator>();
        Put("hazine", null, 0, 0, 40);

        GameObject bekci = Put("Bekci", null, 35, 1, 20);
        bekci.AddComponent<SphereCollider>();
        bekci.AddComponent<NavMeshAgent>();
        bekci.AddComponent<enemyPatrol>();
        var fow = bekci.AddComponent<fowScript>();
        fow.maxAngle = 45;
        fow.maxRadius = 15;
        // Put takes world positions, so the waypoints start at x 20 and x 50. Being Bekci's
        // descendants, they shift by the same amount whenever Bekci's position is set.
        GameObject patrol = Put("patrol", bekci);
        Put("Nokta1", patrol, 20, 1, 20);
        Put("Nokta2", patrol, 50, 1, 20);

        GameObject nobetci = Put("Nobetci", null, -20, 1, 20);
        // LookRotation(Vector3.right) turns Nobetci to face +x.
        nobetci.transform.rotation = Quaternion.LookRotation(Vector3.right);
        nobetci.AddComponent<SphereCollider>();
        var duran = nobetci.AddComponent<duranKarakterFow>();
        duran.maxAngle = 45;
        duran.maxRadius = 10;

        GameObject arka = Put("arka", null, 0, 20, 100);
        // A prefab is no scene object: it waits under a closed holder that nothing finds or runs.
        GameObject prefabs = Put("prefabs", null);
        prefabs.SetActive(false);
        var bulutScript = Put("bulut", null, 10, 25, 100).AddComponent<bulut>();
        bulutScript.bulutpre = Put("bulutpre", prefabs);
        bulutScript.arka = arka;
    }

    static GameObject Put(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        // The position is set before the parent. Because the parent setter keeps world positions,
        // the given coordinates remain world ones. A null parent moves the object to the end of
        // the roots.
        var obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, z);
        obj.transform.parent = parent?.transform;
        return obj;
    }

    static GameObject AddButton(string name, GameObject parent, Action onClick)
    {
        // Returns the button object so callers can add further components, as the level buttons
        // get levelKilit.
        GameObject obj = Put(name, parent);
        obj.AddComponent<Button>().onClick = onClick;
        return obj;
    }

    /// <summary>Sets a private [SerializeField] field, as the engine does from the scene.</summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
