/*
 * Gives TBL_SISTEM rows the shared read, add and update operations and adds none of its own.
 */
using MELRAVEX_DAL.Entity;
using VELRILOR.Business;

namespace VELRILOR.Base
{
    public class BLL_SISTEM : BllBaseAbstract<TBL_SISTEM>
    {
    }
}
