<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax01.aspx.cs" Inherits="approved.Web.Frmapproved_approved.ajax01" %>
