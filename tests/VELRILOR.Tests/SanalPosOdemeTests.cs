/*
 * Calls SanalPosOdeme with one shared set of POS credentials and a few test cards. It checks the
 * declined, approved, invalid-card and BIN-lookup results that SanalPosOdeme builds from the
 * TurkPos client. Approval is switched on through the static TurkPosWSPRODSoapClient.OdemeOnayla
 * flag, which the approval test turns on and resets.
 */
using MELRAVEX_DAL.Entity;
using MELRAVEX_DAL.Entity.SanalPos.KuveytTurk;
using MELRAVEX_DAL.Entity.SanalPos.TurkPos;
using servisTurkPos;
using VELRILOR.Base;
using Xunit;

namespace VELRILOR.Tests
{
    public class SanalPosOdemeTests
    {
        private static readonly TBL_SANALPOS_AUTH yetki = new TBL_SANALPOS_AUTH
        {
            CLIENT_CODE = "10738 ",
            GUID = "0c13d406-873b-403b-9c09-a5766840d98c",
            CLIENT_PHONE_NUMBER = "5551234567",
            CLIENT_USER_NAME = "pos_kullanici",
            CLIENT_PASSWORD = "pos_sifre"
        };

        /// <summary>
        /// Only the number and expiry vary between cards; the amount is written with a comma as the
        /// decimal separator.
        /// </summary>
        private static KrediKartiModel Kart(string numara, string sonKullanim)
        {
            return new KrediKartiModel { KartNumarasi = numara, SonKullanim = sonKullanim, CekilecekTutarStr = "100,50", KartSahibi = "Ali Veli", Cvc = "123" };
        }

        [Fact]
        public void OdemeIslemi_StandInReddederken3DBaslamaz_OnaydaGuvenlik3DAdresiVerir()
        {
            SanalPosOdeme pos = new SanalPosOdeme();
            Assert.Equal("127.0.0.1", pos.DisIpAdresi());

            // While approval is off, the payment is declined with code 0, even though this card is
            // written with spaces and a two-digit year.
            SanalPosModel red = pos.OdemeIslemi(Kart("4111 1111 1111 1111", "12 / 30"), yetki, "S-41");
            Assert.False(red.IslemDurumu);
            Assert.Equal("0", red.SonucKodu);
            Assert.Equal("Payment declined: unpaid", red.SonucMesaji);

            // The flag is static, so it is put back in finally; leaving it on would make later
            // tests see approvals.
            TurkPosWSPRODSoapClient.OdemeOnayla = true;
            try
            {
                SanalPosModel onay = pos.OdemeIslemi(Kart("4111111111111111", "12/2030"), yetki, "S-42");
                Assert.True(onay.IslemDurumu);
                Assert.True(onay.Guvenlik3D);
                // The 3D address ends with the order ID that was passed in, S-42.
                Assert.Equal("https://turkpos.api/ETSPreIslemOdeme.aspx?SiparisID=S-42", onay.Guvenlik3DAdress);
            }
            finally
            {
                TurkPosWSPRODSoapClient.OdemeOnayla = false;
            }
        }

        [Fact]
        public void OdemeIslemi_LuhnTutmayanKart_GeciddenGelenNedenleReddedilir()
        {
            // Changing the last digit of 4111 1111 1111 1111 from 1 to 2 breaks the Luhn check
            // digit, which gives code -2.
            SanalPosModel sonuc = new SanalPosOdeme().OdemeIslemi(Kart("4111 1111 1111 1112", "12/30"), yetki, "S-43");

            Assert.False(sonuc.IslemDurumu);
            Assert.Equal("-2", sonuc.SonucKodu);
            Assert.Equal("Invalid card number", sonuc.SonucMesaji);
        }

        [Fact]
        public void BinGetir_KartSemasiniVerir_AltiHaneDegilseEksiSonuc()
        {
            SanalPosOdeme pos = new SanalPosOdeme();

            ST_Genel_Sonuc visa = pos.BinGetir("411111", yetki);
            ST_Genel_Sonuc master = pos.BinGetir("540061", yetki);
            // Four digits are too few for a six-digit BIN, so the result is negative.
            ST_Genel_Sonuc hatali = pos.BinGetir("5400", yetki);

            Assert.Equal(1, visa.Sonuc);
            Assert.Equal("VISA", visa.Sonuc_Str);
            Assert.Equal("MASTERCARD", master.Sonuc_Str);
            Assert.True(hatali.Sonuc < 0);
        }
    }
}
