// Stand-in for Infragistics UltraWinToolbars layout objects: the ribbon (application menu, tabs, groups), the
// toolbars, the dock areas, the event arguments and the enums. The manager builds the controls from them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public class Ribbon
    {
        private readonly ApplicationMenu m_applicationMenu = new ApplicationMenu();
        private readonly RibbonTabCollection m_tabs = new RibbonTabCollection();

        public ApplicationMenu ApplicationMenu { get { return m_applicationMenu; } }
        public Image ApplicationMenuButtonImage { get; set; }
        public string Caption { get; set; }
        public Appearance CaptionAreaActiveAppearance { get; set; }
        public RibbonTabCollection NonInheritedRibbonTabs { get { return m_tabs; } }
        public bool Visible { get; set; }
    }

    public class ApplicationMenu
    {
        private readonly ApplicationMenuArea m_footer = new ApplicationMenuArea();
        private readonly ApplicationMenuArea m_left = new ApplicationMenuArea();
        private readonly ApplicationMenuArea m_right = new ApplicationMenuArea();

        public ApplicationMenuArea FooterToolbar { get { return m_footer; } }
        public ApplicationMenuArea ToolAreaLeft { get { return m_left; } }
        public ApplicationMenuArea ToolAreaRight { get { return m_right; } }
    }

    public class ApplicationMenuArea
    {
        private readonly ToolsCollection m_tools = new ToolsCollection();

        public ToolsCollection NonInheritedTools { get { return m_tools; } }
        public int MaxWidth { get; set; }
        public int MinWidth { get; set; }
    }

    public class RibbonTab
    {
        private readonly RibbonGroupCollection m_groups = new RibbonGroupCollection();

        public RibbonTab(string key, string caption)
        {
            Key = key;
            Caption = caption;
            Visible = true;
        }

        internal string Caption { get; private set; }
        public string Key { get; set; }
        public bool Visible { get; set; }
        public RibbonGroupCollection Groups { get { return m_groups; } }
    }

    public class RibbonTabCollection : List<RibbonTab>
    {
    }

    public class RibbonGroup
    {
        private readonly ToolsCollection m_tools = new ToolsCollection();

        public RibbonGroup(string key, string caption)
        {
            Key = key;
            Caption = caption;
            Visible = true;
        }

        internal string Caption { get; private set; }
        public string Key { get; set; }
        public bool Visible { get; set; }
        public ToolsCollection Tools { get { return m_tools; } }
    }

    public class RibbonGroupCollection : List<RibbonGroup>
    {
    }

    public class UltraToolbar
    {
        private readonly ToolsCollection m_tools = new ToolsCollection();

        /// <summary>
        /// The key is ignored, and the toolbar has no Key property, unlike the library's
        /// UltraToolbar, which keeps the key it is given.
        /// </summary>
        public UltraToolbar(string key) { }

        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public bool IsMainMenuBar { get; set; }
        public ToolsCollection NonInheritedTools { get { return m_tools; } }
        public string Text { get; set; }
    }

    public class UltraToolbarsCollection : List<UltraToolbar>
    {
    }

    // The manager puts its menus, ribbon and toolbars into the Top area.
    public class UltraToolbarsDockArea : Control
    {
        private DockedPosition m_position;
        private UltraToolbarsManager m_manager;

        public DockedPosition DockedPosition
        {
            get { return m_position; }
            set
            {
                m_position = value;
                Dock = value == DockedPosition.Left ? DockStyle.Left : value == DockedPosition.Right ? DockStyle.Right :
                    value == DockedPosition.Top ? DockStyle.Top : DockStyle.Bottom;
            }
        }

        public int InitialResizeAreaExtent { get; set; }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return m_manager; }
            set
            {
                m_manager = value;
                if (value != null)
                    value.m_dockAreas.Add(this);
            }
        }
    }

    public class ToolClickEventArgs : EventArgs
    {
        internal ToolClickEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        public ToolBase Tool { get; private set; }
    }

    /// <summary>
    /// These event arguments carry no data in this stub, unlike the library, whose dropdown events
    /// report the tool concerned.
    /// </summary>
    public class ToolDropdownEventArgs : EventArgs
    {
    }

    public class BeforeToolDropdownEventArgs : CancelEventArgs
    {
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
    public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);
    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

    public enum DockedPosition { Left, Right, Top, Bottom }
    public enum MenuAnimationStyle { Fade }
    /// <summary>
    /// Only one style is defined here, whereas the library offers many toolbar styles.
    /// </summary>
    public enum ToolbarStyle { Office2007 }
}
