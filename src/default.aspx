<%@ Page Language="C#" AutoEventWireup="true" Inherits="ulbempworkplan._default" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Work Plan</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>User: <asp:Label ID="lblUser" runat="server" />
            | <asp:LinkButton ID="LinkButton2" runat="server" Text="Logout" OnClick="linkLogout_Click" /></p>
        <ul>
            <li><a id="A931" runat="server" href="workplan.aspx">Work Plan</a></li>
            <li><a id="A936" runat="server" href="workcompliance.aspx">Work Compliance</a></li>
            <li><a id="A1" runat="server" href="reportworkplan.aspx">Work Plan Report</a></li>
            <li><a id="A2" runat="server" href="reportworkcompliance.aspx">Work Compliance Report</a></li>
            <li><a href="ChangePassword.aspx">Change Password</a></li>
        </ul>
    </form>
</body>
</html>
