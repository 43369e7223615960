<%@ Application Codebehind="Global.asax.cs" Inherits="LanroDex.Global" Language="C#" %>
