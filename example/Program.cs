// The host: loads "Main" as the engine would, then turns each typed line into a player's click or
// tap, runs a frame and prints the active scene.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Builders must be in the scene list before LoadScene, which otherwise only logs an error.
Scenes.register();
SceneManager.LoadScene("Main");
// LoadScene only marks "Main"; this frame builds it at its end and runs its Start methods, so show
// has a scene to print.
Engine.runFrame();
show();
string line;
while ((line = System.Console.ReadLine()) != null){
    string[] w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) continue;
    // A wait whose number does not parse falls through to the unknown-command branch.
    if (w[0] == "wait" && w.Length > 1 && float.TryParse(w[1], out float seconds)){
        // One frame fewer than asked, as the frame after the branches makes up the last: wait 1
        // with deltaTime 0.1 gives round(10) = 10, so 9 frames here plus that one.
        for (int i = 1; i < System.Math.Round(seconds / Time.deltaTime); i++) Engine.runFrame();
    }
    else if (w[0] == "click" && w.Length > 1 && w.Skip(2).All(n => int.TryParse(n, out _))){
        // "KhachHangsManager.buttonRoomClick 2" gives the type name, the method name and the int
        // arguments.
        string[] name = w[1].Split('.');
        // Assembly.GetType needs the full type name, so a bare name finds only types outside any
        // namespace.
        System.Type type = typeof(GameUtils).Assembly.GetType(name[0]);
        // Only a component on an active object counts, so a hidden script gives "no active".
        Object target = type == null ? null : Object.FindObjectOfType(type);
        object[] numbers = w.Skip(2).Select(a => (object)int.Parse(a)).ToArray();
        if (target == null) System.Console.WriteLine("no active " + name[0]);
        else if (name.Length < 2 || !Engine.send(target, name[1], numbers)) System.Console.WriteLine("no method " + w[1]);
    }
    else if (w[0] == "tap" && w.Length > 1){
        // Finds only an active object, the first with exactly that name.
        GameObject g = GameObject.Find(w[1]);
        if (g == null) System.Console.WriteLine("no object " + w[1]);
        else g.SendMessage("OnMouseDown");
    }
    else if (w[0] == "prefs"){
        foreach (var p in PlayerPrefs.all) System.Console.WriteLine(p.Key + " = " + p.Value);
    }
    else System.Console.WriteLine("unknown command: " + line);
    // Every line, even an unknown one, costs one frame.
    Engine.runFrame();
    show();
}

static void show(){
    System.Console.WriteLine($"== {SceneManager.GetActiveScene().name} at {Time.time:0.0} s");
    // Roots only; showTree prints each child two spaces deeper under its parent.
    foreach (GameObject g in Engine.objects.ToArray()){
        if (g.transform.parent == null) showTree(g, "");
    }
}

static void showTree(GameObject g, string indent){
    // Skipping an inactive object skips all its descendants too.
    if (!g.activeSelf) return;
    Animator a = g.GetComponent<Animator>();
    // Each Animator value follows the position, as " show=True".
    string values = a == null ? "" : string.Join("", a.values.Select(v => $" {v.Key}={v.Value}"));
    System.Console.WriteLine(indent + g.name + " " + g.transform.position + values);
    foreach (GameObject child in Engine.objects.ToArray()){
        if (child.transform.parent == g.transform) showTree(child, indent + "  ");
    }
}
