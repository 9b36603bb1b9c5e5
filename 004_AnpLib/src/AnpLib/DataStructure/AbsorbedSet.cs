using System.Collections.Generic;

namespace AnpLib.DataStructure
{
    /// <summary>
    /// 一个节点（或元素群）在某一元素群中所吸收（被其影响）的元素集合
    /// </summary>
    public class AbsorbedSet
    {
        public AbsorbedSet(ModelElement owner)
        {
            Owner = owner;
            Elements = new List<ModelElement>();
        }

        /// <summary>
        /// 吸收这些元素的节点或元素群
        /// </summary>
        public ModelElement Owner { get; set; }

        /// <summary>
        /// 被吸收元素所在的元素群ID；元素群层的集合为空串
        /// </summary>
        public string ClusterId { get; set; }

        public AbsorbedSetType SetType { get; set; }

        public List<ModelElement> Elements { get; set; }
    }
}
