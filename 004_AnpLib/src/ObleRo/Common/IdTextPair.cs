/*
 * Holds a mutable record of an identifier, display text and an optional format prefix, all of
 * which can be changed after construction.
 */
namespace AnpLib.Common
{
    /// <summary>
    /// ID＋テキストのペアを管理する
    /// </summary>
    public class IdTextPair
    {
        private string idValue;
        private string textValue;
        private string prefixValue;
        public string Id { get { return idValue; } set { idValue = value; } }
        public string Text { get { return textValue; } set { textValue = value; } }
        public string Prefix { get { return prefixValue; } set { prefixValue = value; } }
        /// <summary>
        /// コンストラクタ
        /// コンストラクタのデフォルト引引数がある場合、引数差異ないクラスに対して
        /// Resolveに失敗する。利用時には、同引数数のクラスを全書きしないと使えない場合が有る。
        /// <param name="id">ID</param>
        /// <param name="text">表示のためのテキスト</param>
        /// <param name="prefix">表示のString.format用の書式指定子。(他のメソッド引数には使われない)</param>
        /// </summary>
        public IdTextPair(string id, string text, string prefix = "")
        {
            this.Id = id;
            this.Text = text;
            // Prefix defaults to an empty string when the caller omits it, so it is null only if
            // null is passed explicitly.
            this.Prefix = prefix;
        }
    }
}
