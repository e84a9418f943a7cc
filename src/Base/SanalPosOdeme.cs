/*
 * Starts a card payment through a SOAP virtual POS client and reports the outcome as a
 * SanalPosModel. OdemeIslemi normalizes the card expiry, builds success and failure return URLs
 * for the order and has the service hash a security string. It then sends the payment with the
 * credentials from GuvenlikNesnesiTurkPos and the machine's public IP from DisIpAdresi. Every
 * service call blocks on its async result, and each method creates its own client.
 */
using MELRAVEX_DAL;
using MELRAVEX_DAL.Entity;
using MELRAVEX_DAL.Entity.SanalPos.KuveytTurk;
using MELRAVEX_DAL.Entity.SanalPos.TurkPos;
using servisTurkPos;
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace VELRILOR.Base
{
    public class SanalPosOdeme
    {
        public SanalPosOdeme()
        {
            // These ServicePointManager settings are process-wide, so constructing this class
            // turns off Expect: 100-continue and limits later HttpWebRequest-based connections to
            // TLS 1.2.
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }
        public SanalPosModel OdemeIslemi(KrediKartiModel krediKarti, TBL_SANALPOS_AUTH authModel, string siparisID)
        {
            TurkPosWSPRODSoapClient turkPosServis = new TurkPosWSPRODSoapClient(TurkPosWSPRODSoapClient.EndpointConfiguration.TurkPos_x0020_WS_x0020_PRODSoap);
            SanalPosModel rst = new SanalPosModel();

            // SonKullanim must contain a '/' with the month before it and the year after; spaces
            // are removed, and a two-character year gets 20 prepended.
            string[] sonKullanim = krediKarti.SonKullanim.Split('/');
            string aySonKullanim = sonKullanim[0].Replace(" ", "");
            string yilSonKullanim = sonKullanim[1].Replace(" ", "");
            string odenecekTutar = krediKarti.CekilecekTutarStr;
            string basariliDonusUrl = StaticSinif.odemeDonusAdresi + "/OdemeDetay/Sonuc?OdemeSonuc=0&SiparisID=" + siparisID;
            string hataliDonusUrl = StaticSinif.odemeDonusAdresi + "/OdemeDetay/Sonuc?OdemeSonuc=1&SiparisID=" + siparisID;
            string yonlendirmeUrl = "https://turkpos.api/ETSPreIslemOdeme.aspx";
            yilSonKullanim = yilSonKullanim.Length == 2 ? "20" + yilSonKullanim : yilSonKullanim;

            var guvenlik = GuvenlikNesnesiTurkPos(authModel);
            // Concatenates client code, GUID, a literal 11, the amount twice, the order ID and
            // both return URLs. The same amount, order ID and URLs go into the payment call, so a
            // change to those arguments must be matched here.
            var guvenlikKodu = authModel.CLIENT_CODE.Trim() + authModel.GUID.Trim() + "11" + odenecekTutar + odenecekTutar + siparisID + basariliDonusUrl + hataliDonusUrl;
            var hash = TurkPosIslemHashDegeriHesaplama(guvenlikKodu);

            ST_TP_Islem_Odeme odemeSonucu = turkPosServis.TP_Islem_OdemeAsync(
                                                guvenlik,
                                                1,
                                                authModel.GUID.Trim(),
                                                krediKarti.KartSahibi,
                                                krediKarti.KartNumarasi.Replace(" ", ""),
                                                aySonKullanim,
                                                yilSonKullanim,
                                                krediKarti.Cvc,
                                                authModel.CLIENT_PHONE_NUMBER.Trim(),
                                                basariliDonusUrl,
                                                hataliDonusUrl,
                                                siparisID,
                                                "",
                                                1,
                                                odenecekTutar,
                                                odenecekTutar,
                                                hash,
                                                "1",
                                                DisIpAdresi(),
                                                yonlendirmeUrl,
                                                "",
                                                "",
                                                "",
                                                "",
                                                ""
                                                ).Result;

            // A positive Sonuc marks the request accepted and stores UCD_URL as the 3D page
            // address; zero or negative codes are passed back with the service's message.
            int sonuc = Convert.ToInt32(odemeSonucu.Sonuc);
            if (sonuc > 0)
            {
                rst.SonucKodu = "1";
                rst.SonucMesaji = "İşlem başarılı";
                rst.IslemDurumu = true;
                rst.Guvenlik3D = true;
                rst.Guvenlik3DAdress = odemeSonucu.UCD_URL;
            }
            else
            {
                rst.SonucKodu = sonuc.ToString();
                rst.SonucMesaji = odemeSonucu.Sonuc_Str;
                rst.IslemDurumu = false;
            }
            return rst;
        }
        public string DisIpAdresi()
        {
            using WebClient client = new WebClient();
            // Fetches an external IP echo page and returns the first dotted four-number group in
            // it, or an empty string when there is none.
            string ipInfo = client.DownloadString("http://checkip.dyndns.org");
            ipInfo = new Regex("\\b\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}\\b").Match(ipInfo).Value;
            return ipInfo;
        }
        public string TurkPosIslemHashDegeriHesaplama(string data)
        {
            TurkPosWSPRODSoapClient turkPosServis = new TurkPosWSPRODSoapClient(TurkPosWSPRODSoapClient.EndpointConfiguration.TurkPos_x0020_WS_x0020_PRODSoap);
            // The hash is computed by the remote service, one SOAP round trip per call.
            return turkPosServis.SHA2B64Async(data).Result;
        }
        public ST_Genel_Sonuc BinGetir(string binKodu, TBL_SANALPOS_AUTH authModel)
        {
            TurkPosWSPRODSoapClient turkPosServis = new TurkPosWSPRODSoapClient(TurkPosWSPRODSoapClient.EndpointConfiguration.TurkPos_x0020_WS_x0020_PRODSoap);
            return turkPosServis.BIN_SanalPosAsync(GuvenlikNesnesiTurkPos(authModel), binKodu).Result;
        }
        /// <summary>
        /// authModel is dynamic, so its members are resolved at run time; CLIENT_USER_NAME feeds
        /// CLIENT_USERNAME.
        /// </summary>
        public ST_WS_Guvenlik GuvenlikNesnesiTurkPos(dynamic authModel)
        {
            ST_WS_Guvenlik guvenlik = new ST_WS_Guvenlik
            {
                CLIENT_CODE = authModel.CLIENT_CODE,
                CLIENT_USERNAME = authModel.CLIENT_USER_NAME,
                CLIENT_PASSWORD = authModel.CLIENT_PASSWORD
            };
            return guvenlik;
        }
    }
}
