/// <summary>
/// PlayerPrefs keys shared by the scenes.
/// </summary>
public class GameUtils
{
    /// <summary>
    /// Each value is its key's own name. Tests expect Main to be told where the player came back
    /// from: 6 after a finished dressing, 5 after an unfinished one.
    /// </summary>
    public const string fromScene = "fromScene";
    /// <summary>
    /// The queue, as NVDataCollection JSON.
    /// </summary>
    public const string Main_SoluongKhach = "Main_SoluongKhach";
    /// <summary>
    /// The served customer's typeId.
    /// </summary>
    public const string Phongtap_KhachID = "Phongtap_KhachID";
    public const string Phongtap_PhongID = "Phongtap_PhongID";
    /// <summary>
    /// 1 after a finished dressing, 0 after an unfinished one; with 1 tests expect a dressing scene
    /// to restore its saved items once.
    /// </summary>
    public const string ThayDoState = "ThayDoState";
    /// <summary>
    /// Item index per slot; tests expect -1 when kinh is taken off.
    /// </summary>
    public const string KhachNam_kinhId = "KhachNam_kinhId";
    public const string KhachNam_giayId = "KhachNam_giayId";
    public const string KhachNam_quanaoId = "KhachNam_quanaoId";
    public const string KhachNam_tocId = "KhachNam_tocId";
    public const string KhachNu_bongtaiId = "KhachNu_bongtaiId";
    public const string KhachNu_vongcoId = "KhachNu_vongcoId";
    public const string KhachNu_giayId = "KhachNu_giayId";
    public const string KhachNu_vayId = "KhachNu_vayId";
    public const string KhachNu_keptocId = "KhachNu_keptocId";
    public const string KhachNu_tocId = "KhachNu_tocId";
    public const string KhachNu_aoId = "KhachNu_aoId";
    public const string KhachNu_zipId = "KhachNu_zipId";
    /// <summary>
    /// 1 when a vay was chosen last, 0 for ao and zip.
    /// </summary>
    public const string KhachNu_VayorZip = "KhachNu_VayorZip";
    public const string Letan_bongtaiId = "Letan_bongtaiId";
    public const string Letan_vongcoId = "Letan_vongcoId";
    public const string Letan_giayId = "Letan_giayId";
    public const string Letan_vayId = "Letan_vayId";
    public const string Letan_keptocId = "Letan_keptocId";
    public const string Letan_tocId = "Letan_tocId";
}
