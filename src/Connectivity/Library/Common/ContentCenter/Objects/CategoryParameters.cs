/*
 * Holds an ordered list of CategoryParameter objects, used both for a category's parameters and
 * for a parameter's sub-parameters, and builds it from schema entries. Loading constructs each
 * parameter in schema order with the given parent category, and each parameter resolves its own
 * definition reference while being constructed. Guid lookups check this level first and, when
 * deep, recurse through each parameter's SubParameters.
 */
using System;
using System.Collections;
using CP = Connectivity.Content.SchemaObjects.Categories;

namespace Connectivity.Library.Common.ContentCenter.Objects
{
    public class CategoryParameters : CollectionBase
    {
        public CategoryParameters()
		{
		}

        public CategoryParameters(Category   parentCat)
        {
        }

        /// <summary>
        /// parentCatParam must not be null, because its ParentCategory is read to chain to the
        /// other constructor.
        /// </summary>
        public CategoryParameters(CategoryParameter parentCatParam)
            : this(parentCatParam.ParentCategory)
        {
        }

        public CategoryParameters( CP.CategoryParameterType[] schemaParams,
                                    Category parentCat )
        {
            LoadFromSchemaParameters(schemaParams, parentCat);
        }

        /// <summary>
        /// The length of this collection
        /// </summary>
        public int Length
        {
            get { return this.Count; }
        }

        public CategoryParameter this[int i]
        {
            get
            {
                // An index outside 0..Count-1 throws ArgumentOutOfRangeException.
                return (CategoryParameter)this.List[i];
            }
            set
            {
                this.List[i] = value;
            }
        }

        /// <summary>
        /// Checks direct items only and returns the first whose InternalName matches, or null.
        /// </summary>
        public CategoryParameter this[Guid name]
        {
            get 
            {
                CategoryParameter param;

                IEnumerator enumerator = this.GetEnumerator();
                while (enumerator.MoveNext()) 
                {
                    param = (CategoryParameter) enumerator.Current;
                    if (param.InternalName == name)
                        return param;
                }
                return null;
            }
        }

        public int Add(CategoryParameter value)
        {
            return this.List.Add(value);
        }

        public void Add(CategoryParameter[] values)
        {
            // A null array is ignored; items are appended without changing their parent links.
            if (values == null)
                return;

            foreach (CategoryParameter param in values)
                Add(param);
        }

        public bool Contains(CategoryParameter value)
        {
            return this.List.Contains(value);
        }

        public CategoryParameter FindByInternalName(Guid internalName)
        {
            return FindByInternalName(internalName, true);
        }

        // There is no CollectionBase interface for doing this, so we need to write our own
        // version.
        public CategoryParameter FindByInternalName( Guid internalName, 
                                                     bool bDeep  )
        {
            // Example: with items P (sub P1) and Q, searching deeply for P1 checks P and Q first,
            // then P's sub-parameters, and returns P1.
            CategoryParameter match = null;

            foreach (CategoryParameter param in this.List)
            {
                if (param.InternalName == internalName)
                {
                    match = param;
                    break;
                }
            }

            if (match == null && bDeep == true)
            {
                // Now dive deeper
                foreach (CategoryParameter param in this.List)
                {
                    CategoryParameters subParams = param.SubParameters;
                    if( subParams != null )
                    {
                        // Recursion is always deep below the first level, whatever bDeep was at
                        // the top.
                        match = subParams.FindByInternalName(internalName, true);
                        if (match != null)
                            break;
                    }
                }
            }

            return match;
        }

        public CategoryParameter[] ToArray()
        {
            // The array is sized by Count and filled in list order.
            CategoryParameter[] retVal = new CategoryParameter[Count];
            int i = 0;

            IEnumerator enumerator = this.GetEnumerator();

            while(enumerator.MoveNext())
                retVal[i++]  = ((CategoryParameter)enumerator.Current);

            return retVal;
        }

        private void LoadFromSchemaParameters(CP.CategoryParameterType[] schemaParams, Category parentCat)
        {
            if (schemaParams == null)
                return;

            foreach (CP.CategoryParameterType schemaParam in schemaParams)
            {
                // Each constructor call may look up definition parameters through parentCat's
                // ancestors, so an unresolved reference yields a partly loaded parameter rather
                // than an error.
                CategoryParameter param = new CategoryParameter(schemaParam, parentCat);

                Add(param);
            }
        }
    }
}
