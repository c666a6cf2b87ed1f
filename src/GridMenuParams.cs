/*
 * Declares an empty public class GridMenuParams with no members.
 */
namespace LorroTra
{
    public class GridMenuParams
    {
    }
}
