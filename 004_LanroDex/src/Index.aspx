<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Index.aspx.cs" Inherits="LanroDex.Index" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>通讯录</title>
    <style>
        #pnlLeft { float: left; width: 220px; }
        #tplCenter { margin-left: 240px; }
        #tabStrip a { margin-right: 12px; }
        #tabStrip a.active { font-weight: bold; }
        #tabBody iframe { width: 100%; height: 600px; border: 1px solid #ccc; }
    </style>
    <script>
        // 在中间的选项卡中打开 url；id 对应的选项卡已打开时只把它切换到前面
        function addTab(id, url, title) {
            var body = document.getElementById('tabBody');
            var tab = document.getElementById(id);
            if (!tab) {
                var head = document.createElement('a');
                head.id = id + '_head';
                head.href = '#';
                head.textContent = title;
                head.onclick = function () { addTab(id, url, title); return false; };
                document.getElementById('tabStrip').appendChild(head);
                tab = document.createElement('iframe');
                tab.id = id;
                tab.src = url;
                tab.title = title;
                body.appendChild(tab);
            }
            for (var i = 0; i < body.children.length; i++) {
                var current = body.children[i] === tab;
                body.children[i].style.display = current ? '' : 'none';
                document.getElementById(body.children[i].id + '_head').className = current ? 'active' : '';
            }
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Panel ID="pnlTop" runat="server">
            <ext:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/SignOut.aspx" Text="注销" />
        </ext:Panel>
        <ext:Panel ID="pnlLeft" runat="server" />
        <ext:TabPanel ID="tplCenter" runat="server">
            <div id="tabStrip"></div>
            <div id="tabBody"></div>
        </ext:TabPanel>
    </form>
</body>
</html>
