using UnityEngine;

/// <summary>
/// The touch sound and the item sparkle, one in every scene.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public static EffectManager instance;
    public AudioClip touchSound;
    public GameObject effectPrefab;

    void Awake(){
        if (instance == null){
            instance = this;
        }
        else if(instance != this){
            Destroy(gameObject);
        }
    }
    public void touchEffect(){
        GetComponent<AudioSource>().PlayOneShot(touchSound);
    }
    public void itemEffect(Vector3 position){
        GameObject effect = Instantiate(effectPrefab, position, Quaternion.identity);
        Destroy(effect, 1f);
    }
}
