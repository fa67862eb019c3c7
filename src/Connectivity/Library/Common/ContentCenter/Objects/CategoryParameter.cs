/*
 * Represents one category parameter, possibly with nested sub-parameters, loaded from a schema
 * CategoryParameterType. A schema entry either defines the parameter itself or refers to a
 * definition by Guid. For a reference, LoadFromSchemaParameter finds the definition through the
 * parent category's GetParameter, copies it with CopyValues and then applies per-reference
 * overrides. Units, the custom flag, key weight and default value are kept as strings in
 * Attributes under the underscore-prefixed keys defined here. The ParentCategory link is needed
 * before loading, since reference resolution starts from it.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using CP = Connectivity.Content.SchemaObjects.Categories;

namespace Connectivity.Library.Common.ContentCenter.Objects
{
    public class CategoryParameter
    {
        public CategoryParameter()
		{
		}

        public CategoryParameter(Category parentCat)
        {
            m_parent = parentCat;
        }

        /// <summary>
        /// The parent is set first because LoadFromSchemaParameter resolves definition references
        /// through it.
        /// </summary>
        public CategoryParameter(CP.CategoryParameterType schemaParam, Category parentCat)
            : this(parentCat)
        {
            LoadFromSchemaParameter(schemaParam);
        }

        public Guid ServerInternalName
        {
            get { return m_internalName; }
            set { m_internalName = value; }
        }

        public Guid InternalName
        {
            get { return ServerInternalName; }
            set { ServerInternalName = value; }
        }

        /// <summary>
        /// DataType and Type read and write the same field.
        /// </summary>
        public string DataType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public StringDictionary Attributes
        {
            get { return m_attributes; }
            set { m_attributes = value; }
        }

        /// <summary>
        /// Get/set the units attribute
        /// </summary>
        public string Units
        {
            // Returns null when no units entry exists.
            get { return m_attributes[UnitsAttributeName]; }
            set
            {
                // The old entry is removed first because StringDictionary.Add throws on an
                // existing key.
                if( m_attributes.ContainsKey( UnitsAttributeName ) )
                    m_attributes.Remove( UnitsAttributeName );

                m_attributes.Add( UnitsAttributeName, value );
            }
        }

        public bool NoIndex
        {
            get { return m_noIndex; }
            set { m_noIndex = value; }
        }
        /// <summary>
        /// Indicate whether this param has been added to a category (vs on the def)
        /// </summary>
        public bool IsCustom
        {
            get 
            { 
                // The comparison ignores case because values are written with bool.ToString, which
                // produces "True".
                if( m_attributes.ContainsKey(IsCustomAttributeName) && 
                    string.Compare(m_attributes[IsCustomAttributeName], "true", true) == 0 )
                {
                    return true;
                }

                return false;
            }

        }
        /// <summary>
        /// Definition only parameters aren't attached to a category, 
        /// they are copied and attached to a category to become a custom parameter
        /// </summary>
        public bool IsDefinitionOnly
        {
            get { return m_isDefOnly;  }
            set { m_isDefOnly = value; }
        }

        public string DisplayNameIdStr
        {
            get { return m_displayNameId.ToString(); }
            // Null maps to Guid.Empty; a malformed string throws FormatException.
            set { m_displayNameId = value == null ? Guid.Empty : new Guid(value); }
        }

        public Guid DisplayNameId
        {
            get { return m_displayNameId; }
            set { m_displayNameId = value; }
        }
        public string DisplayName
        {
            get { return m_displayName; }
            set { m_displayName = value; }
        }

        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public bool IsLocalizable
        {
            get { return m_isLocalizable; }
            set { m_isLocalizable = value; }
        }

        public bool IsModifier
        {
            get { return m_isModifier; }
            set { m_isModifier = value; }
        }

        public bool IsOptional
        {
            get { return m_isOptional; }
            set { m_isOptional = value; }
        }

        public bool Required
        {
            // Derived from IsOptional; there is no separate field.
            get { return !IsOptional; }
        }

        public CategoryParameter BaseCategoryParameter
        {
            get { return m_baseParam; }
            set { m_baseParam = value; }
        }

        public Guid BaseCategoryParameterName
        {
            get { return m_baseParamName; }
            set { m_baseParamName = value; }
        }

        public bool HasSubParameters
        {
            get { return m_subCatParams != null && m_subCatParams.Count > 0; }
        }

        public CategoryParameters SubParameters
        {
            get { return m_subCatParams; }
            set { m_subCatParams = value; }
        }

        public CategoryParameters Parameters
        {
            get { return SubParameters; }
        }

        public Category ParentCategory
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        public CategoryParameter ParentCategoryParameter
        {
            get { return m_parentCatParam; }
            set { m_parentCatParam = value; }
        }

        public LocalizedNameDictionary DisplayNames
        {
            get { return m_displayNames; }
            set { m_displayNames = value; }
        }

        public string GetDisplayName(string lang)
        {
            // Null when the dictionary was set to null or the language has no entry.
            return m_displayNames == null ? null : m_displayNames[lang];
        }

        public void AddSubParameter(CategoryParameter subParam)
        {
            // Created lazily; sub-parameters are added in call order.
            if (m_subCatParams == null)
                m_subCatParams = new CategoryParameters(this);

            m_subCatParams.Add(subParam);
            subParam.ParentCategoryParameter = this;
            // The category is copied at call time, so changing this parameter's ParentCategory
            // later does not update existing sub-parameters.
            subParam.ParentCategory = this.ParentCategory;
        }

        /// <summary>
        /// Turns this parameter into a usable copy of a definition: it is never definition-only and
        /// is marked NoIndex. The display name dictionary is shared by reference, so edits through
        /// either parameter show in both. Attributes are copied entry by entry into this
        /// parameter's own dictionary, so later overrides leave the definition untouched.
        /// </summary>
        private void CopyValues(CategoryParameter baseParam)
        {
            m_isDefOnly     = false;
            m_noIndex        = true;
            
            m_type            = baseParam.m_type;
            m_isLocalizable   = baseParam.m_isLocalizable;
            m_isModifier      = baseParam.m_isModifier;
            m_isOptional      = baseParam.m_isOptional;
            m_displayNameId = baseParam.m_displayNameId;
            m_displayNames    = baseParam.m_displayNames;

            foreach (DictionaryEntry de in baseParam.m_attributes)
                m_attributes.Add((string)de.Key, (string)de.Value);        
        }

        /// <summary>
        /// Attribute keys used in Attributes; StringDictionary compares them case-insensitively.
        /// </summary>
        public const string UnitsAttributeName      = "_Units";
        public const string IsCustomAttributeName   = "_IsCustom";
        public const string KeyWeightAttributeName  = "_KeyWeight";
        public const string DefaultValueAttributeName = "_DefaultValue";

        private void LoadFromSchemaParameter(CP.CategoryParameterType schemaParam)
        {
            // A malformed InternalName throws FormatException.
            InternalName = new System.Guid( schemaParam.InternalName );

            // If this is a reference to a definition, we need to look up the actual
            // param and copy the values
            if (schemaParam.DefinitionInternalName != null)
            {
                Guid paramName = new Guid(schemaParam.DefinitionInternalName);

                // The lookup starts at the parent category and climbs its ancestors, checking each
                // one's direct parameters.
                m_baseParam = ParentCategory.GetParameter(paramName, true /*search parents also*/);
                // An unresolved reference leaves only InternalName set. The overrides, IsOptional
                // and sub-parameters in the schema entry are then not loaded.
                if (m_baseParam == null)
                    return;

                CopyValues(m_baseParam);

                // Override these values if set here
                if (schemaParam.IsCustomSpecified)
                    m_attributes[IsCustomAttributeName] = schemaParam.IsCustom.ToString();

                if (schemaParam.DefaultValue != null)
                    m_attributes[DefaultValueAttributeName] = schemaParam.DefaultValue;

                if (schemaParam.KeyWeightSpecified)
                    m_attributes[KeyWeightAttributeName] = schemaParam.KeyWeight.ToString();
                
            }
            else
            {
                IsDefinitionOnly = schemaParam.IsDefinitionOnly;
                IsLocalizable    = schemaParam.IsLocalizable;

                NoIndex          = schemaParam.NoIndex;
                CP.propertyTypeEnum datatype = schemaParam.DataType;
                // The data type is stored as the enum member's name.
                Type             = datatype.ToString();
                if (schemaParam.Units != null)
                    m_attributes[UnitsAttributeName] = schemaParam.Units;

                if (schemaParam.DisplayName != null)
                {
                    foreach (CP.LocalString displayName in schemaParam.DisplayName)
                    {
                        // A repeated language throws ArgumentException from the dictionary.
                        m_displayNames.Add(displayName.lang, displayName.Value);
                    }
                }

                if (schemaParam.Attributes != null)
                {
                    foreach (CP.AttributeType attr in schemaParam.Attributes)
                        m_attributes.Add(attr.Name, attr.Value);
                }
            }

            // If it is a reference to an Def, but is getting overridden, obey the overrides.
            // Otherwise, use the defaults.
            if( schemaParam.IsOptionalSpecified)
                m_isOptional     = schemaParam.IsOptional;

            if (schemaParam.IsCustomSpecified)
                m_attributes[IsCustomAttributeName] = schemaParam.IsCustom.ToString();

            if (schemaParam.KeyWeightSpecified)
                m_attributes[KeyWeightAttributeName] = schemaParam.KeyWeight.ToString();

            if (schemaParam.DefaultValue != null)
                m_attributes[DefaultValueAttributeName] = schemaParam.DefaultValue;


            if( schemaParam.CategoryParameter != null )
            {
                // Sub-parameters get the same parent category and are linked to this parameter by
                // AddSubParameter.
                foreach( CP.CategoryParameterType subParamType in schemaParam.CategoryParameter )
                    AddSubParameter( new CategoryParameter( subParamType, m_parent ) );
            }
        }
        #region Member variables

        private System.Guid                                m_internalName;

        private string                                     m_type;
        private bool                                       m_isLocalizable;
        private bool                                       m_isModifier;
        private bool                                       m_isOptional;
        private bool                                       m_isDefOnly;
        private bool                                       m_noIndex;
        private Guid                                       m_displayNameId;
        private string                                     m_displayName;
        private StringDictionary                           m_attributes = new StringDictionary();
        private LocalizedNameDictionary                    m_displayNames = new LocalizedNameDictionary();

        private Category                                   m_parent;
        private CategoryParameter                          m_baseParam;
        
        /// <summary>
        /// Loading does not fill this; the resolved definition is kept in m_baseParam instead.
        /// </summary>
        private Guid                                       m_baseParamName;
        private CategoryParameter                          m_parentCatParam;
        private CategoryParameters                         m_subCatParams;

        #endregion
    }
}
