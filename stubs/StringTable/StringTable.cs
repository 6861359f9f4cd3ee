// Stand-in for the program's string table. The real table hides the program's own strings and
// is not decoded here: each id gives a value that is not the hidden text, distinct per id,
// non-empty, and made of letters and digits only.
namespace StringTable
{
    public static class StringTable
    {
        public static string Get(int id)
        {
            return "S" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
