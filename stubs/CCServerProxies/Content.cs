// Stand-in for the Content Center server's proxy objects (CCServerProxies.Content), which
// are generated from the server's web service and can't be had here. Plain data classes with
// only the members that ObjectMarshaler converts to and from; no server is called.
using System;

namespace CCServerProxies.Content
{
    public class Category
    {
        public long Id;
        public string DomainName;
        public Guid InternalName;
        public string DisplayName1;
        public Guid Revision;
        public bool IsDomain;
        public string Icon;
        public string DisplayNameId;
        public Value[] DisplayName;
        public CategoryParameter[] CategoryParameter;
        public CategoryAttribute[] Attributes;
        public Category[] Subcategories;
    }

    public class CategoryParameter
    {
        public Guid InternalName;
        public string UnitType;
        public bool isLocalizable;
        public bool isModifier;
        public bool isOptional;
        public bool isDefOnly;
        public bool NoIndex;
        public Guid BaseParamName;
        public string DisplayNameId;
        public Value[] DisplayName;
        public string DisplayName1;
        public CategoryParameter[] CategoryParameter1;
        public CategoryAttribute[] Attributes;
    }

    public class CategoryAttribute
    {
        public string Name;
        public string Value;
    }

    public class Value
    {
        public string lang;
        public string Value1;
    }

    public class Domain
    {
        public long Id;
        public string Name;
        public bool IsVisible;
        public Guid Version;
    }
}
