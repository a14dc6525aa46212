<%@ Page Language="C#" AutoEventWireup="true" Inherits="ulbempworkplan.reportworkcompliance" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Work Compliance Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" />
            | <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Home" OnClick="linkPreviousPage_Click" />
            | <asp:LinkButton ID="linkLogout" runat="server" Text="Logout" OnClick="linkLogout_Click" /></p>
        <h2>Work Compliance Report</h2>
        <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" />
            <asp:Label ID="lblAllULB" runat="server" Text="All ULB" AssociatedControlID="chkAllULB" />
            <asp:CheckBox ID="chkAllULB" runat="server" />
            <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:LinkButton ID="Linkdownload" runat="server" Text="Download CSV" OnClick="linkDownload_Click" />
            <asp:ImageButton ID="btnExprotExcel" runat="server" AlternateText="Export to Excel" OnClick="btnExprotExcel_Click" /></p>
        <table id="tableReport" runat="server" border="1">
            <tr>
                <th>ULB</th><th>Date</th><th>Scheme</th><th>Scheme Other</th><th>Department</th><th>Department Other</th>
                <th>Designation</th><th>Designation Other</th><th>Staff Name</th><th>Year</th><th>Month</th><th>Week</th>
                <th>Work Plan Date</th><th>Work Plan Details</th><th>Work Compliance</th>
            </tr>
        </table>
    </form>
</body>
</html>
