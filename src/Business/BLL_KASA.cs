/*
 * Gives TBL_KASA rows the shared read, add and update operations and adds none of its own.
 */
using MELRAVEX_DAL.Entity;

namespace VELRILOR.Business
{
    public class BLL_KASA : BllBaseAbstract<TBL_KASA>
    {
    }
}
