/*
 * Runs M320HttpOps against a local web program that echoes each request back as JSON.
 * ErpKullanicisi must run first in each test: it empties the database, saves the ERP user in a
 * settings row, and resets the static address, user and token that M320HttpOps reads. Dogrula then
 * checks the echoed path, query and form together with those static fields. The last two tests
 * cover a wrong password and a missing or failing server.
 */
using LS_DAL.Model;
using MELRAVEX_DAL.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using VELRILOR.Base;
using VELRILOR.Business.Sabit;
using Xunit;

namespace VELRILOR.Tests
{
    /// <summary>
    /// Against the stand-in web program that the test command starts on 127.0.0.1:5320 for the
    /// user erp_test / erp_sifre.
    /// </summary>
    public class M320HttpOpsTests
    {
        /// <summary>
        /// ERP_PERSONEL holds the user as a JSON string nested inside the settings JSON, so the
        /// user is serialized twice. Clearing the token here makes each test start without one.
        /// </summary>
        private static void ErpKullanicisi(string sifre, string adres = "http://127.0.0.1:5320")
        {
            TestVerisi.Sifirla();
            string personel = JsonConvert.SerializeObject(new VW_MMX_CLIENT { ID = 7, SLSMAN_USERNAME = "erp_test", SLSMAN_PASSWORD = sifre });
            new BLL_SISTEM().Add(new TBL_SISTEM { AYAR_JSON = JsonConvert.SerializeObject(new Ayarlar { ERP_PERSONEL = personel }) });
            StaticSinif.m320ServisAdresi = adres;
            StaticSinif.m320Kullanici = null;
            M320HttpOps.accessToken = "";
        }

        private static void Dogrula(string cevap, string yol, string clientID)
        {
            JObject json = JObject.Parse(cevap);
            Assert.Equal("/api" + yol, (string)json["yol"]);
            Assert.Equal(clientID, (string)json["sorgu"]["client_id"]);
            // z: hour digit, year + r (two digits), hour digit, zero-based month, minute digit, day,
            // minute digit, r.
            string z = (string)json["sorgu"]["z"];
            // Only the year, month, day and r positions are compared below; the hour and minute
            // positions just have to be digits. With a year ending in 98 and r = 4, positions 1-2
            // must read 02. In March, positions 4-5 read 02 because the month is zero-based.
            Assert.Matches("^[0-9]{11}$", z);
            DateTime simdi = DateTime.Now;
            int r = z[10] - '0';
            Assert.InRange(r, 1, 8);
            Assert.Equal(((simdi.Year + r) % 100).ToString("00"), z.Substring(1, 2));
            Assert.Equal((simdi.Month - 1).ToString("00"), z.Substring(4, 2));
            Assert.Equal(simdi.Day.ToString("00"), z.Substring(7, 2));
            // The helper set m320Kullanici to null, so ID 7 here shows that the request loaded the
            // user saved in the settings row.
            Assert.Equal(7, StaticSinif.m320Kullanici.ID);
            Assert.NotEqual("", M320HttpOps.accessToken);
        }

        [Fact]
        public void HttpPost_TokenYokken401AlirTokenAlipTekrarlar()
        {
            ErpKullanicisi("erp_sifre");

            string cevap = new M320HttpOps().HttpPost("/siparis/kaydet", new Dictionary<string, string> { { "siparisNo", "15" } });

            Dogrula(cevap, "/siparis/kaydet", "7");
            Assert.Equal("15", (string)JObject.Parse(cevap)["form"]["siparisNo"]);
        }

        [Fact]
        public void HttpPostWebReq_TokenYokken401AlirTokenAlipTekrarlar()
        {
            ErpKullanicisi("erp_sifre");

            // The body is already URL-encoded, and the echo returns stokKodu as A/1, so %2F was
            // decoded on the way.
            string cevap = new M320HttpOps().HttpPostWebReq("/stok/aktar", "stokKodu=A%2F1&adet=3");

            Dogrula(cevap, "/stok/aktar", "7");
            Assert.Equal("A/1", (string)JObject.Parse(cevap)["form"]["stokKodu"]);
        }

        [Fact]
        public void HttpGet_TokenYokken401AlirTokenAlipTekrarlar()
        {
            ErpKullanicisi("erp_sifre");

            string cevap = new M320HttpOps().HttpGet("/cari/liste");

            // Unlike the POST tests, the GET request carries -1 as client_id rather than the user
            // ID 7.
            Dogrula(cevap, "/cari/liste", "-1");
        }

        [Fact]
        public void YanlisSifre_TokenBosKalirBirKezTekrarlayipVazgecer()
        {
            ErpKullanicisi("yanlis");

            string cevap = new M320HttpOps().HttpPost("/siparis/kaydet", new Dictionary<string, string>());

            // With the wrong password the call returns an empty string and the token stays empty.
            Assert.Equal("", cevap);
            Assert.Equal("", M320HttpOps.accessToken);
        }

        [Fact]
        public void HttpPostWebReq_SunucuYoksaVeya401DisiHataDonerseSonuc99Doner()
        {
            // Nothing listens on this port, so the request gets no answer, yet the result still
            // parses as JSON and carries Sonuc 99.
            ErpKullanicisi("erp_sifre", "http://127.0.0.1:5399");

            string cevap = new M320HttpOps().HttpPostWebReq("/stok/aktar", "adet=3");

            Assert.Equal(99, JsonConvert.DeserializeObject<IslemSonucuM320>(cevap).Sonuc);

            // The stand-in has no such path and answers 404.
            ErpKullanicisi("erp_sifre", "http://127.0.0.1:5320/yok");

            cevap = new M320HttpOps().HttpPostWebReq("/stok/aktar", "adet=3");

            Assert.Equal(99, JsonConvert.DeserializeObject<IslemSonucuM320>(cevap).Sonuc);
        }
    }
}
