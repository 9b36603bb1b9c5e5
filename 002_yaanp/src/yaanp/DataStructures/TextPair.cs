namespace yaanp.DataStructures
{
    /// <summary>
    /// 该类主要是用于重复输入被评价人数据 之时。该类包含属性：
    /// <para>（1）考生姓名，方便用户点击进入该被评价人</para>
    /// <para>（2）添加评价数据时填写的数据文件的备注</para>
    /// <para>FuLLName属性 --> 作为一个text呈现在窗体上</para>
    /// </summary>
    public class TextPair
    {
        /// <summary>
        /// 被评价人姓名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 当前被评价人姓名输入的该条评价数据文件名字的备注
        /// <para>为空说明：改被评人输入了1个评价数据文件，但是当前并未填写任何备注</para>
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// fullName = Name + 备注文字 + Comment;
        /// <para>用于特定的数据呈现。也就是显示(examName+备注...)</para>
        /// </summary>
        public string FullName { get { return Name + "备注" + Comment; } }
        /// <summary>
        /// Stores the name and comment as given. Nothing here trims or checks either string.
        /// </summary>
        public TextPair(string name, string comment)
        {
            Name = name;
            Comment = comment;
        }
    }
}
