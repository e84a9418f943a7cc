// Stand-in for the delivery platform's (YemekSepeti) service reference: the platform cannot be
// reached here. It takes the state reports that YemekSepetiEntegrasyon sends and keeps the last
// state reported for each order id, so a run or a test can read it.
using System.Collections.Concurrent;

namespace VELRILOR.Business.YemekSepeti
{
    public enum OrderStates
    {
        Delivered
    }

    public class YemekSepetiServisClient
    {
        /// <summary>
        /// The last state reported for each order id.
        /// </summary>
        public static readonly ConcurrentDictionary<long, OrderStates> SonDurumlar = new ConcurrentDictionary<long, OrderStates>();

        public void UpdateOrder(long orderId, OrderStates state, string reason)
        {
            SonDurumlar[orderId] = state;
        }
    }
}
