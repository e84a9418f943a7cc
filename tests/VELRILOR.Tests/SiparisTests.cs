/*
 * Tests opening orders and handing them to a courier in BLL_SIPARIS_BASLIK, reading the saved rows
 * back through TestVerisi. xUnit builds a new instance for each test, so the constructor empties
 * the database before every test. Each test then adds a day row, open or closed, before calling
 * SiparisOlustur.
 */
using MELRAVEX_DAL.Entity;
using System;
using System.Collections.Generic;
using VELRILOR.Business;
using Xunit;

namespace VELRILOR.Tests
{
    public class SiparisTests
    {
        public SiparisTests()
        {
            TestVerisi.Sifirla();
        }

        [Fact]
        public void SiparisOlustur_MasaSiparisiniAcarGunlukNoVeAdresVerir()
        {
            TestVerisi.Gun();
            int masaID = TestVerisi.Masa();
            TBL_ADRES adres = new TBL_ADRES { CARIKART_ID = 20 };
            new BLL_ADRES().Add(adres);
            // Taken one second early so that an opening time stamped in the same second still
            // compares as later.
            DateTime once = DateTime.Now.AddSeconds(-1);

            VW_SIPARIS_BASLIK_AKTIF ilk = new BLL_SIPARIS_BASLIK().SiparisOlustur(masaID, 1, 4, 7, 20, "Ali");
            // The second order uses 0 in place of a table and customer 21, who has no address, so
            // it gets ADRES_ID -1 and daily number 2.
            VW_SIPARIS_BASLIK_AKTIF ikinci = new BLL_SIPARIS_BASLIK().SiparisOlustur(0, 3, 1, 7, 21, "Veli");

            Assert.Equal((byte?)1, ilk.SIPARIS_DURUM_ID);
            Assert.Equal(masaID, ilk.KAYNAK_REF);
            TBL_SIPARIS_BASLIK baslik = TestVerisi.Siparis(ilk.ID);
            Assert.Equal(1, baslik.GUNLUK_SIPARIS_NO);
            Assert.Equal(adres.ID, baslik.ADRES_ID);
            Assert.Equal(20, baslik.SIPARIS_SAHIBI_CARI_ID);
            Assert.Equal(DateTime.Today, baslik.GUN_TARIHI);
            TBL_SIPARIS_BASLIK ikinciBaslik = TestVerisi.Siparis(ikinci.ID);
            Assert.Equal(2, ikinciBaslik.GUNLUK_SIPARIS_NO);
            Assert.Equal(-1, ikinciBaslik.ADRES_ID);
            TBL_MASA masa = TestVerisi.MasaGetir(masaID);
            // The table moves from status 1 to 3, and its person count takes the third argument,
            // 4.
            Assert.Equal(3, masa.DURUM_ID);
            Assert.Equal(4, masa.AKTIF_KISI_SAYISI);
            Assert.True(masa.ACILIS_ZAMANI > once);
        }

        [Fact]
        public void SiparisOlustur_GunSonuYapildiysaKaydetmezNullDoner()
        {
            TestVerisi.Gun(gunSonu: true);
            int masaID = TestVerisi.Masa();

            VW_SIPARIS_BASLIK_AKTIF sonuc = new BLL_SIPARIS_BASLIK().SiparisOlustur(masaID, 1, 2, 7, 20, "Ali");

            // With the day closed, nothing is saved and the table keeps status 1.
            Assert.Null(sonuc);
            Assert.Empty(new BLL_SIPARIS_BASLIK().GetAll());
            Assert.Equal(1, TestVerisi.MasaGetir(masaID).DURUM_ID);
        }

        [Fact]
        public void KuryeyeSiparisAktar_TeslimEdenKuryeVeSaatiYazar_EksiBirHicbirSeyYapmaz()
        {
            TestVerisi.Gun();
            int siparisID = new BLL_SIPARIS_BASLIK().SiparisOlustur(0, 2, 1, 7, 20, "Ali").ID;
            DateTime once = DateTime.Now.AddSeconds(-1);

            IslemSonucu sonuc = new BLL_SIPARIS_BASLIK().KuryeyeSiparisAktar(siparisID, 0, 9, 1, 0, 1, 55, 0);
            // The -1 call passes user 8 and courier 66; the order still holding 9 and 55 below
            // shows that this call changed no order.
            IslemSonucu bos = new BLL_SIPARIS_BASLIK().KuryeyeSiparisAktar(-1, 0, 8, 1, 0, 1, 66, 0);

            Assert.Equal(new List<int> { siparisID }, sonuc.SonucObject);
            Assert.Empty((List<int>)bos.SonucObject);
            TBL_SIPARIS_BASLIK baslik = TestVerisi.Siparis(siparisID);
            Assert.Equal(9, baslik.TASIMAYA_VEREN_KULLANICI_ID);
            Assert.Equal(55, baslik.TASIMAYI_ALAN_KURYE_CARI_ID);
            Assert.True(baslik.TASIMA_BASLAMA_SAATI > once);
            // Handing the order to a courier leaves its status at 1 and sets no closing time.
            Assert.Equal((byte?)1, baslik.SIPARIS_DURUM_ID);
            Assert.Null(baslik.KAPANIS_SAATI);
        }
    }
}
