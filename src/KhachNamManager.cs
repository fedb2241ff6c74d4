/*
 * Shows one of two objects, nam1 or nam2, chosen from Phongtap_KhachID, and forwards each item
 * choice to that object's Khackhang component. Its exit methods store ThayDoState and fromScene
 * before loading "Main"; the stored values decide how Khackhang and KhachHangsManager set up next
 * time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class KhachNamManager : MonoBehaviour
{
    public GameObject btExitToMenu;
    public GameObject panelShop;
    public GameObject btCapture;
    public GameObject nam1;
    public GameObject nam2;
    GameObject curNam;
    // Start is called before the first frame update
    void Start()
    {
        // Only 1 selects nam2; 0 and every other value use nam1.
        switch (PlayerPrefs.GetInt(GameUtils.Phongtap_KhachID)){
            case 0:
                curNam = nam1;
                break;
            case 1:
                curNam = nam2;
                break;
            default:
                curNam = nam1;
                break;
        }
        curNam.SetActive(true);
    }
    public void updateBongtaiId(int id){
		curNam.GetComponent<Khackhang>().updateBongtaiId(id);
	}
	public void updateGiayIds(int id){
		curNam.GetComponent<Khackhang>().updateGiayIds(id);
	}
	public void updateVayIds(int id){
		curNam.GetComponent<Khackhang>().updateVayIds(id);
	}
	public void updateTocIds(int id){
		curNam.GetComponent<Khackhang>().updateTocIds(id);
	}

    public void clickFisihSeleted(){
        EffectManager.instance.touchEffect();
        panelShop.GetComponent<Animator>().SetBool("hiden", true);
        btExitToMenu.GetComponent<Animator>().SetBool("show", true);
        btCapture.SetActive(true);
    }

    /// <summary>
    /// ThayDoState 1 makes Khackhang restore the stored items on its next Start. fromScene 6 makes
    /// KhachHangsManager load the queue and run khachRave.
    /// </summary>
    public void clickToMain(){
        EffectManager.instance.touchEffect();
        PlayerPrefs.SetInt(GameUtils.ThayDoState,1);
        PlayerPrefs.SetInt(GameUtils.fromScene,6);
        SceneManager.LoadScene("Main");
        // Any exception from this call is caught and dropped; the scene load has already been
        // requested.
        try {
          MyAdvertisement.ShowFullNormal();
        } catch (System.Exception) {
        }   
    }
    /// <summary>
    /// ThayDoState 0 makes Khackhang show its defaults next time. fromScene 5 rebuilds the queue
    /// with the front entry in THAYDO.
    /// </summary>
    public void clickToMainNotComplete(){
        EffectManager.instance.touchEffect();
        PlayerPrefs.SetInt(GameUtils.ThayDoState,0);
        PlayerPrefs.SetInt(GameUtils.fromScene,5);
        SceneManager.LoadScene("Main");
        try {
          MyAdvertisement.ShowFullNormal();
        } catch (System.Exception) {
        }  
    }
}
