<%@ Application Inherits="ulbempworkplan.MvcApplication" Language="C#" %>
