using MELRAVEX_DAL.Entity;
using System.Linq;

namespace VELRILOR.Business
{
    public class BLL_MASA : BllBaseAbstract<TBL_MASA>
    {
        /// <summary>
        /// Masayı boş duruma (1) getirir: SiparisOlustur'un açtığını geri alır. Masa yoksa (perakende
        /// ya da paket sipariş) bir şey değişmez.
        /// </summary>
        public void MasayiBosalt(int masaID, bool rezerveKalsin)
        {
            TBL_MASA masa = GetAll(a => a.ID == masaID).FirstOrDefault();
            if (masa == null)
                return;
            masa.DURUM_ID = 1;
            masa.DETAY_MEVCUT = 0;
            masa.AKTIF_KISI_SAYISI = 0;
            masa.ACILIS_ZAMANI = null;
            Update(masa);
        }
    }
}
