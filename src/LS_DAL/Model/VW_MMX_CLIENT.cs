namespace LS_DAL.Model
{
    /// <summary>
    /// M320 web api'ye giriş yapan kullanıcı
    /// </summary>
    public class VW_MMX_CLIENT
    {
        public int ID { get; set; }
        public string SLSMAN_USERNAME { get; set; }
        public string SLSMAN_PASSWORD { get; set; }
    }
}
