<%@ Application Codebehind="Global.asax.cs" Inherits="FenroRa.WebApiApplication" Language="C#" %>
