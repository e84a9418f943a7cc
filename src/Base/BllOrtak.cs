/*
 * Computes price totals for order lines. The three-argument FiyatHesapla prices one line from its
 * unit price, quantity and already-paid quantity. The two list overloads call it for each row and
 * add every field of its result into one running FiyatEnt. The list overloads differ only in the
 * row type they read, so a change to the per-line rule reaches both through the single-line
 * method.
 */
using MELRAVEX_DAL;
using MELRAVEX_DAL.Entity;
using System.Collections.Generic;

namespace VELRILOR.Base
{
    /// <summary>
    /// BLL nin kendi içerisinde kullanacağı ortak fonksiyonlar için kullanılır
    /// </summary>
    public class BllOrtak
    {
        /// <summary>
        /// Birim fiyat ve miktar üzerinden toplam fiyatları hesaplar
        /// </summary>
        /// <param name="birimFiyat"></param>
        /// <param name="miktar"></param>
        /// <param name="odenenMiktar"></param>
        /// <returns></returns>
        public FiyatEnt FiyatHesapla(decimal birimFiyat, double miktar, double odenenMiktar)
        {
            var sonuc = new FiyatEnt();

            decimal indirim = 0;

            // The double quantities reach decimal through their string form. With birimFiyat
            // 12.50, miktar 3 and odenenMiktar 1, toplam is 37.50, odenenToplam is 12.50 and
            // genelToplam is 25.00, the amount still unpaid.
            var toplam = birimFiyat * decimal.Parse(miktar.ToString());
            var odenenToplam = birimFiyat * decimal.Parse(odenenMiktar.ToString());
            var genelToplam = toplam - odenenToplam;


            sonuc.GenelToplam = genelToplam;
            sonuc.Toplam = toplam;
            sonuc.OdenenToplam = odenenToplam;

            // Because indirim stays 0 here, OnaylanmamisIndirimliGenelToplam and
            // IndirimliGenelToplam both come out equal to GenelToplam.
            sonuc.OnaylanmamisIndirimliGenelToplam = sonuc.GenelToplam - indirim;
            sonuc.IndirimliGenelToplam = sonuc.GenelToplam;

            return sonuc;
        }

        /// <summary>
        /// Sipariş detaylarından toplam fiyatları hesaplar
        /// </summary>
        /// <param name="siparisDetaylari"></param>
        /// <returns></returns>
        public FiyatEnt FiyatHesapla(List<VW_SIPARIS_DETAY> siparisDetaylari)
        {
            var sonuc = new FiyatEnt();
            // Each row's five totals are added field by field; an empty list returns the newly
            // constructed FiyatEnt with nothing added.
            foreach (var item in siparisDetaylari)
            {
                var itemToplam = FiyatHesapla((decimal)item.BIRIM_FIYAT, (double)item.MIKTAR, item.ODENEN_MIKTAR);
                sonuc.GenelToplam = sonuc.GenelToplam + itemToplam.GenelToplam;
                sonuc.Toplam = sonuc.Toplam + itemToplam.Toplam;
                sonuc.OdenenToplam = sonuc.OdenenToplam + itemToplam.OdenenToplam;
                sonuc.OnaylanmamisIndirimliGenelToplam = sonuc.OnaylanmamisIndirimliGenelToplam + itemToplam.OnaylanmamisIndirimliGenelToplam;
                sonuc.IndirimliGenelToplam = sonuc.IndirimliGenelToplam + itemToplam.IndirimliGenelToplam;
            }
            return sonuc;
        }

        /// <summary>
        /// Sipariş detaylarından toplam fiyatları hesaplar
        /// </summary>
        /// <param name="siparisDetaylariTemp"></param>
        /// <returns></returns>
        public FiyatEnt FiyatHesapla(List<VW_SIPARIS_DETAY_TEMP> siparisDetaylariTemp)
        {
            var sonuc = new FiyatEnt();
            // Same accumulation as the VW_SIPARIS_DETAY overload, applied to the temporary detail
            // rows; the two loops must add the same fields for their totals to agree.
            foreach (var item in siparisDetaylariTemp)
            {
                var itemToplam = FiyatHesapla((decimal)item.BIRIM_FIYAT, (double)item.MIKTAR, item.ODENEN_MIKTAR);
                sonuc.GenelToplam = sonuc.GenelToplam + itemToplam.GenelToplam;
                sonuc.Toplam = sonuc.Toplam + itemToplam.Toplam;
                sonuc.OdenenToplam = sonuc.OdenenToplam + itemToplam.OdenenToplam;
                sonuc.OnaylanmamisIndirimliGenelToplam = sonuc.OnaylanmamisIndirimliGenelToplam + itemToplam.OnaylanmamisIndirimliGenelToplam;
                sonuc.IndirimliGenelToplam = sonuc.IndirimliGenelToplam + itemToplam.IndirimliGenelToplam;
            }
            return sonuc;
        }
    }
}
