/*
 * Shows one item per slot on this object, where each slot is a list of GameObjects. Every update
 * method hides its whole slot, shows the chosen index and writes it to PlayerPrefs, so the stored
 * keys follow what is shown. Start either restores those keys, when ThayDoState is 1, or applies
 * the defaults. vay excludes ao and zip, and the stored VayorZip flag records which of the two
 * groups initView rebuilds.
 */
using System.Collections.Generic;
using UnityEngine;

public class KhachNu : MonoBehaviour
{
    int bongtaiId;
    int vongcoId;
    int giayId;
    int vayId;
    int keptocId;
    int tocId;
    int aoId;
    int zipId;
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
	[SerializeField]
	private List<GameObject> aoIds;
	[SerializeField]
	private List<GameObject> zipIds;
    bool vayOrZip;

    void Start()
    {
        // The flag is used once: it is set back to 0 after a restore, so the next load resets
        // unless a manager stores 1 again.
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
        // Missing keys give -1, meaning nothing shown. The exceptions are tocId, which defaults to
        // 0, and the flag, which defaults to the ao and zip group.
        bongtaiId = PlayerPrefs.GetInt(GameUtils.KhachNu_bongtaiId,-1);
        vongcoId = PlayerPrefs.GetInt(GameUtils.KhachNu_vongcoId,-1);
        giayId = PlayerPrefs.GetInt(GameUtils.KhachNu_giayId,-1);
        vayId = PlayerPrefs.GetInt(GameUtils.KhachNu_vayId,-1);
        keptocId = PlayerPrefs.GetInt(GameUtils.KhachNu_keptocId,-1);
        tocId = PlayerPrefs.GetInt(GameUtils.KhachNu_tocId,0);
        aoId = PlayerPrefs.GetInt(GameUtils.KhachNu_aoId,-1);
        zipId = PlayerPrefs.GetInt(GameUtils.KhachNu_zipId,-1);
        int vayorzip = PlayerPrefs.GetInt(GameUtils.KhachNu_VayorZip,0);
        updateBongtaiId(bongtaiId);
		updateVongcoId(vongcoId);
		updateGiayIds(giayId);
		updateKeptocIds(keptocId);
		updateTocIds(tocId);
        // Only one group is rebuilt: vay when the flag is 1, otherwise ao and zip. The other
        // group's ids stay stored but are not shown.
        if(vayorzip == 1){
            updateVayIds(vayId);
        }
        else{
            updateAoIds(aoId);
		    updateZipIds(zipId);
        }
    }
    /// <summary>
    /// Order matters: updateAoIds and updateZipIds hide every vay item, so updateVayIds(0) must run
    /// last to keep vay 0 visible. It also sets the flag to 1.
    /// </summary>
    public void resetView(){
        updateBongtaiId(-1);
		updateVongcoId(-1);
		updateGiayIds(-1);
		updateKeptocIds(-1);
        updateTocIds(0);
        updateAoIds(-1);
		updateZipIds(-1);
        updateVayIds(0);
    }

    /// <summary>
    /// Same pattern as the other slots: -1 hides everything and stores -1, and any other id must be
    /// a valid index. The touch and item effects also play when initView restores a stored item.
    /// </summary>
    public void updateBongtaiId(int id){
		foreach (GameObject cc in bongtaiIds){
			cc.SetActive(false);
		}
		if(id != -1){
			bongtaiIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNu_bongtaiId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(bongtaiIds[id].transform.position);
		}
		else{
            PlayerPrefs.SetInt(GameUtils.KhachNu_bongtaiId, -1);
		}
	}
	public void updateVongcoId(int id){
		foreach (GameObject cc in vongcoIds){
			cc.SetActive(false);
		}
		if(id != -1){
			vongcoIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNu_vongcoId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(vongcoIds[id].transform.position);
		}
		else{
            PlayerPrefs.SetInt(GameUtils.KhachNu_vongcoId, -1);
		}
	}

	public void updateGiayIds(int id){
		foreach (GameObject cc in giayIds){
			cc.SetActive(false);
		}
		if(id != -1){
			giayIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNu_giayId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(giayIds[id].transform.position);
		}
		else{
            PlayerPrefs.SetInt(GameUtils.KhachNu_giayId, -1);
		}
	}
	/// <summary>
	/// Hides all vay, ao and zip items first, so the two groups never show together. -1 falls back
	/// to vay 0 and leaves the flag as it was, whereas a real choice sets it to 1.
	/// </summary>
	public void updateVayIds(int id){
		foreach (GameObject cc in vayIds){
			cc.SetActive(false);
		}
		foreach (GameObject cc in aoIds){
			cc.SetActive(false);
		}
		foreach (GameObject cc in zipIds){
			cc.SetActive(false);
		}
		if(id != -1){
			vayIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNu_vayId, id);
            PlayerPrefs.SetInt(GameUtils.KhachNu_VayorZip, 1);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(vayIds[id].transform.position);
		}
		else{
            vayIds[0].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNu_vayId, 0);
		}
	}
	public void updateKeptocIds(int id){
		foreach (GameObject cc in keptocIds){
			cc.SetActive(false);
		}
		if(id != -1){
			keptocIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNu_keptocId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(keptocIds[id].transform.position);
		}
		else{
            PlayerPrefs.SetInt(GameUtils.KhachNu_keptocId, -1);
		}
	}
	/// <summary>
	/// This slot can't be empty: -1 shows and stores item 0 without playing effects.
	/// </summary>
	public void updateTocIds(int id){
		foreach (GameObject cc in tocIds){
			cc.SetActive(false);
		}
		if(id != -1){
			tocIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNu_tocId, id);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(tocIds[id].transform.position);
		}
		else{
            tocIds[0].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNu_tocId, 0);
		}
	}
	/// <summary>
	/// Hides every vay item, and a real choice sets the flag to 0. -1 only clears ao and leaves the
	/// flag unchanged.
	/// </summary>
	public void updateAoIds(int id){
		foreach (GameObject cc in aoIds){
			cc.SetActive(false);
		}
        foreach (GameObject cc in vayIds){
            cc.SetActive(false);
        }
		if(id != -1){
			aoIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNu_aoId, id);
            PlayerPrefs.SetInt(GameUtils.KhachNu_VayorZip, 0);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(aoIds[id].transform.position);
		}
		else{
            PlayerPrefs.SetInt(GameUtils.KhachNu_aoId, -1);
		}
	}
	/// <summary>
	/// Same rule as updateAoIds: any zip choice switches the stored group to ao and zip.
	/// </summary>
	public void updateZipIds(int id){
		foreach (GameObject cc in zipIds){
			cc.SetActive(false);
		}
        foreach (GameObject cc in vayIds){
            cc.SetActive(false);
        }
		if(id != -1){
			zipIds[id].SetActive(true);
            PlayerPrefs.SetInt(GameUtils.KhachNu_zipId, id);
            PlayerPrefs.SetInt(GameUtils.KhachNu_VayorZip, 0);
            EffectManager.instance.touchEffect();
            EffectManager.instance.itemEffect(zipIds[id].transform.position);
		}
		else{
            PlayerPrefs.SetInt(GameUtils.KhachNu_zipId, -1);
		}
	}
}
