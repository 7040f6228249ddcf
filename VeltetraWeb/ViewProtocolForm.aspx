<%@ Page Language="C#" AutoEventWireup="true" Inherits="VeltetraWeb.ViewProtocolForm" %>
<!DOCTYPE html>
<html>
<head>
    <title>VELTETRA protocol form</title>
    <style>xml { display: none; }</style>
</head>
<body>
    <form id="formRef" runat="server">
        <asp:HiddenField ID="PostedProtocolXml" runat="server" />
        <asp:HiddenField ID="PostedProtocolType" runat="server" />
        <asp:HiddenField ID="PostedProtocolSchemaVersion" runat="server" />
        <asp:HiddenField ID="PostedMessageTypeName" runat="server" />
        <asp:HiddenField ID="PostedMessageSchemaVersion" runat="server" />
        <asp:HiddenField ID="PostedPrePopMethod" runat="server" />
        <asp:HiddenField ID="PostedPrePopXml" runat="server" />
        <asp:HiddenField ID="PostedPreviewStylesheetXslt" runat="server" />
        <asp:HiddenField ID="PostedVeltetraAjaxMode" runat="server" />
        <input type="hidden" id="resetHeight" runat="server" />
        <input type="hidden" id="originalHeight" runat="server" />
        <asp:Panel ID="ProtocolRenderPanel" runat="server" Visible="false" />
        <asp:Panel ID="Footer" runat="server" Visible="false">
            <input type="button" value="Park XML" onclick="post('ParkXml')" />
            <input type="button" value="Message XML" onclick="post('MessageXml')" />
            <input type="button" id="DisplayLetter" runat="server" value="Preview letter" onclick="post('PreviewLetter')" />
        </asp:Panel>
    </form>
    <pre id="answer"></pre>
    <div id="letter"></div>
    <script>
        function post(mode) {
            var form = document.getElementById('formRef');
            var ajaxMode = document.getElementById('PostedVeltetraAjaxMode');
            ajaxMode.value = mode;
            var body = new URLSearchParams(new FormData(form));
            ajaxMode.value = '';
            fetch('ViewProtocolForm.aspx', { method: 'POST', body: body }).then(function (r) { return r.text(); }).then(function (text) {
                document.getElementById('answer').textContent = mode === 'PreviewLetter' ? '' : text;
                document.getElementById('letter').innerHTML = mode === 'PreviewLetter' ? text : '';
            });
        }
    </script>
</body>
</html>
