<%@ Control Language="C#" AutoEventWireup="true" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopViewDetailUI" %>
<% BusMapProject.BUS.DataTransferObject.BusStopDTO bs = BusMapProject.BUS.BusinessLogic.ProcessingBUSSTOPClass.detail; %>
<h3>Chi tiết trạm</h3>
Mã trạm: <input id="txtID" type="text" readonly="readonly" value="<%: bs.BusStopID %>" /><br />
Tên trạm: <input id="txtName" type="text" value="<%: bs.BusStopName %>" /><br />
Tọa độ: <input id="txtCoord" type="text" value="<%: bs.BusStopCoorX + "," + bs.BusStopCoorY %>" /><br />
Tình trạng: <input id="txtStatus" type="text" value="<%: bs.BusStopStatus %>" /><br />
<input type="button" value="Lưu" onclick="document.getElementById('lblMessage').innerHTML = WC_BusStopViewDetailUI.UpdateBusStop(txtID.value, txtName.value, txtCoord.value, txtStatus.value)" />
<asp:Button ID="btnReload" runat="server" Text="Tải lại" />
<span id="lblMessage"></span>
