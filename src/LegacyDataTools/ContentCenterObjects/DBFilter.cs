/*
 * Stores filter settings as three string lists and four boolean switches. Its only logic keeps the
 * parts and features switches opposite to each other.
 */
namespace LegacyDataTools.ContentCenterObjects
{
    class DBFilter
    {
        string[] m_filterManufacturers = null;
        string[] m_filterStandards = null;
        string[] m_filterCategoriesContent = null;
        /// <summary>
        /// Parts and features both start false, a state neither setter can restore once one of them
        /// has been used.
        /// </summary>
        bool m_filterParts = false;
        bool m_filterFeatures = false;
        bool m_filterEmptyCategories = false;
        bool m_filterInvisibleCategories = false;

        public string[] FilterManufacturers
        {
            get { return m_filterManufacturers; }
            set { m_filterManufacturers = value; }
        }
        public string[] FilterStandards
        {
            get { return m_filterStandards; }
            set { m_filterStandards = value; }
        }
        public string[] FilterCategoriesContent
        {
            get { return m_filterCategoriesContent; }
            set { m_filterCategoriesContent = value; }
        }
        public bool FilterParts
        {
            get { return m_filterParts; }
            set 
            { 
                m_filterParts = value;
                // Example: setting FilterParts to false makes FilterFeatures true.
                m_filterFeatures = !m_filterParts;
            }
        }
        public bool FilterFeatures
        {
            get { return m_filterFeatures; }
            set
            {
                m_filterFeatures = value;
                // Mirror of the FilterParts setter, so the last setter called decides both values.
                m_filterParts = !m_filterFeatures;
            }
        }
        public bool FilterEmptyCategories
        {
            get { return m_filterEmptyCategories; }
            set { m_filterEmptyCategories = value; }
        }
        public bool FilterInvisibleCategories
        {
            get { return m_filterInvisibleCategories; }
            set { m_filterInvisibleCategories = value; }
        }
    }
}
