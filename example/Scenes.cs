/*
 * Builds the placeholder objects of the four scenes and puts a builder for each in
 * SceneManager.sceneList, which Engine calls when that scene loads. register runs outside any
 * build, so the customer prefabs and the effect prefab it makes join no scene; they live on in
 * static fields that every build reuses. Each builder runs while Engine.building is true, so every
 * object make creates joins the scene being loaded. Scripts get their references by plain
 * assignment or through set, which writes a field by name; model gives a character three hidden
 * child items per slot.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: builds the four scenes' objects as blank placeholders, with their serialized
/// fields set as the engine's scene loader would, and registers them with the engine.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Cleared in register, so calling it again, as each test does, still leaves exactly four.
    /// </summary>
    static List<GameObject> khachPrefabs = new List<GameObject>();
    static GameObject effectPrefab;

    public static void register(){
        // Made outside any scene, so they are assets.
        khachPrefabs.Clear();
        // Four, as many as the typeId values 0 to 3 that NhanvatDB draws.
        for (int i = 0; i < 4; i++){
            khachPrefabs.Add(new GameObject("khach" + i));
            khachPrefabs[i].AddComponent<NhanVatCho>();
        }
        // Only a Transform; Instantiate copies it into the active scene as "effect(Clone)".
        effectPrefab = new GameObject("effect");
        // Keys must match the names given to LoadScene; a builder runs after the old scene's
        // objects are destroyed.
        SceneManager.sceneList["Main"] = buildMain;
        SceneManager.sceneList["Khackhang"] = buildKhackhang;
        SceneManager.sceneList["Khackhang2"] = buildKhackhang2;
        SceneManager.sceneList["Letan"] = buildLetan;
    }

    static void buildMain(){
        KhachHangsManager khm = make("KhachHangsManager").AddComponent<KhachHangsManager>();
        set(khm, "buttonPanel", withAnimator("buttonPanel"));
        set(khm, "nvPrefabs", khachPrefabs);
        set(khm, "defalutPos", make("cua", -5).transform);
        // Queue places hang0 to hang3 at x = 0 to 3; tests expect customer n to stand at hang n.
        Transform[] positions = new Transform[4];
        for (int i = 0; i < 4; i++) positions[i] = make("hang" + i, i).transform;
        set(khm, "positions", positions);
        khm.DsKhachHangs = new List<GameObject>();
        khm.vitriRoom = new List<GameObject>();
        // Rooms phong0 to phong2 at (0, 5), (2, 5) and (4, 5).
        for (int i = 0; i < 3; i++) khm.vitriRoom.Add(make("phong" + i, 2 * i, 5));
        khm.khRave = new List<GameObject>();
        for (int i = 0; i < 4; i++){
            khm.khRave.Add(make("khRave" + i, -5, 1));
            khm.khRave[i].SetActive(false);
        }
        khm.rave = withAnimator("rave");
        make("MainManager").AddComponent<MainManager>();
        GameObject audio = make("AudioManager");
        audio.AddComponent<AudioSource>();
        // One group, id 0, with two clips; tests look for "sound: c", which either clip name
        // gives.
        audio.AddComponent<AudioManager>().charterSounds = new List<AudioManager.NhomAmThanh> {
            new AudioManager.NhomAmThanh { clips = new List<AudioClip> { clip("chao"), clip("cuoi") } }
        };
        // Every scene gets its own EffectManager, as loading destroys the previous scene's
        // objects.
        effects();
        // Active in Main, where tests expect the receptionist's saved items to show.
        model<Letan>("Letan", true, "bongtai", "vongco", "giay", "vay", "keptoc", "toc");
    }

    static void buildKhackhang(){
        // Both start hidden; tests expect the scene to show the one the stored type picks.
        KhachNamManager m = make("KhachNamManager").AddComponent<KhachNamManager>();
        m.panelShop = withAnimator("panelShop");
        m.btExitToMenu = withAnimator("btExitToMenu");
        m.btCapture = make("btCapture");
        // Hidden until a finish click shows it.
        m.btCapture.SetActive(false);
        m.nam1 = model<Khackhang>("nam1", false, "toc", "giay", "quanao", "kinh");
        m.nam2 = model<Khackhang>("nam2", false, "toc", "giay", "quanao", "kinh");
        effects();
    }

    static void buildKhackhang2(){
        KhachNuManager m = make("KhachNuManager").AddComponent<KhachNuManager>();
        m.panelShop = withAnimator("panelShop");
        m.btExit = withAnimator("btExit");
        m.btCapture = make("btCapture");
        m.btCapture.SetActive(false);
        string[] slots = { "bongtai", "vongco", "giay", "vay", "keptoc", "toc", "ao", "zip" };
        m.Nu1 = model<KhachNu>("Nu1", false, slots);
        m.Nu2 = model<KhachNu>("Nu2", false, slots);
        effects();
    }

    static void buildLetan(){
        LeTanManager m = make("LeTanManager").AddComponent<LeTanManager>();
        m.PanelShop = withAnimator("PanelShop");
        m.btToMenu = withAnimator("btToMenu");
        m.btCapture = make("btCapture");
        m.btCapture.SetActive(false);
        model<Letan>("Letan", true, "bongtai", "vongco", "giay", "vay", "keptoc", "toc");
        effects();
    }

    static void effects(){
        GameObject g = make("EffectManager");
        // Added first: touchEffect looks the AudioSource up when it plays.
        g.AddComponent<AudioSource>();
        EffectManager e = g.AddComponent<EffectManager>();
        e.touchSound = clip("touch");
        e.effectPrefab = effectPrefab;
    }

    /// <summary>A model with three items a slot, hidden child objects named after slot and index, e.g. vay2.</summary>
    static GameObject model<T>(string name, bool active, params string[] slots) where T : MonoBehaviour, new(){
        GameObject g = make(name);
        T script = g.AddComponent<T>();
        foreach (string slot in slots){
            List<GameObject> items = new List<GameObject>();
            // Names repeat across models (nam1 and nam2 both get toc0), and GameObject.Find
            // returns the first active match, so which model is shown decides whose item a name
            // finds.
            for (int i = 0; i < 3; i++){
                items.Add(make(slot + i));
                // Parented so that hiding g hides its items through activeInHierarchy.
                items[i].transform.parent = g.transform;
                items[i].SetActive(false);
            }
            set(script, slot + "Ids", items);
        }
        // During a build SetActive runs no Awake.
        g.SetActive(active);
        return g;
    }

    static GameObject make(string name, float x = 0, float y = 0){
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }
    static GameObject withAnimator(string name){
        GameObject g = make(name);
        g.AddComponent<Animator>();
        return g;
    }
    static AudioClip clip(string name) => new AudioClip { name = name };
    static void set(object target, string field, object value){
        // If GetField finds no field of that name it gives null and SetValue throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
