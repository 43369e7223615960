<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="LanroDex.Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>用户登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Window ID="Window1" runat="server" Title="用户登录">
            <ext:FormPanel ID="FormPanel1" runat="server">
                <p>角色：<ext:ComboBox ID="cboRoles" runat="server" /></p>
                <p>卡号：<ext:TextField ID="txtCardID" runat="server" /></p>
                <p>用户名：<ext:TextField ID="txtUserName" runat="server" /></p>
                <p>密码：<ext:TextField ID="txtPassword" runat="server" TextMode="Password" /></p>
                <ext:Button ID="btnSubmit" runat="server" Text="登录" OnDirectClick="btnSubmit_Click" />
            </ext:FormPanel>
        </ext:Window>
    </form>
</body>
</html>
