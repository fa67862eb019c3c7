/*
 * Represents one node of a category tree. It holds identity Guids, localized display names, a
 * string attribute bag, an icon kept as bytes, its parameters, its subcategories and a link to its
 * parent. When built from a schema CategoryType, its parameters are assigned before its
 * subcategories are built. Each subcategory's parameter references can then resolve by walking up
 * through GetParameter to this category and its ancestors. Parent links drive CategoryPath, Path,
 * VisitParents and ancestor parameter lookup. AddSubcategory, AddParameter and RemoveSubcategory
 * update those links alongside the child collections.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Drawing;
using C = Connectivity.Content.SchemaObjects.Categories;

namespace Connectivity.Library.Common.ContentCenter.Objects
{
    public class Category
    {
        #region Constructors
        
        public Category()
        {
        }

        public Category(Category parent)
        {
            m_parentCategory = parent;
        }

        /// <summary>
        /// The chained constructor sets the parent first, because loading passes this category down
        /// and parameter references resolve through the parent chain.
        /// </summary>
        public Category(C.CategoryType schemaCat, Category parent, IPathResolver iconPathResolver)
            : this(parent)
        {
            LoadFromSchemaCategory(schemaCat, iconPathResolver);
        }

        #endregion

        #region Properties

        public long Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public Category Parent
        {
            get { return m_parentCategory; }
            set { m_parentCategory = value; }
        }

        public string DomainName
        {
            get { return m_domainName; }
            set { m_domainName = value; }
        }

        public Guid ServerInternalName
        {
            get { return m_internalName; }
            set { m_internalName = value; }
        }

        /// <summary>
        /// Alias of ServerInternalName; both read and write m_internalName.
        /// </summary>
        public Guid InternalName
        {
            get { return ServerInternalName; }
            set { ServerInternalName = value; }
        }


        public string DisplayNameIdStr
        {
            // Guid.Empty maps to and from null; setting a malformed string throws FormatException.
            get { return m_displayNameId == Guid.Empty ? null : m_displayNameId.ToString(); }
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

        public LocalizedNameDictionary DisplayNames
        {
            get { return m_displayNames; }
            set { m_displayNames = value; }
        }

        public StringDictionary Attributes
        {
            get { return m_attributes; }
            set { m_attributes = value; }
        }

        public Guid Revision
        {
            get { return m_revisionGuid; }
            set { m_revisionGuid = value; }
        }

        public bool IsDomainCategory
        {
            get { return m_isDomainCategory; }
            set { m_isDomainCategory = value; }
        }

        public bool HasParameters
        {
            // False both when there is no parameter collection and when it is empty.
            get { return m_catParams != null && m_catParams.Count > 0; }
        }

        public CategoryParameter[] ParametersArray
        {
            // The getter returns a new array. Setting null drops all parameters. Setting an array
            // appends to any existing parameters rather than replacing them, and the added
            // parameters keep their own ParentCategory, unlike AddParameter.
            get { return m_catParams == null ? null : m_catParams.ToArray(); }
            set 
            {
                if (value == null)
                {
                    m_catParams = null;
                    return;
                }

                if (m_catParams == null)
                    m_catParams = new CategoryParameters(this);

                m_catParams.Add(value);
            }
        }

        public CategoryParameters Parameters
        {
            get { return m_catParams; }
            set { m_catParams = value; }
        }

        public Icon Icon
        {
            get
            {
                //
                // Convert the serialized byte[] to the icon
                //
                if (m_iconBytes == null)
                    return null;

                MemoryStream pStream = new MemoryStream(m_iconBytes);
                Icon icon = null;

                try
                {
                    // If the bytes cannot be decoded, the exception is swallowed and null is
                    // returned, so bad data looks the same as no icon.
                    icon = new Icon(pStream);
                }
                catch (Exception)
                {
                }

                return icon;
            }

            set
            {
                //
                // Serialize the icon
                //
                if (value == null)
                {
                    m_iconBytes = null;
                    return;
                }

                MemoryStream pStream = null;
                try
                {
                    pStream = new MemoryStream();
                    // If saving fails, the exception is swallowed and m_iconBytes keeps its
                    // previous value.
                    value.Save(pStream);
                    m_iconBytes = pStream.ToArray();
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (pStream != null)
                        pStream.Close();
                }
            }
        }

        public string IconDataString
        {
            // Base64 text form of the same bytes; FromBase64String throws FormatException for
            // invalid text.
            get { return m_iconBytes != null ? Convert.ToBase64String(m_iconBytes) : null; }
            set { m_iconBytes = value == null ? null : Convert.FromBase64String(value); }
        }

        public byte[] IconData
        {
            get { return m_iconBytes; }
            set { m_iconBytes = value; }
        }

        public Categories SubCategories
        {
            get { return m_subcategories; }
            set { m_subcategories = value; }
        }

        public Categories Categories
        {
            // Read-only alias of SubCategories.
            get { return this.SubCategories; }
        }

        public Category[] CategoryPath
        {
            get
            {
                // Example: for B under A under root R, AddToPath pushes B, A, R, and Stack.CopyTo
                // copies in pop order, giving [R, A, B], root first and this category last.
                Stack path = new Stack();
                AddToPath(path);

                Category[] catPath = new Category[path.Count];
                path.CopyTo(catPath, 0);

                return catPath;
            }
        }

        private void AddToPath(Stack path)
        {
            // Pushes this category before its parent, so the root ends on top of the stack.
            path.Push(this);
            if (m_parentCategory != null)
                m_parentCategory.AddToPath(path);
        }

        /// <summary>
        /// Add param to this category
        /// </summary>
        /// <param name="param"></param>
        public void AddParameter(CategoryParameter param)
        {
            // A null parameter is ignored; otherwise the collection is created lazily and the
            // parameter's ParentCategory is pointed here.
            if (param == null)
                return;

            if (m_catParams == null)
                m_catParams = new CategoryParameters(this);

            m_catParams.Add(param);
            param.ParentCategory = this;
        }

        public void AddSubcategory(Category subcat)
        {
            if (subcat == null)
                return;

            // Created lazily so that leaf categories keep a null SubCategories, which the Find
            // methods skip.
            if (m_subcategories == null)
                m_subcategories = new Categories(this);

            SubCategories.Add(subcat);
            // A previous parent's collection is not changed here, so moving a category needs
            // RemoveFromParent first.
            subcat.Parent = this;
        }

        public void RemoveSubcategory(Category subcat)
        {
            if (subcat == null)
                return;

            // Parent is cleared before removal; removing a category that is not in SubCategories
            // fails.
            subcat.Parent = null;
            SubCategories.Remove(subcat);
        }

        public void RemoveFromParent()
        {
            if (Parent != null)
                Parent.RemoveSubcategory(this);
        }

        public string[] Path
        {
            get
            {
                // Display names follow CategoryPath order, root first. Schema loading fills
                // DisplayNames but not DisplayName, so entries stay null unless DisplayName was
                // set.
                Category[] catPath = CategoryPath;
                string[]   displayPath = new string[catPath.Length];
                for (int i = 0; i < catPath.Length; ++i)
                    displayPath[i] = catPath[i].DisplayName;

                return displayPath;
            }
        }

        public delegate void CategoryVisitor(Category category);

        /// <summary>
        /// Visits ancestors only, never this category. Example: for B under A under R, top-down
        /// visits R then A, because the recursion reaches the root before visiting; bottom-up
        /// visits A then R.
        /// </summary>
        public void VisitParents(bool bTopDown, CategoryVisitor visitor)
        {
            m_catVisitor = visitor;

            if( bTopDown )
            {
                if (m_parentCategory != null)
                {
                    m_parentCategory.VisitParents(bTopDown, visitor);
                    visitor(m_parentCategory);
                }
                return;
            }

            if (m_parentCategory != null)
            {
                visitor(m_parentCategory);
                m_parentCategory.VisitParents(bTopDown, visitor);
            }
        }


        public string GetDisplayName(string lang)
        {
            // Looks up the language in DisplayNames and returns null when that language has no
            // entry.
            return m_displayNames[lang];
        }

        /// <summary>
        /// Appends to any existing parameters; a null array is ignored by CategoryParameters.Add,
        /// and the parameters' ParentCategory links are not changed.
        /// </summary>
        public void SetParameters(CategoryParameter[] catParams)
        {
            if (m_catParams == null)
                m_catParams = new CategoryParameters(this);

            m_catParams.Add(catParams);
        }

        /// <summary>
        /// Each level checks only its direct parameters through the Guid indexer, not
        /// sub-parameters. The nearest level wins: if both this category and its parent hold the
        /// Guid, this category's parameter is returned.
        /// </summary>
        public CategoryParameter GetParameter(Guid parameterName, bool searchAncestors)
        {
            // Check parameters at this level
            if (m_catParams != null)
            {
                CategoryParameter param = m_catParams[parameterName];
                if (param != null)
                    return param;
            }


            // If not there, check the next level up
            if (searchAncestors && m_parentCategory != null)
                return m_parentCategory.GetParameter(parameterName, true);

            return null;
        }

        private void LoadFromSchemaCategory(C.CategoryType schemaCat, IPathResolver iconPathResolver)
        {
            // A malformed InternalName throws FormatException, which aborts loading of the whole
            // tree.
            InternalName = new System.Guid(schemaCat.InternalName);
            if( schemaCat.DisplayName != null )
            {
                foreach( C.LocalString displayName in schemaCat.DisplayName )
                    m_displayNames.Add( displayName.lang, displayName.Value );
            }
            m_isDomainCategory = schemaCat.IsDomain;

            // The icon is loaded only when a resolver is given and the resolved file exists; the
            // Icon setter then serializes it into m_iconBytes.
            if( schemaCat.Icon != null && schemaCat.Icon.Length > 0 &&
                iconPathResolver != null )
            {
                string iconPath = iconPathResolver.ResolvePath(schemaCat.Icon);
                if( File.Exists(iconPath) )
                    Icon = new Icon(iconPath);
            }

            if (schemaCat.SpecialAuthoringSpecified)
                m_attributes.Add(SpecialAuthoringAttributeName, schemaCat.SpecialAuthoring.ToString().ToLower());

            if( schemaCat.Attributes != null )
            {
                // StringDictionary.Add throws on an existing key, and its keys are
                // case-insensitive. Names differing only by case, or repeated between the typed
                // and the extra attributes, therefore abort loading.
                foreach( C.AttributeType attr in schemaCat.Attributes )
                    m_attributes.Add( attr.Name, attr.Value );
            }
            if( schemaCat.AnyAttr != null )
            {
                foreach( System.Xml.XmlAttribute attr in schemaCat.AnyAttr )
                    m_attributes.Add( attr.Name, attr.Value );
            }

            // m_catParams is still null while this collection is being built, so definition
            // references made by these parameters resolve only against ancestor categories.
            if( schemaCat.CategoryParameter != null )
                m_catParams = new CategoryParameters( schemaCat.CategoryParameter, this);

            // Built after m_catParams is assigned, so parameters inside subcategories can resolve
            // definitions held by this category.
            if( schemaCat.Category != null )
                m_subcategories = new Categories( schemaCat.Category,
                                                  this,
                                                  iconPathResolver );
        }

        #endregion

        #region CategoryAttribute

        public class CategoryAttribute
        {
            public string Name;
            public string Value;

            public CategoryAttribute() {}

            public CategoryAttribute(string name, string value)
            {
                Name = name;
                Value = value;
            }
        }

        #endregion
        
        /// <summary>
        /// Attribute key under which the schema's SpecialAuthoring flag is stored.
        /// </summary>
        public const string SpecialAuthoringAttributeName = "_SpecialAuthoring";

        private long                        m_id;

        private string                      m_domainName;
        private Guid                        m_internalName;
        private string                      m_displayName;           
        private Guid                        m_displayNameId;

        private bool                        m_isDomainCategory;
        /// <summary>
        /// Not filled by schema loading; it changes only through Revision.
        /// </summary>
        private Guid                        m_revisionGuid = Guid.Empty;
        private byte[]                      m_iconBytes = null;
        /// <summary>
        /// Created up front so loading can add names without null checks.
        /// </summary>
        private LocalizedNameDictionary     m_displayNames = new LocalizedNameDictionary();
        private CategoryParameters          m_catParams = null;
        private StringDictionary            m_attributes = new StringDictionary();
        private Categories                  m_subcategories = null;
        private Category                    m_parentCategory = null;

        private Category.CategoryVisitor    m_catVisitor;
    }
}
