/*
 * An EF Core context on PostgreSQL through Npgsql, with a set for each table and view that the
 * business code uses. Each instance keeps the connection string it was built with.
 * BaseRepository.conStr is therefore read at construction, and a later change to it affects only
 * contexts created afterwards.
 */
using MELRAVEX_DAL.Entity;
using Microsoft.EntityFrameworkCore;
using System;

namespace MELRAVEX_DAL
{
    /// <summary>
    /// Veritabanı bağlamı: işlerin okuduğu ve yazdığı her tablo ve view için bir DbSet (şema: schema.sql)
    /// </summary>
    public class MELRAVEXEntities : DbContext
    {
        private readonly string conStr;

        public MELRAVEXEntities(string conStr)
        {
            this.conStr = conStr;
        }

        public DbSet<TBL_SIPARIS_BASLIK> TBL_SIPARIS_BASLIK { get; set; }
        public DbSet<TBL_SIPARIS_DETAY> TBL_SIPARIS_DETAY { get; set; }
        public DbSet<TBL_ODEME_DETAY> TBL_ODEME_DETAY { get; set; }
        public DbSet<TBL_MASA> TBL_MASA { get; set; }
        public DbSet<TBL_ADRES> TBL_ADRES { get; set; }
        public DbSet<TBL_KASA> TBL_KASA { get; set; }
        public DbSet<TBL_GUN_ISLEMLERI> TBL_GUN_ISLEMLERI { get; set; }
        public DbSet<TBL_SISTEM> TBL_SISTEM { get; set; }
        public DbSet<TBL_CARIHAREKET> TBL_CARIHAREKET { get; set; }
        public DbSet<VW_SIPARIS_BASLIK_AKTIF> VW_SIPARIS_BASLIK_AKTIF { get; set; }
        public DbSet<VW_SIPARIS_DETAY> VW_SIPARIS_DETAY { get; set; }

        /// <summary>
        /// Runs when the instance is first used, and configures this context with its own string.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseNpgsql(conStr);
        }

        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
            // DateTime.Now yerel saattir; sütunlar saat dilimsiz tutulur.
            configurationBuilder.Properties<DateTime>().HaveColumnType("timestamp without time zone");
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // ToView maps these classes to existing views: EF reads them, leaves them out of
            // migrations, and still takes their keys from ID.
            modelBuilder.Entity<VW_SIPARIS_BASLIK_AKTIF>().ToView("VW_SIPARIS_BASLIK_AKTIF");
            modelBuilder.Entity<VW_SIPARIS_DETAY>().ToView("VW_SIPARIS_DETAY");
        }
    }
}
