/*
 * Shows Nu1 or Nu2, chosen from Phongtap_KhachID, and forwards each item choice to that object's
 * KhachNu component. The two exit methods store ThayDoState and fromScene before loading "Main",
 * which decide whether KhachNu restores or resets and how KhachHangsManager rebuilds its queue.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class KhachNuManager : MonoBehaviour
{
    public GameObject panelShop;
    public GameObject btExit;
    public GameObject btCapture;
    public GameObject Nu1;
    public GameObject Nu2;
    GameObject curNu;
    // Start is called before the first frame update
    void Start()
    {
        // Only 2 and 3 choose a model; any other value leaves curNu null, and the SetActive below
        // then throws.
        switch (PlayerPrefs.GetInt(GameUtils.Phongtap_KhachID)){
            case 2:
                curNu = Nu1;
                break;
            case 3:
                curNu = Nu2;
                break;
            default:
                break;
        }
        curNu.SetActive(true);
    }
    /// <summary>
    /// Every forwarding method acts on curNu, so each one depends on Start having picked an object.
    /// </summary>
    public void updateBongtaiId(int id){
		curNu.GetComponent<KhachNu>().updateBongtaiId(id);
	}
	public void updateVongcoId(int id){
		curNu.GetComponent<KhachNu>().updateVongcoId(id);
	}
	public void updateGiayIds(int id){
		curNu.GetComponent<KhachNu>().updateGiayIds(id);
	}
	public void updateVayIds(int id){
		curNu.GetComponent<KhachNu>().updateVayIds(id);
	}
	public void updateKeptocIds(int id){
		curNu.GetComponent<KhachNu>().updateKeptocIds(id);
	}
	public void updateTocIds(int id){
		curNu.GetComponent<KhachNu>().updateTocIds(id);
	}
	public void updateAoIds(int id){
		curNu.GetComponent<KhachNu>().updateAoIds(id);
	}
	public void updateZipIds(int id){
		curNu.GetComponent<KhachNu>().updateZipIds(id);
	}
    /// <summary>
    /// Hides the shop panel and reveals the exit and capture buttons; no touch effect plays here.
    /// </summary>
    public void clickFinishSeleted(){
        panelShop.GetComponent<Animator>().SetBool("hiden", true);
        btExit.GetComponent<Animator>().SetBool("show", true);
        btCapture.SetActive(true);
    }

    /// <summary>
    /// ThayDoState 1 lets KhachNu restore these items next time, and fromScene 6 starts khachRave
    /// in the main scene. Exceptions from ShowFullNormal are dropped after the load has been
    /// requested.
    /// </summary>
    public void clickToMenu(){
        PlayerPrefs.SetInt(GameUtils.ThayDoState,1);
        PlayerPrefs.SetInt(GameUtils.fromScene,6);
        SceneManager.LoadScene("Main");
        try {
          MyAdvertisement.ShowFullNormal();
        } catch (System.Exception) {
        }   
    }
    /// <summary>
    /// The next KhachNu Start resets to defaults, and fromScene 5 rebuilds the queue with the front
    /// entry in THAYDO.
    /// </summary>
    public void clickToMainNotComplete(){
        PlayerPrefs.SetInt(GameUtils.ThayDoState,0);
        PlayerPrefs.SetInt(GameUtils.fromScene,5);
        SceneManager.LoadScene("Main");
        try {
          MyAdvertisement.ShowFullNormal();
        } catch (System.Exception) {
        }  
    }
}
