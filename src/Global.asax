<%@ Application Inherits="SoldeVex.Mobile.API.WebApiApplication" Language="C#" %>
