/*
 * Carries the card holder, number, expiry, security code and amount to charge, all as unchecked
 * strings.
 */
namespace MELRAVEX_DAL.Entity.SanalPos.KuveytTurk
{
    public class KrediKartiModel
    {
        public string SonKullanim { get; set; }
        public string CekilecekTutarStr { get; set; }
        public string KartSahibi { get; set; }
        public string KartNumarasi { get; set; }
        public string Cvc { get; set; }
    }
}
