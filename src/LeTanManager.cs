/*
 * Finishing hides the shop panel and shows the exit and capture buttons, and exiting loads "Main";
 * other scripts reach this object through instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LeTanManager : MonoBehaviour
{
    public static LeTanManager instance;
    public GameObject PanelShop;
    public GameObject btToMenu;
    public GameObject btCapture;

    void Awake(){
        if(instance == null){
            instance = this;
        }
        else if(instance != this){
            Destroy(gameObject);
        }
        Setup();
    }
    void Setup(){
        
    }
    
    public void clickFinishSeleted(){
        EffectManager.instance.touchEffect();
        PanelShop.GetComponent<Animator>().SetBool("hiden", true);
        btToMenu.GetComponent<Animator>().SetBool("show", true);
        btCapture.SetActive(true);
    }
    /// <summary>
    /// fromScene is not written here, so the main scene's Setup acts on the value stored last.
    /// </summary>
    public void clickToMenu(){
        EffectManager.instance.touchEffect();
        SceneManager.LoadScene("Main");
    }
}
