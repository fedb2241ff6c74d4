using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where a customer is: in the queue, served at the counter, or changing clothes in a room.
/// </summary>
public enum State
{
    XEPHANG,
    MUAVE,
    THAYDO
}

/// <summary>
/// Saved data of one customer; typeId 0-1 is male, 2-3 female.
/// </summary>
[System.Serializable]
public class NhanvatDB
{
    public int typeId;
    public int hangId;
    public int phongId;
    public State state;

    public NhanvatDB(){
        typeId = Random.Range(0, 4);
    }
}

[System.Serializable]
public class NVDataCollection
{
    public List<NhanvatDB> nhanvats;
}
