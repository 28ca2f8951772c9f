<%@ WebService Language="C#" CodeBehind="src/SqlDataService.asmx.cs" Class="SqlDataService" %>
