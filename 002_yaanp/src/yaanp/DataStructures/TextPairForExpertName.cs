namespace yaanp.DataStructures
{
    /// <summary>
    /// 该类主要是用于重复输入专家评价之时。
    /// <para>该类包含属性：</para>
    /// <para>（1）专家姓名，方便用户点击进入该专家</para>
    /// <para>（2）添加评价数据时填写的数据文件的备注</para>
    /// <para>FuLLName属性 --> 作为一个text呈现在窗体上</para>
    /// </summary>
    public class TextPairForExpertName
    {
        /// <summary>
        /// 专家姓名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 当前专家输入的该条评价数据文件名字的备注
        /// <para>为空说明：改专家输入了1个评价数据文件，但是当前并未填写任何备注</para>
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// fullName = Name + 备注文字 + Comment;
        /// </summary>
        public string FullName { get { return Name + "备注" + Comment; } }
        /// <summary>
        /// Stores the name and comment as given. Nothing here trims or checks either string.
        /// </summary>
        public TextPairForExpertName(string name, string comment)
        {
            Name = name;
            Comment = comment;
        }
    }
}
