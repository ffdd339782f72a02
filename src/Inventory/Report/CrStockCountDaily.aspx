<%@ Page CodeFile="CrStockCountDaily.aspx.cs" Inherits="Inventory_Report_CrStockCountDaily" %>
<%@ Register Assembly="CrystalDecisions" Namespace="CrystalDecisions.Web" TagPrefix="CR" %>
<CR:CrystalReportViewer ID="CrystalReportViewer1" runat="server" />
