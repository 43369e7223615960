<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SignOut.aspx.cs" Inherits="LanroDex.SignOut" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>注销</title>
</head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Window ID="Window1" runat="server" Title="注销">
            <p>您已安全退出系统。</p>
            <a href="Login.aspx">重新登录</a>
        </ext:Window>
    </form>
</body>
</html>
