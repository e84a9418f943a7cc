namespace LS_DAL.Model
{
    /// <summary>
    /// Akıllı masa oturumlarının listelerinde tutulan kullanıcı
    /// </summary>
    public class WSKullanici
    {
    }
}
