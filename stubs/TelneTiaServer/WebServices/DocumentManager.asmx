<%@ WebService Class="TelneTiaServer.DocumentManager, TelneTiaServer" %>
