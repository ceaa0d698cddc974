// Stand-in for Infragistics UltraToolbarsManager. At EndInit it builds WinForms strips in the Top dock area from
// what the designer code set up: a MenuStrip (application menu, main menu bar), a TabControl with the visible
// ribbon tabs (a GroupBox with a ToolStrip for each visible group), a ToolStrip for each other toolbar, and a
// ContextMenuStrip for each SetContextMenuUltra. Every item follows its tool's SharedProps and Checked; clicks
// and dropdowns raise the manager's events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Turns the tools and toolbars set up before EndInit into strips, once: Build runs on the
    /// first EndInit only, and a SetContextMenuUltra call made after that builds its menu at once.
    /// Every strip item made for a tool is filed under the tool's key, so RefreshTool can reapply
    /// caption, visibility, enabled state and check to each copy, and a click on any copy acts on
    /// the root tool found by that key in Tools. A popup tool's dropdown sets ActiveTool before
    /// BeforeToolDropdown and clears it on close. A cancelled BeforeToolDropdown keeps the menu
    /// shut, and each opening reshows only the separators that fall between visible tools.
    /// </summary>
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private enum Place { Menu, Toolbar, Ribbon }

        private readonly RootToolsCollection m_tools;
        private readonly Ribbon m_ribbon = new Ribbon();
        private readonly OptionSetsCollection m_optionSets = new OptionSetsCollection();
        private readonly UltraToolbarsCollection m_toolbars = new UltraToolbarsCollection();
        internal readonly List<UltraToolbarsDockArea> m_dockAreas = new List<UltraToolbarsDockArea>();
        private readonly Dictionary<string, List<ToolStripItem>> m_items = new Dictionary<string, List<ToolStripItem>>();
        private readonly Dictionary<Control, string> m_contextMenuKeys = new Dictionary<Control, string>();
        private readonly List<ContextMenuStrip> m_contextMenus = new List<ContextMenuStrip>();
        private readonly PopupMenuTool m_applicationMenuTool = new PopupMenuTool("ApplicationMenu");
        private ToolBase m_activeTool;
        private bool m_built;

        public UltraToolbarsManager(IContainer container)
        {
            m_tools = new RootToolsCollection(this);
            if (container != null)
                container.Add(this);
        }

        public RootToolsCollection Tools { get { return m_tools; } }
        // The popup tool whose dropdown is opening or open; null for a context menu.
        public ToolBase ActiveTool { get { return m_activeTool; } }
        public Ribbon Ribbon { get { return m_ribbon; } }
        public OptionSetsCollection OptionSets { get { return m_optionSets; } }
        public UltraToolbarsCollection Toolbars { get { return m_toolbars; } }
        public DefaultableBoolean AlwaysShowMenusExpanded { get; set; }
        public int DesignerFlags { get; set; }
        public ContainerControl DockWithinContainer { get; set; }
        public Type DockWithinContainerBaseType { get; set; }
        public Color ImageTransparentColor { get; set; }
        public MenuAnimationStyle MenuAnimationStyle { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public ToolbarStyle Style { get; set; }

        public event ToolClickEventHandler ToolClick;
        public event BeforeToolDropdownEventHandler BeforeToolDropdown;
        public event ToolDropdownEventHandler AfterToolDropdown;
        public event ToolDropdownEventHandler AfterToolCloseup;

        public void SetContextMenuUltra(Control control, string popupMenuKey)
        {
            m_contextMenuKeys[control] = popupMenuKey;
            if (m_built)
                BuildContextMenu(control, popupMenuKey);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (!m_built)
                Build();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (ContextMenuStrip cms in m_contextMenus)
                    cms.Dispose();
                m_contextMenus.Clear();
            }
            base.Dispose(disposing);
        }

        internal void OnToolClick(ToolBase tool)
        {
            ToolClickEventHandler h = ToolClick;
            if (h != null)
                h(this, new ToolClickEventArgs(tool.Root));
        }

        internal void RefreshTool(ToolBase tool)
        {
            List<ToolStripItem> items;
            if (m_items.TryGetValue(tool.Key, out items))
                foreach (ToolStripItem item in items)
                    Apply(item, tool.Root);
        }

        // A user click toggles a state button first (a checked option-set member that may not be all up stays
        // checked), then raises one ToolClick.
        private void OnUserClick(ToolBase root)
        {
            StateButtonTool s = root as StateButtonTool;
            if (s != null)
            {
                OptionSet os = m_optionSets.Find(s.OptionSetKey);
                if (!s.Checked || os == null || os.AllowAllUp)
                    s.SetChecked(!s.Checked, false);
            }
            OnToolClick(root);
        }

        private void Build()
        {
            m_built = true;
            UltraToolbarsDockArea top = m_dockAreas.Find(d => d.DockedPosition == DockedPosition.Top);
            if (top == null)
            {
                top = new UltraToolbarsDockArea();
                top.DockedPosition = DockedPosition.Top;
                if (DockWithinContainer != null)
                    DockWithinContainer.Controls.Add(top);
            }

            // Rows from top to bottom.
            List<Control> rows = new List<Control>();
            MenuStrip menu = new MenuStrip();
            if (m_ribbon.Visible)
            {
                ToolStripMenuItem app = new ToolStripMenuItem("Menu", m_ribbon.ApplicationMenuButtonImage);
                foreach (ToolBase t in m_ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools)
                    AddItem(app.DropDownItems, t, Place.Menu);
                app.DropDownItems.Add(new ToolStripSeparator());
                foreach (ToolBase t in m_ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools)
                    AddItem(app.DropDownItems, t, Place.Menu);
                HookDropDown(app.DropDown, m_applicationMenuTool);
                menu.Items.Add(app);
            }
            foreach (UltraToolbar tb in m_toolbars)
                if (tb.IsMainMenuBar)
                    foreach (ToolBase t in tb.NonInheritedTools)
                        AddItem(menu.Items, t, Place.Menu);
            if (menu.Items.Count > 0)
                rows.Add(menu);
            else
                menu.Dispose();

            if (m_ribbon.Visible)
            {
                TabControl tabs = BuildRibbon();
                if (tabs != null)
                    rows.Add(tabs);
            }

            List<UltraToolbar> toolbars = m_toolbars.FindAll(tb => !tb.IsMainMenuBar);
            toolbars.Sort((a, b) => a.DockedRow != b.DockedRow ? a.DockedRow.CompareTo(b.DockedRow) : a.DockedColumn.CompareTo(b.DockedColumn));
            foreach (UltraToolbar tb in toolbars)
            {
                ToolStrip ts = new ToolStrip();
                ts.GripStyle = ToolStripGripStyle.Hidden;
                ts.ShowItemToolTips = false;
                foreach (ToolBase t in tb.NonInheritedTools)
                    AddItem(ts.Items, t, Place.Toolbar);
                rows.Add(ts);
            }

            // Docked controls stack in reverse order of adding: the last added is at the top.
            top.SuspendLayout();
            for (int i = rows.Count - 1; i >= 0; i--)
            {
                rows[i].Dock = DockStyle.Top;
                rows[i].SizeChanged += delegate { FitHeight(top, rows); };
                top.Controls.Add(rows[i]);
            }
            FitHeight(top, rows);
            top.ResumeLayout();

            foreach (KeyValuePair<Control, string> cm in m_contextMenuKeys)
                BuildContextMenu(cm.Key, cm.Value);
        }

        private static void FitHeight(Control top, List<Control> rows)
        {
            int height = 0;
            foreach (Control c in rows)
                height += c.Height;
            top.Height = height;
        }

        private TabControl BuildRibbon()
        {
            TabControl tabs = new TabControl();
            int height = 0;
            foreach (RibbonTab tab in m_ribbon.NonInheritedRibbonTabs)
            {
                if (!tab.Visible)
                    continue;
                TabPage page = new TabPage(tab.Caption);
                int x = 2;
                foreach (RibbonGroup group in tab.Groups)
                {
                    if (!group.Visible)
                        continue;
                    ToolStrip ts = new ToolStrip();
                    ts.GripStyle = ToolStripGripStyle.Hidden;
                    ts.ShowItemToolTips = false;
                    ts.ImageScalingSize = new Size(32, 32);
                    foreach (ToolBase t in group.Tools)
                        AddItem(ts.Items, t, Place.Ribbon);
                    // Large images above the text: the strip gets the height for both.
                    ts.AutoSize = false;
                    ts.Size = new Size(ts.PreferredSize.Width, ts.ImageScalingSize.Height + 2 * ts.Font.Height + 14);
                    ts.Location = new Point(3, 16);
                    GroupBox gb = new GroupBox();
                    gb.Text = group.Caption;
                    gb.Location = new Point(x, 2);
                    gb.Size = new Size(ts.Width + 6, ts.Height + 20);
                    gb.Controls.Add(ts);
                    page.Controls.Add(gb);
                    x += gb.Width + 4;
                    height = Math.Max(height, gb.Height);
                }
                tabs.TabPages.Add(page);
            }
            if (tabs.TabPages.Count == 0)
            {
                tabs.Dispose();
                return null;
            }
            tabs.Height = height + 34;
            return tabs;
        }

        private void BuildContextMenu(Control control, string popupMenuKey)
        {
            PopupMenuTool popup = m_tools.Find(popupMenuKey) as PopupMenuTool;
            if (popup == null)
                return;
            ContextMenuStrip cms = new ContextMenuStrip();
            foreach (ToolBase t in popup.Tools)
                AddItem(cms.Items, t, Place.Menu);
            // The menu the framework opens is cancelled; once the handler has set the tools' visibility, it is
            // shown at the cursor, so it is placed with its final size.
            bool reopen = false;
            cms.Opening += delegate (object sender, CancelEventArgs e)
            {
                if (reopen)
                {
                    reopen = false;
                    return;
                }
                e.Cancel = true;
                m_activeTool = null;
                if (!RaiseBeforeToolDropdown())
                    return;
                FixSeparators(cms.Items);
                Point at = Cursor.Position;
                control.BeginInvoke((MethodInvoker)delegate
                {
                    reopen = true;
                    cms.Show(at);
                });
            };
            HookDropDown(cms, null);
            control.ContextMenuStrip = cms;
            m_contextMenus.Add(cms);
        }

        private void AddItem(ToolStripItemCollection items, ToolBase placed, Place place)
        {
            ToolBase root = m_tools.Find(placed.Key);
            if (root == null)
            {
                root = placed;
                root.m_manager = this;
            }
            else if (root != placed)
            {
                placed.m_root = root;
            }

            if (placed.InstanceProps.IsFirstInGroup && items.Count > 0)
                items.Add(new ToolStripSeparator());

            ToolStripItem item;
            PopupMenuTool popup = root as PopupMenuTool;
            if (popup != null)
            {
                ToolStripDropDownItem dd = place == Place.Menu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
                foreach (ToolBase t in popup.Tools)
                    AddItem(dd.DropDownItems, t, Place.Menu);
                HookDropDown(dd.DropDown, root);
                item = dd;
            }
            else
            {
                item = place == Place.Menu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
                item.Click += delegate { OnUserClick(root); };
            }

            SharedProps sp = root.SharedProps;
            Image image = place == Place.Ribbon ? (sp.AppearancesLarge.Image ?? sp.AppearancesSmall.Image) : (sp.AppearancesSmall.Image ?? sp.AppearancesLarge.Image);
            bool showImage = image != null && sp.DisplayStyle != ToolDisplayStyle.TextOnlyAlways;
            bool showText = !showImage || place == Place.Menu || sp.DisplayStyle != ToolDisplayStyle.ImageOnlyOnToolbars;
            if (showImage)
                item.Image = image;
            item.DisplayStyle = showImage && showText ? ToolStripItemDisplayStyle.ImageAndText : showImage ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
            if (place == Place.Ribbon)
                item.TextImageRelation = TextImageRelation.ImageAboveText;

            item.Tag = root;
            List<ToolStripItem> list;
            if (!m_items.TryGetValue(root.Key, out list))
                m_items[root.Key] = list = new List<ToolStripItem>();
            list.Add(item);
            Apply(item, root);
            items.Add(item);
        }

        private static void Apply(ToolStripItem item, ToolBase root)
        {
            SharedProps sp = root.SharedProps;
            string text = sp.Caption ?? root.Key;
            // A large ribbon button shows its caption on two lines.
            item.Text = item.TextImageRelation == TextImageRelation.ImageAboveText ? text.Replace(' ', '\n') : text;
            item.Visible = sp.Visible;
            item.Enabled = sp.Enabled;
            StateButtonTool s = root as StateButtonTool;
            if (s != null)
            {
                ToolStripButton b = item as ToolStripButton;
                if (b != null)
                    b.Checked = s.Checked;
                ToolStripMenuItem m = item as ToolStripMenuItem;
                if (m != null)
                    m.Checked = s.Checked;
            }
        }

        // A separator (an item without a tool) shows only between groups that have visible tools.
        private static void FixSeparators(ToolStripItemCollection items)
        {
            bool anyBefore = false;
            ToolStripItem separator = null;
            foreach (ToolStripItem i in items)
            {
                ToolBase t = i.Tag as ToolBase;
                if (t == null)
                {
                    i.Visible = false;
                    separator = i;
                }
                else if (t.SharedProps.Visible)
                {
                    if (separator != null && anyBefore)
                        separator.Visible = true;
                    separator = null;
                    anyBefore = true;
                }
            }
        }

        // Raises BeforeToolDropdown; false when the handler cancelled it.
        private bool RaiseBeforeToolDropdown()
        {
            BeforeToolDropdownEventArgs be = new BeforeToolDropdownEventArgs();
            BeforeToolDropdownEventHandler h = BeforeToolDropdown;
            if (h != null)
                h(this, be);
            return !be.Cancel;
        }

        // ActiveTool is the popup tool while its dropdown is open; a context menu (tool null) raises
        // BeforeToolDropdown itself.
        private void HookDropDown(ToolStripDropDown dropDown, ToolBase tool)
        {
            if (tool != null)
            {
                dropDown.Opening += delegate (object sender, CancelEventArgs e)
                {
                    m_activeTool = tool;
                    e.Cancel = !RaiseBeforeToolDropdown();
                    if (e.Cancel)
                        m_activeTool = null;
                    else
                        FixSeparators(dropDown.Items);
                };
            }
            dropDown.Opened += delegate
            {
                ToolDropdownEventHandler h = AfterToolDropdown;
                if (h != null)
                    h(this, new ToolDropdownEventArgs());
            };
            dropDown.Closed += delegate
            {
                m_activeTool = null;
                ToolDropdownEventHandler h = AfterToolCloseup;
                if (h != null)
                    h(this, new ToolDropdownEventArgs());
            };
        }
    }
}
