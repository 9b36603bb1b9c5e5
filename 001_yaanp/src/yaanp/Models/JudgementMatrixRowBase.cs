/*
 * Acts as a dynamic row whose members are read and written by name through a dictionary, so a
 * row's columns can be defined at runtime.
 */
using System.Collections.Generic;
using System.Dynamic;

namespace yaanp.Models
{
    public class JudgementMatrixRowBase : DynamicObject
    {
        private Dictionary<string, object> _properties;
        public JudgementMatrixRowBase()
        {
            _properties = new Dictionary<string, object>();
        }
        /// <summary>
        /// Keeps a reference to the given dictionary, so member sets also change the caller's
        /// dictionary.
        /// </summary>
        public JudgementMatrixRowBase(Dictionary<string, object> properties)
        {
            _properties = properties;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            string name = binder.Name;
            // Returns false for a name that was never set, which makes a C# dynamic read throw.
            return _properties.TryGetValue(name, out result);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            string name = binder.Name;
            _properties[name] = value;
            return true;
        }
    }
}
