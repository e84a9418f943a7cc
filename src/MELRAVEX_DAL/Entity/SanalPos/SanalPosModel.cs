/*
 * Carries a virtual POS reply: a result code and text, a success flag, and any 3D verification
 * step with its address.
 */
namespace MELRAVEX_DAL.Entity.SanalPos.TurkPos
{
    public class SanalPosModel
    {
        public string SonucKodu { get; set; }
        public string SonucMesaji { get; set; }
        public bool IslemDurumu { get; set; }
        public bool Guvenlik3D { get; set; }
        public string Guvenlik3DAdress { get; set; }
    }
}
