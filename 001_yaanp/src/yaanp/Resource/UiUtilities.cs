using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace yaanp.Resource
{
    /// <summary>
    /// Reads texts from XML files embedded in the program (Resources/Texts/*.xml): each text is an
    /// element &lt;Text Key="..."&gt;value&lt;/Text&gt;.
    /// </summary>
    public static class UiUtilities
    {
        /// <summary>
        /// The text stored under the key in the embedded resource, or null when the key is missing.
        /// </summary>
        public static object LoadValueEmbededRecources(string resourceName, string key)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                foreach (var text in XDocument.Load(stream).Root.Elements("Text"))
                {
                    if ((string)text.Attribute("Key") == key)
                    {
                        return text.Value;
                    }
                }
            }

            return null;
        }
    }
}
