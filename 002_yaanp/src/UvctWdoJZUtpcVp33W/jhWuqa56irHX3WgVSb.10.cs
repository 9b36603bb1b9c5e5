namespace UvctWdoJZUtpcVp33W
{
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        internal sealed partial class QgeoUjG7FXPoMfGGkj
        {
        }
    }
}
