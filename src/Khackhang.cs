/*
 * Shows one item from each of four lists on this object, storing each chosen index in PlayerPrefs.
 * Start restores the stored indexes once when ThayDoState is 1, then clears that flag; otherwise
 * it applies the defaults. KhachNamManager forwards its choices to these methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class Khackhang : MonoBehaviour
{
    int tocId;
    int giayId;
    int quanaoId;
    int kinhId;
    [SerializeField]
    private List<GameObject> tocIds;
	[SerializeField]
	private List<GameObject> giayIds;
	[SerializeField]
	private List<GameObject> quanaoIds;
	[SerializeField]
	private List<GameObject> kinhIds;

    void Start()
    {
        int state = PlayerPrefs.GetInt(GameUtils.ThayDoState);
        if(state == 1){
            initView();
            PlayerPrefs.SetInt(GameUtils.ThayDoState, 0);
        }
        else{
            resetView();
        }
    }

    void initView(){
        // Only kinhId has a -1 default. The other keys fall back to 0, so a missing giay key shows
        // giay item 0 rather than nothing.
        kinhId = PlayerPrefs.GetInt(GameUtils.KhachNam_kinhId,-1);
        giayId = PlayerPrefs.GetInt(GameUtils.KhachNam_giayId);
        quanaoId = PlayerPrefs.GetInt(GameUtils.KhachNam_quanaoId);
        tocId = PlayerPrefs.GetInt(GameUtils.KhachNam_tocId);
        // updateBongtaiId drives kinhIds and updateVayIds drives quanaoIds, whatever their names
        // suggest.
        updateBongtaiId(kinhId);
		updateGiayIds(giayId);
		updateVayIds(quanaoId);
		updateTocIds(tocId);
    }
    /// <summary>
    /// Defaults: no kinh or giay item, and item 0 of quanao and toc.
    /// </summary>
    public void resetView(){
        updateBongtaiId(-1);
		updateGiayIds(-1);
		updateVayIds(0);
		updateTocIds(0);
    }

    /// <summary>
    /// -1 hides the slot and stores -1. Any other id must index kinhIds and also plays the touch
    /// and item effects at that item.
    /// </summary>
    public void updateBongtaiId(int id){
		foreach (GameObject cc in kinhIds){
			cc.SetActive(false);
		}
		if(id != -1){
			kinhIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNam_kinhId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(kinhIds[id].transform.position);
		}
		else{
            PlayerPrefs.SetInt(GameUtils.KhachNam_kinhId, -1);
		}
	}
	public void updateGiayIds(int id){
		foreach (GameObject cc in giayIds){
			cc.SetActive(false);
		}
		if(id != -1){
			giayIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNam_giayId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(giayIds[id].transform.position);
		}
		else{
            PlayerPrefs.SetInt(GameUtils.KhachNam_giayId, -1);
		}
	}

	/// <summary>
	/// The quanao and toc slots can't be empty: -1 shows and stores item 0 and plays no effect.
	/// </summary>
	public void updateVayIds(int id){
		foreach (GameObject cc in quanaoIds){
			cc.SetActive(false);
		}
		if(id != -1){
			quanaoIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNam_quanaoId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(quanaoIds[id].transform.position);
		}
		else{
            quanaoIds[0].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNam_quanaoId, 0);
		}
	}
	public void updateTocIds(int id){
		foreach (GameObject cc in tocIds){
			cc.SetActive(false);
		}
		if(id != -1){
			tocIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNam_tocId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(tocIds[id].transform.position);
		}
		else{
            tocIds[0].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNam_tocId, 0);
		}
	}
}
