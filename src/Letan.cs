/*
 * Shows one item from each of six lists on this object and stores each chosen index in
 * PlayerPrefs. Start always restores the stored indexes, with no ThayDoState check. Clicking the
 * object loads the "Letan" scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Letan : MonoBehaviour
{
    int bongtaiId;
    int vongcoId;
    int giayId;
    int vayId;
    int keptocId;
    int tocId;
    [SerializeField]
    private List<GameObject> bongtaiIds;
	[SerializeField]
	private List<GameObject> vongcoIds;
	[SerializeField]
	private List<GameObject> giayIds;
	[SerializeField]
	private List<GameObject> vayIds;
	[SerializeField]
	private List<GameObject> keptocIds;
	[SerializeField]
	private List<GameObject> tocIds;

    void Start(){
        initView();
    }

    void initView(){
        // Missing keys read as 0, so the first run shows item 0 in every slot.
        bongtaiId = PlayerPrefs.GetInt(GameUtils.Letan_bongtaiId);
        vongcoId = PlayerPrefs.GetInt(GameUtils.Letan_vongcoId);
        giayId = PlayerPrefs.GetInt(GameUtils.Letan_giayId);
        vayId = PlayerPrefs.GetInt(GameUtils.Letan_vayId);
        keptocId = PlayerPrefs.GetInt(GameUtils.Letan_keptocId);
        tocId = PlayerPrefs.GetInt(GameUtils.Letan_tocId);
        // Each stored index is never -1 once written here, so every restore call plays the touch
        // and item effects: six of each on every Start.
        updateBongtaiId(bongtaiId);
        updateVongcoId(vongcoId);
        updateGiayIds(giayId);
        updateVayIds(vayId);
        updateKeptocIds(keptocId);
        updateTocIds(tocId);
    }

    /// <summary>
    /// Every slot here is mandatory: -1 shows and stores item 0 instead of hiding the slot. The
    /// same fallback applies in all six methods.
    /// </summary>
    public void updateBongtaiId(int id){
		foreach (GameObject cc in bongtaiIds){
			cc.SetActive(false);
		}
		if(id != -1){
			bongtaiIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.Letan_bongtaiId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(bongtaiIds[id].transform.position);
		}
		else{
            bongtaiIds[0].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.Letan_bongtaiId, 0);
		}
	}
	public void updateVongcoId(int id){
		foreach (GameObject cc in vongcoIds){
			cc.SetActive(false);
		}
		if(id != -1){
			vongcoIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.Letan_vongcoId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(vongcoIds[id].transform.position);
		}
		else{
            vongcoIds[0].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.Letan_vongcoId, 0);
		}
	}

	public void updateGiayIds(int id){
		foreach (GameObject cc in giayIds){
			cc.SetActive(false);
		}
		if(id != -1){
			giayIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.Letan_giayId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(giayIds[id].transform.position);
		}
		else{
            giayIds[0].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.Letan_giayId, 0);
		}
	}
	public void updateVayIds(int id){
		foreach (GameObject cc in vayIds){
			cc.SetActive(false);
		}
		if(id != -1){
			vayIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.Letan_vayId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(vayIds[id].transform.position);
		}
		else{
            vayIds[0].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.Letan_vayId, 0);
		}
	}
	public void updateKeptocIds(int id){
		foreach (GameObject cc in keptocIds){
			cc.SetActive(false);
		}
		if(id != -1){
			keptocIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.Letan_keptocId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(keptocIds[id].transform.position);
		}
		else{
            keptocIds[0].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.Letan_keptocId, 0);
		}
	}
	public void updateTocIds(int id){
		foreach (GameObject cc in tocIds){
			cc.SetActive(false);
		}
		if(id != -1){
			tocIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.Letan_tocId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(tocIds[id].transform.position);
		}
		else{
            tocIds[0].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.Letan_tocId, 0);
		}
	}
    /// <summary>
    /// Unity calls this when the object's collider is clicked. It loads "Letan", then calls
    /// MyAdvertisement.ShowFullNormal and drops any exception that call throws.
    /// </summary>
    private void OnMouseDown()
    {
        EffectManager.instance.touchEffect();
        SceneManager.LoadScene("Letan");
        try {
            MyAdvertisement.ShowFullNormal();
        } catch (System.Exception) {
        }   
    }
}
