namespace VELRILOR.Business.Getir
{
    /// <summary>
    /// Parts of an order received from the delivery platform; none of their fields is read here.
    /// </summary>
    public class Client
    {
    }

    public class Courier
    {
    }

    public class Product
    {
    }

    public class Restaurant
    {
    }
}
