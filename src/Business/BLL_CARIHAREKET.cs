/*
 * Writes one account movement row, built from its arguments and stamped with the local time,
 * through the shared Add.
 */
using MELRAVEX_DAL.Entity;
using System;

namespace VELRILOR.Business
{
    public class BLL_CARIHAREKET : BllBaseAbstract<TBL_CARIHAREKET>
    {
        /// <summary>
        /// Cari hesaba bir hareket yazar
        /// </summary>
        public bool CariHareketEkle(int cariID, short hareketTipi, decimal tutar, string aciklama, int belgeID, int personelID, int odemeTipID, int siparisID, int kaynakCariID)
        {
            // Every argument is stored as given, so an ID of 0 is saved as 0 rather than null.
            TBL_CARIHAREKET hareket = new TBL_CARIHAREKET
            {
                CARI_ID = cariID,
                HAREKET_TIPI = hareketTipi,
                TUTAR = tutar,
                ACIKLAMA = aciklama,
                BELGE_ID = belgeID,
                PERSONEL_ID = personelID,
                ODEME_TIP_ID = odemeTipID,
                SIPARIS_ID = siparisID,
                KAYNAK_CARI_ID = kaynakCariID,
                ISLEM_TARIHI = DateTime.Now
            };
            // True when SaveChanges reports a written row; a failed save throws instead of
            // returning false.
            return Add(hareket);
        }
    }
}
