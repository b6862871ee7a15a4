<%@ Page Language="C#" %>
<script runat="server">
    void Page_Init(object sender, EventArgs e)
    {
        string strViewType = Request.QueryString["viewtype"];
        phView.Controls.Add(LoadControl(strViewType == "stopdetailed" ? "~/BUS/GUI/AdminPackage/WC_BusStopViewDetailUI.ascx"
            : strViewType == "updatemap" ? "~/BUS/GUI/WC_UpdateMapUI.ascx" : "~/BUS/GUI/AdminPackage/WC_BusStopViewListUI.ascx"));
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>BusMap - Quản trị</title></head>
<body>
    <form id="form1" runat="server">
        <a href="DefaultA.aspx">Danh sách trạm</a> | <a href="DefaultA.aspx?viewtype=updatemap">Cập nhật bản đồ</a>
        <asp:PlaceHolder ID="phView" runat="server" />
    </form>
</body>
</html>
