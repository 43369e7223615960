namespace LanroDex
{
    public partial class SignOut
    {
        protected global::Ext.Net.ResourceManager ResourceManager1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Window Window1;
    }
}
