/*
 * Linear scan for the first element with a matching Id; throws InvalidOperationException if none
 * matches.
 */
using System.Linq;
public static class MastersExtension
{
    public static T GetElement<T>(this T[] ary, int id) where T : IMasters
    {
        return ary.First(x => x.Id == id);
    }
}
