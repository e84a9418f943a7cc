/*
 * Checks the price totals for a single line, for view lines and for in-memory lines, and checks
 * that a delivery-platform order JSON is read into Root and its parts.
 */
using MELRAVEX_DAL.Entity;
using Newtonsoft.Json;
using System.Collections.Generic;
using VELRILOR.Base;
using VELRILOR.Business.Getir;
using Xunit;

namespace VELRILOR.Tests
{
    public class FiyatVeGetirTests
    {
        [Fact]
        public void FiyatHesapla_SatirSiparisSatirlariVeGeciciSatirlar_OdenmemisKalaniVerir()
        {
            BllOrtak ortak = new BllOrtak();

            // The expected values fit the arguments unit price, quantity and paid quantity: 12.50
            // x 3 = 37.50, with 1 x 12.50 paid, leaving 25.
            FiyatEnt tek = ortak.FiyatHesapla(12.50m, 3, 1);
            Assert.Equal(37.50m, tek.Toplam);
            Assert.Equal(12.50m, tek.OdenenToplam);
            Assert.Equal(25.00m, tek.GenelToplam);
            Assert.Equal(25.00m, tek.IndirimliGenelToplam);

            FiyatEnt satirlar = ortak.FiyatHesapla(new List<VW_SIPARIS_DETAY>
            {
                new VW_SIPARIS_DETAY { BIRIM_FIYAT = 12.50m, MIKTAR = 3, ODENEN_MIKTAR = 1 },
                new VW_SIPARIS_DETAY { BIRIM_FIYAT = 4m, MIKTAR = 0.5, ODENEN_MIKTAR = 0 }
            });
            // 37.50 plus 4 x 0.5 = 2 gives 39.50; less the 12.50 paid, that leaves 27, which is
            // also the unconfirmed discounted total when no line has a discount.
            Assert.Equal(39.50m, satirlar.Toplam);
            Assert.Equal(27.00m, satirlar.GenelToplam);
            Assert.Equal(27.00m, satirlar.OnaylanmamisIndirimliGenelToplam);

            FiyatEnt gecici = ortak.FiyatHesapla(new List<VW_SIPARIS_DETAY_TEMP>
            {
                new VW_SIPARIS_DETAY_TEMP { BIRIM_FIYAT = 12.50m, MIKTAR = 3, ODENEN_MIKTAR = 1 }
            });
            Assert.Equal(25.00m, gecici.GenelToplam);
            Assert.Equal(12.50m, gecici.OdenenToplam);
        }

        [Fact]
        public void GetirSiparisJson_RootaIcParcalariylaOkunur()
        {
            // The checkout date carries no offset, the price is a fraction, and courier is an
            // empty object.
            string json = "{\"id\":\"6123\",\"status\":400,\"isScheduled\":false,\"client\":{\"name\":\"Ayse\"},\"courier\":{},"
                + "\"products\":[{\"name\":\"Pide\"},{\"name\":\"Ayran\"}],\"totalPrice\":185.5,\"checkoutDate\":\"2026-12-13T12:30:00\","
                + "\"restaurant\":{\"id\":\"r1\"},\"paymentMethod\":2,\"paymentMethodText\":{\"en\":\"Cash\",\"tr\":\"Nakit\"}}";

            Root siparis = JsonConvert.DeserializeObject<Root>(json);

            Assert.Equal("6123", siparis.id);
            Assert.Equal(400, siparis.status);
            Assert.Equal(185.5, siparis.totalPrice);
            Assert.Equal(12, siparis.checkoutDate.Month);
            Assert.NotNull(siparis.client);
            // An empty JSON object still deserializes to an instance, not to null.
            Assert.NotNull(siparis.courier);
            Assert.NotNull(siparis.restaurant);
            Assert.Equal(2, siparis.products.Count);
            // Nested keys fill the properties of the same name in Root's parts.
            Assert.Equal("Nakit", siparis.paymentMethodText.tr);
        }
    }
}
