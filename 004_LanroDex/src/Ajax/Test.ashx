<%@ WebHandler Language="C#" CodeBehind="Test.ashx.cs" Class="LanroDex.Ajax.Test" %>
