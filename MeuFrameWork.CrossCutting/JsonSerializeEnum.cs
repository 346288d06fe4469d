/*
 * Flags of JsonSerializer: the case of the first letter of names, names taken from XmlElement,
 * and leaving out members whose value is null.
 */
namespace MeuFrameWork.CrossCutting
{
    public enum JsonSerializeEnum
    {
        PriMinuscula,
        PriMaiuscula,
        XmlElement,
        NotElementNull
    }
}
