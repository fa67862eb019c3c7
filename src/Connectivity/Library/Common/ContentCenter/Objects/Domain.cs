/*
 * Plain data holder for a content domain with an id, a name, a visibility flag and a Guid exposed
 * as Version, with no logic beyond get and set.
 */
using System;

namespace Connectivity.Library.Common.ContentCenter.Objects
{
    public class Domain
    {
        public Domain()
        {
        }

        public long Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public bool IsVisible
        {
            get { return m_isVisible; }
            set { m_isVisible = value; }
        }

        /// <summary>
        /// Version reads and writes the field m_revisionGuid.
        /// </summary>
        public Guid Version
        {
            get { return m_revisionGuid; }
            set { m_revisionGuid = value; }
        }

        private long    m_id;
        private string  m_name;
        private bool    m_isVisible;
        private Guid    m_revisionGuid;
    }
}
