/*
 * Runs order closes against the database and checks what they write: payment rows, header totals
 * and status, the account debt, the table status and the platform report. As these tests use them,
 * HesabiKapat's arguments are order ID (-1 to close by table), table, closing staff, payment type,
 * discount, the order status to close, account and source account.
 */
using MELRAVEX_DAL;
using MELRAVEX_DAL.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using VELRILOR.Business;
using VELRILOR.Business.YemekSepeti;
using Xunit;

namespace VELRILOR.Tests
{
    public class HesapKapatTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset and the new business day run
        /// before each test.
        /// </summary>
        public HesapKapatTests()
        {
            TestVerisi.Sifirla();
            TestVerisi.Gun();
        }

        /// <summary>
        /// Ordered by ID, so index 1 is a line's second payment.
        /// </summary>
        private static List<TBL_ODEME_DETAY> Odemeler(int detayID)
        {
            using (MELRAVEXEntities db = new MELRAVEXEntities(BaseRepository.conStr))
            {
                return db.TBL_ODEME_DETAY.Where(a => a.SIPARISDETAY_ID == detayID).OrderBy(a => a.ID).ToList();
            }
        }

        /// <summary>
        /// Opens an order of type tip on the table and returns its ID. Table 0 is used for orders
        /// that are not on a table, and the retail test expects the 20 to become the owner account.
        /// </summary>
        private static int Ac(int masaID, byte tip)
        {
            return new BLL_SIPARIS_BASLIK().SiparisOlustur(masaID, tip, 2, 7, 20, "Ali").ID;
        }

        [Fact]
        public void HesabiKapat_TekSiparis_OdemeSatirlariToplamlarCariBorcVeMasaBosalir()
        {
            int masaID = TestVerisi.Masa();
            int siparisID = Ac(masaID, 1);
            int indirimli = TestVerisi.Satir(siparisID, 3, 10m, 6m);
            int yarimOdenmis = TestVerisi.Satir(siparisID, 2, 12.50m);
            using (MELRAVEXEntities db = new MELRAVEXEntities(BaseRepository.conStr))
            {
                // Marks one of the two units as already paid, so the close pays only the second
                // unit.
                db.TBL_ODEME_DETAY.Add(new TBL_ODEME_DETAY { SIPARISDETAY_ID = yarimOdenmis, ODENEN_MIKTAR = 1, TUTAR = 12.50m });
                db.SaveChanges();
            }

            IslemSonucu sonuc = new BLL_SIPARIS_BASLIK().HesabiKapat(siparisID, masaID, 9, -99, 5m, 1, 30, 40);

            Assert.Equal(1, sonuc.Sonuc);
            Assert.Equal(new List<int> { siparisID }, sonuc.SonucObject);
            TBL_ODEME_DETAY o1 = Assert.Single(Odemeler(indirimli));
            Assert.Equal(3, o1.ODENEN_MIKTAR);
            // TUTAR is the line's 30 less its discount of 6.
            Assert.Equal(24m, o1.TUTAR);
            Assert.Equal(6m, o1.INDIRIM_TUTARI);
            Assert.Equal(24m, o1.NET_TUTAR);
            Assert.Equal(-99, o1.ODEME_TIP_ID);
            TBL_ODEME_DETAY o2 = Odemeler(yarimOdenmis)[1];
            Assert.Equal(1, o2.ODENEN_MIKTAR);
            Assert.Equal(12.50m, o2.NET_TUTAR);
            TBL_SIPARIS_BASLIK baslik = TestVerisi.Siparis(siparisID);
            // TOPLAM 55 is 30 + 25, the full amounts of both lines; TOPLAM_ARA and TOPLAM_GENEL
            // take off the discount of 5.
            Assert.Equal(55m, baslik.TOPLAM);
            Assert.Equal(50m, baslik.TOPLAM_ARA);
            Assert.Equal(50m, baslik.TOPLAM_GENEL);
            Assert.Equal(5m, baslik.TOPLAM_ISKONTO);
            // The account passed in replaces the 20 that the order was opened with.
            Assert.Equal(30, baslik.CARI_ID);
            Assert.Equal(30, baslik.SIPARIS_SAHIBI_CARI_ID);
            Assert.Equal(9, baslik.SONLANDIRAN_PERSONEL_ID);
            Assert.Equal((byte?)3, baslik.SIPARIS_DURUM_ID);
            Assert.NotNull(baslik.KAPANIS_SAATI);
            TBL_CARIHAREKET borc = Assert.Single(new BLL_CARIHAREKET().GetAll());
            Assert.Equal(30, borc.CARI_ID);
            Assert.Equal((short?)3, borc.HAREKET_TIPI);
            // The debt is the net paid at this close: 24 + 12.50.
            Assert.Equal(36.50m, borc.TUTAR);
            Assert.Equal(siparisID, borc.SIPARIS_ID);
            Assert.Equal(40, borc.KAYNAK_CARI_ID);
            Assert.Equal(1, TestVerisi.MasaGetir(masaID).DURUM_ID);
        }

        [Fact]
        public void HesabiKapat_MasadaAyniDurumdaSiparisKalirsa_Sonuc2MasaDoluNakitteCariYok()
        {
            int masaID = TestVerisi.Masa();
            int siparisID = Ac(masaID, 1);
            // A second open order in the same status stays on the table.
            Ac(masaID, 1);
            int satirID = TestVerisi.Satir(siparisID, 1, 20m);

            IslemSonucu sonuc = new BLL_SIPARIS_BASLIK().HesabiKapat(siparisID, masaID, 9, 1, 0m, 1, 30, 40);

            // 2 reports a close that left other orders on the table, so the table stays at 3; with
            // payment type 1, no account movement is written.
            Assert.Equal(2, sonuc.Sonuc);
            Assert.Equal(1, Assert.Single(Odemeler(satirID)).ODEME_TIP_ID);
            Assert.Equal(3, TestVerisi.MasaGetir(masaID).DURUM_ID);
            Assert.Empty(new BLL_CARIHAREKET().GetAll());
        }

        [Fact]
        public void HesabiKapat_Tip4_Durum5VeYazdirmaBilgisiSifirlanir()
        {
            int siparisID = Ac(0, 4);
            TestVerisi.Satir(siparisID, 1, 20m);

            IslemSonucu sonuc = new BLL_SIPARIS_BASLIK().HesabiKapat(siparisID, 0, 9, 1, 0m, 1, 30, 40);

            Assert.Equal(1, sonuc.Sonuc);
            // A type 4 order closes to status 5 rather than 3, and closing sets every line's
            // YAZDIRMA_BILGISI to 0.
            Assert.Equal((byte?)5, TestVerisi.Siparis(siparisID).SIPARIS_DURUM_ID);
            Assert.All(new BLL_SIPARIS_DETAY().GetAll(), d => Assert.Equal((byte?)0, d.YAZDIRMA_BILGISI));
        }

        [Fact]
        public void HesabiKapat_PaketOdemeTipi4_KasaOdemeTipiOlurCariBorclanirPlatformaTeslimBildirilir()
        {
            // Two rows make the choice by TUR_ID visible, since only the row with TUR_ID 4
            // matches.
            TBL_KASA kasa = new TBL_KASA { TUR_ID = 4 };
            new BLL_KASA().Add(new TBL_KASA { TUR_ID = 1 });
            new BLL_KASA().Add(kasa);
            int siparisID = Ac(0, 2);
            TBL_SIPARIS_BASLIK baslik = TestVerisi.Siparis(siparisID);
            // The package payment type and the platform order ID are set on the stored header
            // through Update, before any line is added.
            baslik.PAKET_ODEME_TIPI = 4;
            baslik.YS_ORDER_ID = 98765;
            new BLL_SIPARIS_BASLIK().Update(baslik);
            int satirID = TestVerisi.Satir(siparisID, 2, 15m);

            // The payment type 1 passed here gives way to the ID of the TUR_ID 4 row.
            new BLL_SIPARIS_BASLIK().HesabiKapat(siparisID, 0, 9, 1, 0m, 1, 30, 40);

            Assert.Equal(kasa.ID, Assert.Single(Odemeler(satirID)).ODEME_TIP_ID);
            TBL_CARIHAREKET borc = Assert.Single(new BLL_CARIHAREKET().GetAll());
            // Unlike the table close with payment type 1, this package close writes a debt of 2 x
            // 15 = 30.
            Assert.Equal(30m, borc.TUTAR);
            baslik = TestVerisi.Siparis(siparisID);
            Assert.Equal(30, baslik.SIPARIS_SAHIBI_CARI_ID);
            Assert.NotNull(baslik.TASIMA_BITIS_SAATI);
            // The service client's static record holds the last state reported for this order ID.
            Assert.Equal(OrderStates.Delivered, YemekSepetiServisClient.SonDurumlar[98765]);
        }

        [Fact]
        public void HesabiKapat_MasaBazli_DurumdakiTumSiparisleriKapatirIskontoyuPaylastirirMasayiYorumdakiGibiBosaltir()
        {
            int masa1 = TestVerisi.Masa();
            // Orders a and b share masa1; c and d share masa2, where c is then moved to status 2.
            int a = Ac(masa1, 1), b = Ac(masa1, 1);
            TestVerisi.Satir(a, 1, 10m);
            TestVerisi.Satir(b, 2, 10m);
            int masa2 = TestVerisi.Masa();
            int c = Ac(masa2, 1), d = Ac(masa2, 1);
            TBL_SIPARIS_BASLIK onayli = TestVerisi.Siparis(c);
            onayli.SIPARIS_DURUM_ID = 2;
            new BLL_SIPARIS_BASLIK().Update(onayli);

            // Order ID -1 closes by table: the first call closes the status 1 orders with a
            // discount of 3, and the second closes the status 2 orders with no discount.
            IslemSonucu sonuc1 = new BLL_SIPARIS_BASLIK().HesabiKapat(-1, masa1, 9, 1, 3m, 1, 30, 40);
            IslemSonucu sonuc2 = new BLL_SIPARIS_BASLIK().HesabiKapat(-1, masa2, 9, 1, 0m, 2, 30, 40);

            Assert.Equal(new List<int> { a, b }, ((List<int>)sonuc1.SonucObject).OrderBy(x => x).ToList());
            Assert.Equal(20m, TestVerisi.Siparis(b).TOPLAM);
            // The table's discount of 3 is shared 1 : 2 by the orders' unpaid amounts of 10 and 20.
            Assert.Equal(1m, TestVerisi.Siparis(a).TOPLAM_ISKONTO);
            // b's 20 less its discount share of 2 gives 18.
            Assert.Equal(18m, TestVerisi.Siparis(b).TOPLAM_ARA);
            Assert.NotNull(TestVerisi.Siparis(a).KAPANIS_SAATI);
            Assert.Equal(1, TestVerisi.MasaGetir(masa1).DURUM_ID);
            Assert.Equal(new List<int> { c }, sonuc2.SonucObject);
            Assert.NotNull(TestVerisi.Siparis(c).KAPANIS_SAATI);
            // d, still in status 1, stays open, so masa2 stays at 3.
            Assert.Null(TestVerisi.Siparis(d).KAPANIS_SAATI);
            Assert.Equal(3, TestVerisi.MasaGetir(masa2).DURUM_ID);
        }

        [Fact]
        public void HesabiKapat_MasaBazliKapanisYaridaHataVerirse_HicbirSeyYazilmaz()
        {
            int masaID = TestVerisi.Masa();
            int a = Ac(masaID, 1), b = Ac(masaID, 1);
            int satirA = TestVerisi.Satir(a, 1, 10m);
            // A line of zero quantity with a discount divides by zero while the second order closes.
            TestVerisi.Satir(b, 0, 10m, 5m);

            Assert.Throws<DivideByZeroException>(() => new BLL_SIPARIS_BASLIK().HesabiKapat(-1, masaID, 9, -99, 0m, 1, 30, 40));

            // Order a's payment, close time, debt and table change are all expected to be absent,
            // so the table close is undone as one unit.
            Assert.Empty(Odemeler(satirA));
            Assert.Null(TestVerisi.Siparis(a).KAPANIS_SAATI);
            Assert.Empty(new BLL_CARIHAREKET().GetAll());
            Assert.Equal(3, TestVerisi.MasaGetir(masaID).DURUM_ID);
        }

        [Fact]
        public void HesabiKapatPerakende_IskontoOdenmemisTutaraOranlaDagitilirCariBorclanir()
        {
            int siparisID = Ac(0, 3);
            int s30 = TestVerisi.Satir(siparisID, 3, 10m);
            int s70 = TestVerisi.Satir(siparisID, 1, 70m);

            // A discount of 10 spread over unpaid amounts of 30 and 70 gives 3 and 7, leaving nets
            // of 27 and 63 and a debt of 90.
            IslemSonucu sonuc = new BLL_SIPARIS_BASLIK().HesabiKapatPerakende(siparisID, 0, 9, -99, 10m, 1, 30, 40);

            Assert.Equal(1, sonuc.Sonuc);
            TBL_ODEME_DETAY o30 = Assert.Single(Odemeler(s30)), o70 = Assert.Single(Odemeler(s70));
            Assert.Equal(3m, o30.INDIRIM_TUTARI);
            Assert.Equal(27m, o30.NET_TUTAR);
            Assert.Equal(7m, o70.INDIRIM_TUTARI);
            Assert.Equal(63m, o70.NET_TUTAR);
            TBL_SIPARIS_BASLIK baslik = TestVerisi.Siparis(siparisID);
            Assert.Equal(100m, baslik.TOPLAM);
            Assert.Equal(90m, baslik.TOPLAM_GENEL);
            Assert.Equal((byte?)3, baslik.SIPARIS_DURUM_ID);
            // The owner account stays at 20 from the opening, unlike HesabiKapat, which sets the
            // account passed in.
            Assert.Equal(20, baslik.SIPARIS_SAHIBI_CARI_ID);
            Assert.Equal(90m, Assert.Single(new BLL_CARIHAREKET().GetAll()).TUTAR);
        }
    }
}
