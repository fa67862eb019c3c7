/*
 * Declares the classes that XmlSerializer maps a categories XML document onto: a root with domain
 * attributes and top-level categories, categories that nest recursively and carry localized names,
 * name/value attributes and parameters, and parameters that can nest too. Each public field is
 * bound to an XML attribute, text or repeated child element by its serialization attribute. The
 * XmlIgnore booleans ending in Specified follow XmlSerializer's convention of recording whether
 * the matching optional attribute was present.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Connectivity.Content.SchemaObjects.Categories
{
    /// <summary>
    /// The root of the categories XML document that CategoriesLoader reads
    /// </summary>
    [XmlRoot("Categories")]
    public class Categories
    {
        [XmlAttribute]
        public string DomainName;

        [XmlAttribute]
        public bool IsHidden;

        [XmlElement("Category")]
        public CategoryType[] Category;
    }

    /// <summary>
    /// One category node; its Category field holds child categories of this same type, which lets
    /// the tree nest to any depth.
    /// </summary>
    public class CategoryType
    {
        [XmlAttribute]
        public string InternalName;

        [XmlElement("DisplayName")]
        public LocalString[] DisplayName;

        [XmlAttribute]
        public bool IsDomain;

        [XmlAttribute]
        public string Icon;

        [XmlAttribute]
        public bool SpecialAuthoring;

        /// <summary>
        /// Set when SpecialAuthoring was present on reading, and SpecialAuthoring is only written
        /// when this is true, so an absent attribute is not confused with false.
        /// </summary>
        [XmlIgnore]
        public bool SpecialAuthoringSpecified;

        /// <summary>
        /// With no XmlArray name, the items sit inside an Attributes wrapper element, each one as
        /// an Attribute child.
        /// </summary>
        [XmlArrayItem("Attribute")]
        public AttributeType[] Attributes;

        /// <summary>
        /// Every other attribute of the element
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr;

        [XmlElement("CategoryParameter")]
        public CategoryParameterType[] CategoryParameter;

        [XmlElement("Category")]
        public CategoryType[] Category;
    }

    public class CategoryParameterType
    {
        [XmlAttribute]
        public string InternalName;

        /// <summary>
        /// The InternalName of the definition parameter this one references
        /// </summary>
        [XmlAttribute]
        public string DefinitionInternalName;

        [XmlAttribute]
        public bool IsCustom;

        [XmlIgnore]
        public bool IsCustomSpecified;

        [XmlAttribute]
        public string DefaultValue;

        [XmlAttribute]
        public int KeyWeight;

        /// <summary>
        /// Distinguishes a missing KeyWeight from an explicit 0.
        /// </summary>
        [XmlIgnore]
        public bool KeyWeightSpecified;

        [XmlAttribute]
        public bool IsDefinitionOnly;

        [XmlAttribute]
        public bool IsLocalizable;

        [XmlAttribute]
        public bool NoIndex;

        /// <summary>
        /// The XML value must match an enum member name, and other text makes deserialization fail.
        /// </summary>
        [XmlAttribute]
        public propertyTypeEnum DataType;

        [XmlAttribute]
        public string Units;

        [XmlElement("DisplayName")]
        public LocalString[] DisplayName;

        [XmlArrayItem("Attribute")]
        public AttributeType[] Attributes;

        [XmlAttribute]
        public bool IsOptional;

        [XmlIgnore]
        public bool IsOptionalSpecified;

        /// <summary>
        /// Parameters nest the same way categories do.
        /// </summary>
        [XmlElement("CategoryParameter")]
        public CategoryParameterType[] CategoryParameter;
    }

    /// <summary>
    /// For a DisplayName element with lang en-US and text Pump, lang becomes en-US and Value
    /// becomes Pump.
    /// </summary>
    public class LocalString
    {
        [XmlAttribute]
        public string lang;

        [XmlText]
        public string Value;
    }

    public class AttributeType
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string Value;
    }

    public enum propertyTypeEnum
    {
        /// <summary>
        /// The @ lets the C# keyword serve as a member name, and it is read and written in XML as
        /// string.
        /// </summary>
        @string,
        integer,
        real,
        boolean
    }
}
