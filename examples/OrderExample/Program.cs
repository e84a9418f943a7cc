// A short run through the library against the database that db-setup.sh creates: a business day,
// a table and a customer address, an order on the table with two lines, its price totals, and the
// bill closed.
using MELRAVEX_DAL;
using MELRAVEX_DAL.Entity;
using System;
using System.Linq;
using VELRILOR.Base;
using VELRILOR.Business;
using VELRILOR.View;

if (args.Length > 0)
    BaseRepository.conStr = args[0];

new BLL_GUN_ISLEMLERI().Add(new TBL_GUN_ISLEMLERI { GUN_TARIHI = DateTime.Today, GUN_SONU = false });
TBL_MASA masa = new TBL_MASA { DURUM_ID = 1, DETAY_MEVCUT = 0, AKTIF_KISI_SAYISI = 0 };
new BLL_MASA().Add(masa);
new BLL_ADRES().Add(new TBL_ADRES { CARIKART_ID = 20 });

VW_SIPARIS_BASLIK_AKTIF siparis = new BLL_SIPARIS_BASLIK().SiparisOlustur(masa.ID, 1, 2, 1, 20, "Ayse Yilmaz");
new BLL_SIPARIS_DETAY().Add(new TBL_SIPARIS_DETAY { SIPARIS_ID = siparis.ID, MIKTAR = 2, BIRIM_FIYAT = 45.00m });
new BLL_SIPARIS_DETAY().Add(new TBL_SIPARIS_DETAY { SIPARIS_ID = siparis.ID, MIKTAR = 3, BIRIM_FIYAT = 12.50m });
Console.WriteLine($"Order {siparis.ID} opened on table {masa.ID}.");

FiyatEnt fiyat = new BllOrtak().FiyatHesapla(new BLL_VIEW_SIPARIS_DETAY().AktifSiparisDetayViewBySiparisID(siparis.ID));
Console.WriteLine($"Total {fiyat.Toplam}, paid {fiyat.OdenenToplam}, due {fiyat.GenelToplam}");

IslemSonucu sonuc = new BLL_SIPARIS_BASLIK().HesabiKapat(siparis.ID, masa.ID, 1, -99, 7.50m, 1, 20, 0);
TBL_SIPARIS_BASLIK baslik = new BLL_SIPARIS_BASLIK().GetAll(a => a.ID == siparis.ID).First();
masa = new BLL_MASA().GetAll(a => a.ID == masa.ID).First();
Console.WriteLine($"Closed (Sonuc {sonuc.Sonuc}): TOPLAM {baslik.TOPLAM}, ISKONTO {baslik.TOPLAM_ISKONTO}, GENEL {baslik.TOPLAM_GENEL}, status {baslik.SIPARIS_DURUM_ID}");
Console.WriteLine($"Table {masa.ID}: status {masa.DURUM_ID}, guests {masa.AKTIF_KISI_SAYISI}");
