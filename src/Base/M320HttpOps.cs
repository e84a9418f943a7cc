/*
 * Sends requests to the m320 web API at StaticSinif.m320ServisAdresi and returns the response body
 * as a string. If StaticSinif.m320Kullanici is still null, each request method first loads that
 * user from the system settings. It then turns the relative path into an /api address with
 * firma_donem, client_id and a createTs value in the query, and sends the static accessToken as a
 * Bearer header. On a 401 the method calls getAccessToken, which posts the user's credentials to
 * /token and stores the new token, and then calls itself once with the original relative path.
 * Token and user are shared by all instances, while the retry counter belongs to one instance.
 */
using LS_DAL.Model;
using VELRILOR.Business.Sabit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.IO;
using MELRAVEX_DAL.Entity;

namespace VELRILOR.Base
{
    /// <summary>
    /// Http GET POST statikleri için kullanılır
    /// </summary>
    public class M320HttpOps
    {
        /// <summary>
        /// Shared by every instance and empty at start, so requests made before any token fetch
        /// carry an empty Bearer value; only getAccessToken assigns it, and it is called from the
        /// 401 branches.
        /// </summary>
        public static string accessToken = "";
        /// <summary>
        /// One HttpClient for the whole process; each HttpPost call sends its own Authorization
        /// header.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();
        /// <summary>
        /// Counts 401 responses across all three request methods of this instance and is never
        /// reset here, so only the first 401 triggers a refresh and retry. Later 401s end with an
        /// empty string from the POST methods and null from HttpGet.
        /// </summary>
        private int tokenKontrolAdeti = 0;

        /// <summary>
        /// Post işlemlerinde kullanılır. Dönen sonucu string olarak return eder
        /// </summary>
        /// <param name="url">işlem yapılacak olan webapi urls</param>
        /// <param name="param">post edilecek parametreler</param>
        /// <returns></returns>
        public string HttpPost(string url, Dictionary<string, string> param)
        {
            if (StaticSinif.m320Kullanici == null)
            {
                m320ClientGetir();
            }
            var result = "";
            string ts = createTs();
            string firmaDonem = "";
            // The relative path is kept because the retry passes it back into HttpPost, which adds
            // the service address and query again; passing the expanded url would add them twice.
            string refurl = url;
            //url for sipgetir
            url = StaticSinif.m320ServisAdresi + "/api" + url;

            // firma_donem is always sent empty, and client_id is read from the loaded user, so
            // m320Kullanici must be non-null by this point.
            url = url + "?firma_donem=" + firmaDonem + "&client_id=" + StaticSinif.m320Kullanici.ID.ToString() + "&z=" + ts;
            //token

            var content = new FormUrlEncodedContent(param);
            var istek = new HttpRequestMessage(HttpMethod.Post, url) { Content = content };
            istek.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            // Blocks on the async send; any status other than 401, error statuses included, goes
            // to the else branch and its body is returned as is.
            var yanit = client.SendAsync(istek).GetAwaiter().GetResult();
            if (yanit.StatusCode == HttpStatusCode.Unauthorized)
            {
                tokenKontrolAdeti++;
                if (tokenKontrolAdeti <= 1)
                {
                    //get new token
                    getAccessToken(StaticSinif.m320ServisAdresi + "/token");
                    // The retried body replaces this response, or an empty string comes back if
                    // the retry also gets a 401, since the counter is then past 1.
                    result = HttpPost(refurl, param);
                }
            }
            else
            {
                result = yanit.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
            return result;
        }


        /// <summary>
        /// Uses the same URL, token and single-retry scheme as HttpPost, but sends a ready
        /// form-encoded string through WebRequest, whose non-success statuses arrive as
        /// WebException in the catch blocks.
        /// </summary>
        public string HttpPostWebReq(string url, string param)
        {
            if (StaticSinif.m320Kullanici == null)
            {
                m320ClientGetir();
            }
            var result = "";
            string ts = createTs();
            string firmaDonem = "";
            string refurl = url;
            //url for sipgetir
            url = StaticSinif.m320ServisAdresi + "/api" + url;

            url = url + "?firma_donem=" + firmaDonem + "&client_id=" + StaticSinif.m320Kullanici.ID.ToString() + "&z=" + ts;

            //post edilecek nesne
            try
            {
                var buffer = Encoding.UTF8.GetBytes(param);


                var request = WebRequest.Create(url);

                request.Method = "POST";
                request.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + accessToken);

                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = buffer.Length;
                // 1000 * 60 * 180 ms is 10,800,000 ms, a three-hour limit on the request.
                request.Timeout = 1000 * 60 * 180;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(buffer, 0, buffer.Length);
                    stream.Close();
                }

                WebResponse response = request.GetResponse();
                using (Stream stream = response.GetResponseStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    result = reader.ReadToEnd();
                }

            }
            catch (WebException WebEx)
            {
                if (WebEx != null)
                {
                    var res = (HttpWebResponse)WebEx.Response;
                    if (res != null && res.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        //401
                        tokenKontrolAdeti++;
                        if (tokenKontrolAdeti <= 1)
                        {
                            //get new token
                            getAccessToken(StaticSinif.m320ServisAdresi + "/token");
                            result = HttpPostWebReq(refurl, param);
                        }
                    }
                    else
                    {
                        // A failure, or an HTTP error other than 401, is returned in the same JSON
                        // result shape with Sonuc 99, so callers parse one format.
                        var cevap = new IslemSonucuM320
                        {
                            SonucEx = WebEx,
                            Sonuc = 99
                        };
                        result = JsonConvert.SerializeObject(cevap);
                    }
                }
                else
                {
                    var cevap = new IslemSonucuM320
                    {
                        SonucEx = "Ex null geldi",
                        Sonuc = 99
                    };
                    result = JsonConvert.SerializeObject(cevap);
                }


            }
            catch (Exception ex)
            {
                // Any other exception is wrapped in the same Sonuc 99 JSON, so every failure
                // except a repeated 401 still yields parseable output.
                var cevap = new IslemSonucuM320
                {
                    SonucEx = ex,
                    Sonuc = 99
                };
                result = JsonConvert.SerializeObject(cevap);
            }
            return result;

        }
        /// <summary>
        /// Get işlemlerinde kullanılır. Dönen sonucu string olarak return eder
        /// </summary>
        /// <param name="url">işlem yapılacak olan webapi urls</param>
        /// <returns></returns>
        public string HttpGet(string url)
        {
            if (StaticSinif.m320Kullanici == null)
            {
                m320ClientGetir();
            }
            string json = null;
            var ts = createTs();
            var firmaDonem = "";
            var refUrl = url;
            //url for sipgetir
            url = StaticSinif.m320ServisAdresi + "/api" + url;

            // Unlike the POST methods, client_id is always -1 here rather than the loaded user's
            // ID.
            url = url + "?firma_donem=" + firmaDonem + "&client_id=-1&z=" + ts;
            try
            {
                var request = WebRequest.Create(url) as HttpWebRequest;
                request.Method = "GET";
                //JSON olarak dönecek
                request.Accept = "application/json, application/octet-stream";
                request.Headers.Add("Authorization", "Bearer  " + accessToken);

                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    json = reader.ReadToEnd();
                }
            }
            catch (WebException WebEx)
            {

                // Failures come back as plain text, not JSON. A missing response yields the
                // exception message, statuses other than 401 yield the server's error body, and
                // non-web exceptions yield their message.
                var res = (HttpWebResponse)WebEx.Response;
                if (res == null)
                {
                    json = WebEx.Message;
                }
                else if (res.StatusCode == HttpStatusCode.Unauthorized)
                {
                    //401
                    tokenKontrolAdeti++;
                    if (tokenKontrolAdeti <= 1)
                    {
                        //get new token
                        getAccessToken(StaticSinif.m320ServisAdresi + "/token");

                        json = HttpGet(refUrl);


                    }
                }
                else
                {
                    using var sr = new StreamReader(res.GetResponseStream());
                    json = sr.ReadToEnd();
                }

            }
            catch (Exception ex)
            {
                json = ex.Message;
            }

            return json;
        }

        /// <summary>
        /// WebApi ye erişmek için bearer token alınır.
        /// </summary>
        /// <param name="url">Token URL i</param>
        /// <returns></returns>
        public string getAccessToken(string url)
        {
            try
            {
                if (StaticSinif.m320Kullanici == null)
                {
                    m320ClientGetir();
                }
                string ts = createTs();

                url = url + "?z=" + ts;
                var request = WebRequest.Create(new Uri(url)) as HttpWebRequest;

                request.Method = "POST";
                request.ContentType = "application/json";
                request.Accept = "application/json";
                // The body is form-encoded password-grant text even though the content type says
                // JSON; the credentials are URL-encoded so that &, + and = in them stay intact.
                var buffer = Encoding.UTF8.GetBytes("grant_type=password&username=" + Uri.EscapeDataString(StaticSinif.m320Kullanici.SLSMAN_USERNAME) + "&password=" + Uri.EscapeDataString(StaticSinif.m320Kullanici.SLSMAN_PASSWORD));
                request.ContentLength = buffer.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(buffer, 0, buffer.Length);
                }
                string json = null;
                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    var reader = new StreamReader(response.GetResponseStream());
                    json = reader.ReadToEnd();
                }
                //array yerine dynamic gibi bilinmeyen bir json nesnesi deseride.
                var res = JsonConvert.DeserializeObject<dynamic>(json);
                accessToken = res.access_token;
            }
            catch (Exception)
            {
            }
            // Returns the static token whether or not this fetch succeeded, because any exception
            // above is swallowed by the empty catch and leaves the previous value in place.
            return accessToken;

        }
        /// <summary>
        /// Builds an 11-digit query value by interleaving time parts with a random 1 to 8 that is
        /// added to the year and also appended at the end. At 14:37 on day 5 of the third month,
        /// with rand 3 and a shifted year ending in 27, the parts are 1, 27, 4, 02, 3, 05, 7, 3,
        /// giving 12740230573. The month is zero-based.
        /// </summary>
        public string createTs()
        {
            Random rnd = new Random();
            int rand = rnd.Next(1, 9);
            var now = DateTime.Now;
            int yil = now.Year + rand;
            int ay = now.Month - 1;
            int gun = now.Day;
            int saat = now.Hour;
            int dakika = now.Minute;

            var rst = basaSifirEkle(saat, 2).Substring(0, 1) + yil.ToString().Substring(2)
                + basaSifirEkle(saat, 2).Substring(1, 1) + basaSifirEkle(ay, 2) + basaSifirEkle(dakika, 2).Substring(0, 1)
                + basaSifirEkle(gun, 2) + basaSifirEkle(dakika, 2).Substring(1, 1) + rand.ToString();
            return rst;
        }
        /// <summary>
        /// Bu fonksiyon bir numarayı belirtilen hane sayısına bakarak number un başına 0 ekler
        /// </summary>
        /// <param name="numara"></param>
        /// <param name="haneSayisi"></param>
        /// <returns></returns>
        private string basaSifirEkle(int numara, int haneSayisi)
        {
            string rst = "";
            // Left-pads with zeros up to haneSayisi: 7 with 2 gives 07, while 123 with 2 has a
            // negative difference and comes back unchanged.
            int fark = haneSayisi - numara.ToString().Length;
            if (fark >= 0)
            {
                for (int i = 0; i < fark; i++)
                {
                    rst = "0" + rst;
                }
            }
            rst = rst + numara;
            return rst;
        }
        /// <summary>
        /// Sistemden m320 için tanımlanan kullanıcı bilgilerini çeker
        /// </summary>
        private void m320ClientGetir()
        {
            // Takes the first system record and reads the ERP_PERSONEL entry of its AYAR_JSON
            // settings, itself a JSON string, into the shared m320Kullanici. A record must exist;
            // when ERP_PERSONEL is null, the user stays null.
            var sistemKayit = new BLL_SISTEM().GetAll().FirstOrDefault();
            string ayarlarJson = sistemKayit.AYAR_JSON;
            var ayarlar = JsonConvert.DeserializeObject<Ayarlar>(ayarlarJson);

            if (ayarlar.ERP_PERSONEL != null)
            {
                StaticSinif.m320Kullanici = JsonConvert.DeserializeObject<VW_MMX_CLIENT>(ayarlar.ERP_PERSONEL);
            }
        }
    }
}
