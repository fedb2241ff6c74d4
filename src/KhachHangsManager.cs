/*
 * Keeps an ordered queue of NhanVatCho characters in the scene that loads it. On Awake it reads
 * fromScene and either clears the queue saved as JSON in PlayerPrefs or rebuilds it, patching the
 * front entry's state or running the khachRave sequence. Update adds a new character while the
 * swamp flag is set, and the coroutines and updatePositionList set or clear that flag around each
 * step. Index 0 of DsKhachHangs is the character every action works on. saveData writes the list
 * in this order before another scene is loaded, so the Setup branches can rebuild it on return.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class KhachHangsManager : MonoBehaviour
{
    /// <summary>
    /// Reached by other scripts through this field; a second copy destroys its own GameObject in
    /// Awake.
    /// </summary>
    public static KhachHangsManager instance;
    [SerializeField]
    private GameObject buttonPanel;
    /// <summary>
    /// Order matters: insNhanvat and updatePositionList keep each entry's data.hangId equal to its
    /// index here, and every action reads entry 0.
    /// </summary>
    public List<GameObject> DsKhachHangs;
    [SerializeField]
    private Transform[] positions;
    [SerializeField]
    private List<GameObject> nvPrefabs;
    [SerializeField]
    private Transform defalutPos;
    /// <summary>
    /// Indexed by id through getPhongById.
    /// </summary>
    public List<GameObject> vitriRoom;
    /// <summary>
    /// Indexed by the front character's typeId in khachRave, so it needs an entry for every typeId
    /// that can reach the front.
    /// </summary>
    public List<GameObject> khRave;
    public GameObject rave;
    /// <summary>
    /// Gate for spawning in Update: when it is true and fewer than 4 entries are queued, one is
    /// added and the flag stays false for 5 seconds.
    /// </summary>
    private bool swamp = false;

    void Awake(){
        if (instance == null){
            instance =this;
        }
        else if(instance != this){
            Destroy(gameObject);
        }
        Setup();
    }
	public Vector3 getHangById(int id){
		return positions [id].position;
	}
    public GameObject getPhongById(int id){
        return vitriRoom[id];
    }

    void Setup(){
        // The value is written by the scene being left: KhachNamManager and KhachNuManager store 6
        // on finishing and 5 on quitting. GetInt returns 0 when the key was never stored, and 0
        // deletes the saved queue so it starts empty.
        switch (PlayerPrefs.GetInt(GameUtils.fromScene)){
        case 0:
            resetData();
            swamp = true;
            break;
        case 1:
            StartCoroutine(timPhongThaydo());
            break;
        case 2:
            StartCoroutine(resetMuave());
            break;
        case 5:
            StartCoroutine(resetThaydo());
            break;
        case 6:
            loadData();
            StartCoroutine(khachRave());
            break;
        default:
            break;
        } 
    }
    /// <summary>
    /// Rebuilds the saved queue with the front record put into MUAVE, then calls resetToMuave on
    /// the rebuilt front object.
    /// </summary>
    IEnumerator resetMuave(){
        string listKh = PlayerPrefs.GetString(GameUtils.Main_SoluongKhach);
        NVDataCollection collections = JsonUtility.FromJson<NVDataCollection>(listKh);
        // The parsed record is changed before any object is built, so insNhanvatFromData loads the
        // front character straight into this state.
        collections.nhanvats[0].state = State.MUAVE;
        if(collections!=null){
            foreach (NhanvatDB cc in collections.nhanvats){
                insNhanvatFromData(cc);
            }
        }
        swamp = true;
        DsKhachHangs[0].GetComponent<NhanVatCho>().resetToMuave();
        yield return new WaitForSeconds(0.3f);
    }
    /// <summary>
    /// Reached with fromScene 5: the same rebuild, with the front record set to THAYDO.
    /// </summary>
    IEnumerator resetThaydo(){
        string listKh = PlayerPrefs.GetString(GameUtils.Main_SoluongKhach);
        NVDataCollection collections = JsonUtility.FromJson<NVDataCollection>(listKh);
        collections.nhanvats[0].state = State.THAYDO;
        if(collections!=null){
            foreach (NhanvatDB cc in collections.nhanvats){
                insNhanvatFromData(cc);
            }
        }
        swamp = true;
        yield return new WaitForSeconds(0.3f);
    }
    /// <summary>
    /// The same rebuild as resetThaydo, reached with fromScene 1.
    /// </summary>
    IEnumerator timPhongThaydo(){
        string listKh = PlayerPrefs.GetString(GameUtils.Main_SoluongKhach);
        NVDataCollection collections = JsonUtility.FromJson<NVDataCollection>(listKh);
        collections.nhanvats[0].state = State.THAYDO;
        if(collections!=null){
            foreach (NhanvatDB cc in collections.nhanvats){
                insNhanvatFromData(cc);
            }
        }
        swamp = true;
        yield return new WaitForSeconds(0.3f);
    }
    void resetData(){
        PlayerPrefs.DeleteKey(GameUtils.Main_SoluongKhach);
    }
    /// <summary>
    /// Runs for about four seconds in total: hide the front object, wait 1s, show the khRave object
    /// for its typeId, wait 2s, fire the "rave" trigger, wait 1s, then shift the queue.
    /// </summary>
    IEnumerator khachRave(){
        DsKhachHangs[0].SetActive(false);
        yield return new WaitForSeconds(1f);
        // The object is already hidden here, but its component and data can still be read.
        int khachId = DsKhachHangs[0].GetComponent<NhanVatCho>().data.typeId;
        khRave[khachId].SetActive(true);
        yield return new WaitForSeconds(2f);
        rave.GetComponent<Animator>().SetTrigger("rave");
        yield return new WaitForSeconds(1f);
        swamp = false;
        updatePositionList();
    }
    /// <summary>
    /// Drops the front entry and renumbers the rest. Example: with [A, B, C], A is removed, B gets
    /// hangId 0 and C gets hangId 1, each reloads, and B is then set to MUAVE. Index 0 is read
    /// after the removal, so at least two entries must be queued.
    /// </summary>
    void updatePositionList(){
        DsKhachHangs.RemoveAt(0);
        for(int i = 0; i < DsKhachHangs.Count; i++){
            DsKhachHangs[i].GetComponent<NhanVatCho>().data.hangId = i;
            DsKhachHangs[i].GetComponent<NhanVatCho>().reloadState();
        }
        // Set after the loop's reload and reloaded again, so the new front shows MUAVE rather than
        // the state it had in line.
        DsKhachHangs[0].GetComponent<NhanVatCho>().data.state = State.MUAVE;
        DsKhachHangs[0].GetComponent<NhanVatCho>().reloadState();
        swamp = true;
    }

    /// <summary>
    /// Copies every entry's data in queue order into one JSON string under Main_SoluongKhach, which
    /// the Setup branches read back.
    /// </summary>
    void saveData(){
        NVDataCollection collections = new NVDataCollection();
        collections.nhanvats = new List<NhanvatDB>();
        foreach (GameObject cc in DsKhachHangs){
            collections.nhanvats.Add(cc.GetComponent<NhanVatCho>().data);
        }
        string json = JsonUtility.ToJson(collections);
        Debug.Log(json);
        PlayerPrefs.SetString(GameUtils.Main_SoluongKhach, json);
    }
    void loadData(){
        string listKh = PlayerPrefs.GetString(GameUtils.Main_SoluongKhach);
        NVDataCollection collections = JsonUtility.FromJson<NVDataCollection>(listKh);
        if(collections!=null){
            foreach (NhanvatDB cc in collections.nhanvats){
                insNhanvatFromData(cc);
            }
        }
        swamp = true;
    }

	/// <summary>
	/// Saves the queue, then stores the front character's typeId and phongId. KhachNamManager and
	/// KhachNuManager read Phongtap_KhachID to choose which object to show.
	/// </summary>
	public void gotoScenePhongtap(int id){
        saveData();
        PlayerPrefs.SetInt(GameUtils.Phongtap_KhachID, DsKhachHangs[0].GetComponent<NhanVatCho>().data.typeId);
        PlayerPrefs.SetInt(GameUtils.Phongtap_PhongID, DsKhachHangs[0].GetComponent<NhanVatCho>().data.phongId);
        MainManager.instance.goToScenePhontap();
	}
    public void gotoSceneThaydo(){
        saveData();
        // typeIds 0 and 1 load "Khackhang", and 2 and 3 load "Khackhang2"; any other typeId loads
        // nothing here. This method does not write Phongtap_KhachID, so the loaded scene uses the
        // value stored last.
        switch (DsKhachHangs[0].GetComponent<NhanVatCho>().data.typeId)
        {
            case 0:
            case 1:
                SceneManager.LoadScene("Khackhang");
                break;
            case 2:
            case 3:
                SceneManager.LoadScene("Khackhang2");
                break;
            default:
                break;
        }
        // SceneManager.LoadScene completes on the next frame, so this call still runs in the
        // current scene.
        MainManager.instance.goToThaydo();
    }
    /// <summary>
    /// Instantiates the prefab for the record's typeId at defalutPos, parents it here, and appends
    /// it so list order follows the saved JSON. It then hands the record to the object to restore
    /// itself.
    /// </summary>
    public void insNhanvatFromData(NhanvatDB data){
        GameObject newNv = Instantiate(nvPrefabs[data.typeId], defalutPos.position, Quaternion.identity,this.transform);
        DsKhachHangs.Add(newNv);
        newNv.GetComponent<NhanVatCho>().data = data;
        newNv.GetComponent<NhanVatCho>().loadFromData();
    }

    /// <summary>
    /// Appends a fresh entry: after the Add, Count - 1 is its index, so with 2 already queued it
    /// gets hangId 2 and state XEPHANG.
    /// </summary>
    public void insNhanvat(){
        NhanvatDB data = new NhanvatDB();
        GameObject newNv = Instantiate(nvPrefabs[data.typeId], defalutPos.position, Quaternion.identity,this.transform);
        newNv.GetComponent<NhanVatCho>().data = data;
        DsKhachHangs.Add(newNv);
		newNv.GetComponent<NhanVatCho>().data.state = State.XEPHANG;
        newNv.GetComponent<NhanVatCho>().data.hangId = DsKhachHangs.Count -1;
        newNv.GetComponent<NhanVatCho>().reloadState();
    }
    void Update(){
        // Example: with 2 entries after a restore, a third is added on the next frame and a fourth
        // 5 seconds later; nothing more is added while 4 are queued.
        if(swamp && DsKhachHangs.Count < 4){
            swamp = false;
            insNhanvat();
            StartCoroutine(swampIE());
            AudioManager.instance.playCharterSoundRandom(0);
        }
    }

    IEnumerator swampIE(){
        yield return new WaitForSeconds(5);
        swamp = true;
    }

    public void setPanel(bool show){
        buttonPanel.GetComponent<Animator>().SetBool("show", show);
    }

    /// <summary>
    /// Hides the panel and sends the front character to room id.
    /// </summary>
    public void buttonRoomClick(int id){
        EffectManager.instance.touchEffect();
        buttonPanel.GetComponent<Animator>().SetBool("show", false);
        DsKhachHangs[0].GetComponent<NhanVatCho>().gotoRoom(id);
        
    }
}
