/*
 * Carries results out of the business layer: an order's price totals, and an operation's result
 * code with an attached object, such as the IDs of the closed orders.
 */
namespace MELRAVEX_DAL.Entity
{
    public class FiyatEnt
    {
        public decimal GenelToplam { get; set; }
        public decimal Toplam { get; set; }
        public decimal OdenenToplam { get; set; }
        public decimal OnaylanmamisIndirimliGenelToplam { get; set; }
        public decimal IndirimliGenelToplam { get; set; }
    }

    public class IslemSonucu
    {
        public int Sonuc { get; set; }
        public object SonucObject { get; set; }
    }
}
