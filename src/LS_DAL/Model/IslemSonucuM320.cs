namespace LS_DAL.Model
{
    /// <summary>
    /// M320 web api çağrısının sonucu
    /// </summary>
    public class IslemSonucuM320
    {
        public int Sonuc { get; set; }
        public object SonucEx { get; set; }
    }
}
