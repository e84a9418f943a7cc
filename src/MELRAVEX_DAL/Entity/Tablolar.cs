/*
 * Row classes for the context's tables, plus the virtual POS credentials; every column except the
 * keys and GUN_SONU is nullable.
 */
using System;

namespace MELRAVEX_DAL.Entity
{
    public class TBL_SIPARIS_BASLIK
    {
        /// <summary>
        /// EF treats ID as the key and expects the database to generate it on insert, writing it
        /// back to the object after Add.
        /// </summary>
        public int ID { get; set; }
        public DateTime? ACILIS_SAATI { get; set; }
        public DateTime? T_ISLEM_TARIHI { get; set; }
        public int? BASLATAN_PERSONEL_ID { get; set; }
        public int? KAYNAK_REF { get; set; }
        public int? KISI_SAYISI { get; set; }
        /// <summary>
        /// The closing tests expect 3 after a close and 5 for a type 4 order.
        /// </summary>
        public byte? SIPARIS_DURUM_ID { get; set; }
        public byte? SIPARIS_TIP { get; set; }
        public DateTime? GUN_TARIHI { get; set; }
        public bool? SENK_YAPILDI { get; set; }
        public int? CARI_ID { get; set; }
        public int? SIPARIS_SAHIBI_CARI_ID { get; set; }
        public string SIPARIS_SAHIBI { get; set; }
        public int? GUNLUK_SIPARIS_NO { get; set; }
        public int? ADRES_ID { get; set; }
        public int? PAKET_ODEME_TIPI { get; set; }
        /// <summary>
        /// Set when the order closes; the tests read it to see which orders closed.
        /// </summary>
        public DateTime? KAPANIS_SAATI { get; set; }
        public DateTime? TASIMA_BITIS_SAATI { get; set; }
        public int? SONLANDIRAN_PERSONEL_ID { get; set; }
        /// <summary>
        /// Lines of 3 x 10 and 2 x 12.50 give TOPLAM 55, and a discount of 5 leaves TOPLAM_ARA and
        /// TOPLAM_GENEL at 50.
        /// </summary>
        public decimal? TOPLAM { get; set; }
        public decimal? TOPLAM_ARA { get; set; }
        public decimal? TOPLAM_IKRAM { get; set; }
        public decimal? TOPLAM_KDV { get; set; }
        public decimal? TOPLAM_ISKONTO { get; set; }
        public decimal? TOPLAM_GENEL { get; set; }
        /// <summary>
        /// When set, closing reports the delivered state for this ID to the delivery platform.
        /// </summary>
        public long? YS_ORDER_ID { get; set; }
        public int? TASIMAYA_VEREN_KULLANICI_ID { get; set; }
        public int? TASIMAYI_ALAN_KURYE_CARI_ID { get; set; }
        public DateTime? TASIMA_BASLAMA_SAATI { get; set; }
    }

    public class TBL_SIPARIS_DETAY
    {
        public int ID { get; set; }
        public int? SIPARIS_ID { get; set; }
        /// <summary>
        /// Quantity is a double while prices are decimal, and fractions such as 0.5 occur.
        /// </summary>
        public double? MIKTAR { get; set; }
        public decimal? BIRIM_FIYAT { get; set; }
        /// <summary>
        /// A line of 3 x 10 with a discount of 6 here closes as TUTAR and NET_TUTAR 24.
        /// </summary>
        public decimal? UYGULANACAK_INDIRIM_TUTARI { get; set; }
        public byte? YAZDIRMA_BILGISI { get; set; }
    }

    /// <summary>
    /// A line can hold several of these rows, as when one of two units was paid earlier and the
    /// close pays the other.
    /// </summary>
    public class TBL_ODEME_DETAY
    {
        public int ID { get; set; }
        public int? SIPARISDETAY_ID { get; set; }
        public int? ODEME_TIP_ID { get; set; }
        public decimal? BIRIM_FIYAT { get; set; }
        public decimal? INDIRIM_ORANI { get; set; }
        public double? ODENEN_MIKTAR { get; set; }
        public decimal? TUTAR { get; set; }
        public decimal? INDIRIM_TUTARI { get; set; }
        public decimal? NET_TUTAR { get; set; }
    }

    public class TBL_MASA
    {
        public int ID { get; set; }
        /// <summary>
        /// 1 is empty, as MasayiBosalt sets it; the tests expect 3 while orders remain on the
        /// table.
        /// </summary>
        public int? DURUM_ID { get; set; }
        public int? DETAY_MEVCUT { get; set; }
        public int? AKTIF_KISI_SAYISI { get; set; }
        public DateTime? ACILIS_ZAMANI { get; set; }
    }

    public class TBL_ADRES
    {
        public int ID { get; set; }
        public int? CARIKART_ID { get; set; }
    }

    public class TBL_KASA
    {
        public int ID { get; set; }
        /// <summary>
        /// A package order with PAKET_ODEME_TIPI 4 pays into the row whose TUR_ID is 4, using that
        /// row's ID as the payment type.
        /// </summary>
        public int? TUR_ID { get; set; }
    }

    public class TBL_GUN_ISLEMLERI
    {
        public int ID { get; set; }
        public DateTime? GUN_TARIHI { get; set; }
        public bool GUN_SONU { get; set; }
    }

    public class TBL_SISTEM
    {
        public int ID { get; set; }
        public string AYAR_JSON { get; set; }
    }

    public class TBL_CARIHAREKET
    {
        public int ID { get; set; }
        public int? CARI_ID { get; set; }
        public short? HAREKET_TIPI { get; set; }
        public decimal? TUTAR { get; set; }
        public string ACIKLAMA { get; set; }
        public int? BELGE_ID { get; set; }
        public int? PERSONEL_ID { get; set; }
        public int? ODEME_TIP_ID { get; set; }
        public int? SIPARIS_ID { get; set; }
        public int? KAYNAK_CARI_ID { get; set; }
        public DateTime? ISLEM_TARIHI { get; set; }
    }

    /// <summary>
    /// Sanal pos kimlik bilgileri; SanalPosOdeme'yi çağıran verir.
    /// </summary>
    public class TBL_SANALPOS_AUTH
    {
        /// <summary>
        /// No DbSet of MELRAVEXEntities uses this class, so EF maps no table for it.
        /// </summary>
        public string CLIENT_CODE { get; set; }
        public string GUID { get; set; }
        public string CLIENT_PHONE_NUMBER { get; set; }
        public string CLIENT_USER_NAME { get; set; }
        public string CLIENT_PASSWORD { get; set; }
    }
}
