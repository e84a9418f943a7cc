// Stand-in for the TurkPos payment gateway's service reference (servisTurkPos): the gateway cannot
// be reached here. It computes the hash and does the gateway's checks itself (credentials present,
// card number passes the Luhn check, expiry month valid and not past, amount a positive number,
// hash equal to SHA2B64 of the fields in the order SanalPosOdeme builds it); a failed check answers
// a negative Sonuc with the reason. It is a billing stand-in: a payment that passes every check is
// still declined (Sonuc 0, unpaid) unless a test's own call sets OdemeOnayla.
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace servisTurkPos
{
    public class ST_WS_Guvenlik
    {
        public string CLIENT_CODE { get; set; }
        public string CLIENT_USERNAME { get; set; }
        public string CLIENT_PASSWORD { get; set; }
    }

    public class ST_TP_Islem_Odeme
    {
        public int Sonuc { get; set; }
        public string Sonuc_Str { get; set; }
        public string UCD_URL { get; set; }
    }

    public class ST_Genel_Sonuc
    {
        public int Sonuc { get; set; }
        public string Sonuc_Str { get; set; }
    }

    public class TurkPosWSPRODSoapClient
    {
        public enum EndpointConfiguration
        {
            TurkPos_x0020_WS_x0020_PRODSoap
        }

        /// <summary>
        /// False (the default): every payment that passes the checks is declined as unpaid. Only a
        /// test's own call sets it.
        /// </summary>
        public static bool OdemeOnayla = false;

        /// <summary>
        /// The endpoint configuration is ignored and no channel is built; a client generated by
        /// dotnet-svcutil sets its binding and address from it.
        /// </summary>
        public TurkPosWSPRODSoapClient(EndpointConfiguration endpointConfiguration)
        {
        }

        public Task<string> SHA2B64Async(string data)
        {
            return Task.FromResult(Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(data))));
        }

        public Task<ST_Genel_Sonuc> BIN_SanalPosAsync(ST_WS_Guvenlik guvenlik, string bin)
        {
            ST_Genel_Sonuc sonuc = new ST_Genel_Sonuc { Sonuc = 1 };
            if (bin == null || bin.Length != 6 || !bin.All(char.IsAsciiDigit))
            {
                sonuc.Sonuc = -1;
                sonuc.Sonuc_Str = "BIN must be six digits";
                return Task.FromResult(sonuc);
            }
            int ilkIki = int.Parse(bin.Substring(0, 2));
            int ilkDort = int.Parse(bin.Substring(0, 4));
            if (bin[0] == '4')
                sonuc.Sonuc_Str = "VISA";
            else if ((ilkIki >= 51 && ilkIki <= 55) || (ilkDort >= 2221 && ilkDort <= 2720))
                sonuc.Sonuc_Str = "MASTERCARD";
            else if (ilkIki == 34 || ilkIki == 37)
                sonuc.Sonuc_Str = "AMEX";
            else if (ilkDort == 9792)
                sonuc.Sonuc_Str = "TROY";
            else
            {
                sonuc.Sonuc = 0;
                sonuc.Sonuc_Str = "Unknown card scheme";
            }
            return Task.FromResult(sonuc);
        }

        /// <summary>
        /// Answers locally from the checks below and sends nothing; the generated client would post
        /// this SOAP call to the gateway and return the gateway's reply.
        /// </summary>
        public Task<ST_TP_Islem_Odeme> TP_Islem_OdemeAsync(ST_WS_Guvenlik guvenlik, int sanalPosID, string guid, string kartSahibi,
            string kartNumarasi, string aySonKullanim, string yilSonKullanim, string cvc, string telefon, string basariliDonusUrl,
            string hataliDonusUrl, string siparisID, string siparisAciklama, int taksit, string islemTutari, string toplamTutar,
            string hash, string islemGuvenlikTipi, string ipAdresi, string yonlendirmeUrl, string ekVeri1, string ekVeri2,
            string ekVeri3, string ekVeri4, string ekVeri5)
        {
            ST_TP_Islem_Odeme sonuc = new ST_TP_Islem_Odeme();
            if (string.IsNullOrWhiteSpace(guvenlik.CLIENT_CODE) || string.IsNullOrWhiteSpace(guvenlik.CLIENT_USERNAME)
                || string.IsNullOrWhiteSpace(guvenlik.CLIENT_PASSWORD) || string.IsNullOrWhiteSpace(guid))
                Hata(sonuc, -1, "Missing credentials");
            else if (!LuhnGecerli(kartNumarasi))
                Hata(sonuc, -2, "Invalid card number");
            else if (!SonKullanimGecerli(aySonKullanim, yilSonKullanim))
                Hata(sonuc, -3, "Invalid or past expiry date");
            else if (!TutarGecerli(islemTutari) || !TutarGecerli(toplamTutar))
                Hata(sonuc, -4, "Amount must be a positive number");
            else if (hash != SHA2B64Async(guvenlik.CLIENT_CODE.Trim() + guid + sanalPosID + taksit + islemTutari
                + toplamTutar + siparisID + basariliDonusUrl + hataliDonusUrl).Result)
                Hata(sonuc, -5, "Hash does not match");
            else if (!OdemeOnayla)
                Hata(sonuc, 0, "Payment declined: unpaid");
            else
            {
                sonuc.Sonuc = 1;
                sonuc.Sonuc_Str = "Approved, 3D step pending";
                sonuc.UCD_URL = yonlendirmeUrl + "?SiparisID=" + Uri.EscapeDataString(siparisID);
            }
            return Task.FromResult(sonuc);
        }

        private static void Hata(ST_TP_Islem_Odeme sonuc, int kod, string neden)
        {
            sonuc.Sonuc = kod;
            sonuc.Sonuc_Str = neden;
        }

        private static bool LuhnGecerli(string numara)
        {
            if (numara == null || numara.Length < 12 || numara.Length > 19 || !numara.All(char.IsAsciiDigit))
                return false;
            int toplam = 0;
            for (int i = 0; i < numara.Length; i++)
            {
                int rakam = numara[numara.Length - 1 - i] - '0';
                if (i % 2 == 1)
                    rakam = rakam * 2 > 9 ? rakam * 2 - 9 : rakam * 2;
                toplam += rakam;
            }
            return toplam % 10 == 0;
        }

        private static bool SonKullanimGecerli(string ay, string yil)
        {
            if (!int.TryParse(ay, out int a) || !int.TryParse(yil, out int y) || a < 1 || a > 12 || y < 1000 || y > 9998)
                return false;
            return new DateTime(y, a, 1).AddMonths(1) > DateTime.Today;
        }

        private static bool TutarGecerli(string tutar)
        {
            return decimal.TryParse((tutar ?? "").Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal t) && t > 0;
        }
    }
}
