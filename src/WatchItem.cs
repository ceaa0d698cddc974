/*
 * Abstract serializable base for items in a watch list. It carries a name, a watched flag and a
 * runtime status, and subclasses supply showing, hiding, selecting and a node type.
 */
using System;
using log4net;

namespace SQLjm
{
    [Serializable]
    public abstract class WatchItem
    {
        public string m_Name;
        protected Boolean m_watched;

        /// <summary>
        /// Not serialized, so the status is not restored along with the object.
        /// </summary>
        [NonSerialized]
        protected JobStatus m_status;
        public abstract void Show(SQLjmSettings settings);
        public abstract void Hide(SQLjmSettings settings);
        public abstract String NodeType();
        public abstract void Select(VisualSettings vs);

        public WatchItem()
        {
            m_Name = "";
            // A new item is watched by default, so a newly added server is shown.
            m_watched = true; // new items get default watch so that a newly added server will be seen
            m_status = JobStatus.Success;
        }
        public JobStatus GetStatus()
        {
            return m_status;
        }
        public virtual Boolean IsWatched()
        {
            return m_watched;
        }
    }
}
