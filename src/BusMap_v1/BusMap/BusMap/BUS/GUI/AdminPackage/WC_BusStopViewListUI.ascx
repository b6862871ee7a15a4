<%@ Control Language="C#" AutoEventWireup="true" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopViewListUI" %>
<h3>Danh sách trạm</h3>
<ul id="lstBusStop"></ul>
Tuyến số: <input id="txtRoute" type="text" />
<input type="button" value="Xem trạm của tuyến" onclick="document.getElementById('divRoute').innerHTML = WC_BusStopViewListUI.LoadBusStopByBRID(document.getElementById('txtRoute').value)" />
<div id="divRoute"></div>
<div id="divDetail"></div>
<script type="text/javascript">
    var arrID = WC_BusStopViewListUI.loadAllBusStopInfo(), arrX = WC_BusStopViewListUI.loadAllBusStopCoorX(), arrY = WC_BusStopViewListUI.loadAllBusStopCoorY();
    for (var i = 0; i < arrID.length; i++)
        document.getElementById('lstBusStop').innerHTML += '<li id="' + arrID[i] + '" onclick="clickedit(this.id)">' + arrID[i] + ' (' + arrX[i] + ', ' + arrY[i] + ')</li>';
    // Chọn trạm: load(id) rồi hiện các thông tin của trạm
    function clickedit(id) {
        WC_BusStopViewListUI.load(id);
        var strDetail = '';
        for (var iType = 1; iType <= 5; iType++) strDetail += WC_BusStopViewListUI.LoadBusStopDetailType(iType).replace(/&/g, '&amp;').replace(/</g, '&lt;') + ' | ';
        document.getElementById('divDetail').innerHTML = strDetail + '<a href="DefaultA.aspx?viewtype=stopdetailed">Xem chi tiết</a>';
    }
</script>
