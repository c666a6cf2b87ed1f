/*
 * Declares an empty class that carries no data or behaviour.
 */
namespace LorroTra
{
    public class MenuParams
    {
    }
}
