<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="MojaPierwszaAplikacjaAspNet.Properties.Default" %>

<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Księga gości</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1><asp:Label ID="lbTytuł" runat="server" Text="Księga gości" /></h1>
        <asp:Label ID="Label1" runat="server" />
        <p>
            <asp:Label ID="lbNazwaUżytkownika" runat="server" Text="Nazwa użytkownika:" AssociatedControlID="TextBox1" /><br />
            <asp:TextBox ID="TextBox1" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="Podaj nazwę użytkownika." Text="*" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="TextBox1" ValidationExpression="[\s\S]{1,50}" ErrorMessage="Nazwa użytkownika może mieć najwyżej 50 znaków." Text="*" />
        </p>
        <p>
            <asp:Label ID="lbTreść" runat="server" Text="Treść:" AssociatedControlID="TextBox2" /><br />
            <asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="5" Columns="50" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TextBox2" ErrorMessage="Wpisz treść." Text="*" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="TextBox2" ValidationExpression="[\s\S]{1,500}" ErrorMessage="Treść może mieć najwyżej 500 znaków." Text="*" />
        </p>
        <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="Dodaj wpis" OnClick="Button1_Click" />
        <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/Properties/Default.aspx" Text="Odśwież" />
    </form>
</body>
</html>
