<%@ Page Language="C#" AutoEventWireup="true" Inherits="ulbempworkplan.workplan" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Work Plan</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" />
            | <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Home" OnClick="linkPreviousPage_Click" />
            | <asp:LinkButton ID="linkLogout" runat="server" Text="Logout" OnClick="linkLogout_Click" /></p>
        <h2>Work Plan</h2>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Date: <asp:TextBox ID="txtDateof" runat="server" />
                    <asp:ImageButton ID="ImageButtonDateof" runat="server" AlternateText="Calendar" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateof" PopupButtonID="ImageButtonDateof" Format="dd/MM/yyyy" /></p>
                <p>Scheme:
                    <asp:DropDownList ID="ddlScheme" runat="server">
                        <asp:ListItem>AMRUT</asp:ListItem>
                        <asp:ListItem>PMAY</asp:ListItem>
                        <asp:ListItem>SBM</asp:ListItem>
                        <asp:ListItem>Other</asp:ListItem>
                    </asp:DropDownList>
                    <asp:TextBox ID="txtSchemeOther" runat="server" /></p>
                <p>Department:
                    <asp:DropDownList ID="ddlDept" runat="server">
                        <asp:ListItem>Engineering</asp:ListItem>
                        <asp:ListItem>Health</asp:ListItem>
                        <asp:ListItem>Revenue</asp:ListItem>
                        <asp:ListItem>Other</asp:ListItem>
                    </asp:DropDownList>
                    <asp:TextBox ID="txtDeptOther" runat="server" /></p>
                <p>Designation:
                    <asp:DropDownList ID="ddlDesignation" runat="server">
                        <asp:ListItem>Assistant Engineer</asp:ListItem>
                        <asp:ListItem>Junior Engineer</asp:ListItem>
                        <asp:ListItem>Clerk</asp:ListItem>
                        <asp:ListItem>Other</asp:ListItem>
                    </asp:DropDownList>
                    <asp:TextBox ID="txtDesignationOther" runat="server" /></p>
                <p>Staff Name: <asp:TextBox ID="txtName" runat="server" /></p>
                <p>Year:
                    <asp:DropDownList ID="ddlYear" runat="server">
                        <asp:ListItem>2025</asp:ListItem>
                        <asp:ListItem>2026</asp:ListItem>
                        <asp:ListItem>2027</asp:ListItem>
                    </asp:DropDownList>
                    Month:
                    <asp:DropDownList ID="ddlMonth" runat="server">
                        <asp:ListItem>January</asp:ListItem>
                        <asp:ListItem>February</asp:ListItem>
                        <asp:ListItem>March</asp:ListItem>
                        <asp:ListItem>April</asp:ListItem>
                        <asp:ListItem>May</asp:ListItem>
                        <asp:ListItem>June</asp:ListItem>
                        <asp:ListItem>July</asp:ListItem>
                        <asp:ListItem>August</asp:ListItem>
                        <asp:ListItem>September</asp:ListItem>
                        <asp:ListItem>October</asp:ListItem>
                        <asp:ListItem>November</asp:ListItem>
                        <asp:ListItem>December</asp:ListItem>
                    </asp:DropDownList>
                    Week:
                    <asp:DropDownList ID="ddlWeek" runat="server">
                        <asp:ListItem>1</asp:ListItem>
                        <asp:ListItem>2</asp:ListItem>
                        <asp:ListItem>3</asp:ListItem>
                        <asp:ListItem>4</asp:ListItem>
                        <asp:ListItem>5</asp:ListItem>
                    </asp:DropDownList></p>
                <p>Work Plan:<br />
                    <asp:TextBox ID="txtWrokPlan" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /></p>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
