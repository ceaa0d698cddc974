using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.Misc;

using SQLjm.User_Controls;

namespace SQLjm
{
    partial class SQLjmConsole : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Infragistics.Win.UltraWinSchedule.UltraCalendarInfo uciJobs;
        private UltraWinSchedule_Outlook_CS.OutlookCalendarPane outlookCalendarPane1;
        
        
      
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Panel SQLjmConsole_Fill_Panel;
        private DevComponents.DotNetBar.PanelEx pnNav;
        private UltraTree utJobs;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SQLjmConsole_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager utm_Menus;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SQLjmConsole_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SQLjmConsole_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SQLjmConsole_Toolbars_Dock_Area_Bottom;
        private DevComponents.DotNetBar.PanelEx ucPanel;
        private System.Windows.Forms.Splitter splitter1;
        private ImageList ilJobTree;
        private UltraLabel ultraLabel1;
        private Timer tmTreeRefresh;
        private UltraToolTipManager uttmJobTree;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTree.Override _jobTree_Override = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("DateButtons");
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet3 = new Infragistics.Win.UltraWinToolbars.OptionSet("ViewStyle");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("menuMain_File_Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Register Server");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EnterLicense");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Configure");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLjmConsole));

            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab2 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ViewTab", "View");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup4 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("TimeSlot", "Time slot");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("1 Minute", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("5 Minute", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("15 Minute", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("30 Minute", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("1 Hour", "");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup5 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("FilterGroup", "Filter");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("All Jobs", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Failed Jobs", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Successful Jobs", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Running Jobs", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Auto Start", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Idle", "");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup6 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ShowHideGroup", "Show/Hide");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("JobsTab", "Jobs");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ActionsGroup", "Actions");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddJob");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteJob");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditJob");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EnableJob", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Start Job");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop Job");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("HistoryGroup", "History");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("tlbMainMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("menuFile");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("tlbCalendar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Today");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool13 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Day", "DateButtons");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool14 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("WorkWeek", "DateButtons");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool15 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("IdleJobs", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool16 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AutoStartJobs", "");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TimeSlots");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("menuFile");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("menuMain_File_Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("menuMain_File_Exit");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool17 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Day", "DateButtons");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool18 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Week", "DateButtons");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Today");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool19 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("WorkWeek", "DateButtons");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool20 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("IdleJobs", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool21 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AutoStartJobs", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditJob");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChangeSchedule");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TimeSlots");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("1Minute");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("15Minutes");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("1Minute");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("15Minutes");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TreeContextMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmAddJob");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmStart");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmStop");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmViewHistory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmEnable");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmDisable");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmRename");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmDeleteJob");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmProperties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmEditJob");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop Agent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Start Agent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmRegister Server");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Unregister");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChangeLogin");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteJob");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewHistory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Unregister");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Configure");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool22 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("All Jobs", "");
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool23 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Failed Jobs", "");
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool24 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SQL Safe Jobs", "");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool25 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Auto Start", "");
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool26 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Idle", "");
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddJob");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool27 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EnableJob", "");
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool28 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("15 Minute", "");
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool29 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("5 Minute", "");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool30 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("1 Minute", "");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool31 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("30 Minute", "");
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool32 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("1 Hour", "");
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool33 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("4 Hour", "");
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool34 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Running Jobs", "");
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View");
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop Job");
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Start Job");
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool35 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Successful Jobs", "");
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Register Server");
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Start Agent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop Agent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EnterLicense");
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChangeLogin");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmEditJob");
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmDeleteJob");
            Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmViewHistory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmRegister Server");
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmStart");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmStop");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmEnable");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmDisable");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmRename");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmProperties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmAddJob");
            Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
            this.uciJobs = new Infragistics.Win.UltraWinSchedule.UltraCalendarInfo(this.components);
            this.pnNav = new DevComponents.DotNetBar.PanelEx();
            this.utJobs = new Infragistics.Win.UltraWinTree.UltraTree();
            this.uttmJobTree = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.ilJobTree = new System.Windows.Forms.ImageList(this.components);
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.outlookCalendarPane1 = new UltraWinSchedule_Outlook_CS.OutlookCalendarPane();
            this.SQLjmConsole_Fill_Panel = new System.Windows.Forms.Panel();
            this.ucPanel = new DevComponents.DotNetBar.PanelEx();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this._SQLjmConsole_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utm_Menus = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._SQLjmConsole_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SQLjmConsole_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SQLjmConsole_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.tmTreeRefresh = new System.Windows.Forms.Timer(this.components);
            this.pnNav.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utJobs)).BeginInit();
            this.panelEx2.SuspendLayout();
            this.SQLjmConsole_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utm_Menus)).BeginInit();
            this.SuspendLayout();
            // 
            // uciJobs
            // 
            this.uciJobs.DataBindingsForAppointments.BindingContextControl = this;
            this.uciJobs.DataBindingsForOwners.BindingContextControl = this;
            this.uciJobs.BeforeAppointmentAdded += new Infragistics.Win.UltraWinSchedule.CancelableAppointmentEventHandler(this.uciJobs_BeforeAppointmentAdded);
            this.uciJobs.AfterAlternateSelectedDateRangeChange += new System.EventHandler(this.uciJobs_AfterAlternateSelectedDateRangeChange);
            // 
            // pnNav
            // 
            this.pnNav.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnNav.Controls.Add(this.utJobs);
            this.pnNav.Controls.Add(this.panelEx2);
            this.pnNav.Controls.Add(this.outlookCalendarPane1);
            this.pnNav.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnNav.Location = new System.Drawing.Point(0, 0);
            this.pnNav.Name = "pnNav";
            this.pnNav.Size = new System.Drawing.Size(159, 402);
            this.pnNav.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnNav.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pnNav.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnNav.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.pnNav.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnNav.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnNav.Style.GradientAngle = 90;
            this.pnNav.TabIndex = 1;
            this.pnNav.Text = "panelEx1";
            this.pnNav.SizeChanged += new System.EventHandler(this.pnNav_SizeChanged);
            // 
            // utJobs
            // 
            this.utJobs.AllowDrop = true;
            this.utm_Menus.SetContextMenuUltra(this.utJobs, "TreeContextMenu");
            this.utJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.utJobs.FullRowSelect = true;
            this.utJobs.Location = new System.Drawing.Point(0, 169);
            this.utJobs.Name = "utJobs";
            _jobTree_Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
            _jobTree_Override.TipStyleNode = Infragistics.Win.UltraWinTree.TipStyleNode.Hide;
            this.utJobs.Override = _jobTree_Override;
            this.utJobs.Size = new System.Drawing.Size(159, 233);
            this.utJobs.TabIndex = 2;
            this.utJobs.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.utJobs_AfterSelect);
            this.utJobs.DragEnter += new System.Windows.Forms.DragEventHandler(this.utJobs_DragEnter);
            this.utJobs.DragDrop += new System.Windows.Forms.DragEventHandler(this.utJobs_DragDrop);
            this.utJobs.DragOver += new System.Windows.Forms.DragEventHandler(this.utJobs_DragOver);
            this.utJobs.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.utJobs_QueryContinueDrag);
            this.utJobs.MouseMove += new System.Windows.Forms.MouseEventHandler(this.utJobs_MouseMove);
            this.utJobs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.utJobs_KeyDown);
            this.utJobs.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.utJobs_MouseDoubleClick);
            this.utJobs.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.utJobs_MouseEnterElement);
            this.utJobs.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.utJobs_MouseLeaveElement);
            this.utJobs.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.utJobs_AfterCheck);
            // 
            // uttmJobTree
            // 
            this.uttmJobTree.ContainingControl = this;
            // 
            // ilJobTree
            // 
            this.ilJobTree.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilJobTree.ImageSize = new System.Drawing.Size(16, 16);
            this.ilJobTree.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panelEx2
            // 
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.Controls.Add(this.ultraLabel1);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx2.Location = new System.Drawing.Point(0, 145);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(159, 24);
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelEx2.Style.GradientAngle = 90;
            this.panelEx2.TabIndex = 1;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(7, 4);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(79, 17);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "SQL Servers";
            // 
            // outlookCalendarPane1
            // 
            this.outlookCalendarPane1.BackColor = System.Drawing.Color.White;
            this.outlookCalendarPane1.CalendarInfo = this.uciJobs;
            this.outlookCalendarPane1.Dock = System.Windows.Forms.DockStyle.Top;
            this.outlookCalendarPane1.Location = new System.Drawing.Point(0, 0);
            this.outlookCalendarPane1.Name = "outlookCalendarPane1";
            this.outlookCalendarPane1.Size = new System.Drawing.Size(159, 145);
            this.outlookCalendarPane1.TabIndex = 0;
            // 
            // SQLjmConsole_Fill_Panel
            // 
            this.SQLjmConsole_Fill_Panel.Controls.Add(this.ucPanel);
            this.SQLjmConsole_Fill_Panel.Controls.Add(this.splitter1);
            this.SQLjmConsole_Fill_Panel.Controls.Add(this.pnNav);
            this.SQLjmConsole_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.SQLjmConsole_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SQLjmConsole_Fill_Panel.Location = new System.Drawing.Point(4, 181);
            this.SQLjmConsole_Fill_Panel.Name = "SQLjmConsole_Fill_Panel";
            this.SQLjmConsole_Fill_Panel.Size = new System.Drawing.Size(819, 402);
            this.SQLjmConsole_Fill_Panel.TabIndex = 0;
            // 
            // ucPanel
            // 
            this.ucPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.ucPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucPanel.Location = new System.Drawing.Point(162, 0);
            this.ucPanel.Name = "ucPanel";
            this.ucPanel.Size = new System.Drawing.Size(657, 402);
            this.ucPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.ucPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ucPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.ucPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.ucPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ucPanel.Style.GradientAngle = 90;
            this.ucPanel.TabIndex = 3;
            this.ucPanel.ClientSizeChanged += new System.EventHandler(this.ucPanel_ClientSizeChanged);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(159, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 402);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // _SQLjmConsole_Toolbars_Dock_Area_Left
            // 
            this._SQLjmConsole_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SQLjmConsole_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SQLjmConsole_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._SQLjmConsole_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.WindowText;
            this._SQLjmConsole_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._SQLjmConsole_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 181);
            this._SQLjmConsole_Toolbars_Dock_Area_Left.Name = "_SQLjmConsole_Toolbars_Dock_Area_Left";
            this._SQLjmConsole_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(4, 402);
            this._SQLjmConsole_Toolbars_Dock_Area_Left.ToolbarsManager = this.utm_Menus;
            // 
            // utm_Menus
            // 
            this.utm_Menus.AlwaysShowMenusExpanded = Infragistics.Win.DefaultableBoolean.True;
            this.utm_Menus.DesignerFlags = 1;
            this.utm_Menus.DockWithinContainer = this;
            this.utm_Menus.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.utm_Menus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.utm_Menus.MenuAnimationStyle = Infragistics.Win.UltraWinToolbars.MenuAnimationStyle.Fade;
            optionSet1.AllowAllUp = false;
            optionSet3.AllowAllUp = false;
            this.utm_Menus.OptionSets.AddRange(new Infragistics.Win.UltraWinToolbars.OptionSet[] {
            optionSet1,
            optionSet3});
            this.utm_Menus.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool10});
            this.utm_Menus.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool12,
            buttonTool14,
            buttonTool15});
            this.utm_Menus.Ribbon.ApplicationMenu.ToolAreaRight.MaxWidth = 1;
            this.utm_Menus.Ribbon.ApplicationMenu.ToolAreaRight.MinWidth = 1;
            this.utm_Menus.Ribbon.ApplicationMenuButtonImage = ((System.Drawing.Image)(resources.GetObject("utm_Menus.Ribbon.ApplicationMenuButtonImage")));
            this.utm_Menus.Ribbon.Caption = "Melretro SQL Job Manager";
            appearance3.FontData.BoldAsString = "True";
            appearance3.FontData.SizeInPoints = 10F;
            appearance3.TextHAlignAsString = "Left";
            this.utm_Menus.Ribbon.CaptionAreaActiveAppearance = appearance3;
            ribbonGroup4.Key = "TimeSlot";
            stateButtonTool1.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            stateButtonTool2.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            stateButtonTool3.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            stateButtonTool4.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            stateButtonTool5.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool1,
            stateButtonTool2,
            stateButtonTool3,
            stateButtonTool4,
            stateButtonTool5});
            ribbonGroup5.Key = "FilterGroup";
            stateButtonTool6.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            stateButtonTool7.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            stateButtonTool8.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            stateButtonTool9.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            stateButtonTool10.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            stateButtonTool11.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool6,
            stateButtonTool7,
            stateButtonTool8,
            stateButtonTool9,
            stateButtonTool10,
            stateButtonTool11});
            ribbonGroup6.Key = "ShowHideGroup";
            ribbonGroup6.Visible = false;
            ribbonTab2.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup4,
            ribbonGroup5,
            ribbonGroup6});
            ribbonTab2.Key = "ViewTab";
            ribbonGroup1.Key = "ActionsGroup";
            buttonTool7.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool8.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool9.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            stateButtonTool12.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool16.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool17.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool7,
            buttonTool8,
            buttonTool9,
            stateButtonTool12,
            buttonTool16,
            buttonTool17});
            ribbonGroup2.Key = "HistoryGroup";
            buttonTool3.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2});
            ribbonTab1.Key = "JobsTab";
            ribbonTab1.Visible = false;
            this.utm_Menus.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab2,
            ribbonTab1});
            this.utm_Menus.Ribbon.Visible = true;
            this.utm_Menus.ShowFullMenusDelay = 500;
            this.utm_Menus.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 1;
            ultraToolbar1.IsMainMenuBar = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool2});
            ultraToolbar1.Text = "tlbMainMenu";
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 0;
            buttonTool4.InstanceProps.IsFirstInGroup = true;
            stateButtonTool13.Checked = true;
            stateButtonTool13.InstanceProps.IsFirstInGroup = true;
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            stateButtonTool13,
            stateButtonTool14,
            stateButtonTool15,
            stateButtonTool16,
            popupMenuTool3});
            ultraToolbar2.Text = "tlbCalendar";
            this.utm_Menus.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
            popupMenuTool4.SharedProps.Caption = "&File";
            popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool11});
            appearance7.Image = ((object)(resources.GetObject("appearance2.Image")));
            buttonTool18.SharedProps.AppearancesLarge.Appearance = appearance7;
            appearance8.Image = ((object)(resources.GetObject("appearance3.Image")));
            buttonTool18.SharedProps.AppearancesSmall.Appearance = appearance8;
            buttonTool18.SharedProps.Caption = "E&xit";
            buttonTool18.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance9.Image = ((object)(resources.GetObject("appearance4.Image")));
            buttonTool19.SharedProps.AppearancesLarge.Appearance = appearance9;
            appearance10.Image = ((object)(resources.GetObject("appearance5.Image")));
            buttonTool19.SharedProps.AppearancesSmall.Appearance = appearance10;
            buttonTool19.SharedProps.Caption = "Print...";
            buttonTool19.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            stateButtonTool17.Checked = true;
            stateButtonTool17.OptionSetKey = "DateButtons";
            stateButtonTool17.SharedProps.Caption = "Da&y";
            stateButtonTool17.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            stateButtonTool18.OptionSetKey = "DateButtons";
            stateButtonTool18.SharedProps.Caption = "&Week";
            stateButtonTool18.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool20.SharedProps.Caption = "T&oday";
            buttonTool20.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool19.OptionSetKey = "DateButtons";
            stateButtonTool19.SharedProps.Caption = "Wo&rk Week";
            stateButtonTool19.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            stateButtonTool20.SharedProps.Caption = "Idle Jobs";
            stateButtonTool20.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool21.SharedProps.Caption = "AutoStart Jobs";
            stateButtonTool21.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance12.Image = ((object)(resources.GetObject("appearance6.Image")));
            buttonTool33.SharedProps.AppearancesLarge.Appearance = appearance12;
            appearance13.Image = ((object)(resources.GetObject("appearance7.Image")));
            buttonTool33.SharedProps.AppearancesSmall.Appearance = appearance13;
            buttonTool33.SharedProps.Caption = "Edit Job";
            buttonTool5.SharedProps.Caption = "ChangeSchedule";
            popupMenuTool5.SharedProps.Caption = "TimeSlots";
            popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool13,
            buttonTool21});
            buttonTool23.SharedProps.Caption = "1 Minute";
            buttonTool26.SharedProps.Caption = "15 Minutes";
            popupMenuTool6.SharedProps.Caption = "TreeContextMenu";
            buttonTool35.InstanceProps.IsFirstInGroup = true;
            buttonTool37.InstanceProps.IsFirstInGroup = true;
            buttonTool40.InstanceProps.IsFirstInGroup = true;
            buttonTool42.InstanceProps.IsFirstInGroup = true;
            popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool37,
            buttonTool38,
            buttonTool39,
            buttonTool40,
            buttonTool41,
            buttonTool42,
            buttonTool43,
            buttonTool44,
            buttonTool45,
            buttonTool46,
            buttonTool47,
            buttonTool48,
            buttonTool49});
            appearance22.Image = ((object)(resources.GetObject("appearance8.Image")));
            buttonTool6.SharedProps.AppearancesLarge.Appearance = appearance22;
            appearance23.Image = ((object)(resources.GetObject("appearance9.Image")));
            buttonTool6.SharedProps.AppearancesSmall.Appearance = appearance23;
            buttonTool6.SharedProps.Caption = "Delete Job";
            buttonTool50.SharedProps.Caption = "View History";
            buttonTool51.SharedProps.Caption = "Unregister Server";
            appearance26.Image = ((object)(resources.GetObject("appearance10.Image")));
            buttonTool22.SharedProps.AppearancesLarge.Appearance = appearance26;
            appearance27.Image = ((object)(resources.GetObject("appearance11.Image")));
            buttonTool22.SharedProps.AppearancesSmall.Appearance = appearance27;
            buttonTool22.SharedProps.Caption = "Configure";
            buttonTool22.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            appearance28.Image = ((object)(resources.GetObject("appearance12.Image")));
            stateButtonTool22.SharedProps.AppearancesLarge.Appearance = appearance28;
            appearance29.Image = ((object)(resources.GetObject("appearance13.Image")));
            stateButtonTool22.SharedProps.AppearancesSmall.Appearance = appearance29;
            stateButtonTool22.SharedProps.Caption = "All Jobs";
            appearance30.Image = ((object)(resources.GetObject("appearance14.Image")));
            stateButtonTool23.SharedProps.AppearancesLarge.Appearance = appearance30;
            appearance31.Image = ((object)(resources.GetObject("appearance15.Image")));
            stateButtonTool23.SharedProps.AppearancesSmall.Appearance = appearance31;
            stateButtonTool23.SharedProps.Caption = "Failed Jobs";
            appearance32.Image = ((object)(resources.GetObject("appearance16.Image")));
            stateButtonTool24.SharedProps.AppearancesLarge.Appearance = appearance32;
            stateButtonTool24.SharedProps.Caption = "SQL Safe Jobs";
            appearance33.Image = ((object)(resources.GetObject("appearance17.Image")));
            stateButtonTool25.SharedProps.AppearancesLarge.Appearance = appearance33;
            appearance34.Image = ((object)(resources.GetObject("appearance18.Image")));
            stateButtonTool25.SharedProps.AppearancesSmall.Appearance = appearance34;
            stateButtonTool25.SharedProps.Caption = "Auto Start";
            appearance35.Image = ((object)(resources.GetObject("appearance19.Image")));
            stateButtonTool26.SharedProps.AppearancesLarge.Appearance = appearance35;
            appearance36.Image = ((object)(resources.GetObject("appearance20.Image")));
            stateButtonTool26.SharedProps.AppearancesSmall.Appearance = appearance36;
            stateButtonTool26.SharedProps.Caption = "Idle";
            appearance37.Image = ((object)(resources.GetObject("appearance21.Image")));
            buttonTool27.SharedProps.AppearancesLarge.Appearance = appearance37;
            appearance38.Image = ((object)(resources.GetObject("appearance22.Image")));
            buttonTool27.SharedProps.AppearancesSmall.Appearance = appearance38;
            buttonTool27.SharedProps.Caption = "Add Job";
            appearance39.Image = ((object)(resources.GetObject("appearance23.Image")));
            stateButtonTool27.SharedProps.AppearancesLarge.Appearance = appearance39;
            appearance40.Image = ((object)(resources.GetObject("appearance24.Image")));
            stateButtonTool27.SharedProps.AppearancesSmall.Appearance = appearance40;
            stateButtonTool27.SharedProps.Caption = "Enabled";
            appearance41.Image = ((object)(resources.GetObject("appearance25.Image")));
            stateButtonTool28.SharedProps.AppearancesLarge.Appearance = appearance41;
            appearance42.Image = ((object)(resources.GetObject("appearance26.Image")));
            stateButtonTool28.SharedProps.AppearancesSmall.Appearance = appearance42;
            stateButtonTool28.SharedProps.Caption = "15 Minute";
            appearance43.Image = ((object)(resources.GetObject("appearance27.Image")));
            stateButtonTool29.SharedProps.AppearancesLarge.Appearance = appearance43;
            appearance44.Image = ((object)(resources.GetObject("appearance28.Image")));
            stateButtonTool29.SharedProps.AppearancesSmall.Appearance = appearance44;
            stateButtonTool29.SharedProps.Caption = "5 Minute";
            appearance45.Image = ((object)(resources.GetObject("appearance29.Image")));
            stateButtonTool30.SharedProps.AppearancesLarge.Appearance = appearance45;
            appearance46.Image = ((object)(resources.GetObject("appearance30.Image")));
            stateButtonTool30.SharedProps.AppearancesSmall.Appearance = appearance46;
            stateButtonTool30.SharedProps.Caption = "1 Minute";
            appearance47.Image = ((object)(resources.GetObject("appearance31.Image")));
            stateButtonTool31.SharedProps.AppearancesLarge.Appearance = appearance47;
            appearance48.Image = ((object)(resources.GetObject("appearance32.Image")));
            stateButtonTool31.SharedProps.AppearancesSmall.Appearance = appearance48;
            stateButtonTool31.SharedProps.Caption = "30 Minute";
            appearance49.Image = ((object)(resources.GetObject("appearance33.Image")));
            stateButtonTool32.SharedProps.AppearancesLarge.Appearance = appearance49;
            appearance50.Image = ((object)(resources.GetObject("appearance34.Image")));
            stateButtonTool32.SharedProps.AppearancesSmall.Appearance = appearance50;
            stateButtonTool32.SharedProps.Caption = "1 Hour";
            appearance51.Image = ((object)(resources.GetObject("appearance35.Image")));
            stateButtonTool33.SharedProps.AppearancesLarge.Appearance = appearance51;
            stateButtonTool33.SharedProps.Caption = "4 Hour";
            appearance52.Image = ((object)(resources.GetObject("appearance36.Image")));
            stateButtonTool34.SharedProps.AppearancesLarge.Appearance = appearance52;
            appearance53.Image = ((object)(resources.GetObject("appearance37.Image")));
            stateButtonTool34.SharedProps.AppearancesSmall.Appearance = appearance53;
            stateButtonTool34.SharedProps.Caption = "Running Jobs";
            appearance54.Image = ((object)(resources.GetObject("appearance38.Image")));
            buttonTool52.SharedProps.AppearancesLarge.Appearance = appearance54;
            appearance55.Image = ((object)(resources.GetObject("appearance39.Image")));
            buttonTool52.SharedProps.AppearancesSmall.Appearance = appearance55;
            buttonTool52.SharedProps.Caption = "View";
            appearance56.Image = ((object)(resources.GetObject("appearance40.Image")));
            buttonTool53.SharedProps.AppearancesLarge.Appearance = appearance56;
            appearance57.Image = ((object)(resources.GetObject("appearance41.Image")));
            buttonTool53.SharedProps.AppearancesSmall.Appearance = appearance57;
            buttonTool53.SharedProps.Caption = "Stop Job";
            appearance58.Image = ((object)(resources.GetObject("appearance42.Image")));
            buttonTool54.SharedProps.AppearancesLarge.Appearance = appearance58;
            appearance59.Image = ((object)(resources.GetObject("appearance43.Image")));
            buttonTool54.SharedProps.AppearancesSmall.Appearance = appearance59;
            buttonTool54.SharedProps.Caption = "Start Job";
            appearance60.Image = ((object)(resources.GetObject("appearance44.Image")));
            stateButtonTool35.SharedProps.AppearancesLarge.Appearance = appearance60;
            appearance61.Image = ((object)(resources.GetObject("appearance45.Image")));
            stateButtonTool35.SharedProps.AppearancesSmall.Appearance = appearance61;
            stateButtonTool35.SharedProps.Caption = "Successful Jobs";
            appearance62.Image = ((object)(resources.GetObject("appearance46.Image")));
            buttonTool55.SharedProps.AppearancesLarge.Appearance = appearance62;
            appearance63.Image = ((object)(resources.GetObject("appearance47.Image")));
            buttonTool55.SharedProps.AppearancesSmall.Appearance = appearance63;
            buttonTool55.SharedProps.Caption = "Register Server";
            buttonTool56.SharedProps.Caption = "Start Agent";
            buttonTool57.SharedProps.Caption = "Stop Agent";
            appearance66.Image = ((object)(resources.GetObject("appearance48.Image")));
            buttonTool58.SharedProps.AppearancesLarge.Appearance = appearance66;
            appearance67.Image = ((object)(resources.GetObject("appearance49.Image")));
            buttonTool58.SharedProps.AppearancesSmall.Appearance = appearance67;
            buttonTool58.SharedProps.Caption = "About...";
            appearance68.Image = ((object)(resources.GetObject("appearance50.Image")));
            buttonTool59.SharedProps.AppearancesLarge.Appearance = appearance68;
            appearance69.Image = ((object)(resources.GetObject("appearance51.Image")));
            buttonTool59.SharedProps.AppearancesSmall.Appearance = appearance69;
            buttonTool59.SharedProps.Caption = "Manage Licenses";
            buttonTool59.SharedProps.Visible = false;
            buttonTool60.SharedProps.Caption = "Change login";
            appearance70.Image = ((object)(resources.GetObject("appearance52.Image")));
            buttonTool61.SharedProps.AppearancesLarge.Appearance = appearance70;
            buttonTool61.SharedProps.Caption = "Edit Job";
            appearance71.Image = ((object)(resources.GetObject("appearance53.Image")));
            buttonTool62.SharedProps.AppearancesLarge.Appearance = appearance71;
            buttonTool62.SharedProps.Caption = "Delete Job";
            buttonTool63.SharedProps.Caption = "View History";
            appearance72.Image = ((object)(resources.GetObject("appearance54.Image")));
            buttonTool64.SharedProps.AppearancesLarge.Appearance = appearance72;
            buttonTool64.SharedProps.Caption = "Register Server";
            buttonTool65.SharedProps.Caption = "Start";
            buttonTool66.SharedProps.Caption = "Stop";
            buttonTool67.SharedProps.Caption = "Enable";
            buttonTool68.SharedProps.Caption = "Disable";
            buttonTool69.SharedProps.Caption = "Rename";
            buttonTool70.SharedProps.Caption = "Refresh";
            buttonTool71.SharedProps.Caption = "Properties";
            appearance73.Image = ((object)(resources.GetObject("appearance55.Image")));
            buttonTool72.SharedProps.AppearancesLarge.Appearance = appearance73;
            appearance74.Image = ((object)(resources.GetObject("appearance56.Image")));
            buttonTool72.SharedProps.AppearancesSmall.Appearance = appearance74;
            buttonTool72.SharedProps.Caption = "Add Job";
            this.utm_Menus.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool4,
            buttonTool18,
            buttonTool19,
            stateButtonTool17,
            stateButtonTool18,
            buttonTool20,
            stateButtonTool19,
            stateButtonTool20,
            stateButtonTool21,
            buttonTool33,
            buttonTool5,
            popupMenuTool5,
            buttonTool23,
            buttonTool26,
            popupMenuTool6,
            buttonTool6,
            buttonTool50,
            buttonTool51,
            buttonTool22,
            stateButtonTool22,
            stateButtonTool23,
            stateButtonTool24,
            stateButtonTool25,
            stateButtonTool26,
            buttonTool27,
            stateButtonTool27,
            stateButtonTool28,
            stateButtonTool29,
            stateButtonTool30,
            stateButtonTool31,
            stateButtonTool32,
            stateButtonTool33,
            stateButtonTool34,
            buttonTool52,
            buttonTool53,
            buttonTool54,
            stateButtonTool35,
            buttonTool55,
            buttonTool56,
            buttonTool57,
            buttonTool58,
            buttonTool59,
            buttonTool60,
            buttonTool61,
            buttonTool62,
            buttonTool63,
            buttonTool64,
            buttonTool65,
            buttonTool66,
            buttonTool67,
            buttonTool68,
            buttonTool69,
            buttonTool70,
            buttonTool71,
            buttonTool72});
            this.utm_Menus.AfterToolDropdown += new Infragistics.Win.UltraWinToolbars.ToolDropdownEventHandler(this.utm_Menus_AfterToolDropdown);
            this.utm_Menus.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.utm_Menus_BeforeToolDropdown);
            this.utm_Menus.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.utm_Menus_ToolClick);
            this.utm_Menus.AfterToolCloseup += new Infragistics.Win.UltraWinToolbars.ToolDropdownEventHandler(this.utm_Menus_AfterToolCloseup);
            // 
            // _SQLjmConsole_Toolbars_Dock_Area_Right
            // 
            this._SQLjmConsole_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SQLjmConsole_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SQLjmConsole_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._SQLjmConsole_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.WindowText;
            this._SQLjmConsole_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._SQLjmConsole_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(823, 181);
            this._SQLjmConsole_Toolbars_Dock_Area_Right.Name = "_SQLjmConsole_Toolbars_Dock_Area_Right";
            this._SQLjmConsole_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(4, 402);
            this._SQLjmConsole_Toolbars_Dock_Area_Right.ToolbarsManager = this.utm_Menus;
            // 
            // _SQLjmConsole_Toolbars_Dock_Area_Top
            // 
            this._SQLjmConsole_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SQLjmConsole_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SQLjmConsole_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._SQLjmConsole_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.WindowText;
            this._SQLjmConsole_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._SQLjmConsole_Toolbars_Dock_Area_Top.Name = "_SQLjmConsole_Toolbars_Dock_Area_Top";
            this._SQLjmConsole_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(827, 181);
            this._SQLjmConsole_Toolbars_Dock_Area_Top.ToolbarsManager = this.utm_Menus;
            // 
            // _SQLjmConsole_Toolbars_Dock_Area_Bottom
            // 
            this._SQLjmConsole_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SQLjmConsole_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SQLjmConsole_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._SQLjmConsole_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.WindowText;
            this._SQLjmConsole_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._SQLjmConsole_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 583);
            this._SQLjmConsole_Toolbars_Dock_Area_Bottom.Name = "_SQLjmConsole_Toolbars_Dock_Area_Bottom";
            this._SQLjmConsole_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(827, 4);
            this._SQLjmConsole_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.utm_Menus;
            // 
            // tmTreeRefresh
            // 
            this.tmTreeRefresh.Interval = 15000;
            this.tmTreeRefresh.Tick += new System.EventHandler(this.tmTreeRefresh_Tick);
            // 
            // SQLjmConsole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(827, 587);
            this.Controls.Add(this.SQLjmConsole_Fill_Panel);
            this.Controls.Add(this._SQLjmConsole_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._SQLjmConsole_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._SQLjmConsole_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._SQLjmConsole_Toolbars_Dock_Area_Bottom);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SQLjmConsole";
            this.Text = "Melretro SQL job manager";
            this.Shown += new System.EventHandler(this.SQLjmConsole_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SQLjmConsole_FormClosing);
            this.Load += new System.EventHandler(this.SQLjmConsole_Load);
            this.pnNav.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.utJobs)).EndInit();
            this.panelEx2.ResumeLayout(false);
            this.SQLjmConsole_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.utm_Menus)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
