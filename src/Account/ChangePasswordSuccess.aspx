<%@ Page Language="C#" AutoEventWireup="true" Inherits="ulbempworkplan.Account.ChangePasswordSuccess" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Password Changed</title>
</head>
<body>
    <h2>Your password has been changed.</h2>
    <p><a href="../default.aspx">Home</a></p>
</body>
</html>
