/*
 * Plays each job through whole scenes: a test loads scenes from Scenes, runs Engine frames, calls
 * the scripts' public click methods and then checks active objects, Animator values, PlayerPrefs
 * and the captured console output. The constructor resets the static state that each test starts
 * from: it captures Console output, rebuilds the prefabs and scene list, clears PlayerPrefs and
 * seeds Random with 1 so the customers' typeId draws repeat. load queues a scene and runs one
 * frame, whose end builds the scene and runs its Awake and Start; wait then runs frames for a span
 * of game time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game's state is static (PlayerPrefs, singletons, the active scene): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job played as the example program plays it: its scenes, frames of the engine stand-in, and
/// the scripts' public methods where a player clicks.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Debug.Log writes to Console, so lines such as "sound: touch" and "ad: ..." land here for the
    /// checks.
    /// </summary>
    System.IO.StringWriter printed = new System.IO.StringWriter();

    public GameTests(){
        System.Console.SetOut(printed);
        Scenes.register();
        PlayerPrefs.DeleteAll();
        Random.InitState(1);
    }

    static void load(string scene){
        SceneManager.LoadScene(scene);
        Engine.runFrame();
    }
    static void wait(float seconds){
        // Counts deltaTime steps; the 0.01 margin absorbs float drift, so wait(1) runs 10 frames
        // and wait(0.1) exactly one.
        for (float t = 0; t < seconds - 0.01f; t += Time.deltaTime) Engine.runFrame();
    }
    /// <summary>
    /// Find sees only objects active in the hierarchy, so an item under a hidden model counts as
    /// not shown, and a name two models share resolves to the shown model's item.
    /// </summary>
    static bool shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// The object must be active, or Find gives null and this throws.
    /// </summary>
    static bool animator(string name, string value) => GameObject.Find(name).GetComponent<Animator>().GetBool(value);
    static List<NhanvatDB> queue() => KhachHangsManager.instance.DsKhachHangs.Select(k => k.GetComponent<NhanVatCho>().data).ToList();
    /// <summary>
    /// Three customers: the first at the counter (state 1 is MUAVE) with room 2, the other two in
    /// line (state 0) with phongId left out, so 0.
    /// </summary>
    const string savedQueue = "{\"nhanvats\":[{\"typeId\":2,\"hangId\":0,\"phongId\":2,\"state\":1},"
        + "{\"typeId\":0,\"hangId\":1,\"state\":0},{\"typeId\":3,\"hangId\":2,\"state\":0}]}";

    [Fact]
    public void freshGameDropsTheSavedQueueAndSpawnsUpToFour(){
        PlayerPrefs.SetString(GameUtils.Main_SoluongKhach, savedQueue);
        load("Main");
        // No fromScene is stored, so Main is expected to wipe the saved queue rather than restore
        // it.
        Assert.Equal("", PlayerPrefs.GetString(GameUtils.Main_SoluongKhach));
        // After 49 more frames exactly one customer has come.
        wait(4.9f);
        Assert.Single(queue());
        wait(30);
        List<NhanvatDB> q = queue();
        Assert.Equal(4, q.Count);
        // Each customer's hangId equals its place in the list.
        Assert.Equal(new[] { 0, 1, 2, 3 }, q.Select(k => k.hangId));
        Assert.All(q, k => Assert.InRange(k.typeId, 0, 3));
        // With seed 1 the four draws are not all one type.
        Assert.True(q.Select(k => k.typeId).Distinct().Count() > 1);
        // "c" matches either clip, "chao" or "cuoi".
        Assert.Contains("sound: c", printed.ToString());
        Assert.Equal(new[] { State.MUAVE, State.XEPHANG, State.XEPHANG, State.XEPHANG }, q.Select(k => k.state));
        Assert.Equal(GameObject.Find("hang2").transform.position, KhachHangsManager.instance.DsKhachHangs[2].transform.position);
        Assert.True(animator("buttonPanel", "show"));
    }

    [Fact]
    public void roomChoiceSendsTheServedCustomerToTheRoom(){
        load("Main");
        // One frame after loading, the first customer is already at the counter.
        wait(0.1f);
        KhachHangsManager.instance.buttonRoomClick(2);
        Assert.False(animator("buttonPanel", "show"));
        Assert.Equal(State.THAYDO, queue()[0].state);
        Assert.Equal(2, queue()[0].phongId);
        Assert.Equal(GameObject.Find("phong2").transform.position, KhachHangsManager.instance.DsKhachHangs[0].transform.position);
    }

    [Theory]
    [InlineData(1, "Khackhang", "nam2")]
    [InlineData(3, "Khackhang2", "Nu2")]
    public void dressingSceneOfTheServedCustomersType(int type, string scene, string model){
        load("Main");
        wait(0.1f);
        // Overwritten so the served customer's type, not the seeded draw, picks the scene: 1 is
        // male, 3 female.
        queue()[0].typeId = type;
        KhachHangsManager.instance.buttonRoomClick(1);
        KhachHangsManager.instance.gotoScenePhongtap(1);
        // The click only queues the scene; this frame loads it.
        Engine.runFrame();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Contains("ad: ", printed.ToString());
        Assert.True(shown(model));
        Assert.Equal(type, PlayerPrefs.GetInt(GameUtils.Phongtap_KhachID));
        Assert.Equal(1, PlayerPrefs.GetInt(GameUtils.Phongtap_PhongID));
        // Single holds because only the served customer had come; it is saved as changing clothes.
        NhanvatDB saved = JsonUtility.FromJson<NVDataCollection>(PlayerPrefs.GetString(GameUtils.Main_SoluongKhach)).nhanvats.Single();
        Assert.Equal((type, State.THAYDO), (saved.typeId, saved.state));
    }

    [Fact]
    public void finishedCustomerLeavesAndTheQueueMovesUp(){
        load("Main");
        // By now exactly three customers have come, as the check below compares the two after the
        // first.
        wait(10.5f);
        queue()[0].typeId = 0;
        int[] types = queue().Select(k => k.typeId).ToArray();
        KhachHangsManager.instance.gotoScenePhongtap(0);
        Engine.runFrame();
        Object.FindObjectOfType<KhachNamManager>().clickToMain();
        Engine.runFrame();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // On return the served customer is hidden at once, before the queue moves.
        Assert.False(KhachHangsManager.instance.DsKhachHangs[0].activeSelf);
        // After about 4 s khRave0 shows, rave's "rave" value is set, the rest move up one place,
        // hangIds renumber from 0 and the new first is served.
        wait(4.1f);
        Assert.True(shown("khRave0"));
        Assert.True(animator("rave", "rave"));
        List<NhanvatDB> q = queue();
        Assert.Equal(types.Skip(1), q.Take(2).Select(k => k.typeId));
        Assert.Equal(Enumerable.Range(0, q.Count), q.Select(k => k.hangId));
        Assert.Equal(State.MUAVE, q[0].state);
        Assert.True(animator("buttonPanel", "show"));
    }

    [Theory]
    [InlineData(1, State.THAYDO)]
    [InlineData(5, State.THAYDO)]
    [InlineData(2, State.MUAVE)]
    public void returnRestoresTheSavedQueueInOrder(int fromScene, State firstState){
        PlayerPrefs.SetString(GameUtils.Main_SoluongKhach, savedQueue);
        // 1 and 5 keep the first customer in its room; 2 sends it back to the counter.
        PlayerPrefs.SetInt(GameUtils.fromScene, fromScene);
        load("Main");
        Assert.Equal(new[] { 2, 0, 3 }, queue().Select(k => k.typeId));
        Assert.Equal(firstState, queue()[0].state);
        Vector3 place = GameObject.Find(firstState == State.THAYDO ? "phong2" : "hang0").transform.position;
        Assert.Equal(place, KhachHangsManager.instance.DsKhachHangs[0].transform.position);
        Assert.Equal(firstState == State.MUAVE, animator("buttonPanel", "show"));
        // After restoring, new customers keep coming until four are queued.
        wait(1);
        Assert.Equal(4, queue().Count);
    }

    [Fact]
    public void receptionistShowsHerSavedLookAndATapOpensHerScene(){
        // The receptionist's keys are read in Main too, so her vay 2 shows before her own scene
        // opens.
        PlayerPrefs.SetInt(GameUtils.Letan_vayId, 2);
        load("Main");
        Assert.True(shown("vay2"));
        // The same message a tap in the example program sends.
        GameObject.Find("Letan").SendMessage("OnMouseDown");
        Engine.runFrame();
        Assert.Equal("Letan", SceneManager.GetActiveScene().name);
        Assert.True(shown("vay2"));
    }

    [Fact]
    public void maleDressingSavesChoicesAndReturns(){
        PlayerPrefs.SetInt(GameUtils.Phongtap_KhachID, 1);
        load("Khackhang");
        Assert.False(shown("nam1"));
        KhachNamManager m = Object.FindObjectOfType<KhachNamManager>();
        // Cleared so the sound check sees only this click.
        printed.GetStringBuilder().Clear();
        int effects = Engine.objects.Count(g => g.name == "effect(Clone)");
        // Each choice is expected to play the touch sound and add one sparkle; no frame passes, so
        // the sparkle's Destroy after 1 s has not run.
        m.updateBongtaiId(2);
        Assert.Contains("sound: touch", printed.ToString());
        Assert.Equal(effects + 1, Engine.objects.Count(g => g.name == "effect(Clone)"));
        m.updateGiayIds(1);
        m.updateVayIds(2);
        m.updateTocIds(1);
        // On the male model updateBongtaiId drives kinh and updateVayIds drives quanao.
        Assert.All(new[] { "kinh2", "giay1", "quanao2", "toc1" }, item => Assert.True(shown(item)));
        Assert.Equal(2, PlayerPrefs.GetInt(GameUtils.KhachNam_kinhId));
        m.clickFisihSeleted();
        Assert.True(animator("panelShop", "hiden"));
        Assert.True(animator("btExitToMenu", "show"));
        Assert.True(shown("btCapture"));
        m.clickToMain();
        Engine.runFrame();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal((6, 1), (PlayerPrefs.GetInt(GameUtils.fromScene), PlayerPrefs.GetInt(GameUtils.ThayDoState)));
        // Kept for one restore only.
        load("Khackhang");
        // The first reload restores the outfit.
        Assert.True(shown("kinh2") && shown("quanao2"));
        load("Khackhang");
        // The second shows the defaults again: quanao0 and toc0, nothing chosen for kinh or giay.
        Assert.False(shown("kinh2") || shown("giay1"));
        Assert.True(shown("quanao0") && shown("toc0"));
        Object.FindObjectOfType<KhachNamManager>().clickToMainNotComplete();
        // Leaving unfinished writes 5 and 0 at once, with no frame.
        Assert.Equal((5, 0), (PlayerPrefs.GetInt(GameUtils.fromScene), PlayerPrefs.GetInt(GameUtils.ThayDoState)));
    }

    [Fact]
    public void femaleDressingSavesChoicesAndReturns(){
        PlayerPrefs.SetInt(GameUtils.Phongtap_KhachID, 3);
        load("Khackhang2");
        // Type 3 shows Nu2, so Nu1 stays hidden.
        Assert.False(shown("Nu1"));
        KhachNuManager m = Object.FindObjectOfType<KhachNuManager>();
        m.updateBongtaiId(1);
        m.updateVongcoId(2);
        m.updateGiayIds(1);
        m.updateKeptocIds(2);
        m.updateTocIds(1);
        m.updateVayIds(2);
        Assert.All(new[] { "bongtai1", "vongco2", "giay1", "keptoc2", "toc1", "vay2" }, item => Assert.True(shown(item)));
        m.clickFinishSeleted();
        Assert.True(animator("panelShop", "hiden"));
        Assert.True(animator("btExit", "show"));
        Assert.True(shown("btCapture"));
        m.clickToMenu();
        Engine.runFrame();
        Assert.Equal((6, 1), (PlayerPrefs.GetInt(GameUtils.fromScene), PlayerPrefs.GetInt(GameUtils.ThayDoState)));
        load("Khackhang2");
        // Female choices survive one reload the same way.
        Assert.True(shown("vay2") && shown("keptoc2"));
        Object.FindObjectOfType<KhachNuManager>().clickToMainNotComplete();
        Assert.Equal((5, 0), (PlayerPrefs.GetInt(GameUtils.fromScene), PlayerPrefs.GetInt(GameUtils.ThayDoState)));
    }

    [Fact]
    public void vayHidesAoAndZipAndTheOtherWayRound(){
        PlayerPrefs.SetInt(GameUtils.Phongtap_KhachID, 2);
        load("Khackhang2");
        KhachNuManager m = Object.FindObjectOfType<KhachNuManager>();
        m.updateAoIds(1);
        m.updateZipIds(2);
        // Choosing ao and zip hides the default vay0 and stores 0 in VayorZip.
        Assert.True(shown("ao1") && shown("zip2"));
        Assert.False(shown("vay0"));
        Assert.Equal(0, PlayerPrefs.GetInt(GameUtils.KhachNu_VayorZip));
        // The outfit restores the pair chosen last.
        PlayerPrefs.SetInt(GameUtils.ThayDoState, 1);
        // ThayDoState was set to 1 by hand, as a finished dressing sets it, so this reload
        // restores the pair.
        load("Khackhang2");
        Assert.True(shown("ao1") && shown("zip2"));
        Assert.False(shown("vay0"));
        m = Object.FindObjectOfType<KhachNuManager>();
        m.updateVayIds(1);
        Assert.True(shown("vay1"));
        // Choosing a vay hides ao and zip and stores 1.
        Assert.False(shown("ao1") || shown("zip2"));
        Assert.Equal(1, PlayerPrefs.GetInt(GameUtils.KhachNu_VayorZip));
        // Taking the zip off hides the vay too, but VayorZip keeps 1.
        m.updateZipIds(-1);
        Assert.False(shown("vay1"));
        Assert.Equal(1, PlayerPrefs.GetInt(GameUtils.KhachNu_VayorZip));
    }

    [Fact]
    public void minusOneTakesNothingOrEntryZeroAsEachModelSays(){
        // No KhachID is stored, which reads as 0, so nam1 is the shown model and item names
        // resolve to it.
        load("Khackhang");
        KhachNamManager nam = Object.FindObjectOfType<KhachNamManager>();
        nam.updateBongtaiId(1);
        nam.updateBongtaiId(-1);
        nam.updateVayIds(2);
        nam.updateVayIds(-1);
        Assert.False(shown("kinh1"));
        Assert.True(shown("quanao0"));
        // -1 leaves kinh empty and stores -1, but gives quanao its entry 0.
        Assert.Equal((-1, 0), (PlayerPrefs.GetInt(GameUtils.KhachNam_kinhId), PlayerPrefs.GetInt(GameUtils.KhachNam_quanaoId)));

        PlayerPrefs.SetInt(GameUtils.Phongtap_KhachID, 2);
        load("Khackhang2");
        KhachNuManager nu = Object.FindObjectOfType<KhachNuManager>();
        nu.updateAoIds(1);
        // After an ao, -1 on vay falls back to vay0 and stores 0; giay -1 below leaves none.
        nu.updateVayIds(-1);
        nu.updateGiayIds(2);
        nu.updateGiayIds(-1);
        Assert.True(shown("vay0"));
        Assert.False(shown("giay2") || shown("giay0"));
        Assert.Equal(0, PlayerPrefs.GetInt(GameUtils.KhachNu_VayorZip));

        load("Letan");
        Letan letan = Object.FindObjectOfType<Letan>();
        letan.updateGiayIds(2);
        letan.updateGiayIds(-1);
        // The receptionist's giay falls back to entry 0 and stores 0.
        Assert.True(shown("giay0"));
        Assert.Equal(0, PlayerPrefs.GetInt(GameUtils.Letan_giayId));
    }

    [Theory]
    [InlineData("Khackhang", 0, "nam1", "nam2")]
    [InlineData("Khackhang", 7, "nam1", "nam2")]
    [InlineData("Khackhang2", 2, "Nu1", "Nu2")]
    public void storedTypePicksTheModel(string scene, int type, string model, string other){
        // 7, outside 0 to 3, still gives nam1; only 1 picks nam2 here.
        PlayerPrefs.SetInt(GameUtils.Phongtap_KhachID, type);
        load(scene);
        Assert.True(shown(model));
        Assert.False(shown(other));
    }

    [Fact]
    public void receptionistDressingIsSavedAndReturnsWithoutSettingFromScene(){
        PlayerPrefs.SetInt(GameUtils.fromScene, 5);
        load("Letan");
        // With nothing saved, entry 0 of each slot shows.
        Assert.True(shown("toc0") && shown("bongtai0"));
        Letan letan = Object.FindObjectOfType<Letan>();
        letan.updateTocIds(2);
        letan.updateKeptocIds(1);
        LeTanManager m = Object.FindObjectOfType<LeTanManager>();
        m.clickFinishSeleted();
        Assert.True(animator("PanelShop", "hiden"));
        Assert.True(animator("btToMenu", "show"));
        Assert.True(shown("btCapture"));
        m.clickToMenu();
        Engine.runFrame();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // The receptionist's return leaves fromScene as it was.
        Assert.Equal(5, PlayerPrefs.GetInt(GameUtils.fromScene));
        // Her new look shows in Main right away.
        Assert.True(shown("toc2") && shown("keptoc1"));
    }
}
