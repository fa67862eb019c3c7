/*
 * Converts between the local content-center object model (categories, category parameters,
 * domains, localized names and attribute dictionaries) and the CCServerProxies.Content types, in
 * both directions. The ToProxyObject overloads walk a category tree recursively: each category
 * converts its display names, parameters (which recurse into sub-parameters), attributes and
 * subcategories. The FromProxyObject overloads rebuild the same tree and pass the owning Category
 * down, so rebuilt collections and parameters are tied to it and base-parameter references can be
 * looked up through it. All members are static and keep no state between calls. Null input
 * collections map to null, except attribute arrays, which become an empty dictionary.
 */
using System;
using CCServerProxies.Content;

namespace Connectivity.Library.Common.ContentCenter.Objects
{
    /// <summary>
    /// The ObjectMarshaler class is a utility class for converting to and from the various
    /// classes representing objects on the CC Server.
    /// </summary>
    public class ObjectMarshaler
    {
        #region Utility constructor
        /// <summary>
        /// The private constructor stops instances from being created, since every member is
        /// static.
        /// </summary>
        private ObjectMarshaler()
        {
        }
        #endregion

        #region Support for category related proxies
        /// <summary>
        /// Sizes the array from catList.Count and fills it in enumeration order. Each element goes
        /// through the single-category overload, which recurses into subcategories, so the whole
        /// subtree under each category is converted.
        /// </summary>
        public static CCServerProxies.Content.Category[] ToProxyObject(Categories catList)
        {
            if (catList == null)
                return null;

            CCServerProxies.Content.Category[] proxyCats = new CCServerProxies.Content.Category[catList.Count];
            Int32 i = 0;
            foreach (Category cat in catList)
            {
                CCServerProxies.Content.Category proxyCat = ObjectMarshaler.ToProxyObject(cat);
                proxyCats[i++] = proxyCat;
            }

            return proxyCats;
        }


        /// <summary>
        /// Expects a non-null category. The local single DisplayName goes to the proxy's
        /// DisplayName1, while the localized DisplayNames map goes to the proxy's DisplayName
        /// array. Recursion into Subcategories stops where SubCategories is null, because the
        /// collection overload returns null for it.
        /// </summary>
        public static CCServerProxies.Content.Category ToProxyObject(Category cat)
        {
            return new CCServerProxies.Content.Category
            {
                Id = cat.Id,
                DomainName = cat.DomainName,
                InternalName = cat.InternalName,
                DisplayName1 = cat.DisplayName,
                Revision = cat.Revision,
                IsDomain = cat.IsDomainCategory,
                Icon = cat.IconDataString,
                DisplayNameId = cat.DisplayNameIdStr,
                DisplayName = ObjectMarshaler.ToProxyObject(cat.DisplayNames),
                CategoryParameter = ObjectMarshaler.ToProxyObject(cat.Parameters),
                Attributes = ToProxyAttributes(cat.Attributes),
                Subcategories = ObjectMarshaler.ToProxyObject(cat.SubCategories)
            };
        }


        /// <summary>
        /// Turns each dictionary entry into a Name/Value pair. StringDictionary stores keys in
        /// lower case, so attribute names reach the proxy lower-cased. Entries come out in
        /// hashtable order, not insertion order.
        /// </summary>
        public static CCServerProxies.Content.CategoryAttribute[] ToProxyAttributes(System.Collections.Specialized.StringDictionary dict)
        {
            if (dict == null)
                return null;

            CCServerProxies.Content.CategoryAttribute[] attributes = new CCServerProxies.Content.CategoryAttribute[dict.Keys.Count];

            Int32 i = 0;
            foreach (System.Collections.DictionaryEntry kvp in dict)
            {
                CCServerProxies.Content.CategoryAttribute categoryAttr = new CCServerProxies.Content.CategoryAttribute();
                categoryAttr.Name = (String)kvp.Key;
                categoryAttr.Value = (String)kvp.Value;
                attributes[i++] = categoryAttr;
            }

            return attributes;
        }


        /// <summary>
        /// Produces one Value per language, with the language key in lang and the display text in
        /// Value1. The element is stored in the array before its fields are set; this works because
        /// the array holds a reference to the same object.
        /// </summary>
        public static CCServerProxies.Content.Value[] ToProxyObject(LocalizedNameDictionary dict)
        {
            if (dict == null)
                return null;

            CCServerProxies.Content.Value[] proxyList = new CCServerProxies.Content.Value[dict.Count];
            Int32 i = 0;

            // The dict maps language string to display name.
            System.Collections.IDictionaryEnumerator dictEnum = dict.GetEnumerator();
            while (dictEnum.MoveNext())
            {
                CCServerProxies.Content.Value value = new CCServerProxies.Content.Value();
                proxyList[i++] = value;
                value.lang = (String)dictEnum.Key;
                value.Value1 = (String)dictEnum.Value;
            }

            return proxyList;
        }


        /// <summary>
        /// Same pattern as the category array: size from Count, then one element per parameter via
        /// the single-parameter overload.
        /// </summary>
        public static CCServerProxies.Content.CategoryParameter[] ToProxyObject(CategoryParameters catParams)
        {
            if (catParams == null)
                return null;

            CCServerProxies.Content.CategoryParameter[] proxyParams = new CCServerProxies.Content.CategoryParameter[catParams.Count];
            Int32 i = 0;
            foreach (CategoryParameter catProps in catParams)
            {
                CCServerProxies.Content.CategoryParameter proxyProps = ObjectMarshaler.ToProxyObject(catProps);
                proxyParams[i++] = proxyProps;
            }

            return proxyParams;
        }


        /// <summary>
        /// Expects a non-null parameter. The base parameter is sent as its InternalName rather than
        /// as an object.
        /// </summary>
        public static CCServerProxies.Content.CategoryParameter ToProxyObject(CategoryParameter param)
        {
            CCServerProxies.Content.CategoryParameter proxyParam = new CCServerProxies.Content.CategoryParameter();
            proxyParam.InternalName = param.InternalName;
            proxyParam.UnitType = param.Type;
            proxyParam.isLocalizable = param.IsLocalizable;
            proxyParam.isModifier = param.IsModifier;
            proxyParam.isOptional = param.IsOptional;
            proxyParam.isDefOnly = param.IsDefinitionOnly;
            proxyParam.NoIndex = param.NoIndex;
            // When there is no base, BaseParamName keeps its default Guid.Empty, which
            // FromProxyObject reads as "no base parameter".
            if (param.BaseCategoryParameter != null)
                proxyParam.BaseParamName = param.BaseCategoryParameter.InternalName;
            proxyParam.DisplayNameId = param.DisplayNameIdStr;
            proxyParam.DisplayName = ToProxyObject(param.DisplayNames);
            proxyParam.DisplayName1 = param.DisplayName;
            // Sub-parameters recurse through the collection overload; a null SubParameters gives a
            // null proxy array.
            proxyParam.CategoryParameter1 = ToProxyObject(param.SubParameters);
            proxyParam.Attributes = ToProxyAttributes(param.Attributes);

            return proxyParam;
        }
        #endregion

        #region Support for domain related objects
        /// <summary>
        /// Converts the domains one for one by index; a null element would fail inside the
        /// single-domain overload.
        /// </summary>
        public static CCServerProxies.Content.Domain[] ToProxyObject(Domain[] domains)
        {
            if (domains == null)
                return null;

            CCServerProxies.Content.Domain[] proxyDomains = new CCServerProxies.Content.Domain[domains.Length];
            Int32 i = 0;
            foreach (Domain domain in domains)
            {
                proxyDomains[i++] = ToProxyObject(domain);
            }

            return proxyDomains;
        }


        /// <summary>
        /// Copies the four domain fields without any change.
        /// </summary>
        public static CCServerProxies.Content.Domain ToProxyObject(Domain domain)
        {
            return new CCServerProxies.Content.Domain
            {
                Id = domain.Id,
                Name = domain.Name,
                IsVisible = domain.IsVisible,
                Version = domain.Version
            };
        }
        #endregion

        /// <summary>
        /// Serves the same kind of language-keyed map as the LocalizedNameDictionary overload, but
        /// for a StringDictionary. Its keys are lower-cased, so the language codes come out
        /// lower-case. FromProxyObject2 is the reverse mapping.
        /// </summary>
        public static CCServerProxies.Content.Value[] ToProxyObject(System.Collections.Specialized.StringDictionary strDict)
        {
            if (strDict == null)
                return null;
            CCServerProxies.Content.Value[] proxyList = new CCServerProxies.Content.Value[strDict.Count];

            Int32 i = 0;
            // The dict maps language string to file names.
            foreach (System.Collections.DictionaryEntry kvp in strDict)
            {
                CCServerProxies.Content.Value value = new CCServerProxies.Content.Value();
                value.lang = (String)kvp.Key;
                value.Value1 = (String)kvp.Value;
                proxyList[i++] = value;
            }

            return proxyList;
        }


        #region Support for category related proxies
        /// <summary>
        /// The new collection and every category in it are created with the same parentCat, so the
        /// rebuilt siblings share one owner.
        /// </summary>
        public static Categories FromProxyObject(CCServerProxies.Content.Category[] proxyCats, Category parentCat)
        {
            if (proxyCats == null)
                return null;
            Categories cats = new Categories(parentCat);
            foreach (CCServerProxies.Content.Category proxyCat in proxyCats)
            {
                Category cat = ObjectMarshaler.FromProxyObject(proxyCat, parentCat);
                cats.Add(cat);
            }
            return cats;
        }


        /// <summary>
        /// The category is created and its scalar fields are set before its parameters are
        /// converted. Each parameter receives this category as its parent and may resolve its base
        /// parameter through it.
        /// </summary>
        public static Category FromProxyObject(CCServerProxies.Content.Category proxyCat, Category parentCat)
        {
            Category cat = new Category(parentCat);
            cat.Id = proxyCat.Id;
            cat.DomainName = proxyCat.DomainName;
            cat.InternalName = proxyCat.InternalName;
            cat.DisplayName = proxyCat.DisplayName1;
            cat.Revision = proxyCat.Revision;
            cat.IsDomainCategory = proxyCat.IsDomain;
            cat.IconDataString = proxyCat.Icon;
            cat.DisplayNames = FromProxyObject(proxyCat.DisplayName);
            cat.DisplayNameIdStr = proxyCat.DisplayNameId;

            // The parameters get cat, not parentCat, as their owner. Sub-parameters inherit that
            // owner in turn.
            cat.Parameters = FromProxyObject(proxyCat.CategoryParameter, cat);
            cat.Attributes = FromProxyObject(proxyCat.Attributes);
            // Subcategories are converted with cat as their parent, so the recursion rebuilds the
            // hierarchy one level at a time.
            cat.SubCategories = FromProxyObject(proxyCat.Subcategories, cat);

            return cat;
        }


        /// <summary>
        /// Unlike the other collection overloads, a null array yields an empty dictionary instead
        /// of null.
        /// </summary>
        public static System.Collections.Specialized.StringDictionary FromProxyObject(CCServerProxies.Content.CategoryAttribute[] proxyAttrs)
        {
            System.Collections.Specialized.StringDictionary ht = new System.Collections.Specialized.StringDictionary();

            if (proxyAttrs != null)
            {
                foreach (CCServerProxies.Content.CategoryAttribute proxyAttr in proxyAttrs)
                {
                    // StringDictionary.Add throws ArgumentException on a duplicate key, and keys
                    // are compared case-insensitively. For example, attributes named "Size" and
                    // "size" would collide.
                    ht.Add(proxyAttr.Name, proxyAttr.Value);
                }
            }

            return ht;
        }


        /// <summary>
        /// Rebuilds the language-to-display-name map, with lang as the key and Value1 as the text.
        /// </summary>
        public static LocalizedNameDictionary FromProxyObject(CCServerProxies.Content.Value[] proxyList)
        {
            if (proxyList == null)
                return null;
            LocalizedNameDictionary ht = new LocalizedNameDictionary();

            foreach (CCServerProxies.Content.Value value in proxyList)
            {
                ht.Add(value.lang, value.Value1);
            }

            return ht;
        }


        /// <summary>
        /// Every parameter in the array, and each nested sub-parameter, gets the same parentCat as
        /// its owner, not the parameter that contains it.
        /// </summary>
        public static CategoryParameters FromProxyObject(CCServerProxies.Content.CategoryParameter[] proxyCatParams, Category parentCat)
        {
            if (proxyCatParams == null)
                return null;
            CategoryParameters catParams = new CategoryParameters(parentCat);
            foreach (CCServerProxies.Content.CategoryParameter catProps in proxyCatParams)
            {
                CategoryParameter param = ObjectMarshaler.FromProxyObject(catProps, parentCat);
                catParams.Add(param);
            }

            return catParams;
        }


        /// <summary>
        /// A non-empty BaseParamName is looked up by Guid through parentCat.GetParameter with the
        /// flag set to true, so parentCat must be non-null whenever a base is named. An empty Guid
        /// leaves BaseCategoryParameter unset.
        /// </summary>
        public static CategoryParameter FromProxyObject(CCServerProxies.Content.CategoryParameter proxyCatParam, Category parentCat)
        {
            CategoryParameter catParam = new CategoryParameter(parentCat);
            catParam.InternalName = proxyCatParam.InternalName;
            catParam.Type = proxyCatParam.UnitType;
            catParam.IsLocalizable = proxyCatParam.isLocalizable;
            catParam.IsModifier = proxyCatParam.isModifier;
            catParam.IsOptional = proxyCatParam.isOptional;
            catParam.IsDefinitionOnly = proxyCatParam.isDefOnly;
            catParam.NoIndex = proxyCatParam.NoIndex;

            if (proxyCatParam.BaseParamName != Guid.Empty)
            {
                // This may return NULL if BaseParamName is set incorrectly.
                CategoryParameter baseParam = parentCat.GetParameter(proxyCatParam.BaseParamName, true);
                catParam.BaseCategoryParameter = baseParam;
            }

            catParam.DisplayNames = FromProxyObject(proxyCatParam.DisplayName);
            catParam.DisplayNameIdStr = proxyCatParam.DisplayNameId;
            catParam.DisplayName = proxyCatParam.DisplayName1;
            catParam.Attributes = FromProxyObject(proxyCatParam.Attributes);
            // Sub-parameters are rebuilt with the same parentCat, which mirrors how the
            // ToProxyObject side flattens ownership to the category.
            catParam.SubParameters = FromProxyObject(proxyCatParam.CategoryParameter1, parentCat);
            return catParam;
        }
        #endregion

        #region Support for domain related objects
        /// <summary>
        /// Mirrors the domain array conversion in the other direction, keeping the same indices.
        /// </summary>
        public static Domain[] FromProxyObject(CCServerProxies.Content.Domain[] proxyDomains)
        {
            if (proxyDomains == null)
                return null;

            Domain[] domains = new Domain[proxyDomains.Length];
            Int32 i = 0;
            foreach (CCServerProxies.Content.Domain proxyDomain in proxyDomains)
            {
                domains[i++] = ObjectMarshaler.FromProxyObject(proxyDomain);
            }

            return domains;
        }


        /// <summary>
        /// Copies the four fields into a new Domain.
        /// </summary>
        public static Domain FromProxyObject(CCServerProxies.Content.Domain proxyDomain)
        {
            return new Domain
            {
                Id = proxyDomain.Id,
                Name = proxyDomain.Name,
                IsVisible = proxyDomain.IsVisible,
                Version = proxyDomain.Version
            };
        }
        #endregion

        /// <summary>
        /// This method carries a distinct name because it takes the same Value[] parameter as the
        /// LocalizedNameDictionary overload, and C# cannot overload on return type alone. Language
        /// keys are lower-cased by StringDictionary, and a repeated lang throws on Add.
        /// </summary>
        public static System.Collections.Specialized.StringDictionary FromProxyObject2(CCServerProxies.Content.Value[] proxyValues)
        {
            if (proxyValues == null)
                return null;
            System.Collections.Specialized.StringDictionary ht = new System.Collections.Specialized.StringDictionary();
            for (Int32 i = 0; i < proxyValues.Length; i++)
                ht.Add(proxyValues[i].lang, proxyValues[i].Value1);
            return ht;
        }
    }
}
