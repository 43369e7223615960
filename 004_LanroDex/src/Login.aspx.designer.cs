namespace LanroDex
{
    public partial class Login
    {
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.Window Window1;
        protected global::Ext.Net.FormPanel FormPanel1;
        protected global::Ext.Net.ComboBox cboRoles;
        protected global::Ext.Net.TextField txtCardID;
        protected global::Ext.Net.TextField txtUserName;
        protected global::Ext.Net.TextField txtPassword;
        protected global::Ext.Net.Button btnSubmit;
    }
}
