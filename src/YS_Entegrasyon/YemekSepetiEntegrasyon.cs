using VELRILOR.Business.YemekSepeti;

namespace VELRILOR.YS_Entegrasyon
{
    /// <summary>
    /// YemekSepeti platformuyla konuşan katman
    /// </summary>
    public class YemekSepetiEntegrasyon
    {
        /// <summary>
        /// Siparişin yeni durumunu platforma servis istemcisiyle bildirir
        /// </summary>
        public void _UpdateOrder(long orderId, OrderStates state, string reason)
        {
            YemekSepetiServisClient servis = new YemekSepetiServisClient();
            servis.UpdateOrder(orderId, state, reason);
        }
    }
}
