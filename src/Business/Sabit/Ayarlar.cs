namespace VELRILOR.Business.Sabit
{
    /// <summary>
    /// TBL_SISTEM.AYAR_JSON içindeki sistem ayarları
    /// </summary>
    public class Ayarlar
    {
        /// <summary>
        /// M320 kullanıcısı, kendisi de bir VW_MMX_CLIENT JSON'u
        /// </summary>
        public string ERP_PERSONEL { get; set; }
    }
}
