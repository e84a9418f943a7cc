/*
 * Creates, closes and hands over order headers (TBL_SIPARIS_BASLIK). SiparisOlustur opens an order
 * for the current business day and gives it the next daily number. When the order's type is 1, it
 * also marks the TBL_MASA row given by kaynakRef as occupied. HesabiKapat and HesabiKapatPerakende
 * are the entry points for closing: each writes one TBL_ODEME_DETAY row for every line with an
 * unpaid quantity, stores the totals, sets a closed status and may empty the table.
 * KuryeyeSiparisAktar only stamps the courier handover. The class keeps no state of its own; every
 * step builds new BLL objects or contexts, and each per-order or per-table operation runs in its
 * own TransactionScope.
 */
using VELRILOR.View;
using MELRAVEX_DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using EntityFramework.Utilities;
using VELRILOR.YS_Entegrasyon;
using MELRAVEX_DAL.Entity;
using VELRILOR.Business.YemekSepeti;

namespace VELRILOR.Business
{
    /// <summary>
    /// Add, Update and GetAll come from BllBaseAbstract for TBL_SIPARIS_BASLIK; the other BLL
    /// classes used here are created fresh for each call.
    /// </summary>
    public class BLL_SIPARIS_BASLIK : BllBaseAbstract<TBL_SIPARIS_BASLIK>
    {
        /// <summary>
        /// Builds and saves a new header only while the day record says GUN_SONU is false. In every
        /// case it then reads the row back through the active-orders view by the header's ID. When
        /// the day is closed, nothing is saved, and that lookup runs with the ID of an unsaved
        /// header.
        /// </summary>
        public VW_SIPARIS_BASLIK_AKTIF SiparisOlustur(int kaynakRef, byte siparisTip, int kisiSayisi, int olusturanPersonel, int cariID,string siparisSahibi)
        {
            TBL_SIPARIS_BASLIK siparisBaslik = new TBL_SIPARIS_BASLIK();
            // Uses the first TBL_GUN_ISLEMLERI row with no ordering, so at least one row must
            // exist; a missing row fails on the next line.
            TBL_GUN_ISLEMLERI gunIslem = new BLL_GUN_ISLEMLERI().GetAll().FirstOrDefault();
            if (gunIslem.GUN_SONU == false)
            {
                int adresID = -1;
                siparisBaslik.ACILIS_SAATI = DateTime.Now;
                siparisBaslik.T_ISLEM_TARIHI = DateTime.Now;
                siparisBaslik.BASLATAN_PERSONEL_ID = olusturanPersonel;
                siparisBaslik.KAYNAK_REF = kaynakRef;
                siparisBaslik.KISI_SAYISI = kisiSayisi;
                // New orders start at status 1. Closing later sets 3 or 5, and the table-close
                // logic filters on statuses 1 and 2.
                siparisBaslik.SIPARIS_DURUM_ID = 1;
                siparisBaslik.SIPARIS_TIP = siparisTip;
                // The business day comes from the day record, not the clock, so orders made after
                // midnight before day-end stay on the same GUN_TARIHI. The daily-number query
                // below groups by this value.
                siparisBaslik.GUN_TARIHI = gunIslem.GUN_TARIHI;
                siparisBaslik.SENK_YAPILDI = false;
                siparisBaslik.CARI_ID = cariID;
                siparisBaslik.SIPARIS_SAHIBI_CARI_ID = cariID;
                siparisBaslik.SIPARIS_SAHIBI = siparisSahibi;


                //Hedef : Gunluk Siparis Nosunun siparisleri dogru siralaması ve sifirlanma sorunu cozulmesi.
                using MELRAVEXEntities db = new MELRAVEXEntities(BaseRepository.conStr);
                // The daily number continues from the highest-ID order of the same business day.
                // For example, if the last order has 7, the new one gets 8. With no order yet that
                // day it starts at 1. A last order with a null number counts as 0, so the new one
                // gets 1.
                TBL_SIPARIS_BASLIK lastOrder = db.TBL_SIPARIS_BASLIK.Where(a => a.GUN_TARIHI == gunIslem.GUN_TARIHI).OrderByDescending(a=>a.ID).FirstOrDefault();
                if (lastOrder == null)
                {
                    siparisBaslik.GUNLUK_SIPARIS_NO = 1; 
                }
                else
                {
                    if (lastOrder.GUNLUK_SIPARIS_NO == null)
                        lastOrder.GUNLUK_SIPARIS_NO = 0;
                    siparisBaslik.GUNLUK_SIPARIS_NO = lastOrder.GUNLUK_SIPARIS_NO + 1;

                }
               

                // Takes the first address of this cari; without one, ADRES_ID is stored as -1.
                TBL_ADRES adres = new BLL_ADRES().GetAll(a => a.CARIKART_ID == cariID).FirstOrDefault();
                if (adres != null)
                {
                    adresID = adres.ID;
                }
                siparisBaslik.ADRES_ID = adresID;

                // The table is only touched after the header insert reports success. For type 1
                // orders, kaynakRef must be an existing TBL_MASA ID, because the lookup result is
                // used without a null check.
                if (Add(siparisBaslik))
                {
                    if (siparisTip == 1)
                    {
                        TBL_MASA masa = new BLL_MASA().GetAll(a => a.ID == kaynakRef).FirstOrDefault();
                        masa.DURUM_ID = 3;
                        masa.DETAY_MEVCUT = 0;
                        masa.AKTIF_KISI_SAYISI = kisiSayisi;
                        masa.ACILIS_ZAMANI = DateTime.Now;
                        new BLL_MASA().Update(masa);
                    }
                }
            }
            // Reading through the view gives the caller the view's columns rather than the bare
            // table entity; this relies on Add having filled siparisBaslik.ID.
            VW_SIPARIS_BASLIK_AKTIF sipBas = new View.BLL_VIEW_AKTIF_SIPARISLER().GetAll(a => a.ID == siparisBaslik.ID).FirstOrDefault();

            return sipBas;
        }

        /// <summary>
        /// Closes one order: one payment row per line with an unpaid quantity, order totals, final
        /// status, an optional account movement, and type-specific follow-ups. When called from
        /// HesabiKapatMasaBazli, this default-option scope joins the caller's ambient transaction,
        /// so nothing commits until the table-level scope completes.
        /// </summary>
        public void HesabiKapatSiparisBazli(int islemiYapanKullaniciID, int odemeTipi, int siparisID, decimal toplamIskonto, int cariID,int Kaynak_Cari)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                using MELRAVEXEntities db = new MELRAVEXEntities(BaseRepository.conStr);
                // toplamSiparisKDVTutari is never added to, so TOPLAM_KDV is stored as 0 and
                // TOPLAM_GENEL equals TOPLAM_ARA.
                decimal toplamSiparisTutari = 0;
                decimal toplamAraTutar = 0;
                decimal toplamSiparisKDVTutari = 0;
                decimal toplamGenelTutar = 0;
                decimal toplamSiparisTutariKDVli = 0;

                List<TBL_ODEME_DETAY> od = new List<TBL_ODEME_DETAY>();
                TBL_SIPARIS_BASLIK aktifSiparis = new BLL_SIPARIS_BASLIK().GetAll(a => a.ID == siparisID).FirstOrDefault();
                List<VW_SIPARIS_DETAY> detaylar = new View.BLL_VIEW_SIPARIS_DETAY().AktifSiparisDetayViewBySiparisID(siparisID);

                // For package payment type 4, the payment type passed in is replaced by the ID of
                // the first TBL_KASA with TUR_ID 4, when such a row exists.
                if (aktifSiparis.PAKET_ODEME_TIPI == 4)
                {
                    TBL_KASA kasa = new BLL_KASA().GetAll(a => a.TUR_ID == 4).FirstOrDefault();
                    if (kasa != null)
                        odemeTipi = kasa.ID;
                }

                decimal toplamcariHareketKDVli = detaylar.Sum(a => decimal.Parse((a.MIKTAR - a.ODENEN_MIKTAR).ToString()) * a.BIRIM_FIYAT.Value);

                // Each payment row covers only what is still unpaid on its line (MIKTAR minus
                // ODENEN_MIKTAR). MIKTAR is a double and goes through its string form to become a
                // decimal, rounded to 6 places.
                foreach (VW_SIPARIS_DETAY detay in detaylar)
                {
                    TBL_ODEME_DETAY o = new TBL_ODEME_DETAY();
                    o.BIRIM_FIYAT = detay.BIRIM_FIYAT;
                    o.INDIRIM_ORANI = 0;
                    o.ODEME_TIP_ID = odemeTipi;
                    o.ODENEN_MIKTAR = detay.MIKTAR - detay.ODENEN_MIKTAR;
                    o.SIPARISDETAY_ID = detay.ID;
                   
                    // A line discount is spread over the full ordered quantity, then applied to
                    // the remaining quantity. For example, with price 10, MIKTAR 4, 1 already paid
                    // and a discount of 8, the unit price becomes 10 - 8/4 = 8, and the remaining
                    // 3 give a TUTAR of 24.
                    if (detay.UYGULANACAK_INDIRIM_TUTARI != null)
                    {
                        decimal? indirimliBirimFiyat = o.BIRIM_FIYAT - ((decimal)detay.UYGULANACAK_INDIRIM_TUTARI / decimal.Parse(detay.MIKTAR.ToString()));
                        decimal odenenMiktar = Math.Round(decimal.Parse(o.ODENEN_MIKTAR.ToString()), 6);
                        o.TUTAR = indirimliBirimFiyat * odenenMiktar;


                    }
                    else
                    {
                        decimal odenenMiktar = Math.Round(decimal.Parse(o.ODENEN_MIKTAR.ToString()), 6);
                        o.TUTAR = o.BIRIM_FIYAT * odenenMiktar;

                    }

                    if(detay.UYGULANACAK_INDIRIM_TUTARI!=null)
                        o.INDIRIM_TUTARI = detay.UYGULANACAK_INDIRIM_TUTARI;
                    else
                        o.INDIRIM_TUTARI = 0;
                    // The discount is already inside TUTAR in this method, so NET_TUTAR equals
                    // TUTAR; INDIRIM_TUTARI only records the discount amount.
                    o.NET_TUTAR = o.TUTAR;
                    // Fully paid lines get no payment row, but they still add to
                    // toplamSiparisTutari below.
                    if (o.ODENEN_MIKTAR > 0)
                        od.Add(o);

                    // The order total uses the full ordered quantity at the undiscounted price,
                    // regardless of earlier payments. The line in the example above adds 40.
                    decimal birimFiyat = detay.BIRIM_FIYAT.Value;
                    double miktar = detay.MIKTAR.Value;
                    decimal tutar = birimFiyat * decimal.Parse(miktar.ToString());
                    toplamSiparisTutari += tutar;

                    // Net amounts are collected for an account movement only when the payment type
                    // is -99 or the package payment type is 4. In those cases the order is also
                    // assigned to cariID. The -99 test sees the possibly replaced kasa ID, but
                    // type 4 orders pass through the second condition.
                    if (odemeTipi == -99 || aktifSiparis.PAKET_ODEME_TIPI == 4)
                    {
                        if (o.NET_TUTAR != null)
                        {
                            toplamSiparisTutariKDVli += (decimal)o.NET_TUTAR;
                        }
                        aktifSiparis.SIPARIS_SAHIBI_CARI_ID = cariID;

              
                        aktifSiparis.CARI_ID = cariID;
                    }
                    
                    

                }

                
                // All payment rows are inserted in one batch through EntityFramework.Utilities,
                // using the local context rather than the BLL classes.
                EFBatchOperation.For(db, db.TBL_ODEME_DETAY).InsertAll(od);

                // The sub-total is the gross total minus the discount passed in, so 100 gross with
                // 10 discount gives 90; with KDV at 0, TOPLAM_GENEL is also 90.
                toplamAraTutar = toplamSiparisTutari - toplamIskonto;
                toplamGenelTutar = toplamAraTutar + toplamSiparisKDVTutari;

                aktifSiparis.KAPANIS_SAATI = DateTime.Now;
                // Type 2 orders also get a delivery end time, which pairs with
                // TASIMA_BASLAMA_SAATI set in KuryeyeAktarSiparisBazli.
                if (aktifSiparis.SIPARIS_TIP == 2)
                    aktifSiparis.TASIMA_BITIS_SAATI = DateTime.Now;
                aktifSiparis.SONLANDIRAN_PERSONEL_ID = islemiYapanKullaniciID;
                aktifSiparis.TOPLAM = toplamSiparisTutari;
                aktifSiparis.TOPLAM_ARA = toplamAraTutar;
                aktifSiparis.TOPLAM_IKRAM = 0;
                aktifSiparis.TOPLAM_KDV = toplamSiparisKDVTutari;
                aktifSiparis.TOPLAM_ISKONTO = toplamIskonto;
                aktifSiparis.TOPLAM_GENEL = toplamGenelTutar;
                aktifSiparis.CARI_ID = cariID;

                // Type 4 orders close with status 5; every other type closes with status 3.
                if(aktifSiparis.SIPARIS_TIP != 4)
                {
                    aktifSiparis.SIPARIS_DURUM_ID = 3;
                }else
                {
                    aktifSiparis.SIPARIS_DURUM_ID = 5;
                }
                
                new BLL_SIPARIS_BASLIK().Update(aktifSiparis);

                // A movement is written only when net amounts were collected, that is, only on the
                // -99 or package-type-4 path with a positive sum.
                if (toplamSiparisTutariKDVli > decimal.Zero)
                {
                    new BLL_CARIHAREKET().CariHareketEkle(cariID, 3, toplamSiparisTutariKDVli, aktifSiparis.ID.ToString() + " numaralı sipariş sonucu oluşan kayıt", 0, islemiYapanKullaniciID, -99, aktifSiparis.ID, Kaynak_Cari);
                }
                // For type 4 orders, YAZDIRMA_BILGISI is reset to 0 on every line, with one Update
                // call per line.
                if (aktifSiparis.SIPARIS_TIP == 4)
                {
                    List<TBL_SIPARIS_DETAY> sipDetay = new BLL_SIPARIS_DETAY().GetAll(a => a.SIPARIS_ID == aktifSiparis.ID).ToList();
                    if (sipDetay.Count > 0)
                    {
                        foreach (TBL_SIPARIS_DETAY sd in sipDetay)
                        {
                            sd.YAZDIRMA_BILGISI = 0;
                            new BLL_SIPARIS_DETAY().Update(sd);
                        }
                    }
                }

                // A type 2 order with a positive YS_ORDER_ID is reported as Delivered through the
                // YemekSepeti integration. This call happens inside the scope, so if it throws,
                // Complete is skipped and the database writes above are rolled back when the scope
                // is disposed.
                if(aktifSiparis.SIPARIS_TIP == 2)
                {
                    if(aktifSiparis.YS_ORDER_ID != null && aktifSiparis.YS_ORDER_ID > 0)
                    {
                        YemekSepetiEntegrasyon ys = new YemekSepetiEntegrasyon();
                        ys._UpdateOrder(aktifSiparis.YS_ORDER_ID.Value, OrderStates.Delivered, "Tamamlandı");
                    }                    
                }
                
                // Complete must stay last; any exception before it leaves the scope uncompleted,
                // and disposal rolls the transaction back.
                scope.Complete();
            }
        }



        /// <summary>
        /// A retail variant of HesabiKapatSiparisBazli with the same totals, except for how the
        /// discount is handled. The discount passed in is shared across lines by their unpaid value
        /// instead of using per-line discounts. This variant has no kasa swap, no cari reassignment
        /// in the loop, always sets status 3, and skips the print reset, delivery time and
        /// integration call.
        /// </summary>
        public void HesabiKapatSiparisBazliPerakende(int islemiYapanKullaniciID, int odemeTipi, int siparisID, decimal toplamIskonto, int cariID,int Kaynak_Cari)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                using MELRAVEXEntities db = new MELRAVEXEntities(BaseRepository.conStr);
                decimal toplamSiparisTutari = 0;
                decimal toplamAraTutar = 0;
                decimal toplamSiparisKDVTutari = 0;
                decimal toplamGenelTutar = 0;
                decimal toplamSiparisTutariKDVli = 0;

                List<TBL_ODEME_DETAY> od = new List<TBL_ODEME_DETAY>();
                TBL_SIPARIS_BASLIK aktifSiparis = new BLL_SIPARIS_BASLIK().GetAll(a => a.ID == siparisID).FirstOrDefault();
                List<VW_SIPARIS_DETAY> detaylar = new View.BLL_VIEW_SIPARIS_DETAY().AktifSiparisDetayViewBySiparisID(siparisID);


                // The unpaid value of all lines is the denominator for sharing out the discount.
                decimal toplamcariHareketKDVli = detaylar.Sum(a => decimal.Parse((a.MIKTAR - a.ODENEN_MIKTAR).ToString()) * a.BIRIM_FIYAT.Value);



                foreach (VW_SIPARIS_DETAY detay in detaylar)
                {
                    TBL_ODEME_DETAY o = new TBL_ODEME_DETAY();
                    o.BIRIM_FIYAT = detay.BIRIM_FIYAT;
                    o.INDIRIM_ORANI = 0;
                    o.ODEME_TIP_ID = odemeTipi;
                    o.ODENEN_MIKTAR = detay.MIKTAR - detay.ODENEN_MIKTAR;
                    o.SIPARISDETAY_ID = detay.ID;
                    decimal odenenMiktar = Math.Round(decimal.Parse(o.ODENEN_MIKTAR.ToString()), 6);
                    o.TUTAR = o.BIRIM_FIYAT * odenenMiktar;

                    // Each line's share is TUTAR × discount / total unpaid. For example, with 200
                    // unpaid, a discount of 20 and a line TUTAR of 50, INDIRIM_TUTARI is 5 and
                    // NET_TUTAR is 45. A zero total avoids the division and gives no discount.
                    if (toplamcariHareketKDVli > decimal.Zero)
                    {
                        decimal? oran = o.TUTAR * toplamIskonto / toplamcariHareketKDVli;
                        o.INDIRIM_TUTARI = oran;
                    }
                    else
                        o.INDIRIM_TUTARI = 0;
                    o.NET_TUTAR = o.TUTAR - o.INDIRIM_TUTARI;
                    if (o.ODENEN_MIKTAR > 0)
                        od.Add(o);

                    decimal birimFiyat = detay.BIRIM_FIYAT.Value;
                    double miktar = detay.MIKTAR.Value;
                    decimal tutar = birimFiyat * decimal.Parse(miktar.ToString());
                    toplamSiparisTutari += tutar;

                    // Only payment type -99 collects net amounts for the account movement here.
                    if (odemeTipi == -99)
                    {
                        if (o.NET_TUTAR != null)
                        {
                            toplamSiparisTutariKDVli += (decimal)o.NET_TUTAR;
                        }
                    }



                }


                EFBatchOperation.For(db, db.TBL_ODEME_DETAY).InsertAll(od);

                toplamAraTutar = toplamSiparisTutari - toplamIskonto;
                toplamGenelTutar = toplamAraTutar + toplamSiparisKDVTutari;

                aktifSiparis.KAPANIS_SAATI = DateTime.Now;
                aktifSiparis.SONLANDIRAN_PERSONEL_ID = islemiYapanKullaniciID;
                aktifSiparis.TOPLAM = toplamSiparisTutari;
                aktifSiparis.TOPLAM_ARA = toplamAraTutar;
                aktifSiparis.TOPLAM_IKRAM = 0;
                aktifSiparis.TOPLAM_KDV = toplamSiparisKDVTutari;
                aktifSiparis.TOPLAM_ISKONTO = toplamIskonto;
                aktifSiparis.TOPLAM_GENEL = toplamGenelTutar;
                aktifSiparis.CARI_ID = cariID;

                aktifSiparis.SIPARIS_DURUM_ID = 3;

                new BLL_SIPARIS_BASLIK().Update(aktifSiparis);

                if (toplamSiparisTutariKDVli > decimal.Zero)
                {
                    new BLL_CARIHAREKET().CariHareketEkle(cariID, 3, toplamSiparisTutariKDVli, aktifSiparis.ID.ToString() + " numaralı sipariş sonucu oluşan kayıt", 0, islemiYapanKullaniciID, -99, aktifSiparis.ID, Kaynak_Cari);
                }


                scope.Complete();
            }
        }



        /// <summary>
        /// Records the handover: who handed the order over, the courier's cari ID and the start
        /// time. The order's status and totals are left unchanged.
        /// </summary>
        public void KuryeyeAktarSiparisBazli(int islemiYapanKullaniciID, int odemeTipi, int siparisID, decimal toplamIskonto, int cariID,int Kaynak_Cari)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                TBL_SIPARIS_BASLIK aktifSiparis = new BLL_SIPARIS_BASLIK().GetAll(a => a.ID == siparisID).FirstOrDefault();
                aktifSiparis.TASIMAYA_VEREN_KULLANICI_ID = islemiYapanKullaniciID;
                aktifSiparis.TASIMAYI_ALAN_KURYE_CARI_ID = cariID;
                aktifSiparis.TASIMA_BASLAMA_SAATI = DateTime.Now;
                new BLL_SIPARIS_BASLIK().Update(aktifSiparis);

                scope.Complete();
            }
        }


        /// <summary>
        /// Closes every active order on the table whose status equals siparisBaslikDurumID, inside
        /// one outer scope that the per-order closes join. Returns the IDs of the orders it closed.
        /// </summary>
        public List<int> HesabiKapatMasaBazli(int islemiYapanKullaniciID, int odemeTipi, int masaID, decimal toplamIskonto, byte siparisBaslikDurumID, int cariID,int Kaynak_Cari)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                List<VW_SIPARIS_BASLIK_AKTIF> siparisBaslikListesi = new View.BLL_VIEW_AKTIF_SIPARISLER().AktifSiparisBaslikListesiMasaBazli(masaID);
                List<VW_SIPARIS_BASLIK_AKTIF> durumaUyanSiparisBaslikListesi = siparisBaslikListesi.Where(a => a.SIPARIS_DURUM_ID == siparisBaslikDurumID).ToList();

                List<int> siparisBaslikIDListesi = durumaUyanSiparisBaslikListesi.Select(a => a.ID).ToList();

                // The details of all selected orders are fetched in one query; they feed the
                // discount split below.
                List<VW_SIPARIS_DETAY> detaylar = new View.BLL_VIEW_SIPARIS_DETAY().AktifSiparisDetayViewBySiparisIDList(siparisBaslikIDListesi);


                decimal toplamcariHareketKDVli = detaylar.Sum(a => decimal.Parse((a.MIKTAR - a.ODENEN_MIKTAR).ToString()) * a.BIRIM_FIYAT.Value);

                foreach (VW_SIPARIS_BASLIK_AKTIF siparis in durumaUyanSiparisBaslikListesi)
                {
                    // The table's discount is shared out in proportion to each order's unpaid
                    // amount, as the retail close does for lines.
                    decimal siparisIskonto = 0;
                    // For example, with two orders of 60 and 40 unpaid and a table discount of 10,
                    // the shares are 6 and 4.
                    if (toplamcariHareketKDVli > decimal.Zero)
                        siparisIskonto = detaylar.Where(a => a.SIPARIS_ID == siparis.ID).Sum(a => decimal.Parse((a.MIKTAR - a.ODENEN_MIKTAR).ToString()) * a.BIRIM_FIYAT.Value) * toplamIskonto / toplamcariHareketKDVli;
                    HesabiKapatSiparisBazli(islemiYapanKullaniciID, odemeTipi, siparis.ID, siparisIskonto, cariID,Kaynak_Cari);
                }


                // The active list was read before closing. When closing status 2 orders, the table
                // is emptied only if that list held no status 1 orders; for any other status it is
                // always emptied.
                if (siparisBaslikDurumID == 2)
                {
                    List<VW_SIPARIS_BASLIK_AKTIF> onayBekleyenSiparisBaslikListesi = siparisBaslikListesi.Where(a => a.SIPARIS_DURUM_ID == 1).ToList();
                    if (onayBekleyenSiparisBaslikListesi.Count == 0)
                    {
                        new BLL_MASA().MasayiBosalt(masaID, false);
                    }
                }
                else
                    new BLL_MASA().MasayiBosalt(masaID, false);





                // Returning after Complete lets the outer scope commit the per-order closes when
                // it is disposed.
                scope.Complete();
                return siparisBaslikIDListesi;
            }
        }

        /// <summary>
        /// A siparisID of -1 closes the whole table and returns Sonuc 1. Otherwise the single order
        /// is closed and committed first, and the table's active orders are read again. If any
        /// order is still in siparisDurumID, Sonuc is 2 and the table stays as it is. If none
        /// remain in that status, Sonuc is 1 and the table is emptied only when siparisDurumID is
        /// 1. With no active orders left at all, the table is emptied and Sonuc is 1.
        /// </summary>
        public IslemSonucu HesabiKapat(int siparisID, int masaID, int islemiYapanKullaniciID, int odemeTipi, decimal toplamIskonto, byte siparisDurumID, int cariID, int Kaynak_Cari)
        {
            IslemSonucu islemSonucu = new IslemSonucu();
            List<int> siparisIDList = new List<int>();
            if (siparisID != -1)
            {
                siparisIDList.Add(siparisID);

                HesabiKapatSiparisBazli(islemiYapanKullaniciID, odemeTipi, siparisID, toplamIskonto, cariID,Kaynak_Cari);

                List<VW_SIPARIS_BASLIK_AKTIF> siparisBaslikListesi = new View.BLL_VIEW_AKTIF_SIPARISLER().AktifSiparisBaslikListesiMasaBazli(masaID);

                if (siparisBaslikListesi.Count > 0)
                {
                    List<VW_SIPARIS_BASLIK_AKTIF> durumaUyanSiparisBaslikListesi = siparisBaslikListesi.Where(a => a.SIPARIS_DURUM_ID == siparisDurumID).ToList();
                    if (durumaUyanSiparisBaslikListesi.Count > 0)
                    {
                        islemSonucu.Sonuc = 2;
                        islemSonucu.SonucObject = siparisIDList;
                    }
                    else
                    {
                        islemSonucu.Sonuc = 1;
                        islemSonucu.SonucObject = siparisIDList;
                        if (siparisDurumID == 1)
                        {
                            new BLL_MASA().MasayiBosalt(masaID, false);
                        }
                    }
                }
                else
                {
                    new BLL_MASA().MasayiBosalt(masaID, false);
                    islemSonucu.SonucObject = siparisIDList;
                    islemSonucu.Sonuc = 1;
                }

            }
            else
            {
                siparisIDList = HesabiKapatMasaBazli(islemiYapanKullaniciID, odemeTipi, masaID, toplamIskonto, siparisDurumID, cariID,Kaynak_Cari);
                islemSonucu.SonucObject = siparisIDList;
                islemSonucu.Sonuc = 1;
            }


            islemSonucu.SonucObject = siparisIDList;
            return islemSonucu;
        }

        /// <summary>
        /// Same result rules as the single-order branch of HesabiKapat, using the retail close.
        /// With siparisID -1, nothing is closed, Sonuc is not set, and an empty list is returned.
        /// </summary>
        public IslemSonucu HesabiKapatPerakende(int siparisID, int masaID, int islemiYapanKullaniciID, int odemeTipi, decimal toplamIskonto, byte siparisDurumID, int cariID, int Kaynak_Cari)
        {
            IslemSonucu islemSonucu = new IslemSonucu();
            List<int> siparisIDList = new List<int>();
            if (siparisID != -1)
            {
                siparisIDList.Add(siparisID);

                HesabiKapatSiparisBazliPerakende(islemiYapanKullaniciID, odemeTipi, siparisID, toplamIskonto, cariID,Kaynak_Cari);

                List<VW_SIPARIS_BASLIK_AKTIF> siparisBaslikListesi = new View.BLL_VIEW_AKTIF_SIPARISLER().AktifSiparisBaslikListesiMasaBazli(masaID);

                if (siparisBaslikListesi.Count > 0)
                {
                    List<VW_SIPARIS_BASLIK_AKTIF> durumaUyanSiparisBaslikListesi = siparisBaslikListesi.Where(a => a.SIPARIS_DURUM_ID == siparisDurumID).ToList();
                    if (durumaUyanSiparisBaslikListesi.Count > 0)
                    {
                        islemSonucu.Sonuc = 2;
                        islemSonucu.SonucObject = siparisIDList;
                    }
                    else
                    {
                        islemSonucu.Sonuc = 1;
                        islemSonucu.SonucObject = siparisIDList;
                        if (siparisDurumID == 1)
                        {
                            new BLL_MASA().MasayiBosalt(masaID, false);
                        }
                    }
                }
                else
                {
                    new BLL_MASA().MasayiBosalt(masaID, false);
                    islemSonucu.SonucObject = siparisIDList;
                    islemSonucu.Sonuc = 1;
                }

            }

            islemSonucu.SonucObject = siparisIDList;
            return islemSonucu;
        }

        /// <summary>
        /// Hands one order to a courier and returns its ID in the list. With siparisID -1 nothing
        /// happens, and in neither case is Sonuc set.
        /// </summary>
        public IslemSonucu KuryeyeSiparisAktar(int siparisID, int masaID, int islemiYapanKullaniciID, int odemeTipi, decimal toplamIskonto, byte siparisDurumID, int cariID,int Kaynak_Cari)
        {
            IslemSonucu islemSonucu = new IslemSonucu();
            List<int> siparisIDList = new List<int>();
            if (siparisID != -1)
            {
                siparisIDList.Add(siparisID);
                KuryeyeAktarSiparisBazli(islemiYapanKullaniciID, odemeTipi, siparisID, toplamIskonto, cariID,Kaynak_Cari);
            }

            islemSonucu.SonucObject = siparisIDList;
            return islemSonucu;
        }
    }
}
