/*
 * Sifirla gives a test an empty database. The other helpers add a day, a table or an order line
 * and return it or its ID, and Siparis and MasaGetir fetch a row by ID for the assertions.
 */
using MELRAVEX_DAL;
using MELRAVEX_DAL.Entity;
using Microsoft.EntityFrameworkCore;
using System;
using VELRILOR.Business;
using Xunit;

// Every test works on the one database, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VELRILOR.Tests
{
    /// <summary>
    /// Empties the database and writes test rows through the library's own BLL classes.
    /// </summary>
    public static class TestVerisi
    {
        public static void Sifirla()
        {
            using (MELRAVEXEntities db = new MELRAVEXEntities(BaseRepository.conStr))
            {
                // One PostgreSQL TRUNCATE clears all the listed tables together, and RESTART
                // IDENTITY makes new IDs start from 1 again after each reset.
                db.Database.ExecuteSqlRaw("TRUNCATE \"TBL_ODEME_DETAY\", \"TBL_SIPARIS_DETAY\", \"TBL_CARIHAREKET\", \"TBL_SIPARIS_BASLIK\", "
                    + "\"TBL_MASA\", \"TBL_ADRES\", \"TBL_KASA\", \"TBL_GUN_ISLEMLERI\", \"TBL_SISTEM\" RESTART IDENTITY");
            }
        }

        public static TBL_GUN_ISLEMLERI Gun(bool gunSonu = false)
        {
            TBL_GUN_ISLEMLERI gun = new TBL_GUN_ISLEMLERI { GUN_TARIHI = DateTime.Today, GUN_SONU = gunSonu };
            new BLL_GUN_ISLEMLERI().Add(gun);
            return gun;
        }

        public static int Masa()
        {
            TBL_MASA masa = new TBL_MASA { DURUM_ID = 1, DETAY_MEVCUT = 0, AKTIF_KISI_SAYISI = 0 };
            new BLL_MASA().Add(masa);
            // The ID is read after Add, which leaves the new key on the entity.
            return masa.ID;
        }

        public static int Satir(int siparisID, double miktar, decimal birimFiyat, decimal? indirim = null)
        {
            // The discount is optional and stays null when not given.
            TBL_SIPARIS_DETAY satir = new TBL_SIPARIS_DETAY { SIPARIS_ID = siparisID, MIKTAR = miktar, BIRIM_FIYAT = birimFiyat, UYGULANACAK_INDIRIM_TUTARI = indirim, YAZDIRMA_BILGISI = 1 };
            new BLL_SIPARIS_DETAY().Add(satir);
            return satir.ID;
        }

        public static TBL_SIPARIS_BASLIK Siparis(int id)
        {
            // Indexes the first match, so the row must exist.
            return new BLL_SIPARIS_BASLIK().GetAll(a => a.ID == id)[0];
        }

        public static TBL_MASA MasaGetir(int id)
        {
            return new BLL_MASA().GetAll(a => a.ID == id)[0];
        }
    }
}
