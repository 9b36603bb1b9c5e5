/*
 * Enums for text colour, tree layout direction and UI theme, plus the delegate signature used to
 * pass update details to a dialog.
 */
namespace yaanp.Models
{
    public enum ExtraTextColor
    {
        Black = 0,
        Gray = 1,
        Blue = 2,
        Red = 3
    }

    public enum TreeLayoutDirection
    {
        Down = 0,
        Up = 1,
        Left = 2,
        Right = 3,
        Radial = 4,
        Tipover = 5,
        VMindmap = 6,
        HMindmap = 7
    }

    /// <summary>
    /// Explicit values from 0 to 11 keep persisted theme choices mapped if members move.
    /// </summary>
    public enum UiTheme
    {
        GreenLight = 0,
        GreenDark = 1,
        FluentDark = 2,
        FluentLight = 3,
        Material = 4,
        Office2016Blue = 5,
        Office2016Ocean = 6,
        Office2016Green = 7,
        Office2016Red = 8,
        Office2016Purple = 9,
        Windows7 = 10,
        SystemDefault = 11
    }

    /// <summary>
    /// Takes an update's summary, detailed text, PDF and URL references, and an MD5 value, all as
    /// strings.
    /// </summary>
    public delegate void UpdateInvokeDialogDelegate(string info, string detailInfo, string detailPdf, string url, string md5);
}
