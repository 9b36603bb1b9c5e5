/*
 * Two holders of shared static values. The first exposes named strings, each property calling a
 * lookup with a fixed integer key on every read, plus one string field filled once when the class
 * is first used. The second holds four integer values that its static constructor sets.
 */
namespace yaanp
{
    public class FceExcelHiddenRowIdentityString
    {

        public static string Title { get { return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3210); } }
        public static string GenDate { get { return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3224); } }
        public static string ExpertInfo { get { return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3242); } }
        public static string ExtraInfo { get { return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3276); } }
        public static string ExtraText { get { return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3298); } }
        public static string TesteeInfo { get { return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3320); } }
        public static string Summary { get { return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3344); } }
        public static string End { get { return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3266); } }
        /// <summary>
        /// This is a public, writable field rather than a property, so the constructor's value
        /// holds only until other code assigns it.
        /// </summary>
        public static string ReturnInNameReplaceString;

        static FceExcelHiddenRowIdentityString()
        {
            ReturnInNameReplaceString = (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3362);
        }

        public FceExcelHiddenRowIdentityString()
        {
        }
    }
    public class AhpSurveyColorIndexNumber
    {
        public static int Left;
        public static int Center;
        public static int Right;

        public static int Ori;
        /// <summary>
        /// The runtime runs this constructor once, before any of the fields are first read. The
        /// numbers are starting values only, because the fields stay writable.
        /// </summary>
        static AhpSurveyColorIndexNumber()
        {
            Left = 12;
            Center = 8;
            Right = 52;
            Ori = 42;
        }

        public AhpSurveyColorIndexNumber()
        {
        }
    }
}
