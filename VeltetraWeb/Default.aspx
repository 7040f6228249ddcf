<%@ Page Language="C#" AutoEventWireup="true" Inherits="VeltetraWeb.Default" %>
<!DOCTYPE html>
<html>
<head>
    <title>VELTETRA protocol verification</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>VELTETRA protocol verification</h1>
        <p>Version <asp:Literal ID="Version" runat="server" /></p>
        <p>Protocol folder <asp:TextBox ID="ProtocolFolder" runat="server" /></p>
        <p>Parked XML folder <asp:TextBox ID="ParkedXmlFolder" runat="server" /></p>
        <p>GP XML folder <asp:TextBox ID="GpXmlFolder" runat="server" /></p>
        <p>PMS XML folder <asp:TextBox ID="PmsXmlFolder" runat="server" /></p>
        <p>Preview stylesheet folder <asp:TextBox ID="PreviewStylesheetFolder" runat="server" /></p>
    </form>
    <p>Protocol type <select id="protocolType"></select> schema <select id="protocolTypeSchema"></select></p>
    <p>Message type <select id="messageTypeName"></select> schema <select id="finalMessageSchema"></select></p>
    <p>Pre-population <select id="prePopMethod"></select></p>
    <p>Protocol XML <input type="file" data-for="protocolXml" /><br /><textarea id="protocolXml" rows="6" cols="100"></textarea></p>
    <p>Pre-population XML <input type="file" data-for="prePopXml" /><br /><textarea id="prePopXml" rows="6" cols="100"></textarea></p>
    <p>Preview stylesheet <input type="file" data-for="previewStylesheet" /><br /><textarea id="previewStylesheet" rows="6" cols="100"></textarea></p>
    <p><button type="button" id="validate">Validate</button> <button type="button" id="viewForm">View form</button></p>
    <pre id="answer"></pre>
    <iframe id="protocolForm" name="protocolForm" src="ViewProtocolForm.aspx" style="width: 100%; height: 600px"></iframe>
    <script>
        function $(id) { return document.getElementById(id); }
        function fill(select, query) {
            return fetch('Default.aspx?mode=' + query).then(function (r) { return r.json(); }).then(function (items) {
                select.innerHTML = '';
                items.forEach(function (item) {
                    select.add(new Option(item.text, item.value, false, item.selected !== null && item.selected === item.value));
                });
            });
        }
        function fillSchemas() {
            fill($('protocolTypeSchema'), 'ProtocolSchemaVersions&protocolType=' + encodeURIComponent($('protocolType').value));
        }
        function fillFinalMessageSchemas() {
            fill($('finalMessageSchema'), 'FinalMessageSchemas&messageTypeName=' + encodeURIComponent($('messageTypeName').value));
        }
        fill($('protocolType'), 'ProtocolTypes').then(fillSchemas);
        fill($('messageTypeName'), 'MessageTypes').then(fillFinalMessageSchemas);
        fill($('prePopMethod'), 'PrePopulationMethods');
        $('protocolType').onchange = fillSchemas;
        $('messageTypeName').onchange = fillFinalMessageSchemas;
        document.querySelectorAll('input[type=file]').forEach(function (input) {
            input.onchange = function () { input.files[0].text().then(function (text) { $(input.dataset.for).value = text; }); };
        });
        $('validate').onclick = function () {
            var body = new URLSearchParams({
                mode: 'ValidateProtocol',
                protocolXml: encodeURIComponent($('protocolXml').value),
                protocolType: $('protocolType').value,
                protocolTypeSchema: $('protocolTypeSchema').value,
                messageTypeName: $('messageTypeName').value,
                finalMessageSchema: $('finalMessageSchema').value
            });
            fetch('Default.aspx', { method: 'POST', body: body }).then(function (r) { return r.text(); }).then(function (text) { $('answer').textContent = text; });
        };
        $('viewForm').onclick = function () {
            var page = $('protocolForm').contentDocument;
            var values = {
                PostedProtocolXml: encodeURIComponent($('protocolXml').value),
                PostedProtocolType: $('protocolType').value,
                PostedProtocolSchemaVersion: $('protocolTypeSchema').value,
                PostedMessageTypeName: $('messageTypeName').value,
                PostedMessageSchemaVersion: $('finalMessageSchema').value,
                PostedPrePopMethod: $('prePopMethod').value,
                PostedPrePopXml: encodeURIComponent($('prePopXml').value),
                PostedPreviewStylesheetXslt: encodeURIComponent($('previewStylesheet').value),
                PostedVeltetraAjaxMode: ''
            };
            Object.keys(values).forEach(function (id) { page.getElementById(id).value = values[id]; });
            page.getElementById('formRef').submit();
        };
    </script>
</body>
</html>
