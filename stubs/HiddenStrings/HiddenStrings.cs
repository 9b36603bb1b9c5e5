// Stand-in for the obfuscator's hidden-string accessors that the code calls and that the obfuscator's
// runtime (left out of the build) would serve. It decodes nothing and holds no text of the program:
// for the number n it gives back the letter s followed by n ("s952"), the same each time. That is a
// valid XML name, so the code around each call runs, a message shows the token, and XML written with
// such names reads back. Every other name under which the code fetches a hidden string hands on to
// kgbOBx7BanbFa22Hp9.ol99ukmDA.
namespace btFy13pd5uf4WC4h18
{
    public static class kgbOBx7BanbFa22Hp9
    {
        public static string ol99ukmDA(int n)
        {
            return "s" + n.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

public static class Notes
{
    public static string GetInfo(int n)
    {
        return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(n);
    }
}

public static class Caa
{
    public static string Di(int n)
    {
        return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(n);
    }
}
