<%@ Control Language="C#" AutoEventWireup="true" Inherits="BusMapProject.BUS.GUI.WC_UpdateMapUI" %>
<%@ Import Namespace="BusMapProject.BUS.BusinessLogic" %>
<h3>Tuyến ảo: <%= UpdateMapBL.iCount %></h3>
<ul>
<% for (int i = 0; i < UpdateMapBL.iCount; i++) { %>
    <li><%: UpdateMapBL.arrVirtualRoute_BSBegin[i] %> (<%= UpdateMapBL.arrVirtualRoute_BSBegin_CoorX[i] %>, <%= UpdateMapBL.arrVirtualRoute_BSBegin_CoorY[i] %>)
        → <%: UpdateMapBL.arrVirtualRoute_BSEnd[i] %> (<%= UpdateMapBL.arrVirtualRoute_BSEnd_CoorX[i] %>, <%= UpdateMapBL.arrVirtualRoute_BSEnd_CoorY[i] %>)</li>
<% } %>
</ul>
