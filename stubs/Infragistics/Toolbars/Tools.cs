// Stand-in for Infragistics UltraWinToolbars tools: ButtonTool, StateButtonTool and PopupMenuTool, shared by key.
// A root tool (in the manager's Tools) owns SharedProps and Checked; a placed instance with the same key (in a
// ribbon group, a toolbar, a menu) uses the root's, and keeps only its own InstanceProps.
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
    public abstract class ToolBase
    {
        private readonly string m_key;
        private readonly SharedProps m_sharedProps;
        private readonly InstanceProps m_instanceProps = new InstanceProps();
        internal ToolBase m_root;
        internal UltraToolbarsManager m_manager;

        protected ToolBase(string key)
        {
            m_key = key;
            m_sharedProps = new SharedProps(this);
        }

        public string Key { get { return m_key; } }
        public SharedProps SharedProps { get { return m_root != null ? m_root.SharedProps : m_sharedProps; } }
        public InstanceProps InstanceProps { get { return m_instanceProps; } }

        internal ToolBase Root { get { return m_root ?? this; } }

        internal void OnChanged()
        {
            if (m_manager != null)
                m_manager.RefreshTool(this);
        }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
    }

    public class StateButtonTool : ToolBase
    {
        private bool m_checked;

        public StateButtonTool(string key, string optionSetKey) : base(key)
        {
            OptionSetKey = optionSetKey;
        }

        public string OptionSetKey { get; set; }

        // A change from code raises ToolClick, as the program's comments expect.
        public bool Checked
        {
            get { return m_root != null ? ((StateButtonTool)m_root).Checked : m_checked; }
            set { ((StateButtonTool)Root).SetChecked(value, true); }
        }

        /// <summary>
        /// The option set's AllowAllUp setting is never read, so the last checked tool of a set can
        /// still be unchecked here. In the library, a set with AllowAllUp false keeps one tool
        /// checked.
        /// </summary>
        internal void SetChecked(bool value, bool raiseClick)
        {
            if (value == m_checked)
                return;
            m_checked = value;
            if (m_manager != null)
            {
                // Checking one tool of an option set unchecks the others.
                if (value && !string.IsNullOrEmpty(OptionSetKey))
                {
                    foreach (ToolBase t in m_manager.Tools.m_list)
                    {
                        StateButtonTool s = t as StateButtonTool;
                        if (s != null && s != this && s.m_checked && s.OptionSetKey == OptionSetKey)
                        {
                            s.m_checked = false;
                            s.OnChanged();
                        }
                    }
                }
                OnChanged();
                if (raiseClick)
                    m_manager.OnToolClick(this);
            }
        }
    }

    public class PopupMenuTool : ToolBase
    {
        private readonly ToolsCollection m_tools = new ToolsCollection();

        public PopupMenuTool(string key) : base(key) { }

        public ToolsCollection Tools { get { return m_tools; } }
    }

    public class SharedProps
    {
        private readonly ToolBase m_tool;
        private string m_caption;
        private bool m_enabled = true;
        private bool m_visible = true;
        private readonly AppearancesHolder m_large = new AppearancesHolder();
        private readonly AppearancesHolder m_small = new AppearancesHolder();

        internal SharedProps(ToolBase tool)
        {
            m_tool = tool;
        }

        public string Caption { get { return m_caption; } set { m_caption = value; m_tool.OnChanged(); } }

        public bool Enabled
        {
            get { return m_enabled; }
            set { if (m_enabled != value) { m_enabled = value; m_tool.OnChanged(); } }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { if (m_visible != value) { m_visible = value; m_tool.OnChanged(); } }
        }

        public ToolDisplayStyle DisplayStyle { get; set; }
        public AppearancesHolder AppearancesLarge { get { return m_large; } }
        public AppearancesHolder AppearancesSmall { get { return m_small; } }
    }

    public class AppearancesHolder
    {
        public Appearance Appearance { get; set; }

        internal Image Image { get { return Appearance != null ? Appearance.Image as Image : null; } }
    }

    public class InstanceProps
    {
        public RibbonToolSize MinimumSizeOnRibbon { get; set; }
        public RibbonToolSize PreferredSizeOnRibbon { get; set; }
        public bool IsFirstInGroup { get; set; }
    }

    public class ToolsCollection : List<ToolBase>
    {
    }

    // The manager's root tools, looked up by key.
    public class RootToolsCollection
    {
        private readonly UltraToolbarsManager m_manager;
        internal readonly List<ToolBase> m_list = new List<ToolBase>();
        private readonly Dictionary<string, ToolBase> m_byKey = new Dictionary<string, ToolBase>();

        internal RootToolsCollection(UltraToolbarsManager manager)
        {
            m_manager = manager;
        }

        public ToolBase this[string key] { get { return m_byKey[key]; } }

        public void AddRange(ToolBase[] tools)
        {
            foreach (ToolBase t in tools)
            {
                t.m_manager = m_manager;
                m_list.Add(t);
                m_byKey[t.Key] = t;
            }
        }

        internal ToolBase Find(string key)
        {
            ToolBase t;
            return m_byKey.TryGetValue(key, out t) ? t : null;
        }
    }

    public class OptionSet
    {
        public OptionSet(string key)
        {
            Key = key;
            AllowAllUp = true;
        }

        internal string Key { get; private set; }
        public bool AllowAllUp { get; set; }
    }

    public class OptionSetsCollection : List<OptionSet>
    {
        internal OptionSet Find(string key)
        {
            return string.IsNullOrEmpty(key) ? null : base.Find(o => o.Key == key);
        }
    }

    public enum ToolDisplayStyle { ImageAndText, ImageOnlyOnToolbars, TextOnlyAlways }
    /// <summary>
    /// Only Large is defined here, whereas the library also has smaller ribbon tool sizes.
    /// </summary>
    public enum RibbonToolSize { Large }
}
