using LS_DAL.Model;
using MELRAVEX_DAL.Entity;
using System.Collections.Generic;

namespace VELRILOR.Base
{

    public class StaticSinif
    {
        public static string MailAdresi = "info@pos-mail.example";
        public static string MailSifre = "YOUR_MAIL_PASSWORD";
        public static string SmtpAdres = "smtp.yandex.ru";
        public static int SmtpPort = 587;
        public static bool EnableSSL = true;
        /// <summary>
        /// m320 webapi adresi;
        /// </summary>
        public static string m320ServisAdresi = "";
        /// <summary>
        /// Sanal pos ödemesinden sonra müşterinin döneceği web uygulamasının adresi; program kendi
        /// genel adresini atar.
        /// </summary>
        public static string odemeDonusAdresi = "http://localhost:51006";
        /// <summary>
        /// Webapi üzerinden giriş yapan m320 kullanıcısı
        /// </summary>
        public static VW_MMX_CLIENT m320Kullanici;
        /// <summary>
        /// Ait olduğu masa dışında bir masadaki ürünleri sipariş etmek için masanın bir kereye mahsus onaylıdığı bilgileri saklayan liste
        /// </summary>
        public static List<WSKullanici> akilliMasaOnayliOturumListesi = new List<WSKullanici>();
        /// <summary>
        /// Static lists shared by all requests, kept in memory only and emptied when the process
        /// restarts.
        /// </summary>
        public static List<WSKullanici> akilliMasaGarsonCagirmaListesi = new List<WSKullanici>();
        public static List<WSKullanici> akilliMasaHesapIstemeListesi = new List<WSKullanici>();
    }
}
