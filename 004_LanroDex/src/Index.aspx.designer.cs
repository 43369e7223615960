namespace LanroDex
{
    public partial class Index
    {
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Viewport Viewport1;
        protected global::Ext.Net.BorderLayout BorderLayout1;
        protected global::Ext.Net.Panel pnlTop;
        protected global::Ext.Net.Toolbar Toolbar1;
        protected global::Ext.Net.Label lblLoginName;
        protected global::Ext.Net.Label lblRoleName;
        protected global::Ext.Net.Label lblGroupName;
        protected global::Ext.Net.ToolbarFill ToolbarFill1;
        protected global::Ext.Net.HyperLink hlkGetHelpInfo;
        protected global::Ext.Net.ToolbarSeparator ToolbarSeparator3;
        protected global::Ext.Net.HyperLink hlkGetInfo;
        protected global::Ext.Net.ToolbarSeparator ToolbarSeparator4;
        protected global::Ext.Net.HyperLink HyperLink3;
        protected global::Ext.Net.ToolbarSeparator ToolbarSeparator1;
        protected global::Ext.Net.HyperLink HyperLink1;
        protected global::Ext.Net.Image Image1;
        protected global::Ext.Net.Panel pnlLeft;
        protected global::Ext.Net.TabPanel tplCenter;
        protected global::Ext.Net.TabScrollerMenu TabScrollerMenu1;
        protected global::Ext.Net.Panel Panel1;
        protected global::Ext.Net.Panel Panel2;
        protected global::Ext.Net.Toolbar Toolbar2;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.ToolTip ToolTip1;
        protected global::Ext.Net.Button Button2;
        protected global::Ext.Net.Button Button3;
        protected global::Ext.Net.TreePanel TreePanel1;
        protected global::Ext.Net.Panel Panel3;
        protected global::Ext.Net.Panel Panel4;
        protected global::Ext.Net.Panel Panel5;
    }
}
