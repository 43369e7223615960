<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Error.aspx.cs" Inherits="LanroDex.Error" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>出错了</title>
</head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Window ID="Window1" runat="server" Title="出错了">
            <p>您访问的页面不存在或发生了错误。</p>
            <a href="Login.aspx">返回登录</a>
        </ext:Window>
    </form>
</body>
</html>
