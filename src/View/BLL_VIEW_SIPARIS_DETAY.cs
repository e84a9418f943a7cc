/*
 * Reads order line view rows for one order or for a list of orders, with the filter applied in the
 * database.
 */
using MELRAVEX_DAL.Entity;
using System.Collections.Generic;
using VELRILOR.Business;

namespace VELRILOR.View
{
    public class BLL_VIEW_SIPARIS_DETAY : BllBaseAbstract<VW_SIPARIS_DETAY>
    {
        public List<VW_SIPARIS_DETAY> AktifSiparisDetayViewBySiparisID(int siparisID)
        {
            return GetAll(a => a.SIPARIS_ID == siparisID);
        }

        public List<VW_SIPARIS_DETAY> AktifSiparisDetayViewBySiparisIDList(List<int> siparisIDList)
        {
            // Contains becomes an SQL IN list, and an empty list returns no rows.
            return GetAll(a => siparisIDList.Contains(a.SIPARIS_ID.Value));
        }
    }
}
