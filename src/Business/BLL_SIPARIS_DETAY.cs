/*
 * Gives order line rows the shared read, add and update operations and adds none of its own.
 */
using MELRAVEX_DAL.Entity;

namespace VELRILOR.Business
{
    public class BLL_SIPARIS_DETAY : BllBaseAbstract<TBL_SIPARIS_DETAY>
    {
    }
}
