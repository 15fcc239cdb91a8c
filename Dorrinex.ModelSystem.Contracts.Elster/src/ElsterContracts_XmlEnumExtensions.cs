using System;
using System.Reflection;
using System.Xml.Serialization;

namespace Dorrinex.ModelSystem.Contracts.Elster
{
    /// <summary>
    /// Gives the XML name of a contract enum value: the name of its [XmlEnum] attribute,
    /// or the member name when it has none (e.g. headerVersionSType.Item12 gives "12").
    /// </summary>
    public static class XmlEnumExtensions
    {
        public static string XmlEnumToString(this Enum value)
        {
            var name = value.ToString();
            var field = value.GetType().GetField(name, BindingFlags.Public | BindingFlags.Static);
            var attribute = field == null ? null : (XmlEnumAttribute)Attribute.GetCustomAttribute(field, typeof(XmlEnumAttribute));
            return attribute?.Name ?? name;
        }
    }
}
