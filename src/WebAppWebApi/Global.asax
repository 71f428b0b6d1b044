<%@ Application Codebehind="Global.asax.cs" Inherits="WebAppWebApi.WebApiApplication" Language="C#" %>
