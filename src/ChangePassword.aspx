<%@ Page Language="C#" AutoEventWireup="true" Inherits="ulbempworkplan.ChangePassword" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Change Password</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" />
            | <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Home" OnClick="linkPreviousPage_Click" />
            | <asp:LinkButton ID="linkLogout" runat="server" Text="Logout" OnClick="linkLogout_Click" /></p>
        <h2>Change Password</h2>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>Old Password: <asp:TextBox ID="txtOldPasswrd" runat="server" TextMode="Password" /></p>
                <p>New Password: <asp:TextBox ID="txtNewPassord" runat="server" TextMode="Password" /></p>
                <p>Confirm New Password: <asp:TextBox ID="txtConfirmNewPassord" runat="server" TextMode="Password" /></p>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
