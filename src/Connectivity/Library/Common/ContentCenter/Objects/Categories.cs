/*
 * Holds one level of a category tree as a list of Category objects and builds that level from
 * deserialized schema categories. The schema constructors pass each schema entry to the Category
 * constructor. That constructor builds its own sub-level Categories, so one call fills the whole
 * tree below this level. Guid lookups search this level first and then descend through each
 * category's SubCategories. Parameter lookups also search each category's Parameters before
 * descending. The CollectionBase hooks reject any item that is not a Category, null included.
 */
using System;
using System.Collections;
using C = Connectivity.Content.SchemaObjects.Categories;

namespace Connectivity.Library.Common.ContentCenter.Objects
{
    /// <summary>
    /// A collection of Category objects
    /// </summary>
	public class Categories : CollectionBase
	{
        public Categories()
        {
        }

        public Categories( Category parentCat )
        {
        }

        /// <summary>
        /// Copies the schema root's domain name, then builds one Category per schema entry with
        /// parentCat as its parent.
        /// </summary>
        public Categories( C.Categories schemaCats, Category parentCat, IPathResolver iconPathResolver )
        {
            LoadFromSchemaCategories(schemaCats, parentCat, iconPathResolver);
        }

        /// <summary>
        /// Builds from a bare schema array, so DomainName stays null on this path.
        /// </summary>
        public Categories(C.CategoryType[] schemaCats,
                          Category parentCat,
                          IPathResolver iconPathResolver       )
        {
            LoadFromSchemaCategories(schemaCats, parentCat, iconPathResolver);
        }

        private string              m_domainName;

        /// <summary>
        /// Same value as the CollectionBase Count, exposed under an array-style name.
        /// </summary>
        public int Length
        {
            get { return this.Count; }
        }

        public string DomainName
        {
            get { return m_domainName; }
            set { m_domainName = value; }
        }

		public Category this[int i] 
		{
			get 
			{
				// An index outside 0..Count-1 throws ArgumentOutOfRangeException; the setter runs
				// OnValidate, so only a Category can be stored.
				return (Category) this.List[i];
			}
			set
			{
				this.List[i] = value;
			}
		}

		/// <summary>
		/// Scans this level only, in list order, and returns the first category whose InternalName
		/// equals name, or null; unlike FindByServerInternalName it never looks into subcategories.
		/// </summary>
		public Category this[Guid name] 
		{
			get 
			{
                Category cat = null;

				IEnumerator enumerator = this.GetEnumerator();
				while (enumerator.MoveNext()) 
				{
					cat = (Category) enumerator.Current;
                    if (cat.InternalName == name)
                        return cat;
				}
				return null;
			}
		}

        public int Add(Category value)
        {
            // List.Add runs OnValidate and OnInsert before storing and returns the new item's
            // index.
            return this.List.Add(value);
        }

        /// <summary>
        /// Adds in array order; a null array is not skipped here, unlike the array overload of
        /// CategoryParameters.Add.
        /// </summary>
        public void Add(Category[] values)
        {
            foreach (Category cat in values)
                Add(cat);
        }

        public void Add(Categories values)
        {
            // The added categories keep their existing Parent, so they can end up listed in two
            // collections at once.
            foreach (Category cat in values)
                Add(cat);
        }

        public bool Contains(Category value)
        {
            return this.List.Contains(value);
        }

        public void Remove(Category value)
        {
            // CollectionBase throws ArgumentException when value is not in the list; the removed
            // category's Parent is left as it was, which Category.RemoveSubcategory handles
            // instead.
            this.List.Remove(value);
        }

        protected override void OnInsert(int index, Object value)
        {
            // OnValidate already applies this check before any insert, so a non-Category is
            // refused with ArgumentException before the list changes.
            if (!(value is Category))
                throw new ArgumentException("value must be of type Category.", "value");
        }

        protected override void OnRemove(int index, Object value)
        {
            if (!(value is Category))
                throw new ArgumentException("value must be of type Category.", "value");
        }

        protected override void OnValidate(Object value)
        {
            if (!(value is Category))
                throw new ArgumentException("value must be of type Category.", "value");
        }

        public Category FindByServerInternalName(Guid serverInternalName)
        {
            return FindByServerInternalName(serverInternalName, true);
        }

        /// <summary>
        /// Looks at every direct child before descending into any subtree. Example: with children A
        /// (sub A1) and B (sub B1), searching for B1 checks A and B, then A's subtree, then B's
        /// subtree. The first match found in that order wins.
        /// </summary>
        public Category FindByServerInternalName(Guid serverInternalName, bool bDeep)
        {
            Category match = null;

            // Search one level first
            foreach (Category cat in this.List)
            {
                if (cat.InternalName == serverInternalName)
                {
                    match = cat;
                    break;
                }
            }

            // The recursive call uses the one-argument overload, so every level below this one is
            // searched deeply even though bDeep applies only here.
            if (match == null && bDeep == true)
            {
                // Now dive deeper
                foreach (Category cat in this.List)
                {
                    if (cat.SubCategories == null)
                        continue;
                    match = cat.SubCategories.FindByServerInternalName(serverInternalName);
                    if (match != null)
                        break;
                }
            }

            return match;
        }

        public Category FindByInternalName(Guid internalName)
        {
            return FindByInternalName(internalName, true);
        }

        /// <summary>
        /// InternalName and ServerInternalName read the same field, so both searches compare the
        /// same Guid.
        /// </summary>
        public Category FindByInternalName(Guid internalName, bool bDeep)
        {
            return FindByServerInternalName(internalName, bDeep);
        }

        public CategoryParameter FindParameterByInternalName(Guid internalName)
        {
            return FindParameterByInternalName(internalName, true);
        }

        /// <summary>
        /// At each level it first asks every category's own parameter list, passing bDeep so
        /// sub-parameters count too. Only after that does it recurse into subcategories, always
        /// deeply. It returns the first match in that order, or null.
        /// </summary>
        public CategoryParameter FindParameterByInternalName( Guid internalName,
                                                              bool   bDeep        )
        {
            CategoryParameter match = null;

            // Search one level first
            foreach (Category cat in this.List)
            {
                if (cat.Parameters == null)
                    continue;
                match = cat.Parameters.FindByInternalName(internalName, bDeep);
                if (match != null)
                    break;
            }

            if (match == null && bDeep == true)
            {
                // Now dive deeper
                foreach (Category cat in this.List)
                {
                    if (cat.SubCategories == null)
                        continue;
                    match = cat.SubCategories.FindParameterByInternalName(internalName, true);
                    if (match != null)
                        break;
                }
            }

            return match;
        }

        private void LoadFromSchemaCategories( C.Categories schemaCats, 
                                               Category     parentCat,
                                               IPathResolver     iconPathResolver   )
        {
            // The domain name is taken from the schema root before the children are built.
            DomainName = schemaCats.DomainName;
            LoadFromSchemaCategories(schemaCats.Category, parentCat, iconPathResolver);
        }

        private void LoadFromSchemaCategories(C.CategoryType[] schemaCats, 
                                              Category parentCat,
                                              IPathResolver iconPathResolver  )
        {
            // A schema level with no categories leaves this collection empty rather than failing.
            if (schemaCats == null)
                return;

            foreach (C.CategoryType schemaCat in schemaCats)
            {
                // Each Category constructor loads its parameters and subcategories recursively, so
                // malformed schema data raises its exception out of this constructor.
                Category cat = new Category( schemaCat, parentCat, iconPathResolver );

                Add( cat );
            }
        }
	}
}
