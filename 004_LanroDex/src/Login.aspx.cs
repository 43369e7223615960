/*
 * Login page. On the first load it fills the role combo box from the Role table, sorted by
 * DisplayIndex, and preselects the role whose code is OrdinaryUsers. On submit it checks only that
 * the required fields are filled for the chosen role, then redirects to /Index.aspx.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Ext.Net;

namespace LanroDex
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The query runs lazily during the foreach, so enumeration has to finish inside
                // this using block before the context is disposed.
                using (LanroDexEntities dbCtx = new LanroDexEntities())
                {
                    var query = dbCtx.Role.OrderBy(p => p.DisplayIndex);
                    foreach (var role in query)
                    {
                        // The item shows RoleName and carries RoleCode as its value, and the
                        // submit checks compare against that code.
                        cboRoles.Items.Add(new Ext.Net.ListItem(role.RoleName, role.RoleCode));
                    }
                    cboRoles.SelectedItem.Value = "OrdinaryUsers";
                }
            }
        }

        protected void btnSubmit_Click(object sender, DirectEventArgs e)
        {
            // The checks run in order (role, password, then the field the role needs), and the
            // first failure shows an alert and stops.
            if (cboRoles.SelectedItem == null || string.IsNullOrEmpty(cboRoles.SelectedItem.Value))
            {
                Ext.Net.X.MessageBox.Alert("温馨提示", "请选择角色！").Show();
                return;
            }
            if (txtPassword.Text.Trim() == string.Empty)
            {
                Ext.Net.X.MessageBox.Alert("温馨提示", "请输入密码！！").Show();
                return;
            }
            // A role code other than OrdinaryUsers or Administrator needs only a password to pass
            // these checks.
            if (cboRoles.SelectedItem.Value == "OrdinaryUsers" && txtCardID.Text.Trim().Length == 0)
            {
                Ext.Net.X.MessageBox.Alert("温馨提示", "请输入卡号！！").Show();
                return;
            }
            if (cboRoles.SelectedItem.Value == "Administrator" && txtUserName.Text.Trim().Length == 0)
            {
                Ext.Net.X.MessageBox.Alert("温馨提示", "请输入用户名！！").Show();
                return;
            }
            // Reached only when every check above passed, and it shows the message while
            // redirecting.
            Ext.Net.X.Redirect("/Index.aspx", "登陆成功，正在为您加载个人主页...");
        }
    }
}
