/*
 * Eleven UI themes with explicit values 0 through 10, so each member keeps a fixed integer.
 */
namespace yaanp.Models {
    public enum UiTheme {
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
    }
}
