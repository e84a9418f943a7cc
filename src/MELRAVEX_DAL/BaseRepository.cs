namespace MELRAVEX_DAL
{
    /// <summary>
    /// Veri katmanının ortak ayarları
    /// </summary>
    public class BaseRepository
    {
        /// <summary>
        /// PostgreSQL bağlantı cümlesi; bu makinedeki sunucuyu gösterir, çağıran program değiştirebilir.
        /// </summary>
        public static string conStr = "Host=127.0.0.1;Port=5432;Database=velrilor;Username=velrilor;Password=velrilor";
    }
}
