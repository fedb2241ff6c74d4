using UnityEngine;

/// <summary>
/// A customer in the main scene; data.state says where it stands.
/// </summary>
public class NhanVatCho : MonoBehaviour
{
    public NhanvatDB data;

    public void reloadState(){
        switch (data.state){
        case State.XEPHANG:
            transform.position = KhachHangsManager.instance.getHangById(data.hangId);
            // The first in line moves on to the counter.
            if(data.hangId == 0){
                data.state = State.MUAVE;
                reloadState();
            }
            break;
        case State.MUAVE:
            transform.position = KhachHangsManager.instance.getHangById(0);
            KhachHangsManager.instance.setPanel(true);
            break;
        case State.THAYDO:
            transform.position = KhachHangsManager.instance.getPhongById(data.phongId).transform.position;
            break;
        }
    }
    public void loadFromData(){
        reloadState();
    }
    public void gotoRoom(int id){
        data.phongId = id;
        data.state = State.THAYDO;
        reloadState();
    }
    public void resetToMuave(){
        data.state = State.MUAVE;
        reloadState();
    }
}
