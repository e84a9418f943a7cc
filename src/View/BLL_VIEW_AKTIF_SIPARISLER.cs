using MELRAVEX_DAL.Entity;
using System.Collections.Generic;
using VELRILOR.Business;

namespace VELRILOR.View
{
    public class BLL_VIEW_AKTIF_SIPARISLER : BllBaseAbstract<VW_SIPARIS_BASLIK_AKTIF>
    {
        /// <summary>
        /// Masada açık duran siparişler (masa siparişi: SIPARIS_TIP 1, masa KAYNAK_REF)
        /// </summary>
        public List<VW_SIPARIS_BASLIK_AKTIF> AktifSiparisBaslikListesiMasaBazli(int masaID)
        {
            return GetAll(a => a.SIPARIS_TIP == 1 && a.KAYNAK_REF == masaID);
        }
    }
}
