/*
 * Shapes of two database views read through the context, and an unmapped line shape that the price
 * totals also accept.
 */
namespace MELRAVEX_DAL.Entity
{
    /// <summary>
    /// Kapanmamış sipariş başlıkları (KAPANIS_SAATI boş)
    /// </summary>
    public class VW_SIPARIS_BASLIK_AKTIF
    {
        public int ID { get; set; }
        public int? KAYNAK_REF { get; set; }
        public byte? SIPARIS_TIP { get; set; }
        public byte? SIPARIS_DURUM_ID { get; set; }
    }

    /// <summary>
    /// Siparişin her satırı, ödenmiş miktarıyla (ödenmemişse 0)
    /// </summary>
    public class VW_SIPARIS_DETAY
    {
        public int ID { get; set; }
        public int? SIPARIS_ID { get; set; }
        public double? MIKTAR { get; set; }
        public decimal? BIRIM_FIYAT { get; set; }
        public decimal? UYGULANACAK_INDIRIM_TUTARI { get; set; }
        public double ODENEN_MIKTAR { get; set; }
    }

    /// <summary>
    /// Not mapped by MELRAVEXEntities; the tests fill it in memory, and FiyatHesapla totals it like
    /// VW_SIPARIS_DETAY, so 3 x 12.50 less 1 paid gives 25.
    /// </summary>
    public class VW_SIPARIS_DETAY_TEMP
    {
        public decimal? BIRIM_FIYAT { get; set; }
        public double? MIKTAR { get; set; }
        public double ODENEN_MIKTAR { get; set; }
    }
}
