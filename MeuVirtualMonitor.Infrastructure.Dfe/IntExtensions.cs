/*
 * Converts text to an int, returning 0 instead of throwing for null, empty, non-numeric or
 * out-of-range input.
 */
namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    public static class IntExtensions
    {
        public static int ParseToInt(this string input)
        {
            return int.TryParse(input, out var val) ? val : 0;
        }
    }
}
