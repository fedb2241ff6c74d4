using UnityEngine;

/// <summary>
/// Scene changes of the main scene.
/// </summary>
public class MainManager : MonoBehaviour
{
    public static MainManager instance;

    void Awake(){
        if (instance == null){
            instance = this;
        }
        else if(instance != this){
            Destroy(gameObject);
        }
    }
    public void goToScenePhontap(){
        KhachHangsManager.instance.gotoSceneThaydo();
    }
    public void goToThaydo(){
        // An ad failure is ignored so it never stops the scene change.
        try {
            MyAdvertisement.ShowFullNormal();
        } catch (System.Exception) {
        }
    }
}
